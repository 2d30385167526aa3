/*
 * Drives five scripts one after another: the colour flash, the sound manager, the sprite animator,
 * the video player and the follower, each on new objects from goNew. Every frame goes through
 * vFrame, which advances the host by the fixed step, counts the frame and prints a state string
 * that the caller builds. The host's object list is never cleared, so objects from earlier runs
 * stay in the scene, and those still active keep getting Update in later runs.
 */
using System;
using System.Reflection;
using UnityEngine;

//-----------------------------------------------------------------------------
/// <summary>
/// The start: it does the engine's part as a scene would, making the objects, adding the scripts,
/// setting their fields with blank placeholder clips and textures, and running frames at a fixed
/// step, printing what each script produced.
/// </summary>
public class CExample
{
	/// <summary>
	/// Each frame passes this as Time.deltaTime, so a 0.5 s fade takes five frames.
	/// </summary>
	static readonly float msc_rFrameTime = 0.1f;
	/// <summary>
	/// Shared by all runs and never reset, so frame numbers carry on from one run into the next.
	/// </summary>
	static int ms_iFrame;

	//-------------------------------------------------------------------------
	static void Main()
	{
		vRunColorFlash();
		vRunSound();
		vRunSprite();
		vRunVideo();
		vRunFollow();
	}

	//-------------------------------------------------------------------------
	static void vFrame(Func<string> p_strState)
	{
		// A script added since the last step gets its Start here, before its first Update.
		CHost.vStepFrame(msc_rFrameTime);
		ms_iFrame++;
		Console.WriteLine("frame " + ms_iFrame + ": " + p_strState());
	}

	//-------------------------------------------------------------------------
	static GameObject goNew()
	{
		GameObject gameObject = new GameObject();
		// The scripts read and write renderer.material, so every object gets a Renderer; the
		// Transform is already there from the GameObject constructor.
		gameObject.AddComponent<Renderer>();
		return gameObject;
	}

	//-------------------------------------------------------------------------
	static void vRunColorFlash()
	{
		Console.WriteLine("== Colour flash: vStartFlash from red to blue and back, 0.5 s each way");
		GameObject gameObject = goNew();
		CColorFlash colorFlash = gameObject.AddComponent<CColorFlash>();
		Func<string> strColor = () =>
		{
			// The conversion to Color32 clamps each channel and rounds it to a byte, so a channel
			// of 0.75 prints as 191.
			Color32 color = gameObject.renderer.material.color;
			return "colour " + color.r + "," + color.g + "," + color.b + "," + color.a;
		};

		// Fields left unset are zero, so these are opaque red and opaque blue.
		colorFlash.vStartFlash(new Color { r = 1.0f, a = 1.0f }, new Color { b = 1.0f, a = 1.0f }, 0.5f);
		// Ten frames of 0.1 s make 1 s, which is one trip to blue and one back to red at 0.5 s
		// each way.
		for (int i = 0; i < 10; i++)
			vFrame(strColor);

		// Printed with no frame after the stop, so it shows only what vStopFlash itself leaves on
		// the material.
		colorFlash.vStopFlash(new Color { g = 1.0f, a = 1.0f });
		Console.WriteLine("vStopFlash(green): " + strColor());
	}

