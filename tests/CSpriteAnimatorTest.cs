/*
 * Tests CSpriteAnimator through named animations, and CSpriteAnimation directly by time, with
 * three textures that the frames name by index. sadRun lasts 0.3 s: texture 2 for 0.2 s, then
 * texture 1 for 0.1 s.
 */
using UnityEngine;
using Xunit;

//-----------------------------------------------------------------------------
public class CSpriteAnimatorTest : CSceneTest
{
	private Texture2D[] m_aTextures = { new Texture2D(), new Texture2D(), new Texture2D() };

	//-------------------------------------------------------------------------
	static CSpriteAnimationData sadRun()
	{
		// 10 frames a second: texture 2 for two frames, then texture 1 for one.
		return new CSpriteAnimationData
		{
			m_strName = "run",
			m_nFramesPerSecond = 10,
			m_aiFrames = new[] { new CAnimationFrame { m_iTexture = 2, m_cFrames = 2 }, new CAnimationFrame { m_iTexture = 1, m_cFrames = 1 } },
		};
	}

	//-------------------------------------------------------------------------
	[Fact]
	public void vPlayAnim_ShowsTheFramesOfTheAnimation()
	{
		GameObject gameObject = goNew();
		CSpriteAnimator spriteAnimator = gameObject.AddComponent<CSpriteAnimator>();
		spriteAnimator.m_aTextures = m_aTextures;
		CSpriteAnimationData sadIdle = new CSpriteAnimationData { m_strName = "idle", m_aiFrames = new[] { new CAnimationFrame { m_iTexture = 1, m_cFrames = 1 } } };
		CSpriteAnimationData sadNone = new CSpriteAnimationData { m_strName = "none", m_aiFrames = new CAnimationFrame[0] };
		spriteAnimator.m_aAnimations = new[] { sadIdle, sadRun(), sadNone };
		spriteAnimator.m_strAnimOnStart = "idle";

		// This frame runs Start, which is expected to play m_strAnimOnStart, so the idle texture
		// shows.
		CHost.vStepFrame(0.05f);
		Assert.Same(m_aTextures[1], gameObject.renderer.material.mainTexture);

		// The first frame shows at once, then the frames follow and wrap.
		spriteAnimator.vPlayAnim("run", CSpriteAnimator.EAnimPlayType.eAPT_Loop);
		Assert.Same(m_aTextures[2], gameObject.renderer.material.mainTexture);
		// The cumulative times are 0.05, 0.15, 0.25 and 0.35 s; 0.35 s wraps to 0.05 s into the
		// loop, which gives textures 2, 2, 1, 2.
		float[] arSteps = { 0.05f, 0.1f, 0.1f, 0.1f };
		int[] aiTextures = { 2, 2, 1, 2 };
		for (int i = 0; i < arSteps.Length; i++)
		{
			CHost.vStepFrame(arSteps[i]);
			Assert.Same(m_aTextures[aiTextures[i]], gameObject.renderer.material.mainTexture);
		}

		// Played once, it holds its last frame past the end, where looping would wrap to texture 2.
		spriteAnimator.vPlayAnim("run", CSpriteAnimator.EAnimPlayType.eAPT_Once);
		// At 0.15 s the one-shot is still running; after 0.4 s in all, it is past its 0.3 s end.
		CHost.vStepFrame(0.15f);
		Assert.True(spriteAnimator.fAnimActive());
		CHost.vStepFrame(0.25f);
		Assert.False(spriteAnimator.fAnimActive());
		Assert.Same(m_aTextures[1], gameObject.renderer.material.mainTexture);

		// The unknown name uses the default play type; the test expects nothing active and the
		// last texture to remain.
		spriteAnimator.vPlayAnim("unknown");
		CHost.vStepFrame(0.15f);
		Assert.False(spriteAnimator.fAnimActive());
		Assert.Same(m_aTextures[1], gameObject.renderer.material.mainTexture);

		// A looping animation with no frames shows texture 0 and goes on.
		spriteAnimator.vPlayAnim("none");
		CHost.vStepFrame(0.1f);
		Assert.True(spriteAnimator.fAnimActive());
		Assert.Same(m_aTextures[0], gameObject.renderer.material.mainTexture);
	}

	//-------------------------------------------------------------------------
	[Fact]
	public void vSetToTime_ClampsIntoTheAnimation_AndvUnloadUnloads()
	{
		CSpriteAnimationData sad = sadRun();
		sad.vCalcFramesExtended();
		CSpriteAnimation spriteAnimation = new CSpriteAnimation();
		spriteAnimation.vLoad(sad);
		spriteAnimation.vSetLooping(false);

		// 0.25 s falls in the last 0.1 s, so texture 1, and the animation is still short of its
		// 0.3 s end.
		spriteAnimation.vSetToTime(0.25f);
		Assert.Equal((1, true), (spriteAnimation.iTextureCur(), spriteAnimation.fAnimActive()));
		// A negative time is clamped to the start, where texture 2 shows.
		spriteAnimation.vSetToTime(-1.0f);
		Assert.Equal(2, spriteAnimation.iTextureCur());
		// Past the end it is clamped to the end, so a one-shot is finished there.
		spriteAnimation.vSetToTime(5.0f);
		Assert.Equal((1, false), (spriteAnimation.iTextureCur(), spriteAnimation.fAnimActive()));

		spriteAnimation.vUnload();
		Assert.False(spriteAnimation.fLoaded());
	}
}
