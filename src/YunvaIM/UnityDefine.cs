using UnityEngine;
using System;

/// <summary>
/// Each member is the numeric identifier of one interface window. Add new members only at the end,
/// so that the value of every existing member stays the same.
/// </summary>
public enum UI_ID_NAME
{
    NULL = 0,
    UIStart,
    UICheckData,
    UIMessageTip,
    UILogin,
    UIWaitForServer,
    UIBottom,//底部快捷导航菜单
    UITopRight_Btn,//顶部(右边按钮)
    UITopRight_Map,//地图
    UIBottomLeft,//底部快捷导航菜单(左下角聊天框)
    UIRight,//左侧任务等界面
    UITop,
    UILeft,//左侧区域 技能 铜钱 队伍
    UITopLeft,//头像 行动力 血条蓝条
    UIBottomRight,
    UIPackage,// 右侧区域 装备 背包 经验
    UIRoleMain,// 右侧区域 帮会
    UIRoleProperty, // 右侧区域 排行榜 主动排行
    /// <summary>
    /// This pins UIQuest to 19. The implicit values above end at UIRoleProperty = 17, so 18 is
    /// never used, and every member after it depends on this anchor.
    /// </summary>
    UIQuest = 19,		// 左区域-任务列表 
    UIGuide,// 左边的教程
    UINpcTalk,// NPC对话界面
    UITalkMovie,// NPC对话后的剧情
    UIChat,// 聊天
    UIMap,// 小地图
    UIGTIp,
    UINotic,
    UISkill,
    UIEquipment,
    UIUpgrade,// 武器强化 强化石 武器打造
    UIBoardCast,// 全服公告
    UINormalTip,
    UIBLTip, //绑定 冻结 属性
    ItemPrice,// 参考价格
    UIRoom, // 创建&进入房间
    UIRoom_Finish, // 完成界面
    UIMatchTeam,	// 匹配界面
    UIMatchTip, 	//匹配成功提示
    UIRoomMatch, // 匹配界面提示
    UIPKState,
    UIEquipTip,	// 装备Tip(变形版GoodTIp)
    UIGenie,
    UINpcTalk_Bottom, // NPC聊天框-底部
    UITalkMovie_Top, // NPC剧情界面- 顶部
    UIBlackScreen, // 黑屏界面(优化, 消耗资源)
    UITalkBox,
    UIReborn, // 复活界面
    UIGameCurrency,
    UIHPPool,
    UISystemSetting, // 系统设置 界面
    UIProgressBar, // 进度条
    UIShop, // 商店界面
    UIQuickEquip, // 快速装备
    UI_Social,//好友界面
    UIPowerCHange,//战力变化提示
    UITeamAdmin,//队友信息/管理
    UITrade,//交易
    UIAchievement, // 成就系统的界面
    UIAchieveReach, // 成就肩并肩的界面
    UIRoleEquip, // 人物装备(代替右侧区域的人物)
    UINewFunction, // 装备炼化功能入口界面
    UIHeCheng,// 装备合成
    UIGameActive,
    UITradeSacrifice,//牺牲界面
    UIXuanShang,//蝴蝶结
    UIArena,//竞技场
    UIArenaResult,//竞技场
    UIHelp,
    UILottery,
    UIArena_Bottom,
    UIArena_Top,
    UIScriptClient,//剧情模式
    UIShenMO,
    UIEffect,//屏幕特效提示通用层
    UITradeSkill,//生活技能
    UIMall,//商城
    UIOtherInfo,//其他玩家信息
    UIRide,//坐骑
    UIDianJinShou,//点金手
    UIBattleMatch,
    UIBattleMatchTip,
    UIBattle_TInfo,//战场伤害统计
    UIBattle_ResP,//领取个人通用奖励
    UIBAttle_Result,//战场战斗结束界面
    UIThousandTower,//千级塔
    UI_TopTip,//系统提示道具界面
    UIPassThousandTower,//通关千级塔UI
    UISocialMail,//邮件系统
    UIBossHurt,//世界BOSS血量UI
    UICocktailPartyResult,//灯会结果界面
    UIFashion,//时装界面
    UICarriage,//御令镖车
    UIUnchared,//充能 界面
    UIMapTip,//传送门入口界面(后期需要更换写法)
    UINoGoodTIp,//没有物品提示
    UIRank,//排行榜
    UIBeStrong,//一键变强
    UIAddGoodsTip,//快速补充物品
    UITradeBoss,//烽火狼烟(世界BOOS)
    UIServerGoods,//积分商城
    UIPetShowModel,//宠物模型界面
    UIWelcome,//欢迎界面
    UITradeDice,//东皇钟骰子
    UIActiveRoom,//组队活动房间
    UIBottomTip,//底部通用提示界面
    UIBattleNotify,//战斗通知界面
    UIGameConnet,
    UITradeBuilds, //军团建筑
    UIWelfare,//福利界面
    UIAuction,//拍卖行界面
    UIBless,//祝福界面
    UITotem,//父子图腾
    UIDuplicateScore,//副本快速通关
    UINoCardResult,//无尽牌副本结果
    UIDrawingCompose,//装备组合
    UIExchangeShop,//兑换商店
    UIBattleHelp,//战场帮助
    UIRecharge,
    UIVip,
    UIActiveUnchard,//活动界面 充能
    /// <summary>
    /// The members before this count up to UIActiveUnchard = 119, so 120 is skipped. Inserting or
    /// removing a member above shifts everything between the anchors at 19 and 121, and changes the
    /// number stored or sent for each of them.
    /// </summary>
    UIRechargeActivity = 121,//充值界面
    UISkillGuide,//引导技能
    UILoginQueue,//登录排队界面
    UIScriptClient_Bottom,//剧情模式Bottom
    UIGetNewTitle,//称号界面
    UIRideSystem,//坐骑系统界面
    UIAncientTreasures,//古龙宝库
    UITreasuresQuest,//古龙宝库任务界面
    UITradeOccupied,//领土战
    UITradeOccupiedTip,//领土战入口
    UIMagic,//兵魂界面
    UIQA,//帮助
    UINewPlayerGift,//新手大礼界面
    UIAcitveYuGao,//测试预约
    UIArenaPVP,
    UIArenaPVPResult,
    UIArenaPVP_Top,
    UIGoldIsland,
    UIGoldIslandHelp,
    UIArenaPVPMatch,
    UIArenaPVPMatchTip,
    UIArenaPVPMatchInfo,
    UIOfflineExp,//离线挂机
    UISelectPet,//选择宠物界面
    UIMagicTip,//兵魂入口界面
    UIMedal,//勇者徽章
    UIPVPActive,//全民PK活动界面
    UIBattle,//全民PK战场
    UIWIngSystem,//翅膀系统界面
    UIBeginGift,//新人活动界面
    UIOwnBossScore,//荣誉排行
    UIOwnBoss,//战盟大作战
    UIPreGift,//拿奖品界面
    UITitleSystem,//称号系统
    UIDeityDemon,//神魔来袭界面
    UIAdventureQuest,//奇遇任务界面
    UIAdventureReward,//奇遇任务领奖界面
    UIBloodyBattleHelp,//血战帮助界面
    UIFirstRecharge,//首充奖励查看
    UIRechargeSucVip,//额外充值送vip界面
    UIExperienceBox,//经验宝箱
    UITradeBattle, //战盟挑战界面
    UIDPS,//刷新DPS界面
    UIActivate,//激活界面
    UIReName, //重命名
    UIGameATip,// 游戏缺少绑定的提示框
    /// <summary>
    /// Any code still naming this member gets a compiler warning that points it to UIActivate. The
    /// member keeps its number so that existing values stay valid.
    /// </summary>
    [System.Obsolete("激活界面统一为：UIActivate)")]
    UIInlayActive,//镶嵌界面
    UIHongBao,//红包
    UITradeBossHurt,//王城血战
    UIInvitationReward,//好友邀请码奖励
    UIWebView,//嵌入式网页
    UIRagnarok,//诸神黄昏
    UITreadeWarBlwarkC,//部队选择
    UITradeWarRank,//联盟战排行
    UITradeWarInfo,//领取奖励
    UITradeWarResult,//奖励结果
    UISocialAsk,//好友协助界面
    UIElderScrolls,//上古卷轴界面
    UIRolePackage,//人物背包界面
    UITopRight,//顶部右侧界面
    UIGoodTip,//物品提示
    UITeamTip,//组队邀请
    UIRechargeSystem,//充值界面
    UIRenewalReco,//充值推荐界面
    UISkillPreview,//技能预览
    UIActiveCopy,//活动副本
    UIWorldBOSS,//世界boss
    UIExpRoomBuy,//经验房购买
    UIAwakeSystem,//觉醒系统
    UIAwakeStage,//进阶界面
    UIOccSuccess,//转职成功
    UIBeginActive,//开服引导界面
    UIBatchGoods,
    UIOutXuwu,
    UISealExchange,//封印兑换界面
    /// <summary>
    /// The members before this end at UISealExchange = 196, so 197 matches what implicit numbering
    /// would give. The explicit value keeps it at 197 even if members above change. The members
    /// after it run up to UIMoling = 209, and that is where UICompareFP = 210 picks up.
    /// </summary>
    UITradeBattleResult = 197,
    UIRebuyGood,//快捷购买
    UIOfflineResult,
    UIExperienceVip,//体验VIP活动界面
    UISendBackSlider,//大后送小后功能
    UISuperValueBuy,//超值团购
    UIGenieEatNotice,//精灵道具食用提示
    UIElderNotReachPro,//上古卷轴战将晋升不足界面提示
    UISkillAwakeUp,
    UIRecActives,//推荐活动页面
    UIQmKamPo,//卡玛波
    UIEquFoundry,//装备熔炼
    UIMoling,//墨翎二合一面板

