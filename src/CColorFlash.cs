/*
 * Flashes a renderer's material color back and forth between two colors. vStartFlash sets the
 * colors and the period. Each vUpdateFlash, which Update runs while auto flash is on, counts a
 * timer down and blends the two colors by how much of the period is left, reversing direction at
 * each period boundary. vStopFlash ends the flash and sets one fixed color.
 */
using UnityEngine;

//-----------------------------------------------------------------------------
public class CColorFlash : MonoBehaviour 
{
	private Color32	m_color1;
	private Color32	m_color2;
	private float	m_rFlashRate;
	private float	m_rTimerCur;
	private bool	m_fFlashing;
	private bool	m_fForwardFlash = true;

	private bool	m_fAutoFlash = true;

	//-------------------------------------------------------------------------
	void Update () 
	{
		if (m_fAutoFlash)
			vUpdateFlash();
	}

	//-------------------------------------------------------------------------
	public void vStartFlash(Color p_color1, Color p_color2, float p_rRate)
	{
		m_color1 = p_color1;
		m_color2 = p_color2;

		m_fFlashing = true;
		m_rFlashRate = p_rRate;
		m_fForwardFlash = true;
	}

	//-------------------------------------------------------------------------
	public void vStopFlash(Color p_color)
	{
		m_fFlashing = false;

		gameObject.renderer.material.color = p_color;
	}

	//-------------------------------------------------------------------------
	public void vUpdateFlash()
	{
		if (m_fFlashing)
		{
			//update the timer...
			m_rTimerCur -= Time.deltaTime;

			if (m_rTimerCur < 0.0f)
			{
				// Carrying the overshoot into the next period keeps each cycle the same length;
				// e.g. rate 0.5 and timer -0.02 give 0.48.
				m_rTimerCur = m_rFlashRate + m_rTimerCur;
				m_fForwardFlash = !m_fForwardFlash;
			}

			float uAlphaForward = m_rTimerCur/m_rFlashRate;
			float uAlphaBackward = 1.0f - uAlphaForward;

			// Swapping the weights on forward passes makes the color sweep back toward the other
			// end, so the blend ping-pongs instead of snapping back.
			if (m_fForwardFlash)
			{
				uAlphaForward = uAlphaBackward;
				uAlphaBackward = 1.0f - uAlphaForward;
			}

			byte uSumR = (byte)(m_color1.r*uAlphaForward);
			byte uSumG = (byte)(m_color1.g*uAlphaForward);
			byte uSumB = (byte)(m_color1.b*uAlphaForward);
			uSumR += (byte)(m_color2.r*uAlphaBackward);
			uSumG += (byte)(m_color2.g*uAlphaBackward);
			uSumB += (byte)(m_color2.b*uAlphaBackward);
			
			Color32 colorCur;
			colorCur.r = uSumR;
			colorCur.g = uSumG;
			colorCur.b = uSumB;
			// Alpha is forced to full opacity whatever alpha the input colors carried.
			colorCur.a = 255;

			gameObject.renderer.material.color = colorCur;
		}
	}
}
