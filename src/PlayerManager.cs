/*
 * Tracks the player objects in the scene: the main player, a list of nearby players, a player
 * opened for inspection, and an arena statue. Each player is built from a pooled "empobj"
 * GameObject with a Player component added. That pool is created by LoadEmpEnd when the
 * asynchronous load started in Init finishes. Init also allocates the player list, so it must run
 * before any other method that touches the list. NeedShow decides whether a player's model is
 * visible, using CurShowNum against MaxShowNum, the scene type and the local settings;
 * ResetPlayerShow applies that choice to every player. headShowNum limits name headers to
 * HEAD_MAX_NUM, and MyUpdate applies a deferred boss-icon refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerManager : UnitySingleton<PlayerManager> ,IManager
{
	
	/// <summary>
	/// Upper limit for headShowNum, checked by CanCreateHeadUI and DelHeadUI.
	/// </summary>
	public const int HEAD_MAX_NUM = 50;

	/// <summary>
	/// Set only in CreatePlayer, when the created id equals MainPlayerID, and cleared in ClearMain.
	/// </summary>
	public Player MainPlayer{ get; private set; }
	/// <summary>
	/// Must be set before CreatePlayer is called for that id; otherwise the main player is created
	/// as an ordinary player.
	/// </summary>
	public uint MainPlayerID;
	public Player CheckPlayer;

	/// <summary>
	/// Returns the list field itself, so callers see later adds and removals and can change it.
	/// </summary>
	public List<Player> aroundPlayerList { get { return aroundPlayers; } }
	
	private List<Player> aroundPlayers;
	public Player ArenaStatue;

	/// <summary>
	/// Set to true once either count setter reaches 15; nothing in this class sets it back to
	/// false.
	/// </summary>
	public bool bTipsPlayernum;
	public int headShowNum;

	public Dictionary<uint, bool> ShowPlayers = new Dictionary<uint, bool>();

	/// <summary>
	/// Static; GetMainUserID, IsMainPlayer and NeedShow read its CharID, and each logs and returns
	/// a fallback when it is null.
	/// </summary>
	public static SelectUserInfo CurUserInfo = new SelectUserInfo();

	public void TryGetCheckPlayer() {
		CheckPlayer = Helper.TryGetComponent<Player>(App.checkPlayer);
	}

	public void SetCheckPlayerNull() {
		CheckPlayer = null;
	}

	/// <summary>
	/// Only builds and sends the hotkey message over the game connection; no local state changes
	/// here.
	/// </summary>
	public static void SendSetKey(byte pos, uint keyValue) {
		MSGC2S_SETHOTKEY msg = new MSGC2S_SETHOTKEY();
		msg.ucIndex = pos;
		msg.unKeyVal = keyValue;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
	}

	public void SetLight(uint mapid) {
		// Applies map lighting only for maps that have an entry in maps_light; other maps keep
		// their current light.
		if (MainPlayer != null && OtherSetting.maps_light.ContainsKey(mapid)) {
			MainPlayer.SetLight(1, OtherSetting.maps_light[mapid]);
		}
	}

	public void SetLightOff() {
		if (MainPlayer != null) {
			MainPlayer.SetLight(0, null);
		}
	}

	public Player CreateMainPlayerClone(uint playerID, RoleState state = RoleState.STATE_PEACE, bool NeedUpdatePos = true, ModelSpecialType sType = ModelSpecialType.None) {
		// Overload without a rotation; it forwards the default 180 degrees.
		return CreateMainPlayerClone(playerID, state, 180f, NeedUpdatePos, sType);
	}
	public Player CreateMainPlayerClone(uint playerID, RoleState state = RoleState.STATE_PEACE, float rot = 180f, bool NeedUpdatePos = true, ModelSpecialType sType = ModelSpecialType.None) {
		// Clones the current MainPlayer, leaving isForCheckInfo false and fashion null.
		return CreatePlayerClone(playerID, UnitySingleton<PlayerManager>.Instance.MainPlayer, state, sType, rot, NeedUpdatePos);
	}

	public Player CreatePlayerClone(uint playerID, Player player, RoleState state = RoleState.STATE_PEACE, ModelSpecialType sType = ModelSpecialType.None, float rot = 180f, bool NeedUpdatePos = true, bool isForCheckInfo = false, Dictionary<EFashionPos, uint> fashion = null)
	{
		// The clone is neither parented nor added to aroundPlayers, so the caller owns it and must
		// remove it.
		GameObject go = UnitySingleton<PoolManager>.Instance.GetPool("empobj").GetObject();
		go.SetActive(true);
		go.name = "P_" + playerID;
		go.layer = LayerMask.NameToLayer("Player");
		Player p = go.AddComponent<Player>();

		p.SetSpecialType(sType);
		// When NeedUpdatePos is false, Init is skipped and only ID and Type are set on the
		// component.
		if (NeedUpdatePos) {
			p.Init(playerID);
		}
		else {
			p.ID = playerID;
			p.Type = ObjectType.NTYPE_PLAYER;
		}

		// The source player's fashion is applied first; a given fashion dictionary is then applied
		// on top with false as the second argument.
		p.SetFashionData(player.fashionData.fashion_equip);
		if (fashion != null)
		{
			p.SetFashionData(fashion,false);
			p.HotKey[7] = 0;  //永久时装选中状态
		}
		else
		{
			p.HotKey[7] = player.HotKey[7];
		}
		p.RState = state;
		p.EquipQuick = player.GetCurEquip();
		p.byOccupation = player.byOccupation;
		p.Hp = 1;//模型不调取级hp信息但是判断了死
		p.byGender = player.byGender;
		p.byHead = player.byHead;
		p.cHide = false;
		p.NeedHead = false;
		// Rotates only around the Y axis; the default of 180 turns the model around.
		p.cRotation = Quaternion.Euler(new Vector3(0f, rot, 0f));

		if (isForCheckInfo)
		{
			// Only check-info clones receive the source's PlayerEquipment and the isForCheckInfo
			// flag.
			p.PlayerEquipment = player.PlayerEquipment;
			p.isForCheckInfo = isForCheckInfo;
		}

		// The model is built last, so it uses all of the appearance and state values set above.
		p.CreateModel();

		return p;
	}

	public void ClearArenaStatue()
	{
		if (ArenaStatue != null)
		{
			// The statue's GameObject is destroyed rather than returned to the pool.
			Destroy(ArenaStatue.gameObject);
			ArenaStatue = null;
		}
	}

	public void CreateArenaStatue()
	{
		GameObject go = UnitySingleton<PoolManager>.Instance.GetPool("empobj").GetObject();
		go.SetActive(true);
		// Uses a fixed id, so the object is named "S_" followed by that id and is initialized with
		// it.
		uint playerID = 7777;
		go.name = "S_" + playerID;
		go.layer = LayerMask.NameToLayer("Player");
		ArenaStatue = go.AddComponent<Player>();

		// As in CreatePlayerClone, the special type is set before Init.
		ArenaStatue.SetSpecialType(ModelSpecialType.Type_Diaoxiang);	
		ArenaStatue.Init(playerID);
		ArenaStatue.ID = playerID;
		ArenaStatue.transform.parent = App.DynamicObject.transform;
		ArenaStatue.SetPosition(new Vector3(OtherSetting.StatuePos.x, OtherSetting.StatuePos.y, OtherSetting.StatuePos.z));
		ArenaStatue.NeedHead = false;
		ArenaStatue.isStatue = true;
		// The statue is drawn at twice normal size.
		ArenaStatue.transform.localScale = Vector3.one * 2;
	}

	public void ClearMain() {
		if (MainPlayer != null) {
			// DelPlayer removes the main player's list entry and its pet; the ID and reference are
			// reset below even when MainPlayer was already null.
			MainPlayer.Death();
			DelPlayer(MainPlayerID);
		}
		MainPlayerID = 0;
		MainPlayer = null;
	}

	public void Clear()
	{
		// Drops every entry without calling Death, unlike RemoveAll.
		aroundPlayers.Clear();
	}
	
	public bool Init()
	{
		// Allocates the list that almost every other method reads, so Init must run first.
		aroundPlayers = new List<Player>(); 
		CreateEmp();
		// Both NPC talk and peace show the NPC bottom-right panel; fight shows the skill panel.
		PlayerState.AddListener(OnChangeNPCTalk, EPlayerState.NPCTalk);
		PlayerState.AddListener(OnChangePeace, EPlayerState.Peace);
		PlayerState.AddListener(OnChangeFight, EPlayerState.Fight);

		return true;
	}

    private void CreateEmp()
    {
        // Four loads start as separate coroutines with the same callback, so they can finish in
        // any order.
        StartCoroutine(AssetBundleManager.loader.Load(Helper.GetAssetBundleName(AssetType.Model,"empobj"),
		                                                      "empobj", typeof(GameObject), LoadEmpEnd));
        StartCoroutine(AssetBundleManager.loader.Load(Helper.GetAssetBundleName(AssetType.Model, "headui"),
                                                              "headui", typeof(GameObject), LoadEmpEnd));

        StartCoroutine(AssetBundleManager.loader.Load(Helper.GetAssetBundleName(AssetType.Model, "mainshadow"),
                                                              "mainshadow", typeof(GameObject), LoadEmpEnd));

        StartCoroutine(AssetBundleManager.loader.Load(Helper.GetAssetBundleName(AssetType.Model, "dropobj"),
                                                              "dropobj", typeof(GameObject), LoadEmpEnd));
    }
    void LoadEmpEnd(AssetBundleLoadAssetOperation request)
	{
		GameObject go = request.GetAsset<GameObject>();
        // The pool is keyed by the loaded object's name, and GetPool("empobj") elsewhere relies on
        // that key; the bundle name for unloading is also derived from that name.
        UnitySingleton<PoolManager>.Instance.CreatePool(go.name,go,10,false);
		AssetBundleManager.UnloadAssetBundle(Helper.GetAssetBundleName(AssetType.Model, go.name));
	}

	void OnChangeNPCTalk(params object[] infos)
    {
        UnitySingleton<UIManager>.Instance.ShowBottomRight_NPC();
	}

	void OnChangePeace(params object[] infos)
	{
        UnitySingleton<UIManager>.Instance.ShowBottomRight_NPC();
	}

	void OnChangeFight(params object[] infos)
	{
        UnitySingleton<UIManager>.Instance.ShowBottomRight_Skill();
	}

	public void CreatePlayer(uint id, float rot = 180f)
	{
		// An id that is already listed is ignored, so a second call for the same player does
		// nothing.
		if (!InPlayerList(id))
		{
			GameObject go = UnitySingleton<PoolManager>.Instance.GetPool("empobj").GetObject();
			go.SetActive(true);
			go.name = "P_" + id;
			// Unlike clones, scene players are parented under DynamicObject and added to
			// aroundPlayers.
			go.transform.parent = App.DynamicObject.transform;
			go.layer = LayerMask.NameToLayer("Player");
			Player p = go.AddComponent<Player>();
			p.Init(id);
			// The main player also stays in aroundPlayers, which is why several loops skip entries
			// with isMain set.
			if (id == MainPlayerID) {
				p.SetMainPlayer();
				MainPlayer = p;
			} 
			p.cRotation = Quaternion.Euler(new Vector3(0f, rot, 0f));
			AddPlayer(id, p);
			p = null;
		}
	}

	public uint GetMainUserID() {
        if (CurUserInfo == null) {
            if (LOG.LogError)
                Debug.LogError("not found main user select user.");
            return 0;
        }
        return CurUserInfo.CharID;
	}

	public bool IsMainPlayer(uint id) {
        if (CurUserInfo == null) {
            if (LOG.LogError)
                Debug.LogError("not found main user select user.");
            return false;
        }
        // Compares against the selected character's CharID, not MainPlayerID.
        return CurUserInfo.CharID == id;
	}

	public void AddPlayer(uint id, Player player)
	{
		// Only the first player added for an id is kept; later ones are ignored and not tracked.
		if (InPlayerList(id)) {
			return;
		}

		aroundPlayers.Add(player);
	}

	public void DelPlayer(uint id)
	{
		// Only the first match is removed: Death is called, any pet with PetID above 0 is deleted,
		// then the entry is removed.
		for (int i = 0; i < aroundPlayers.Count; ++i) {
			if (aroundPlayers[i].ID == id) {
				aroundPlayers[i].Death();
				if (aroundPlayers[i].petShowData.PetID > 0)
				{
					UnitySingleton<PetManager>.Instance.DelPet(aroundPlayers[i].petShowData.PetID);
				}
				aroundPlayers.RemoveAt(i);
				return;
			}
		}
		// An id that is not found only logs a warning, and only when LOG.Log is on.
		if (LOG.Log)
		{
            Debug.LogWarning("Delete player error,can't find player " + id);
		}
	}

	public Player GetPlayer(uint playerid)
	{
        // For the main id this returns MainPlayer without searching; any other id is a linear
        // search that returns null when nothing matches.
        if (playerid == MainPlayerID)
			return MainPlayer;
		foreach (Player player in aroundPlayers) {
			if (player.ID == playerid) {
				return player;
			}
		}
		return null;
	}

	public bool InPlayerList(uint id)
	{
		foreach (Player player in aroundPlayers) {
			if (player.ID == id) {
				return true;
			}
		}

		return false;
	}

    public List<MiniPosInfo> GetPlayersPos(float distance)
	{
		// MainPlayer must be non-null here. The distance test is strict: with distance 20, a
		// teammate exactly 20 units away is left out.
		Vector3 mainPos = MainPlayer.GetPosition();
		List<MiniPosInfo> minipos = new List<MiniPosInfo>();

		lock (aroundPlayers) {
			for (int i = 0; i < aroundPlayers.Count; ++i) {
				Player player = aroundPlayers[i];
				if (player.isMain)
					continue;
				if (Vector3.Distance(mainPos, player.GetPosition()) < distance
					&& UnitySingleton<TeamManager>.Instance.TeamHaveMember(player.ID)
					) {
                    minipos.Add(new MiniPosInfo(player.GetPosition(), (int)MapPoint.MapPointType.TEAMER));
				}
			}
		}
		return minipos;
	}

	/// <summary>
	/// Keeps the nearest valid target within range, because selectDis is replaced whenever d is
	/// smaller; ties keep the earlier player.
	/// </summary>
	public Player GetPlayersToSelect(float distance, uint dID)
	{
		// Skips the main player and players DataManager reports as selected. Example with range
		// 10: attackable players at 5 and 3 give the one at 3; if both are at 12, the result is
		// null.
		Vector3 mainPos = MainPlayer.GetPosition();
		Player player = null;
		float selectDis = 0;
		EPKState mode = UnitySingleton<PlayerManager>.Instance.MainPlayer.eAttackModel;
		lock (aroundPlayers) {
			for (int i = 0; i < aroundPlayers.Count; ++i) {
				Player play = aroundPlayers[i];
				if (play.isMain)
					continue;
				if (UnitySingleton<DataManager>.Instance.PlayerIsSelcted(play.ID))
					continue;
				float d = Vector3.Distance(mainPos, play.GetPosition());
				if (d < distance
					&& UnitySingleton<UIManager>.Instance.PlayerCanAttactByMain(play, mode, dID)
					) {
                        if (player == null)
						{
                            player = play;
							selectDis = d;
						}
						else if (d < selectDis)
						{
							player = play;
                            selectDis = d;
						}
				}
			}
		}
        return player;
	}

	public void UpdateAllPlayerByTradeID(uint tID) {
		// A trade id of 0 means no trade, so nothing is refreshed; otherwise only players whose
		// trade id matches get their trade name updated.
		if (tID == 0) {
			return;
		}

		for (int i = 0; i < aroundPlayers.Count; i++) {
			if (UnitySingleton<TradeManager>.Instance.GetPlayerTradeID(aroundPlayers[i].ID) == tID) {
				aroundPlayers[i].UpdateTradeName();
			}
		}
	}

	public static Goods GetMainPlayerGoods(uint goodsID) {
		Goods equip = null;
		// The first match wins: worn equipment, then PeiShi equipment, then the goods list.
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer.BInEquip(goodsID)) {
			equip = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipmentByID(goodsID);
		}
		else if (UnitySingleton<PlayerManager>.Instance.MainPlayer.BInPeiShiEquip(goodsID)) {
			equip = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPeiShiEquipmentByID(goodsID);
		}
		else {
			equip = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(goodsID);
		}
		return equip;
	}

	public void ShowAllPlayer(bool bShow) {
		for (int i = 0; i < aroundPlayers.Count; i++) {

			if (bShow) {
				aroundPlayers[i].ShowObj();
			} else {
				aroundPlayers[i].HideObj();
			}
		}
	}

	public void CheckPlayerShadowShow() {
		if (MainPlayer != null) {
			// MainPlayer is checked first; the loop then checks every listed player, including any
			// main entry.
			MainPlayer.CheckShadowShow();
		}
		for (int i = 0; i < aroundPlayers.Count; i++) {
			aroundPlayers[i].CheckShadowShow();
		}
	}

	public List<Player> GetAllPlayer() {
		// Returns the same live list as aroundPlayerList.
		return aroundPlayers;
	}

	public void RemoveAll() {
		for (int i = 0; i < aroundPlayers.Count; i++) {
			// Death is called on every entry, including the main player if it is listed, but
			// MainPlayer and MainPlayerID are left as they are.
			aroundPlayers[i].Death();
		}
		aroundPlayers.Clear();
		CurShowNum = 0;
		headShowNum = 0;
	}

	public void RemoveAllWithOutMain() {
		for (int i = 0; i < aroundPlayers.Count; i++) {
			if (MainPlayer != null && aroundPlayers[i] == MainPlayer)
				continue;

			aroundPlayers[i].Death();
			aroundPlayers.RemoveAt(i);
			// Stepping back after RemoveAt keeps the element that moved into slot i from being
			// skipped. Example: [A, Main, B] becomes [Main], and both counters become 1.
			i--;
		}
		CurShowNum = aroundPlayers.Count;
		headShowNum = aroundPlayers.Count;
	}

	public void ResetPlayerShow(bool bHide) {
		//计算目前有多少Model和Head, 如果超过则处理
		CurShowNum = 0;
		for (int i = 0; i < aroundPlayers.Count; i++) {
				Player play = aroundPlayers[i];
				if (play.isMain)
					continue;
				if ( NeedShow(play.ID) ) {
					CurShowNum++;
					// A Normal model is shown again and a None model is created; other model
					// states are only marked as in the manager.
					if (play.IsModelState(ModelState.Normal)) {
						play.bShowMainModel(true);
						play.PlayDefault(true);
					}
					else if (play.IsModelState(ModelState.None)) {
						play.CreateModel(true);
					}
					play.SetModelInManager(true);
					play.ShowPet();
					play.gameObject.layer = LayerMask.NameToLayer("Player");
				}
				else {
					play.bShowMainModel(false);
					play.SetModelInManager(false);
					// Hidden players are moved to the "HidePlayer" layer.
					play.gameObject.layer = LayerMask.NameToLayer("HidePlayer");
				}

		}

		// The second pass runs only when bHide is false and the count is still under the limit. It
		// builds models for players that have a head UI but whose model is not Normal.
		if (bHide == false && CurShowNum < LocalSetting.SysSetting.MaxShowNum) {
			for (int i = 0; i < aroundPlayers.Count; i++) {
				Player play = aroundPlayers[i];
				if (!play.HasHeadUI) {
					continue;
				}
				if (!play.IsModelState(ModelState.Normal)) {
					play.CreateModel();
					play.ShowPet();
					// The stored RState is applied again once the model has been created.
					play.ChangeState((int)play.RState);
					if (CurShowNum >= LocalSetting.SysSetting.MaxShowNum) {
						break;
					}
				}
			}
		}
	}

	public void ResetHeadShow() {
		for (int i = 0; i < aroundPlayers.Count; i++) {
			aroundPlayers[i].SetNameShow(true);
		}
		// MainPlayer must be non-null here.
		UnitySingleton<PlayerManager>.Instance.MainPlayer.SetNameShow(true);
	}
    
    private int curshownum;
	public int CurShowNum
	{
		get { return curshownum; }
		set
		{
			curshownum = value;
			// The tip flag is raised once the count reaches 15, whatever MaxShowNum is.
			if (curshownum >= 15 && !bTipsPlayernum)
				bTipsPlayernum = true;
		}
	}

    private int curheadshownum;
    public int CurHeadShowNum
    {
        get { return curheadshownum; }
        set
        {
            curheadshownum = value;
            // Negative values are clamped to 0 before the 15 check.
            if (curheadshownum < 0)
                curheadshownum = 0;
            if (curheadshownum >= 15 && !bTipsPlayernum)
                bTipsPlayernum = true;
        }
    }

	public bool NeedShow(uint id) {
        if (CurUserInfo == null)
        {
            if (LOG.LogError)
                Debug.LogError("not found main user select user.");
            return false;
        }
        // The order matters: the main character is always shown, unlisted ids are never shown, and
        // players riding a building are hidden.
        if (CurUserInfo.CharID == id)
            return true;
        
        if (!InPlayerList(id))
			return false;

		Player player = UnitySingleton<PlayerManager>.Instance.GetPlayer(id);
		if (player == null) {
			if (LOG.LogError) {
				Debug.LogError("Player is null : " + id);
			}
			return false;
		}
		if (player.RState == RoleState.STATE_RIDEBUILDING)
		{
			return false;
		}

		// In the listed arena and battle scene types, players are shown even when CurShowNum is at
		// MaxShowNum.
		if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NEWARENA
			||SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_CRYSTALMARK
			||SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_TANKBATTLE
			||SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_PVP
			||SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA
            || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND
            || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_LEAGUE_WAR   
           )
		{
			return true;
		}

        if (CurShowNum >= LocalSetting.SysSetting.MaxShowNum)
        {
            return false;
        }
        
		// In the cross battlefield, the hide-others setting below is not applied.
		if (SceneManager.NowInCrossBattlefield) {
			return true;
		}
		
		// With HideOtherModel on, a player is kept only by a matching retain rule. Example: my
		// trade id is 5, the player's is 5 and RetainTradeModel is on, so the result is true.
		if (LocalSetting.SysSetting.HideOtherModel) {
			uint myID = UnitySingleton<TradeManager>.Instance.GetMainTradeID();
			if (myID != 0) {
				if (LocalSetting.SysSetting.RetainTradeModel 
					&& myID == UnitySingleton<TradeManager>.Instance.GetPlayerTradeID(player.ID)) {
					return true;
				}
                if (LocalSetting.SysSetting.RetainOtherTradeModel
                    && myID != UnitySingleton<TradeManager>.Instance.GetPlayerTradeID(player.ID))
                {
                    return true;
                }
			}
            // This rule keeps players who are not TeamManager team members.
            if (LocalSetting.SysSetting.RetainOtherTeamModel
                && !UnitySingleton<TeamManager>.Instance.TeamHaveMember(id))
            {
                return true;
            }
			return false;
		}

		return true;
	}

	public void AddHeadUI() {
		// Has no upper limit of its own; callers check CanCreateHeadUI first.
		headShowNum++;
	}

	public void DelHeadUI() {
		// Frees one header slot, clamped at 0, then gives headers to players that lack one while
		// the count is under HEAD_MAX_NUM.
		headShowNum--;
		if (headShowNum < 0) {
			headShowNum = 0;
		}
		for (int i = 0; i < aroundPlayers.Count; i++) {
			Player play = aroundPlayers[i];
			if (!play.HasHeadUI && headShowNum < HEAD_MAX_NUM) {
				play.CreateHeadUI();
				play.SetNameShow(true);

				if (headShowNum >= HEAD_MAX_NUM) {
					break;
				}
			}
		}
	}

	public void DelModel() {
		if (CurShowNum < 0) {
			CurShowNum = 0;
		}
		// headShowNum is decremented here, not CurShowNum; CurShowNum is only clamped up from
		// below 0.
		headShowNum--;
		if (headShowNum < 0) {
			headShowNum = 0;
		}

		for (int i = 0; i < aroundPlayers.Count; i++) {
			Player play = aroundPlayers[i];
			// Builds models for players that have a head UI but no model, and stops as soon as
			// CurShowNum reaches MaxShowNum.
			if (CurShowNum < LocalSetting.SysSetting.MaxShowNum)
			{
				if (play.IsModelState(ModelState.None) && play.HasHeadUI)
				{
					play.CreateModel();
				}
			}
			else {
				break;
			}
		}
	}

	public bool CanCreateHeadUI {
		// True while headShowNum is below 50.
		get { return HEAD_MAX_NUM > headShowNum; }
	}

    /// <summary>
    /// Set by SetUpdateBossDropShow and cleared by the next MyUpdate, so many requests between two
    /// MyUpdate calls cause a single refresh pass.
    /// </summary>
    private bool up_boss_drop_show = false;
    public void MyUpdate() {
        UpdateBossDropShow();
    }
    private void UpdateBossDropShow() {
        if (up_boss_drop_show) {
            up_boss_drop_show = false;
            for (int i = 0; i < aroundPlayers.Count; i++) {
                aroundPlayers[i].SetBossIcon();
            }
        }
    }
    public void SetUpdateBossDropShow() {
        up_boss_drop_show = true;
    }
}
