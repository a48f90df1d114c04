/*
 * Loads asset bundles from local or persistent storage through WWW downloads, keeps them in static
 * tables keyed by bundle name with reference counts, and runs queued load operations once per
 * frame. Awake installs the shared AssetLoader and starts Init, which loads the manifest bundle,
 * waits for its operation to finish, and only then moves the app state forward and starts the base
 * bundle loads. The load methods start each download, plus any dependencies listed in the
 * manifest, and queue an operation. Update moves finished downloads into the loaded table, records
 * errors, and ticks every queued operation until it reports completion. The unload methods lower
 * reference counts and drop bundles that reach zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//-----------------------AssetBundleManager------------------------------
public class AssetBundleManager : MonoBehaviour
{
    /// <summary>
    /// Collects the keys of finished downloads during enumeration, because m_DownloadingWWWs cannot
    /// be changed while it is being iterated; it is cleared and reused each frame.
    /// </summary>
    private List<string> keysToRemove = new List<string>();
    private List<string> keysUnload = new List<string>();

    private const float MaxTime = 15.0f;

    /// <summary>
    /// Chooses the root folder for each bundle name when GetAssetPath is called; SetAssetPath
    /// overwrites any earlier entry for the same name.
    /// </summary>
    private static Dictionary<string, EAssetPathInfo> assetsPathInfo = new Dictionary<string, EAssetPathInfo>();

    public static void SetAssetPath(string name, EAssetPathInfo path)
    {
        assetsPathInfo[name] = path;
    }

    public static AssetLoader loader;

    /// <summary>
    /// Only names mapped to PersistenPath get the persistent folder. An unmapped name, or one
    /// mapped to LocalAsset or any other value, falls back to the local folder.
    /// </summary>
    public static string GetAssetPath(string assetName)
    {
        if (AssetBundleManager.assetsPathInfo.ContainsKey(assetName))
        {
            if (AssetBundleManager.assetsPathInfo[assetName] == EAssetPathInfo.LocalAsset)
            {
                return Platform.Asset_LocalPath;

            }
            else if (AssetBundleManager.assetsPathInfo[assetName] == EAssetPathInfo.PersistenPath)
            {
                return Platform.Asset_PersistenSoucePath;
            }
            else
            {
                return Platform.Asset_LocalPath;
            }
        }
        else
        {
            return Platform.Asset_LocalPath;
        }
    }

    private static string LocalRootPath = string.Empty;
    /// <summary>
    /// Seconds left until the next Resources.UnloadUnusedAssets call; StartAutoClear and each
    /// expiry reset it from OtherSetting.AutoClearAssetTime.
    /// </summary>
    static float AutoClearTime = 60f;

    static bool bAutoClear = false;

    private void Awake()
    {
        // loader is static, so only the first manager to wake adds an AssetLoader component, and
        // later instances share it.
        if (loader == null)
        {
            loader = this.gameObject.AddComponent<AssetLoader>();
        }
        LocalRootPath = Platform.Asset_LocalPath;
        StartCoroutine(Init());
    }

    /// <summary>
    /// The manifest has to be in place before anything else loads, because LoadDependencies reads
    /// it to find each bundle's dependencies.
    /// </summary>
    IEnumerator Init()
    {
        if (LOG.Log)
        {
            Debug.Log("AssetBundleManager Start ...");
        }
        AssetBundleLoadManifestOperation request = Initialize(Platform.AssetsBundleFolder());
        if (request == null && LOG.LogError)
        {
            Debug.LogError("static AssetBundleManifest 失败");

        }
        // Suspends Init until the manifest operation's coroutine ends; the app state and the data
        // and base bundle loads below wait for it.
        yield return StartCoroutine(request);
        if (LOG.Log)
        {
            Debug.Log("AssetBundleManager Initialize 成功.");
        }
        AppState.SetState(EAppState._00_StartScene, 40);
        UnitySingleton<DataManager>.Instance.LoadFirst();
        // These three loads run side by side. Their names start with 'b', so
        // UnloadAssetBundleInternal keeps them in the table even when their count reaches zero.
        StartCoroutine(loader.Load("b.dfont.unity3d", "dfont", typeof(GameObject)));
        StartCoroutine(loader.LoadAllBase("b.shader.unity3d", "shader"));
        StartCoroutine(loader.LoadAllBase("b.effect.unity3d", "effect"));
    }
#region  init

    /// <summary>
    /// The ".unity3d" suffix is appended here, so a folder name "x" loads bundle "x.unity3d". That
    /// bundle is loaded without remapping or a dependency walk, and the returned operation is
    /// already queued for Update.
    /// </summary>
    private static AssetBundleLoadManifestOperation Initialize(string manifestAssetBundleName)
    {
        manifestAssetBundleName += ".unity3d";
        LoadAssetBundle(manifestAssetBundleName, false, true);
        var operation = new AssetBundleLoadManifestOperation(manifestAssetBundleName, "AssetBundleManifest", typeof(AssetBundleManifest));
        m_InProgressOperations.Add(operation);
        return operation;
    }

#endregion

#region load asset

    /// <summary>
    /// Returns null when the bundle itself failed (error is set), has not finished loading, or has
    /// a recorded dependency that is still downloading. If a dependency failed, the bundle is
    /// returned anyway with that dependency's error in error.
    /// </summary>
    public static LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
    {
        if (m_DownloadingErrors.TryGetValue(assetBundleName, out error))
        {
            return null;
        }

        LoadedAssetBundle bundle = null;
        m_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle);
        if (bundle == null)
        {
            return null;
        }

        // No dependencies are recorded, only the bundle itself is required.
        string[] dependencies = null;
        if (!m_Dependencies.TryGetValue(assetBundleName, out dependencies))
        {
            return bundle;
        }

        // Make sure all dependencies are loaded
        foreach (var dependency in dependencies)
        {
            if (m_DownloadingErrors.TryGetValue(dependency, out error))
            {
                return bundle;
            }

            // Wait all the dependent assetBundles being loaded.
            LoadedAssetBundle dependentBundle;
            m_LoadedAssetBundles.TryGetValue(dependency, out dependentBundle);
            if (dependentBundle == null)
            {
                return null;
            }
        }
        return bundle;
    }

    /// <summary>
    /// Returns null for an empty asset name. Otherwise the bundle, and by default its dependencies,
    /// start loading, and the queued operation looks up the asset by its lowercased name.
    /// </summary>
    public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, System.Type type, bool needLoadDependencies = true)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            if (LOG.LogError)
            {
                Debug.LogError("资源名不正确 :" + type);
            }
            return null;
        }
        AssetBundleLoadAssetOperation operation = null;
        LoadAssetBundle(assetBundleName, needLoadDependencies);
        operation = new AssetBundleLoadAssetOperationFull(assetBundleName, assetName.ToLower(), type);
        m_InProgressOperations.Add(operation);
        return operation;
    }

    /// <summary>
    /// Always loads dependencies and has no name check. The level operation is queued like the
    /// asset operations.
    /// </summary>
    public static AssetBundleLoadOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive = false)
    {
        AssetBundleLoadOperation operation = null;
        LoadAssetBundle(assetBundleName);
        operation = new AssetBundleLoadLevelOperation(assetBundleName, levelName, isAdditive);
        m_InProgressOperations.Add(operation);
        return operation;
    }

    /// <summary>
    /// Follows the same path as LoadAssetAsync, except that it passes true as the operation's extra
    /// constructor argument.
    /// </summary>
    public static AssetBundleLoadAssetOperation LoadAllAssetAsync(string assetBundleName, string assetName, System.Type type, bool needLoadDependencies = true)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            if (LOG.LogError)
            {
                Debug.LogError("资源名不正确 :" + type);
            }
            return null;
        }
        AssetBundleLoadAssetOperation operation = null;
        LoadAssetBundle(assetBundleName, needLoadDependencies);
        operation = new AssetBundleLoadAssetOperationFull(assetBundleName, assetName.ToLower(), type, true);
        m_InProgressOperations.Add(operation);
        return operation;
    }

    /// <summary>
    /// Dependencies are walked only on the first request for a bundle, when LoadAssetBundleInternal
    /// reports a new download. They are never walked for the manifest itself.
    /// </summary>
    protected static void LoadAssetBundle(string assetBundleName, bool needLoadDependencies = true, bool isLoadingAssetBundleManifest = false)
    {
        if (!isLoadingAssetBundleManifest)
        {
            assetBundleName = RemapVariantName(assetBundleName);
        }

        // Check if the assetBundle has already been processed.
        bool isAlreadyProcessed = LoadAssetBundleInternal(assetBundleName);

        // Load dependencies.
        if (needLoadDependencies && !isAlreadyProcessed && !isLoadingAssetBundleManifest)
        {
            LoadDependencies(assetBundleName);
        }
    }

    /// <summary>
    /// Returns the name unchanged; Variants is not consulted.
    /// </summary>
    protected static string RemapVariantName(string assetBundleName)
    {
        return assetBundleName;
    }

    /// <summary>
    /// Holds bundles whose download has finished, keyed by bundle name.
    /// </summary>
    private static Dictionary<string, LoadedAssetBundle> m_LoadedAssetBundles = new Dictionary<string, LoadedAssetBundle>();
    /// <summary>
    /// Holds downloads in flight. Update removes each one once it finishes or fails.
    /// </summary>
    private static Dictionary<string, WWW> m_DownloadingWWWs = new Dictionary<string, WWW>();
    /// <summary>
    /// Holds the last download error per bundle name; starting a new download for that name clears
    /// it.
    /// </summary>
    private static Dictionary<string, string> m_DownloadingErrors = new Dictionary<string, string>();
    /// <summary>
    /// Holds operations that Update ticks every frame until their Update returns false.
    /// </summary>
    private static List<AssetBundleLoadOperation> m_InProgressOperations = new List<AssetBundleLoadOperation>();
    /// <summary>
    /// Holds the dependency list recorded the first time a bundle is loaded; UnloadDependencies
    /// removes it.
    /// </summary>
    private static Dictionary<string, string[]> m_Dependencies = new Dictionary<string, string[]>();
    /// <summary>
    /// Counts requests made while a download is still running, so they can be added to the
    /// reference count when it completes.
    /// </summary>
    private static Dictionary<string, int> m_PendingReferences = new Dictionary<string, int>();
    /// <summary>
    /// Returns true if the bundle is already loaded or downloading, and false when it starts a new
    /// download. For example, if three requests arrive during one download, the first starts it and
    /// the other two leave pending at 2. On completion the count is 1 from the constructor plus 2,
    /// giving 3.
    /// </summary>
    protected static bool LoadAssetBundleInternal(string assetBundleName)
    {
        // A loaded bundle gains one reference per request; a request made while it is still
        // downloading is counted once the download finishes.
        if (m_LoadedAssetBundles.ContainsKey(assetBundleName) && m_LoadedAssetBundles[assetBundleName] != null)
        {
            m_LoadedAssetBundles[assetBundleName].ReferencedCount++;
            return true;
        }

        if (m_DownloadingWWWs.ContainsKey(assetBundleName))
        {
            int pending;
            m_PendingReferences.TryGetValue(assetBundleName, out pending);
            m_PendingReferences[assetBundleName] = pending + 1;
            return true;
        }

        // Clears a stale error so that a retried bundle is not reported as failed by
        // GetLoadedAssetBundle.
        m_DownloadingErrors.Remove(assetBundleName);

        WWW www = null;
        // The URL is the chosen root folder followed directly by the bundle name.
        string url = GetAssetPath(assetBundleName) + assetBundleName;
        www = new WWW(url);
        m_DownloadingWWWs.Add(assetBundleName, www);
        return false;
    }

    protected static void LoadDependencies(string assetBundleName)
    {
        // Without a manifest, this logs an error and loads no dependencies, while the main bundle
        // still downloads.
        if (m_AssetBundleManifest == null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("Please initialize AssetBundleManifest by calling AssetBundleManager.Initialize()");
            }
            return;
        }

        // Get dependecies from the AssetBundleManifest object..
        string[] dependencies = m_AssetBundleManifest.GetAllDependencies(assetBundleName);
        if (dependencies.Length == 0)
        {
            return;
        }

        for (int i = 0; i < dependencies.Length; ++i)
        {
            dependencies[i] = RemapVariantName(dependencies[i]);
        }

        // Record and load all dependencies.
        if (!m_Dependencies.ContainsKey(assetBundleName))
        {
            m_Dependencies.Add(assetBundleName, dependencies);
        }
        for (int i = 0; i < dependencies.Length; i++)
        {
            LoadAssetBundleInternal(dependencies[i]);
        }
    }

    public static string[] Variants
    {
        get { return m_Variants; }
        set { m_Variants = value; }
    }
    private static string[] m_Variants = new string[] { };

    public static AssetBundleManifest AssetBundleManifestObject
    {
        set { m_AssetBundleManifest = value; }
    }
    private static AssetBundleManifest m_AssetBundleManifest = null;

    /// <summary>
    /// Finished downloads are harvested before operations are ticked, so an operation can see a
    /// bundle in the same frame its download completes.
    /// </summary>
    private void Update()
    {
        try
        {
            _UpdateAutoClear();

            // Collect all the finished WWWs.

            if (m_DownloadingWWWs.Count > 0)
            {
                keysToRemove.Clear();

                foreach (var keyValue in m_DownloadingWWWs)
                {
                    // The error is checked before isDone, so failed downloads are never stored as
                    // loaded bundles, and each error is recorded only once per download.
                    if (keyValue.Value.error != null)
                    {
                        // A failed download drops its pending requests, and its name stays in
                        // m_DownloadingErrors until a new download for it starts.
                        m_PendingReferences.Remove(keyValue.Key);
                        if (!m_DownloadingErrors.ContainsKey(keyValue.Key))
                        {
                            m_DownloadingErrors.Add(keyValue.Key, keyValue.Value.error);
                            if (LOG.LogError)
                            {
                                Debug.LogError("Download Error：[" + keyValue.Key + "] : " + keyValue.Value.error);
                            }
                        }
                        keysToRemove.Add(keyValue.Key);
                        continue;
                    }

                    if (keyValue.Value.isDone)
                    {
                        // The bundle starts with one reference for the request that began the
                        // download, plus every request counted while it was in flight.
                        LoadedAssetBundle loaded = new LoadedAssetBundle(keyValue.Key, keyValue.Value.assetBundle);
                        int pending;
                        if (m_PendingReferences.TryGetValue(keyValue.Key, out pending))
                        {
                            loaded.ReferencedCount += pending;
                            m_PendingReferences.Remove(keyValue.Key);
                        }
                        m_LoadedAssetBundles.Add(keyValue.Key, loaded);
                        keysToRemove.Add(keyValue.Key);
                        continue;
                    }
                }
                // Remove the finished WWWs.

                for (int i = 0; i < keysToRemove.Count; i++)
                {
                    var key = keysToRemove[i];
                    WWW www = m_DownloadingWWWs[key];
                    m_DownloadingWWWs.Remove(key);
                    www.Dispose();
                }
            }

            // Update all in progress operations

            for (int i = 0; i < m_InProgressOperations.Count; )
            {
                if (!m_InProgressOperations[i].Update())
                {
                    m_InProgressOperations.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

        }
        catch (Exception e)
        {

            // Any exception skips the rest of this frame's harvesting and ticking; the next frame
            // tries again.
            Debug.Log("xxxxxxxxxxxx: " + e);

        }

    }

    /// <summary>
    /// Reloads the countdown from settings each time it is called, so calling it again postpones
    /// the next clear.
    /// </summary>
    public static void StartAutoClear()
    {
        AutoClearTime = OtherSetting.AutoClearAssetTime;
        bAutoClear = true;
    }

    public static void EndAutoClear()
    {
        bAutoClear = false;
    }
    private static void _UpdateAutoClear()
    {
        if (bAutoClear)
        {
            // For example, with a 60-second setting and frames of about 0.016 seconds, the clear
            // runs after about 3750 frames and the countdown then restarts.
            AutoClearTime -= Time.deltaTime;
            if (AutoClearTime <= 0.01f)
            {
                AutoClearTime = OtherSetting.AutoClearAssetTime;
                Resources.UnloadUnusedAssets();
            }
        }
    }

    // Unload an AssetBundle and its dependencies.
    public static void UnloadAssetBundle(string assetBundleName)
    {
        string error;
        LoadedAssetBundle bundle = GetLoadedAssetBundle(assetBundleName, out error);
        bool stillReferenced = bundle != null && bundle.ReferencedCount > 1;
        UnloadAssetBundleInternal(assetBundleName);
        if (!stillReferenced)
        {
            UnloadDependencies(assetBundleName);
        }
    }


    /// <summary>
    /// Each recorded dependency loses one reference, and the dependency list is forgotten.
    /// </summary>
    protected static void UnloadDependencies(string assetBundleName)
    {
        string[] dependencies = null;
        if (!m_Dependencies.TryGetValue(assetBundleName, out dependencies))
        {
            return;
        }

        // Loop dependencies.
        foreach (var dependency in dependencies)
        {
            UnloadAssetBundleInternal(dependency);
        }

        m_Dependencies.Remove(assetBundleName);
    }

    protected static void UnloadAssetBundleInternal(string assetBundleName)
    {
        string error;
        // A bundle that GetLoadedAssetBundle does not return, because it has an error or is still
        // waiting on a dependency, keeps its count.
        LoadedAssetBundle bundle = GetLoadedAssetBundle(assetBundleName, out error);
        if (bundle == null)
        {
            return;
        }
        if (--bundle.ReferencedCount == 0)
        {
            // Bundles whose names start with 'b' stay in the table at zero references; a later
            // request counts up from zero again.
            if (assetBundleName[0] == 'b')
            {
                return;
            }
            if (bundle.assetBundle != null)
            {
                // Unload(false) frees the bundle's data but leaves assets already taken from it in
                // memory.
                bundle.assetBundle.Unload(false);
            }
            m_LoadedAssetBundles.Remove(assetBundleName);
        }
    }

#endregion
}
