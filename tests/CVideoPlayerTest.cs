/*
 * Tests CVideoPlayer on an object whose material already holds a MovieTexture with an audio clip.
 * The constructor runs Start in a zero-length frame and then calls vPlayVideo, so each test starts
 * with the movie playing.
 */
using UnityEngine;
using Xunit;

//-----------------------------------------------------------------------------
public class CVideoPlayerTest : CSceneTest
{
	private MovieTexture m_movieTexture = new MovieTexture { audioClip = new AudioClip() };
	private GameObject m_gameObject;
	private CVideoPlayer m_videoPlayer;

	//-------------------------------------------------------------------------
	public CVideoPlayerTest()
	{
		m_gameObject = goNew();
		m_gameObject.renderer.material.mainTexture = m_movieTexture;
		m_videoPlayer = m_gameObject.AddComponent<CVideoPlayer>();
		CHost.vStepFrame(0.0f);
		m_videoPlayer.vPlayVideo();
	}

	//-------------------------------------------------------------------------
	float rAlpha()
	{
		return m_gameObject.renderer.material.color.a;
	}

	//-------------------------------------------------------------------------
	[Fact]
	public void vPlayVideo_PlaysAndFades_ThenDeactivates()
	{
		AudioSource audioSource = m_gameObject.GetComponent<AudioSource>();
		Assert.Equal((true, true), (m_videoPlayer.fMoviePlaying(), audioSource.isPlaying));
		Assert.Same(m_movieTexture.audioClip, audioSource.clip);

		// The fade in sets alpha to 0 at once; 0.5 s of the 1 s fade gives 0.5, and 0.6 s more
		// would pass 1 but is expected to stop at 1.0.
		m_videoPlayer.vFadeIn(1.0f);
		Assert.Equal(0.0f, rAlpha());
		CHost.vStepFrame(0.5f);
		Assert.Equal(0.5f, rAlpha());
		CHost.vStepFrame(0.6f);
		Assert.Equal(1.0f, rAlpha());

		// At the end of this fade out, with the default arguments, the movie and its sound stop
		// and the object deactivates.
		m_videoPlayer.vFadeOut(1.0f);
		CHost.vStepFrame(0.5f);
		Assert.Equal((0.5f, true), (rAlpha(), m_gameObject.activeSelf));
		CHost.vStepFrame(0.6f);
		Assert.Equal((0.0f, false, false, false), (rAlpha(), m_videoPlayer.fMoviePlaying(), audioSource.isPlaying, m_gameObject.activeSelf));
	}

	//-------------------------------------------------------------------------
	[Fact]
	public void vFadeIn_EndsAFadeOutThatStillRuns()
	{
		m_videoPlayer.vFadeOut(1.0f);
		CHost.vStepFrame(0.5f);
		// Started halfway through the fade out; after both frames the object is expected to be
		// active and playing, so the fade out's end no longer applies.
		m_videoPlayer.vFadeIn(1.0f);
		CHost.vStepFrame(1.1f);
		CHost.vStepFrame(0.1f);
		Assert.Equal((1.0f, true, true), (rAlpha(), m_videoPlayer.fMoviePlaying(), m_gameObject.activeSelf));
	}

	//-------------------------------------------------------------------------
	[Fact]
	public void vFadeOut_KeepsPlaying_WhenNotToDisable()
	{
		// With false as the second argument, alpha reaches 0 but the movie keeps playing and the
		// object stays active.
		m_videoPlayer.vFadeOut(0.5f, false);
		CHost.vStepFrame(0.6f);
		Assert.Equal((0.0f, true, true), (rAlpha(), m_videoPlayer.fMoviePlaying(), m_gameObject.activeSelf));
	}
}
