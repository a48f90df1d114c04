/*
 * Plays sound effects by numeric ID on AudioSource components attached to the main camera object.
 * PlaySound resolves the ID to a name through DataManager, plays a cached clip at once or asks
 * AssetBundleManager to load it, and _LoadSound plays it when the load completes. Played sources
 * stay in curSoundList and are reused once stopped, while FixedUpdate prunes stopped sources every
 * 8 seconds and expires cached clips that have gone 5 seconds without use. wantPlaySound counts
 * pending loads per name so repeated requests do not start duplicate downloads. Init must run
 * first, because curSoundList is null until then.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Pairs a loaded clip with its sound name and a countdown in seconds. UpdateSouceClipTime
/// decreases the countdown and destroys the clip once it reaches about zero, unless the clip is
/// still playing.
/// </summary>
public class AudioChipDelIfno
{
    AudioClip m_Clip;
    string m_name;
    /// <summary>
    /// Starts at 5 and is set back to 5 on every cache hit in GetAudioClipFromDownSource, so a
    /// sound played at least every 5 seconds stays cached.
    /// </summary>
    public float DelDlayTime = 5f;


    public AudioChipDelIfno(string strName, AudioClip clip)
    {
        m_name = strName;
        m_Clip = clip;
    }
    public AudioClip GetClip()
    {
        return m_Clip;
    }
    public string GetClipName()
    {
        return m_name;
    }
}
public class SoundManager : UnitySingleton<SoundManager>, IManager
{
    /// <summary>
    /// 当前正在播放的所有声音
    /// </summary>
    public List<AudioSource> curSoundList = null;

    /// <summary>
    /// One instantiated "UIClickSound_&lt;id&gt;" prefab per click ID. If the prefab has no
    /// AudioSource, a null value is stored and later calls skip playback.
    /// </summary>
    public Dictionary<int, AudioSource> clickSounds = new Dictionary<int, AudioSource>();

    /// <summary>
    /// Looping sources matched by their GameObject name "RoleRunSound_&lt;id&gt;", not by clip
    /// name.
    /// </summary>
    public List<AudioSource> runSounds = new List<AudioSource>();

    Transform objCamera = null;

    /// <summary>
    /// Pending loads per sound name. A positive count makes PlaySound refuse a second load of the
    /// same name until _LoadSound lowers it.
    /// </summary>
    Dictionary<string, int> wantPlaySound = new Dictionary<string, int>();
    List<AudioChipDelIfno> curHaveChipSource = new List<AudioChipDelIfno>();//声音的音频片段

    /// <summary>
    /// Runs from FixedUpdate, where Time.deltaTime is the fixed step. With a 0.02 s step, a clip
    /// that goes unused expires after about 250 ticks.
    /// </summary>
    void UpdateSouceClipTime()
    {
        for (int i = 0; i < curHaveChipSource.Count; i++)
        {
            curHaveChipSource[i].DelDlayTime -= Time.deltaTime;
            if (curHaveChipSource[i].DelDlayTime <= 0.01f)
            {
                AudioClip tempClip = curHaveChipSource[i].GetClip();
                if (tempClip != null)
                {
                    // Destroying a clip that is still playing would cut the audio, so its
                    // countdown is renewed instead.
                    if (!this.SoundIsPlayed(tempClip.name))
                    {
                        GameObject.Destroy(curHaveChipSource[i].GetClip());
                        curHaveChipSource.RemoveAt(i);
                        // Steps back so the element that shifted into slot i after RemoveAt is not
                        // skipped.
                        i--;
                    }
                    else
                    {
                        curHaveChipSource[i].DelDlayTime = 5;//重置回来
                    }
                }
            }
        }

    }
    AudioClip background = null;

    /// <summary>
    /// Returns the cached clip for the name, or null, and renews its 5 second lifetime.
    /// </summary>
    AudioClip GetAudioClipFromDownSource(string soundName)
    {
        for (int i = 0; i < curHaveChipSource.Count; i++)
        {
            if (curHaveChipSource[i].GetClipName().Equals(soundName))
            {
                curHaveChipSource[i].DelDlayTime = 5;
                return curHaveChipSource[i].GetClip();
            }
        }
        return null;
    }
    bool NowSouceHaveThisClip(string soundName)
    {
        for (int i = 0; i < curHaveChipSource.Count; i++)
        {
            if (curHaveChipSource[i].GetClipName().Equals(soundName))
            {
                return true;
            }
        }
        return false;
    }
    void AddOneClipToMySource(string strName, AudioClip clip)
    {
        AudioChipDelIfno clipIfno = new AudioChipDelIfno(strName, clip);
        curHaveChipSource.Add(clipIfno);

    }

    float ClearTime = 8;
    /// <summary>
    /// Every 8 seconds, destroys stopped sources through ClearFreeSound. On every tick, it ages the
    /// cached clips.
    /// </summary>
    void FixedUpdate()
    {
        ClearTime -= Time.deltaTime;
        if (ClearTime < 0.01f)
        {
            ClearFreeSound();
            ClearTime = 8;
        }

        UpdateSouceClipTime();
    }

    public bool SoundIsPlayed(int soundID)
    {
        string strName = DataManager.Instance.GetSoundNameByID(soundID);
        return this.SoundIsPlayed(strName);
    }

    //声音已经在播放
    bool SoundIsPlayed(string strSound)
    {
        // Matches on clip.name. This works because _LoadSound renames each instantiated clip to
        // its sound name.
        for (int i = 0; i < curSoundList.Count; i++)
        {
            if (curSoundList[i] != null && curSoundList[i].clip != null && curSoundList[i].clip.name == strSound && curSoundList[i].isPlaying)
            {
                return true;
            }
        }
        return false;
    }

    //限制最多只能播放M个相同的音效
    public bool SoundIsPlayedM3(int soundID)
    {
        string strName = DataManager.Instance.GetSoundNameByID(soundID);
        return this.SoundIsPlayedM3(strName);
    }

    //限制最多只能播放M个相同的音效
    bool SoundIsPlayedM3(string strSound)
    {

        // Returns true when the third playing copy is found. With two copies playing it returns
        // false, so forced play allows at most three concurrent copies of a sound.
        int iCount = 0;
        for (int i = 0; i < curSoundList.Count; i++)
        {
            if (curSoundList[i] != null && curSoundList[i].clip != null && curSoundList[i].clip.name == strSound && curSoundList[i].isPlaying)
            {
                iCount++;
                if (iCount >= 3)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Resumes an existing run source with looping on. Otherwise it instantiates the prefab from
    /// Resources and parents it to the camera at local zero. The new source's loop setting comes
    /// from the prefab, because only the existing-source branch sets loop.
    /// </summary>
    public void PlayRunSound(int id = 0)
    {
        if (LocalSetting.SysSetting.CloseMusic)
            return;
        if (objCamera == null)
        {
            GetObjCamera();
        }
        if (objCamera == null)
        {
            return;
        }
        string strAssetName = "RoleRunSound_" + id.ToString();
        for (int i = 0; i < runSounds.Count; i++)
        {
            if (strAssetName == runSounds[i].name)
            {
                if (!runSounds[i].isPlaying)
                {
                    runSounds[i].loop = true;
                    runSounds[i].Play();
                }
                return;
            }
        }
        AudioSource objClick = ((GameObject)GameObject.Instantiate(Resources.Load(strAssetName))).GetComponent<AudioSource>();
        if (objClick != null)
        {
            objClick.name = strAssetName;
            runSounds.Add(objClick);
            objClick.Play();
            objClick.transform.parent = objCamera;
            objClick.transform.localPosition = Vector3.zero;
        }
    }


    public void StopAllRun()
    {

    }

    /// <summary>
    /// The first call for an ID loads and caches the prefab, and later calls replay the cached
    /// source. Calling Play on a source that is already playing restarts it.
    /// </summary>
    public void PlayClickSound(int id = 0)
    {
        if (LocalSetting.SysSetting.CloseMusic)
            return;
        if (!clickSounds.ContainsKey(id))
        {
            if (objCamera == null)
            {
                GetObjCamera();
            }
            if (objCamera == null)
            {
                return;
            }
            string strClickName = "UIClickSound_" + id;
            UnityEngine.Object audioResource = Resources.Load(strClickName);
            if (audioResource != null)
            {
                clickSounds[id] = ((GameObject)GameObject.Instantiate(audioResource)).GetComponent<AudioSource>();
                clickSounds[id].transform.parent = objCamera;
                clickSounds[id].transform.localPosition = Vector3.zero;
                if (clickSounds[id] != null)
                {
                    clickSounds[id].Play();
                }
            }

        }
        else if (clickSounds[id] != null)
        {
            clickSounds[id].Play();
        }
    }
    //清理没有播放的声音
    public void ClearFreeSound()
    {
        // Destroys only the AudioSource component, not its GameObject. Sources without a clip are
        // kept. Null entries, left behind by earlier Destroy calls, are removed.
        for (int i = 0; i < curSoundList.Count; i++)
        {
            if (curSoundList[i] != null)
            {
                if (curSoundList[i].clip != null
                    && curSoundList[i].isPlaying == false)
                {
                    GameObject.Destroy(curSoundList[i]);
                    curSoundList.RemoveAt(i);
                    i--;
                }
            }
            else
            {
                curSoundList.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Destroys every tracked source whose clip carries the sound's name, whether it is playing or
    /// not.
    /// </summary>
    public void StopSound(int soundID)
    {
        string sound = DataManager.Instance.GetSoundNameByID(soundID);
        for (int i = 0; i < curSoundList.Count; i++)
        {
            if (curSoundList[i] != null)
            {
                if (curSoundList[i].clip != null && curSoundList[i].clip.name == sound)
                {
                    GameObject.Destroy(curSoundList[i]);
                    curSoundList.RemoveAt(i);
                    i--;
                }
            }
            else
            {
                curSoundList.RemoveAt(i);
                i--;
            }
        }
    }

    public void ClearAllSound(bool ClearBG)
    {
        // These collections are only emptied, not destroyed. The next click or run request for an
        // ID therefore instantiates a fresh prefab.
        clickSounds.Clear();
        runSounds.Clear();
        for (int i = 0; i < curSoundList.Count; i++)
        {
            if (curSoundList[i] != null && curSoundList[i].clip != null && (!ClearBG || !curSoundList[i].clip.name.StartsWith("BG")))
            {
                GameObject.Destroy(curSoundList[i]);
            }
        }
        curSoundList.Clear();
        if (ClearBG)
            background = null;
    }

    /// <summary>
    /// Creates the list that all play, stop and clear methods read. Calling any of them before this
    /// throws.
    /// </summary>
    public bool Init()
    {
        curSoundList = new List<AudioSource>();
        return true;
    }

    /// <summary>
    /// ID 0 means no sound and returns false. The Force variant skips the "already playing" check
    /// and allows up to three copies instead.
    /// </summary>
    public bool PlaySound(int soundID, bool bLoop = false)
    {
        if (soundID == 0)
            return false;
        return this.PlaySound(soundID, bLoop, false);
    }
    public bool PlaySoundForce(int soundID, bool bLoop = false)
    {
        if (soundID == 0)
            return false;
        return this.PlaySound(soundID, bLoop, true);
    }
    void AddSoundToPlay(string Name)
    {
        if (wantPlaySound.ContainsKey(Name))
        {
            wantPlaySound[Name]++;
        }
        else
        {
            wantPlaySound[Name] = 1;
        }
    }
    bool HaveSoundToPlay(string name)
    {
        return wantPlaySound.ContainsKey(name) && wantPlaySound[name] > 0;
    }
    /// <summary>
    /// Clamps the count at zero, so extra calls for a name cannot make it negative.
    /// </summary>
    void DelSoundToPlay(string name)
    {
        if (wantPlaySound.ContainsKey(name))
        {
            wantPlaySound[name]--;
            if (wantPlaySound[name] < 0)
            {
                wantPlaySound[name] = 0;
            }
        }

    }
    //播放一个声音
    bool PlaySound(int soundID, bool bLoop, bool force)
    {
        string strName = DataManager.Instance.GetSoundNameByID(soundID);
        if (AudioListener.pause == true)
            return false;
        if (string.IsNullOrEmpty(strName))
        {
            return false;
        }

        //如果不能播放出来的时候.
        if (!force && SoundIsPlayed(strName))
        {
            return false;
        }

        if (force && SoundIsPlayedM3(strName))
        {
            return false;
        }

        AudioClip tempClip = GetAudioClipFromDownSource(strName);
        if (tempClip != null)
        {
            this._PlaySound(tempClip, bLoop, force);
        }
        else
        {
            //如果正在下载这个资源.
            if (HaveSoundToPlay(strName))
            {
                return false;
            }

            AddSoundToPlay(strName);

            this._Down(strName, objCamera, bLoop, force);
        }

        return true;
    }

    bool SoundCanReplay(string soundName)
    {
        for (int i = 0; i < curSoundList.Count; i++)
        {
            if (curSoundList[i].clip.name == soundName)
            {
                if (curSoundList[i].isPlaying == false)
                {
                    curSoundList[i].Play();
                }
            }
        }

        return false;
    }

    //取得声音播放挂接的站点.
    void GetObjCamera()
    {
        if (objCamera == null)
        {
            //找一个camera来挂
            if (null == GameObject.FindWithTag("MainCamera"))
                return;
            objCamera = GameObject.FindWithTag("MainCamera").transform;
        }
     }

    /// <summary>
    /// Reuses the first stopped source from curSoundList. Otherwise it adds a new AudioSource to
    /// the camera object. The flag is set only on reuse, so only new components are appended to the
    /// list.
    /// </summary>
    void _PlaySound(AudioClip clip, bool loop, bool bForce)
    {
        GetObjCamera();

        if (objCamera == null || clip == null)
        {
            return;
        }

        bool bHaveCreateAduio = false;
        AudioSource source = GetFreeAudioSource();

        if (source == null)
        {

            source = objCamera.gameObject.AddComponent<AudioSource>();
        }
        else
        {
            bHaveCreateAduio = true;
        }

        source.clip = clip;
        source.loop = loop;
        source.mute = false;
        // With music closed, the source still plays but muted, so SoundIsPlayed and the three-copy
        // limit still count it.
        if (LocalSetting.SysSetting.CloseMusic == true)
        {
            source.mute = true;
        }
        // Stop before Play makes a reused source start from the beginning of its new clip.
        source.Stop();
        source.Play();
        if (bHaveCreateAduio == false)
        {
            curSoundList.Add(source);
        }


        clip = null;
    }

    /// <summary>
    /// A stopped source can be reused here before ClearFreeSound gets to destroy it.
    /// </summary>
    AudioSource GetFreeAudioSource()
    {
        for (int i = 0; i < curSoundList.Count; i++)
        {
            if (curSoundList[i] != null && curSoundList[i].isPlaying == false)
            {
                return curSoundList[i];
            }
        }
        return null;
    }


    /// <summary>
    /// Starts the loader coroutine, which calls _LoadSound with the request, name, loop flag and
    /// force flag once loading finishes.
    /// </summary>
    void _Down(string soundName, Transform objSound, bool bLoop, bool Force)
    {
        StartCoroutine(AssetBundleManager.loader.LoadSound(soundName, bLoop, Force, new LoadedHanderSound(_LoadSound)));
    }
    void _LoadSound(AssetBundleLoadAssetOperation soundRequest, string SoundName, bool bLoop, bool Force)
    {
        if (soundRequest == null || soundRequest.GetAsset<AudioClip>() == null)
        {
            return;
        }
        string downLoadResourcePath = Helper.GetAssetBundleName(AssetType.Sound, SoundName);
        //如果现在已经不想播放了.
        if ((false == Force && this.SoundIsPlayed(SoundName))
            || (true == Force && this.SoundIsPlayedM3(SoundName)))
        {
            //直接卸载资源包, 记录为可以播放状态, 不等gc了
            AssetBundleManager.UnloadAssetBundle(downLoadResourcePath);
            this.DelSoundToPlay(SoundName);
            return;
        }

        // An instance is played rather than the bundle asset itself, so that UpdateSouceClipTime
        // can destroy it and it can be renamed on its own.
        AudioClip temClip = GameObject.Instantiate(soundRequest.GetAsset<AudioClip>());

        if (bLoop == true)
        {
            background = null;
            // For looping requests, background keeps the original bundle asset, not the instance.
            background = soundRequest.GetAsset<AudioClip>();
        }

        this.DelSoundToPlay(SoundName);
        temClip.name = SoundName;
        // If another load finished first, the new copy and its bundle are discarded and the cached
        // clip is played, so each name has at most one cache entry.
        if (NowSouceHaveThisClip(SoundName))// 声音目录中已经有此声音
        {
            GameObject.Destroy(temClip);
            AssetBundleManager.UnloadAssetBundle(downLoadResourcePath);
            temClip = GetAudioClipFromDownSource(SoundName);
        }
        else
        {
            AddOneClipToMySource(SoundName, temClip);
        }
        _PlaySound(temClip, bLoop, Force);

        this.DelSoundToPlay(SoundName);
    }

    /// <summary>
    /// Resumes the listener and unmutes the sources muted by SoundSilent.
    /// </summary>
    public void CancelMute()
    {
        // PlaySound refuses every request while this flag is set, so clearing it also re-enables
        // new playback.
        AudioListener.pause = false;
        for (int i = 0; i < curSoundList.Count; ++i)
        {
            if (curSoundList[i] == null || curSoundList[i].clip == null)
                curSoundList.RemoveAt(i);
            else
                curSoundList[i].mute = false;
        }
    }
    /// <summary>
    /// Sets AudioListener.pause, which also makes PlaySound return false, and mutes every tracked
    /// source that has a clip.
    /// </summary>
    public void SoundSilent()
    {
        AudioListener.pause = true;
        for (int i = 0; i < curSoundList.Count; ++i)
        {
            if (curSoundList[i] != null)
            {
                if (curSoundList[i].clip != null)
                {
                    curSoundList[i].mute = true;
                }
            }
            else
                curSoundList.RemoveAt(i);
        }
    }
}
