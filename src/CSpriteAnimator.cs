/*
 * Drives a renderer's main texture from named sprite animations. Start expands each configured
 * animation's frame list into one texture index per frame, stores the animations by name, and can
 * start one of them. Update then advances the single shared CSpriteAnimation and shows the texture
 * at its current index in m_aTextures.
 */
using UnityEngine;
using System.Collections.Generic;

//-----------------------------------------------------------------------------
public class CSpriteAnimator : MonoBehaviour 
{
	public enum EAnimPlayType { eAPT_Auto,
								eAPT_Loop,
								eAPT_Once,
								
								eAPT_Max,
								eAPT_Nil
									};
	public Texture2D[] m_aTextures;
	public CSpriteAnimationData[] m_aAnimations;
	public string m_strAnimOnStart;

	private Dictionary<string, CSpriteAnimationData> m_dicAnims = new Dictionary <string, CSpriteAnimationData>();
	private CSpriteAnimation m_spriteAnimation = new CSpriteAnimation();

	//-------------------------------------------------------------------------	
	void Start () 
	{
		vFillDictionary();

		if (!string.IsNullOrEmpty(m_strAnimOnStart))
		{
			vPlayAnim(m_strAnimOnStart, EAnimPlayType.eAPT_Auto);
		}
	}

	//-------------------------------------------------------------------------
	void vFillDictionary()
	{
		foreach (CSpriteAnimationData spriteAnimationData in m_aAnimations)
		{			
			spriteAnimationData.vCalcFramesExtended();
			// Dictionary.Add throws on a duplicate key, so each animation name must be unique.
			m_dicAnims.Add(spriteAnimationData.m_strName, spriteAnimationData);		
		}
	}

	//-------------------------------------------------------------------------
	void Update () 
	{
		if (m_spriteAnimation.fLoaded())
		{	
			m_spriteAnimation.vUpdate();
			vSetTextureFromAnim();
		}
	}
	
	//-------------------------------------------------------------------------
	void vSetTextureFromAnim()
	{		
		int iTexture = m_spriteAnimation.iTextureCur();
		// The index comes straight from the frame data, so every m_iTexture must lie within
		// m_aTextures.
		renderer.material.mainTexture = m_aTextures[iTexture];
	}	

	//-------------------------------------------------------------------------
	public void vPlayAnim(string p_strName, EAnimPlayType p_eAPT = EAnimPlayType.eAPT_Auto)
	{
		CSpriteAnimationData spriteAnimationData = null;
		// An unknown name leaves the current animation playing unchanged.
		m_dicAnims.TryGetValue(p_strName, out spriteAnimationData);

		if (spriteAnimationData!=null)
		{
			m_spriteAnimation.vLoad(spriteAnimationData);

			// eAPT_Auto keeps the loop setting loaded from the animation data; the other two modes
			// override it.
			if (p_eAPT == EAnimPlayType.eAPT_Loop)
			{
				m_spriteAnimation.vSetLooping(true);
			}
			else if (p_eAPT == EAnimPlayType.eAPT_Once)
			{
				m_spriteAnimation.vSetLooping(false);
			}
			
			vSetTextureFromAnim();
		}
	}

	//-------------------------------------------------------------------------
	public bool fAnimActive()
	{ 
		return m_spriteAnimation.fAnimActive(); 
	}
}
