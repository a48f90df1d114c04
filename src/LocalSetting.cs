/*
 * Persists player-facing options in Unity PlayerPrefs through LocalSetting's static wrappers, with
 * SystemSetting exposing each option as a property over a fixed key. Booleans are stored as the
 * strings "1" and "0", and most getters write a default the first time they find their key empty,
 * so reading a setting can itself create it. Several setters also push the new value into the
 * sound, chat, player or pet managers, and Init replays stored values into those systems.
 * LocalSetting also keeps an in-memory table of server-sent settings, XML-serialized remembered
 * SDK accounts, a JSON log under one key, and the single shared SystemSetting in SysSetting.
 */
using System;
using UnityEngine;
using MiniJSON;
using System.Collections.Generic;

/// <summary>
/// 本地保存 _数据
/// </summary>
public struct SystemSetting
{
    /// <summary>
    /// Only this field and hideOtherPet live in the struct itself; every other property reads or
    /// writes PlayerPrefs. Because SystemSetting is a value type, both stay shared only when
    /// accessed through LocalSetting.SysSetting, not through a local copy.
    /// </summary>
    public uint lastSettingTime;

    /// <summary>
    /// Call once at startup to apply stored values. Each self-assignment runs the getter, which
    /// seeds a missing key with its default, and then the setter. CloseMusic's setter does nothing
    /// when the value is unchanged, so the mute state is applied by the AudioListener.pause line
    /// instead; the voice setters have no such check, so every call re-sends the flags to UIChat.
    /// </summary>
    public void Init() {
        CloseMusic = CloseMusic;
        AudioListener.pause = CloseMusic;          
        AutoPlayVoiceWifi = AutoPlayVoiceWifi;
        AutoPlayVoiceNOWifi = AutoPlayVoiceNOWifi;
        AutoPlayVoiceWorld = AutoPlayVoiceWorld;
        AutoPlayVoiceTrade = AutoPlayVoiceTrade;
        AutoPlayVoiceTeam = AutoPlayVoiceTeam;
        AutoPlayVoiceFuBen = AutoPlayVoiceFuBen;
        AutoPlayTongMeng = AutoPlayTongMeng;
    }


    /// <summary>
    /// Stored as plain text; the first read of an empty key writes "0_0" and returns it through a
    /// second read.
    /// </summary>
    public string NTipNotifationTimeA {
        set
        {
            LocalSetting.SetString(KEY_NOTIP_NOTIFI_TIME_A, value);
        }
        get
        {
            if (string.IsNullOrEmpty(LocalSetting.GetString(KEY_NOTIP_NOTIFI_TIME_A)))
            {
                NTipNotifationTimeA = "0_0";
                return NTipNotifationTimeA;
            }
            return LocalSetting.GetString(KEY_NOTIP_NOTIFI_TIME_A);
        }
    }

    /// <summary>
    /// Same scheme as NTipNotifationTimeA, with "8_0" as the seeded default.
    /// </summary>
    public string NTipNotifationTimeB
    {
        set
        {
            LocalSetting.SetString(KEY_NOTIP_NOTIFI_TIME_B, value);
        }
        get
        {
            if (string.IsNullOrEmpty(LocalSetting.GetString(KEY_NOTIP_NOTIFI_TIME_B)))
            {
                NTipNotifationTimeB = "8_0";
                return NTipNotifationTimeB;
            }
            return LocalSetting.GetString(KEY_NOTIP_NOTIFI_TIME_B);
        }
    }

    /// <summary>
    /// Off by default: an empty key is seeded with "0". Only a stored 1 reads as true, any other
    /// integer reads false, and text that is not an integer makes int.Parse throw.
    /// </summary>
    public bool NotipNotificationOn
    {
        set
        {
            LocalSetting.SetString(KEY_NOTIP_NOTIFI_On, value ? "1" : "0");
        }
        get
        {
            if (string.IsNullOrEmpty(LocalSetting.GetString(KEY_NOTIP_NOTIFI_On)))
            {
                LocalSetting.SetString(KEY_NOTIP_NOTIFI_On, "0");
                return false;
            }
            return int.Parse(LocalSetting.GetString(KEY_NOTIP_NOTIFI_On)) == 1;
        }
    }
#region 固定存储

    /// <summary>
    /// Key names private to this struct; changing a string leaves values saved under the old name
    /// unreachable.
    /// </summary>
    private static string KEY_NOTIP_NOTIFI_TIME_A = "Key_NoTip_Notifi_TA";
    private static string KEY_NOTIP_NOTIFI_TIME_B = "Key_NoTip_Notifi_TB";
    private static string KEY_NOTIP_NOTIFI_On = "Key_NoTip_Notification_On";