    /// <summary>
    /// UITest is pinned at 255 while the members after it count on from UICompareFP = 210, reaching
    /// 250 at UITradeChangeName. Five more members appended at the end would give the next one 255.
    /// It would then share a value with UITest, and switch cases or lookups keyed by this enum
    /// would collide.
    /// </summary>
    UITest = 255,
    /// <summary>
    /// Numbering drops back from 255 to continue at 210, right after UIMoling.
    /// </summary>
    UICompareFP = 210,
    UIProShow,
    UIDirectPurchase,//直购--限购
    UISeckilling,//直购--秒杀
    UIshenshou,
    //跨服！
    UIKFBattleField,
    UIKfBattleField_Top,
    UIKfBattleFResult,
    UIKfBattleFRound,
    UIKfZcQuest,

    UIChooseGoods,

    UIJLLC, //精灵来采
    UIPeiShiAdd,//挂件孵蛋
    UIPeiShiStepUp,//挂件进阶
    UIPlayerInfoGather,// ios热战报告，角色信息收集补发

    UIAndroidYNRecharge,// 预拉取安卓生产版包禁用的直充界面

    UICloudBuy,//等级礼包
    UIKFBoss,//定时王城血战
    UIFBDianZan,//宗门战点赞
    UIFiveStar,
    UIIntimacyGrade,//亲密度进阶成功
    UIUnLock,
    UIKorBindAcc,

