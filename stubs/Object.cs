// A stand-in for the Unity engine: it draws nothing and plays no sound. It holds the objects and
// components that the scripts in src/ call, and the host's part that makes and runs them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	//-------------------------------------------------------------------------
	public class Object
	{
		//---------------------------------------------------------------------
		public static Object FindObjectOfType(Type p_type)
		{
			return CHost.ms_aGameObjects.Where(gameObject => gameObject.activeSelf)
										.Select(gameObject => gameObject.componentFind(p_type))
										.FirstOrDefault(component => component != null);
		}
	}

	//-------------------------------------------------------------------------
	public class GameObject : Object
	{
		private List<Component> m_aComponents = new List<Component>();

		public bool activeSelf { get; private set; } = true;

		//---------------------------------------------------------------------
		public GameObject()
		{
			// Every object has its transform, as in the engine.
			AddComponent<Transform>();
			CHost.ms_aGameObjects.Add(this);
		}

		//---------------------------------------------------------------------
		public Transform transform
		{
			get { return GetComponent<Transform>(); }
		}

		//---------------------------------------------------------------------
		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		//---------------------------------------------------------------------
		public void SetActive(bool p_fActive)
		{
			activeSelf = p_fActive;
		}

		//---------------------------------------------------------------------
		public T AddComponent<T>() where T : Component
		{
			return (T)componentAdd(typeof(T));
		}

		//---------------------------------------------------------------------
		public T GetComponent<T>() where T : Component
		{
			return (T)componentFind(typeof(T));
		}

		//---------------------------------------------------------------------
		Component componentAdd(Type p_type)
		{
			// Components that the type requires come first, unless the object holds them already.
			foreach (RequireComponent requireComponent in p_type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (componentFind(requireComponent.m_typeRequired) == null)
					componentAdd(requireComponent.m_typeRequired);
			}

			Component component = (Component)Activator.CreateInstance(p_type);
			component.gameObject = this;
			m_aComponents.Add(component);
			return component;
		}

		//---------------------------------------------------------------------
		internal Component componentFind(Type p_type)
		{
			return m_aComponents.FirstOrDefault(component => p_type.IsInstanceOfType(component));
		}

		//---------------------------------------------------------------------
		internal MonoBehaviour[] aBehaviours()
		{
			return m_aComponents.OfType<MonoBehaviour>().ToArray();
		}
	}

	//-------------------------------------------------------------------------
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		//---------------------------------------------------------------------
		public Transform transform
		{
			get { return gameObject.transform; }
		}

		//---------------------------------------------------------------------
		public Renderer renderer
		{
			get { return gameObject.renderer; }
		}

		//---------------------------------------------------------------------
		public AudioSource audio
		{
			get { return gameObject.GetComponent<AudioSource>(); }
		}
	}

	//-------------------------------------------------------------------------
	public class MonoBehaviour : Component
	{
		internal bool m_fStarted;
	}

	//-------------------------------------------------------------------------
	public class Transform : Component
	{
		public Vector3 position { get; set; }
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// The host's part, which the engine does and no script calls: it holds every object made and
	/// runs the frames.
	/// </summary>
	public static class CHost
	{
		internal static List<GameObject> ms_aGameObjects = new List<GameObject>();

		//---------------------------------------------------------------------
		/// <summary>
		/// One frame: each script on an active object gets its Start once, before its first Update,
		/// then its Update.
		/// </summary>
		public static void vStepFrame(float p_rDeltaTime)
		{
			Time.deltaTime = p_rDeltaTime;

			foreach (GameObject gameObject in ms_aGameObjects.ToArray())
			{
				foreach (MonoBehaviour behaviour in gameObject.aBehaviours())
				{
					// A script may deactivate its own object during the frame.
					if (!gameObject.activeSelf)
						break;

					if (!behaviour.m_fStarted)
					{
						behaviour.m_fStarted = true;
						vCall(behaviour, "Start");
					}
					vCall(behaviour, "Update");
				}
			}
		}

		//---------------------------------------------------------------------
		static void vCall(MonoBehaviour p_behaviour, string p_strMethod)
		{
			// The scripts' Start and Update are private, so they are found by name, as the engine does.
			MethodInfo method = p_behaviour.GetType().GetMethod(p_strMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(p_behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
