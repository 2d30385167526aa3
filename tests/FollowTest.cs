/*
 * Checks one Follow update: with the target at (20, 5, 1), the follower moves to x 8, twelve less,
 * takes y 5 and keeps its own z of -10.
 */
using UnityEngine;
using Xunit;

//-----------------------------------------------------------------------------
public class FollowTest : CSceneTest
{
	//-------------------------------------------------------------------------
	[Fact]
	public void Update_TrailsTheTargetTwelveToItsLeft()
	{
		GameObject gameObjectTarget = goNew();
		gameObjectTarget.transform.position = new Vector3 { x = 20.0f, y = 5.0f, z = 1.0f };
		GameObject gameObject = goNew();
		gameObject.transform.position = new Vector3 { z = -10.0f };
		gameObject.AddComponent<Follow>().target = gameObjectTarget.transform;

		CHost.vStepFrame(0.1f);
		Assert.Equal(new Vector3 { x = 8.0f, y = 5.0f, z = -10.0f }, gameObject.transform.position);
	}
}
