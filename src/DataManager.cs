/*
 * Loads and serves the game's configuration and lookup data, and tracks which nearby targets have
 * already been picked. Remote app and notice configs are fetched by coroutines with a 50-second
 * real-time timeout. A failed app config fetch falls back to a bundled file in development builds.
 * Bundled data assets are dispatched by asset name to their readers, and LoadOver reports when the
 * counters they update say loading is finished. Several kinds of per-game data are held and
 * answered from shared fields: base-language tips, notices, boss damage lists, occupied trade
 * areas, shape positions, user-agreement pages and elder entries. Target cycling moves through
 * players, buildings and monsters, skipping ids already picked until nothing is left and the
 * picked lists are cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


public partial class DataManager : UnitySingleton<DataManager> , IManager
{
    public void SetBaseLanguage()
    {
        // Rebuilds the table from scratch for the current localization; when that locale has no
        // tips, the table stays empty.
        this.LanguageData.Clear();
        if (basetips.ContainsKey(AppLocalization.Localization))
        {
            List<Tip> tiplist = basetips[AppLocalization.Localization];
            for (int i = 0; i < tiplist.Count; i++)
            {
                // When an id appears more than once, the first string is kept and each later one
                // is only logged.
                if (this.LanguageData.ContainsKey(tiplist[i].id))
                {
                    if (LOG.LogError) Debug.LogError("语言包ID重复 id:" + tiplist[i].id);
                }
                else
                {
                    this.LanguageData.Add(tiplist[i].id, tiplist[i].str);
                }
            }
        }
    }

    private void OnBaseLanguageRead(string name, Language language)
    {
        // The locale key is the asset name with the prefix removed, so an asset named
        // "languagebaseen" is stored under "en". A later asset with the same key replaces the
        // earlier list.
        string str1 = name.Replace("languagebase", string.Empty);
        basetips[str1] = language.tiplist;
    }

    public void LoadAppConfig(float dTime = 0.1f)
    {
        // The failure flag is cleared before the fetch starts, so it only reports the outcome of
        // this round.
        bAppConfigFailed = false;

        // Both coroutines run side by side; neither waits for the other.
        StartCoroutine(_LoadAppConfig(dTime));
        StartCoroutine(LoadNoticeConfig(dTime));
    }

    IEnumerator LoadNoticeConfig(float dTime)
    {
        // This makes up to three attempts in total. Each retry only runs when the attempt before
        // it did not set this flag.
        ReadNoticeSuccess = false;

        yield return new WaitForSeconds(dTime);
        yield return StartCoroutine(_LoadNoticeConfig(0.1f));

        if (!ReadNoticeSuccess)
        {
            // Yielding a plain number only waits one frame before the retry.
            yield return 1;
            yield return StartCoroutine(_LoadNoticeConfig(0.1f));
        }

        if (!ReadNoticeSuccess)
        {
            yield return 1;
            yield return StartCoroutine(_LoadNoticeConfig(0.1f));
        }
    }

    IEnumerator _LoadNoticeConfig(float dTime = 0.1f)
    {
        yield return new WaitForSeconds(dTime);

        string CURL;

        {
            CURL = BaseData.NoticeConfigURL;
        }

        if (LOG.LogError) Debug.LogError(CURL);


        // GetNoCacheURL is applied to each request URL, including the app config request below.
        WWW www = new WWW(Helper.GetNoCacheURL(CURL));

        float tStart = Time.realtimeSinceStartup;

        //远程资源加载
        while (!www.isDone)
        {
            // The timeout uses real time, so it is not affected by the game's time scale. A
            // request still pending after 50 seconds is dropped without setting the success flag.
            if ((Time.realtimeSinceStartup - tStart) > 50.0f)
            {
                if (LOG.LogError) Debug.LogError("Error: timeout");
                www.Dispose();
                yield break;
            }
            // Any non-yield-instruction value waits just one frame, so the request is polled every
            // frame.
            yield return 5;
        }


        //*) Retrieving an error string
        if (www.error != null)
        {
            if (LOG.LogError) Debug.LogError(www.error);
            yield break;
        }

        // Success is recorded before parsing, so a response that fails to parse still counts as
        // success and is not retried.
        ReadNoticeSuccess = true;
        _NoticeConfig = MyXML.LoadXml<XMLAppConfig>(www.bytes, false);
        if (_NoticeConfig != null)
            OnNoticeConfigRead();
    }

    void SaveLocalApp()
    {
        // Stores the serialized config under Key_MyLastApp so ReadMyLastLocalAppconfig can restore
        // it on a later run.
        if (AppConfig != null)
        {
            LocalSetting.SetString(Key_MyLastApp, MyXML.GetData<XMLAppConfig>(AppConfig));
        }
    }

    public bool ReadMyLastLocalAppconfig()
    {
        // Returns false both when nothing was saved and when the saved text does not parse into a
        // config.
        string str = LocalSetting.GetString(Key_MyLastApp);

        if (string.IsNullOrEmpty(str))
        {
            return false;
        }
        AppConfig = MyXML.LoadData<XMLAppConfig>(str);
        return AppConfig != null;
    }

    void LoadAppConfigLocal()
    {
        // The bundled file is only used in development builds. Other builds just raise
        // bAppConfigFailed, which tells callers that no config arrived.
        if (BaseData.appType == APPType.Development)
        {
            AppConfig = MyXML.LoadXml<XMLAppConfig>(Application.streamingAssetsPath + "/AppConfig.unity3d", true);
        }
        else
        {
            bAppConfigFailed = true;
        }
    }

    IEnumerator _LoadAppConfig(float dTime = 0.1f)
    {
        yield return new WaitForSeconds(dTime);

        string CURL;

        {
            // The address alternates on every call, so a retry after a failure goes to the other
            // server. For example, the first call uses URLAppConfig, the second URLAppBackConfig
            // and the third URLAppConfig again.
            CURL = ReadAppConfigNormalAddress ? BaseData.URLAppConfig : BaseData.URLAppBackConfig;
            ReadAppConfigNormalAddress = !ReadAppConfigNormalAddress;
        }

        if (LOG.LogError) Debug.LogError(CURL);
        
        WWW www = new WWW(Helper.GetNoCacheURL(CURL));

        float tStart = Time.realtimeSinceStartup;

        //远程资源加载
        while (!www.isDone)
        {
            if ((Time.realtimeSinceStartup - tStart) > 50.0f)
            {
                if (LOG.LogError) Debug.LogError("Error: timeout");
                www.Dispose();
                // Falling back here means a timed-out fetch still yields a config in development
                // builds.
                LoadAppConfigLocal();
                yield break;
            }
            yield return 5;
        }


        //*) Retrieving an error string
        if (www.error != null)
        {
            if (LOG.LogError) Debug.LogError(www.error);
            LoadAppConfigLocal();
            yield break;
        }

        // The parse result is saved locally right away, so a later run can restore the last config
        // received.
        AppConfig = MyXML.LoadXml<XMLAppConfig>(www.bytes, false);

        UnitySingleton<DataManager>.Instance.SaveLocalApp();
    }

    public static void OnNoticeConfigRead()
    {
        notices.Clear();
        if (_NoticeConfig == null)
            return;
        // Notices are chosen by the current localization, or by region "0" when no localization is
        // set.
        AppNoticeTips ani = !string.IsNullOrEmpty(AppLocalization.Localization) ? _NoticeConfig.GetNoticeListByRegion(AppLocalization.Localization) : _NoticeConfig.GetNoticeListByRegion("0");


        foreach (var n in ani.NoticeList)
        {
            // Notices are keyed by their Num. Two notices with the same Num would make Add throw.
            notices.Add(n.Num, n);
        }
    }

    public static NoticeInfo GetNoticeInfo(int num)
    {
        // Returns null for an unknown number and logs the number it was asked for.
        if (notices.ContainsKey(num))
            return notices[num];
        if (LOG.LogError) Debug.LogError("获取通知错误: " + num);
        return null;
    }

    public static int GetNoticeCount()
    {
        // Returns 0 when the notice table has never been created.
        if (notices == null)
            return 0;
        return notices.Count;
    }

    public void ReLoad()
    {
        // Takes 2 off the load counter before restarting the two loads, because LoadOver needs the
        // counter to equal exactly 9.
        DataManager.unity3dCount -= 2 ;
         UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadData("language", Load_Language));
         UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadData("words", Load_Words));
    }
    void OnDatatInitialize(params object[] info)
    {
        // Starts eight bundle loads through CoroutineManager. Each load hands the loaded objects
        // to its callback, and the goods callback belongs to GoodsManager.
        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadData("words", Load_Words));
        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadData("buff", Load_Buff));
        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadData("goods", UnitySingleton<GoodsManager>.Instance.Load_Goods));
        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadData("monster", Load_Monster));
        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadData("monsterconfing", Load_MonsterConfig));
        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadData("language", Load_Language));
        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadData("skill", Load_Skill));
        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadData("other", Load_Other));
    }

    /// <summary>
    /// True only when every asset in the "other" bundle has been dispatched and the bundle counter
    /// is exactly 9. A count above 9 also reads as not loaded.
    /// </summary>
    public bool LoadOver { get { return (other_count <= 0) && unity3dCount == 9; } }

    void Load_Other(UnityEngine.Object[] oo)
    {
        // The counter is set to the asset count and each dispatch takes one off, so it reaches 0
        // after the loop. An empty bundle leaves it at 0 straight away.
        other_count = oo.Length;
        for (int i = 0; i < oo.Length; i++)
        {
            OnOtherLoad(oo[i]);
        }

        if (LOG.Log) { 
            Debug.Log("----------- xml count ---------- " + oo.Length); 
        }

        // Marks this bundle as finished for LoadOver.
        unity3dCount++;
    }

    void OnOtherLoad(UnityEngine.Object ta)
    {
        // The counter is lowered before the switch, so unknown and ignored names still count as
        // handled.
        other_count--;
        // The switch compares asset names with exact, case-sensitive matches. "fashion" and
        // "MonsterPosInfoTs" are accepted but ignored, and any other unknown name is only logged.
        switch (ta.name)
        {
            case "client_script": MyScriptController.OnScriptLoaded(ta); break;
            case "activities": UnitySingleton<ActiveManager>.Instance.OnActiveRead(ta); break;
            case "TradeConfig": UnitySingleton<TradeManager>.Instance.OnReadTradeConfig(ta); break;
            case "getmoney": OnAlchemyRead(ta); break;
            case "ThousandTowerConfig": OnThousandConfigRead(ta); break;
            case "leaderwar": OnBossConfigRead(ta); break;
            case "addtionConfig": OnAddtionRead(ta); break;
            case "godrage": OnShenMoRead(ta); break;
            case "petlist": OnPetConfigRead(ta); break;
            case "petmisc": PetMiscRead(ta); break;
            case "loadingTips": OnLoadingTipsRead(ta); break;
            case "treasure": OnAncientTreasuresRead(ta); break;
            case "ridelist": OnRideSysConfigRead(ta); break;
            case "RoomConfigure": LoadRoom(ta); break;
            case "talkmovie": LoadTalkMovie(ta); break;
            case "playerexp": LoadRoleLVRead(ta); break;
            case "LinkConfig": OnLoadLinkInfo(ta); break;
            case "MiscConfig": OnMiscConfigRead(ta); break;
            case "mineconfig": OnMineConfigLoad(ta); break;
            case "NoGoodConfig": OnNoGoodConfigRead(ta); break;
            case "titlelist": RoleTitleRead(ta); break;
            case "loadset": LoadLoadSetEnd(ta); break;
            case "maptransmitinfo": OnMapTranmitRead(ta); break;
            case "MonsterPosInfo": OnMonsterPosInfoRead(ta); break;
            case "OtherSetting": LoadedOtherSetting(ta); break;
            case "drawingchange": LoadDrawing(ta); break;
            case "enchant": LoadEnchant(ta); break;
            case "inlay": LoadInlay(ta); break;
            case "goodsupgrade": LoadUpgrade(ta); break;
            case "mall": LoadMall(ta); break;
            case "AuctionConfig": LoadAuction(ta); break;
            case "arena": LoadArena(ta); break;
            case "pvparena": LoadArenaPVP(ta); break;
            case "functionuselimit": LoadFunctionLimit(ta); break;
            case "lottery": LoadLottery(ta); break;
            case "newFunction": LoadNewFunction(ta); break;
            case "actions": OnAnimationDataLoaded(ta); break;
            case "battleConfig": LoadBattle(ta); break;
            case "achievement": LoadAchievement(ta); break;
            case "newfashion": OnFashionConfigRead(ta); break;
            case "goodscompose": OnLoadCompose(ta); break;
            case "goodspolish": OnGoodRecastRead(ta); break;
            case "vitality": OnVatalityRead(ta); break;
            case "EquipEffect": OnLoadEquipEffect(ta); break;
            case "StrongerConfig": LoadStrongerConfig(ta); break;
            case "StrongerDetail": LoadStrongerDetail(ta); break;
            case "adventure": LoadAdventure(ta); break;
            case "notification": UnitySingleton<NotificationManager>.Instance.OnReadNotificationConfig(ta); break;
            case "invitation": LoadInvitation(ta); break;
            case "carriage": LoadCarriage(ta); break;
            case "goodsmanufacture": LoadForging(ta); break;
            case "effectconfig": UnitySingleton<EffectManager>.Instance.LoadEffectEnd(ta); break;
            case "mapconfig": UnitySingleton<SceneManager>.Instance.OnMapConfigLoadEnd(ta); break;
            case "guide": LoadGuide(ta); break;
            case "PKState": LoadPK(ta); break;
            case "RechargeConfig": LoadRecharge(ta); break;
            case "totem": OnTotemCRead(ta); break;
            case "moling": OnMolingRead(ta); break;
            case "talentskillconfig": OnRoleTalentRead(ta); break;
            case "vip": OnVipReadCount(ta); break;
            case "ElderConfig": OnReadElderConfig(ta); break;
            case "UserXY": OnReaduserXYConfig(ta); break;
            case "vehiclelist": OnLoadBuildingXml(ta); break;
            case "medalexchange": OnLoadMaterialsEx(ta); break;
            case "territory": OnLoadTradeOccupied(ta); break;
            case "viiTarget": OnReadViiTarget(ta); break;
            case "OfflineExp": OnReadOfflineExp(ta); break;
            case "medallist": OnReadMedalList(ta); break;
            case "winglist": OnWingConfigRead(ta); break;
            case "BeginGift": OnBeginGiftRead(ta); break;
            case "suit": LoadSuitConfig(ta); break;
            case "goodsstar": LoadGoodsStar(ta); break;
            case "team": LoadTeamConfig(ta); break;
            case "RecommandPoint": OnReadCommandPointConfig(ta); break;
            case "petgenie": this.PetGenieConfig(ta); break;
            case "goodslegend": LegendRead(ta); break;
            case "occstageup": LoadAwakeConfig(ta); break;
            case "BeginActive": LoadBeginActive(ta); break;
            case "SealChange": LoadSealChangeConfig(ta); break;
            case "social": OnFacebookInviteRead(ta); break;
            case "equipfoundry": OnEquFoundryRead(ta); break;
            case "FightPowerConfig": LoadFightPowerConfig(ta); break;
            case "mythicalanimals": ReadDogzConfig(ta); break;
            case "multiserverarena": LoadKfBattleField(ta); break;
            case "jinglian": OnLoadRefineConfig(ta); break;
            case "ornamentupgrade": LoadPeiShiAdd(ta); break;
            case "stigmata": LoadShengHenConfig(ta); break;
            case "shengwuConfig": OnShengwuConfigLoad(ta); break;
            case "fashion": break;
            case "MonsterPosInfoTs": break;
            case "spiritlist": OnReadShenGe(ta); break;
            case "intimacy": IntimacyConfigRead(ta); break;
            case "radisnew": InitRadisConfigList(ta); break;
            case "equipsplit": InitSplitList(ta); break;
            case "Client_KFQY_Config": Init_KFQY_Config(ta); break;
            case "equipactive": LoadEquipactive(ta); break;
            case "leaguewar": UnitySingleton<TradeManager>.Instance.OnReadTradeLeagueConfig(ta); break;
            case "DevilSealed": InitDevilSealed(ta); break;
            case "languageSetting": UILocalization.Load(ta); break;
            case "zhuanjing": OnZhuanJingConfigLoad(ta); break;
            case "CharmValue": InitcharmValue(ta); break;
            case "pokedex": InitTuJian(ta); break;
            case "EleSkill": InitYsSkill(ta); break;
            default: if (LOG.LogError) Debug.LogError("没有处理该XML(注意大小写) : " + ta.name); break;
        }

    }

    public void DatatInitialize_2()
    {
        // Only the first call sets the flag; any later call returns without doing anything.
        if (bDatatInitialize)
            return;

        bDatatInitialize = true;
    }

    public bool PlayerIsSelcted(uint pID)
    {
        return NowSelectPlayerList.Contains(pID);
    }

    public void OnPlayerIsSelect(uint pID)
    {
        // A repeat pick is ignored, so the recorded time stays the server time of the first pick.
        if (NowSelectPlayerList.Contains(pID))
            return;
        NowSelectPlayerList.Add(pID);
        this.SelectPlayerTime[pID] = Global.ServerTime;
    }

    public void CleanAllSelectList()
    {
        // Clears the player, building and monster pick lists and both time tables, and asks
        // MonsterManager to clear its own list too.
        NowSelectPlayerList.Clear();
        this.SelectPlayerTime.Clear();
        NowSelectBuildList.Clear();
        this.SelectBuildTime.Clear();
        NowSelectMonsterList.Clear();
        UnitySingleton<MonsterManager>.Instance.CleanMSelectList();
    }


    bool _SelectOnePlayer(uint dID)
    {
        // PlayerManager is given the distance limit from OtherSetting and the current target's id.
        // A match is handed to UIManager as the new selection.
        Player target = UnitySingleton<PlayerManager>.Instance.GetPlayersToSelect(OtherSetting.AutoChangeDis, dID);
        if (target != null)
        {
            UnitySingleton<UIManager>.Instance.OnSelectObj(target);
            return true;
        }
        return false;
    }

    public bool BuildIsSelcted(uint pID)
    {
        return NowSelectBuildList.Contains(pID);
    }

    public void OnBuildIsSelect(uint pID)
    {
        if (NowSelectBuildList.Contains(pID))
            return;
        NowSelectBuildList.Add(pID);
        this.SelectBuildTime[pID] = Global.ServerTime;
    }

    bool _SelectOneBuild(uint dID)
    {
        // The building lookup goes through the same distance limit and current-id pattern as the
        // player lookup.
        Building target = UnitySingleton<BuildingManager>.Instance.GetPlayersToSelect(OtherSetting.AutoChangeDis, dID);
        if (target != null)
        {
            UnitySingleton<UIManager>.Instance.OnSelectObj(target);
            return true;
        }
        return false;
    }

    public bool MonsterIsSelcted(uint pID)
    {
        return NowSelectMonsterList.Contains(pID);
    }

    public void OnMonsterIsSelect(uint pID)
    {
        if (NowSelectMonsterList.Contains(pID))
            return;
        // Unlike players and buildings, picked monsters keep no time table.
        NowSelectMonsterList.Add(pID);
    }

    bool _SelectOneMonster(uint dID, bool onlyFindCarrige)
    {
        // The flag is passed through to MonsterManager, which decides whether only carriages are
        // searched.
        Monster target = UnitySingleton<MonsterManager>.Instance.GetMonsterBySelect(OtherSetting.AutoChangeDis, dID, onlyFindCarrige);
        if (target != null)
        {
            UnitySingleton<UIManager>.Instance.OnSelectObj(target);
            return true;
        }
        return false;
    }

    public void UpdateSelectObjectState()
    {
        // Counts down once per call and only does the cleanup on every tenth call, which keeps the
        // lookups off most calls.
        checkSelectTime--;
        if (checkSelectTime <= 0)
        {
            checkSelectTime = 10;
            for (int i = 0; i < NowSelectPlayerList.Count; i++)
            {
                // Ids whose objects have left the manager's list are dropped, together with their
                // pick time.
                if (!UnitySingleton<PlayerManager>.Instance.InPlayerList(NowSelectPlayerList[i]))
                {
                    if (this.SelectPlayerTime.ContainsKey(NowSelectPlayerList[i]))
                        this.SelectPlayerTime.Remove(NowSelectPlayerList[i]);
                    // Removal shifts later entries left, so i is stepped back to check the entry
                    // now sitting at this index. Only the player and building lists are pruned
                    // here.
                    NowSelectPlayerList.Remove(NowSelectPlayerList[i]);
                    i--;
                }
            }

            for (int i = 0; i < NowSelectBuildList.Count; i++)
            {
                if (!UnitySingleton<BuildingManager>.Instance.InBuildingList(NowSelectBuildList[i]))
                {
                    if (this.SelectBuildTime.ContainsKey(NowSelectBuildList[i]))
                        this.SelectBuildTime.Remove(NowSelectBuildList[i]);
                    NowSelectBuildList.Remove(NowSelectBuildList[i]);
                    i--;
                }
            }
        }
    }

    public void ChangeToNextTarget(bool bFirstGet = true)
    {
        // An id of 0 is used when nothing is selected.
        uint dID = UnitySingleton<UIManager>.Instance.SelectObject != null ? UnitySingleton<UIManager>.Instance.SelectObject.ID : 0u;

        // Search order is players, then buildings, then carriage monsters, then any monster; the
        // first category that yields a target ends the search.
        if (_SelectOnePlayer(dID))
            return;

        if (_SelectOneBuild(dID))
            return;

        if (_SelectOneMonster(dID, true))
            return;

        if (_SelectOneMonster(dID, false))
            return;

        {
            // Nothing new was found, so the pick lists are cleared and the search runs once more.
            // The false argument stops the retry from recursing again.
            CleanAllSelectList();

            if (bFirstGet)
                ChangeToNextTarget(false);
        }
    }

    public bool HasBossDrop(uint playerID)
    {
        // Checks every boss's damage list; true if the player appears in any of them.
        foreach (List<uint> l in bossDrop.Values)
        {
            for (int i = 0; i < l.Count; i++)
            {
                if (l[i] == playerID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void DelBossDropInfo(uint bossID)
    {
        // The display refresh is only requested when a list was actually removed.
        if (bossDrop.ContainsKey(bossID))
        {
            bossDrop.Remove(bossID);
            UnitySingleton<PlayerManager>.Instance.SetUpdateBossDropShow();
        }
    }

    public void OnBossDropInfo(CmdInfo cmd)
    {
        // The server message carries the monster id and the ids of the players on its damage list.
        MSGS2C_SENDDEMAGELIST response = MySerializer.Deserialize<MSGS2C_SENDDEMAGELIST>(cmd.body);
        AddBossDropInfo(response.monsterid, response.playersid);
    }
    public void AddBossDropInfo(uint bossID, uint[] lists)
    {
        List<uint> list = new List<uint>();
        // A null id array changes nothing and requests no refresh.
        if (lists != null)
        {
            // The ids are copied into a new list, and any existing list for the boss is replaced
            // rather than merged.
            list.AddRange(lists);
            if (!bossDrop.ContainsKey(bossID))
            {
                bossDrop.Add(bossID, list);
            }
            else
                bossDrop[bossID] = list;

            UnitySingleton<PlayerManager>.Instance.SetUpdateBossDropShow();
        }
    }

    void OnLoadTradeOccupied(UnityEngine.Object text)
    {
        TradeOccupiedConfig mapconfig = text as TradeOccupiedConfig;
        for (int i = 0; i < mapconfig.infos.Count; i++)
        {
            // Entries are appended to whatever is already stored, not replacing it.
            TradeOccupiedIC.Add(mapconfig.infos[i]);
        }
        mapconfig = null;
    }

    public List<TradeOccupiedInfo> GetTradeOccupiedList()
    {
        return TradeOccupiedIC;
    }

    public Vector3 GetCurMapTradeOccupiedPos(int mapID)
    {
        TradeOccupiedInfo pos = GetTradeOccupiedInfoByID(mapID);
        if (pos != null)
        {
            // This puts centerz in the second component with 0 as the third, while
            // GetTradeOccupiedPointByID puts centerz in the third. A map with no entry gives
            // Vector3.zero.
            return new Vector3(pos.centerx, pos.centerz, 0f);
        }
        return Vector3.zero;
    }

    public bool isInOccupiedArea(float fx,float fy,int mapID)
    {
        for (int i = 0; i < TradeOccupiedIC.Count; i++)
        {
            // Only the first entry for the map is tested. The edge of the area counts as inside:
            // center (10, 20) with distance 5 and point (13, 24) gives exactly 5, so the result is
            // true.
            if (TradeOccupiedIC[i].mapid == mapID)
            {
                return Vector2.Distance(new Vector2(fx, fy), new Vector2(TradeOccupiedIC[i].centerx, TradeOccupiedIC[i].centerz)) <= TradeOccupiedIC[i].distance;
            }
        }
        return false;
    }

    public int GetTradeOccupiedActiveIDInfoByID(int mapID)
    {
        for (int i = 0; i < TradeOccupiedIC.Count; i++)
        {
            if (TradeOccupiedIC[i].mapid == mapID)
            {
                // Returns 0 when the map has no entry.
                return TradeOccupiedIC[i].ActiveID;
            }
        }
        return 0;
    }

    public Vector3 GetTradeOccupiedPointByID(int mapID)
    {
        for (int i = 0; i < TradeOccupiedIC.Count; i++)
        {
            if (TradeOccupiedIC[i].mapid == mapID)
            {
                // The first entry for the map is used, with y set to 0; a map with no entry gives
                // Vector3.zero.
                return new Vector3(TradeOccupiedIC[i].centerx, 0, TradeOccupiedIC[i].centerz);
            }
        }
        return Vector3.zero;
    }

    public TradeOccupiedInfo GetTradeOccupiedInfoByID(int mapID)
    {
        for (int i = 0; i < TradeOccupiedIC.Count; i++)
        {
            if (TradeOccupiedIC[i].mapid == mapID)
            {
                // Returns the first entry whose mapid matches, or null.
                return TradeOccupiedIC[i];
            }
        }
        return null;
    }
    
    //体型描画物
    public void SetShapePos(int type, ShapePos[] list)
    {
        List<ShapePos> ss = new List<ShapePos>();
        // A null array removes the stored positions for this type.
        if (list == null)
        {
            if (mapShapePos.ContainsKey(type))
            {
                mapShapePos.Remove(type);
            }
            return;
        }
        for (int i = 0; i < list.Length; i++)
        {
            // Each element is stamped with its type before it is stored, which writes into the
            // caller's array. The new list replaces any old one.
            list[i].nType = type;
            ss.Add(list[i]);
        }
        if (mapShapePos.ContainsKey(type))
        {
            mapShapePos[type] = ss;
        }
        else
        {
            mapShapePos.Add(type, ss);
        }
    }

    #region usr_xy
    void OnReaduserXYConfig(UnityEngine.Object text)
    {
        UserXYConfig userxy = text as UserXYConfig;
        // The config's list is used as it is, not copied.
        userXYList = userxy.userXY;
    }

    public string GetUserXYString(int page)
    {
        for (int i = 0; i < userXYList.Count; i++)
        {
            // The first entry for the page wins; a missing page gives an empty string.
            if (userXYList[i].page == page)
            {
                return userXYList[i].strInfo;
            }
        }

        return string.Empty;
    }
    #endregion

    void OnReadElderConfig(UnityEngine.Object text)
    {
        // The loaded config is kept, and its DisposeFightInfo is called once at load time.
        elderC = text as ElderConfig;
        elderC.DisposeFightInfo();
    }

    public List<ElderInfo> GetGameElderListByType(int type, byte occ)
    {
        List<ElderInfo> list = new List<ElderInfo>();

        int tempTime = 0;

        DateTime dt = Helper.GetServerUTCTime();
        // The current server time is turned into year times 100 plus month, so month 7 of year Y
        // gives Y*100+7. Type-4 entries are only listed once their ElderTime is at or before that
        // value.
        tempTime = dt.Year * 100 + dt.Month;
        
        for (int i = 0; i < elderC.elders.Count; i++)
        {
            if (elderC.elders[i].ElderType == type)
            {
                // Occ 0 matches every occupation; any other value must equal the one asked for.
                if (elderC.elders[i].Occ == 0 || elderC.elders[i].Occ == occ)
                {
                    if (elderC.elders[i].ElderType == 4)
                    {
                        if (elderC.elders[i].ElderTime <= tempTime)
                            list.Add(elderC.elders[i]);
                    }
                    else
                    {
                        list.Add(elderC.elders[i]);
                    }
                }
            }
        }

        return list;
    }

    public List<ElderInfo> GetGameElderUpSkillListByOcc(byte occ)
    {
        List<ElderInfo> list = new List<ElderInfo>();
        for (int i = 0; i < elderC.elders.Count; i++)
        {
            // Entries with Occ 0 are always listed. Entries for the given occupation are listed
            // only when they have at least one enchant.
            if (elderC.elders[i].Occ == 0 || (elderC.elders[i].Occ == occ && elderC.elders[i].enchant.Count > 0))
            {
                list.Add(elderC.elders[i]);
            }
        }
        return list;
    }

    public ElderInfo GetElderByEID(uint id)
    {
        for (int i = 0; i < elderC.elders.Count; i++)
        {
            if (elderC.elders[i].ElderID == id)
                return elderC.elders[i];
        }
        return null;
    }

    public int GetElderRoomIDByEID(uint id)
    {
        for (int i = 0; i < elderC.elders.Count; i++)
        {
            if (elderC.elders[i].ElderID == id)
                return elderC.elders[i].ElderBossRoomID;
        }
        return 0;
    }

    public ElderFightInfo GetElderFightByEID(int eID)
    {
        // Both fight queries pass straight through to the loaded config.
        return elderC.GetMyElderFightInfo(eID);
    }

    public bool IsReachCommandFightPro(int eID)
    {
        return elderC.IsReachCommandFightPro(eID);
    }

    public int GetElderFightPowerByEID(uint id)
    {
        for (int i = 0; i < elderC.elders.Count; i++)
        {
            if (elderC.elders[i].ElderID == id)
                return elderC.elders[i].FightPower;
        }
        return 0;
    }
}