    /// <summary>
    /// 交易状态下是否保留交易者
    /// </summary>
    public bool RetainTradeModel
    {
        set
        {
            LocalSetting.SetString(LocalSetting.KEY_RetainTrade, value ? "1" : "0");
        }
        get
        {
            // The four Retain properties share this pattern: an empty key is seeded with "0" and
            // reads false.
            if (string.IsNullOrEmpty(LocalSetting.GetString(LocalSetting.KEY_RetainTrade)))
            {
                LocalSetting.SetString(LocalSetting.KEY_RetainTrade, "0");
                return false;
            }
            return int.Parse(LocalSetting.GetString(LocalSetting.KEY_RetainTrade)) == 1;
        }

    }
        
    /// <summary>
    /// 组队状态下是否保留组队者
    /// </summary>
    public bool RetainTeamModel
    {
        set
        {
            LocalSetting.SetString(LocalSetting.KEY_RetainTeamer, value ? "1" : "0");
        }
        get
        {
            if (string.IsNullOrEmpty(LocalSetting.GetString(LocalSetting.KEY_RetainTeamer)))
            {
                LocalSetting.SetString(LocalSetting.KEY_RetainTeamer, "0");
                return false;
            }
            return int.Parse(LocalSetting.GetString(LocalSetting.KEY_RetainTeamer)) == 1;
        }

    }

    /// <summary>
    /// 交易状态下是否屏蔽交易者(以上两条将会移除在配置文件中)
    /// </summary>
    public bool RetainOtherTradeModel
    {
        set
        {
            LocalSetting.SetString(LocalSetting.KEY_RetainOtherTrade, value ? "1" : "0");
        }
        get
        {
            if (string.IsNullOrEmpty(LocalSetting.GetString(LocalSetting.KEY_RetainOtherTrade)))
            {
                LocalSetting.SetString(LocalSetting.KEY_RetainOtherTrade, "0");
                return false;
            }
            return int.Parse(LocalSetting.GetString(LocalSetting.KEY_RetainOtherTrade)) == 1;
        }

    }

    /// <summary>
    /// 组队状态下是否屏蔽组队者
    /// </summary>
    public bool RetainOtherTeamModel
    {
        set
        {
            LocalSetting.SetString(LocalSetting.KEY_RetainOtherTeamer, value ? "1" : "0");
        }
        get
        {
            if (string.IsNullOrEmpty(LocalSetting.GetString(LocalSetting.KEY_RetainOtherTeamer)))
            {
                LocalSetting.SetString(LocalSetting.KEY_RetainOtherTeamer, "0");
                return false;
            }
            return int.Parse(LocalSetting.GetString(LocalSetting.KEY_RetainOtherTeamer)) == 1;
        }

    }


    /// <summary>
    /// 屏蔽玩家头相关显示
    /// </summary>
    public bool HideHeadShow
    {
        set
        {
            LocalSetting.SetString(LocalSetting.KEY_ShieldHead, value ? "1" : "0");
        }
        get
        {
            if (string.IsNullOrEmpty(LocalSetting.GetString(LocalSetting.KEY_ShieldHead)))
            {
                LocalSetting.SetString(LocalSetting.KEY_ShieldHead, "0");
                return false;
            }

            // Checked after the default is seeded: inside a cross-server battlefield this reads
            // false whatever is stored, but the stored choice is kept and applies again once the
            // player leaves.
            if (SceneManager.NowInCrossBattlefield)
                return false;

            return int.Parse(LocalSetting.GetString(LocalSetting.KEY_ShieldHead)) == 1;
        }

    }
        
    /// <summary>
    /// 屏蔽其他模块
    /// </summary>
    public bool HideOtherModel
    {
        set
        {
            LocalSetting.SetString(LocalSetting.KEY_ShieldOtherModel, value ? "1" : "0");
        }
        get
        {
            if (string.IsNullOrEmpty(LocalSetting.GetString(LocalSetting.KEY_ShieldOtherModel)))
            {
                LocalSetting.SetString(LocalSetting.KEY_ShieldOtherModel, "0");
                return false;
            }

            // Same battlefield override as HideHeadShow.
            if (SceneManager.NowInCrossBattlefield)
                return false;

            return int.Parse(LocalSetting.GetString(LocalSetting.KEY_ShieldOtherModel)) == 1;
        }
    }
        
