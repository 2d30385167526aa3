/*
 * Describes sprite animations as texture indices, each held for a number of frames, and plays them
 * back over time. CSpriteAnimationData expands its frame list into one texture index per frame at
 * a fixed frame rate. CSpriteAnimation loads that expanded list, advances its clock scaled by the
 * playback rate, wraps or clamps the clock to the total length, and maps the time to a texture
 * index. vCalcFramesExtended must run before vLoad, because vLoad reads the expanded array.
 */
using UnityEngine;

//--------------------------------------------------------------
[System.Serializable]		
public class CSpriteAnimationData
{
	public string m_strName;
	public CAnimationFrame[] m_aiFrames;
	[HideInInspector]
	public int[] m_aiFrameTexturesExtended;
	public int m_nFramesPerSecond = 30;
	public bool m_fLoop = true;

	//-------------------------------------------------------------------------
	public void vCalcFramesExtended()
	{
		if (m_aiFrames==null)
			return;

		// First count the number of frames in the entire array.
		int nTotalFrames = 0;
		for (int i = 0; i < m_aiFrames.Length; i++)
		{			
			nTotalFrames += m_aiFrames[i].m_cFrames;
		}
		
		m_aiFrameTexturesExtended = new int[nTotalFrames];
		
		int iCur = 0;
		for (int i = 0; i < m_aiFrames.Length; i++)
		{					
			for (int j = 0; j < m_aiFrames[i].m_cFrames; j++)
			{
				m_aiFrameTexturesExtended[iCur] = m_aiFrames[i].m_iTexture;
				iCur++;
			}
		}
	}
}

//--------------------------------------------------------------
[System.Serializable]		
public class CAnimationFrame
{
	public int m_iTexture;
	/// <summary>
	/// Number of consecutive frames that show m_iTexture.
	/// </summary>
	public int m_cFrames;
}

//--------------------------------------------------------------
public class CSpriteAnimation
{
	private CSpriteAnimationData m_sad;
	private float m_rTime;
	private float m_rTotalTime;
	private int m_iTextureCur;
	private bool m_fLoop;
	private bool m_fLoaded;
	private float m_rPlaybackRate = 1.0f;

	//-------------------------------------------------------------------------
	public void vLoad(CSpriteAnimationData p_sad)
	{
		m_sad = p_sad;
		m_rTime = 0.0f;
		// e.g. 30 fps and 12 expanded frames give 0.4 seconds.
		m_rTotalTime = (1.0f/p_sad.m_nFramesPerSecond)*p_sad.m_aiFrameTexturesExtended.Length;
		m_iTextureCur = iTextureFromTime();
		m_fLoop = p_sad.m_fLoop;
		m_fLoaded = true;
	}

	//-------------------------------------------------------------------------
	public void vUnload()
	{
		m_fLoaded = false;
	}

	//-------------------------------------------------------------------------
	public bool fLoaded()
	{
		return m_fLoaded;
	}
	
	//-------------------------------------------------------------------------
	public void vUpdate()
	{
		if (!m_fLoaded)
			return;

		m_rTime += Time.deltaTime * m_rPlaybackRate;

		if (m_rTime > m_rTotalTime)
		{
			// An animation with no frames has no cycle to wrap through, so it holds at time 0.
			if (m_fLoop && m_rTotalTime > 0.0f)
			{
				// Subtracting whole cycles leaves the right remainder even when one step spans
				// more than a full cycle.
				while (m_rTime > m_rTotalTime)
				{
					m_rTime -= m_rTotalTime;
				}
			}
			else
			{
				// Non-looping playback holds on the last frame, and fAnimActive reports false once
				// the time equals the total.
				m_rTime = m_rTotalTime;
			}
		}

		if (m_rTime < 0.0f)
		{
			if (m_fLoop)
			{
				while (m_rTime < 0.0f)
				{
					m_rTime += m_rTotalTime;
				}
			}
			else
			{
				m_rTime = 0.0f;
			}
		}

		m_iTextureCur = iTextureFromTime();
	}

	//-------------------------------------------------------------------------
	public int iTextureCur()
	{
		return m_iTextureCur;
	}

	//-------------------------------------------------------------------------
	public void vSetToTime(float p_rTime)
	{
		m_rTime = Mathf.Clamp(p_rTime, 0.0f, m_rTotalTime);
		m_iTextureCur = iTextureFromTime();
	}

	//-------------------------------------------------------------------------
	public void vSetLooping(bool p_fLoop)
	{
		m_fLoop = p_fLoop;
	}

	//-------------------------------------------------------------------------
	public bool fAnimActive()
	{
		if (!m_fLoaded)
			return false;

		if (m_fLoop)
			return true;

		// Exact equality works because the clamp in vUpdate assigns m_rTotalTime itself.
		return (m_rTime != m_rTotalTime);
	}

	int iTextureFromTime()
	{		
		// With no frames there is no texture to take, so texture 0 shows.
		if (m_sad.m_aiFrameTexturesExtended.Length == 0)
			return 0;

		// scale it to a 0->1 range
		var rPos = m_rTime/m_rTotalTime;

		int iCur = 0;

		if (rPos < 0.0f)
		{
			iCur = 0;
		}
		else if (rPos >= 1.0f)
		{
			// A time at the very end would index one past the array, so it maps to the last frame
			// instead.
			iCur = m_sad.m_aiFrameTexturesExtended.Length - 1;
		}
		else
		{
			// e.g. 4 frames and rPos 0.6 give index 2.
			iCur = (int)(rPos * m_sad.m_aiFrameTexturesExtended.Length);
		}		

		return m_sad.m_aiFrameTexturesExtended[iCur];
	}
}
