/*
 * Picks and caches the voice SDK component: NullVoiceSDK when
 * DataManager.AppConfig.FunctionCanUse(17) is false, MYVoiceSDK otherwise. Init starts loading the
 * "voicestate" asset with UIManager.LoadVoiceObj as callback, then initializes the SDK.
 */
using UnityEngine;

public class VoiceManager : UnitySingleton<VoiceManager>, IManager
{
    private static VoiceBaseSDK _sdk;
    public static VoiceBaseSDK sdk
    {
        get
        {
            if (_sdk == null)
            {
                // Cached in a static, so the choice made on first access holds until Unity
                // destroys the component and the null check passes again.
                _sdk = UnitySingleton<VoiceManager>.Instance.Get();
            }
            return _sdk;
        }
    }

    public static int ServerID
    {
        get
        {
            return LoginInfo.CurChoseServerId;
        }
    }

    public bool Init()
    {
        AssetBundleManager.loader.Load(Helper.GetAssetBundleName(AssetType.Model, "voicestate"), "voicestate", typeof(GameObject), UnitySingleton<UIManager>.Instance.LoadVoiceObj);
        return sdk.Init();
    }

    public VoiceBaseSDK Get()
    {
        if (!DataManager.AppConfig.FunctionCanUse(17))
        {
            return Helper.TryGetComponent<NullVoiceSDK>(gameObject);
        }
        return Helper.TryGetComponent<MYVoiceSDK>(gameObject);
    }
}