    /// <summary>
    /// 屏蔽受伤显示
    /// </summary>
    public bool HideHurtShow { 
        set
        {
            LocalSetting.SetString(LocalSetting.KEY_ShieldHurt, value ? "1" : "0");
        }
        get
        {
            if (string.IsNullOrEmpty(LocalSetting.GetString(LocalSetting.KEY_ShieldHurt)))
            {
                LocalSetting.SetString(LocalSetting.KEY_ShieldHurt, "0");
                return false;
            }

            // Same battlefield override as HideHeadShow.
            if (SceneManager.NowInCrossBattlefield)
                return false;

            return int.Parse(LocalSetting.GetString(LocalSetting.KEY_ShieldHurt)) == 1;
        }
    }

    /// <summary>
    /// Reads a per-player key made by prefixing the main player's ID to KEY_HideHelmet, so each
    /// character on the device keeps its own choice. A missing key means shown and is not written
    /// back; otherwise a stored 0 means shown and any other integer means hidden.
    /// </summary>
    public static bool ShowHelmet()
    {
        string key = UnitySingleton<PlayerManager>.Instance.MainPlayerID + LocalSetting.KEY_HideHelmet;
        if (string.IsNullOrEmpty(LocalSetting.GetString(key)))
        {
            return true;
        }
        return int.Parse(LocalSetting.GetString(key)) == 0;
    }

    /// <summary>
    /// Held only in memory, so it starts false and is not restored from PlayerPrefs.
    /// </summary>
    bool hideOtherPet;
    public bool HideOtherPet
    {
        set
        {
            // Pet models are rebuilt only on an actual change, so assigning the same value again
            // does nothing.
            if (hideOtherPet != value)
            {
                hideOtherPet = value;
                UnitySingleton<PetManager>.Instance.ReSetPetModel();
            }
        }
        get
        {
            return hideOtherPet;
        }
    }

    /// <summary>
    /// 静音
    /// </summary>
    public bool CloseMusic { set
    {
        // Compares against the stored value, seeding it if empty, so assigning the current value
        // neither writes nor calls SoundManager. This setter does not change AudioListener.pause;
        // only Init does.
        if (value != CloseMusic)
        {
            string str = value ? "1" : "0";
            LocalSetting.SetString(LocalSetting.KEY_HideSound, str);
            if (value)
            {
                UnitySingleton<SoundManager>.Instance.SoundSilent();
            }
            else
            {
                UnitySingleton<SoundManager>.Instance.CancelMute();
            }
        }
    } 
        get
        {
            if (string.IsNullOrEmpty(LocalSetting.GetString(LocalSetting.KEY_HideSound)))
            {
                LocalSetting.SetString(LocalSetting.KEY_HideSound, "0");
                return false;
            }
            return int.Parse(LocalSetting.GetString(LocalSetting.KEY_HideSound)) == 1;
        }

    }

    /// <summary>
    /// Wifi下自动播放语音
    /// </summary>
    public bool AutoPlayVoiceWifi
    {
        set
        {
            LocalSetting.SetString(LocalSetting.KEY_VoiceWifi, value ? "1" : "0");
            // The getter calls this setter on an empty key, so UIChat also receives the default
            // true on first read.
            UIChat.autoPlayOnlyWifi = value;
        }
        get
        {
            if (string.IsNullOrEmpty(LocalSetting.GetString(LocalSetting.KEY_VoiceWifi)))
            {
                AutoPlayVoiceWifi = true;
                return true;
            }
            return int.Parse(LocalSetting.GetString(LocalSetting.KEY_VoiceWifi)) == 1;
        }
    }

    /// <summary>
    /// 非Wifi下自动播放语音
    /// </summary>
    public bool AutoPlayVoiceNOWifi
    {
        set
        {
            LocalSetting.SetString(LocalSetting.KEY_VoiceNoWifi, value ? "1" : "0");
            // Defaults to false, unlike the Wifi flag which defaults to true.
            UIChat.autoPlayNoWifi = value;
        }
        get
        {
            if (string.IsNullOrEmpty(LocalSetting.GetString(LocalSetting.KEY_VoiceNoWifi)))
            {
                AutoPlayVoiceNOWifi = false;
                return false;
            }
            return int.Parse(LocalSetting.GetString(LocalSetting.KEY_VoiceNoWifi)) == 1;
        }
    }

    /// <summary>
    /// 世界聊天自动播放
    /// </summary>
    public bool AutoPlayVoiceWorld
    {
        set
        {
            LocalSetting.SetString(LocalSetting.KEY_VoiceAutoPlayWorld, value ? "1" : "0");
            // Each channel property passes its ECHATTYPE to UIChat.DoAutoVoice on every write,
            // including the write that seeds the default true.
            UIChat.DoAutoVoice(ECHATTYPE.CHAT_WORLD, value);
        }
        get
        {
            if (string.IsNullOrEmpty(LocalSetting.GetString(LocalSetting.KEY_VoiceAutoPlayWorld)))
            {
                AutoPlayVoiceWorld = true;
                return true;
            }
            return int.Parse(LocalSetting.GetString(LocalSetting.KEY_VoiceAutoPlayWorld)) == 1;
        }
    }

