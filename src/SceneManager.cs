/*
 * Drives scene changes and answers map-config lookups for the rest of the client. LoadScene always
 * passes through the "loading" scene before the requested one. Each arrival sets
 * CurClientSceneType, whose setter runs OnChangeClientSceneType: it tears down the previous scene
 * on the way into loading and builds the map state when a map arrives. Map entry reads the stored
 * msgRgnenter message, sets CurServerSceneType (whose setter runs the server-type exit handling),
 * and then applies entry behaviour for the new type. All state is static and shared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneManager : UnitySingleton<SceneManager>, IManager
{
    public const int XuWuMapID = 904;
    /// <summary>
    /// Assigned only in OnMapConfigLoadEnd. Every map lookup below dereferences it, so the map
    /// config must have finished loading before any of them is called.
    /// </summary>
    private static GameMaps MapList;
    /// <summary>
    /// The last region-entry message, read by InitMapHighInfo, InitCurSceneInfo and LoadLevel. It
    /// must be set before a map scene arrives: InitMapHighInfo tolerates null, but InitCurSceneInfo
    /// reads its fields directly.
    /// </summary>
    public static MSGS2C_RGNENTER msgRgnenter;
    public static uint CurRegionID = 0;
    public static uint CurMapID;
    /// <summary>
    /// Holds the map ID from before the latest entry; InitCurSceneInfo copies CurMapID here before
    /// overwriting it.
    /// </summary>
    public static uint LastMapID;
    public static int CurMapLine = 0;
    
    public static int curAreaID;

    public static MapRegion CurMapInfo;

    public static bool NeedCheckTip = false;

    public static SceneInfo CurSceneInfo = new SceneInfo();
    /// <summary>
    /// Keyed by asset name as loaded in Load_Map. Lookups append "_client" to the scene name, so a
    /// scene's asset must be named "&lt;scene&gt;_client" to be found.
    /// </summary>
    private static Dictionary<string, SceneInfo_Clinet> sceneInfo = new Dictionary<string, SceneInfo_Clinet>();

    public static float CurMapRotationY = 0;    

    public static Dictionary<string, int> RegionValue = new Dictionary<string, int>();
    private static ClientSceneType curClientSceneType = ClientSceneType.SCENE_START;
    /// <summary>
    /// The client scene type of the level being loaded. It is computed at the start of LoadLevel
    /// and applied only after the level finishes loading.
    /// </summary>
    private static ClientSceneType tempClientSceneType = ClientSceneType.SCENE_START;
    public static ServerSceneType preServerSceneType = ServerSceneType.EMPTY;
    private static ServerSceneType curServerSceneType = ServerSceneType.EMPTY;

	public void LoadMapList()
	{
		UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadData("maps", Load_Map));
	}

    /// <summary>
    /// Stores each loaded object under its name; a later object with the same name replaces an
    /// earlier one. The shared counter is bumped once per batch, whatever the batch size.
    /// </summary>
    void Load_Map(Object[] oo)
    {
        for (int i = 0; i < oo.Length; ++i)
        {
            sceneInfo[oo[i].name] = oo[i] as SceneInfo_Clinet;
        }

        DataManager.unity3dCount++;
    }  

    public List<MapRegion> getAllMapInfo()
    {
        return MapList.MapsInfo;
    }

    /// <summary>
    /// The `as` cast yields null if the asset is not a GameMaps, which leaves every later lookup
    /// without a list.
    /// </summary>
    public void OnMapConfigLoadEnd(Object text)
    {
        MapList = text as GameMaps;
    }

    public void CheckFlyByLV(int lv)
    {
        MapList.CheckFlyID(lv);
    }
    /// <summary>
    /// Linear scan that returns the first entry with a matching ID. This is the only lookup here
    /// that logs a miss; the per-field getters below return 0, an empty string, null or false
    /// instead.
    /// </summary>
    public static MapRegion GetMapInfoByID(int mapid)
    {
        for (int i = 0; i < MapList.MapsInfo.Count; ++i)
        {
            if (MapList.MapsInfo[i].MapID == mapid)
            {
                return MapList.MapsInfo[i];
            }
        }
        if (LOG.LogError) Debug.LogError("Not found this map ID: " + mapid);
        return null;
    }
    public static string GetMapUnlockInfoByID(int mapid)
    {
        for (int i = 0; i < MapList.MapsInfo.Count; ++i)
        {
            if (MapList.MapsInfo[i].MapID == mapid)
            {
                return MapList.MapsInfo[i].UnlockElder;
            }
        }
        return string.Empty;
    }
    private static MapRegion GetCurMapInfo()
    {
        return GetMapInfoByID((int)CurMapID);
    }

    private static float GetMapRotationY()
    {
        for (int i = 0; i < MapList.MapsInfo.Count; ++i)
        {
            if (MapList.MapsInfo[i].MapID == CurMapID)
            {
                return MapList.MapsInfo[i].RotationY;
            }
        }
        return 0;
    }

    /// <summary>
    /// This and the getters after it share one pattern: they take the first MapsInfo entry whose
    /// MapID matches and return one field of it. A missing ID yields the type's neutral value,
    /// which callers cannot tell apart from a configured zero.
    /// </summary>
    public int GetReviveTypeByID(int mapID)
    {
        for (int i = 0; i < MapList.MapsInfo.Count; ++i)
        {
            if (MapList.MapsInfo[i].MapID == mapID)
            {
                return MapList.MapsInfo[i].ReviveType;
            }
        }
        return 0;
    }
    //获取离开提示
    public int GetMapRoomOutTipDes(int mapID)
    {
        for (int i = 0; i < MapList.MapsInfo.Count; ++i)
        {
            if (MapList.MapsInfo[i].MapID == mapID)
            {
                return MapList.MapsInfo[i].RoomOutDes;
            }
        }
        return 0;
    }

    public string GetMapTextureName(int mapID)
    {
        for (int i = 0; i < MapList.MapsInfo.Count; ++i)
        {
            if (MapList.MapsInfo[i].MapID == mapID)
            {
                return MapList.MapsInfo[i].MapTexture;
            }
        }
        return string.Empty;
    }
    //判断地图的类型
    public int GetMapType(int mapid)
    {
        for (int i = 0; i < MapList.MapsInfo.Count; ++i)
        {
            if (MapList.MapsInfo[i].MapID == mapid)
            {
                return MapList.MapsInfo[i].Rlist.regioninfo.MapType;
            }
        }
        return 0;
    }
    //判断地图是否自动寻路
    public int GetMapFindWay(int mapid)
    {
        for (int i = 0; i < MapList.MapsInfo.Count; ++i)
        {
            if (MapList.MapsInfo[i].MapID == mapid)
            {
                return MapList.MapsInfo[i].Rlist.regioninfo.bAutoFindWay;
            }
        }
        return 0;
    }//判断地图是否小地图显示目标
    /// <summary>
    /// The result is inverted: a stored bShowTarget of 0 gives true, and any other value gives
    /// false, as does an unknown map.
    /// </summary>
    public bool GetMapShowTarget(int mapid)
    {
        for (int i = 0; i < MapList.MapsInfo.Count; ++i)
        {
            if (MapList.MapsInfo[i].MapID == mapid)
            {
                return MapList.MapsInfo[i].Rlist.regioninfo.bShowTarget == 0;
            }
        }
        return false;
    }
    public LeftSpecialShowInfo GetSpeShowInfo(int mapid)
    {
        for (int i = 0; i < MapList.MapsInfo.Count; ++i)
        {
            if (MapList.MapsInfo[i].MapID == mapid)
            {
                return MapList.MapsInfo[i].LeftSpeShowInfo;
            }
        }
        return null;
    }
    public int GetMapName(int mapid)
    {
        for (int i = 0; i < MapList.MapsInfo.Count; ++i)
        {
            if (MapList.MapsInfo[i].MapID == mapid)
            {
                return MapList.MapsInfo[i].MapName;
            }
        }
        return 0;
    }
    /// <summary>
    /// Resolves the stored Maptipid through DataManager's string table, so it returns display text
    /// rather than an ID.
    /// </summary>
    public string GetMapTipName(int mapid)
    {
        for (int i = 0; i < MapList.MapsInfo.Count; ++i)
        {
            if (MapList.MapsInfo[i].MapID == mapid)
            {
                return UnitySingleton<DataManager>.Instance.GetString(MapList.MapsInfo[i].Maptipid);
            }
        }
        return string.Empty;
    }

    //获取对应地图的战斗帮助
    public int GetMapBattleHelpID(int mapid)
    {
        for (int i = 0; i < MapList.MapsInfo.Count; ++i)
        {
            if (MapList.MapsInfo[i].MapID == mapid)
            {
                return MapList.MapsInfo[i].BattleHelpID;
            }
        }
        return 0;
    }

    public static int MapElderID
    {
        get;
        private set;
    }

    /// <summary>
    /// This is the only way to change MapElderID, and it also raises UILeft_new.up_elder_show on
    /// every call, even when the ID is unchanged.
    /// </summary>
    public static void SetMapElderID(int id)
    {
        MapElderID = id;
        UILeft_new.up_elder_show = true;
    }

    /// <summary>
    /// The scene name comes from the message's nMapResID, not from nMapID. When no
    /// "&lt;name&gt;_client" asset was loaded, it logs the problem and shows a message box built
    /// from string 160041. CurSceneInfo then keeps the previous map's data.
    /// </summary>
    static void InitMapHighInfo()
    {
        string sceneName = string.Empty;

        if (msgRgnenter != null)
        {
            sceneName = UnitySingleton<DataManager>.Instance.GetMapNameByID(msgRgnenter.nMapResID);            
        }
        
        if (sceneInfo.ContainsKey(sceneName + "_client"))
        {
            CurSceneInfo.Init(sceneInfo[sceneName + "_client"]);
        }
        else
        {
            if (LOG.LogError) Debug.LogError("高度信息错误:" + sceneName);
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.Format(160041, sceneName), MessageDisposType.NULL, null, null);
        }
    }


    /// <summary>
    /// The width and height come from the loaded client scene asset's walkSetting, looked up by the
    /// given map ID. A missing asset gives Vector2.zero. The name is resolved only once a
    /// region-entry message has been stored.
    /// </summary>
    public Vector2 GetCurMapWH(int MapID)
    {
        string sceneName = string.Empty;
        
        if (msgRgnenter != null)
        {
            sceneName = UnitySingleton<DataManager>.Instance.GetMapNameByID(MapID);      
        }
       
        if (sceneInfo.ContainsKey(sceneName + "_client"))
        {
            return new Vector2(sceneInfo[sceneName + "_client"].walkSetting.SceneWidth, sceneInfo[sceneName + "_client"].walkSetting.SceneHeight);
        }
        else
        {
            if (LOG.LogError) Debug.LogError("高度信息错误:" + sceneName);
            return Vector2.zero;
        }
    }

    /// <summary>
    /// Runs when a map scene replaces the loading scene. Inside it, CurClientSceneType still
    /// reports the old type, because the setter assigns the new value only after its handler
    /// returns.
    /// </summary>
    static void InitCurSceneInfo()
    {       
        InitMapHighInfo();


        CurRegionID = (uint)msgRgnenter.nRegionID;
        // The order matters: LastMapID must be copied before CurMapID is overwritten, so TryGuide
        // receives the map being left, not the one being entered.
        LastMapID = CurMapID;
        UISkillGuide.TryGuide((int)LastMapID);
        // 控制帮助信息
        CurMapID = (uint)msgRgnenter.nMapID;
        CurMapLine = msgRgnenter.switchid;

        UnitySingleton<PlayerManager>.Instance.SetLight(CurMapID);

        // Assigning through the property runs OnChangeServerSceneType first. That is where
        // NeedFindWayOnChangeScene is decided, so this has to happen before it is read further
        // down.
        CurServerSceneType = (ServerSceneType)msgRgnenter.usage;
        if (CurServerSceneType != ServerSceneType.EMPTY) VoiceManager.sdk.TryEnterChannel(EVoiceChannel.ZhanChang, msgRgnenter.nRegionID.ToString());

       
        GameObject cameraPlayer = GameObject.FindWithTag("MainCamera");
        if (cameraPlayer != null)
        {
            cameraPlayer.transform.localPosition = new Vector3(msgRgnenter.mindis, msgRgnenter.cHAngle, msgRgnenter.cVAngle);
        }

        CurMapRotationY = GetMapRotationY();
        // Both values depend on CurMapID, which must already hold the new map's ID at this point.
        CurMapInfo = GetCurMapInfo();
        // GetCurMapInfo returns null when CurMapID is not in the map list; the map-specific steps
        // below are skipped in that case and the rest of scene setup still runs.
        if (CurMapInfo != null && CurMapInfo.SoundID != 0)
        {
            UnitySingleton<SoundManager>.Instance.PlaySound(CurMapInfo.SoundID, true);
        }
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.ShowMain(msgRgnenter.fX, msgRgnenter.fZ);
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetAutoFight(false);
        }

        UnitySingleton<UIManager>.Instance.ShowServerTypeUI();
        UnitySingleton<UIManager>.Instance.UpdateTeam();
        if (CurMapInfo != null)
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIMapTip);
        PlayerState.SetState(EPlayerState.Fight);
        // Find-way resumes only when the type left was not a room type, as decided in
        // OnChangeServerSceneType. For example, leaving a NORMALCOPY room leaves the flag false
        // and skips these calls.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null && NeedFindWayOnChangeScene)
        {            
            UnitySingleton<PlayerManager>.Instance.MainPlayer.CheckAutoFindWay();
            UnitySingleton<PlayerManager>.Instance.MainPlayer.FindNextWay();
        }


        UnitySingleton<DataManager>.Instance.mapShapePos.Clear();
        MyScriptController.SetRegionChange();

        // The area width and height come from the map's region info and are applied on every map
        // entry found in the map list, replacing the values of the previous map.
        if (CurMapInfo != null)
        {
            MySingleton<ObjectManager>.Instance.nAreaWidth = CurMapInfo.Rlist.regioninfo.AreaWidth;
            MySingleton<ObjectManager>.Instance.nAreaHigth = CurMapInfo.Rlist.regioninfo.AreaHigth;
        }
 
        // Sent only after all the local setup above, followed by the entry behaviour for the new
        // server type.
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LOADRESCOMPLETE>();
        OnEnterSpeicalServerType();
	}

    /// <summary>
    /// Runs after CurServerSceneType already holds the new type. Without a main player it returns
    /// at once, which also skips the statue, room-finish and guide steps below.
    /// </summary>
    static void OnEnterSpeicalServerType()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null) return;
        UnitySingleton<PlayerManager>.Instance.MainPlayer.MoveUpEnd();   //清除总部及涿光台上飞效果

        if (CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NEWARENA)
        {           
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetBanMove();
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetBanSkill();
            // Both arena types ban movement and skills and call PlayerMoveUp with the same values;
            // only this call passes the extra argument. Leaving NEWARENA through
            // OnChangeServerSceneType restores movement and skills.
            UnitySingleton<PlayerManager>.Instance.MainPlayer.PlayerMoveUp(90.4f, 96.4f, 2.2f, 1);
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIArena_Top);
        }
        else if (CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetBanMove();
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetBanSkill();
            UnitySingleton<PlayerManager>.Instance.MainPlayer.PlayerMoveUp(90.4f, 96.4f, 2.2f);
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIKfBattleField_Top);
        }
        else if(CurServerSceneType == ServerSceneType.REGIONAI_TYPE_PVP)
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIArenaPVP_Top);
            UnitySingleton<UIManager>.Instance.ShowExpDD();
        }

        // This reads the backing field rather than the property; both hold the same value here.
        if (curServerSceneType == ServerSceneType.REGIONAI_TYPE_THOUSANDTOWERS)
        {
            LocalSetting.SetOnlineSetting("KEY_Not_EnterThousand", 1);
        }

        // On this map, a snapshot is requested only while PlayerManager holds no ArenaStatue.
        // Entering any other map clears the statue, so the next visit requests it again.
        if (CurMapID == 401)
        {
            if (UnitySingleton<PlayerManager>.Instance.ArenaStatue == null)
            {
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NEWARENA_GETSNAPDATA>();
            }
        }
        else
        {
            UnitySingleton<PlayerManager>.Instance.ClearArenaStatue();
        }

        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIRoom_Finish);
        // In these three types, the first queued guide is reopened. It is not removed from the
        // queue here.
        if (CurServerSceneType == ServerSceneType.EMPTY ||
            CurServerSceneType == ServerSceneType.REGIONAI_TYPE_FAMILY ||
            CurServerSceneType == ServerSceneType.REGIONAI_TYPE_UNCHARTED)
        {
            if (UnitySingleton<DataManager>.Instance.GuideQueue.Count > 0)
            {
                UnitySingleton<UIManager>.Instance.OnGuideIndex(UnitySingleton<DataManager>.Instance.GuideQueue[0], false);
            }
        }
    }

    public static bool NowInCrossBattlefield { get { return IsCrossBattle(CurServerSceneType); } }
    /// <summary>
    /// PVP appears in this list and also has its own UI handling. The chat channel switching in
    /// OnChangeServerSceneType depends on this set.
    /// </summary>
    public static bool IsCrossBattle(ServerSceneType type)
    {
        return type == ServerSceneType.REGIONAI_TYPE_TANKBATTLE ||
                type == ServerSceneType.REGIONAI_TYPE_CRYSTALMARK ||
                type == ServerSceneType.REGIONAI_TYPE_PVP;
    }
    public static bool CurrTypeIsRoom { get { return IsRoomType(CurServerSceneType); } }
    /// <summary>
    /// Room types make OnChangeServerSceneType turn off the automatic find-way for the next map
    /// entry.
    /// </summary>
    public static bool IsRoomType(ServerSceneType type)
    {
        if (type == ServerSceneType.REGIONAI_TYPE_NORMALCOPY ||
           type == ServerSceneType.REGIONAI_TYPE_DEVILLACEY ||
           type == ServerSceneType.ROOM_USAGE_MAGICPORTAL ||
           type == ServerSceneType.ROOM_USAGE_LOADBALANCE ||
           type == ServerSceneType.REGIONAI_TYPE_NORMALBATTLE ||
           type == ServerSceneType.ROOM_USAGE_SPECIALCOPY ||
           type == ServerSceneType.ROOM_USAGE_DIMEN)
        {
            return true;
        }
        return false;
    }

    public static bool IsKFTradeWarType { get { return CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_LEAGUE_WAR; } }

    public static bool IsDontCheckSceneType
    {
        get
        {
            return CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NEWARENA ||
                CurServerSceneType == ServerSceneType.REGIONAI_TYPE_CRYSTALMARK ||
                CurServerSceneType == ServerSceneType.REGIONAI_TYPE_TANKBATTLE ||
                CurServerSceneType == ServerSceneType.REGIONAI_TYPE_PVP ||
                CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA ||
                CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND ||
                CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_LEAGUE_WAR;
        }
    }

    /// <summary>
    /// Unknown region names read as 0, the same as a stored 0.
    /// </summary>
    public static int GetSceneRegionValue(string regionName)
    {
        if (RegionValue.ContainsKey(regionName))
        {
            return RegionValue[regionName];
        }
        return 0;
    }

    public static ClientSceneType CurClientSceneType
    {
        get
        {
            return curClientSceneType;
        }
        // The handler runs before the backing field changes, so code it calls still sees the old
        // value through CurClientSceneType. The handler also runs when the same value is assigned
        // again.
        set
        {
            OnChangeClientSceneType(curClientSceneType, value);
            curClientSceneType = value;
        }
    }

    public static ServerSceneType CurServerSceneType
    {
        get
        {
            return curServerSceneType;
        }
        // Same ordering as the client setter: OnChangeServerSceneType sees the old type through
        // the property. InitCurSceneInfo assigns it on every map entry, so the handler runs even
        // when the type repeats.
        set
        {
            OnChangeServerSceneType(curServerSceneType, value);
            curServerSceneType = value;
        }
    }

    void OnDatatInitialize(params object[] info)
    {
        // 数据处理完毕
        if (LOG.Log) Debug.Log("加载loading场景...");
        LoadScene("login");
    }

    public void GoLoginScene()
    {
        LoadScene("login");
    }

    /// <summary>
    /// Always returns true, even though map loading has only been started as a coroutine at this
    /// point.
    /// </summary>
    public bool Init()
    {
        CurSceneInfo = new SceneInfo();
        LoadMapList();
        return true;
    }

    /// <summary>
    /// Each call loads one level. The loading-scene call carries nextName and finishes by starting
    /// the load of nextName with no further loading step.
    /// </summary>
    IEnumerator LoadLevel(string name, string nextName = null)
    {
        tempClientSceneType = Helper.GetClientSceneType(name);


        // 退出当前场景
        OnQuitScene();

        // Levels built into the player load through Unity directly; any other name is loaded from
        // an asset bundle.
        if (UnityEngine.Application.CanStreamedLevelBeLoaded(name))
        {
            yield return UnityEngine.Application.LoadLevelAsync(name);
        }
        else
        {
            yield return StartCoroutine(AssetBundleManager.loader.LoadLevel(name, name, false));
        }

        //----- level loaded, do something now

        ClientSceneType pre_cst = curClientSceneType;
        // This assignment fires OnChangeClientSceneType with pre_cst as the previous type, so
        // teardown or setup runs after the level exists.
        CurClientSceneType = tempClientSceneType;        //新场景生效

        if (curClientSceneType == ClientSceneType.SCENE_LOADING)
        {
            yield return new WaitForSeconds(0.5f);
            // A loading scene reached from start or restart waits until DataManager reports
            // LoadOver. Yielding a plain value waits one frame per pass.
            if (pre_cst == ClientSceneType.SCENE_START ||
                pre_cst == ClientSceneType.SCENE_RESTART)
            {
                while (!UnitySingleton<DataManager>.Instance.LoadOver)
                {
                    yield return 5;
                }
            }
        }
        if (msgRgnenter != null)
        {
            // Region-usage checks run on both passes. The arena query, however, is sent only
            // during the loading pass, where nextName is non-null, and after a 2 second wait.
            if (msgRgnenter.usage == 102)	//擂台赛
            {
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer) UnitySingleton<PlayerManager>.Instance.MainPlayer.StopFindWay();
                yield return new WaitForSeconds(2f);
                if (null != nextName) UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NEWARENA_QUERYSUFFERINFO>();
            }
            if (msgRgnenter.usage == 118)	//boss宝藏
            {
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer) UnitySingleton<PlayerManager>.Instance.MainPlayer.StopFindWay();
            }
        }

        // This follow-up call passes false, so the real scene loads without another loading step
        // or unload pass.
        if (null != nextName) LoadScene(nextName, false);
    }

    /// <summary>
    /// With bLoading true, unused assets are unloaded and a garbage collection is forced, then the
    /// loading scene is shown first. For example, LoadScene("login") loads "loading" and then
    /// "login".
    /// </summary>
    public void LoadScene(string name, bool bLoading = true)
    {
        if (bLoading)
        {            
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            StartCoroutine(LoadLevel("loading", name));                        
        }
        else
        {
            StartCoroutine(LoadLevel(name));            
        }
    }


    public static bool NeedFindWayOnChangeScene = false;
    /// <summary>
    /// Handles two cases. Arriving from the loading scene builds the new scene; moving to the
    /// loading scene tears down the old one. Any change whose previous type is not loading ends
    /// asset auto-clear, so auto-clear runs only from map arrival until the next change.
    /// </summary>
    static void OnChangeClientSceneType(ClientSceneType pre, ClientSceneType cur)
    {
        if (LOG.Log) Debug.Log("------ OnChangeClientSceneType : " + pre + "->" + cur);

        // 加载进入场景前
        if (pre == ClientSceneType.SCENE_LOADING)  //切换了场景
        {
            switch (cur)
            {
                case ClientSceneType.SCENE_LOGIN:
                    
                    UnitySingleton<UIManager>.Instance.CloseAllCommon(false);     //通用部分
                    UIBottom_new.bUpdateVoiceShow = true;
                    UnitySingleton<NetManager>.Instance.bReConnet = false;
                    EnterLoginScene();
                    //清空聊天数据
                    UIChat.ClearOnLine();
                    UnitySingleton<SoundManager>.Instance.PlaySound(OtherSetting.LoginBgID,true);
                    break;                   
                // Auto-clear is started here and stopped by the else branch below when the map is
                // left for loading.
                case ClientSceneType.SCENE_MAP:
                    Global.MainCreateType = CreateType.NormalUse;
                    AssetBundleManager.StartAutoClear();

                    InitCurSceneInfo();

                    //进入地图时检测活动
                    UnitySingleton<ActiveManager>.Instance.StartCheck();
                    UnitySingleton<UIManager>.Instance.ShowUICamera();
                    UIBottomRight.bSetAutoFight = true;
                    UnitySingleton<UIManager>.Instance.CheckAllRedTip();
                    UnitySingleton<NetManager>.Instance.OnEnterFight();

                    UnitySingleton<UIManager>.Instance.ClearBoardCast();
                    UnitySingleton<UIManager>.Instance.ClearNomalTipAll();
                    UnitySingleton<UIManager>.Instance.ClearBLTipAll();

                    UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_BOSS_STATUS>();


                    // This is a one-shot flag: it is cleared before the check, so system tips are
                    // checked on the first map arrival after it was set.
                    if (NeedCheckTip)
                    {
                        NeedCheckTip = false;
                        UnitySingleton<DataManager>.Instance.CheckAllSystemTip();
                    }
                    break;
                case ClientSceneType.SCENE_RESTART:
                    UnitySingleton<UIManager>.Instance.CloseAllCommon(false);     //通用部分
                    UnitySingleton<UIManager>.Instance.ShowUICamera();
                    UnitySingleton<UIManager>.Instance.CloseAllUI();
                    break;
            }
        }
        else
        {
            AssetBundleManager.EndAutoClear();
        }

        // 切换到loading场景后，进行的不同类型loading前处理
        if (cur == ClientSceneType.SCENE_LOADING)
        {
            UnitySingleton<UIManager>.Instance.CloseAllCommon(true);      //关闭通用部分
            
            UnitySingleton<PlayerManager>.Instance.SetLightOff();

            // Teardown depends on the scene being left: login prepares map entry, a map hides its
            // UI and stops pets and script, and start or restart close all UI. Shared object
            // cleanup follows in every case.
            switch (pre)
            {
                case ClientSceneType.SCENE_LOGIN:
                    EnterMap_Pre();
                    break;             
                case ClientSceneType.SCENE_MAP:
                    UnitySingleton<UIManager>.Instance.HideUICamera();
                    UnitySingleton<UIManager>.Instance.HideUICamera2();
                    UnitySingleton<UIManager>.Instance.CloseSameTypeUI(UIClassType.FunctionUI);
                    UnitySingleton<PetManager>.Instance.RemoveAll();
                    if (MyScriptController.startScript)
                    {
                        MyScriptController.Stop(false);
                    }
                    break;
                case ClientSceneType.SCENE_START:
                    UnitySingleton<UIManager>.Instance.CloseAllUI();//onchange clear  
                    break;
                case ClientSceneType.SCENE_RESTART:
                    UnitySingleton<UIManager>.Instance.CloseAllUI();
                    break;
            }

            OnChangeToLoadingScene();
        }
    }

    /// <summary>
    /// Runs only when going from login to loading. It opens the main UI early with UI cameras
    /// hidden, starts the heartbeat and sends the first data requests.
    /// </summary>
    public static void EnterMap_Pre()
    {
        //同时显示下个场景ui
        UnitySingleton<UIManager>.Instance.CloseAllUI();
        UnitySingleton<UIManager>.Instance.OpenMainUI();
        UnitySingleton<UIManager>.Instance.HideUICamera();
        UnitySingleton<UIManager>.Instance.HideUICamera2();
        UnitySingleton<NetManager>.Instance.QuitLogin();
        UnitySingleton<NetManager>.Instance.StartHeartbeat();

        UnitySingleton<DataManager>.Instance.InitPlayerSkillList();

        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_QUESTNPCLIST>();
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_GUIDELIST>();

        UnitySingleton<TradeManager>.Instance.TryToSendTradeSkillQuest();
     
        // The welfare requests are skipped when their message is already cached, so re-entering
        // from login does not ask again.
        if (UIDayWelfare.msg == null)
        {
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MONTHSIGH_GETINFO>();
        }

        if (UILevelWelfare.LevelWelfareMsg == null)
        {
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MC_LEVEL_QUERY>();
        }   

        //通灵信息
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_SPIRIT_INFO>();

        TradeManager.CheckTradeHaveCenser();

		UnitySingleton<NetManager>.Instance.RequestSwich(0);
    }

    /// <summary>
    /// Removes every scene object except the main player, which only has its updates stopped and is
    /// told about the change. This lets it survive into the next map.
    /// </summary>
    private static void OnChangeToLoadingScene()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.StopUpdateP();
            UnitySingleton<PlayerManager>.Instance.MainPlayer.OnChangeToLoadingScene();
        }
        UnitySingleton<SummonManager>.Instance.RemoveAll();
        UnitySingleton<MonsterManager>.Instance.RemoveAll();
        UnitySingleton<BuildingManager>.Instance.RemoveAll();

        UnitySingleton<PlayerManager>.Instance.RemoveAllWithOutMain();
        UnitySingleton<PetManager>.Instance.RemoveAll();
        MySingleton<ObjectManager>.Instance.RemoveAll();
        UnitySingleton<GoodsManager>.Instance.ClearAllDropGoods();
        UnitySingleton<DataManager>.Instance.CleanAllSelectList();
        UnitySingleton<PoolManager>.Instance.OnChangeScene();
        //切换地图全部音效关闭
        UnitySingleton<SoundManager>.Instance.ClearAllSound(true);
        UnitySingleton<EffectManager>.Instance.RemoveAll();

    }

    // 进入登陆场景
    private static void EnterLoginScene()
    {
        // The UI camera is shown before closing all UI, and online settings are cleared before the
        // login window opens.
        UnitySingleton<UIManager>.Instance.ShowUICamera();
        UnitySingleton<UIManager>.Instance.CloseAllUI();
        UnitySingleton<NetManager>.Instance.EndSendPing();
        UnitySingleton<TeamManager>.Instance.ClearTeamData();
        UnitySingleton<EffectManager>.Instance.RemoveAll();
        LocalSetting.ClearOnlineSetting();

        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UILogin);
    }

    /// <summary>
    /// The find-way flag depends only on the previous type. Exit handling keyed by the previous
    /// type runs only when the new type is EMPTY, FAMILY or UNCHARTED. For example, going from PVP
    /// to EMPTY clears war data, resets CrystalTeam and closes the PVP top UI.
    /// </summary>
    static void OnChangeServerSceneType(ServerSceneType pre, ServerSceneType cur)
    {
        if (LOG.Log) Debug.Log("------- OnChangeServerSceneType : " + pre + "->" + cur);

        UIChat.OnSceneChange(pre, cur);
        if (IsRoomType(pre))
        {
            NeedFindWayOnChangeScene = false;
        }
        else
        {
            NeedFindWayOnChangeScene = true;
        }
        switch (cur)
        {
            case ServerSceneType.EMPTY:          
            case ServerSceneType.REGIONAI_TYPE_FAMILY:
            case ServerSceneType.REGIONAI_TYPE_UNCHARTED:
                switch (pre)
                {
                    case ServerSceneType.REGIONAI_TYPE_NORMALCOPY:
                        break;           
                    case ServerSceneType.ROOM_USAGE_LOADBALANCE:
                        if (UnitySingleton<DataManager>.Instance.PlayerRoomIndex == 604)
                        {
                            UIActiveCopy.WantShowID = 604;
                            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIActiveCopy);
                        }
                        break;
                    case ServerSceneType.REGIONAI_TYPE_NEWARENA:
                        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIArena_Top);
                        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIArena);
                        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetMove();
                        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetSkill();
                        break;
                    case ServerSceneType.REGIONAI_TYPE_PVP:
                        UnitySingleton<DataManager>.Instance.WarPlayerTemInfo.Clear();
                        UnitySingleton<DataManager>.Instance.WarPlayerPos.Clear();
                        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
                        {
                            UnitySingleton<PlayerManager>.Instance.MainPlayer.CrystalTeam = 0;
                        }
                        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIArenaPVP_Top);
                        break;
                    case ServerSceneType.REGIONAI_TYPE_TANKBATTLE:
                         UnitySingleton<DataManager>.Instance.WarPlayerTemInfo.Clear();
                        UnitySingleton<DataManager>.Instance.WarPlayerPos.Clear();
                        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
                        {
                            UnitySingleton<PlayerManager>.Instance.MainPlayer.CrystalTeam = 0;
                        }
                        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIBattle_TInfo);
                        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIBattle_ResP);
                        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIBAttle_Result);
                        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIBattleNotify);
                        break;
                    case ServerSceneType.REGIONAI_TYPE_FVE:
                        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITradeBoss);
                        break;
                    case ServerSceneType.REGIONAI_TYPE_THOUSANDTOWERS:
                        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIThousandTower);
                        break;
                    case ServerSceneType.REGIONAI_TYPE_CRYSTALMARK:
                        UnitySingleton<DataManager>.Instance.WarPlayerTemInfo.Clear();
                        UnitySingleton<DataManager>.Instance.WarPlayerPos.Clear();
                        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
                        {
                            UnitySingleton<PlayerManager>.Instance.MainPlayer.CrystalTeam = 0;
                        }

                        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIBattle_TInfo);
                        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIBattle_ResP);
                        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIBAttle_Result);
                        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIBattleNotify);
                        UIMyTrade.wanShowUI = TradeUIType.TWar;
                        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITrade);
                        break;
                    case ServerSceneType.REGIONAI_TYPE_MSERVERARENA:
                        UIKfzcSystem.wanShowUI = UIKFZC_TYPE.TYPE_ZC;
                        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIKFBattleField);
                        break;
                    case ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER:
                        UIKFQA.DataClear();
                        UIKFQY_Rank.DataClear();
                        break;
                }
                break;
        }
        // Unlike the switch above, these closes run whatever the new type is.
        switch (pre)
        {
            case ServerSceneType.ROOM_USAGE_LOADBALANCE:
                UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIMagic);
                break;
            case ServerSceneType.ROOM_USAGE_MAGICPORTAL:
                UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIMagic);
                break;
            case ServerSceneType.REGIONAI_TYPE_FAMILY:
                UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIOwnBossScore);
                break;
        }

        // Entering any cross battle selects the battle channel. Only leaving one for a non-cross
        // type restores the world channel, so moving between two cross types stays on battle.
        if (IsCrossBattle(cur))
        {
            UIChat.SetChannel(ECHATTYPE.CHAT_ALL, ECHATTYPE.CHAT_BATTLE, false);
        }
        else if (IsCrossBattle(pre))
        {
            UIChat.SetChannel(ECHATTYPE.CHAT_ALL, ECHATTYPE.CHAT_WORLD, false);
        }
    }
    
    // 退出场景事件
    static void OnQuitScene()
    {
        // Only logs; the logged type is still the scene being left, because LoadLevel calls this
        // before changing CurClientSceneType.
        if (LOG.Log) Debug.Log("quit scene " + CurClientSceneType);
    }
}