    UIKorBindTip,

    UISweep,//副本扫荡
    UIShenghen,

    UIMoneyPurchase,//砸金蛋
    UIActiveShop,//活动商店
    UIHuanCai,//孤岛浣彩

    UIDying,//跨服战场濒死面板

    UIKFQY_QA,//跨服挖矿帮助按钮
    UIKFQY_Rank,//跨服挖矿排行榜

    UIShengWu,//圣物界面
    UITradeLeagueResult,//宗门战胜利
    UIDevilSealed,//活动推荐--封魔战场
    UIFKSY,//封魔之地活动--反恐塞外
    UICharmValue,//魅力值
    UITuJian,//图鉴
    UILevelF,//副本失败通用界面

    UITipNeedGoods,//消耗类提示

    UITradeChangeName,//宗门重命名
    UI_RESOURCE,
    UI_ARENABORDER,
    UI_MAINBASE,
}

/// <summary>
/// The room tiers start at 15 and count up by one, giving 15, 16 and 17. Code can turn a tier index
/// into a privilege by adding it to RoomType_1, which only works while the tiers stay contiguous.
/// </summary>
public enum VIPPrivilege
{
    RoomType_1 = 15,
    RoomType_2,
    RoomType_3,
}

enum eSTATUS
{
    eFailed  = 0,
    eSuccess = 1,
    eExchange = 2,    
}
public delegate void VoidHandler ();

public struct WalkInfo
{
    public float posY;
    public bool walkable;
}



