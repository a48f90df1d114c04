/*
 * Holds the client-side state of a player: currencies, experience, fight properties, talents and
 * the seven-slot moling collection. Server data enters through the Deserialize, Update, Add and
 * Del methods. Each change then rebuilds the caches derived from it: talent branch totals after
 * talent changes, and summed moling properties plus per-moling equip hints after moling changes.
 * Lookups for ids that are absent return 0 or null rather than throwing. Several moling members
 * read `byLevel` and `DataManager` tables, so those must already be loaded before the moling
 * rebuilds run.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public partial class Player : Role
{
    private const string LightName = "Light";
    private const float max_d = 12f;
    private const float max_h = 11f;
    private const float min_d = 9f;
    private const float min_h = 7f;

    public int pRune = 0; //灵力

    public int LifeExp = 0;

    public int pGem = 0;
    public uint pCoupons = 0;

    /// <summary>
    /// Capacity used by CheckMolIsFull: once the owned moling list reaches 500 entries it counts as
    /// full.
    /// </summary>
    private const uint mCurMolSpace = 500;

    public int Prestige = 0;
    public int Exploit = 0;
    public int PhyStrength = 0;     //体力
    public int pFeat = 0;

    public int pMorale = 0;
    public int pPremorale = 0;


    public int pTotalExploit = 0;

    public int m_nContinuousNewSign = 0;

    public byte byOccupation = 0;
    public byte OccStage = 0;
    public byte byHead = 0;
    public byte byConstellation = 0;

    public byte TeamApplyKey = 0;

    public byte byStature = 100;

    /// <summary>
    /// Backing store for qwExp; it only ever changes through that property's setter.
    /// </summary>
    private ulong _qwExp = 0;

    public ulong qwExp
    {
        get { return _qwExp; }
        set
        {
            // Only the main player's experience is stored; for any other player the assignment is
            // dropped and the getter keeps returning the previous value.
            if (IsMain)
            {
                // The effect fires only on a gain of more than 1 over a nonzero old value, so the
                // first load from 0 stays silent. Example: 100 to 150 shows it, 100 to 101 does
                // not, and 0 to 5000 does not.
                if ((value > _qwExp + 1) && _qwExp != 0)
                {
                    UnitySingleton<UIManager>.Instance.UpdateExpEffect();
                }
                _qwExp = value;
            }

        }
    }

    public uint pMoney
    {
        // The property keeps no value of its own; reads and writes go straight to
        // GameCurrency.Gold.
        get { return GameCurrency.Gold; }
        set { GameCurrency.Gold = value; }
    } //银两
    public int m_Vip = 0;//v


    private uint _m_VipTime = 0;

    public uint m_VipTime
    {
        get { return _m_VipTime; }
        set
        {
            // The field is stored before the check, so the comparison reads the new time. Only the
            // main player sends a buff request when that time is not ahead of the server clock.
            _m_VipTime = value;
            if (m_VipTime - Global.ServerTimeForSecond <= 0 && isMain)
            {
                UIBuffShow.SendRequestBuff();
            }
        }

    }                       //VIP等级，右下角采集官到期时间

    public int PowerValue = 0;

    public int CrystalTeam;            // -1 未确定  0 蓝队 1 红队

    public int CarriageType = 0;            // 0 普通押镖车 1 劫镖车 2 救援车
    public uint CarriageID = 0;             // 接镖任务ID

    public int CarriageQuestGID = 0;        //剧情镖车的ID（剧情镖车写死的ID，策划配的是编组ID）
    public int CarriageQuestQID = 0;        //剧情镖车的任务ID

    public int KnightID = 0;            // 骑士COLOR_QUALITY
    /// <summary>
    /// Expects a buffer that starts with one uint and reads only that field into KnightID.
    /// </summary>
    public void DeserializeKnight(byte[] data)
    {
        BinarySerializer s = new BinarySerializer(data);

        KnightID = (int)s.ReadUInt();

        s = null;
    }

    public int CanAddPropertyPoint = 0;
    public uint NGSurplusPoint = 0; //天赋点
    /// <summary>
    /// Whole-number fight properties keyed by property id. The float values live in a separate
    /// dictionary, so the same id can hold independent values in both.
    /// </summary>
    private Dictionary<int, ulong> PlayerFightProperty = new Dictionary<int, ulong>();
    private Dictionary<int, float> PlayerFightPropertyFloat = new Dictionary<int, float>();
    /// <summary>
    /// An id that was never set reads as 0, the same as one set to 0.
    /// </summary>
    public ulong GetPlayerFightProperty(int pID)
    {
        if (PlayerFightProperty.ContainsKey(pID))
        {
            return PlayerFightProperty[pID];
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// The same lookup for an id given as an unsigned number (an enum value cast to uint or ulong).
    /// </summary>
    public ulong GetPlayerFightProperty(ulong pID)
    {
        // The cast to int selects the same dictionary key that the int overload uses.
        return GetPlayerFightProperty((int)pID);
    }

    /// <summary>
    /// Adds the id or overwrites its earlier value; nothing else reacts to the change.
    /// </summary>
    public void SetPlayerFightProperty(int pID, ulong uValue)
    {
        PlayerFightProperty[pID] = uValue;

    }

    public void SetPlayerFightPropertyF(int pID, float fValue)
    {
        PlayerFightPropertyFloat[pID] = fValue;
    }

    /// <summary>
    /// Only property id 23 has an effect here, and only when an animator exists: its value becomes
    /// the animator's action speed. This method does not store the value; SetPlayerFightPropertyF
    /// does that.
    /// </summary>
    public void OnFightPropertyChange(int pID, float fValue)
    {
        if (pID == 23 && animator != null)
        {
            animator.SetActionSpeed(fValue);
        }
    }

    public float GetPlayerFightPropertyF(int pID)
    {
        if (PlayerFightPropertyFloat.ContainsKey(pID))
        {
            return PlayerFightPropertyFloat[pID];
        }

        return 0;
    }

    /// <summary>
    /// Enum overload sharing the float dictionary, with the enum cast to int as the key; absent
    /// entries read as 0.
    /// </summary>
    public float GetPlayerFightPropertyF(FightShapePropType pType)
    {
        if (PlayerFightPropertyFloat.ContainsKey((int)pType))
        {
            return PlayerFightPropertyFloat[(int)pType];
        }

        return 0;
    }

    /// <summary>
    /// Enum overload sharing the integer dictionary; it gives the same results as calling the int
    /// overload with the cast value.
    /// </summary>
    public ulong GetPlayerFightProperty(FightShapePropType pType)
    {
        if (PlayerFightProperty.ContainsKey((int)pType))
        {
            return PlayerFightProperty[(int)pType];
        }
        return 0;
    }

    public uint MaxSSCZ = 0;
    public uint curSSCZ = 0;

    private int m_curtreasurepos;

    public int TreasureQuestID = 0;
    public int TreasureQeustGroup = 0;

    private float update_carriage_time;
    public float sGuide_updatetime;

    public int m_ThousandCurLayer = 0;      //千机楼当前层
    public int m_ThousandOverLayer = 0;     //千机楼通过层

    public uint GenieLevel = 0;            // 灵池等级
    public uint GenieUpExp = 0;                // 灵池经验
    public uint GenieEvoExp = 0;              // 灵池 进化经验
    public uint GenieUseEvoID = 0;           // 当前进化ID

    public uint ShowTitleID = 0;            // 当前显示的称号ID，为0表示无称号
    public uint UseTitleID = 0;              // 当前使用的称号，为0表示无称号

    public int TodayNum = 0;            // 今日副本已打次数
    public int TotalCollectStar = 0;            // 收藏月魄时的星宿总等级
    public int CurCollectStar = 0;   // 放置的月魄的等级

    #region 修仙洞府（打坐）

    public int SitTime = 0; //打坐时间
    public int SitExp = 0; //打坐经验
    public int SitLifeExp = 0; //打坐生活经验

    #endregion

    #region 成就
    // 该值为0表示第一次进入游戏，需要重新计算，不为零则为上一次的计算值。该值可变。
    public int AchieveCurPoint = 0; //成就当前积分

    //成就完成情况
    public int achieveFinishNum = 0;

    public Dictionary<int, uint> activationTitleList = new Dictionary<int, uint>();//已经激活的称号列表
    public Dictionary<int, List<int>> achieveFinishList = new Dictionary<int, List<int>>();//已经完成的成就，按类型排序。
    public Dictionary<int, int> achieveValue = new Dictionary<int, int>();//（角色身上带着，上线带下来）成就值
    public List<int> achieveReward = new List<int>();//已经领取过的基础积分奖励
    public Dictionary<int, Dictionary<int, int>> achieveCondValue = new Dictionary<int, Dictionary<int, int>>();//完成条件情况，最原始数据，每次红点检测都会从这里读。
    public Dictionary<int, int> AhieveTypeCPoint = new Dictionary<int, int>();//成就类型分支积分
    #endregion

    #region 社交

    public byte socialSex = 0;
    public byte socialAge = 0;
    public byte socialConstellation = 0;

    public string socialName = string.Empty;
    public string socialAddress = string.Empty;
    public string socialWX = string.Empty;
    public string socialQQ = string.Empty;
    public string socialSina = string.Empty;

    public int duelHonour = 0;              //斗剑点
    public int duelWinNum = 0;              // 斗剑胜利次数
    public int duelFailNum = 0;             // 斗剑失败次数
    public int duelContineWinNum      = 0;     // 斗剑连胜次数

    #endregion

    public List<DuelRecod> duelFightRecord = new List<DuelRecod>();//斗剑

    #region 勇气神殿

    public List<TempleRewardRecord> templeRecord = new List<TempleRewardRecord>(); // 奖励领取记录

    #endregion

    public List<TradeBoardInfo> ListTradeBoardInfo = new List<TradeBoardInfo>();//交易板块信息

    #region 翅膀

    public uint WingSystemUpLevel = 0;                  // 翅膀等级
    public ulong WingSystemUpExp = 0;                   // 翅膀强化的经验（这个经验可以为0不需要存档）

    private Dictionary<uint, uint> playerWingWitInfo = new Dictionary<uint, uint>(); //灵羽灵韵信息  客户端需要存储镶嵌的材料类型，表格没有提供该数据
    private Dictionary<uint, int> dicWingSoul = new Dictionary<uint, int>();

    public List<ServerWingInfo> mySerWIList = new List<ServerWingInfo>();

    #endregion

    public int nowWantSkill = 0; //下一个要释放的技能

    private bool IsFIndBuiding = false; // 是否正在寻找交互建筑物
    private float touchDis;

    private Vector3 buildingPos = Vector3.zero;  //建筑物位置
    public bool bMiniMapFinWay = false;


    public TragetFindWay tragetquest = new TragetFindWay();
    public List<uint> SelectWay = new List<uint>();


    private bool bCanAutoMove = false;              // 能否自动移动标志位
    public bool IsFindWay = false;               // 是否正在寻路
    public bool NeedFindWayAngan = false;

    public int MaxPackegItem_N; //普通背包最大容量

    public int nUnlockRemainTime = 0;      //解锁到多少级

    private uint pickup_last_id = 0;
    private float pickup_time = 0;
    private bool CanAutoPick = false;
    private const float pickup_time_interval = 1f;
    private const float pickup_time_one_interval = 0.2f;
    private const float base_pick_distance = 1.3f;
    private const float auto_pick_distance = 10.6f;

    public List<Goods> PackegGoods = new List<Goods>(); //背包物品
    public int MaxPackegItem_Q;
    public List<Goods> PackageQuest = new List<Goods>(); //任务背包物品

    public int MaxPackegItem_E;
    public List<Goods> PackageEquip = new List<Goods>(); //装备背包物品

    public int MaxPackegItem_Ps;
    public List<Goods> PackagePeiS = new List<Goods>();
    public List<Goods> PackageMoYin = new List<Goods>();

    public Dictionary<EQUIP_POS, Goods> PlayerEquipment = new Dictionary<EQUIP_POS, Goods>(); //装备列表

    EffectEquipInfo myEquipEffect = new EffectEquipInfo();

    EffectEquipInfo myWeaponEffect = new EffectEquipInfo();

    private List<Material> tempmats = new List<Material>();

    public int MaxPackegItem_My; //魔印背包上限值
    public Dictionary<EQUIP_PeiShiPOS, Goods> PlayerPeiShiEquipment = new Dictionary<EQUIP_PeiShiPOS, Goods>(); //佩饰列表
    public Dictionary<MOYIN_POS, Goods> PlayerMoYinEquipment = new Dictionary<MOYIN_POS, Goods>(); //魔印列表

    public uint[] HotKey = new uint[32];                // Role 热键

    public List<ServerSHSkillInfo> skillList = new List<ServerSHSkillInfo>(); //神魔技能
    public int SHLevel = 0; //神魔等级
    public ulong SHExp = 0;
    public ulong SHHP = 0; //神魔阶数以及血量值

    public List<ServerSWInfo> sSwList = new List<ServerSWInfo>();

    public Equipment EquipQuick = new Equipment();

    public bool isForCheckInfo = false;

    private bool update_equip_effect = false;
    private bool updateModel = false;
    public int SHStairs = 0;
    public int SHStar = 0;
    public ulong SHStarExp = 0;

    public int type = 0;
    private int _effectId;

    private uint UsedSeal = 0; 

    private uint UsedSealLevel = 0; 

    public GameObject _devilSealedEffectGo = null;

    public int zjFosterLv; //坐骑培养等级

    bool NeedResetModel = false;

    public MyFashionData fashionData = new MyFashionData();

    private Dictionary<uint, uint> ShenMoFragment = new Dictionary<uint, uint>();
    public List<ShenMoActiveInfo> shenMoActives = new List<ShenMoActiveInfo>();
    private uint defaultShenMoIndex = 0;
    private uint defualtShenMoSkillID = 0;

    public List<SSEquipServer> SSBagEquipList = new List<SSEquipServer>();
    private List<SSEquipServer> AllSSEquipList = new List<SSEquipServer>();
    private Dictionary<int, ShenShouServerInfo> dicShenShouSeverInfo = new Dictionary<int, ShenShouServerInfo>();

    private List<MyAncientTreasuresInfo> myTreasuresInfo = new List<MyAncientTreasuresInfo>();
    private Dictionary<int, Dictionary<int, int>> myElderScroll = new Dictionary<int, Dictionary<int, int>>();
    public List<int> myElderEquip = new List<int>();
    public List<PetData> pets = new List<PetData>();
    public PetShowData petShowData = new PetShowData();
    public List<PetEquipSever> petEquips = new List<PetEquipSever>();
    public Dictionary<uint, uint> petFeeds = new Dictionary<uint, uint>();
    private Dictionary<uint, uint> PetFragments = new Dictionary<uint, uint>();

    public Dictionary<uint, uint> GenieEvoInfo = new Dictionary<uint, uint>();//当前激活的进化ID
    private Dictionary<uint, int> DicGenieSoul = new Dictionary<uint, int>();

    private Dictionary<int, int> myGenieProInfo = new Dictionary<int, int>();
    List<PropertyBase> MyGenieProperty = new List<PropertyBase>();

    public uint m_CurTotemRuneSpace = 0;

    private Dictionary<string, string> ScriptData = new Dictionary<string, string>();

    private List<CDGoods> GoodsCDList = new List<CDGoods>(); //物品的CD时间
    private List<CDGoods> TypeGoodsCDList = new List<CDGoods>(); //物品类型的CD时间

    private List<int> newFunctionCompletedList = new List<int>(); //已完成的新手功能

    #region 图腾
    //用于真正计算属性以及计算战斗力，单独维护
    List<MyTotemRuneInfo> myRuneList = new List<MyTotemRuneInfo>();
    Dictionary<int, int> myUseRunePosInfo = new Dictionary<int, int>();
    #endregion
    #region 勋章

    List<MyPossessMedalInfo> myMedalList = new List<MyPossessMedalInfo>();

    #endregion
    #region 宠物图鉴

    List<PlayerPokedexInfo> myPokedexInfo = new List<PlayerPokedexInfo>();
    List<PlayerPokedexQualityStageNum> myPokedexQualityStageNum = new List<PlayerPokedexQualityStageNum>();

    #endregion

    #region 骑士系统（坐骑）

    private Dictionary<uint, int> myRideSoulInfo = new Dictionary<uint, int>(); //坐骑技能信息

    private Dictionary<uint, ServerRideIllusion> dicServerIllusion = new Dictionary<uint, ServerRideIllusion>();

    List<PropertyBase> MyRideProperty = new List<PropertyBase>();

    public uint myRideLevel = 0;            // 骑士等级
    public uint myRideExp = 0;                 // 骑士经验

    private int myRideRank;             // 骑士位阶

    #endregion

    #region 伙伴系统

    public List<PlayerYsRuneInfo> myYsRuneInfo = new List<PlayerYsRuneInfo>(); //已学习的符文符以及层级信息

    List<PlayerYsSkillInfo> myYsSkillInfo = new List<PlayerYsSkillInfo>(); //已激活的技能信息

    #endregion

    private CameraController cameraController;
    private bool bInit;
    private float auto_hp_mp_time;
    private float PlayerFaceDir;
    private bool bMove;
    [HideInInspector]
    public NavMeshPath path;
    public int targetAreaID;
    [HideInInspector]
    public int nextPoint;
    private bool bMoveByMsg;
    private bool bRotation;
    private bool bAction;
    private bool bUpdatePos;
    private bool bFindMap;
    public ulong TreasureGoodsCreateID;
    public int OldAttackValue;
    public int CurAttackValue;
    public bool roomAutoFight;
    private bool _myAutoFight;
    public uint RandomSkillID;
    private bool bAutoCaluGo;
    private ulong AutoTimeExp;
    public bool bAutoMovePickGoods;
    private float skilltime;
    public bool bAutoFightTemp;
    private float temp_auto_fight_time;
    public float fAllSkillCDProReduce;
    public int nAllSkillCDValReduce;
    public bool ShowInManager;
    private GameObject objShadow;
    private Transform tranShadowParen;

    public AutoFightSetting autoFightSetting = new AutoFightSetting();

    private int autoSellTime = 5;
    private int autoEatTime = 2;
    private float sellFixTime = 1f;
    private bool canAutoSel = true;
    private bool canAutoEat = true;
    private int tempPoint = -1;
    private float AutoMovingRideTime = 2f;
    private float NomalAttck = 0.2f;
    private float nomalSkillRange = -1f;
    private Vector3 Olddir = Vector3.zero;
    private Vector3 endPoint = Vector3.zero;
    private Vector3 curAutoDir = Vector3.zero;
    private Vector3 curAutoPoint = Vector3.zero;
    private Vector3 OtherPlayerMoveDir = Vector3.zero;
    private bool bEndMove = true;
    private float fspeed = 6f;
    private Vector3 vdir = Vector3.zero;
    private Vector3 tempPos = Vector3.zero;
    private float uppostime = 0.5f;
    private Vector3 refcity = Vector3.zero;
    public int AutoUseSustainedTime = 3;
    private float AutoCaluTIme = 60f;
    private float last_time_try_auto_room = 0.5f;
    public Dictionary<int, TalentSkillProInfo> dicTalentSkillPro = new Dictionary<int, TalentSkillProInfo>();
    private Dictionary<EQUIP_POS, Equip_SkillProInfo> equip_SkillPro = new Dictionary<EQUIP_POS, Equip_SkillProInfo>();
    private Dictionary<int, Dictionary<SkillPro, int>> skillProValue = new Dictionary<int, Dictionary<SkillPro, int>>();
    private Dictionary<EQUIP_POS, Equip_SkillEffect> equipSkillEffect = new Dictionary<EQUIP_POS, Equip_SkillEffect>();
    private Dictionary<int, int> skillEffectValue = new Dictionary<int, int>();
    private float skillMovejudge = 0.1f;

    #region 天赋

    public uint SurplusPropPoint = 0; //剩余自由属性点

    public Dictionary<uint, int> ServerTalentInfo = new Dictionary<uint, int>();
    //服务器返回的已学技能
    public Dictionary<uint, int> DicTalentBranchInfo = new Dictionary<uint, int>();
    //已学的技能对应的技能树加点总点数
    public List<uint> TalentLearnList = new List<uint>();//已学习的技能List

    /// <summary>
    /// Reads a uint of free talent points, then a uint count, then that many pairs of uint talent
    /// id and int level.
    /// </summary>
    public void DeserializeRoleTalent(byte[] data)
    {
        BinarySerializer s = new BinarySerializer(data);
        NGSurplusPoint = s.ReadUInt();
        uint count = s.ReadUInt();

        // Both collections are emptied first, so talents missing from this message are forgotten
        // rather than kept from an earlier load.
        ServerTalentInfo.Clear();

        TalentLearnList.Clear();

        for (uint i = 0; i < count; i++)
        {
            uint talentid = s.ReadUInt();
            int talentlv = s.ReadInt();
            // If an id repeats, the later level wins, while TalentLearnList still holds the id
            // only once.
            ServerTalentInfo[talentid] = talentlv;

            if (!TalentLearnList.Contains(talentid))
            {
                TalentLearnList.Add(talentid);
            }
        }

        // Branch totals are rebuilt only after every pair has been read, because they are summed
        // over the whole list.
        CaluTalentBranchInfo();

        s = null;
    }

    /// <summary>
    /// The branch id is cast to uint to match the dictionary key; a branch with no learned talents
    /// returns 0.
    /// </summary>
    public int GetTalentBranchTotalNum(int branchID)
    {
        if (DicTalentBranchInfo.ContainsKey((uint)branchID))
        {
            return DicTalentBranchInfo[(uint)branchID];
        }

        return 0;
    }

    public int GetTalentSkilLv(uint TalentID)
    {
        if (ServerTalentInfo.ContainsKey(TalentID))
        {
            return ServerTalentInfo[TalentID];
        }

        return 0;
    }


    /// <summary>
    /// Rebuilds per-branch point totals from scratch. Example: talent 101 at level 3 and talent 102
    /// at level 2, both mapped to branch 5, give DicTalentBranchInfo[5] = 5.
    /// </summary>
    private void CaluTalentBranchInfo()
    {
        DicTalentBranchInfo.Clear();

        for (int i = 0; i < TalentLearnList.Count; i++)
        {
            if (ServerTalentInfo.ContainsKey(TalentLearnList[i]))
            {
                uint branchid = (uint)UnitySingleton<DataManager>.Instance.GetTalentBranchIDByTalnetID((int)TalentLearnList[i]);
                // The branch id is unsigned, so this skips only talents that DataManager maps to
                // branch 0; they add to no total.
                if (branchid <= 0)
                {
                    continue;
                }

                if (DicTalentBranchInfo.ContainsKey(branchid))
                {
                    DicTalentBranchInfo[branchid] += ServerTalentInfo[TalentLearnList[i]];
                }
                else
                {
                    DicTalentBranchInfo[branchid] = ServerTalentInfo[TalentLearnList[i]];
                }
            }
        }
    }

    /// <summary>
    /// The level passed in replaces the stored one rather than adding to it. The full branch
    /// recalculation then accounts for the change in every total.
    /// </summary>
    public void RoleTalentUp(uint talentID, int talentLV, uint TalentPoint)
    {
        if (!TalentLearnList.Contains(talentID))
        {
            TalentLearnList.Add(talentID);
        }

        NGSurplusPoint = TalentPoint;

        ServerTalentInfo[talentID] = talentLV;

        CaluTalentBranchInfo();
    }

    /// <summary>
    /// Resets all three talent collections together; no recalculation is needed because the branch
    /// totals are cleared along with them.
    /// </summary>
    public void CleanTalentInfo(uint TalentPoint)
    {
        NGSurplusPoint = TalentPoint;

        ServerTalentInfo.Clear();
        DicTalentBranchInfo.Clear();
        TalentLearnList.Clear();
    }
    #endregion

    #region 魔灵
    public const uint myCurSSBagsNum = 84;
    /// <summary>
    /// Every moling the player owns, equipped or not; searches by id scan it linearly and take the
    /// first match.
    /// </summary>
    List<MyMolServerInfo> myMolList = new List<MyMolServerInfo>();
    /// <summary>
    /// Maps slot numbers 1 to 7 to the id of the moling in that slot. UpdateMolPosInMol removes
    /// entries whose id is 0, so a missing key means an empty slot.
    /// </summary>
    Dictionary<int, int> myUseMolPosInfo = new Dictionary<int, int>();
    /// <summary>
    /// Cached sum of the properties from equipped molings, rebuilt by SetMolingProp and returned
    /// as-is by GetMyMolTotalProperty.
    /// </summary>
    private List<PropertyBase> molingProp = new List<PropertyBase>();
    public int GetMyMolFightPower()
    {
        float myPower = 0;
        int type = Occupation.GetOccupationType(this.byOccupation);
        for (int i = 1; i <= 7; i++)
        {
            if (myUseMolPosInfo.ContainsKey(i))
            {
                int molid = myUseMolPosInfo[i];
                if (molid > 0)
                {
                    MyMolServerInfo molInfo = GetMolInfoByID(molid);
                    if (molInfo == null) continue;
                }
            }
        }
        return Mathf.CeilToInt(myPower);
    }
    /// <summary>
    /// For each of slots 1 to 7, looks up the equipped moling's level table and adds its property
    /// values by type. Slots whose moling or table row cannot be found are skipped. Example: slot 1
    /// gives type 2 value 10, and slot 3 gives type 2 value 5 and type 4 value 7, so the result is
    /// (2, 15) then (4, 7).
    /// </summary>
    private void SetMolingProp()
    {
        molingProp.Clear();
        Dictionary<int, int> tempInfo = new Dictionary<int, int>();
        List<int> keys = new List<int>();
        for (int i = 1; i <= 7; i++)
        {
            if (myUseMolPosInfo.ContainsKey(i))
            {
                MyMolServerInfo molInfo = GetMolInfoByID(myUseMolPosInfo[i]);
                if (molInfo == null) continue;
                MolLevelInfo minfo = UnitySingleton<DataManager>.Instance.GetMolLevelInfoByIndexLv(molInfo.MolIndex, molInfo.MolLevel);
                if (minfo == null) continue;

                for (int index = 0; index < minfo.propList.Count; ++index)
                {
                    if (tempInfo.ContainsKey(minfo.propList[index].Type))
                    {
                        tempInfo[minfo.propList[index].Type] += minfo.propList[index].Value;
                    }
                    else
                    {
                        tempInfo[minfo.propList[index].Type] = minfo.propList[index].Value;
                        // keys records each type the first time it appears, so the output keeps
                        // slot-then-table order without depending on the dictionary's enumeration
                        // order.
                        keys.Add(minfo.propList[index].Type);
                    }
                }
            }
        }

        for (int i = 0; i < keys.Count; i++)
        {
            if (tempInfo.ContainsKey(keys[i]))
            {
                molingProp.Add(new PropertyBase(keys[i], tempInfo[keys[i]]));
            }
        }
    }

    /// <summary>
    /// True when any moling carries hint 1, meaning it fits an empty slot. The hints are only as
    /// current as the last SetMolCanEquip call.
    /// </summary>
    public bool GetHavePosToEquip()
    {
        for (int i = 0; i < myMolList.Count; i++)
        {
            if (myMolList[i].CanEquipType == 1)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same check narrowed to molings whose equip type matches the one given.
    /// </summary>
    public bool GetHavePosToEquip(int equipType)
    {
        for (int i = 0; i < myMolList.Count; i++)
        {
            if (myMolList[i].CanEquipType == 1 && myMolList[i].MolEquipType == equipType)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Recomputes every moling's CanEquipType hint: 0 for none, 2 for a better version of an
    /// equipped type, and 1 for something that fits an empty slot. AddOneMol, DelOneMol,
    /// UpdateMolInfo and UpdateMolPosInMol all call it after changing the list or the slots.
    /// </summary>
    private void SetMolCanEquip()
    {
        List<int> mlist = new List<int>();
        List<int> etypeList = new List<int>();
        for (int i = 0; i < myMolList.Count; i++)
        {
            // Every hint is cleared first, so hints left over from an earlier layout never
            // survive.
            myMolList[i].CanEquipType = 0;
        }

        for (int i = 1; i <= 7; i++)
        {
            // Slots above the player's level are skipped whole; a moling sitting in such a slot
            // contributes neither an upgrade hint nor a used type.
            if (byLevel < UnitySingleton<DataManager>.Instance.GetMolPosLevelByPos(i))
            {
                continue;
            }
            if (myUseMolPosInfo.ContainsKey(i))
            {
                MyMolServerInfo molInfo = GetMolInfoByID(myUseMolPosInfo[i]);
                if (molInfo == null) continue;

                mlist.Add(molInfo.MolingType);

                // Occupied slot: its type is recorded as used, and unequipped molings of that type
                // with strictly higher quality get hint 2.
                _SetMolCanEquip(molInfo.MolingType, molInfo.MolQuality);
            }
            else
            {
                int etype = UnitySingleton<DataManager>.Instance.GetMolPosETypeByPos(i);
                if (!etypeList.Contains(etype))
                {
                    etypeList.Add(etype);
                }
            }
        }

        if (etypeList.Count > 0)
        {
            // The empty-slot pass runs after all the upgrade marks, so its check for CanEquipType
            // != 0 leaves those 2s in place.
            _SetMolCanEquip(mlist, etypeList);
        }
    }

    /// <summary>
    /// Sets hint 2 only on unequipped molings of the same type with strictly higher quality; equal
    /// quality is not treated as an upgrade.
    /// </summary>
    private void _SetMolCanEquip(int molType, int molQuality)
    {
        for (int i = 0; i < myMolList.Count; i++)
        {
            if (myMolList[i].IsEquip)
            {
                continue;
            }

            if (myMolList[i].MolingType == molType && myMolList[i].MolQuality > molQuality)
            {
                myMolList[i].CanEquipType = 2;
            }
        }
    }

    /// <summary>
    /// Sets hint 1 on molings that fit an empty unlocked slot. Example: if the empty slots accept
    /// equip types 3 and 5 and type A is already equipped, an unequipped type-B moling with equip
    /// type 5 is marked, but a type-A moling is not.
    /// </summary>
    private void _SetMolCanEquip(List<int> emList, List<int> FindEType)
    {
        if (FindEType.Count == 0)
        {
            return;
        }
        for (int i = 0; i < myMolList.Count; i++)
        {
            // Molings of the Mon type are never marked as fitting an empty slot.
            if (myMolList[i].MolingType == (int)MolingType.Mon)
            {
                continue;
            }

            // Equipped molings, molings already holding a hint, molings whose type is already
            // equipped and molings whose equip type no empty slot accepts are all left at their
            // current hint.
            if (myMolList[i].IsEquip || myMolList[i].CanEquipType != 0
                || emList.Contains(myMolList[i].MolingType)
                || !FindEType.Contains(myMolList[i].MolEquipType))
            {
                continue;
            }

            myMolList[i].CanEquipType = 1;
        }
    }

    public List<PropertyBase> GetMyMolTotalProperty()
    {
        return molingProp;
    }

    /// <summary>
    /// Returns the highest-level moling with the given base index. On a tie the first one in the
    /// list is kept; the result is null if the player owns none.
    /// </summary>
    public MyMolServerInfo GetMyMolMaxForIndex(int molIndex)
    {
        MyMolServerInfo myMax = null;

        for (int i = 0; i < myMolList.Count; i++)
        {
            if (myMolList[i].MolIndex == molIndex)
            {
                if (myMax == null || myMax.MolLevel < myMolList[i].MolLevel)
                {
                    myMax = myMolList[i];
                }
            }
        }

        return myMax;
    }

    /// <summary>
    /// Null both for an empty slot and for a slot whose id is not in the owned list.
    /// </summary>
    public MyMolServerInfo GetMyMolByPos(int pos)
    {
        if (myUseMolPosInfo.ContainsKey(pos))
        {
            return GetMolInfoByID(myUseMolPosInfo[pos]);
        }

        return null;
    }

    public int GetMyEquipMolNumByQuality(int quality)
    {
        int total = 0;
        for (int i = 1; i <= 7; i++)
        {
            if (myUseMolPosInfo.ContainsKey(i))
            {
                int molid = myUseMolPosInfo[i];
                if (molid > 0)
                {
                }
            }
        }

        return total;
    }

    public int curHaveMolNum()
    {
        return myMolList.Count;
    }

    /// <summary>
    /// Compares the int count with the unsigned capacity; 500 or more owned molings counts as full.
    /// </summary>
    public bool CheckMolIsFull()
    {
        if (myMolList.Count >= mCurMolSpace)
        {
            return true;
        }
        return false;
    }

    //获取当前已插入魔灵的个数
    public int curUseMolNum()
    {
        int total = 0;
        for (int i = 1; i <= 7; i++)
        {
            if (myUseMolPosInfo.ContainsKey(i))
            {
                if (myUseMolPosInfo[i] > 0)
                    total++;
            }
        }
        return total;
    }

    /// <summary>
    /// Linear search returning the first moling with this id, or null.
    /// </summary>
    public MyMolServerInfo GetMolInfoByID(int molID)
    {
        for (int i = 0; i < myMolList.Count; i++)
        {
            if (myMolList[i].molID == molID)
            {
                return myMolList[i];
            }
        }
        return null;
    }
    //根据molid来获取魔灵的等级
    public int GetMolLevelByID(int molID)
    {
        // Returns 0 when the id is not owned, which a caller cannot tell apart from a real level
        // of 0.
        for (int i = 0; i < myMolList.Count; i++)
        {
            if (myMolList[i].molID == molID)
            {
                return myMolList[i].MolLevel;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the live slot dictionary itself, so a caller that edits it changes the player's slot
    /// state directly.
    /// </summary>
    public Dictionary<int, int> GetMyMolPosInfo()
    {
        return myUseMolPosInfo;
    }

    public void UpdateMolPosInMol(int molID, int molPos)
    {
        //修改个人的魔灵数据
        SetTheMolEquip(molPos, molID);
        // Writing 0 and then removing the entry keeps the rule that an empty slot has no key,
        // which every ContainsKey check in this region relies on.
        myUseMolPosInfo[molPos] = molID;
        if (myUseMolPosInfo[molPos] == 0)
            myUseMolPosInfo.Remove(molPos);

        // Both rebuilds read myUseMolPosInfo, so they must run after the slot write. The property
        // sum and the hints then reflect the new layout.
        SetMolingProp();

        SetMolCanEquip();
     }

    /// <summary>
    /// Updates experience and level for the matching id and returns the old level, or 0 when no
    /// moling has that id.
    /// </summary>
    public int UpdateMolInfo(MSGS2C_MOLING_UPDATE newData)
    {
        int oldLv = 0;

        for (int i = 0; i < myMolList.Count; i++)
        {
            if (myMolList[i].molID == newData.nID)
            {
                //更新魔灵经验信息
                myMolList[i].molExp = (uint)newData.nCurExp;
                oldLv = myMolList[i].MolLevel;
                //更新魔灵等级信息
                myMolList[i].MolLevel = newData.nLevel;

                //如果装备中的魔灵刷新，则重新计算魔灵属性
                if (myMolList[i].IsEquip)
                    SetMolingProp();

                // Hints are rebuilt for every match, equipped or not; the property sum above is
                // rebuilt only when the changed moling is equipped.
                SetMolCanEquip();
            }
        }

        return oldLv;
    }

    /// <summary>
    /// Builds a new list on each call holding every unequipped moling.
    /// </summary>
    public List<MyMolServerInfo> GetAllMolWithoutEquip()
    {
        List<MyMolServerInfo> all = new List<MyMolServerInfo>();
        for (int i = 0; i < myMolList.Count; i++)
        {
            if (!myMolList[i].IsEquip)
            {
                all.Add(myMolList[i]);
            }
        }

        return all;
    }
    //搜寻未装备的可炼化的魔灵列表
    public List<MyMolServerInfo> GetMolOneKeyFJList()
    {
        // First pass: for each moling type other than Mon, records the highest quality among
        // unequipped molings whose decompose type is 1. The second pass relies on this, because it
        // only reads QualityFJ for molings that pass these same filters.
        Dictionary<int, int> QualityFJ = new Dictionary<int, int>();

        for (int i = 0; i < myMolList.Count; i++)
        {
            if (myMolList[i].MolFJType != 1)
            {
                continue;
            }

            if (myMolList[i].IsEquip)
                continue;

            int key = myMolList[i].MolingType;

            if (key == (int)MolingType.Mon)
            {
                continue;
            }

            if (QualityFJ.ContainsKey(key))
            {
                if (QualityFJ[key] >= myMolList[i].MolQuality)
                {
                    continue;
                }
            }

            QualityFJ[key] = myMolList[i].MolQuality;
        }

        List<MyMolServerInfo> removeList = new List<MyMolServerInfo>();
        List<int> moduleList = new List<int>();
        for (int i = 0; i < myMolList.Count; i++)
        {
            int key = myMolList[i].MolingType;
            if (key == (int)MolingType.Mon)
            {
                // Mon-type molings go into the list before the equipped and decompose-type checks,
                // so they are always included.
                removeList.Add(myMolList[i]);
                continue;
            }

            if (myMolList[i].IsEquip || myMolList[i].MolFJType != 1)
            {
                continue;
            }

            // Molings of quality 6 or higher are never put on the list.
            if (myMolList[i].MolQuality >= 6) continue;

            // Molings below the best quality of their type are listed. At the best quality, the
            // first one of each base index is kept and later ones with that index are listed.
            // Example: type best quality 4 with molings of index 7, 7 and 9 all at quality 4 keeps
            // the first index-7 moling and the index-9 moling, and lists the second index-7
            // moling.
            if (myMolList[i].MolQuality <= QualityFJ[key])
            {
                //同类魔灵特殊处理 相同品质不能自动分解
                if (myMolList[i].MolQuality == QualityFJ[key])
                {
                    if (!moduleList.Contains(myMolList[i].MolIndex))
                    {
                        moduleList.Add(myMolList[i].MolIndex);

                        continue;
                    }
                }

                removeList.Add(myMolList[i]);
            }
        }

        return removeList;
    }

    /// <summary>
    /// Checks only slots 1 to 7 of the slot map; the moling's own IsEquip field is not read.
    /// </summary>
    public bool MolingIsEquipOnMol(int molID)
    {
        for (int i = 1; i <= 7; i++)
        {
            if (myUseMolPosInfo.ContainsKey(i) && myUseMolPosInfo[i] == molID)
            {
                return true;
            }
        }
        return false;
    }

    //一个魔灵添加，则需要增加一个到列表
    public void AddOneMol(MSGS2C_MOLING_ADD addMsg)
    {
        // If DataManager has no entry for the base index, the decompose type, moling type, quality
        // and equip type keep the defaults of MyMolServerInfo.
        MyMolServerInfo info = new MyMolServerInfo();
        info.molID = addMsg.nID;
        info.MolIndex = addMsg.nBaseIndex;
        info.MolLevel = addMsg.nLevel;
        info.molExp = (uint)addMsg.nCurExp;
        MolDInfo dInfo = UnitySingleton<DataManager>.Instance.GetMyMolInfoByID(info.MolIndex);
        if (dInfo != null)
        {
            info.MolFJType = dInfo.FJType;
            info.MolingType = dInfo.MolingType;
            info.MolQuality = dInfo.Quality;
            info.MolEquipType = dInfo.MolEquipType;
        }
        myMolList.Add(info);

        // Hints are rebuilt because the new moling may fit an empty slot or improve on an equipped
        // one.
        SetMolCanEquip();
    }
    //删除一个魔灵，更新魔灵列表
    public void DelOneMol(int delID)
    {
        // Removes only the first moling with this id, then rebuilds the hints. The property sum is
        // not rebuilt here and reflects slot changes only through UpdateMolPosInMol.
        for (int i = 0; i < myMolList.Count; i++)
        {
            if (myMolList[i].molID == delID)
            {
                myMolList.Remove(myMolList[i]);
                SetMolCanEquip();
                return;
            }
        }
    }
    #endregion
}
