/*
 * Checks CColorFlash through a 1 s flash stepped by hand in both directions, then checks that one
 * frame after vStopFlash leaves the renderer on the stop colour.
 */
using UnityEngine;
using Xunit;

//-----------------------------------------------------------------------------
public class CColorFlashTest : CSceneTest
{
	//-------------------------------------------------------------------------
	[Fact]
	public void vStartFlash_PingPongsOpaqueBetweenTheColours_UntilStopped()
	{
		GameObject gameObject = goNew();
		CColorFlash colorFlash = gameObject.AddComponent<CColorFlash>();
		colorFlash.vStartFlash(new Color { r = 1.0f, a = 0.5f }, new Color { b = 1.0f, a = 0.5f }, 1.0f);

		// Red and blue at 0.25 s and 0.75 s toward the second colour, then mirrored on the way back.
		float[] arSteps = { 0.25f, 0.5f, 0.5f, 0.5f };
		(byte, byte)[] aExpected = { (191, 63), (63, 191), (63, 191), (191, 63) };
		// The times add up to 0.25, 0.75, 1.25 and 1.75 s; the last two fall 0.25 s and 0.75 s
		// into the way back from blue, so the pairs mirror the first two. Alpha is expected at 255
		// although both colours carry 0.5.
		for (int i = 0; i < arSteps.Length; i++)
		{
			CHost.vStepFrame(arSteps[i]);
			Color32 color = gameObject.renderer.material.color;
			Assert.Equal((aExpected[i].Item1, (byte)0, aExpected[i].Item2, (byte)255), (color.r, color.g, color.b, color.a));
		}

		Color colorStop = new Color { g = 1.0f, a = 1.0f };
		colorFlash.vStopFlash(colorStop);
		CHost.vStepFrame(0.25f);
		Assert.Equal(colorStop, gameObject.renderer.material.color);
	}
}
