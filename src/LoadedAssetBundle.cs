/*
 * Wraps one loaded AssetBundle with its name and a reference count that starts at 1 for the
 * request that created it; AssetBundleManager changes that count.
 */
using UnityEngine;

public class LoadedAssetBundle
{
    private AssetBundle _assetBundle;
    public int ReferencedCount;
    public string _name = string.Empty;
    public float freetime = -0.1f;
    public LoadedAssetBundle(string _name, AssetBundle assetBundle)
    {
        this._assetBundle = assetBundle;
        this._name = _name;
        ReferencedCount = 1;
    }

    public AssetBundle assetBundle
    {
        get
        {
            // Reading the bundle logs an error if freetime is positive, then sets it to zero;
            // Update returns freetime without changing it.
            if (freetime > 0)
            {
                if (LOG.LogError)
                {
                    Debug.LogError(this._name + ":-----------------:" + freetime);
                }
            }
            freetime = 0;
            return _assetBundle;
        }
    }

    public float Update(float dTime)
    {
        return freetime;
    }
    public void Unload()
    {
        _assetBundle.Unload(false);
    }

}
