// A stand-in for the Unity engine: it draws nothing and plays no sound. Renderers, materials,
// textures and audio only hold the state that the scripts in src/ set and read back.
namespace UnityEngine
{
	//-------------------------------------------------------------------------
	public class Renderer : Component
	{
		public Material material { get; } = new Material();
	}

	//-------------------------------------------------------------------------
	public class Material : Object
	{
		public Color color { get; set; } = new Color { r = 1.0f, g = 1.0f, b = 1.0f, a = 1.0f };
		public Texture mainTexture { get; set; }
	}

	//-------------------------------------------------------------------------
	public class Texture : Object
	{
	}

	//-------------------------------------------------------------------------
	public class Texture2D : Texture
	{
	}

	//-------------------------------------------------------------------------
	public class MovieTexture : Texture
	{
		// Set by the host as it loads the movie.
		public AudioClip audioClip { get; set; }
		public bool isPlaying { get; private set; }

		//---------------------------------------------------------------------
		public void Play()
		{
			isPlaying = true;
		}

		//---------------------------------------------------------------------
		public void Stop()
		{
			isPlaying = false;
		}
	}

	//-------------------------------------------------------------------------
	public class AudioClip : Object
	{
	}

	//-------------------------------------------------------------------------
	public class AudioSource : Component
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1.0f;
		public bool mute { get; set; }
		// With no sound played, a source plays from Play until Stop.
		public bool isPlaying { get; private set; }

		//---------------------------------------------------------------------
		public void Play()
		{
			isPlaying = true;
		}

		//---------------------------------------------------------------------
		public void Stop()
		{
			isPlaying = false;
		}
	}
}