    public bool AutoPlayVoiceTrade
    {
        set
        {
            LocalSetting.SetString(LocalSetting.KEY_VoiceAutoPlayTrade, value ? "1" : "0");
            UIChat.DoAutoVoice(ECHATTYPE.CHAT_TRADE, value);
        }
        get
        {
            if (string.IsNullOrEmpty(LocalSetting.GetString(LocalSetting.KEY_VoiceAutoPlayTrade)))
            {
                AutoPlayVoiceTrade = true;
                return true;
            }
            return int.Parse(LocalSetting.GetString(LocalSetting.KEY_VoiceAutoPlayTrade)) == 1;
        }
    }

    public bool AutoPlayTongMeng
    {
        set
        {
            LocalSetting.SetString(LocalSetting.KEY_VoiceAutoPlayTongMeng, value ? "1" : "0");
            // Stored under KEY_VoiceAutoPlayTongMeng and applied to the CHAT_LEAGUE channel.
            UIChat.DoAutoVoice(ECHATTYPE.CHAT_LEAGUE, value);
        }
        get
        {
            if (string.IsNullOrEmpty(LocalSetting.GetString(LocalSetting.KEY_VoiceAutoPlayTongMeng)))
            {
                AutoPlayTongMeng = true;
                return true;
            }
            return int.Parse(LocalSetting.GetString(LocalSetting.KEY_VoiceAutoPlayTongMeng)) == 1;
        }
    }

    public bool AutoPlayVoiceTeam
    {
        set
        {
            LocalSetting.SetString(LocalSetting.KEY_VoiceAutoPlayTeam, value ? "1" : "0");
            UIChat.DoAutoVoice(ECHATTYPE.CHAT_TEAM, value);
        }
        get
        {
            if (string.IsNullOrEmpty(LocalSetting.GetString(LocalSetting.KEY_VoiceAutoPlayTeam)))
            {
                AutoPlayVoiceTeam = true;
                return true;
            }
            return int.Parse(LocalSetting.GetString(LocalSetting.KEY_VoiceAutoPlayTeam)) == 1;
        }
    }

    public bool AutoPlayVoiceFuBen
    {
        set
        {
            LocalSetting.SetString(LocalSetting.KEY_VoiceAutoPlayFuBen, value ? "1" : "0");
            // Applied to the CHAT_BATTLE channel.
            UIChat.DoAutoVoice(ECHATTYPE.CHAT_BATTLE, value);
        }
        get
        {
            if (string.IsNullOrEmpty(LocalSetting.GetString(LocalSetting.KEY_VoiceAutoPlayFuBen)))
            {
                AutoPlayVoiceFuBen = true;
                return true;
            }
            return int.Parse(LocalSetting.GetString(LocalSetting.KEY_VoiceAutoPlayFuBen)) == 1;
        }
    }
    #region 品质管理
    /// <summary>
    /// Defaults to 20 when the key is empty. On a real change the new value is stored before
    /// ResetPlayerShow runs, so the managers read the new limit, and the flag says whether the
    /// limit shrank: going from 20 to 10 passes true, from 20 to 30 passes false. Pet models are
    /// rebuilt afterwards.
    /// </summary>
    public int MaxShowNum
    {
        set
        {
            if (value != MaxShowNum)
            {
                bool b = value < MaxShowNum;
                LocalSetting.SetString(LocalSetting.KEY_ShowPlayerMaxNum, value.ToString());
                //最大显示数目
                UnitySingleton<PlayerManager>.Instance.ResetPlayerShow(b);
                UnitySingleton<PetManager>.Instance.ReSetPetModel();
            }
        }
        get
        {
            
            if (string.IsNullOrEmpty(LocalSetting.GetString(LocalSetting.KEY_ShowPlayerMaxNum)))
            {
                LocalSetting.SetString(LocalSetting.KEY_ShowPlayerMaxNum,"20");
                return 20;
            }
            return int.Parse(LocalSetting.GetString(LocalSetting.KEY_ShowPlayerMaxNum));
        }
    }

    
    /// 
    /// 特效等级
    /// 
    public int EffectQuality
    {
        set
        {
            LocalSetting.SetString(LocalSetting.KEY_EffectQuality, value.ToString());
        }
        get
        {
            if (string.IsNullOrEmpty(LocalSetting.GetString(LocalSetting.KEY_EffectQuality)))
            {
                // Seeded one level above the hardware estimate: 1 on weak devices and 2 on Android
                // devices reporting more than 1000 MB.
                int quality = _CheckMechialQuality() + 1;
                LocalSetting.SetString(LocalSetting.KEY_EffectQuality, quality.ToString());
                return quality;
            }
            return int.Parse(LocalSetting.GetString(LocalSetting.KEY_EffectQuality));
        }
    }

