/*
 * Reads startup configuration and decides which assets load in a language-specific form.
 * InitBaseData_ first restores language settings through AppLocalization.InitBase. It then loads a
 * base config from streaming assets and copies the entry whose ConfigID matches the selected one
 * into static settings for app type, network, SDK, URLs and logging. AppLocalization stores the
 * current language and an owned-language list in local settings, loads UI atlases (half of them
 * under a language prefix) and a per-language asset list, and reports which asset names need that
 * prefix. The asset-bundle operation classes are enumerators that a coroutine can yield on until
 * IsDone reports completion.
 */
using System;
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Collections;

public class BaseData
{
    /// <summary>
    /// These defaults stay in effect when the config fails to load or has no matching entry,
    /// because each early return leaves them unchanged.
    /// </summary>
    public static APPType appType = APPType.Development;

    public static APPNetType appNetType = APPNetType.Local;

    public static APPSDKType appSDKType = APPSDKType.MySDK;

    public static int SDKPlatform = 0;

    public static int PlatformRechargeType = 1;

    public static string DeviceInfoURL = string.Empty;

    public static string NoticeConfigURL = string.Empty;

    public static string URLAppConfig = string.Empty;

    public static string URLAppBackConfig = string.Empty;
    public static string GameBaseVersion = string.Empty;
    /// <summary>
    /// 所有的baseconfig为基础配置共用资源
    /// </summary>
    public static void InitBaseData_()
    {
        // Language settings are restored before the config is read, whether or not the config then
        // loads.
        AppLocalization.InitBase();
        try
        {
            XMLBaseConfig smartObj = MyXML.LoadXml<XMLBaseConfig>(Application.streamingAssetsPath + "/BaseConfig.unity3d", true);
            if (smartObj == null)
            {
                if (LOG.LogError)
                {
                    Debug.LogError("读取BaseConfig失败");
                }
                return;
            }
            // The file's top-level ConfigID selects the baseList entry to apply; only the first
            // entry carrying that ID is used.
            int baseId = smartObj.ConfigID;
            GameBaseVersion = smartObj.GameBaseVersion;
            SDKManager.TTDataURL = smartObj.TTDataURL;
            for (int i = 0; i < smartObj.baseList.Count; i++)
            {
                if (smartObj.baseList[i].ConfigID == baseId)
                {
                    BaseInfo baseInfo = smartObj.baseList[i];
                    appType = (APPType)baseInfo.AppType;
                    appNetType = (APPNetType)baseInfo.AppNetType;
                    appSDKType = (APPSDKType)baseInfo.SDKType;
                    URLAppConfig = baseInfo.AppConfigUrl;
                    SDKPlatform = baseInfo.SDKPlatform;
                    // Example: an AppConfigUrl ending in app.xml gives a notice URL ending in
                    // app_Notice.xml; every ".xml" occurrence in the URL is replaced.
                    NoticeConfigURL = baseInfo.AppConfigUrl.Replace(".xml", "_Notice.xml");
                    DeviceInfoURL = baseInfo.DeviceInfoURL;
                    PlatformRechargeType = baseInfo.PlatformRechargeType;
                    int index = 0;
                    for (int j = 0; j < 3; j++)
                    {
                        // After the first pass, the search resumes one character past the slash
                        // just found.
                        int nextIndex = index <= 0 ? 0 : index + 1;
                        index = baseInfo.AppConfigUrl.IndexOf('/', nextIndex);
                    }
                    if (index > 0)
                    {
                        string another_url = URLAppConfig.Remove(0, index + 1);
                        URLAppBackConfig = smartObj.BackYuMing + another_url;
                    }

                    // Log level 0 silences both log kinds, 1 keeps only errors, and 2 enables
                    // both; any other value leaves the LOG flags unchanged.
                    if (baseInfo.Log == 0)
                    {
                        LOG.Log = false;
                        LOG.LogError = false;
                    }
                    else if (baseInfo.Log == 1)
                    {
                        LOG.Log = false;
                        LOG.LogError = true;
                    }
                    else if (baseInfo.Log == 2)
                    {
                        LOG.Log = true;
                        LOG.LogError = true;
                    }

                    SDKManager.channelID = baseInfo.ChannelID;
                    SDKManager.TokenURL = baseInfo.TokenURL;
                    SDKManager.gm_cid = baseInfo.TT_cid;
                    SDKManager.uwid = baseInfo.TT_uwid;
                    baseInfo = null;
                    return;
                }
            }

            // Reached only when no baseList entry carried the selected ConfigID.
            if (LOG.LogError)
            {
                Debug.LogError("未找到configID:" + baseId + " 的相关配置，请仔细检查");
            }
            return;
        }
        catch (Exception e)
        {
            // Any exception while loading or applying the config is logged and swallowed, and
            // settings already copied stay in place.
            Debug.LogException(e);
        }
        finally
        {

        }
    }
}
public class AppLocalization
{
    /// <summary>
    /// Current language code; empty means no localization, and InitBase turns a stored "0" into
    /// empty.
    /// </summary>
    public static string Localization = string.Empty;
    /// <summary>
    /// Local-settings key under which beOwned is saved.
    /// </summary>
    private static string LK1 = "KeyLl1I";
    /// <summary>
    /// Underscore-joined list of owned language values, such as "_4_5", which is searched by
    /// substring.
    /// </summary>
    private static string beOwned = string.Empty;
    public static string LocalizationPre
    {
        get
        {
            if (string.IsNullOrEmpty(Localization))
            {
                return string.Empty;
            }
            else
            {
                return "@" + Localization + "_";
            }
        }
    }
    /// <summary>
    /// Local-settings key for the chosen language.
    /// </summary>
    private static string LKey = "KeyLanguage";
    //保存自定义本地化变量  0为不本地化
    public static void SetUse(string value)
    {
        // Appends only when value is not already a substring of the list, so repeated values are
        // not duplicated; the list is saved either way.
        if (beOwned.IndexOf(value) < 0)
        {
            beOwned = beOwned + "_" + value;
        }

        LocalSetting.SetString(LK1, beOwned);
    }

