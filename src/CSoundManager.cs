/*
 * Plays music and sound effects from clips assigned per enum slot. Start stores the instance that
 * Instance returns, then adds a fixed pool of effect sources and one looping source per music
 * track to the game object. vPlaySFX takes the first idle effect source and drops the request if
 * every source is busy. vPlayMusic raises one track's target volume and zeroes the others. Update
 * moves each music source's volume toward its target by up to one unit per second, and stops
 * sources that reach zero.
 */
using UnityEngine;

//-----------------------------------------------------------------------------
public class CSoundManager : MonoBehaviour 
{
	public enum ESFX { eSFX_MU_MoveCursor,
					   eSFX_MU_Confirm,
					   eSFX_MU_Unavailable,
					   eSFX_MU_Back,

					   eSFX_GM_World_Hover,
					   eSFX_GM_World_Elevate,
					   eSFX_GM_World_Shield,
					   eSFX_GM_World_Speed,
					   eSFX_GM_World_SonicBlast,
					   eSFX_GM_World_SonicWave,
					   eSFX_GM_World_Revive,
					   eSFX_GM_World_Torpedo,
					   eSFX_GM_World_TorpedoHit,
					   eSFX_GM_World_Mine,
					   eSFX_GM_World_Laser,
					   eSFX_GM_World_CollectCoin,
					   eSFX_GM_World_TorpedoWarning,
					   eSFX_GM_World_CrashSlide,
					   eSFX_GM_World_BuyItem,

					   eSFX_Max,
					   eSFX_Nil = -1	
	};

	public enum EMusic {	eMUS_MU,
							eMUS_GM,
					    	
							eMUS_Max,
							eMUS_Nil = -1,
						   };

	/// <summary>
	/// Indexed by ESFX value, so the length comes from eSFX_Max; eSFX_Nil is -1 and cannot index
	/// the array.
	/// </summary>
	public AudioClip[] m_aAudioClipSFXs = new AudioClip[(int)CSoundManager.ESFX.eSFX_Max];
	public AudioClip[] m_aAudioClipMusic = new AudioClip[(int)CSoundManager.EMusic.eMUS_Max];
		
	/// <summary>
	/// Pool of simultaneously playable effects; a twenty-first simultaneous request is dropped by
	/// vPlaySFX.
	/// </summary>
	AudioSource[] m_aAudioSourcesSFX = new AudioSource[20];
	AudioSource[] m_aAudioSourceMusic = new AudioSource[(int)CSoundManager.EMusic.eMUS_Max];
	/// <summary>
	/// Volumes that Update fades toward, one per music source; a zero target means the track fades
	/// out and stops.
	/// </summary>
	float[] m_arAudioSourceMusicTargetVolumes = new float[(int)CSoundManager.EMusic.eMUS_Max];

	bool m_fMuted;

	private static CSoundManager myInstance;
	private static int instances=0;

	public static CSoundManager Instance
	{
		get
		{
			// When no instance has been stored yet, the scene is searched for one.
			if (myInstance == null)
			{
				myInstance = FindObjectOfType(typeof(CSoundManager)) as CSoundManager;
			}
			
			return myInstance;
		}
	}	

	static readonly float msc_rMaxMusicVolume = 1.0f;
	static readonly float msc_rMaxSFXVolume = 1.0f;

	void Start () 
	{
		// Every started manager is counted; only the first becomes the stored instance, but later
		// ones still build their own sources.
		instances++;

		if ( instances > 1 )
		{
			// Cannot have more than one
			Debug.Log("Warning: There are more than one Sound Manager");
		}
		else
		{
			myInstance = this;
		}
		vCreateAudioSources();
	}

	void Update ()
	{
		for (int i = 0; i < m_aAudioSourceMusic.Length; i++)
        {        
			float volCur = m_aAudioSourceMusic[i].volume;
			float volTarget = m_arAudioSourceMusicTargetVolumes[i];            

            // The step is Time.deltaTime, so a full fade from 0 to 1 takes about one second; e.g.
            // at 0.02 s per frame the volume moves 0.02 per frame.
            if (volCur > volTarget)
            {
				volCur -= Time.deltaTime;
                
				if (volCur < volTarget)
				{
					volCur = volTarget;
				}

				m_aAudioSourceMusic[i].volume = volCur;
            }
			else if (volCur < volTarget)
			{
				volCur += Time.deltaTime;
                
				if (volCur > volTarget)
				{
					volCur = volTarget;
				}
				
				m_aAudioSourceMusic[i].volume = volCur;
			}

            // If we faded out, stop the source.
			if (volCur <= 0 && volTarget == 0)
            {
				m_aAudioSourceMusic[i].Stop();
            }
        }
	}

	public bool muted
	{
		get
		{
			return m_fMuted;
		}
		
		set
		{
			// Setting the same value again does nothing, so the sources' mute flags are written
			// only on a change.
			if (m_fMuted == value)
				return;
			
			m_fMuted = value;
			
			if (m_fMuted)
				vMuteAllAudio();
			else
				vUnMuteAllAudio();
		}
	}

