using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The asset loads of the game, as coroutines the callers start: each asks AssetBundleManager for
/// the bundle and asset, waits for the operation, then hands it (or its assets) to the callback.
/// Bundle names come from Helper.GetAssetBundleName (prefix by AssetType, lower-case name,
/// localisation prefix) unless the caller gives the bundle. LoadData and LoadSingle are the loads
/// queued on CoroutineManager: they call CoroutineManager.Done when they end, whatever happened,
/// so the queue moves on.
/// </summary>
public class AssetLoader : MonoBehaviour
{
    /// <summary>
    /// One asset of a named bundle; the callback gets the operation (null for an empty asset name).
    /// </summary>
    public IEnumerator Load(string assetBundleName, string assetName, Type type, LoadedHander hander = null)
    {
        AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync(assetBundleName, assetName, type);
        if (request != null)
        {
            yield return request;
        }
        if (hander != null)
        {
            hander(request);
        }
    }

    public IEnumerator LoadCommon(string assetBundleName, string assetName, Type type, LoadedHander hander)
    {
        return Load(assetBundleName, assetName, type, hander);
    }

    /// <summary>
    /// Every asset of a base ("b.") bundle, such as the shaders and shared effects; base bundles
    /// stay loaded.
    /// </summary>
    public IEnumerator LoadAllBase(string assetBundleName, string assetName)
    {
        AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAllAssetAsync(assetBundleName, assetName, typeof(UnityEngine.Object));
        if (request != null)
        {
            yield return request;
            if (LOG.Log)
            {
                Debug.Log(assetBundleName + " : " + request.GetAllAssets().Length + " assets");
            }
        }
    }

    /// <summary>
    /// Every table of the data bundle "da.name.unity3d" (queued). The callback gets them all (none
    /// when the bundle fails); the bundle is then unloaded, the tables having been read out.
    /// </summary>
    public IEnumerator LoadData(string dataName, LoadedHander_LoadAllAsset hander)
    {
        string assetBundleName = Helper.GetAssetBundleName(AssetType.Data, dataName);
        try
        {
            AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAllAssetAsync(assetBundleName, dataName, typeof(UnityEngine.Object));
            if (request != null)
            {
                yield return request;
            }
            UnityEngine.Object[] assets = request != null ? request.GetAllAssets() : new UnityEngine.Object[0];
            if (LOG.Log)
            {
                Debug.Log("LoadData " + assetBundleName + " : " + assets.Length);
            }
            if (hander != null)
            {
                hander(assets);
            }
            AssetBundleManager.UnloadAssetBundle(assetBundleName);
        }
        finally
        {
            UnitySingleton<CoroutineManager>.Instance.Done();
        }
    }

    /// <summary>
    /// One asset of a named bundle, queued (the atlases).
    /// </summary>
    public IEnumerator LoadSingle(string assetBundleName, string assetName, Type type, LoadedHander hander)
    {
        try
        {
            AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync(assetBundleName, assetName, type);
            if (request != null)
            {
                yield return request;
            }
            if (hander != null)
            {
                hander(request);
            }
        }
        finally
        {
            UnitySingleton<CoroutineManager>.Instance.Done();
        }
    }

    /// <summary>
    /// A window prefab: the GameUIInfo's AssetName gives the bundle "ui.assetname.unity3d", its
    /// Name the prefab in it.
    /// </summary>
    public IEnumerator LoadUI(string uiAssetName, string uiName, int uiID, int soundID, bool needLoadDependencies, LoadedHanderUI hander)
    {
        string assetBundleName = Helper.GetAssetBundleName(AssetType.UI, uiAssetName);
        AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync(assetBundleName, uiName, typeof(GameObject), needLoadDependencies);
        if (request != null)
        {
            yield return request;
        }
        if (hander != null)
        {
            hander(request, uiID, soundID);
        }
    }