    /// <summary>
    /// 阴影等级
    /// </summary>
    public int ShadowQuality
    {
        set
        {
            LocalSetting.SetString(LocalSetting.KEY_ShadowQuality, value.ToString());
        }
        get
        {
            if (string.IsNullOrEmpty(LocalSetting.GetString(LocalSetting.KEY_ShadowQuality)))
            {
                // Seeded with the hardware estimate itself, 0 or 1; an Android device with 2048 MB
                // gets shadow 1 and effect 2.
                int quality = _CheckMechialQuality();
                LocalSetting.SetString(LocalSetting.KEY_ShadowQuality, quality.ToString());
                return quality;
            }
            return int.Parse(LocalSetting.GetString(LocalSetting.KEY_ShadowQuality));
        }
    }


    /// <summary>
    /// 检验硬件品质
    /// </summary>
    private int _CheckMechialQuality()
    {
        // Returns 1 only on Android with SystemInfo.systemMemorySize, which Unity reports in
        // megabytes, above 1000; iPhone goes through the empty branch to 0, as do all other
        // platforms.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (SystemInfo.systemMemorySize > 1000)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        return 0;
    }
    #endregion

    #endregion

    /// <summary>
    /// True exactly when HideOtherPet is set; the other Hide flags are not consulted.
    /// </summary>
    public bool bSheildSomething()
    {
        if(HideOtherPet)
        {
            return true;
        }

        return false;
    }


    #region 离线挂机信息
    /// <summary>
    /// 自动吃药 血值，单位为%，
    /// </summary>
    public int AutoHP
    {
        get
        {
            // All offline settings are read from UIOffLineSetting.settingMsg; until it is set, the
            // HP and MP thresholds read 80 and every flag reads true.
            if (UIOffLineSetting.settingMsg == null)
                return 80;
            return UIOffLineSetting.settingMsg._autohp_prop;
        }
    }

    /// <summary>
    /// 自动吃药 蓝值
    /// </summary>
    public int AutoMP
    {
        get
        {
            if (UIOffLineSetting.settingMsg == null)
                return 80;
            return UIOffLineSetting.settingMsg._automp_prop;
        }
    }

    /// <summary>
    /// 自动买药
    /// </summary>
    public bool AutoBuyDrug
    {
        get
        {
            if (UIOffLineSetting.settingMsg == null)
                return true;
            return UIOffLineSetting.settingMsg._autobuy == 1;
        }
    }

    /// <summary>
    /// 自动拾取物品
    /// </summary>
    public bool AutoPickGood
    {
        get
        {
            if (UIOffLineSetting.settingMsg == null)
                return true;
            // _autopickuplist is read by position: 0 goods, 1 white equipment, 2 blue equipment, 3
            // drugs, 4 materials, 5 gold, 6 other, so it must hold at least seven entries or these
            // getters throw.
            return UIOffLineSetting.settingMsg._autopickuplist[0] == 1;
        }
    }

    /// <summary>
    /// 拾取物品-列表
    /// </summary>
    public bool AutoPickWhiteEquip
    {
        get
        {
            if (UIOffLineSetting.settingMsg == null)
                return true;
            return UIOffLineSetting.settingMsg._autopickuplist[1] == 1;
        }
    }
    public bool AutoPickBlueEquip
    {
        get
        {
            if (UIOffLineSetting.settingMsg == null)
                return true;
            return UIOffLineSetting.settingMsg._autopickuplist[2] == 1;
        }
    }

    public bool AutoPickDrug
    {
        get
        {
            if (UIOffLineSetting.settingMsg == null)
                return true;
            return UIOffLineSetting.settingMsg._autopickuplist[3] == 1;
        }
    }

    public bool AutoPickMatrial
    {
        get
        {
            if (UIOffLineSetting.settingMsg == null)
                return true;
            return UIOffLineSetting.settingMsg._autopickuplist[4] == 1;
        }
    }

    public bool AutoPickGold
    {
        get
        {
            if (UIOffLineSetting.settingMsg == null)
                return true;
            return UIOffLineSetting.settingMsg._autopickuplist[5] == 1;
        }
    }