    //找不到返存false 找到反之
    public static bool BeOwned(string str)
    {
        // An empty string counts as owned; any other value matches as a substring anywhere in the
        // list.
        if (str == string.Empty)
        {
            return true;
        }
        return beOwned.IndexOf(str) >= 0;
    }

    public static void SetLanguage(string s)
    {
        Localization = s;
        // An empty choice is stored as "0" so that InitBase can tell an explicit "no localization"
        // apart from nothing stored; only nothing stored lets language.txt choose.
        if (s == string.Empty)
        {
            s = "0";
        }
        LocalSetting.SetString(LKey, s);
    }
    public static void SetLanguageBaseNull()
    {
        // Clearing the stored value lets language.txt pick the language again on the next
        // InitBase.
        LocalSetting.SetString(LKey, string.Empty);
    }
    public static void InitBase()
    {
        Localization = string.Empty;
        string str1_Local = LocalSetting.GetString(LKey);
        Localization = str1_Local;
        if (Localization == "0")
        {
            Localization = string.Empty;
        }

        beOwned = string.Empty;
        // The language.txt second line fills the owned list only when this stored value comes back
        // empty.
        beOwned = LocalSetting.GetString(LK1);
        try
        {
            using (StreamReader str = MyFile.LoadFile(Application.streamingAssetsPath + "/language.txt", false))
            {
                if (str != null)
                {
                    string fdfd = str.ReadLine();
                    // The first line of the file applies only when no language was stored; the
                    // word "language" is stripped, so "language4" gives "4".
                    if (fdfd != null && string.IsNullOrEmpty(str1_Local))
                    {
                        Localization = fdfd.Replace("language", string.Empty);
                        // "auto" chooses from the system language: Spanish gives "4", Turkish "5",
                        // German "7", Russian "8", Portuguese "9", and any other language "3".
                        if (Localization == "auto")
                        {
                            SystemLanguage l = Application.systemLanguage;

                            if (l == SystemLanguage.Spanish)
                            {
                                Localization = "4";
                            }
                            else if (l == SystemLanguage.Turkish)
                            {
                                Localization = "5";
                            }
                            else if (l == SystemLanguage.German)
                            {
                                Localization = "7";
                            }
                            else if (l == SystemLanguage.Russian)
                            {
                                Localization = "8";
                            }
                            else if (l == SystemLanguage.Portuguese)
                            {
                                Localization = "9";
                            }
                            else
                            {
                                Localization = "3";
                            }
                        }
                    }
                    fdfd = str.ReadLine();
                    if (fdfd != null && string.IsNullOrEmpty(beOwned))
                    {
                        beOwned = fdfd;
                        if (beOwned == null)
                        {
                            beOwned = string.Empty;
                        }
                    }
                }
            }


        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Atlases are held in the order their loads complete.
    /// </summary>
    static List<UIAtlas> my_atlas = new List<UIAtlas>();
    /// <summary>
    /// Per-language lists of asset names, keyed by the name of the loaded object.
    /// </summary>
    static Dictionary<string, List<string>> localization_assets = new Dictionary<string, List<string>>();

    /// <summary>
    /// Acts as a set of asset names that need the language prefix; every value is 0.
    /// </summary>
    static Dictionary<string, byte> localizationAssets = new Dictionary<string, byte>();

    /// <summary>
    /// InitBase must run first, because the prefix for the last six bundles is read here. The
    /// localization list and the twelve atlas bundles load asynchronously, so lookups made before
    /// their callbacks run find nothing.
    /// </summary>
    public static void LoadAtlas()
    {
        localization_assets.Clear();
        localizationAssets.Clear();
        my_atlas.Clear();
        LoadZone();

        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadSingle("b.uicommon.unity3d", "uicommon", typeof(GameObject), OnLoadedUIAtlas));

        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadSingle("b.goodsicon.unity3d", "goodsicon", typeof(GameObject), OnLoadedUIAtlas));

        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadSingle("b.goodsicon1.unity3d", "goodsicon1", typeof(GameObject), OnLoadedUIAtlas));

        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadSingle("b.totematla.unity3d", "totematla", typeof(GameObject), OnLoadedUIAtlas));

        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadSingle("b.molatlas.unity3d", "moLatlas", typeof(GameObject), OnLoadedUIAtlas));

        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadSingle("b.elderatlas.unity3d", "elderatlas", typeof(GameObject), OnLoadedUIAtlas));

        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadSingle(LocalizationPre + "b.chatlas.unity3d", "chatlas", typeof(GameObject), OnLoadedUIAtlas));

        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadSingle(AppLocalization.LocalizationPre + "b.goodsicon99.unity3d", "goodsicon99", typeof(GameObject), OnLoadedUIAtlas));

        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadSingle(AppLocalization.LocalizationPre + "b.loginatlas.unity3d", "loginatlas", typeof(GameObject), OnLoadedUIAtlas));

        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadSingle(AppLocalization.LocalizationPre + "b.medal.unity3d", "medal", typeof(GameObject), OnLoadedUIAtlas));

        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadSingle(AppLocalization.LocalizationPre + "b.otheratlas.unity3d", "otheratlas", typeof(GameObject), OnLoadedUIAtlas));

        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadSingle(AppLocalization.LocalizationPre + "b.uicommon99.unity3d", "uicommon99", typeof(GameObject), OnLoadedUIAtlas));
    }

    private static void OnLoadedUIAtlas(AssetBundleLoadAssetOperation requst)
    {
        // Each loaded GameObject contributes its UIAtlas component; a null asset adds nothing.
        GameObject obj = requst.GetAsset<GameObject>();
        if (obj != null)
        {
            var jk2 = obj.GetComponent<UIAtlas>();

            my_atlas.Add(jk2);
        }
    }

    public static UIAtlas TryGetAtlas(string spName)
    {
        if (string.IsNullOrEmpty(spName))
        {
            return null;
        }

        // The search follows my_atlas order, so when two atlases share a sprite name, the one that
        // finished loading first is returned.
        for (int i = 0; i < my_atlas.Count; i++)
        {
            if (my_atlas[i].HaveSpriteName(spName))
            {
                return my_atlas[i];
            }
        }
        if (LOG.LogError && !string.IsNullOrEmpty(spName))
        {
            Debug.LogError("图集错误，没有找到：" + spName);
        }
        return null;
    }


    public static UIAtlas TryGetLocalizationAtlas(string atlasName)
    {
        // An atlas is returned only if its bundle name, formatted by Helper.GetABFormat, is in the
        // current language's set and a loaded atlas is named exactly atlasName.
        string name = Helper.GetABFormat(AssetType.Base, atlasName);
        if (localizationAssets.ContainsKey(name))
        {
            for (int i = 0; i < my_atlas.Count; i++)
            {
                if (atlasName == my_atlas[i].name)
                {
                    return my_atlas[i];
                }
            }
        }
        return null;
    }

    private static void LoadZone()
    {
        // Runs on App's coroutine runner, so App must exist before LoadAtlas is called.
        App.Instance.StartCoroutine(AssetBundleManager.loader.LoadData("localization", OnInit));
    }

    private static void OnInit(UnityEngine.Object[] oo)
    {
        int i;
        for (i = 0; i < oo.Length; i++)
        {
            // A later object with the same name overwrites the earlier entry.
            localization_assets[oo[i].name] = (oo[i] as DataLocalization).asstes;
        }

        // Example: Localization "4" selects the list under "localization_4"; without such a list
        // the set stays empty and no asset gets a prefix.
        string lo_name = "localization_" + AppLocalization.Localization;
        if (localization_assets.ContainsKey(lo_name))
        {
            for (i = 0; i < localization_assets[lo_name].Count; i++)
            {
                localizationAssets[localization_assets[lo_name][i]] = 0; //添加到本地化图片列表中
            }

        }

    }

    /// <summary>
    /// 获取本地化AB后缀
    /// </summary>
    /// <param name="assetName"></param>
    /// <returns></returns>
    public static string GetLocalizationName(string assetName)
    {
        // Example: with Localization "4" and the asset in the set, "b.x.unity3d" becomes
        // "@4_b.x.unity3d"; otherwise the name is returned unchanged.
        if (localizationAssets.ContainsKey(assetName))
        {
            return AppLocalization.LocalizationPre + assetName;
        }
        return assetName;
    }

    public static bool NeedLocalization(string assetName)
    {
        return localizationAssets.ContainsKey(assetName);
    }
    /// <summary>
    /// 获取本地化信息
    /// </summary>
    /// <param name="local">本地化语言</param>
    /// <param name="needUpdate">是否需要更新</param>
    /// <param name="name">原始名称</param>
    public static void GetLocalization(string name, out string local, out bool needUpdate)
    {
        local = null;
        needUpdate = false;
        // Example: "@4_b.x" gives local "4", and needUpdate is true if "4" is owned or is the
        // current language. A name starting with "@" but lacking "_" gives Substring a negative
        // length and throws; a name without "@" leaves local null and needUpdate false.
        if (name.StartsWith("@"))
        {
            local = name.Substring(1, name.IndexOf('_') - 1);
            needUpdate = AppLocalization.BeOwned(local) || AppLocalization.Localization == local;
        }
    }
}

