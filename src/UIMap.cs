/*
 * Drives a map window with two views. The current-map view lays markers over a minimap texture
 * that loads asynchronously: monsters, NPCs, teammates, bosses, shapes, path dots and the player
 * arrow. The world-map view shows the lock state of each region and starts a walk or a transfer.
 * Other code queues what to open through the static SetType and raises static flags, which
 * FixedUpdate polls and acts on. Show runs InitComponent once and then picks a view. For the
 * current map, OnMapTextureLoad derives mapScale, and every later marker position divides world x
 * and z by it, so markers drawn before the texture arrives use the previous scale.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Overrides Show and Hide from UIWindow and reads its showWindow flag; FixedUpdate services the
/// static request flags, so they are acted on only while this component receives fixed updates.
/// </summary>
public class UIMap : UIWindow
{
    #region item数量

    //地图道具 一排6个
    private const int MaxItemNum = 6;
    //路线地图 一排5个
    private const int itemNum = 5;

    #endregion

    #region 当前地图信息

    //此张地图上有的怪的信息
    List<MonsterDistribute> MapMonsterInfo;

    #endregion

    #region 左侧菜单

    /// <summary>
    /// Marker beside the left-hand menu; ShowWoldMap moves it to y 220 and ShowCurMap to y 130, so
    /// its height follows the active view.
    /// </summary>
    Transform tranCheck;

    #endregion

    #region 当前区域地图 右侧已打开的怪列表
    //当前区域地图的主要区域
    //当前地图区域
    GameObject objCurMap;
    //右侧数据集合
    List<MonsterDistribute> showList = new List<MonsterDistribute>();
    //地图上的Item数据
    Item_MapM[] items = new Item_MapM[MaxItemNum];

    #endregion

    #region 世界地图

    //世界地图区域
    GameObject objWorldMap;
    //地图名称
    private UILabel labMapWorldName;
    //地图描述
    private UILabel labMapWorldDesc;
    //面前区域飞鞋数量
    private UILabel labFeixie;
    //当前地图显示图片
    private UITexture texCurMap;
    //所有怪的坐标信息
    Transform tranMinPos;
    //怪的主目标箭头信息
    Transform mainFlag;
    //旋转角度
    private float rotationY;
    //记录当前在展示的是那张小地图
    uint CurShowSmallMapID = 0;
    //玩家当前位置
    Transform tranMyPos;
    //记录当前查看的世界地图显示的地图ID
    int CurShowMapID = 0;
    //玩家解锁此地图
    bool isOpen = false;
    //玩家解锁此地图
    bool CurSelectMapIsUnlock = false;
    //此次打开显示的虚拟小地图
    public static int SHowEffectMapID = 0;
    //世界地图的标记位置
    Transform tranSelect;
    //世界地图的可移动背景
    Transform tranMapBg;
    //世界地图坐标信息
    TweenPosition mapBgTw;
    //地图锁定信息
    GameObject objMapLockInfo;
    /// <summary>
    /// Two rows of the world-map lock panel: index 0 holds the first requirement and index 1 the
    /// second, filled by SetMapLockData or ShowNoFunctionLock.
    /// </summary>
    UILabel[] labMaplock = new UILabel[2];
    /// <summary>
    /// Each sprite sits beside the label of the same index and shows the cross or the tick
    /// depending on whether that requirement is still unmet.
    /// </summary>
    UISprite[] sprMapLock = new UISprite[2];
    //地图解锁时的显示
    GameObject objUnLockEffect;
    /// <summary>
    /// Particle burst that LockShow plays once the fly-to tween started in FlyLock has finished.
    /// </summary>
    ParticleSystem parUnLockEffect;
    //虚拟地图上锁的显示
    GameObject objEffectLock;

    #endregion

    #region 此次导航信息

    /// <summary>
    /// Guards InitComponent so the child lookups and the wrap content setup run once per window
    /// instance, whichever entry point arrives first.
    /// </summary>
    bool bInit = false;
    //传送按钮
    GameObject BtnGoToFight;
    //当前巡路路径
    private Transform tranPath;
    /// <summary>
    /// Last destination in world coordinates; GetLastAutoMovePoint fills it through an out argument
    /// and every SetDestinationShow call overwrites it.
    /// </summary>
    UnityEngine.Vector3 endPos = UnityEngine.Vector3.zero;
    //指向目的的标示
    Transform tranGoWay;
    /// <summary>
    /// True while the destination marker should be visible; UpdateMainPos clears it through
    /// SetDestinationShow once the player stops auto-moving.
    /// </summary>
    bool showDestination = false;

    #endregion

    #region 地图当前显示信息

    //镖车位置显示
    Transform objTradeBiaoChe;
    //怪信息显示
    Item_MapMonsterInfo itemMonsterInfo;
    //当前显示怪的Index
    int CurShowMonsterIndex = -1;
    //当前显示怪的名称
    string CurShowMonsterName = string.Empty;
    //当前地图实际宽度
    private int maxShowWidth = 720;
    /// <summary>
    /// Display box in UI pixels, 720 by 560, that the minimap texture is fitted into;
    /// OnMapTextureLoad divides both the texture size and the world size by it to get realScale and
    /// mapScale.
    /// </summary>
    private int maxShowHeight = 560;
    /// <summary>
    /// World size of the shown map as returned by GetCurMapWH; the 800 by 600 defaults apply only
    /// until a texture has loaded.
    /// </summary>
    private int realWidth = 800;
    private int realHeight = 600;
    /// <summary>
    /// Pixel size of the loaded texture, used only to derive realScale.
    /// </summary>
    int mapTextureWidth = 840;
    int mapTextureHeight = 555;
    /// <summary>
    /// Texture-to-widget factor chosen so the side that overflows the box most fits exactly, which
    /// keeps the texture's aspect ratio.
    /// </summary>
    float realScale = 1.0f;
    /// <summary>
    /// World units per widget pixel; every marker divides world x and z by it. With a world of 800
    /// by 600, 800/720 ≈ 1.111 and 600/560 ≈ 1.071, the larger wins, so a point at world (400, 300)
    /// lands at (360, 270).
    /// </summary>
    float mapScale = 1.0f;

    #endregion
    #region Shap
    //地图上的形状标记
    Transform tranShapePos;
    #endregion
    #region 镇妖塔皇陵战
    /// <summary>
    /// Static flag set outside this class; while it is true FixedUpdate calls UpdateBattleRes.
    /// </summary>
    public static bool refreshBattleRes = false;
    /// <summary>
    /// Single vehicle marker, hidden by HideBattleRes and shown again only when UpdateTankPos is
    /// called.
    /// </summary>
    UISprite battleTank;
    /// <summary>
    /// Five pooled resource markers; SetBattleRes shows one per configured resource, at most this
    /// many.
    /// </summary>
    UISprite[] battleRes = new UISprite[5];
    /// <summary>
    /// Battle layout for the shown small map; UpdateBattleRes returns at once while it is null.
    /// </summary>
    BattleResourceInfo curBattleInfo;
    #endregion

    #region 世界Boss
    /// <summary>
    /// Static flag polled by FixedUpdate; when it is set, each of the 15 boss items refreshes its
    /// state and the flag is cleared.
    /// </summary>
    public static bool refreshMapBoss = false;
    //BOSS
    Transform tranBossItem;
    /// <summary>
    /// Fixed pool of 15 world boss markers, so a map with more world bosses shows only the first 15
    /// in MapMonsterInfo order.
    /// </summary>
    Item_MapBoss[] itemBoss = new Item_MapBoss[15];

    #endregion
    #region 跨服随机BOSS
    /// <summary>
    /// Parent of the random boss markers; ShowCurMapAllPos activates it only while ranBossList has
    /// entries.
    /// </summary>
    Transform tranRanBoss;
    /// <summary>
    /// Ten pooled markers; entries past the tenth in ranBossList are not drawn.
    /// </summary>
    Item_MapRanBoss[] ranItems = new Item_MapRanBoss[10];
    /// <summary>
    /// Rebuilt from ranBossMsg by GetRanBossPosInfo, keeping only the entries whose id is positive.
    /// </summary>
    List<RandomBossInfo> ranBossList = new List<RandomBossInfo>();
    /// <summary>
    /// Latest position list message, stored statically so it can arrive while the window is closed;
    /// while it is null the previous ranBossList is kept.
    /// </summary>
    public static MSGS2C_RANDBOSSPOS_LIST ranBossMsg = null;
    /// <summary>
    /// Makes FixedUpdate rebuild and redraw the random boss markers on the next fixed step, then it
    /// is cleared.
    /// </summary>
    public static bool IsRefreshRanBoss = false;
    #endregion

    #region 外数据相关

    /// <summary>
    /// refreshBiaoChe makes FixedUpdate reposition the objTradeBiaoChe marker, and hideMap makes it
    /// call Hide; FixedUpdate clears each flag before acting on it.
    /// </summary>
    public static bool refreshBiaoChe = false;
    public static bool hideMap = false;
    //先设定地图类型
    private static EUIMapType want_show_type = EUIMapType.NONE;
    //临时的地图ID
    private static UInt32 want_show_mapid = 0;
    //右侧列表对象
    UIScrollView panelView;
    //选区
    UIPanel uiPanel;
    //滚动列表
    UIMyWrapContent myWrap;
    //使用spring对列表做回弹设置
    SpringPanel springP;
    //记录当前UI移动标记
    int curMoveNum = 0;
    //线路选择
    Item_MapLine[] itemLines;
    //分线选择界面
    GameObject objLine;
    #endregion 
    //自动寻路线路信息
    private static bool up_path = false;
    /// <summary>
    /// Path dots in world coordinates built by SetPath; being static, they can be set while the
    /// window is closed, and up_path tells FixedUpdate to redraw them.
    /// </summary>
    static List<Vector3> paths = new List<Vector3>();
    #region 当前显示类型
    /// <summary>
    /// View shown now; Show resets it to CurMap unless SetType queued another, and ChangeType
    /// compares against it to skip switching to the same view.
    /// </summary>
    private EUIMapType curType = EUIMapType.CurMap;
    #endregion 

    /// <summary>
    /// Queues the view and small map for the next opening. Show consumes the type once and resets
    /// it to NONE; ShowCurMap reads the map ID, and Clear zeroes it on Hide. A map ID of zero means
    /// the player's current map.
    /// </summary>
    public static void SetType(EUIMapType type, UInt32 mapid)
    {
        want_show_type = type;
        want_show_mapid = mapid;
    }

    /// <summary>
    /// Centres the world background on a region by moving it to that region's MapShowX and
    /// MapShowY. The default position and the 1.3 scale are applied first, so an unknown region, or
    /// one with both offsets zero, leaves the background at the default.
    /// </summary>
    private void ShowWorldMapPos(int mapID)
    {
        tranMapBg.localPosition = new Vector3(-440, -712, 0);
        tranMapBg.localScale = new Vector3(1.3f, 1.3f, 0);
        MapRegion mInfo = SceneManager.GetMapInfoByID(mapID);
        if (mInfo == null)
        {
            return;
        }
        if (mInfo.MapShowX == 0 && mInfo.MapShowY == 0)
        {
            return;
        }
        tranMapBg.localPosition = new Vector3(mInfo.MapShowX, mInfo.MapShowY, 0);
    }

    #region 世界地图

    /// <summary>
    /// Selects a region in the world view: refreshes the lock panel, the name and the description,
    /// then records whether travel is possible. Region IDs above 100000 count as not open. When the
    /// region is open and unlocked and is not the one the player stands in, selection calls
    /// ChuanSong at once, so tapping a Travel_ marker starts a transfer; opening the view on the
    /// player's own map does not.
    /// </summary>
    private void ShowWorldMapInfo(int mapID)
    {
        MapRegion mInfo = SceneManager.GetMapInfoByID(mapID);
        if (mInfo != null)
        {
            // SetLockInfoShow both fills the lock panel and returns the unlock result that GoMap
            // and ChuanSong later check.
            CurSelectMapIsUnlock = SetLockInfoShow(mInfo);
            CurShowMapID = mapID;
            labMapWorldName.text = UnitySingleton<DataManager>.Instance.GetString(mInfo.MapNameDesc);
            labMapWorldDesc.text = UnitySingleton<DataManager>.Instance.GetString(mInfo.Maptipid);
        }
        else
        {
            // An unknown region clears the panel and sets CurShowMapID to 0, so GoMap stops at its
            // CurShowMapID check.
            CurSelectMapIsUnlock = false;
            objMapLockInfo.SetActive(false);
            labMapWorldName.text = string.Empty;
            labMapWorldDesc.text = string.Empty;
            CurShowMapID = 0;
        }
        isOpen = mapID <= 100000;
        if (isOpen && CurSelectMapIsUnlock && SceneManager.CurMapID != CurShowMapID)
        {
            ChuanSong();
        }
    }

    /// <summary>
    /// Sets the padlock of each region on the world map by looking for a child named Lock plus the
    /// map ID under Locks; regions without that child are skipped. A region with no level and no
    /// elder requirement is unlocked. A SpecialFunctionLimit of zero keeps the lock on whatever the
    /// player has done. Otherwise the lock shows when either requirement is unmet. The method
    /// returns early when there is no main player.
    /// </summary>
    private void SetMapLock()
    {
        List<MapRegion> maps = UnitySingleton<SceneManager>.Instance.getAllMapInfo();
        Transform tranLockTxt = tranMapBg.transform.FindChild("Locks");
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (player == null)
        {
            return;
        }
        for (int i = 0; i < maps.Count; i++)
        {
            Transform tran = tranLockTxt.FindChild("Lock" + maps[i].MapID);
            GameObject objLock = tran == null ? null : tran.gameObject;
            if (objLock == null)
            {
                continue;
            }
            if (maps[i].UnLockLv == 0 && string.IsNullOrEmpty(maps[i].UnlockElder))
            {
                objLock.SetActive(false);
            }
            else
            {
                //是否需要锁定
                if (maps[i].SpecialFunctionLimit == 0)
                {
                    //特殊功能锁 盐场 水池 海市蜃楼 大皇陵
                    objLock.SetActive(true);
                }
                else
                {
                    bool isNeedShow = false;
                    if (!string.IsNullOrEmpty(maps[i].UnlockElder))
                    {
                        // Requirements are separated by the full-width comma, not the ASCII one.
                        // Entries that fail to parse stay 0 and are ignored. Any one open elder
                        // satisfies the list: for a list of 3 and 5 with elder 5 open, isNeedShow
                        // ends false.
                        string[] needElder = maps[i].UnlockElder.Split('，');
                        if (needElder.Length > 0)
                        {
                            isNeedShow = true;
                            for (int n = 0; n < needElder.Length; n++)
                            {
                                int tmpElder = 0;
                                int.TryParse(needElder[n], out tmpElder);
                                if (tmpElder > 0 && player.GetElderIsOpen(tmpElder))
                                {
                                    isNeedShow = false;
                                    break;
                                }
                            }
                        }
                    }
                    //最高满足一个条件
                    bool isNeed = (player.byLevel < maps[i].UnLockLv && maps[i].UnLockLv > 0) || isNeedShow;
                    // Either condition alone keeps the lock: UnLockLv 40 locks a level 35 player
                    // even when the elder requirement is met.
                    objLock.SetActive(isNeed);
                }

            }
        }
    }

    /// <summary>
    /// 皇陵是指 宝藏大皇陵； 海市蜃楼是指长安 珍宝馆； 水池是指 城中村水池；盐场是指 流沙海 总署采盐场
    /// </summary>
    /// <param name="mInfo"></param>
    private bool SetLockInfoShow(MapRegion mInfo)
    {
        // Returns true when the region is usable, and otherwise fills the two-row lock panel. With
        // no requirements the panel hides. A SpecialFunctionLimit of zero shows the fixed one-row
        // message and counts as locked. Otherwise row 0 takes the first requirement present, the
        // elder if there is one and else the level, and the level row goes into the next free
        // slot.
        if (mInfo.UnLockLv == 0 && string.IsNullOrEmpty(mInfo.UnlockElder))
        {
            objMapLockInfo.SetActive(false);
            return true;
        }
        bool isFinish = true;
        //特殊功能标记
        if (mInfo.SpecialFunctionLimit == 0)
        {
            ShowNoFunctionLock();
            isFinish = false;
        }
        else
        {
            int data = 0;
            //需解锁长老
            if (!string.IsNullOrEmpty(mInfo.UnlockElder))
            {
                string[] needElder = mInfo.UnlockElder.Split('，');
                if (needElder.Length > 0)
                {
                    // The tip text applies a format string from the string table to the elder
                    // name, which DataManager also looks up by index.
                    string str = string.Format(UnitySingleton<DataManager>.Instance.GetString(500084), UnitySingleton<DataManager>.Instance.GetString(mInfo.ElderNameIndex));
                    bool finish = false;
                    for (int i = 0; i < needElder.Length; i++)
                    {
                        int tmpElder = 0;
                        int.TryParse(needElder[i], out tmpElder);
                        if (tmpElder > 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderIsOpen(tmpElder))
                        {
                            finish = true;
                            break;
                        }
                    }
                    isFinish = finish;
                    
                    // The elder requirement always fills row 0, so data moves to 1 and a following
                    // level row goes into row 1.
                    SetMapLockData(data, str, !finish, true);
                    data = 1;
                }
            }
            //等级需求
            if (mInfo.UnLockLv > 0)
            {
                // The level check can only turn isFinish false and never back to true, so an unmet
                // elder requirement stays unmet.
                isFinish = mInfo.UnLockLv > UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel ? false : isFinish;
                SetMapLockData(data, string.Format(UnitySingleton<DataManager>.Instance.GetString(501041), Helper.SupremeLvOtherNum((uint)mInfo.UnLockLv)), !isFinish, true);
                data++;
            }
            // Exactly one requirement was written, so row 1 is hidden. Elder only gives data 1,
            // level only gives data 1, and both give data 2, which keeps both rows.
            if (data == 1)
            {
                SetMapLockData(1, string.Empty, true, false);
            }
        }
        if (!isFinish)
        {
            //锁定信息
            Transform tran = tranMapBg.transform.FindChild("LockTipsPos/Lock" + mInfo.MapID);
            // A locked region moves the panel to the position of its LockTipsPos child; without
            // such a child the panel stays where it was last placed.
            if (tran != null)
            {
                objMapLockInfo.transform.localPosition = tran.localPosition;
            }
        }
        objMapLockInfo.SetActive(!isFinish);
        return isFinish;
    }

    /// <summary>
    /// Writes one requirement row. bshow toggles the label and the icon together; isLock picks red
    /// text with the cross sprite or green text with the tick sprite.
    /// </summary>
    private void SetMapLockData(int lockPos, string strTip, bool isLock, bool bshow)
    {
        labMaplock[lockPos].gameObject.SetActive(bshow);
        sprMapLock[lockPos].enabled = bshow;
        labMaplock[lockPos].text = strTip;
        labMaplock[lockPos].color = isLock ? Color.red : Color.green;
        sprMapLock[lockPos].spriteName = isLock ? "duicha" : "duigou";
    }

    /// <summary>
    /// Fixed message for regions whose SpecialFunctionLimit is zero. Row 0 is always red with the
    /// cross, and row 1 is emptied and hidden so no text from an earlier region remains.
    /// </summary>
    private void ShowNoFunctionLock()
    {
        labMaplock[0].gameObject.SetActive(true);
        sprMapLock[0].enabled = true;
        labMaplock[0].text = UnitySingleton<DataManager>.Instance.GetString(530040);
        labMaplock[0].color = Color.red;
        sprMapLock[0].spriteName = "duicha";

        sprMapLock[1].enabled = false;
        labMaplock[1].gameObject.SetActive(false);
        labMaplock[1].text = string.Empty;
    }

    /// <summary>
    /// Places the player marker on the world map by reparenting it under the Point child named Map_
    /// plus the current map ID; its local offset is zeroed and its scale reset so it sits exactly
    /// on that point. With no matching child the marker keeps its previous parent and position.
    /// While SHowEffectMapID is positive the marker is hidden instead.
    /// </summary>
    private void SetMyWoldPos()
    {
        if (SHowEffectMapID > 0)
        {
            //正在锁定中
            tranMyPos.gameObject.SetActive(false);
            return;
        }
        tranMyPos.gameObject.SetActive(true);
        Transform tran = tranMapBg.transform.FindChild("Point");
        for (int k = 0; k < tran.childCount; k++)
        {
            if (tran.GetChild(k).name == "Map_" + SceneManager.CurMapID)
            {
                tranMyPos.parent = tran.GetChild(k);
                tranMyPos.transform.localPosition = Vector3.zero;
                tranMyPos.transform.localScale = Vector3.one;
                break;
            }
        }
    }

    /// <summary>
    /// Switches to the world view. The selection marker and texts are cleared first, and the locks
    /// are drawn before the optional fly tween starts. ShowWorldMapInfo runs last with the player's
    /// map, so the panel opens on the player's own region and no transfer fires. The label shows
    /// how many transfer goods the player holds, counted by the goods name in transferInfo.
    /// </summary>
    private void ShowWoldMap()
    {
        tranCheck.localPosition = new Vector3(-469, 220, 0);
        labFeixie.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(UnitySingleton<DataManager>.Instance.transferInfo.goodsName).ToString();
        labMapWorldName.text = string.Empty;
        labMapWorldDesc.text = string.Empty;
        CurShowMapID = 0;
        objWorldMap.SetActive(true);
        objCurMap.SetActive(false);
        tranSelect.gameObject.SetActive(false);
        SetMyWoldPos();
        SetMapLock();
        showMyLockEffect();
        ShowWorldMapPos((int)SceneManager.CurMapID);
        ShowWorldMapInfo((int)SceneManager.CurMapID);
    }

    //显示地图通过传送飞鞋后的解锁过程
    private void showMyLockEffect()
    {
        if (SHowEffectMapID > 0)
        {
            FlyLock(SHowEffectMapID);
        }
    }

    /// <summary>
    /// Animates the world background from the player's map offset to the target map offset over 1.5
    /// seconds; when the tween finishes, LockShow plays the unlock burst. If either map is unknown
    /// or has both offsets zero, no tween starts and the burst never plays.
    /// </summary>
    private void FlyLock(int mapID)
    {
        MapRegion mInfo = SceneManager.GetMapInfoByID((int)SceneManager.CurMapID);
        if (mInfo == null)
        {
            return;
        }
        if (mInfo.MapShowX == 0 && mInfo.MapShowY == 0)
        {
            return;
        }
        mapBgTw.from = new Vector3(mInfo.MapShowX, mInfo.MapShowY, 0);
        mInfo = SceneManager.GetMapInfoByID(mapID);
        if (mInfo == null)
        {
            return;
        }
        if (mInfo.MapShowX == 0 && mInfo.MapShowY == 0)
        {
            return;
        }
        mapBgTw.to = new Vector3(mInfo.MapShowX, mInfo.MapShowY, 0);
        mapBgTw.SetOnFinished(LockShow);
        mapBgTw.duration = 1.5f;
        // ResetToBeginning rewinds the tween, so it replays from the player's map each time rather
        // than staying at its finished state.
        mapBgTw.ResetToBeginning();
        mapBgTw.enabled = true;
    }

    /// <summary>
    /// Moves the burst effect onto the Lock child of the region held in SHowEffectMapID and plays
    /// it; without that child nothing happens.
    /// </summary>
    private void LockShow()
    {
        Transform tran = tranMapBg.transform.FindChild("Locks/Lock" + SHowEffectMapID);
        if (tran == null)
        {
            return;
        }
        objUnLockEffect.transform.localPosition = tran.localPosition;
        objUnLockEffect.SetActive(true);
        parUnLockEffect.Play();
    }

    /// <summary>
    /// Starts walking to the selected region. Checks run in this order: the ID is in the open
    /// range, a region is selected, the region is unlocked, and it is not the current map. A failed
    /// check shows its own tip and stops. Only when every check passes does it call FindMap and
    /// close the window.
    /// </summary>
    private void GoMap()
    {
        if (!isOpen)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(90316));
            return;
        }

        if (CurShowMapID <= 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100167));
            return;
        }
        if (!CurSelectMapIsUnlock)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(500085));
            return;
        }
        if (CurShowMapID == SceneManager.CurMapID)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170115));
            return;
        }
        if (CurShowMapID > 0)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.FindMap((uint)CurShowMapID);
            Hide();
        }
    }
    //执行传送
    private void ChuanSong()
    {
        // Transfers to CurShowMapID after the same open and unlock checks as GoMap but without the
        // same-map check; ShowWorldMapInfo calls it only for a map other than the current one.
        if (!isOpen)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(90316));
            return;
        }

        if (!CurSelectMapIsUnlock)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(500085));
            return;
        }
        TransferManager.TransferMap(CurShowMapID);
    }
    #endregion

    //初始化组件
    private void InitComponent()
    {
        // Every lookup below uses a fixed child path, so a missing node makes the chained access
        // fail here. Pool items are numbered from 1 (Item_Map_1, Item_Boss_1, Item_RBoss_1,
        // Btn_Line1), hence the i + 1 suffixes and the pos - 1 indexing in the click handlers.
        if (bInit)
        {
            return;
        }
        bInit = true;
        objCurMap = transform.FindChild("Item_Current").gameObject;
        objWorldMap = transform.FindChild("Item_WorldTran").gameObject;
        tranMapBg = objWorldMap.transform.FindChild("ObjMap/Panel/Items/Map");
        mapBgTw = tranMapBg.GetComponent<TweenPosition>();
        objUnLockEffect = tranMapBg.transform.FindChild("Locks/effect_map").gameObject;
        parUnLockEffect = objUnLockEffect.transform.FindChild("effect_bao").GetComponent<ParticleSystem>();
        labMapWorldName = objWorldMap.transform.FindChild("LabMapName").GetComponent<UILabel>();
        labMapWorldDesc = objWorldMap.transform.FindChild("LabDesc").GetComponent<UILabel>();
        labFeixie = objWorldMap.transform.FindChild("Label_feixie").GetComponent<UILabel>();
        tranMyPos = objWorldMap.transform.FindChild("sprPos");
        tranSelect = tranMapBg.transform.FindChild("Select/xuanzhe_effect");
        objMapLockInfo = tranMapBg.transform.FindChild("LockTipsPos/LockInfo").gameObject;
        labMaplock[0] = objMapLockInfo.transform.FindChild("LabLockInfo").GetComponent<UILabel>();
        labMaplock[1] = objMapLockInfo.transform.FindChild("LabLockInfo2").GetComponent<UILabel>();
        sprMapLock[0] = objMapLockInfo.transform.FindChild("SprLI_1").GetComponent<UISprite>();
        sprMapLock[1] = objMapLockInfo.transform.FindChild("SprLI_2").GetComponent<UISprite>();
        tranCheck = this.transform.FindChild("check");

        BtnGoToFight = objCurMap.transform.FindChild("Btn_GoToFight").gameObject;
        texCurMap = objCurMap.transform.FindChild("sprTexture").GetComponent<UITexture>();
        tranGoWay = texCurMap.transform.FindChild("sprGo");
        objTradeBiaoChe = texCurMap.transform.FindChild("sprBiaoChe");

        panelView = objCurMap.transform.FindChild("Panel_List").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        // The wrap callback is wired after InitThis; OnInitializeItem maps the callbacks back onto
        // the items array.
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        uiPanel = myWrap.GetComponent<UIPanel>();
        springP = panelView.GetComponent<SpringPanel>();

        //地图上可视怪从1开始
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = myWrap.transform.FindChild("Item_Map_" + (i + 1)).GetComponent<Item_MapM>();
        }
        itemMonsterInfo = objCurMap.transform.FindChild("UIMonsterInfo").GetComponent<Item_MapMonsterInfo>();
        mainFlag = texCurMap.transform.FindChild("sprMain");
        //世界BOSS位置
        tranBossItem = texCurMap.transform.FindChild("ItemBossInfo");

        // Exactly 15 boss items and 10 random boss items must exist under these parents, matching
        // the array sizes.
        for (int i = 0; i < 15; i++)
        {
            itemBoss[i] = tranBossItem.FindChild("Item_Boss_" + (i + 1)).GetComponent<Item_MapBoss>();
        }

        //随机BOSS位置
        tranRanBoss = texCurMap.transform.FindChild("ItemRanBoss");
        for (int i = 0; i < 10; i++)
        {
            ranItems[i] = tranRanBoss.FindChild("Item_RBoss_" + (i + 1)).GetComponent<Item_MapRanBoss>();
        }
        tranMinPos = texCurMap.transform.FindChild("Item_Pos");
        //采集位置
        tranShapePos = texCurMap.transform.FindChild("Shape_Pos");
        //自动寻路
        tranPath = texCurMap.transform.FindChild("Path");

        //镇妖塔皇陵战
        battleTank = texCurMap.transform.FindChild("Battle/Tank").GetComponent<UISprite>();
        for (int i = 0; i < 5; i++)
        {
            //初始为矿区，逐渐变成战争资源
            battleRes[i] = texCurMap.transform.FindChild("Battle/Res" + (i + 1)).GetComponent<UISprite>();
        }

        //线路选择
        itemLines = new Item_MapLine[itemNum];
        // Line buttons start hidden and the line root starts inactive until SetFLineData receives
        // data.
        for (int k = 0; k < itemNum; k++)
        {
            itemLines[k] = transform.FindChild("Lines/Btn_Line" + (k + 1).ToString()).GetComponent<Item_MapLine>();
            itemLines[k].Hide();
        }
        objLine = transform.FindChild("Btn_mLine").gameObject;
        objLine.SetActive(false);
    }

    /// <summary>
    /// Resets per-opening state on Hide. The view falls back to CurMap, the monster list is emptied
    /// and its reference dropped, and the queued map ID is zeroed, so the next opening shows the
    /// player's own map unless SetType is called again.
    /// </summary>
    void Clear()
    {
        curType = EUIMapType.CurMap;

        if (MapMonsterInfo != null)
        {
            MapMonsterInfo.Clear();
        }
        MapMonsterInfo = null;
        want_show_mapid = 0;
    }

    /// <summary>
    /// Opening sequence: the base Show, the one-time component setup, a boss status request, the
    /// queued or default view, and finally a request for the line information.
    /// </summary>
    public override void Show()
    {
        base.Show();
        InitComponent();
        curType = EUIMapType.CurMap;
        //获取世界Boss信息
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_BOSS_STATUS>();
        if (want_show_type != EUIMapType.NONE)
        {
            curType = want_show_type;
            want_show_type = EUIMapType.NONE;
        }
        ShowType(curType);
        ReQuestLineInfo();
    }

    //拉取线路的房间号
    private void ReQuestLineInfo()
    {
        // Builds the request from the map ID of the last region-enter message and sends it,
        // serialized by MySerializer, over the game connection.
        MSGC2S_QUESTSWITCH msg = new MSGC2S_QUESTSWITCH();
        msg.nMapid = SceneManager.msgRgnenter.nMapID;
        msg.nRegionid = SceneManager.msgRgnenter.nMapID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// Clear runs before the base Hide, and SHowEffectMapID is zeroed so the unlock animation plays
    /// only on the opening it was set for.
    /// </summary>
    public override void Hide()
    {
        Clear();
        SHowEffectMapID = 0;
        base.Hide();
    }

    /// <summary>
    /// Only CurMap and WorldMap have views; any other value, NONE included, leaves the window as it
    /// is.
    /// </summary>
    private void ShowType(EUIMapType type)
    {
        switch (type)
        {
            case EUIMapType.CurMap:
                ShowCurMap();
                break;
            case EUIMapType.WorldMap:
                ShowWoldMap();
                break;
        }
    }

    private void HideType(EUIMapType type)
    {
        switch (type)
        {
            case EUIMapType.CurMap:
                ChangeType(EUIMapType.CurMap);
                break;
            case EUIMapType.WorldMap:
                ChangeType(EUIMapType.WorldMap);
                break;
        }
    }

    /// <summary>
    /// 切换类型
    /// </summary>
    /// <param name="type"></param>
    private void ChangeType(EUIMapType type)
    {
        // Switches only when the type differs. ShowCurMap and ShowWoldMap each activate their own
        // root and deactivate the other one, which is what hides the previous view.
        if (type != curType)
        {
            ShowType(type);
            HideType(curType);
            curType = type;
        }
    }

    /// <summary>
    /// Redraws the small dots on the minimap. Visible NPCs (type 1) and visible type 0 monsters
    /// that are not world bosses come first, then other players share the same dot pool. Outside
    /// the cross battlefield those players are teammates on the same small map and line, the main
    /// player excluded; inside it they are battle players with a known position. World bosses and
    /// the objTradeBiaoChe marker are drawn by their own calls in between. MapMonsterInfo must be
    /// set before this runs.
    /// </summary>
    public void ShowCurMapAllPos()
    {
        InitComponent();
        List<MonsterDistribute> curlist = new List<MonsterDistribute>();
        bool IsCross = false;
        //跨服皇陵战玩家需要单独提取分布
        if (SceneManager.NowInCrossBattlefield)
        {
            IsCross = true;
        }
        Dictionary<UInt32, CrystalWar> warplayerInfo = UnitySingleton<DataManager>.Instance.WarPlayerTemInfo;
        //队伍成员
        List<TeamMemberInfo> teammember = new List<TeamMemberInfo>();


        for (int i = 0; i < MapMonsterInfo.Count; i++)
        {
            if (!MapMonsterInfo[i].ShowInMap)
            {
                continue;
            }
            if (MapMonsterInfo[i].monstertype == 1 || (MapMonsterInfo[i].monstertype == 0 && UnitySingleton<DataManager>.Instance.GetMonsterClass(MapMonsterInfo[i].orgname) != MONSTER_CLASS.WorldBoss))
            {
                curlist.Add(MapMonsterInfo[i]);
            }
        }

        for (int i = 0; i < UnitySingleton<TeamManager>.Instance.teamMember.Count; i++)
        {
            if (UnitySingleton<TeamManager>.Instance.teamMember[i].dwUserID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
                continue;
            if (UnitySingleton<TeamManager>.Instance.teamMember[i].MapResID == CurShowSmallMapID && UnitySingleton<TeamManager>.Instance.teamMember[i].swichID == SceneManager.CurMapLine)
                teammember.Add(UnitySingleton<TeamManager>.Instance.teamMember[i]);
        }
        int itemNumber = tranMinPos.childCount;
        int realmN = curlist.Count;

        if (IsCross)
        {
            realmN += warplayerInfo.Count;
        }
        else
        {
            realmN += teammember.Count;
        }

        //初始化数量不够时需要补充
        if (itemNumber < realmN)
        {
            // The dot pool only grows: missing dots are cloned from the first child, which must
            // exist, and surplus dots are hidden rather than destroyed. With 4 children and 6
            // needed, 2 are cloned.
            int addN = realmN - itemNumber;
            for (int i = 0; i < addN; i++)
            {
                GameObject go = UnityEngine.Object.Instantiate(tranMinPos.GetChild(0).gameObject);
                go.transform.parent = tranMinPos;
                go.transform.localScale = UnityEngine.Vector3.one;
            }
        }
        //首先需要处理世界Boss状态
        SetMonsterBossState();
        //需要镖车位置处理
        ShowBiaoChePos();

        // The count is read again after cloning. Every slot from curlist.Count onward is hidden
        // first, and the player loops below re-enable only the slots they use, so no dot left from
        // an earlier draw stays visible.
        itemNumber = tranMinPos.childCount;
        for (int i = 0; i < itemNumber; i++)
        {
            Transform tran = tranMinPos.GetChild(i);
            if (tran == null)
            {
                continue;
            }
            //超出数量的先隐藏起来
            if (i >= curlist.Count)
            {
                tran.gameObject.SetActive(false);
            }
            else
            {
                // curlist holds only types 0 and 1, so each dot gets one of these two sprites;
                // md.pos is used as widget x,y after dividing by mapScale.
                MonsterDistribute md = curlist[i];
                //显示位置
                UnityEngine.Vector3 pos = md.pos;
                //地图等圆自适应
                pos /= mapScale;
                tran.localPosition = pos;
                tran.gameObject.SetActive(true);
                if (md.monstertype == 0)
                {
                    tran.GetComponent<UISprite>().spriteName = "mst_minimap";
                }
                else if (md.monstertype == 1)
                {
                    tran.GetComponent<UISprite>().spriteName = "npc_minimap";
                }
            }
            tran = null;
        }
        //此处需要刷新玩家坐标信息
        int curindex = curlist.Count;
        // curindex continues after the monster dots. Battle players missing from WarPlayerPos are
        // skipped without using a slot, and realmN counted every battle player, so the pool is
        // large enough.
        if (IsCross)
        {
            foreach (UInt32 roleId in warplayerInfo.Keys)
            {
                if (UnitySingleton<DataManager>.Instance.WarPlayerPos.ContainsKey(roleId))
                {
                    Transform tran = tranMinPos.GetChild(curindex);
                    if (tran == null)
                    {
                        continue;
                    }
                    tran.localPosition = UnitySingleton<DataManager>.Instance.WarPlayerPos[roleId] / mapScale;
                    tran.gameObject.SetActive(true);
                    tran.GetComponent<UISprite>().spriteName = "player_minimap";

                    curindex++;
                    tran = null;
                }
            }
        }
        else
        {
            for (int i = 0; i < teammember.Count; i++)
            {
                Transform tran = tranMinPos.GetChild(curindex);
                if (tran == null)
                {
                    continue;
                }
                // Teammate positions come as world x and z and are flattened to widget x,y and
                // divided by mapScale, like the other markers.
                tran.localPosition = new Vector3(teammember[i].posX, teammember[i].posZ, 0) / mapScale;
                tran.gameObject.SetActive(true);
                tran.GetComponent<UISprite>().spriteName = "player_minimap";
                curindex++;
                tran = null;
            }
        }
        warplayerInfo = null;
        teammember = null;


        //跨服随机BOSS位置显示
        if (CurShowSmallMapID == 1002 || CurShowSmallMapID == 1402)
        {
            SetRanBossShow();
        }
        // Only the two listed small map IDs rebuild the random boss list. The container's
        // visibility follows whatever ranBossList holds, which on other maps is the result of the
        // last rebuild.
        tranRanBoss.gameObject.SetActive(ranBossList.Count > 0);

    }

    //设置世界Bos在本图上的状态及位置
    void SetMonsterBossState()
    {
        // Picks the visible type 0 monsters classed as WorldBoss, the ones ShowCurMapAllPos leaves
        // out, and places them on the 15 boss items in list order; unused items are hidden.
        List<MonsterDistribute> curlist = new List<MonsterDistribute>();

        for (int i = 0; i < MapMonsterInfo.Count; i++)
        {
            if (!MapMonsterInfo[i].ShowInMap)
            {
                continue;
            }
            if (MapMonsterInfo[i].monstertype == 0 && UnitySingleton<DataManager>.Instance.GetMonsterClass(MapMonsterInfo[i].orgname) == MONSTER_CLASS.WorldBoss)
            {
                curlist.Add(MapMonsterInfo[i]);
            }
        }

        for (int i = 0; i < 15; i++)
        {
            if (i >= curlist.Count)
            {
                itemBoss[i].Hide();
            }
            else
            {
                MonsterDistribute md = curlist[i];
                UnityEngine.Vector3 pos = md.pos;
                pos /= mapScale;
                itemBoss[i].transform.localPosition = pos;
                itemBoss[i].SetData(md);
            }
        }
    }

    /// <summary>
    /// Asks each of the 15 boss items to refresh itself through SetBossState, without changing
    /// positions or the monster assigned by SetMonsterBossState.
    /// </summary>
    void UpdateMonsterBossState()
    {
        for (int i = 0; i < 15; i++)
        {
            itemBoss[i].SetBossState();
        }
    }
    //拉取信息
    void GetRanBossPosInfo()
    {
        // Copies the first num entries of the message into new RandomBossInfo objects and drops
        // any whose id is 0 or less; with no message the list is left as it was.
        if (ranBossMsg != null)
        {
            ranBossList.Clear();
            for (int i = 0; i < ranBossMsg.num; i++)
            {
                RandomBossInfo data = new RandomBossInfo();
                if (ranBossMsg.data[i].id > 0)
                {
                    data.baseIndex = ranBossMsg.data[i].baseIndex;
                    data.id = ranBossMsg.data[i].id;
                    data.posx = ranBossMsg.data[i].posx;
                    data.posz = ranBossMsg.data[i].posz;
                    ranBossList.Add(data);
                }
            }
        }
    }

    //刷新界面
    void SetRanBossShow()
    {
        // Rebuilds the list, then fills the first ranBossList.Count of the ten items and hides the
        // rest; SetData receives mapScale so it can place each boss itself.
        GetRanBossPosInfo();
        if (ranBossList.Count == 0)
        {
            for (int i = 0; i < ranItems.Length; i++)
            {
                ranItems[i].Hide();
            }
            return;
        }
        for (int i = 0; i < ranItems.Length; i++)
        {
            if (i < ranBossList.Count)
            {
                if (ranBossList[i].id > 0)
                {
                    ranItems[i].SetData(ranBossList[i], mapScale);
                }
                else
                {
                    ranItems[i].Hide();
                }
            }
            else
            {
                ranItems[i].Hide();
            }
        }
    }

    /// <summary>
    /// 根据服务器发来的坐标计算出自动寻路的坐标线段
    /// </summary>
    public static void SetPath(UnityEngine.Vector3[] vs = null)
    {
        // Turns waypoints into dots spaced about 4 world units apart. For each segment, v is that
        // step as a fraction of the segment length, and h stops sampling a quarter step before the
        // end, so a segment's end point is left to the next segment and the final waypoint gets no
        // dot. A 20-unit segment gives v 0.2 and h 0.95, so dots fall at fractions 0, 0.2, 0.4,
        // 0.6 and 0.8: five dots. A null array only clears the path.
        paths.Clear();
        if (vs != null)
        {
            //核心算法 
            float rate = 0;
            float length = 4;
            float v = 0;
            float h = 1;
            Vector3 a = Vector3.zero;
            for (int i = 0, max = vs.Length - 1; i < max; i++)
            {
                rate = 0;
                v = length / (vs[i + 1] - vs[i]).magnitude;
                h = 1 - v / 4;
                // Segments shorter than 4 units have v above 1, so rate starts past h and the
                // segment gets no dots. A zero-length segment makes v infinite and h negative
                // infinity, and it is skipped the same way.
                if (v > 1)
                {
                    rate += v;
                }
                while (true)
                {
                    if (rate > h)
                    {
                        break;
                    }
                    a = Vector3.Lerp(vs[i], vs[i + 1], rate);
                    paths.Add(a);
                    rate += v;
                }
            }
        }
        // The flag makes FixedUpdate call UpdatePath, which is where the dots are redrawn.
        up_path = true;
    }

    /// <summary>
    /// 右侧可打开列表 需根据已开放的列表显示数据
    /// </summary>
    void SetShowList()
    {
        // The right-hand list holds the visible type 0 monsters only, world bosses included, in
        // MapMonsterInfo order until FindNeedShowPoint sorts it.
        showList.Clear();
        for (int i = 0; i < MapMonsterInfo.Count; i++)
        {
            //1列表中不展示的不显示
            if (!MapMonsterInfo[i].ShowInMap)
            {
                continue;
            }
            if (MapMonsterInfo[i].monstertype == 0)
            {
                showList.Add(MapMonsterInfo[i]);
            }
        }
    }

    /// <summary>
    /// 显示右侧已开放的列表
    /// </summary>
    void ShowUIListData(int showItemPos)
    {
        // Fills the six row widgets starting at list position showItemPos. The wrap index range
        // spans the whole list: realIndex showItemPos maps to entry 0 and 1 - Count + showItemPos
        // to the last entry, so 10 entries with showItemPos 3 give minIndex -6 and maxIndex 3.
        // Lists of six or fewer hide their unused rows. Longer lists show all six rows and let
        // OnInitializeItem refill them while scrolling.
        curMoveNum = showItemPos;
        myWrap.minIndex = 1 - showList.Count + showItemPos; myWrap.maxIndex = 0 + showItemPos;
        //判断是否需要对列表初始化Wrap 需要在超过
        if (showList.Count > MaxItemNum)
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                //List UI控件
                items[i].transform.localPosition = new UnityEngine.Vector3(0, -myWrap.itemSize * i, 0);

                //展示数据
                if (i + showItemPos < showList.Count)
                {
                    items[i].SetData(showList[i + showItemPos], CurShowMonsterIndex);
                }
            }
            //对应Item上下移动需要默认置位
            panelView.ResetPosition();
        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new UnityEngine.Vector3(0, -myWrap.itemSize * i, 0);

                if (i < showList.Count)
                {
                    items[i].SetData(showList[i], CurShowMonsterIndex);
                }
                else
                {
                    items[i].Hide();
                }
            }
            //对应Item上下移动需要默认置位
            panelView.ResetPosition();
        }
        // The panel position and clip offset are reset and the spring is disabled, so the scroll
        // state from an earlier list does not carry over to the newly filled one.
        uiPanel.transform.localPosition = new UnityEngine.Vector3(-20, 189, 0);
        uiPanel.clipOffset = UnityEngine.Vector2.zero;
        springP.enabled = false;
    }

    /// <summary>
    /// Wrap调用重新赋值
    /// </summary>
    /// <param name="go"></param>
    /// <param name="wrapIndex"></param>
    /// <param name="realIndex"></param>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        //只有7个及以上item初始化后才需将每个item赋值
        if (showList.Count < 7 || !bInit)
        {
            return;
        }
        // Only lists of 7 or more entries are refilled here, the same cutoff at which
        // ShowUIListData starts scrolling. Rows are named Item_Map_1 to Item_Map_6, so pos - 1
        // picks the row. listIndex is realIndex - curMoveNum; a positive value lies before the
        // list start and hides the row, otherwise its absolute value indexes showList. With
        // curMoveNum 3, realIndex 3 gives entry 0 and realIndex -4 gives entry 7.
        if (go.name.StartsWith("Item_Map_"))
        {
            int pos = 0;
            int.TryParse(go.name.Replace("Item_Map_", string.Empty), out pos);
            //处理上下移动情况
            int listIndex = realIndex - curMoveNum;
            if (listIndex > 0)
            {
                //移动时整个list前面要隐藏看不见的
                items[pos - 1].gameObject.SetActive(false);
                return;
            }
            listIndex = Mathf.Abs(listIndex); ;
            if (showList.Count > listIndex)
            {
                items[pos - 1].SetData(showList[listIndex], CurShowMonsterIndex);
            }
        }
    }

    /// <summary>
    /// Passes the selected monster index to all six rows so each can mark or unmark itself.
    /// </summary>
    private void CheckAllMyItem()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].SetCheck(CurShowMonsterIndex);
        }
    }

    //显示自动寻路线路
    void UpdatePath()
    {
        // Draws as many path dots as tranPath has children; path points beyond that count are not
        // drawn, because this pool is never extended. World x and z become widget x,y divided by
        // mapScale.
        InitComponent();
        for (int i = 0; i < tranPath.childCount; i++)
        {
            if (i < paths.Count)
            {
                tranPath.GetChild(i).localPosition = new UnityEngine.Vector3(paths[i].x, paths[i].z, 0) / mapScale;
                tranPath.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                tranPath.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    //显示镖车位置
    void ShowBiaoChePos()
    {
        // Shows the objTradeBiaoChe marker only when the map has one and myTradeCarriageFlag is 1.
        // A zero position hides the marker, and the position is still assigned.
        if (UnitySingleton<TradeManager>.Instance.MapHaveBiaoChe() && UnitySingleton<TradeManager>.Instance.myTradeCarriageFlag == 1)
        {
            objTradeBiaoChe.gameObject.SetActive(!UnitySingleton<TradeManager>.Instance.MyTradeBiaoChePos.Equals(UnityEngine.Vector2.zero));
            objTradeBiaoChe.localPosition = UnitySingleton<TradeManager>.Instance.MyTradeBiaoChePos / mapScale;
        }
        else
        {
            objTradeBiaoChe.gameObject.SetActive(false);
        }
    }

    /// <summary>
    ///  本地图  
    ///  根据传过来的所有怪的坐标信息
    ///  如果点击就Item就切换到大地图上去
    /// </summary>
    void ShowCurMapMList()
    {
        // The order matters: the list is built first, then FindNeedShowPoint may sort it and
        // select the default monster, then the rows are filled from the returned start position
        // and highlighted.
        InitComponent();
        SetShowList();
        int nn = FindNeedShowPoint();
        ShowUIListData(nn);
        CheckAllMyItem();
    }

    //具体到某一个怪的详细信息
    void ShowPointDetail(MonsterDistribute md)
    {
        // A null entry only hides the go-to-fight button. Choosing the monster already shown
        // returns early, so the detail panel is not rebuilt on repeated taps. Otherwise the index
        // and name are stored for GoToFight, and the info panel is placed at the texture's
        // position.
        if (md == null)
        {
            BtnGoToFight.SetActive(false);
            return;
        }
        if (CurShowMonsterIndex == md.myindex)
        {
            return;
        }
        CurShowMonsterIndex = md.myindex;
        CurShowMonsterName = md.orgname;
        BtnGoToFight.SetActive(true);
        itemMonsterInfo.transform.localPosition = texCurMap.transform.localPosition;

        itemMonsterInfo.SetData(md, mapScale, (int)texCurMap.transform.localPosition.x, (int)texCurMap.transform.localPosition.y);
    }

    //找到右侧列表第一个需要显示的Index
    private int FindNeedShowPoint()
    {
        // Works only on the player's auto-fight map; elsewhere it hides the info panel and returns
        // 0. It sorts the list by level and scans from the highest level down for the first
        // monster that is on a normal map, allowed at the player's level, and whose defence
        // requirement the player meets. That monster, or the first entry when none matches, is
        // shown in detail. The return value is the list start, chosen so the match appears in the
        // lower part of the six rows.
        int curMapID = UnitySingleton<DataManager>.Instance.GetPlayerCommandAutoFightMapID();
        //不是挂机地图
        if (curMapID != CurShowSmallMapID)
        {
            itemMonsterInfo.gameObject.SetActive(false);
            return 0;
        }
        // List.Sort is not stable, so monsters of equal level may change order between openings.
        showList.Sort(SortPoint);
        int playerLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        //玩家物攻普攻防御
        UInt64 palyerDef = (UInt64)(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty((int)EFightingProperty.Property_defence) * 1.15f + playerLv * 2);
        // The player's defence is scaled by 1.15 and twice the level is added: defence 1000 at
        // level 50 gives 1250 to compare with CommandDefense. index is one-based, so 0 or below
        // means no match.
        int index = -1;
        for (int i = showList.Count - 1; i >= 0; i--)
        {
            MonsterMInfo minfo = UnitySingleton<DataManager>.Instance.GetMonsterMapInfoByName(showList[i].orgname);
            if (minfo == null || minfo.bNormalMap == 0)
            {
                continue;
            }
            if (playerLv < minfo.CommandMinLevel)
            {
                continue;
            }
            if (palyerDef >= (UInt64)minfo.CommandDefense)
            {
                index = i + 1;
                break;
            }
        }
        // The start row is index minus 5 when the list has more than six entries, clamped at 0.
        // With 10 entries and a match at position 7, index is 8 and the start is 3, so entries 3
        // to 8 are shown with the match in the fifth row. Shorter lists always start at 0.
        int nn = 0;
        if (showList.Count > 0)
        {
            int ncc = 5;
            if (showList.Count > MaxItemNum && index > 0)
            {
                if (index - ncc <= 0)
                {
                    nn = 0;
                }
                else
                {
                    nn = index - ncc;
                }
            }
        }
        if (index <= 0)
        {
            index = 1;
        }
        if (showList.Count > 0)
        {
            ShowPointDetail(showList[index - 1]);
        }
        return nn;
    }

    /// <summary>
    /// Orders by ascending level; equal levels compare as 0.
    /// </summary>
    private int SortPoint(MonsterDistribute mdA, MonsterDistribute mdB)
    {
        if (mdA.level < mdB.level)
        {
            return -1;
        }
        else if (mdA.level == mdB.level)
        {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// 当前位置地图
    /// </summary>
    void ShowCurMap()
    {
        // Picks the small map from the queued ID, or else the player's map, loads its monster
        // list, and starts the texture load; the markers are placed later in OnMapTextureLoad,
        // once mapScale is known. The go-to-fight button shows only on the auto-fight map. The
        // destination call here uses the previous mapScale and is repeated after loading.
        tranCheck.localPosition = new Vector3(-469, 130, 0);
        curType = EUIMapType.CurMap;
        objWorldMap.SetActive(false);
        objCurMap.SetActive(true);
        //做兼容处理，万一从大地图过来不知道当前就是什么ID
        if (want_show_mapid != 0)
        {
            CurShowSmallMapID = want_show_mapid;
        }
        else
        {
            CurShowSmallMapID = SceneManager.CurMapID;
        }
        BtnGoToFight.SetActive(CurShowSmallMapID == UnitySingleton<DataManager>.Instance.GetPlayerCommandAutoFightMapID());
        MapMonsterInfo = UnitySingleton<DataManager>.Instance.GetMapMonsterInfo((int)CurShowSmallMapID);
        //目标位置 上次的目标位置
        SetDestinationShow(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetLastAutoMovePoint(out endPos), endPos);
        string str = UnitySingleton<SceneManager>.Instance.GetMapTextureName((int)CurShowSmallMapID);
        StartCoroutine(AssetBundleManager.loader.LoadTexture(str, OnMapTextureLoad));

        up_path = true;
    }

    /// <summary>
    /// Finishes the current-map view once the texture arrives. The texture and the player arrow are
    /// rotated by the region's RotationY, and the arrow appears only when the shown map is the
    /// player's map. Both scale factors are derived before any marker is redrawn. An unknown region
    /// returns before any marker is drawn; a null texture keeps the previous factors.
    /// </summary>
    private void OnMapTextureLoad(AssetBundleLoadAssetOperation loadOperation)
    {
        MapRegion mInfo = SceneManager.GetMapInfoByID((int)CurShowSmallMapID);
        if (mInfo == null)
        {
            return;
        }
        rotationY = mInfo.RotationY;
        InitComponent();
        mainFlag.localRotation = Quaternion.Euler(0, 0, rotationY);
        texCurMap.transform.localRotation = Quaternion.Euler(0, 0, rotationY);
        // A new material is created on every load.
        texCurMap.material = new UnityEngine.Material(Shader.Find("Unlit/Transparent Colored"));
        Texture texture = loadOperation.GetAsset<Texture>();
        texCurMap.mainTexture = texture;
        mainFlag.gameObject.SetActive(CurShowSmallMapID == SceneManager.CurMapID);
        //此处需要将地图大小重新调整到按钮大小
        if (texture != null)
        {
            UnityEngine.Vector2 v = UnitySingleton<SceneManager>.Instance.GetCurMapWH(mInfo.MapRouseID);
            realWidth = (int)v.x;
            realHeight = (int)v.y;
            mapTextureWidth = texture.width;
            mapTextureHeight = texture.height;
            // An 840 by 555 texture gives 840/720 ≈ 1.167 and 555/560 ≈ 0.991. The larger wins, so
            // realScale ≈ 0.857 and the widget becomes 720 by 475, keeping the aspect ratio inside
            // the box.
            float tx = (1.0f * mapTextureWidth) / (maxShowWidth);
            float ty = (1.0f * mapTextureHeight) / (maxShowHeight);
            realScale = 1f / (tx > ty ? tx : ty);

            // mapScale applies the same larger-ratio rule to the world size, so world coordinates
            // divided by it fall inside the display box.
            tx = (1.0f * realWidth) / (maxShowWidth);
            ty = (1.0f * realHeight) / (maxShowHeight);
            mapScale = tx > ty ? tx : ty;

            up_path = true;
            texCurMap.SetDimensions((int)(mapTextureWidth * realScale), (int)(mapTextureHeight * realScale));
            // With the bottom-left pivot, the texture's transform sits at its lower-left corner,
            // which is the origin that marker positions and the ClickMap offsets are measured
            // from.
            texCurMap.pivot = UIWidget.Pivot.BottomLeft;
            NGUITools.UpdateWidgetCollider(texCurMap.gameObject);
        }

        ShowCurMapAllPos();
        UpdateMainPos();
        //目标位置 上次的目标位置
        SetDestinationShow(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetLastAutoMovePoint(out endPos), endPos);
        ShowShapePos();
        HideBattleRes();
        ShowCurMapMList();
        //镇妖塔皇陵战资源
        if (SceneManager.NowInCrossBattlefield)
        {
            SetBattleRes();
            UpdateBattleRes();
        }
    }

    //目标点示意
    public void SetDestinationShow(bool bshow, UnityEngine.Vector3 pos)
    {
        // Always stores the destination and the flag, but touches the marker only while the window
        // is shown. World x and z become widget x,y by copying z into y and dividing by mapScale:
        // (400, 0, 300) with mapScale 1.111 lands at x 360, y 270.
        InitComponent();
        endPos = pos;
        showDestination = bshow;
        //目前如果当次没有显示不需要显示
        if (!showWindow)
        {
            return;
        }
        if (bshow)
        {
            tranGoWay.gameObject.SetActive(true);
            pos.y = pos.z;
            pos /= mapScale;
            //目标点
            tranGoWay.localPosition = pos;
        }
        else
        {
            tranGoWay.gameObject.SetActive(false);
        }
    }

    //去挂机点
    public void GoToFight()
    {
        // Sends the player toward the selected monster through FindRole, which also returns the
        // target position for the marker. When the shown map is not the player's map, the window
        // closes after ClearReOpenInfo.
        if (!string.IsNullOrEmpty(CurShowMonsterName))
        {
            UnityEngine.Vector3 pos = UnityEngine.Vector3.zero;
            UnitySingleton<PlayerManager>.Instance.MainPlayer.FindRole(CurShowMonsterName, out pos, true);
            SetDestinationShow(true, pos);
            if (CurShowSmallMapID != SceneManager.CurMapID)
            {
                ClearReOpenInfo();
                Hide();
            }
        }
    }

    #region 点击地图 执行移动相关
    /// <summary>
    /// Turns a tap on the minimap into a move order, and works only on the player's current map.
    /// Helper.RotatePoint receives the touch, a reference point half the widget size away from the
    /// map's screen origin, and rotationY. The result minus the origin, times mapScale and divided
    /// by Global.ScreenScale and the window's UIData scale, gives world x and z. A tap 180 pixels
    /// right of the origin, with both scales 1 and mapScale 1.111, gives x 200.
    /// </summary>
    public void ClickMap()
    {
        if (CurShowSmallMapID != SceneManager.CurMapID)
        {
            return;
        }
        UnityEngine.Vector2 screenPos = UICamera.currentTouch.pos;
        float scale = 1;
        UIData uidata = this.gameObject.GetComponent<UIData>();
        if (uidata != null)
        {
            scale = uidata.Scale.x;
        }
        uidata = null;

        //地图左下角屏幕坐标
        UnityEngine.Vector3 leftDown = (Vector2)UnitySingleton<UIManager>.Instance.GetCameraUI().WorldToScreenPoint(texCurMap.transform.position);
        //地图右上角屏幕坐标
        Vector2 rightUp = (Vector2)(leftDown + new Vector3(texCurMap.width / 2f, texCurMap.height / 2f, 0) * Global.ScreenScale * scale);
        UnityEngine.Vector2 pp = new UnityEngine.Vector2(rightUp.x, rightUp.y);
        screenPos = Helper.RotatePoint(pp, rotationY, screenPos);

        screenPos = (screenPos - new Vector2(leftDown.x, leftDown.y)) * mapScale / Global.ScreenScale / scale;

        //临时修改 为寻路选择的时候不从使寻路结束后的点到玩家
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetAutoFight(false, true);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.bMiniMapFinWay = true;
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetMoveEndPointV2(screenPos);
        UnitySingleton<DataManager>.Instance.bNomalSkill = false;

        SetDestinationShow(true, new Vector3(screenPos.x, 1.0f, screenPos.y));
    }
    #endregion
    #region 主角显示实时坐标
    /// <summary>
    /// Moves the player arrow to the player's position on the current small map; it returns when
    /// there is no player or when another map is shown. z is fixed at -30.
    /// </summary>
    private void UpdateMainPos()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }
        if (CurShowSmallMapID != SceneManager.CurMapID)
        {
            return;
        }
        UnityEngine.Vector3 position = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition();
        position.y = position.z;
        position /= mapScale;
        position.z = -30;
        mainFlag.localPosition = position;
        //面板方向
        float angle = Vector3.Angle(UnitySingleton<PlayerManager>.Instance.MainPlayer.transform.forward, Vector3.forward);
        // Vector3.Angle is unsigned, from 0 to 180, so a facing with positive x is mirrored to 360
        // - angle to cover the full circle: facing +x gives 90 and then 270, while facing -x stays
        // at 90.
        angle = UnitySingleton<PlayerManager>.Instance.MainPlayer.transform.forward.x > 0 ? 360 - angle : angle;
        mainFlag.localRotation = Quaternion.Euler(0f, 0f, angle);
        // The destination marker is hidden once the player is no longer auto-moving.
        if (!UnitySingleton<PlayerManager>.Instance.MainPlayer.bAutoMove && showDestination)
        {
            SetDestinationShow(false, UnityEngine.Vector3.zero);
        }
    }
    #endregion
    #region 路线选择界面
    /// <summary>
    /// Copy of the received line list that ShowPage pages through five entries at a time.
    /// </summary>
    List<FLine> showLineList = new List<FLine>();
    /// <summary>
    /// 服务器来的线路信息
    /// </summary>
    /// <param name="fLines"></param>
    public void SetFLineData(FLine[] fLines)
    {
        // The line root shows only when lines were sent. The page count is the ceiling of the
        // count over 5: 12 lines give 2 full pages plus 1, so 3. With no lines, maxPage is 0 and
        // page 1 shows only hidden buttons.
        objLine.SetActive(fLines.Length > 0);
        showLineList.Clear();
        for (int i = 0; i < fLines.Length; i++)
        {
            showLineList.Add(fLines[i]);
        }
        maxPage = showLineList.Count / itemNum;
        if ((showLineList.Count % itemNum) != 0)
        {
            maxPage++;
        }
        curPage = 1;
        ShowPage(curPage);
    }

    /// <summary>
    /// 显示当前页数
    /// </summary>
    /// <param name="page"></param>
    public void ShowPage(int page)
    {
        // Button i shows entry 5*(page-1)+i, or hides past the end of the list: page 3 of 12 lines
        // shows entries 10 and 11 and hides three buttons.
        curPage = page;
        int lineCount = showLineList.Count;
        for (int i = 0; i < itemNum; i++)
        {
            if (((itemNum * (curPage - 1)) + i) > lineCount - 1)
            {
                itemLines[i].Hide();
            }
            else
            {
                itemLines[i].SetData(showLineList[(itemNum * (curPage - 1)) + i]);
            }
        }
    }

    /// <summary>
    /// 当前页需向前翻或向后翻
    /// </summary>
    private void SetLinePangeC()
    {
        // Takes the static PageType request once per fixed step: 1 steps back and 2 steps forward,
        // wrapping between 1 and maxPage, so going back from page 1 of 3 lands on page 3. With one
        // page or none the request is dropped; PageType is reset to 0 in every case.
        if (PageType > 0)
        {
            if (maxPage > 1)
            {
                int pageNnew = curPage;
                if (PageType == 1)
                {
                    pageNnew--;
                    if (pageNnew < 1)
                    {
                        pageNnew = maxPage;
                    }
                    ShowPage(pageNnew);
                }
                else if (PageType == 2)
                {
                    pageNnew++;
                    if (pageNnew > maxPage)
                    {
                        pageNnew = 1;
                    }
                    ShowPage(pageNnew);
                }
            }
            PageType = 0;
        }
    }

    /// <summary>
    /// Zero-based index of the line button chosen in _OnClick and read by GoOtherLine after
    /// confirmation; it is -1 when the tapped line is the one already in use.
    /// </summary>
    int GoItemN = -1;
    //上一页下一页标记
    public static int PageType = 0;
    //当前页与最多页数记录
    int curPage = 1;
    /// <summary>
    /// Set by SetFLineData; SetLinePangeC wraps the page number within it.
    /// </summary>
    int maxPage = 1;

    /// <summary>
    /// 点击某个Item切换线路
    /// </summary>
    public void GoOtherLine()
    {
        // Requests the room of the chosen line button. It is called from the confirmation callback
        // after _OnClick has set GoItemN.
        MSGC2S_CHANGESWITCH msg = new MSGC2S_CHANGESWITCH();
        msg.nMapid = SceneManager.msgRgnenter.nMapID;
        msg.nRegionid = SceneManager.msgRgnenter.nMapID;
        msg.nRoomid = itemLines[GoItemN].nRoomid;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }


    #endregion
    #region 标记
    /// <summary>
    /// 地图上显示所有标记信息，囚车，镖车，采集物，传送门，王宫门等
    /// </summary>
    public void ShowShapePos()
    {
        // Draws every shape marker stored under every key of mapShapePos, using the same grow-only
        // pool as the monster dots. Type 1 gets a still sprite, types 2 to 4 share a spinning
        // sprite, and any other type gets an empty sprite name.
        InitComponent();
        List<ShapePos> posList = new List<ShapePos>();
        foreach (int key in UnitySingleton<DataManager>.Instance.mapShapePos.Keys)
        {
            for (int i = 0; i < UnitySingleton<DataManager>.Instance.mapShapePos[key].Count; i++)
            {
                posList.Add(UnitySingleton<DataManager>.Instance.mapShapePos[key][i]);
            }
        }
        int itemNumber = tranShapePos.childCount;
        int realmN = posList.Count;
        //初始化数量不够时需要补充
        if (itemNumber < realmN)
        {
            int addN = realmN - itemNumber;
            for (int i = 0; i < addN; i++)
            {
                GameObject go = UnityEngine.Object.Instantiate(tranShapePos.GetChild(0).gameObject);
                go.transform.parent = tranShapePos;
                go.transform.localScale = UnityEngine.Vector3.one;
            }
        }
        itemNumber = tranShapePos.childCount;
        for (int i = 0; i < itemNumber; i++)
        {
            if (i >= posList.Count)
            {
                tranShapePos.GetChild(i).gameObject.SetActive(false);
            }
            else
            {
                ShapePos data = posList[i];
                //显示位置
                UnityEngine.Vector3 pos = new UnityEngine.Vector3(data.fPos_x, data.fPos_z, 0f);
                pos /= mapScale;
                // Each reused slot first stops its tween and resets its rotation, so a slot that
                // spun for an earlier marker does not keep spinning for a still one.
                TweenRotation tween = Helper.TryGetComponent<TweenRotation>(tranShapePos.GetChild(i).gameObject);
                tween.enabled = false;
                tranShapePos.GetChild(i).localRotation = Quaternion.identity;
                tranShapePos.GetChild(i).localPosition = pos;
                tranShapePos.GetChild(i).gameObject.SetActive(true);
                string sprname = string.Empty;
                switch (data.nType)
                {
                    case 1:
                        sprname = "Goods_00125";//囚车
                        break;
                    case 2://镀神门
                    case 3://采集物
                    case 4://传送门
                        sprname = "xiaomofamen";
                        //旋转
                        tween.from = Vector3.zero;
                        // A looping 2-second tween from 0 to 360 degrees about z gives one full
                        // turn every 2 seconds.
                        tween.to = new Vector3(0, 0, 360);
                        tween.duration = 2f;
                        tween.style = UITweener.Style.Loop;
                        tween.ResetToBeginning();
                        tween.enabled = true;
                        break;
                }
                tranShapePos.GetChild(i).GetComponent<UISprite>().spriteName = sprname;
            }
        }
    }
    #endregion
    #region 镇妖塔皇陵战资源

    /// <summary>
    /// Loads the battle layout for the shown map and shows one neutral marker per resource, up to
    /// five, placed at posX and posY divided by mapScale. HideBattleRes runs before this in
    /// OnMapTextureLoad, so unused markers stay hidden.
    /// </summary>
    public void SetBattleRes()
    {
        curBattleInfo = UnitySingleton<DataManager>.Instance.GetBattleResInfo((int)CurShowSmallMapID);
        if (curBattleInfo == null)
        {
            return;
        }
        for (int i = 0; i < battleRes.Length; i++)
        {
            //初始为矿区，逐渐变成战争资源
            if (i < curBattleInfo.list.Count)
            {
                battleRes[i].gameObject.SetActive(true);
                //显示矿区图片
                battleRes[i].spriteName = curBattleInfo.list[i].neutralIcon;
                //显示位置 
                battleRes[i].transform.localPosition = new UnityEngine.Vector3(curBattleInfo.list[i].posX / mapScale, curBattleInfo.list[i].posY / mapScale, 0f);
            }
        }
    }

    void HideBattleRes()
    {
        for (int i = 0; i < battleRes.Length; i++)
        {
            battleRes[i].gameObject.SetActive(false);
        }
        battleTank.gameObject.SetActive(false);
    }

    /// <summary>
    /// Picks each resource's icon from battleResState: a missing state or 0 gives the neutral icon,
    /// 1 the red one and 2 the blue one; any other state sets an empty sprite name.
    /// </summary>
    public void UpdateBattleRes()
    {
        if (curBattleInfo == null)
        {
            return;
        }
        //先刷新战争资源
        for (int i = 0; i < curBattleInfo.list.Count; i++)
        {
            int state = 0;
            if (UnitySingleton<DataManager>.Instance.battleResState.ContainsKey(curBattleInfo.list[i].id))
            {
                state = UnitySingleton<DataManager>.Instance.battleResState[curBattleInfo.list[i].id];
            }
            string icon = string.Empty;
            switch (state)
            {
                case 0:
                    icon = curBattleInfo.list[i].neutralIcon;
                    break;
                case 1:
                    icon = curBattleInfo.list[i].redIcon;
                    break;
                case 2:
                    icon = curBattleInfo.list[i].blueIcon;
                    break;
            }
            battleRes[i].spriteName = icon;
        }
    }


    //获得战车位置坐标数据
    public void UpdateTankPos(float posX, float posY, int state)
    {
        // Shows the vehicle marker with the sprite for state 0, 1 or 2; other states keep the
        // previous sprite. The position is divided by mapScale like every other marker.
        battleTank.gameObject.SetActive(true);
        switch (state)
        {
            case 0:
                battleTank.spriteName = "zhanche";
                break;
            case 1:
                battleTank.spriteName = "redcar";
                break;
            case 2:
                battleTank.spriteName = "bluecar";
                break;
        }

        battleTank.transform.localPosition = new UnityEngine.Vector3(posX / mapScale, posY / mapScale, 0f);
    }

    #endregion
    /// <summary>
    /// Confirmation callback for the line-change dialog: OK sends the switch and closes the window,
    /// and any other button or message type does nothing.
    /// </summary>
    public void OnEvnetSend(MessageDisposType mType, bool bCheck, EBtnType Event)
    {
        switch (mType)
        {
            case MessageDisposType.GO_OTHER_LINE:
                if (Event == EBtnType.OK)
                {
                    GoOtherLine();
                    Hide();
                }
                break;
        }
    }

    /// <summary>
    /// Countdown in seconds between player arrow updates, reset to 1 after each update.
    /// </summary>
    float UpdateTime = 1.0f;
    /// <summary>
    /// 主角位置信息
    /// </summary>
    public void FixedUpdate()
    {
        // Polls static flags set elsewhere and runs the matching refresh. In FixedUpdate,
        // Time.deltaTime returns the fixed step, so the arrow moves about once per second. The
        // BiaoChe, path, boss, hide and random boss flags are cleared before acting, so one
        // request causes one redraw.
        UpdateTime -= UnityEngine.Time.deltaTime;
        if (UpdateTime <= 0.01)
        {
            UpdateTime = 1.0f;
            UpdateMainPos();
        }
        if (refreshBiaoChe)
        {
            refreshBiaoChe = false;
            ShowBiaoChePos();
        }
        //自动寻路路线转换
        if (up_path)
        {
            up_path = false;
            UpdatePath();
        }
        //世界Boss
        if (refreshMapBoss)
        {
            refreshMapBoss = false;
            UpdateMonsterBossState();
        }

        if (refreshBattleRes)
        {
            UpdateBattleRes();
        }
        SetLinePangeC();
        //全局关闭当前地图
        if (hideMap)
        {
            hideMap = false;
            Hide();
        }
        //跨服随机BOSS位置
        if (IsRefreshRanBoss)
        {
            IsRefreshRanBoss = false;
            SetRanBossShow();
        }
    }
    /// <summary>
    /// 其他情况具体到一个MapItem的点击
    /// </summary>
    /// <param name="pos"></param>
    private void _clickItem(int pos)
    {
        // pos is the zero-based row. That row's monster becomes the detail selection, and all rows
        // then re-check their highlight.
        ShowPointDetail(items[pos].GetMDB());
        CheckAllMyItem();
    }

    /// <summary>
    /// Routes taps by widget name. Item_Map_N picks a list row, Travel_N selects world region N and
    /// may transfer at once, and Btn_LineN asks to confirm a line change. The fixed names switch
    /// views, close the window, walk or transfer. Numeric suffixes are one-based, and a suffix that
    /// fails to parse gives 0 and is ignored, except for Btn_Line, which uses int.Parse.
    /// </summary>
    public void _OnClick(string name)
    {
        if (name.StartsWith("Item_Map_"))
        {
            int i = 0;
            int.TryParse(name.Replace("Item_Map_", string.Empty), out i);
            if (i > 0)
            {
                _clickItem(i - 1);
            }
        }
        else if (name.StartsWith("Travel_"))
        {
            int i = 0;
            int.TryParse(name.Replace("Travel_", string.Empty), out i);
            if (i > 0)
            {
                Transform tran = tranMapBg.transform.FindChild("Select/Select_" + i);
                if (tran != null)
                {
                    tranSelect.gameObject.SetActive(true);
                    tranSelect.localPosition = tran.localPosition;
                }
                ShowWorldMapInfo(i);
            }
        }
        else if (name.StartsWith("Btn_Line"))
        {
            //跳转到其他线路
            GoItemN = int.Parse(name.Replace("Btn_Line", string.Empty)) - 1;
            // A tap on the line already in use resets GoItemN and opens no dialog.
            if (itemLines[GoItemN].nRoomid != SceneManager.msgRgnenter.nRegionID)
            {
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(100069), itemLines[GoItemN].nIndex), MessageDisposType.GO_OTHER_LINE, OnEvnetSend);
            }
            else
            {
                GoItemN = -1;
            }
        }
        else
        {
            switch (name)
            {
                case "Btn_Current":
                    //切换到当前地图类型
                    ChangeType(EUIMapType.CurMap);
                    break;
                case "Btn_World":
                    //世界地图 
                    //副本地图不可打开世界地图
                    if (CanShowWorldMap())
                    {
                        ChangeType(EUIMapType.WorldMap);
                    }
                    else
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100442));//打开世界地图失败
                    }
                    break;
                case "Btn_Closemap":
                    Hide();
                    break;
                case "Btn_XunLu":
                    //寻路到某地图 
                    GoMap();
                    break;
                case "Btn_Chuansong":
                    //传送
                    ChuanSong();
                    break;
            }
        }
    }

    /// <summary>
    /// Refuses the world view in each of the listed scene types and allows it in every other type.
    /// </summary>
    bool CanShowWorldMap()
    {
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_FAMILY)
        {
            return false;
        }
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_FVE)
        {
            return false;
        }
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_LEADERWAR)
        {
            return false;
        }
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_THOUSANDTOWERS)
        {
            return false;
        }
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_CRYSTALMARK)
        {
            return false;
        }
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_TANKBATTLE)
        {
            return false;
        }
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NORMALCOPY)
        {
            return false;
        }
        if (SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_LOADBALANCE)
        {
            return false;
        }
        if (SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_DIMEN)
        {
            return false;
        }
        if (SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_SPECIALCOPY)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Type 1 queues the current-map view of the player's auto-fight map and writes that map ID
    /// back into SpecialType2. Any other value is cast to a view type with map ID 0, which means
    /// the player's own map on the next opening.
    /// </summary>
    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        if (gwInfo.SpecialType == 1)
        {
            //寻路到正常地图
            gwInfo.SpecialType2 = UnitySingleton<DataManager>.Instance.GetPlayerCommandAutoFightMapID();//主地图
            SetType(EUIMapType.CurMap, (uint)gwInfo.SpecialType2);
        }
        else
        {
            //寻路到特殊地图
            SetType((EUIMapType)gwInfo.SpecialType, 0);
        }
    }
}