    public bool AutoPickOther
    {
        get
        {
            if (UIOffLineSetting.settingMsg == null)
                return true;
            return UIOffLineSetting.settingMsg._autopickuplist[6] == 1;
        }
    }
    /// <summary>
    /// 自动出售物品
    /// </summary>
    public bool AutoSellGood
    {
        get
        {
            if (UIOffLineSetting.settingMsg == null)
                return true;
            return UIOffLineSetting.settingMsg._autosell == 1;
        }
    }

    /// <summary>
    /// 自动复活
    /// </summary>
    public bool AutoRelive
    {
        get
        {
            if (UIOffLineSetting.settingMsg == null)
                return true;
            return UIOffLineSetting.settingMsg._autorelive == 1;
        }
    }

    /// <summary>
    /// 自动投食
    /// </summary>
    public bool AutoGenieEat
    {
        get
        {
            if (UIOffLineSetting.settingMsg == null)
                return true;

            return UIOffLineSetting.settingMsg._autodevour == 1;
        }
    }
    #endregion
}

/// <summary>
/// 本地保存_网络相关参数
/// </summary>
public class LocalSetting
{

    #region 存储所用KEY值
	/// <summary>
	/// Each key below is the literal PlayerPrefs name; changing a string leaves data saved under
	/// the old name unreachable.
	/// </summary>
	public const string KEY_RefreshExpressTip = "K_RETip"; //刷新玩家交易状态
	public const string KEY_LoginKey = "KeyLog1"; //记住用户
    public const string KEY_SDKLoginKey = "KeySDKLog";
    public const string KEY_StreamingAssetsSetting = "K_SAS"; //StreamingAssets状态
    public const string KEY_PersistentAssetsSetting = "K_PAS"; //PersistentAssets状态
	public const string KEY_GuideOver = "K_GO"; //是否完成引导
    public const string KEY_LogCat = "K_LogCat";//日志系统
    public const string KEY_ShowPlayerMaxNum = "K_SPMax"; //显示人数设置
    public const string KEY_NewFunction = "K_NF" ; //新功能提示
	#region 玩家管理 保存最后登录账号资料
    public const string KEY_HideHelmet = "K_HH"; //铠甲隐藏
    public const string KEY_HideSound = "K_HSO"; //静音
    public const string KEY_VoiceWifi = "K_AVW"; //wifi环境下自动播放语音
    public const string KEY_VoiceNoWifi = "K_NAVW"; //非Wifi环境情况下自动播放语音
    public const string KEY_VoiceAutoPlayWorld = "K_APWV"; //世界聊天自动播放语音
    public const string KEY_VoiceAutoPlayTrade = "K_VAPT"; //交易聊天自动播放语音
    public const string KEY_VoiceAutoPlayTeam = "K_VAPTA"; //组队聊天自动播放语音
    public const string KEY_VoiceAutoPlayFuBen = "K_VAPFB"; //战况聊天自动播放语音
    public const string KEY_VoiceAutoPlayTongMeng = "k_11024";//帮派聊天
    public const string KEY_EffectQuality = "K_EQY"; // 特效质量
    public const string KEY_ShadowQuality = "K_SQY"; // 阴影质量

    /// <summary>
    /// Backing keys for HideHeadShow, HideHurtShow and HideOtherModel.
    /// </summary>
    public const string KEY_ShieldHead = "K_SHead";
    public const string KEY_ShieldHurt = "K_SHurt";
    public const string KEY_ShieldOtherModel = "K_SOtherM";

    /// <summary>
    /// 交易状态下是否保留交易者(以上两条将会移除在配置文件中)
    /// </summary>
    public const string KEY_RetainTeamer = "K_RetainTeam";
    public const string KEY_RetainTrade = "K_RetainTrade";
    public const string KEY_RetainOtherTeamer = "K_RetainOtherTeam";
    public const string KEY_RetainOtherTrade = "K_RetainOtherTrade";
    public const string KEY_LastUserID = "K_L_ID";
    public const string KEY_LastLogin = "K_L_LOGIN";
    public const string KEY_ChooseGradeMat = "K_UPGRADE"; // 抉择界面
    public const string KEY_SystemSetting = "K_SS";//系统设置
	#endregion
    #endregion

    #region 游戏规则内容(本地缓存无需保存)
    /// <summary>
    /// Start false and become true only through ClearOnlineSetting.
    /// </summary>
    public static bool CanTipHP = false; //可以提示是否吃药
    public static bool CanTipMP = false;//可以提示是否吃药
    #endregion