	//-------------------------------------------------------------------------
	static void vRunSound()
	{
		Console.WriteLine("== Sound manager, reached through CSoundManager.Instance");
		CSoundManager soundManagerNew = goNew().AddComponent<CSoundManager>();
		// Every clip slot is filled before any frame runs, so each effect and track the run asks
		// for has a clip.
		for (int i = 0; i < soundManagerNew.m_aAudioClipSFXs.Length; i++)
			soundManagerNew.m_aAudioClipSFXs[i] = new AudioClip();
		for (int i = 0; i < soundManagerNew.m_aAudioClipMusic.Length; i++)
			soundManagerNew.m_aAudioClipMusic[i] = new AudioClip();

		// From here the run uses only the reference that Instance returns, not soundManagerNew.
		CSoundManager soundManager = CSoundManager.Instance;
		// The music sources are the manager's own; read here to show the crossfade.
		AudioSource[] aMusic = (AudioSource[])typeof(CSoundManager).GetField("m_aAudioSourceMusic", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(soundManager);
		// Volumes print to two decimals; at one unit a second and 0.1 s frames, they move by 0.10
		// a frame.
		Func<string> strMusic = () => "menu music " + aMusic[0].volume.ToString("0.00") + (aMusic[0].isPlaying ? " playing" : " stopped") +
									  ", game music " + aMusic[1].volume.ToString("0.00") + (aMusic[1].isPlaying ? " playing" : " stopped");
		// One frame first, so the manager's Start runs before any call below.
		vFrame(strMusic);

		Console.WriteLine("vPlayMusic(eMUS_MU)");
		soundManager.vPlayMusic(CSoundManager.EMusic.eMUS_MU, false);
		// Ends only once the menu track reaches full volume, about ten frames at this step.
		while (aMusic[0].volume < 1.0f)
			vFrame(strMusic);

		Console.WriteLine("vPlayMusic(eMUS_GM)");
		soundManager.vPlayMusic(CSoundManager.EMusic.eMUS_GM, false);
		// The menu track fades down as the game track fades up, and the loop ends when the menu
		// source stops.
		while (aMusic[0].isPlaying)
			vFrame(strMusic);

		foreach (CSoundManager.ESFX eSFX in new[] { CSoundManager.ESFX.eSFX_MU_Confirm, CSoundManager.ESFX.eSFX_GM_World_CollectCoin })
		{
			soundManager.vPlaySFX(eSFX);
			Console.WriteLine("vPlaySFX(" + eSFX + "): fSFXPlaying " + soundManager.fSFXPlaying(eSFX));
		}
		// Only one effect is stopped; the printout shows that the other one is still playing.
		soundManager.vStopSFX(CSoundManager.ESFX.eSFX_MU_Confirm);
		Console.WriteLine("vStopSFX(eSFX_MU_Confirm): fSFXPlaying " + soundManager.fSFXPlaying(CSoundManager.ESFX.eSFX_MU_Confirm) +
						  ", eSFX_GM_World_CollectCoin " + soundManager.fSFXPlaying(CSoundManager.ESFX.eSFX_GM_World_CollectCoin));

		Console.WriteLine("vSetMusicVolume(0.5)");
		soundManager.vSetMusicVolume(0.5f);
		// Ends when the game track has faded down to the new volume of 0.5.
		while (aMusic[1].volume > 0.5f)
			vFrame(strMusic);

		// Read back without stepping a frame, so the mute shown is the one that the setter itself
		// applies.
		soundManager.muted = true;
		Console.WriteLine("muted = true: game music source muted " + aMusic[1].mute);
		soundManager.muted = false;
		Console.WriteLine("muted = false: game music source muted " + aMusic[1].mute);
	}

	//-------------------------------------------------------------------------
	static void vRunSprite()
	{
		Console.WriteLine("== Sprite: \"idle\" on start, then \"jump\" once");
		GameObject gameObject = goNew();
		CSpriteAnimator spriteAnimator = gameObject.AddComponent<CSpriteAnimator>();
		// Four textures, indexes 0 to 3, which the animation frames below refer to.
		Texture2D[] aTextures = { new Texture2D(), new Texture2D(), new Texture2D(), new Texture2D() };
		spriteAnimator.m_aTextures = aTextures;
		// At 10 frames a second and a 0.1 s step, each animation frame lasts one host frame: idle
		// cycles through 0.4 s, and jump lasts 0.4 s without looping.
		spriteAnimator.m_aAnimations = new[]
		{
			new CSpriteAnimationData { m_strName = "idle", m_nFramesPerSecond = 10,
				m_aiFrames = new[] { new CAnimationFrame { m_iTexture = 0, m_cFrames = 2 }, new CAnimationFrame { m_iTexture = 1, m_cFrames = 2 } } },
			new CSpriteAnimationData { m_strName = "jump", m_nFramesPerSecond = 10, m_fLoop = false,
				m_aiFrames = new[] { new CAnimationFrame { m_iTexture = 2, m_cFrames = 1 }, new CAnimationFrame { m_iTexture = 3, m_cFrames = 3 } } },
		};
		spriteAnimator.m_strAnimOnStart = "idle";
		// IndexOf gives -1 when the material holds no texture from this array, as happens before
		// any animation has shown one.
		Func<string> strTexture = () => "texture " + Array.IndexOf(aTextures, gameObject.renderer.material.mainTexture) + ", fAnimActive " + spriteAnimator.fAnimActive();

		// Six frames make 0.6 s, one and a half idle cycles.
		for (int i = 0; i < 6; i++)
			vFrame(strTexture);

		spriteAnimator.vPlayAnim("jump", CSpriteAnimator.EAnimPlayType.eAPT_Once);
		Console.WriteLine("vPlayAnim(\"jump\", eAPT_Once): " + strTexture());
		// Ends once the jump is no longer active.
		while (spriteAnimator.fAnimActive())
			vFrame(strTexture);
	}

	//-------------------------------------------------------------------------
	static void vRunVideo()
	{
		Console.WriteLine("== Video: vPlayVideo, vFadeIn, then vFadeOut until the object deactivates");
		GameObject gameObject = goNew();
		// The movie texture is on the material before the script is added, so it is already there
		// when Start runs.
		gameObject.renderer.material.mainTexture = new MovieTexture { audioClip = new AudioClip() };
		CVideoPlayer videoPlayer = gameObject.AddComponent<CVideoPlayer>();
		Func<string> strVideo = () => "alpha " + gameObject.renderer.material.color.a.ToString("0.00") + ", fMoviePlaying " + videoPlayer.fMoviePlaying() +
									  ", sound playing " + videoPlayer.audio.isPlaying + ", active " + gameObject.activeSelf;
		// One frame runs Start before vPlayVideo, the same order that the video tests use.
		vFrame(() => "started");

		videoPlayer.vPlayVideo();
		videoPlayer.vFadeIn(0.5f);
		Console.WriteLine("vPlayVideo, vFadeIn(0.5): " + strVideo());
		// Five frames of 0.1 s cover the 0.5 s fade in.
		for (int i = 0; i < 5; i++)
			vFrame(strVideo);

		videoPlayer.vFadeOut(0.5f);
		Console.WriteLine("vFadeOut(0.5): " + strVideo());
		// The fade out deactivates the object at its end; the host then skips the object's
		// scripts, and the loop stops.
		while (gameObject.activeSelf)
			vFrame(strVideo);
	}

	//-------------------------------------------------------------------------
	static void vRunFollow()
	{
		Console.WriteLine("== Follow: a follower trailing a moving target");
		GameObject gameObjectTarget = goNew();
		GameObject gameObject = goNew();
		// The follower keeps this z; per the follower test it sits 12 to the left of the target at
		// the target's height.
		gameObject.transform.position = new Vector3 { z = -10.0f };
		gameObject.AddComponent<Follow>().target = gameObjectTarget.transform;

		for (int i = 0; i < 5; i++)
		{
			Vector3 position = gameObjectTarget.transform.position;
			// The target moves 2 right and 0.5 up before each frame.
			position.x += 2.0f;
			position.y += 0.5f;
			gameObjectTarget.transform.position = position;
			vFrame(() => "target " + strPosition(gameObjectTarget.transform.position) + ", follower " + strPosition(gameObject.transform.position));
		}
	}

	//-------------------------------------------------------------------------
	static string strPosition(Vector3 p_position)
	{
		// Fields print in the default float format.
		return "(" + p_position.x + ", " + p_position.y + ", " + p_position.z + ")";
	}
}