public class AssetBase
{
	
}

/// <summary>
/// As an IEnumerator, an operation can be yielded from a coroutine: MoveNext returns true until
/// IsDone, and Current is null, so the coroutine waits one frame per step.
/// </summary>
public abstract class AssetBundleLoadOperation : IEnumerator
{
    public abstract bool Update();

    public abstract bool IsDone();
    public object Current
    {
        get
        {
            return null;
        }
    }

    public bool MoveNext()
    {
        return !IsDone();
    }

    /// <summary>
    /// Reset does nothing, so an operation cannot be restarted.
    /// </summary>
    public void Reset()
    {
    }
}

public class AssetBundleLoadLevelOperation : AssetBundleLoadOperation
{
    protected string assetBundleName;
    protected string levelName;
    protected bool isAdditive;
    protected string downloadingError;
    protected AsyncOperation asyncRequest;

    public AssetBundleLoadLevelOperation(string assetbundleName, string levelName, bool isAdditive)
    {
        this.assetBundleName = assetbundleName;
        this.levelName = levelName;
        this.isAdditive = isAdditive;
    }
    /// <summary>
    /// Returns true while the bundle is not yet available; once it is, starts the scene load
    /// (additive keeps the current scenes) and returns false on this and every later call.
    /// </summary>
    public override bool Update()
    {
        if (asyncRequest != null)
        {
            return false;
        }

        // This call also fills downloadingError, which IsDone checks.
        LoadedAssetBundle bundle = AssetBundleManager.GetLoadedAssetBundle(assetBundleName, out downloadingError);
        if (bundle != null)
        {
            if (isAdditive)
            {
                asyncRequest = Application.LoadLevelAdditiveAsync(levelName);
            }
            else
            {
                asyncRequest = Application.LoadLevelAsync(levelName);
            }
            return false;
        }
        else
        {
            return true;
        }
    }

    public override bool IsDone()
    {
        // Return if meeting downloading error.
        // m_DownloadingError might come from the dependency downloading.
        if (asyncRequest == null && downloadingError != null)
        {
            if (LOG.LogError)
            {
                Debug.LogError(downloadingError);
            }
            return true;
        }
        // Without an error, the operation is done only when the scene load has both started and
        // finished; a bundle that never loads and never reports an error leaves it pending.
        return asyncRequest != null && asyncRequest.isDone;
    }
}

public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
{
    public abstract T GetAsset<T>() where T : UnityEngine.Object;

    public abstract UnityEngine.Object[] GetAllAssets();
}

public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperationFull
{
    public AssetBundleLoadManifestOperation(string bundleName, string assetName, Type type) : base(bundleName, assetName, type, false)
    {
    }
    public override bool Update()
    {
        // The base update runs first so that m_Request can advance; once that request is done, the
        // manifest is stored on AssetBundleManager and false is returned, otherwise true.
        base.Update();

        if (m_Request != null && m_Request.isDone)
        {
            AssetBundleManager.AssetBundleManifestObject = GetAsset<AssetBundleManifest>();
            return false;
        }
        else
            return true;
    }
}