    #region 在线参数
    /// <summary>
    /// 设置的各种参数
    /// </summary>
    public static Dictionary<string, int> OnlineSetting = new Dictionary<string, int>();
    #endregion

    #region 构造函数
    public LocalSetting()
    {
    }
    #endregion

    #region 通用操作
    /// <summary>
    /// 清除保存的本地数据
    /// </summary>
    public static void DelteKeys(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    /// <summary>
    /// 获取字符数据
    /// </summary>
    public static string GetString(string key)
    {
        // PlayerPrefs returns an empty string for a missing key, which is why callers test
        // IsNullOrEmpty.
        return PlayerPrefs.GetString(key);
    }

    /// <summary>
    /// 获取整形数据
    /// </summary>
    public static int GetInt(string key)
    {
        // PlayerPrefs returns 0 when the key is missing.
        return PlayerPrefs.GetInt(key);
    }
    /// <summary>
    /// 获取Float数据
    /// </summary>
    public static float GetFloat(string key)
    {
        return PlayerPrefs.GetFloat(key);
    }
    /// <summary>
    /// 保存Int数据
    /// </summary>
    public static void SetInt(string key, int value)
    {
        // Each write is followed by Save, so every setting change is flushed at once rather than
        // batched.
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 存储用字符串
    /// </summary>
    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value); 
        PlayerPrefs.Save();
    }


