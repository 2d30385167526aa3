/*
 * Plays a movie texture from the renderer's material, with its sound on the required AudioSource,
 * and fades the material's alpha in or out. The fade methods set a mode and reset a shared timer.
 * Update turns the elapsed time into an alpha each frame, and a finished fade-out can stop the
 * video and deactivate the object.
 */
using UnityEngine;

//--------------------------------------------------------------
[RequireComponent (typeof(AudioSource))]
public class CVideoPlayer : MonoBehaviour 
{
	private MovieTexture m_movieTexture;

	private float m_rFadeCur;
	private bool m_fFadeIn;
	private bool m_fFadeOut;
	/// <summary>
	/// Seconds per fade; each call to a fade method overwrites it.
	/// </summary>
	private float m_rFadeDuration = 0.5f;
	private bool m_fDisableOnFadeOut = true;

	//-------------------------------------------------------------------------
	void Start () 
	{	
		m_movieTexture = renderer.material.mainTexture as MovieTexture;
		audio.clip = m_movieTexture.audioClip;		
	}
	
	//-------------------------------------------------------------------------
	void Update () 
	{	
		if (m_fFadeIn)
		{
			m_rFadeCur += Time.deltaTime;
			// e.g. with a 0.5 s duration and 0.2 s elapsed, alpha is 0.4.
			float rAlpha = (m_rFadeCur / m_rFadeDuration);
			
			if (rAlpha >= 1.0f)
			{
				m_fFadeIn = false;
				vSetAlpha(1.0f);
			}
			else
			{
				vSetAlpha(rAlpha);
			}
		}
		else if (m_fFadeOut)
		{
			m_rFadeCur += Time.deltaTime;
			float rAlpha = (m_rFadeCur / m_rFadeDuration);
		
			if (rAlpha >= 1.0f)
			{			
				m_fFadeOut = false;
				vSetAlpha(0.0f);

				if (m_fDisableOnFadeOut)
				{
					vStopVideo();
					// Deactivating the object stops its Update, so no further fade runs until the
					// object is active again.
					gameObject.SetActive(false);
				}
			}
			else
			{
				vSetAlpha(1.0f-rAlpha);
			}			
		}
	}

	//-------------------------------------------------------------------------
	public void vPlayVideo()
	{
		// The texture is read again here, so a movie swapped onto the material after Start still
		// plays with its own sound.
		m_movieTexture = renderer.material.mainTexture as MovieTexture;
		audio.clip = m_movieTexture.audioClip;

		audio.Play();
		m_movieTexture.Play();
	}

	//-------------------------------------------------------------------------
	public void vStopVideo()
	{
		audio.Stop();
		m_movieTexture.Stop();
	}

	//-------------------------------------------------------------------------
	public bool fMoviePlaying()
	{
		return m_movieTexture.isPlaying;
	}

	//-------------------------------------------------------------------------
	public void vFadeIn(float p_rDuration = 0.5f)
	{
		// A repeated fade-in while one is running keeps its timer instead of restarting from
		// transparent.
		if (m_fFadeIn)
			return;

		m_fFadeIn = true;
		m_fFadeOut = false;
		m_rFadeCur = 0.0f;
		m_rFadeDuration = p_rDuration;
		vSetAlpha(0.0f);		
	}

	//-------------------------------------------------------------------------
	public void vFadeOut(float p_rDuration = 0.5f, bool p_fDisableOnFinish = true)
	{	
		// A fade-out replaces a fade-in that still runs, since both share the fade timer.
		if (m_fFadeOut)
			return;

		m_fFadeOut = true;
		m_fFadeIn = false;
		m_rFadeCur = 0.0f;
		m_rFadeDuration = p_rDuration;
		vSetAlpha(1.0f);
		m_fDisableOnFadeOut = p_fDisableOnFinish;
	}

	//-------------------------------------------------------------------------
	public void vSetAlpha(float p_uAlpha)
	{
		// Only alpha changes; the material's RGB stays as it was.
		Color color = gameObject.renderer.material.color;
		color.a	= p_uAlpha;		
		gameObject.renderer.material.color = color;
	}
}
