/*
 * Plays looping music on one audio source and short effects through a pool of twenty sources, all
 * added to a single object that persists across scene loads. masterVolume drives the music source,
 * and masterSound drives the pool and any registered sources. Update copies both levels onto the
 * owned sources every frame, so SetVolume or SetSound take effect on the next frame. Clips load
 * from Resources on first use and stay cached by name. SetScript must run before SetStart's first
 * call or SetUserSound, because both use the user object it fetches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BGMManager : MonoBehaviour 
{
	[Range(0f, 1f)]
	public float masterVolume = 0.5f;
    [Range(0f, 1f)]
    public float masterSound = 0.5f;
    /// <summary>
    /// Set by the Instance getter when it creates the _BGMManager object. AddComponent runs Awake
    /// at once, so the sources exist before the getter returns.
    /// </summary>
    private static BGMManager sInstance;
	
    AudioSource audioSource1;
    AudioSource[] audioSourceList = new AudioSource[20];
    /// <summary>
    /// One cache shared by PlayBGM and PlayOnShotBGM, keyed by the bare name without its folder
    /// prefix.
    /// </summary>
    Dictionary<string, AudioClip> audioClipMap = null;
	/// <summary>
	/// Sources registered by other objects. Only SetAudioSound sets their volume; Update leaves
	/// them alone.
	/// </summary>
	List<AudioSource> audioList;
    UpDateUser UC;
    int BMGNum;

    public static BGMManager Instance 
    {
        get 
        {
            if( sInstance == null )
            {
                GameObject go = new GameObject("_BGMManager");
                sInstance = go.AddComponent<BGMManager> ();
            }
   
            return sInstance;
        }
    }
    
	void Awake()
	{
		audioSource1 = gameObject.AddComponent<AudioSource>();
		audioSource1.loop = true;
		audioSource1.Stop();

        for(int i=0; i<this.audioSourceList.Length; i++)
        {
            audioSourceList[i] = gameObject.AddComponent<AudioSource>();
            audioSourceList[i].Stop();
        }
        audioClipMap = new Dictionary<string, AudioClip>();
		audioList = new List<AudioSource>();
		// 호출될 수 있으니 가급적 여러개 만들지 말자.
		DontDestroyOnLoad(gameObject);
    }

    public void SetScript()
    {
        UC = StaticUIInfor.UC;
    }

    void Start()
    {
        StaticGameInfor.BGMVOLUME = masterVolume;
        StaticGameInfor.BGMSOUND = masterSound;
    }

    /// <summary>
    /// The first call finds BGMFlag false, takes the levels from the user object and sets the flag.
    /// Later calls reuse the values held in StaticGameInfor.
    /// </summary>
    public void SetStart()
    {
        if (StaticGameInfor.BGMFlag == true)
        {
            masterVolume = StaticGameInfor.BGMVOLUME;
            masterSound = StaticGameInfor.BGMSOUND;
        } else if (StaticGameInfor.BGMFlag == false)
        {
            masterVolume = UC.GetBGMVolume();
            masterSound = UC.GetBGMSound();
            StaticGameInfor.BGMFlag = true;
        }
    }

    void Update()
	{
		audioSource1.volume = masterVolume;
        for (int i = 0; i < this.audioSourceList.Length; i++)
        {
            audioSourceList[i].volume = masterSound;
        }
    }

	public void PlayBGM(string bgmName)
	{
		if( !this.audioClipMap.ContainsKey(bgmName) )
		{
			AudioClip ac = Resources.Load("BGM/"+bgmName) as AudioClip;
			if( ac==null )
			{
				// An unknown name returns without touching the current clip, so the previous music
				// keeps playing.
				return;
			}
			
			this.audioClipMap.Add(bgmName, ac);
		}
		
		this.audioSource1.clip = this.audioClipMap[bgmName];
		
		this.audioSource1.Play();
	}

    public void PlayOnShotBGM(string bgmName)
    {
        if (!this.audioClipMap.ContainsKey(bgmName))
        {
            AudioClip ac = Resources.Load("Sound/" + bgmName) as AudioClip;
            if (ac == null)
            {
                return;
            }

            this.audioClipMap.Add(bgmName, ac);
        }
        // Example: after twenty calls BMGNum is 20, so the next call reuses slot 0. PlayOneShot
        // does not cut off a clip that slot is still playing.
        if(BMGNum >= 20)
        {
            BMGNum = 0;
        }
        audioSourceList[BMGNum].clip = this.audioClipMap[bgmName];
        audioSourceList[BMGNum].PlayOneShot(audioSourceList[BMGNum].clip);
        BMGNum++;
    }

	public void SetAudioListAdd(AudioSource bgm)
	{
		audioList.Add(bgm);
	}

	public void SetAudioSound()
	{
		for(int i = 0 ; i < audioList.Count; i++)
		{
			audioList[i].volume = masterSound;
		}
	}

    public void SetUserSound()
    {
        UC.SetBGMVolume(masterVolume);
        UC.SetBGMSound(masterSound);
    }

	public void SetAudioListClear()
	{
		audioList.Clear();
	}
	public void Stop()
	{
		audioSource1.Stop();
	}

    public void SoundStop()
    {
        for (int i = 0; i < this.audioSourceList.Length; i++)
        {
            audioSourceList[i].Stop();
        }
    }

    public float GetVolume()
    {
        return masterVolume;
    }

    public void SetVolume(float volume)
    {
        StaticGameInfor.BGMVOLUME = volume;
        masterVolume = StaticGameInfor.BGMVOLUME;
    }

    public float GetSound()
    {
        return masterSound;
    }
    public void SetSound(float volume)
    {
        StaticGameInfor.BGMSOUND = volume;
        masterSound = StaticGameInfor.BGMSOUND;
    }
}
