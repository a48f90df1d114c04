/*
 * Answers asset, material, audio and path requests with fixed results. The clear, unload,
 * info-setting and material-deleting calls have empty bodies. The lookups give null, false or the
 * string "null", and Init reports success. The two coroutines yield one value and end. The path
 * helpers build strings from constants and from the platform's persistent data path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源包加载管理管理器
/// </summary>
public class AssetManager : UnitySingleton<AssetManager>, IManager
{
    public void Clear(string _name, AssetType _type, float time)
    {
    }

    public void Clear(string _name, AssetType _type)
    {
    }

    public void Unload(string _name, AssetType _type)
    {
    }

    /// <summary>
    /// Gives the same "c:/" root on every platform and every call; nothing in the class changes it.
    /// </summary>
    public static string SaveRootPath
    {
        get
        {
            string assetPath = "c:/";
            return assetPath;
        }
    }

    /// <summary>
    /// Hands back Application.persistentDataPath unchanged on whatever platform runs, not only iOS.
    /// </summary>
    public static string IOSpersistentDataPath()
    {
        string path = Application.persistentDataPath;
        return path;
    }

    public void SetAssetsInfo(string _name, AssetsData data)
    {
    }

    public void SetAssetsInfo(AssetsData data)
    {
    }

    public bool NeedUseUpdateAsset(string strAsset)
    {
        return false;
    }

    public UnityEngine.Object GetResource(string _name, AssetType _type)
    {
        return null;
    }

    public Material GetMaterial(string _name)
    {
        return null;
    }

    public string GetMaterialName(string _name, AssetType _type)
    {
        return "null";
    }

    public List<NeedMaterials> GetMaterials(string _name, AssetType _type)
    {
        return null;
    }

    public void ClearMaterial()
    {
    }

    public void AddMaterialToDel(string mat)
    {
    }

    public AudioClip GetAudioClip(string _name)
    {
        return null;
    }

    public IEnumerator LoadBasic(string _name)
    {
        yield return 1;
    }

    public IEnumerator Down(string _name, AssetType _type)
    {
        yield return 1;
    }

    public string GetUrl(string root, string _name)
    {
        string path = string.Empty;
        path = path + ".unity3d";
        return path;
    }

    public static string GetTypeName(string name, AssetType _type)
    {
        string typename = string.Empty;
        return typename + name;
    }

    /// <summary>
    /// Forwards to the two-argument overload with a null root, so both overloads give the same
    /// string for the same name.
    /// </summary>
    public string GetUrl(string _name)
    {
        return GetUrl(null, _name);
    }

    public bool Init()
    {
        return true;
    }
}