    /// <summary>
    /// 保存Float数据
    /// </summary>
    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);  
        PlayerPrefs.Save();
    }

    public static void SetData<T>(string key, T t)
    {
        // Stores under key the string that MyXML.GetData produces for t.
        SetString(key, MyXML.GetData<T>(t));
    }
    #endregion

    

    #region 在线参数设置相关

    /// <summary>
    /// 判断是否有该值
    /// </summary>
    public static int GetOnlineSetting(string key)
    {
        // Returns -1 for an unknown key, so a value actually set to -1 cannot be told apart from a
        // missing one.
        if (OnlineSetting.ContainsKey(key))
        {
            return OnlineSetting[key];
        }

        return -1; //标识默认
    }

    public static  void SetOnlineSetting(string key, Int32 value)
    {
        // The indexer adds a new key or overwrites an existing one, so the last call wins.
        OnlineSetting[key] = value;
    }

    public static void ClearOnlineSetting()
    {
        // Besides forgetting all server values, re-enables the HP and MP prompts.
        LocalSetting.OnlineSetting.Clear();
        LocalSetting.CanTipHP = true;
        LocalSetting.CanTipMP = true;
    }

    #endregion


    #region 记住帐号
    /// <summary>
    /// 保留Key值
    /// </summary>

    public static void SaveRemeberkey(RemberK rKey)
    {       
        // Kept under KEY_LoginKey, separate from the SDK list saved by SaveSDKRemeberkey.
        SetString(KEY_LoginKey, MyXML.GetData<RemberK>(rKey));
    }
    /// <summary>
    ///sdk登陆
    /// </summary>
    static public void AddSDKKey(RKeyList Keylist, bool bLogin)
    {
        // Loads the saved list or starts an empty one, then marks the entry whose name matches
        // Keylist as last used and clears Last on every other entry. A matching entry takes the
        // new key, and its server fields are copied only when bLogin is false. With no match,
        // Keylist itself has its server fields reset to 0 and empty and is appended. Example:
        // saved [a (Last), b], called with b and bLogin true gives a.Last false, b.Last true, b's
        // key replaced and b's server kept.
        RemberK rKey = new RemberK();
        string sdkkey = GetString(KEY_SDKLoginKey);
        if (!string.IsNullOrEmpty(sdkkey))
        {
            rKey = MyXML.LoadData<RemberK>(sdkkey);
        }
        else
        {
            rKey = new RemberK();
        }
        bool bHaveKey = false;
        // Every entry with the same name is updated, so duplicates stay in step rather than being
        // merged.
        for (int i = 0; i < rKey.keyList.Count; i++)
        {
            if (rKey.keyList[i].name == Keylist.name)
            {
                bHaveKey = true;
                rKey.keyList[i].Last = true;
                rKey.keyList[i].name = Keylist.name;
                rKey.keyList[i].key = Keylist.key;
                if (!bLogin)
                {
                    rKey.keyList[i].MaxServerID = Keylist.MaxServerID;
                    rKey.keyList[i].ServerID = Keylist.ServerID;
                    rKey.keyList[i].ServerName = Keylist.ServerName;
                }
            }
            else
                rKey.keyList[i].Last = false;
        }
        if (!bHaveKey)
        {
            Keylist.MaxServerID = 0;
            Keylist.ServerID = 0;
            Keylist.ServerName = string.Empty;
            rKey.keyList.Add(Keylist);
        }
        
        // The whole list is rewritten on each call.
        LocalSetting.SaveSDKRemeberkey(rKey);
    }
    static public RKeyList GetSDKKey(string userid)
    {
        RemberK rKey = new RemberK();
        // Returns null when no list is stored or no entry's name equals userid; otherwise the
        // first match.
        string sdkkey = LocalSetting.GetString(LocalSetting.KEY_SDKLoginKey);
        if (!string.IsNullOrEmpty(sdkkey))
        {
            rKey = MyXML.LoadData<RemberK>(sdkkey);
        }
        else
        {
            return null;
        }
        
        for (int i = 0; i < rKey.keyList.Count; i++)
        {
            if (rKey.keyList[i].name == userid)
            {
                return rKey.keyList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 保留Key值
    /// </summary>

    public static void SaveSDKRemeberkey(RemberK rKey)
    {       
       SetString(KEY_SDKLoginKey, MyXML.GetData<RemberK>(rKey));
    }


	/// <summary>
	/// 更新服务器发来的CD时间
	/// </summary>
	/// <param name="data"></param>
	public static void SetSettingCD(byte[] data)
	{
		// Reads one unsigned integer from data and writes it into the shared SysSetting through
		// the static field, so the value is not lost in a struct copy.
		BinarySerializer serializer = new BinarySerializer( data );
		LocalSetting.SysSetting.lastSettingTime = serializer.ReadUInt();
		serializer = null;
	}

    #endregion

    #region 日志相关
    /// <summary>
    /// 保存日志文件
    /// </summary>
    public static void SaveLogCat( int type, string str )
    {
        // Prints the whole stored log at error level on every call, before the new entry is added.
        Debug.LogError("logcat:" + LocalSetting.GetString(KEY_LogCat));
        var json = Json.Deserialize(LocalSetting.GetString(KEY_LogCat));
        Dictionary<string, object> dicJson = new Dictionary<string, object>();
        List<object> logInfoJson = new List<object>();
        // When nothing parses, the fresh empty dictionary and list are kept, so the first entry
        // gets index 1.
        if (json != null)
        {
            dicJson = json as Dictionary<string, object>;

            if( dicJson.ContainsKey("log_info") )
            {
                logInfoJson = dicJson["log_info"] as List<object>;
            }
           
        }
        Dictionary<string, object> logJson = new Dictionary<string, object>();
        // index is one more than the entries already present: with two logged, the new entry gets
        // 3 and log_count becomes 3.
        logJson.Add( "index", logInfoJson.Count + 1 );
        logJson.Add( "type", type );
        logJson.Add( "time", Helper.GetUTCTime() );
        logJson.Add( "des", str );
        logInfoJson.Add( logJson );
        // Both keys are added together on first use; afterwards they are overwritten, so log_count
        // stays equal to the list length.
        if( !dicJson.ContainsKey( "log_count" ) )
        {
            dicJson.Add( "log_count", logInfoJson.Count );
            dicJson.Add( "log_info", logInfoJson );
        }
        else
        {
            dicJson[ "log_count" ] = logInfoJson.Count;
            dicJson[ "log_info" ] = logInfoJson;
        }
        
        // The whole log is reserialized and saved on each call, so the stored string grows with
        // every entry until ReportLogCat removes it.
        LocalSetting.SetString(KEY_LogCat, Json.Serialize( dicJson ));
    }

    public static void ReportLogCat()
    {
        // Deleting the key makes the next SaveLogCat start a new log from index 1.
        LocalSetting.DelteKeys(KEY_LogCat);
    }
    #endregion

    public static bool GetActiveNotificationState(string strScript)
    {
        // Same convention as the SystemSetting flags, with the caller supplying the key: an empty
        // key is seeded with "0" and reads false, and only 1 reads true.
        if (string.IsNullOrEmpty(LocalSetting.GetString(strScript)))
        {
            LocalSetting.SetString(strScript, "0");
            return false;
        }
        return int.Parse(LocalSetting.GetString(strScript)) == 1;

    }

    public static void SetActiveNotificationState(string strScript,bool bTip)
    {
        LocalSetting.SetString(strScript, bTip ? "1" : "0");
    }
    #region 系统设置
    /// <summary>
    /// Default-initialized struct shared by all callers; access it through this field so writes to
    /// hideOtherPet and lastSettingTime land on the shared value.
    /// </summary>
    public static SystemSetting SysSetting;
    #endregion
}
