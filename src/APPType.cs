/// <summary>
/// Build kind, BaseConfig's AppType. Only a Development build falls back to the bundled AppConfig.
/// </summary>
public enum APPType
{
    Development = 0,
}

/// <summary>
/// Which server address of AppConfig is used, BaseConfig's AppNetType: LocalNet or OuterNet.
/// </summary>
public enum APPNetType
{
    Local = 0,
    Real = 1,
}

/// <summary>
/// Which SDK kit SDKManager builds, BaseConfig's SDKType. None is the single-player mode with no kit.
/// </summary>
public enum APPSDKType
{
    None = 0,
    MySDK = 1,
    AndroidSDK = 2,
    TTAndroid = 3,
    IOSSDK = 4,
    TTSDK = 5,
    GoogleIOSSDK = 6,
    TW_FishIOSSDK = 7,
    GN_IOSSDK = 8,
}

/// <summary>
/// BaseConfig's SDKPlatform. Platform 2 is the Korean one (Cafe, Google and Facebook sign-in:
/// SDKManager.CafeInit, UIBindingID, UILoginCtrl).
/// </summary>
public enum SDKType
{
    CafeSDK = 2,
}
