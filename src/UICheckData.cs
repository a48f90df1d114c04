/*
 * Drives the startup update check behind a loading window. It waits for the app config, compares
 * the app version, fetches the server's asset list and merges it against the packaged and
 * previously downloaded lists. It then downloads newer bundles with a cap on parallel requests,
 * stall timeouts and retry rounds, and finally hands off to the intro movie and the login scene.
 * Check runs these stages in order as nested coroutines, and curUpdateType marks the stage
 * reached. Each DownAsset coroutine reports back through DownloadOver, whose shared counters
 * DownAll polls. Update animates tips, redraws progress and watches the network each frame, while
 * button clicks flip flags the coroutines are waiting on.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class UICheckData : UIWindow
{
    /// <summary>
    /// Base timeout in seconds. GetServerInfo allows a third of it (20 s) without progress.
    /// DownAsset starts at the full 60 s and raises the limit to four times it (240 s) once any
    /// progress is seen.
    /// </summary>
    const float TIME_OUT = 60f;
    private XMLAssetList serverInfo;
    private XMLAssetList localInfo;
    /// <summary>
    /// Stage marker. CheckAssets spins until UpdateAssets sets _CheckAssetsOver. UpdateAssets
    /// leaves it unset when it stops on the failure dialog, so the flow waits until a retry run
    /// completes.
    /// </summary>
    private EUpdateType curUpdateType = EUpdateType._GetAppConfig;
    private string resURL = string.Empty;
    private string resURLSecond = string.Empty;
    /// <summary>
    /// Nothing in this class clears this flag, so once CheckProgram sets it the flow stays on the
    /// app-download tip.
    /// </summary>
    private bool NeedUpdatePrograma = false;
    /// <summary>
    /// NeedCheckNet enables the periodic reachability check in updateTheNet. NowNotTipNet
    /// suppresses the carrier-data warning; it is cleared when downloading starts on a local
    /// network, so a later switch to carrier data raises the tip.
    /// </summary>
    private bool NeedCheckNet = false;
    private bool NowNotTipNet = false;
    private GameObject objTry;
    private GameObject objDownTip;
    private GameObject objDownFailTip;
    private GameObject objSureDownTip;
    private GameObject objNetCHangeTip;
    private GameObject objProcess;
    /// <summary>
    /// Tip string ids in random order, filled once by SetTipData and cycled by UpdateDownSmallTip.
    /// </summary>
    private List<int> tipList = new List<int>();
    private bool bInit = false;
    private UILabel labSureDT;
    private UILabel labProcess;
    private UILabel labTip;
    private UILabel labDownTip;
    private UISlider sliderProcess;
    private float uTime = 0f;
    /// <summary>
    /// Number of trailing dots, from 1 to 3, that UpdateTips appends to the checking label.
    /// </summary>
    private int _tip = 1;
    private bool bUpdateTips = false;
    private int curShowTipNum = 0;
    /// <summary>
    /// Countdown reset to 0.3 s between progress redraws; downTipTime below is reset to 3 s between
    /// rotating tips.
    /// </summary>
    private float refreshDownTIme = 0.3f;
    private float downTipTime = 3f;
    private bool bGetServerInfoSuccess = false;
    private List<MyAsset> needDownload = new List<MyAsset>();
    private List<MyAsset> downFailList = new List<MyAsset>();
    /// <summary>
    /// Maps a localization key to how many of its queued assets are still pending. DownloadOver
    /// decrements it on success, and CheckAssets enables keys that reach zero.
    /// </summary>
    private Dictionary<string, int> localCount = new Dictionary<string, int>();
    private int downloadTotalNeed = 0;
    private int downloadTotalSuccess = 0;
    /// <summary>
    /// Set when the device is on carrier data during downloading. While it is set, DownAll stops
    /// queuing and running DownAsset coroutines fail at once, until SureNetDown clears it.
    /// </summary>
    private bool bChangeTheNet = false;
    private bool downloadOver = false;
    /// <summary>
    /// Counts requests in flight across batches. downloadCurrent and downloadFail count the
    /// finished and failed files of the current DownAll batch, and are compared with downloadNeed
    /// to detect the batch's end.
    /// </summary>
    private int downloadingCount = 0;
    private int downloadNeed = 0;
    private int downloadCurrent = 0;
    private int downloadFail = 0;
    private bool StartDown = false;
    private string downProBase = string.Empty;
    /// <summary>
    /// Sum of declared sizes of every queued file in this UpdateAssets run; it is the denominator
    /// of the progress bar.
    /// </summary>
    private float FileTotalByte = 0f;
    /// <summary>
    /// Declared bytes of files that completed successfully. curWWWDownBytes holds partial bytes per
    /// in-flight request, keyed by its index within the batch, and curDownFileList holds those
    /// indices.
    /// </summary>
    private uint curDownBytes = 0;
    private Dictionary<int, uint> curWWWDownBytes = new Dictionary<int,uint>();
    private List<int> curDownFileList = new List<int>();
    /// <summary>
    /// Switches DownAsset to the secondary resource URL; UpdateAssets sets it before its last retry
    /// round.
    /// </summary>
    private bool UseSecondResURL = false;
    /// <summary>
    /// Chooses in UpdateOver between moving on to data initialization and reloading DataManager.
    /// </summary>
    static public  bool IsReStart = false;
    float CurDownTime = 0.0f;
    bool bCalaTime = false;
    /// <summary>
    /// Names already reported as slow or failed, so each file is reported at most once per
    /// UpdateAssets run, which clears it.
    /// </summary>
    List<string> SendNotDownList = new List<string>();
    /// <summary>
    /// Guarded by bInit so it runs once. It caches child widgets by fixed paths, which must exist
    /// under this window, and hides the progress panel until downloading starts.
    /// </summary>
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labProcess = transform.FindChild("ObjProcess/Label_process").GetComponent<UILabel>();
        labTip = transform.FindChild("_Lab").GetComponent<UILabel>();
        sliderProcess = transform.FindChild("ObjProcess/Slider_Plan").GetComponent<UISlider>();
        objDownTip = transform.FindChild("DownTip").gameObject;
        objDownFailTip = transform.FindChild("TryToDown").gameObject;
        objProcess = transform.FindChild("ObjProcess").gameObject;
        objTry = transform.FindChild("Try").gameObject;
        objNetCHangeTip = transform.FindChild("objChangeNet").gameObject;
        objSureDownTip = transform.FindChild("MakeSureDown").gameObject;
        labSureDT = objSureDownTip.transform.FindChild("lab").GetComponent<UILabel>();
        labDownTip = objProcess.transform.FindChild("Label_Tips").GetComponent<UILabel>();
        objProcess.SetActive(false);
        downProBase = DataManager.Instance.GetString(18);
        SetTipData();
    }

    /// <summary>
    /// Starts the whole check pipeline and raises the flag that makes UIStart destroy the logo
    /// window on its next Update.
    /// </summary>
    public override void InitUI()
    {
        StartCoroutine(Check());
        UIStart.bDestory = true;
    }

    /// <summary>
    /// Polls until DataManager holds a config. On a failure flag it resets the flag and then
    /// chooses by ReadAppConfigNormalAddress. Either it requests another load after 0.1 s, or it
    /// falls back to the last locally saved config, showing the retry button if that also fails.
    /// </summary>
    IEnumerator LoadAppConfig()
    {
        curUpdateType = EUpdateType._GetAppConfig;
        while (DataManager.AppConfig == null)
        {
            if (DataManager.bAppConfigFailed)
            {
                DataManager.bAppConfigFailed = false;
                if (!DataManager.ReadAppConfigNormalAddress)
                {
                    DataManager.Instance.LoadAppConfig(0.1f);
                }
                else
                {
                    if (!DataManager.Instance.ReadMyLastLocalAppconfig())
                    {
                        objTry.gameObject.SetActive(true);
                    }
                }
            }
            // Yielding a plain number waits one frame in a Unity coroutine, so the config is
            // polled every frame.
            yield return 10;
        }
    }

    IEnumerator Check()
    {
        Init();
        yield return StartCoroutine(LoadAppConfig());
        // Both base URLs end in a slash because GetServerInfo and DownAsset append file paths
        // directly.
        resURL = DataManager.AppConfig.URL.ResURL + Platform.AssetsBundleFolder() + "/";
        resURLSecond = DataManager.AppConfig.URL.ResURL_Secend + Platform.AssetsBundleFolder() + "/";
        Global.GameType_ = DataManager.AppConfig.GameType;
        if (LOG.Log) Debug.Log("resURL:" + resURL);
        curUpdateType = EUpdateType._CheckProgram;
        yield return StartCoroutine(CheckProgram());
        curUpdateType = EUpdateType._CheckAssets;
        yield return StartCoroutine(CheckAssets());
        yield return new WaitForSeconds(0.1f);
        AppLocalization.LoadAtlas();
        // PlayMovie ends in UpdateOver, either at once or when the movie finishes.
        PlayMovie();
    }

    IEnumerator CheckProgram()
    {
        // Versions compare as strings with culture rules, character by character. For example,
        // "1.9" against "1.10" gives a positive result because '9' sorts after '1'. The flag is
        // set whenever the server version sorts after the built-in one.
        if (string.Compare(DataManager.AppConfig.MyVersion.AppVesion, BaseData.GameBaseVersion) > 0)
        {
            Debug.LogError(BaseData.GameBaseVersion + " ServerVersion  " + DataManager.AppConfig.MyVersion.AppVesion);
            NeedUpdatePrograma = true;
        }

        // Loops for as long as the flag stays set, keeping the app-download tip visible every
        // frame.
        while (NeedUpdatePrograma)
        {
            objDownTip.SetActive(true);
            yield return 1;
        }
    }

    void Update()
    {
        // The dot animation runs only before downloading starts; the other updaters check their
        // own flags.
        if (bUpdateTips && !StartDown)
        {
            UpdateTips();
        }
        UpdateDownPro();
        updateTheNet();
        UpdateDownSmallTip();
    }

    /// <summary>
    /// Every 3 s during downloading, shows the next tip id from tipList and wraps curShowTipNum
    /// back to zero after the last one.
    /// </summary>
    void UpdateDownSmallTip()
    {
        if (StartDown && tipList.Count > 0)
        {
            downTipTime -= Time.deltaTime;
            if (downTipTime <= 0.01f)
            {
                downTipTime = 3f;
                labDownTip.text = DataManager.Instance.GetString(tipList[curShowTipNum++]);
                if (curShowTipNum >= tipList.Count)
                {
                    curShowTipNum = 0;
                }
            }
        }
    }

    /// <summary>
    /// Shuffles the ids returned for the range 107000 to 107050 by repeatedly taking a random
    /// remaining id and removing it. With ids a, b, c it picks one of three, then one of two, then
    /// the last, so each returned id is added once in random order.
    /// </summary>
    void SetTipData()
    {
        List<int> tipIds=DataManager.Instance.GetStringListByID(107000, 107050);
        int tipCount = tipIds.Count;
        for(int i=0;i<tipCount;i++)
        {
            // Integer Random.Range excludes its upper bound, so the index always falls inside the
            // shrinking list.
            int curId = tipIds[UnityEngine.Random.Range(0, tipIds.Count)];
            tipList.Add(curId);
            tipIds.Remove(curId);
        }
    }



    /// <summary>
    /// Runs on every tenth frame, and only while downloads are expected. On carrier data, unless
    /// the tip is suppressed, it sets bChangeTheNet and shows the network-change dialog. That
    /// pauses queuing and fails running downloads until the player confirms.
    /// </summary>
    void updateTheNet()
    {
        if (Time.frameCount % 10 != 0) return;
        if (!NeedCheckNet)
        {
            return;
        }
        if (!NowNotTipNet && Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            bChangeTheNet = true;
            objNetCHangeTip.SetActive(true);
        }
        else if (NowNotTipNet && Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            NowNotTipNet = true;
        }
    }

    /// <summary>
    /// Redraws progress every 0.3 s while downloading, so partial bytes of in-flight requests show
    /// up between file completions.
    /// </summary>
    void UpdateDownPro()
    {
        if (StartDown)//开始下载文件：刷新进度
        {
            refreshDownTIme -= Time.deltaTime;
            if (refreshDownTIme <= 0.01f)
            {
                refreshDownTIme = 0.3f;
                SetCurDownProcess();
            }
        }
    }

    /// <summary>
    /// Called per frame but adds fixedDeltaTime, so the pace follows frame count. At 60 fps with a
    /// 0.02 s fixed step, the 0.6 threshold is crossed after about 30 frames, or roughly half a
    /// second. The frame that advances the dot count returns without redrawing.
    /// </summary>
    void UpdateTips()
    {
        uTime += Time.fixedDeltaTime;
        if (uTime > 0.6f)
        {
            _tip++;
            if (_tip > 3) _tip = 1;
            uTime = 0;
            return;
        }
        switch (_tip)
        {
            case 1:
                labTip.text = DataManager.Instance.GetString(1) + ".";
                break;
            case 2:
                labTip.text = DataManager.Instance.GetString(1) + "..";
                break;
            case 3:
                labTip.text = DataManager.Instance.GetString(1) + "...";
                break;
        }
    }

    /// <summary>
    /// Fetches the server list with one retry, merges the local lists, runs the download pass, then
    /// waits for the completed stage. Afterwards every localization key whose pending count reached
    /// zero is marked for use.
    /// </summary>
    IEnumerator CheckAssets()
    {
        bUpdateTips = true;
        yield return StartCoroutine(GetServerInfo());
        if (!bGetServerInfoSuccess)
        {
            // If this second attempt also fails, serverInfo stays null and UpdateAssets queues
            // nothing.
            yield return StartCoroutine(GetServerInfo());;
        }
        GetLocalInfo();
        yield return StartCoroutine(UpdateAssets());
        //检查下载文件的本地化的哪些Atlas需要使用
        while (curUpdateType != EUpdateType._CheckAssetsOver)
        {
            yield return 5;
        }
        foreach (KeyValuePair<string, int> var in localCount)
        {
            if (!string.IsNullOrEmpty(var.Key) && var.Value == 0)
            {
                AppLocalization.SetUse(var.Key);
            }
        }
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Builds localInfo from the asset list packaged in StreamingAssets, or from an empty list. It
    /// then overlays the downloaded-asset list saved under K_XAL. Each entry that TryAddAsset
    /// accepts is pointed at the persistent path, so it loads from there rather than the packaged
    /// copy.
    /// </summary>
    void GetLocalInfo()
    {
        string dataStr = string.Empty;
        StreamReader sr = null;
        string path = Application.streamingAssetsPath + "/UpdateFile.unity3d";
        using (sr = MyFile.LoadFile(path, true))
        {
            if (sr != null)
            {
                sr.BaseStream.Seek(0, SeekOrigin.Begin);
                dataStr = sr.ReadToEnd();
                localInfo = MyXML.LoadData<XMLAssetList>(dataStr);
            }
        }

        if (localInfo == null)
        {
            localInfo = new XMLAssetList();
        }
        // 解析本地储存数据
        XMLAssetList updateFile = null;
        dataStr = LocalSetting.GetString("K_XAL");
        if (!string.IsNullOrEmpty(dataStr))
        {
            updateFile = MyXML.LoadData<XMLAssetList>(dataStr);
            dataStr = string.Empty;
        }
        if (updateFile == null) updateFile = new XMLAssetList();
        for (int i = 0; i < updateFile.AssetList.Count; ++i)
        {
            if (localInfo.TryAddAsset(updateFile.AssetList[i]))
            {
                AssetBundleManager.SetAssetPath(updateFile.AssetList[i].Name, EAssetPathInfo.PersistenPath);
            }
        }
    }

    /// <summary>
    /// Downloads the server asset list through a no-cache URL. The 20 s limit restarts whenever
    /// progress rises, so only a stall, not a slow transfer, aborts it. Success sets
    /// bGetServerInfoSuccess; timeouts and parse exceptions leave serverInfo null.
    /// </summary>
    IEnumerator GetServerInfo()
    {
        string url = resURL + "UpdateFile.unity3d";
        float failTime = TIME_OUT / 3f;

        float filePro = 0f;
        url = Helper.GetNoCacheURL(url);
        WWW wwwServer = new WWW(url);
        while (!wwwServer.isDone)
        {
            failTime -= Time.deltaTime;
            if (wwwServer.progress > filePro)
            {//有下载进展 超时重新计算
                filePro = wwwServer.progress;
                failTime = TIME_OUT / 3f;
            }
            if (failTime < 0.01f)
            {//下载超时
                wwwServer = null;
                serverInfo = null;
                yield break;
            }
            yield return 5;
        }
        try
        {
            if (wwwServer.error == null)
            {
                serverInfo = MyXML.LoadXml<XMLAssetList>(wwwServer.bytes, true, string.Empty);
                bGetServerInfoSuccess = true;
                wwwServer = null;
            }
            else
            {
                if (LOG.LogError) Debug.LogError("资源更新失败：" + wwwServer.error + "  url:" + url);
                yield break;
            }
        }
        catch (Exception ex)
        {
            if (LOG.LogError) Debug.LogError(ex);
            wwwServer = null;
            serverInfo = null;
            yield break;
        }
        // Reached only on success, and covers a parser that returns null, so UpdateAssets can
        // iterate AssetList.
        if (serverInfo == null) serverInfo = new XMLAssetList();
    }

    /// <summary>
    /// Fills the first placeholder of the configured app URL with the channel id and opens it. Does
    /// nothing when no URL is configured.
    /// </summary>
    public void GoToDownURL()
    {
        if (!string.IsNullOrEmpty(DataManager.AppConfig.URL.AppURL))
        {
            Application.OpenURL(string.Format(DataManager.AppConfig.URL.AppURL, SDKManager.channelID));
        }
    }
    /// <summary>
    /// Resets per-run state so TryDownAgain can run it again. It queues every server asset whose
    /// version is above the local one and asks for confirmation on carrier data. With no network it
    /// stops on the failure dialog. It then runs one full pass and up to three retry passes over
    /// the failures, the last against the secondary URL.
    /// </summary>
    IEnumerator UpdateAssets()
    {
        StartDown = false;
        needDownload.Clear();
        SendNotDownList.Clear();
        FileTotalByte = 0f;
        curDownBytes = 0;
        NeedCheckNet = false;
        UseSecondResURL = false;
        if (serverInfo != null)
        {
            foreach (MyAsset ser in serverInfo.AssetList)
            {
                int localV = localInfo.GetVersionByName(ser.Name);
                if (ser.Version > localV)
                {
                    // Windows whose object name starts with "@" queue only assets that
                    // AppLocalization reports as needing an update. Each such asset is tagged with
                    // its localization key and counted in localCount.
                    if (!this.name.StartsWith("@"))
                    {
                        needDownload.Add(new MyAsset(ser.Version, ser.Name, ser.FileBytes));
                        FileTotalByte += ser.FileBytes;
                    }
                    else
                    {
                        bool needUpdate = false;
                        string local = null;
                        AppLocalization.GetLocalization(ser.Name, out local, out needUpdate);
                        if (needUpdate)
                        {
                            MyAsset asset = new MyAsset(ser.Version, ser.Name, ser.FileBytes);
                            asset.localization = local;
                            needDownload.Add(asset);
                            FileTotalByte += ser.FileBytes;
                            if (localCount.ContainsKey(local))
                            {
                                ++localCount[local];
                            }
                            else
                            {
                                localCount[local] = 1;
                            }
                        }
                    }
                }
            }
        }
        downloadTotalNeed = needDownload.Count;
        downloadTotalSuccess = 0;
        if (downloadTotalNeed > 0)
        {//需要下载
            NowNotTipNet = true;
            NeedCheckNet = true;
            if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                // The size is shown in MB from 1 MiB upward, otherwise in KB. For example,
                // 3,670,016 bytes shows as "3.5M", since "##.##" drops trailing zeros; KB values
                // are printed unrounded.
                if (FileTotalByte >= 1024f * 1024f)
                {
                    labSureDT.text = string.Format(DataManager.Instance.GetString(19), (FileTotalByte / (1024 * 1024)).ToString("##.##") + "M");
                }
                else
                {
                    labSureDT.text = string.Format(DataManager.Instance.GetString(19), (FileTotalByte / 1024).ToString() + "KB");
                }
                objSureDownTip.SetActive(true);
            }
            else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                NowNotTipNet = false;
                StartDown = true;
            }
            else if (Application.internetReachability == NetworkReachability.NotReachable)
            {//网络不可用
                objDownFailTip.SetActive(true);
                yield break;
            }
            // Waits for either the local-network branch above or the SureDown button to set
            // StartDown.
            while (!StartDown)
            {
                yield return 1;
            }
            labProcess.text = "0/" + downloadTotalNeed.ToString();
            objProcess.SetActive(true);
            labTip.gameObject.SetActive(false);
            TryCreateSavePath();
            yield return StartCoroutine(DownAll(needDownload, true));
        }
        // downloadFail and downFailList describe only the last batch, since DownAll resets them,
        // so each retry re-downloads just that batch's failures.
        if (downloadFail > 0)
        {
            needDownload = new List<MyAsset>(downFailList);
            yield return StartCoroutine(DownAll(needDownload,false));
        }
        if(downloadFail>0)
        {
            needDownload = new List<MyAsset>(downFailList);
            yield return StartCoroutine(DownAll(needDownload, false));
        }
        // Only the final retry round uses the secondary URL.
        UseSecondResURL = true;
        if(downloadFail>0)
        {
            needDownload = new List<MyAsset>(downFailList);
            yield return StartCoroutine(DownAll(needDownload, false));
        }
        // Reports result 1 only when something was needed and the last pass ended with no
        // failures.
        if (downloadTotalNeed>0&&downloadFail == 0)
        {
            SendToMyServerNotDownOver(1);
        }
        StartDown = false;
        // Failures of optional files are tolerated. Only assets with mustDownMe equal to 1 stop
        // the flow on the retry dialog, leaving curUpdateType unfinished.
        if (downloadFail > 0)
        {
            bool haveMustFile = false;
            for (int i = 0; i < downFailList.Count; i++)
            {
                if (downFailList[i].mustDownMe == 1)
                {
                    haveMustFile = true;
                    break;
                }
            }
            if (haveMustFile)
            {
                objDownFailTip.SetActive(true);
                yield break;
            }
        }
        curUpdateType = EUpdateType._CheckAssetsOver;
    }
    /// <summary>
    /// 单个方法所有的资源
    /// </summary>
    /// <returns></returns>
    IEnumerator DownAll(List<MyAsset> needDown, bool isFirstDown)
    {
        if (SDKManager.sdk.LOGGER) SDKManager.sdk.Log("下载资源，总个数：" + needDown.Count);
        downloadNeed = needDown.Count;
        downFailList.Clear();
        downloadOver = false;
        // An empty batch is marked over at once, because no DownloadOver call would ever set it.
        if (downloadNeed == 0)
        {
            downloadOver = true;
        }
        // Only the first batch resets the in-flight counter. A batch ends only when that counter
        // is back at zero, so retries start from zero anyway.
        if (isFirstDown)
        {
            downloadingCount = 0;
        }
        downloadCurrent = 0;
        downloadFail = 0;
        for (int i = 0; i < needDown.Count; ++i)
        {
            // Queues nothing new while more than ten requests are in flight, so at most eleven run
            // at once, or while the network-change dialog is up.
            while (downloadingCount > 10 || bChangeTheNet)
            {
                yield return 1;
            }
            downloadingCount++;
            StartCoroutine(DownAsset(needDown[i], i));
        }
        // DownloadOver sets downloadOver when the last request of the batch reports back.
        while (!downloadOver)
        {
            yield return 1;
        }
    }

    /// <summary>
    /// Progress is completed-file bytes plus each in-flight request's partial bytes, over the whole
    /// run's FileTotalByte. For example, 2 MiB done plus 512 KiB in flight out of 5 MiB gives 0.5,
    /// shown as 50%. Retry batches add onto curDownBytes, so progress keeps counting against the
    /// original total.
    /// </summary>
    void SetCurDownProcess()
    {
        uint totalDownBytes = 0;
        for (int i = 0; i < curDownFileList.Count; i++)
        {
            if (curWWWDownBytes.ContainsKey(curDownFileList[i]))
            {
                totalDownBytes += curWWWDownBytes[curDownFileList[i]];
            }
        }
        string TotalShowString = string.Empty;
        string downedShowString = string.Empty;
        if (FileTotalByte / (1024f * 1024f) > 1f)
        {
            TotalShowString = (FileTotalByte / (1024f * 1024f)).ToString("##.##") + "M";
            downedShowString = ((curDownBytes + totalDownBytes) / (1024f * 1024f)).ToString("##.##") + "M";
        }
        else
        {
            TotalShowString = (FileTotalByte / (1024f)).ToString() + "KB";
            // Integer division by 1024u, so the downloaded amount shows in whole KB.
            downedShowString = ((curDownBytes + totalDownBytes) / (1024u)).ToString() + "KB";
        }
        sliderProcess.value = (curDownBytes + totalDownBytes) * 1.0f / (FileTotalByte);
        labProcess.text = string.Format(downProBase, Mathf.CeilToInt(sliderProcess.value * 100f), downedShowString, TotalShowString);
    }

    /// <summary>
    /// 单个文件下载完成
    /// </summary>
    /// <param name="asset">资源</param>
    /// <param name="error">错误信息：成功则为null</param>
    void DownloadOver(MyAsset asset, string error = null)
    {
        // Called once per DownAsset coroutine, on success, failure or timeout, which keeps the
        // in-flight and finished counters balanced.
        downloadingCount--;
        downloadCurrent++;
        if (error == null)
        {
            downloadTotalSuccess++;
            // Adds the declared size rather than bytes received, so the bar reaches the total when
            // every file succeeds.
            curDownBytes += asset.FileBytes;
            SetCurDownProcess();
            if (asset.localization != null && localCount.ContainsKey(asset.localization))
            {
                --localCount[asset.localization];
            }
        }
        else
        {
            ++downloadFail;
            downFailList.Add(asset);
            if (LOG.LogError) Debug.LogError(error);
        }
        // The batch ends only when no request is in flight and the finished count equals the batch
        // size, which cannot happen while DownAll is still queuing.
        if (downloadingCount == 0 && downloadCurrent == downloadNeed)
        {//全部下载完成
            downloadOver = true;
            // needDownload is rebuilt to hold only this batch's failures.
            needDownload.Clear();
            needDownload.AddRange(downFailList);
        }
    }

    /// <summary>
    /// 单个资源的下载
    /// </summary>
    /// <returns></returns>
    IEnumerator DownAsset(MyAsset asset, int index)
    {
        float log_time = 0f;
        int log_times = 1;

        // Allows 60 s for the first bytes; any progress raises the stall limit to 240 s.
        float failTime = TIME_OUT;

        float tenSubTime = 0.0f;
        bool isSendTenSb = false;
        float filePro = 0f;
        string url;
        if (UseSecondResURL)
        {
            url = resURLSecond + asset.Path;
        }
        else
        {
            url = resURL + asset.Path;
        }
        
        url = Helper.GetNoCacheURL(url);
        // Registers this batch index so SetCurDownProcess adds its partial bytes until the request
        // finishes.
        curDownFileList.Add(index);
        WWW www = new WWW(url);
        if (SDKManager.sdk.LOGGER) SDKManager.sdk.Log("开始下载：[" + 0f.ToString("F2") + "][" + asset.Name + "], version:" + asset.Version);
        while (!www.isDone)
        {
            log_time += Time.deltaTime;
            failTime -= Time.deltaTime;
            tenSubTime += Time.deltaTime;
            curWWWDownBytes[index] = (uint)(www.bytesDownloaded);
            if (www.progress > filePro)
            {//有下载进展 超时重新计算
                filePro = www.progress;
                tenSubTime = 0.0f;//下载有进度，重新计算10s
                failTime = TIME_OUT * 4;
            }
            //如果10s没有下载一个文件，返回给服务器这个超时文件
            if (tenSubTime >= 10f && !isSendTenSb)
            {
                isSendTenSb = true;
                if (!SendNotDownList.Contains(asset.Name))
                {//如果同一个文件 都在10s没有下载成功，只发送一次
                    SendToMyServerNotDown10S(asset.Name, asset.FileBytes.ToString(), asset.Version.ToString());
                }
            }
            // A pending network-change dialog fails the request at once, so it lands in
            // downFailList for the retry rounds.
            if (failTime < 0.01f || bChangeTheNet)
            {//下载超时
                DownloadOver(asset, "下载超时：" + url);
                if (SDKManager.sdk.LOGGER) SDKManager.sdk.Log("下载超时：[" + log_time.ToString("F2") + "][" + downloadFail.ToString("D4") + "][" + asset.Name +"], url:" + url);
                www = null;
                yield break;
            }
            if (log_time > (15f * log_times))
            {
                log_times++;
                if (SDKManager.sdk.LOGGER) SDKManager.sdk.Log("下载中：[" + log_time.ToString("F2") + "][" + asset.Name + "], version:" + asset.Version + ", progress:" + filePro * 100f + "%, bytes:" + www.bytesDownloaded);
            }
            yield return 2;
        }
        yield return www;
        curDownFileList.Remove(index);
        curWWWDownBytes.Remove(index);
        if (www.error == null)
        {
            SaveAsset(asset, www.bytes);
            DownloadOver(asset, null);
            if (SDKManager.sdk.LOGGER) SDKManager.sdk.Log("下载成功：[" + log_time.ToString("F2") + "][" + downloadTotalSuccess.ToString("D4") + "][" + asset.Name + "], 大小:" + (www.bytesDownloaded / 1024) + "KB");
        }
        else
        {
            // Failed requests are also reported through the slow-download endpoint, once per file
            // name.
            DownloadOver(asset, www.error + "\n地址:" + url);
            if (!SendNotDownList.Contains(asset.Name))
            {//如果同一个文件 都在10s没有下载成功，只发送一次
                SendToMyServerNotDown10S(asset.Name, asset.FileBytes.ToString(), asset.Version.ToString());
            }
            if (SDKManager.sdk.LOGGER) SDKManager.sdk.Log("下载失败：[" + log_time.ToString("F2") + "][" + downloadFail.ToString("D4") + "][" + asset.Name + "], error:" + www.error + "url:" + url);
        }
        www = null;
    }

    /// <summary>
    /// Final step, reached through OnMovieEnd. It hides the download widgets, then either advances
    /// the app state to data initialization or, on a restart, reloads DataManager. In both cases it
    /// opens the login scene.
    /// </summary>
    void UpdateOver()
    {
        bUpdateTips = false;
        labTip.text = DataManager.Instance.GetString(2);
        objDownTip.SetActive(false);
        objProcess.SetActive(false);
        if (!IsReStart)
        {
            AppState.SetState(EAppState._02_DataInitialize);
        }
        else
        {
            DataManager.Instance.ReLoad();
        }
        SceneManager.Instance.GoLoginScene();
    }

    /// <summary>
    /// Creates the persistent save folder before downloading, so File.Create in SaveAsset has a
    /// directory to write into.
    /// </summary>
    static void TryCreateSavePath()
    {
        string savePath = Platform.Asset_PersistenSavePath;
        if (!Directory.Exists(savePath))
        {
            Directory.CreateDirectory(savePath);
        }
    }

    /// <summary>
    /// Writes the bytes under the persistent path only if the name stays inside that folder. It
    /// then redirects the asset to the persistent copy, records its version in localInfo and saves
    /// the whole list under K_XAL, which GetLocalInfo reads on the next launch.
    /// </summary>
    void SaveAsset(MyAsset asset, byte[] bytes)
    {
        string path = Platform.Asset_PersistenSavePath;
        try
        {
            if (!IsInsideFolder(path, asset.Name))
            {
                if (LOG.LogError) Debug.LogError("下载文件保存失败：" + asset.Name);
                return;
            }
            FileStream fileStream = File.Create(path + asset.Name);
            fileStream.Write(bytes, 0, bytes.Length);
            fileStream.Close();
            AssetBundleManager.SetAssetPath(asset.Name, EAssetPathInfo.PersistenPath);
            localInfo.AddVersion(asset.Name, asset.Version);
            LocalSetting.SetData<XMLAssetList>("K_XAL", localInfo);
        }
        catch (Exception ex)
        {
            if (LOG.LogError) Debug.LogError("下载文件保存失败：" + asset.Name);
            if (LOG.LogError) Debug.LogError(ex);
        }
    }

    /// <summary>
    /// Resolves both paths to absolute form and requires the combined path to start with the root
    /// and be strictly longer. With folder "/data/save/" and name "../x", the full path "/data/x"
    /// fails the test, and an empty name is rejected for equal length. An empty folder means the
    /// current directory.
    /// </summary>
    private static bool IsInsideFolder(string folder, string name)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." + Path.DirectorySeparatorChar : folder);
        string full = Path.GetFullPath(folder + name);
        return full.Length > root.Length && full.StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary>
    /// Setting key tied to the built-in game version, so the intro is marked played separately for
    /// each version.
    /// </summary>
    string HaveBeenPlayMovie
    {
        get { return "HBPM@" + BaseData.GameBaseVersion; }
    }

    /// <summary>
    /// Skips straight to OnMovieEnd when AppConfig.FunctionCanUse(30) is false or the movie is
    /// already marked played. Otherwise it adds a platform-specific movie player to the main
    /// camera, marks the movie played at once, and lets the player's end callback finish the flow.
    /// </summary>
    void PlayMovie()
    {
        if (!DataManager.AppConfig.FunctionCanUse(30))
        {
            OnMovieEnd();
            return;
        }
        if (LocalSetting.GetString(HaveBeenPlayMovie) == "1")
        {
            OnMovieEnd();
            return;
        }
        MovieBase mb = null;
        if (Application.isMobilePlatform)
        {
            mb = Camera.main.gameObject.AddComponent<MyMovieMobile>();
        }
        else
        {
            mb = Camera.main.gameObject.AddComponent<MyMovie>();
        }
        mb.Play(OnMovieEnd);
        LocalSetting.SetString(HaveBeenPlayMovie, "1");
        mb = null;
    }

    void OnMovieEnd()
    {
        UpdateOver();
    }

    void UpdateDowmTime()
    {
        if (bCalaTime)
        {
            CurDownTime += Time.deltaTime;
            if (CurDownTime >= (60 *10))
            {
                bCalaTime = false;
                SendToMyServerNotDownOver(0);
            }
        }
       
    }
    #region 给我的服务器发送一些下载数据



    /// <summary>
    /// Posts channel, device id, app version and the result byte to SuccessSubURL when one is
    /// configured. The request runs as a coroutine that only logs errors.
    /// </summary>
    void SendToMyServerNotDownOver(byte isSuccess)
    {
        if(string.IsNullOrEmpty(DataManager.AppConfig.URL.SuccessSubURL))
        {
            return;
        }
        WWWForm form = new WWWForm();
        form.AddField("channelID", SDKManager.channelID);
        form.AddField("DevieceID", SystemInfo.deviceUniqueIdentifier);
        form.AddField("versionID", Application.version);
        form.AddField("result", isSuccess);
        StartCoroutine(_SendIsSuccess(form));
    }

    static IEnumerator _SendIsSuccess(WWWForm form)
    {
        
        WWW _www = new WWW(DataManager.AppConfig.URL.SuccessSubURL, form);
        yield return _www;
        if (_www.error != null)
        {
            if (LOG.LogError) Debug.LogError("Error Post error " + _www.error);
            yield break;
        }
    }

    /// <summary>
    /// Posts the file's name, size and version to TenSecondDownSubURL and records the name in
    /// SendNotDownList, so DownAsset reports it only once. Nothing is recorded when no URL is
    /// configured.
    /// </summary>
    void SendToMyServerNotDown10S(string fileName, string fSize, string aVersion)
    {
        if (string.IsNullOrEmpty(DataManager.AppConfig.URL.TenSecondDownSubURL))
        {
            return;
        }
        WWWForm form = new WWWForm();
        form.AddField("channelID", SDKManager.channelID);
        form.AddField("DevieceID", SystemInfo.deviceUniqueIdentifier);
        form.AddField("versionID", Application.version);
        form.AddField("fileName", fileName);
        form.AddField("fileSize", fSize);
        form.AddField("AssetsVersion", aVersion);
        StartCoroutine(_SendIsNotGo(form));
        SendNotDownList.Add(fileName);
    }

    static IEnumerator _SendIsNotGo(WWWForm form)
    {
        
        WWW _www = new WWW(DataManager.AppConfig.URL.TenSecondDownSubURL, form);
        yield return _www;
        if (_www.error != null)
        {
            if (LOG.LogError) Debug.LogError("Error Post error " + _www.error);
            yield break;
        }
    }
	#endregion

    #region UI响应
    /// <summary>
    /// Button handler keyed by button name. TryAgain requests the config after 1.5 s for
    /// LoadAppConfig to pick up. TryDownAgain reruns UpdateAssets, which CheckAssets is still
    /// waiting on, and SureDown releases the wait in UpdateAssets. SureNetDown clears bChangeTheNet
    /// so queuing resumes, and suppresses further carrier-data tips.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "TryAgain":
                DataManager.Instance.LoadAppConfig(1.5f);
                objTry.gameObject.SetActive(false);
                break;
            case "TryDownAgain":
                objDownFailTip.SetActive(false);
                StartCoroutine(UpdateAssets());
                break;
            case "SureDown":
                StartDown = true;
                objSureDownTip.SetActive(false);
                break;
            case "SureNetDown":
                objNetCHangeTip.SetActive(false);
                NowNotTipNet = true;
                bChangeTheNet = false;
                break;
        }
    }
    #endregion
}

/// <summary>
/// Opens the update check window as soon as this component awakes.
/// </summary>
public class UIRestart : MonoBehaviour
{
    void Awake()
    {
        UIManager.Instance.Open(UI_ID_NAME.UICheckData);
    }
}
