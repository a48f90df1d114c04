/*
 * Shows one floor entry whose texture depends on the player's progress, with an optional position
 * tween that highlights a chosen floor. SetData caches the widgets once, picks a texture, starts
 * loading it on the App singleton and turns the tween on or off. GetFloor returns the showLv
 * stored there.
 */
using UnityEngine;

/// <summary>
/// 层条目
/// </summary>
public class Item_gk : MonoBehaviour
{
    bool bInit = false;
    UITexture Icon;
    TweenPosition tp;
    FlySkyOneInfo infos = null;

    string IconName = string.Empty;
    int ID = 0;
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        Icon = transform.FindChild("BG").GetComponent<UITexture>();
        tp = Icon.transform.GetComponent<TweenPosition>();
    }
    public void SetData(FlySkyOneInfo info, int id)
    {
        Init();
        ID = info.showLv;
        infos = info;
        // deep is one past the stored progress. For example, a stored 2 gives deep 3, so entries
        // with id 3 or more load TexIcon1 and lower ids load TexIcon2.
        int deep = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MiracleIslandMumber") + 1;
        if (deep <= info.id)
        {
            // The coroutine runs on the App instance, so the load can start while this entry is
            // still inactive.
            UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(infos.TexIcon1, LoadedHander));
        }
        else
        {
            UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(infos.TexIcon2, LoadedHander));
        }
        if (info.showLv == id)
            SetEffect();
        else
            tp.enabled = false;
        gameObject.SetActive(true);
    }

    public int GetFloor()
    {
        return ID;
    }

    public void SetEffect()
    {
        tp.enabled = true;
    }

    public void SetEffectFalse()
    {
        tp.enabled = false;
    }

    void LoadedHander(AssetBundleLoadAssetOperation request)
    {
        Texture tex = request.GetAsset<Texture>();
        // If the load fails, the previous texture stays.
        if (tex != null)
        {
            Icon.mainTexture = tex;
        }
    }



    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
