/*
 * Tests CSoundManager against the host. Each test clears the class's static fields by reflection,
 * makes one manager with every clip slot filled, and runs a zero-length frame so that the
 * manager's Start has run before the test body. The private source arrays are read by reflection
 * to check volume, playback and mute directly.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

//-----------------------------------------------------------------------------
public class CSoundManagerTest : CSceneTest
{
	private CSoundManager m_soundManager;

	//-------------------------------------------------------------------------
	public CSoundManagerTest()
	{
		// Each test is a fresh start of the game, with no manager yet.
		typeof(CSoundManager).GetField("myInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// Both fields are static and outlive each test class instance; clearing them lets the
		// manager made below count as the first one again.
		typeof(CSoundManager).GetField("instances", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);

		m_soundManager = goNew().AddComponent<CSoundManager>();
		for (int i = 0; i < m_soundManager.m_aAudioClipSFXs.Length; i++)
			m_soundManager.m_aAudioClipSFXs[i] = new AudioClip();
		for (int i = 0; i < m_soundManager.m_aAudioClipMusic.Length; i++)
			m_soundManager.m_aAudioClipMusic[i] = new AudioClip();
		// A zero delta runs Start without moving any fade forward.
		CHost.vStepFrame(0.0f);
	}

	//-------------------------------------------------------------------------
	AudioSource[] aSources(string p_strField)
	{
		return (AudioSource[])typeof(CSoundManager).GetField(p_strField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_soundManager);
	}

	//-------------------------------------------------------------------------
	[Fact]
	public void vPlaySFX_PlaysUntilStopped_AndDropsTheTwentyFirst()
	{
		m_soundManager.vPlaySFX(CSoundManager.ESFX.eSFX_MU_Confirm);
		Assert.True(m_soundManager.fSFXPlaying(CSoundManager.ESFX.eSFX_MU_Confirm));
		m_soundManager.vStopSFX(CSoundManager.ESFX.eSFX_MU_Confirm);
		Assert.False(m_soundManager.fSFXPlaying(CSoundManager.ESFX.eSFX_MU_Confirm));

		// Twenty plays of one effect, then one more of another effect; the test expects that
		// twenty-first not to play, whichever effect it is.
		for (int i = 0; i < 20; i++)
			m_soundManager.vPlaySFX(CSoundManager.ESFX.eSFX_MU_MoveCursor);
		m_soundManager.vPlaySFX(CSoundManager.ESFX.eSFX_MU_Back);
		Assert.False(m_soundManager.fSFXPlaying(CSoundManager.ESFX.eSFX_MU_Back));
	}

	//-------------------------------------------------------------------------
	[Fact]
	public void vPlayMusic_CrossfadesAtOneUnitASecond()
	{
		AudioSource sourceMenu = aSources("m_aAudioSourceMusic")[(int)CSoundManager.EMusic.eMUS_MU];
		AudioSource sourceGame = aSources("m_aAudioSourceMusic")[(int)CSoundManager.EMusic.eMUS_GM];

		// After 0.5 s the menu track is at 0.5; 0.75 s more would reach 1.25, but the volume is
		// expected to stop at 1.0.
		m_soundManager.vPlayMusic(CSoundManager.EMusic.eMUS_MU, false);
		CHost.vStepFrame(0.5f);
		Assert.Equal((0.5f, true), (sourceMenu.volume, sourceMenu.isPlaying));
		CHost.vStepFrame(0.75f);
		Assert.Equal(1.0f, sourceMenu.volume);

		// Crossfade: the menu track goes down by 0.5 while the game track goes up by 0.5, and the
		// menu source stops when it reaches 0.
		m_soundManager.vPlayMusic(CSoundManager.EMusic.eMUS_GM, false);
		CHost.vStepFrame(0.5f);
		Assert.Equal((0.5f, true, 0.5f), (sourceMenu.volume, sourceMenu.isPlaying, sourceGame.volume));
		CHost.vStepFrame(0.5f);
		Assert.Equal((0.0f, false, 1.0f), (sourceMenu.volume, sourceMenu.isPlaying, sourceGame.volume));

		// A repeat without restart leaves the track as it is.
		m_soundManager.vPlayMusic(CSoundManager.EMusic.eMUS_GM, false);
		CHost.vStepFrame(0.5f);
		Assert.Equal((0.0f, 1.0f, true), (sourceMenu.volume, sourceGame.volume, sourceGame.isPlaying));

		// Only the track targeted above zero takes the new volume.
		m_soundManager.vSetMusicVolume(0.25f);
		CHost.vStepFrame(1.0f);
		Assert.Equal((0.0f, 0.25f), (sourceMenu.volume, sourceGame.volume));
		// Restores the game track to 1.0, a 0.75 rise within the 1 s step.
		m_soundManager.vSetMusicToMaxVolume();
		CHost.vStepFrame(1.0f);
		Assert.Equal((0.0f, 1.0f), (sourceMenu.volume, sourceGame.volume));
	}

	//-------------------------------------------------------------------------
	[Fact]
	public void muted_MutesAndUnmutesEverySource()
	{
		// All effect sources and both music sources together.
		AudioSource[] aSourcesAll = aSources("m_aAudioSourcesSFX").Concat(aSources("m_aAudioSourceMusic")).ToArray();

		m_soundManager.muted = true;
		Assert.All(aSourcesAll, audioSource => Assert.True(audioSource.mute));
		m_soundManager.muted = false;
		Assert.All(aSourcesAll, audioSource => Assert.False(audioSource.mute));
	}

	//-------------------------------------------------------------------------
	[Fact]
	public void Instance_IsTheFirstManagerToStart()
	{
		// A second manager starts in a later frame; Instance is still expected to be the first.
		goNew().AddComponent<CSoundManager>();
		CHost.vStepFrame(0.0f);

		Assert.Same(m_soundManager, CSoundManager.Instance);
	}
}
