using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The stand-in's scene and CSoundManager's singleton are static, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//-----------------------------------------------------------------------------
/// <summary>
/// The objects that a test makes, each with a renderer, as a scene holds them; they leave the scene
/// when the test ends.
/// </summary>
public abstract class CSceneTest : IDisposable
{
	private List<GameObject> m_aGameObjects = new List<GameObject>();

	//-------------------------------------------------------------------------
	protected GameObject goNew()
	{
		GameObject gameObject = new GameObject();
		gameObject.AddComponent<Renderer>();
		m_aGameObjects.Add(gameObject);
		return gameObject;
	}

	//-------------------------------------------------------------------------
	public void Dispose()
	{
		foreach (GameObject gameObject in m_aGameObjects)
			gameObject.SetActive(false);
	}
}