	void vMuteAllAudio()
	{
		for (int i = 0; i < m_aAudioSourcesSFX.Length; i++)
		{
			m_aAudioSourcesSFX[i].mute = true;		
		}      

		for (int i = 0; i < m_aAudioSourceMusic.Length; i++)
		{
			m_aAudioSourceMusic[i].mute = true;		
		}      	
	}

	void vUnMuteAllAudio()
	{
		for (int i = 0; i < m_aAudioSourcesSFX.Length; i++)
		{
			m_aAudioSourcesSFX[i].mute = false;		
		}      

		for (int i = 0; i < m_aAudioSourceMusic.Length; i++)
		{
			m_aAudioSourceMusic[i].mute = false;		
		}      	
	}
		
	//-------------------------------------------------------------------------
	void vCreateAudioSources()
	{
		for (int i = 0; i < m_aAudioSourcesSFX.Length; i++)
		{
			m_aAudioSourcesSFX[i] = gameObject.AddComponent<AudioSource>();
			m_aAudioSourcesSFX[i].volume = msc_rMaxSFXVolume;		
		}

		for (int i = 0; i < m_aAudioSourceMusic.Length; i++)
		{
			m_aAudioSourceMusic[i] = gameObject.AddComponent<AudioSource>();
			// Music source i plays clip i, so m_aAudioClipMusic must be filled before Start; each
			// track starts silent and Update fades it in.
			m_aAudioSourceMusic[i].clip = m_aAudioClipMusic[i];	
			m_aAudioSourceMusic[i].loop = true;	
			m_aAudioSourceMusic[i].volume = 0.0f;
		}
	}

	//-------------------------------------------------------------------------
	AudioSource asFindFree()
	{			
		for (int i = 0; i < m_aAudioSourcesSFX.Length; i++)
		{		
			if (!m_aAudioSourcesSFX[i].isPlaying)
			{
				return m_aAudioSourcesSFX[i];
			}
		}

		return null;
	}

	//-------------------------------------------------------------------------
	public void vPlayMusic(CSoundManager.EMusic p_eMusic, bool p_fRestart)
	{
		// Without a restart request, a track already targeted at full volume is left alone,
		// because Play would send it back to the start.
		if (!p_fRestart && m_arAudioSourceMusicTargetVolumes[(int)p_eMusic] == msc_rMaxMusicVolume)
			return;		
		
		for (int i = 0; i < m_aAudioSourceMusic.Length; i++)
		{		
			m_arAudioSourceMusicTargetVolumes[i] = 0.0f;
		}

		m_arAudioSourceMusicTargetVolumes[(int)p_eMusic] = msc_rMaxMusicVolume;
		// Other tracks keep playing while they fade out; Update stops each one once it is silent.
		m_aAudioSourceMusic[(int)p_eMusic].Play();
	}

	//-------------------------------------------------------------------------
	public void vPlaySFX(CSoundManager.ESFX p_eSFX, bool p_fLoop = false)
	{
		AudioSource asFree = asFindFree();
	
		if (asFree != null)
		{
			// The source keeps this clip after it finishes, and fSFXPlaying and vStopSFX match on
			// that clip.
			asFree.clip = m_aAudioClipSFXs[(int)p_eSFX];
			asFree.loop = p_fLoop;
			asFree.Play();		
		}
	}

	//-------------------------------------------------------------------------
	public bool fSFXPlaying(CSoundManager.ESFX p_eSFX)
	{
		for (int i = 0; i < m_aAudioSourcesSFX.Length; i++)
		{
			// Matching is by clip reference, so two ESFX slots that share one clip count as the
			// same effect.
			if (m_aAudioSourcesSFX[i].clip == m_aAudioClipSFXs[(int)p_eSFX] &&
				m_aAudioSourcesSFX[i].isPlaying)
			{
				return true;
			}
		}	

		return false;
	}

	//-------------------------------------------------------------------------
	public void vStopSFX(CSoundManager.ESFX p_eSFX)
	{
		for (int i = 0; i < m_aAudioSourcesSFX.Length; i++)
		{
			if (m_aAudioSourcesSFX[i].clip == m_aAudioClipSFXs[(int)p_eSFX] &&
				m_aAudioSourcesSFX[i].isPlaying)
			{
				m_aAudioSourcesSFX[i].Stop();
			}
		}		
	}	

	//-------------------------------------------------------------------------
	public void vSetMusicVolume(float p_uVolume)
	{
		for (int i = 0; i < m_arAudioSourceMusicTargetVolumes.Length; i++)
		{		
			// Only tracks with a nonzero target change, so tracks that are fading out keep fading;
			// Update reaches the new volume gradually.
			if (m_arAudioSourceMusicTargetVolumes[i] > 0.0f)
			{
				m_arAudioSourceMusicTargetVolumes[i] = p_uVolume;
			}
		}
	}

	//-------------------------------------------------------------------------
	public void vSetMusicToMaxVolume()
	{
		vSetMusicVolume(msc_rMaxMusicVolume);
	}
}