    /// <summary>
    /// A scene that is not built in, from the scene bundle "s.name.unity3d".
    /// </summary>
    public IEnumerator LoadLevel(string sceneName, string levelName, bool isAdditive)
    {
        string assetBundleName = Helper.GetAssetBundleName(AssetType.Scene, sceneName);
        AssetBundleLoadOperation request = AssetBundleManager.LoadLevelAsync(assetBundleName, levelName, isAdditive);
        if (request != null)
        {
            yield return request;
        }
    }

    public IEnumerator LoadSound(string soundName, bool bLoop, bool Force, LoadedHanderSound hander)
    {
        string assetBundleName = Helper.GetAssetBundleName(AssetType.Sound, soundName);
        AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync(assetBundleName, soundName, typeof(AudioClip));
        if (request != null)
        {
            yield return request;
        }
        if (hander != null)
        {
            hander(request, soundName, bLoop, Force);
        }
    }

    public IEnumerator LoadTexture(string textureName, LoadedHander hander)
    {
        return Load(Helper.GetAssetBundleName(AssetType.Texture, textureName), textureName, typeof(Texture), hander);
    }

    /// <summary>
    /// A texture; obj is handed back to the callback with it.
    /// </summary>
    public IEnumerator LoadTexture(string textureName, LoadedCommonHander hander, object obj)
    {
        AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync(Helper.GetAssetBundleName(AssetType.Texture, textureName), textureName, typeof(Texture));
        if (request != null)
        {
            yield return request;
        }
        if (hander != null)
        {
            hander(request, obj);
        }
    }

    public IEnumerator LoadEffect(string effectName, LoadedHander hander, bool needLoadDependencies = true)
    {
        AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync(Helper.GetAssetBundleName(AssetType.Effect, effectName), effectName, typeof(GameObject), needLoadDependencies);
        if (request != null)
        {
            yield return request;
        }
        if (hander != null)
        {
            hander(request);
        }
    }

    /// <summary>
    /// An effect shown in a window; effectType tells the callback which slot it is for.
    /// </summary>
    public IEnumerator LoadUIEffect(string effectName, int effectType, LoadedHanderUIEffect hander)
    {
        AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync(Helper.GetAssetBundleName(AssetType.Effect, effectName), effectName, typeof(GameObject));
        if (request != null)
        {
            yield return request;
        }
        if (hander != null)
        {
            hander(request, effectType);
        }
    }

    /// <summary>
    /// The prefab of an object pool; GameEffect pools load from the effect bundles.
    /// </summary>
    public IEnumerator LoadForPool(string assetName, AssetType type, string poolName, bool bDestroyOnLoad, LoadedHanderPool hander)
    {
        AssetType bundleType = type == AssetType.GameEffect ? AssetType.Effect : type;
        AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync(Helper.GetAssetBundleName(bundleType, assetName), assetName, typeof(GameObject));
        if (request != null)
        {
            yield return request;
        }
        if (hander != null)
        {
            hander(request, poolName, bDestroyOnLoad);
        }
    }

    /// <summary>
    /// The equipment meshes of a model: the EquipInfo's own model and each of its other models,
    /// from the "eq." bundles. The callback gets them all, each with eAsset set (null on failure).
    /// </summary>
    public IEnumerator LoadEquip(EquipInfo equip, LoadedHanderEquip hander)
    {
        List<EquipInfo> equips = new List<EquipInfo>();
        if (!equip.IsEmpty)
        {
            equips.Add(equip);
        }
        foreach (KeyValuePair<EQUIP_POS, int> other in equip.other_model)
        {
            equips.Add(new EquipInfo(other.Value));
        }

        List<AssetBundleLoadAssetOperation> requests = new List<AssetBundleLoadAssetOperation>();
        for (int i = 0; i < equips.Count; i++)
        {
            requests.Add(AssetBundleManager.LoadAssetAsync(Helper.GetAssetBundleName(AssetType.Equip, equips[i].modeName), equips[i].modeName, typeof(EquipHolder)));
        }
        for (int i = 0; i < requests.Count; i++)
        {
            if (requests[i] != null)
            {
                yield return requests[i];
                equips[i].eAsset = requests[i].GetAsset<EquipHolder>();
            }
        }
        if (hander != null)
        {
            hander(equips);
        }
    }
}
