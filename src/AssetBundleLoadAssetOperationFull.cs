using System;
using UnityEngine;

/// <summary>
/// Loads one asset (or, with all, every asset) of a bundle once AssetBundleManager has the bundle
/// and its dependencies. AssetBundleManager's Update drives Update until the asset request has
/// started; a coroutine that yields this operation waits until IsDone.
/// </summary>
public class AssetBundleLoadAssetOperationFull : AssetBundleLoadAssetOperation
{
    protected string m_AssetBundleName;
    protected string m_AssetName;
    protected string m_DownloadingError;
    protected Type m_Type;
    protected bool m_All;
    protected AssetBundleRequest m_Request = null;

    public AssetBundleLoadAssetOperationFull(string bundleName, string assetName, Type type, bool all = false)
    {
        m_AssetBundleName = bundleName;
        m_AssetName = assetName;
        m_Type = type;
        m_All = all;
    }

    /// <summary>
    /// The loaded asset as T; null while loading, after an error or when it is not a T.
    /// </summary>
    public override T GetAsset<T>()
    {
        if (m_Request != null && m_Request.isDone)
        {
            return m_Request.asset as T;
        }
        return null;
    }

    /// <summary>
    /// Every loaded asset (the one asset when not loading all); empty while loading or after an
    /// error.
    /// </summary>
    public override UnityEngine.Object[] GetAllAssets()
    {
        if (m_Request == null || !m_Request.isDone)
        {
            return new UnityEngine.Object[0];
        }
        if (m_All)
        {
            return m_Request.allAssets;
        }
        return m_Request.asset != null ? new UnityEngine.Object[] { m_Request.asset } : new UnityEngine.Object[0];
    }

    /// <summary>
    /// Returns true while the bundle is still downloading; false once the asset request has
    /// started or the download failed.
    /// </summary>
    public override bool Update()
    {
        if (m_Request != null)
        {
            return false;
        }

        LoadedAssetBundle bundle = AssetBundleManager.GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
        if (bundle != null)
        {
            AssetBundle assetBundle = bundle.assetBundle;
            if (assetBundle == null)
            {
                m_DownloadingError = "no asset bundle in " + m_AssetBundleName;
                return false;
            }
            m_Request = m_All ? assetBundle.LoadAllAssetsAsync(m_Type) : assetBundle.LoadAssetAsync(m_AssetName, m_Type);
            return false;
        }
        return m_DownloadingError == null;
    }

    public override bool IsDone()
    {
        if (m_Request == null && m_DownloadingError != null)
        {
            if (LOG.LogError)
            {
                Debug.LogError(m_AssetBundleName + " : " + m_DownloadingError);
            }
            return true;
        }
        return m_Request != null && m_Request.isDone;
    }
}