public enum e_chat_msgtype
{
    /// <summary>
    /// These numbers are the message kinds exchanged with the voice chat service, so they must not
    /// be renumbered.
    /// </summary>
    chat_msgtype_image = 0, // 本地或网络图片
    chat_msgtype_audio = 1, // 语音
    chat_msgtype_text = 2,  // 文本
}

public enum VoiceButtonType
{
    Normal = 1,//从聊天界面输入
    Private = 2,//底部输入区
    Kuaijie = 3,//底部选项按钮
}

enum uCityJob
{
    CITYJOB_KING = 1,           //城主
    CITYJOB_VICEKING = 2,        //副城主
    CITYJOB_LEADER = 3,          //城官头目
    CITYJOB_MEMBER = 4,          //城官
    /// <summary>
    /// CITYJOB_MAX takes the value 5, one past the last rank. It is a bound for loops or arrays
    /// indexed by rank, not a rank itself.
    /// </summary>
    CITYJOB_MAX,
};


public delegate void _Event();
public delegate void _Event_OnClick(Item_Good item);
public delegate void _OnClickBRTip(GoodsTip_BR br);
public delegate void _Event_PageChage(bool up);
namespace YunvaIM
{
    /// <summary>
    /// 网络状态枚举
    /// </summary>
    public enum YvNet
    {
        YvNetDisconnect = 0 ,//网络异常
        YvNetConnect    = 1 ,//网络连接成功
    }

    /// <summary>
    /// 日志级别枚举
    /// </summary>
    public enum YvlogLevel
    {
        LOG_LEVEL_OFF   = 0,
        LOG_LEVEL_DEBUG = 1,
        LOG_LEVEL_INFO  = 2,
        LOG_LEVEL_ERROR = 3,
    }

    /// <summary>
    /// 同意添加好友标示 0:拒绝  1:同意 2:同意且添加为好友
    /// </summary>
    public enum e_addfriend_affirm 
    {
        af_refuse    = 0, // refuse add friend
        af_agree     = 1,
        af_agree_add = 2, 
    }


    /// <summary>
    /// 操作好友标示类型
    /// </summary>
    public enum e_oper_friend_act 
    {
        oper_add_blacklist = 3,
        oper_del_blacklist = 4,
    }

    /// <summary>
    /// 删除好友标示：
    /// </summary>
    public enum e_delfriend 
    {
        /// <summary>
        /// With 0, only the friend record is deleted. With 1, the same uuid is also removed from
        /// the black and white lists.
        /// </summary>
        df_exit_in_list     = 0, // 只从数据库中删除, 不修改黑名单表
        df_remove_from_list = 1, // 在0 中 同时删除黑白名单中该uuid好友
    }

    /// <summary>
    /// 播放语音类型
    /// </summary>
    public enum yvspeech
    {
        speech_file          = 0, // 读取本地路径文件
        speech_file_and_url  = 1,
        speech_url           = 2,
        /// <summary>
        /// In live mode the service gets raw stream data, and encoding it is left to the caller.
        /// </summary>
        speech_live          = 3, // 数据流模式(IMSDK 没有提供底层的编码方式,需要开发者自己编码)
    }
  
    /// <summary>
    /// 语音识别语言选择
    /// </summary>
    public enum Yvimspeech_language 
    {
        im_speech_zn = 1,  //现代中文简体
        im_speech_ct = 2,  //现代中文繁体
        im_speech_en = 3,  //英语.
    }

    /// <summary>
    /// 输入语音特性类型：现代中文简体、现代中文繁体
    /// </summary>
    public enum yvimspeech_outlanguage 
    {
        im_speechout_simplified  = 0, // 现代中文简体
        im_speechout_traditional = 1, // 现代中文繁体
    }

    /// <summary>
    /// Every reply from the voice chat service arrives through this one signature, and cmdid tells
    /// the command types apart.
    /// </summary>
    public delegate void    YvCallBack(CmdChannel type, uint cmdid, uint parser, uint context);
    public delegate void    Callback<T>(T arg1);
}
namespace AnimationOrTween
{
	/// <summary>
	/// The sign gives the play direction. Forward plays with a positive sign, Reverse with a
	/// negative one, and Toggle at 0 flips whichever direction played last.
	/// </summary>
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// The sign matches Direction, so a tween disables its target only after finishing in the
	/// direction with the same sign.
	/// </summary>
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
