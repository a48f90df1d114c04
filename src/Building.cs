/*
 * Drives a building that players can sit in. It reads the building's state from the server stream
 * and keeps a table of which player sits in each seat. When the local player boards or leaves, it
 * swaps models, effects, hotkey skills and the camera to match. While the local player sits in a
 * seat that allows moving, FixedUpdate turns touch input or NavMesh paths into motion and sends
 * start, turn, move and stop messages to the server; on other clients, server messages drive the
 * same move controller. A quest path finder keeps its target in tragetquest, crosses maps through
 * transmit points listed in SelectWay and crosses areas inside a map through portals, then talks,
 * gathers or fights on arrival. SerializerData or ChangeTheBuilding must run before the seat and
 * model queries, since they fill the seat table and the level config those queries read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Building : Role
{
	/// <summary>
	/// The current path-finding target: a name plus the map and position to reach, the quest group,
	/// ID and state used when it arrives, and RoomFind, which RoomFindRole sets to 1 so that
	/// StopAutoMove runs CheckRoomTarget instead of the CheckTraget coroutine.
	/// </summary>
	public struct TragetQuest
	{
		public string TragetName;

		/// <summary>
		/// Read by GoToQuestDest to restore a previous target; FindMap clears it.
		/// </summary>
		public string LastTragetName;

		public uint TragetMapID;

		public Vector3 TragetPos;

		/// <summary>
		/// Zero turns off the fight and gather actions that CheckTraget and CheckRoomTarget would
		/// otherwise start on arrival.
		/// </summary>
		public int TragetNum;

		public int CurQuestGroupID;

		public int CurQuestID;

		public EQuestState curState;

		/// <summary>
		/// When nonzero, CheckGather looks up the collect target by this ID instead of by name; it
		/// goes back to 0 after a successful touch.
		/// </summary>
		public uint TragetID;

		public GoodsData goods;

		public int RoomFind;

		/// <summary>
		/// Starts goods as null, curState as NULL and RoomFind as 0; StopFindWay calls this with
		/// empty and zero arguments to wipe the target.
		/// </summary>
		public TragetQuest(string name, string lastname, uint id, Vector3 pos, int num, uint tragetid, int groupid, int questid)
		{
			this.TragetName = name;
			this.LastTragetName = lastname;
			this.TragetMapID = id;
			this.TragetPos = pos;
			this.TragetNum = num;
			this.CurQuestGroupID = groupid;
			this.CurQuestID = questid;
			this.goods = null;
			this.curState = EQuestState.NULL;
			this.TragetID = tragetid;
			this.RoomFind = 0;
		}
	}

	private CameraController cameraController;

	public EBuildingState CurrentState;

	/// <summary>
	/// Seat number (1-based, up to MaxSeatNum) to the ID of the player in it; 0 marks an empty
	/// seat. The seat queries below skip seat numbers that have no entry at all.
	/// </summary>
	private readonly Dictionary<uint, uint> buildSetInfo = new Dictionary<uint, uint>();

	public int MaxSeatNum;

	/// <summary>
	/// Material name to count, filled by SerializerData and changeGoodMat and read by
	/// GetSkillGoodNum and HaveSkillGood.
	/// </summary>
	private readonly Dictionary<string, int> buildingMateralInfo = new Dictionary<string, int>();

	/// <summary>
	/// Config for the current building level; while it is null, ChangeState changes the state but
	/// keeps the model.
	/// </summary>
	private BuildingBaseLv CurrenBuildingBBL;

	public bool bCanAttack;

	public float NamePosY;

	private Player MainP;

	private float TouchDis;

	private string BuildHeadIcon = string.Empty;

	/// <summary>
	/// Base yaw taken from the serialized direction; ChangeTheVisualAngleControl measures the left
	/// and right turn limits from it.
	/// </summary>
	private float BuildingResourceRotateY;

	/// <summary>
	/// Handle of the marker effect shown while seats are free; 0 means no marker is recorded.
	/// </summary>
	public int noFullEffectIndex;

	public EBuildingOwnerType buildingType;

	public uint OwnerID;

	private string OwnerName = string.Empty;

	private int AttackEffectIndex;

	/// <summary>
	/// True only while the local player sits in a seat whose config sets canmove to 1; it gates
	/// UpdateMove and makes MoveByMsg and OtherMove ignore server-driven motion.
	/// </summary>
	private bool canOperateBuilding;

	public bool IsMainRider;

	public uint MainSeatPos;

	private bool bInit;

	public bool ShowMapPoint = true;

	public bool ShowNameForever;

	[HideInInspector]
	public NavMeshPath path;

	public bool bMiniMapFinWay;

	public int nowWantSkill;

	/// <summary>
	/// Four skill slots (skill ID and level) filled from the seat config and pushed to the UI by
	/// SetUseSkill; slot 0 is the skill UseNomalAttck fires.
	/// </summary>
	private int[] HotKey = new int[4];

	private int[] skillLv = new int[4];

	/// <summary>
	/// Set false while touch input is active and true when it stops; SetMoveEndPoint refuses new
	/// paths while it is false.
	/// </summary>
	private bool bCanAutoMove;

	/// <summary>
	/// Skill ID to last use time as sent by the server; GetBuildingSkillLastUseTime returns 0 for
	/// IDs it does not hold.
	/// </summary>
	private readonly Dictionary<uint, ulong> SKillLastUseTime = new Dictionary<uint, ulong>();

	public bool IsFindWay;

	public bool NeedFindWayAngan;

	/// <summary>
	/// Last move direction, in radians, sent to the server; myCtrlMove compares new directions
	/// against it to decide whether to send a turn.
	/// </summary>
	private float PlayerFaceDir;

	/// <summary>
	/// True from the first start message until SendStopMove, so the start message goes out only
	/// once per stretch of movement.
	/// </summary>
	private bool bMove;

	private float offsetRotationY;

	/// <summary>
	/// Countdown in seconds for TongBuPlayerPos; it restarts at 0.2 after each sync.
	/// </summary>
	private float tongBuTime = 0.2f;

	/// <summary>
	/// Countdown between normal attack attempts in UseNomalAttck, restarted at 0.2 seconds.
	/// </summary>
	private float NomalAttck = 0.2f;

	private float nomalSkillRange = -1f;

	public TragetQuest tragetquest = default(TragetQuest);

	/// <summary>
	/// Map IDs from the current map to the target map, in order; entry 0 is the next map, whose
	/// transmit point in the current map is the next destination.
	/// </summary>
	public List<uint> SelectWay = new List<uint>();

	public int targetAreaID;

	/// <summary>
	/// Index of the waypoint last announced to the server; -1 means none yet, so the next waypoint
	/// always sends a move message.
	/// </summary>
	private int tempPoint = -1;

	private Vector3 Olddir = Vector3.zero;

	/// <summary>
	/// Final destination of an automatic move; Vector3.zero means there is none.
	/// </summary>
	private Vector3 endPoint = Vector3.zero;

	[HideInInspector]
	public int nextPoint;

	private Vector3 curAutoDir = Vector3.zero;

	/// <summary>
	/// Waypoint myAutoMove is heading for; while it is Vector3.zero, myAutoMove stops the auto
	/// move.
	/// </summary>
	private Vector3 curAutoPoint = Vector3.zero;

	private Vector3 OtherPlayerMoveDir = Vector3.zero;

	private bool bEndMove = true;

	/// <summary>
	/// Set when a server message moves this building on a client that does not steer it; OtherMove
	/// acts only while it is true.
	/// </summary>
	private bool bMoveByMsg;

	private bool bRotation;

	private bool bAction;

	private float fspeed = 6f;

	private Vector3 vdir = Vector3.zero;

	/// <summary>
	/// Target position of a server correction that UpdatePos glides toward.
	/// </summary>
	private Vector3 tempPos = Vector3.zero;

	/// <summary>
	/// Seconds left in the current correction; UpdatePos also passes it as the SmoothDamp smoothing
	/// time.
	/// </summary>
	private float uppostime = 0.5f;

	/// <summary>
	/// Velocity state for Vector3.SmoothDamp; it has to keep its value between FixedUpdate calls
	/// for the damping to stay smooth.
	/// </summary>
	private Vector3 refcity = Vector3.zero;

	/// <summary>
	/// True while a server position correction is running; manual, automatic and message-driven
	/// movement all hold off while it is set.
	/// </summary>
	private bool bUpdatePos;

	/// <summary>
	/// Set by FindMap and GoMapPoint: the search ends as soon as the current map equals the target
	/// map, whatever the position.
	/// </summary>
	private bool bFindMap;

	public ulong TreasureGoodsCreateID;

	/// <summary>
	/// Countdown in seconds between the range checks in UpdateSkillMove.
	/// </summary>
	private float skillMovejudge = 0.1f;

	private bool canChangeVisualAngle;

	private float visualspeed = 1f;

	private float visualLeft;

	private float visualRight;

	private float visualUp;

	private float visualDown;

	/// <summary>
	/// Yaw in degrees turned since the last direction message; a message goes out once its
	/// magnitude reaches 5.
	/// </summary>
	private float changeTotal;

	/// <summary>
	/// Reads the building's fields in a fixed order (level, state, HP, seats, skill times,
	/// materials, direction, owner), so it must match the writer byte for byte. IsMainRider and
	/// bCanAttack are reset first so that the seat loop and the config can set them again.
	/// </summary>
	protected override void SerializerData(BinarySerializer bin)
	{
		base.byLevel = bin.ReadInt();
		this.CurrentState = (EBuildingState)bin.ReadUInt();
		this.Hp = bin.ReadUInt();
		// The seat table is rebuilt from scratch, so seats that are absent from this message no
		// longer count.
		this.buildSetInfo.Clear();
		this.MaxSeatNum = bin.ReadInt();
		this.IsMainRider = false;
		this.bCanAttack = false;
		// Each seat pair goes through SetPlayerInBuilding, so if the local player is in the
		// stream, the camera and skill slots are set up again.
		for (int i = 0; i < this.MaxSeatNum; i++)
		{
			uint seatPos = bin.ReadUInt();
			uint pID = bin.ReadUInt();
			this.SetPlayerInBuilding(seatPos, pID);
		}
		int count = bin.ReadInt();
		this.SKillLastUseTime.Clear();
		for (int j = 0; j < count; j++)
		{
			int newSkillId = bin.ReadInt();
			ulong newLastUseTime = bin.ReadULong();
			this.SetBuildingSkillTime((uint)newSkillId, newLastUseTime);
		}
		// Runs after the seat loop because it needs IsMainRider and the hotkeys that
		// SetPlayerInBuilding fills.
		this.SetUseSkill();
		// HP of 0 marks the building as dead.
		this.SetIsAlive(this.Hp != 0uL);
		this.SetCurPos(base.m_fPosX, base.m_fPosZ, true);
		count = bin.ReadInt();
		for (int k = 0; k < count; k++)
		{
			string key = bin.ReadString();
			this.buildingMateralInfo[key] = bin.ReadInt();
		}
		float dir = bin.ReadFloat();
		this.BuildingResourceRotateY = Helper.GetDirRotation(dir);
		this.buildingType = (EBuildingOwnerType)bin.ReadInt();
		this.OwnerID = bin.ReadUInt();
		this.OwnerName = bin.ReadString();
		// Config is looked up by OrgName. If no config or level entry exists, the building keeps
		// the defaults set here: maxHp 1, scale 1 and name height 0.
		BuildingBase buildingBase = UnitySingleton<DataManager>.Instance.GetBuildingBase(base.OrgName);
		base.maxHp = 1uL;
		base.fScale = 1f;
		this.NamePosY = 0f;
		if (buildingBase != null)
		{
			this.TouchDis = (float)buildingBase.TouchDis;
			this.BuildHeadIcon = buildingBase.HeadIcon;
			this.CurrenBuildingBBL = buildingBase.GetLevel(base.byLevel);
			if (this.CurrenBuildingBBL != null)
			{
				base.DisName = UnitySingleton<DataManager>.Instance.GetString(this.CurrenBuildingBBL.NameIndex);
				base.SetCharacterController(this.CurrenBuildingBBL.SelectScale);
				// The building can be attacked only when the config flag is exactly 1.
				this.bCanAttack = (this.CurrenBuildingBBL.CanBeAttack == 1u);
				base.maxHp = (ulong)this.CurrenBuildingBBL.maxhp;
				this.NamePosY = this.CurrenBuildingBBL.NameY;
				base.fScale = this.CurrenBuildingBBL.fcale;
				// The model depends on the state just read and on the HP percentage against the
				// maxHp just set.
				base.GraphicsID = this.CheckModelBuildModelID(this.CurrenBuildingBBL);
			}
		}
	}

	public string GetBuildingOwner()
	{
		return this.OwnerName;
	}

	public bool CheckTradeBuildingCanAttack(uint TradeID)
	{
		// True only when both IDs are nonzero, they differ, and the building is fighting. For
		// example, owner 5 with trade ID 7 while fighting gives true; owner 0 gives false in any
		// state.
		return this.OwnerID != TradeID && this.OwnerID != 0u && TradeID != 0u && this.CurrentState == EBuildingState.EBS_FIGHTING;
	}

	public string GetBuildingHead()
	{
		return this.BuildHeadIcon;
	}

	public bool BuildingIsFull()
	{
		// Returns false as soon as one listed seat holds player 0. A seat number with no entry
		// does not count as free, so MaxSeatNum 0 or an empty table gives true. With MaxSeatNum 3
		// and entries {1:7, 2:0}, seat 2 makes the result false.
		for (int i = 0; i < this.MaxSeatNum; i++)
		{
			if (this.buildSetInfo.ContainsKey((uint)(i + 1)) && this.buildSetInfo[(uint)(i + 1)] == 0u)
			{
				return false;
			}
		}
		return true;
	}

	public Player GetBuildingPlayer()
	{
		// Scans seats from 1 upward and returns the first occupant that PlayerManager still lists,
		// or null if there is none.
		for (int i = 0; i < this.MaxSeatNum; i++)
		{
			if (this.buildSetInfo.ContainsKey((uint)(i + 1)))
			{
				uint playerId = this.buildSetInfo[(uint)(i + 1)];
				if (playerId > 0u && UnitySingleton<PlayerManager>.Instance.InPlayerList(playerId))
				{
					return UnitySingleton<PlayerManager>.Instance.GetPlayer(playerId);
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Updates the name display once for each seat that holds pID, and only if that player is still
	/// listed.
	/// </summary>
	public void RefreshTheBuildingName(uint pID)
	{
		for (int i = 0; i < this.MaxSeatNum; i++)
		{
			if (this.buildSetInfo.ContainsKey((uint)(i + 1)))
			{
				uint playerId = this.buildSetInfo[(uint)(i + 1)];
				if (playerId > 0u && playerId == pID && UnitySingleton<PlayerManager>.Instance.InPlayerList(pID))
				{
					base.UpdateBuildingName();
				}
			}
		}
	}

	/// <summary>
	/// CrystalTeam of the first listed occupant, or 0 when no seat holds a known player.
	/// </summary>
	public int GetBuildingPlayerCrystalTeam()
	{
		for (int i = 0; i < this.MaxSeatNum; i++)
		{
			if (this.buildSetInfo.ContainsKey((uint)(i + 1)))
			{
				uint playerId = this.buildSetInfo[(uint)(i + 1)];
				if (playerId > 0u && UnitySingleton<PlayerManager>.Instance.InPlayerList(playerId))
				{
					return UnitySingleton<PlayerManager>.Instance.GetPlayer(playerId).CrystalTeam;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Keeps the seat keys but sets seats 1..MaxSeatNum to 0; entries above MaxSeatNum stay as they
	/// are.
	/// </summary>
	public void BuildingSeatClear()
	{
		for (int i = 0; i < this.MaxSeatNum; i++)
		{
			if (this.buildSetInfo.ContainsKey((uint)(i + 1)))
			{
				this.buildSetInfo[(uint)(i + 1)] = 0u;
			}
		}
	}

	/// <summary>
	/// Chooses the model from the state's config table using the HP percentage, truncated to an
	/// int. For example, Hp 333 and maxHp 1000 give 33.3, passed as 33. Any state not listed
	/// returns 0, which callers treat as "keep the current model".
	/// </summary>
	private int CheckModelBuildModelID(BuildingBaseLv buildB)
	{
		float hpPercent = this.Hp * 100f / this.maxHp;
		switch (this.CurrentState)
		{
		case EBuildingState.EBS_RIDESTATE:
			return buildB.BuildRide.GetModelID((int)hpPercent);
		case EBuildingState.EBS_BODY:
			return buildB.BuildBodyS.GetModelID((int)hpPercent);
		case EBuildingState.EBS_BUILDING:
			return buildB.buildingstate.GetModelID((int)hpPercent);
		case EBuildingState.EBS_IDLE:
			return buildB.BuildIdleS.GetModelID((int)hpPercent);
		case EBuildingState.EBS_FIGHTING:
			return buildB.BuildFightS.GetModelID((int)hpPercent);
		default:
			return 0;
		}
	}

	public void SetAttackEffect(int eID)
	{
		this.AttackEffectIndex = eID;
	}

	public void changeGoodMat(string matName, int num)
	{
		this.buildingMateralInfo[matName] = num;
	}

	/// <summary>
	/// Acts only when the model is in the Normal state. A full building removes the marker; a
	/// building in ride state with free seats and no recorded marker starts one.
	/// </summary>
	private void _CheckNoFullEffect()
	{
		if (base.IsModelState(ModelState.Normal))
		{
			if (this.BuildingIsFull())
			{
				if (this.noFullEffectIndex != 0)
				{
					UnitySingleton<EffectManager>.Instance.DestroyEffectInIndex(this.noFullEffectIndex);
				}
				this.noFullEffectIndex = 0;
			}
			else if (this.noFullEffectIndex == 0 && this.CurrentState == EBuildingState.EBS_RIDESTATE)
			{
				// Plays effect 276 at the right-hand bind point, as a coroutine on EffectManager.
				UnitySingleton<EffectManager>.Instance.StartCoroutine(UnitySingleton<EffectManager>.Instance.PlayerEffect(276, base.GetBindPos((int)EBodyPart.EBIND_HAND_R), -1f, true, Quaternion.identity, 0, 0.1f, this, 8, 0, 1f, 0, null));
			}
		}
	}

	/// <summary>
	/// Every seat change updates the seat table, the name display and the free-seat marker. The
	/// rest runs only when the seated player is the local player.
	/// </summary>
	public void SetPlayerInBuilding(uint seatpos, uint pID)
	{
		this.buildSetInfo[seatpos] = pID;
		base.UpdateBuildingName();
		this._CheckNoFullEffect();
		if (pID != UnitySingleton<PlayerManager>.Instance.MainPlayerID)
		{
			return;
		}
		// Hides the building's own name and drops it as the UI selection while the local player
		// rides it.
		base.SetNameShow(false);
		if (UnitySingleton<UIManager>.Instance.SelectObject == this)
		{
			UnitySingleton<UIManager>.Instance.CancelSelectObject();
		}
		this.IsMainRider = true;
		this.MainSeatPos = seatpos;
		this.MainP = UnitySingleton<PlayerManager>.Instance.MainPlayer;
		base.eAttackModel = ((this.MainP == null) ? EPKState.PKSTATE_IDLE : this.MainP.eAttackModel);
		// Seat settings exist only in ride state; in any other state the local player is marked as
		// rider but gets no camera or skill setup.
		BuildingBaseLv buildingBaseLv = UnitySingleton<DataManager>.Instance.GetBuildingBaseLv(base.OrgName, base.byLevel);
		if (this.CurrentState == EBuildingState.EBS_RIDESTATE)
		{
			BuildSeatInfo buildingSeatInfo = buildingBaseLv.BuildRide.GetBuildingSeatInfo((int)seatpos);
			this.canOperateBuilding = (buildingSeatInfo.canmove == 1);
			this.canChangeVisualAngle = (buildingSeatInfo.canchangevisualangle == 1);
			float cameraRotateY = buildingSeatInfo.CameraRY;
			if (buildingSeatInfo.EffectID != 0)
			{
				base.StartCoroutine(UnitySingleton<EffectManager>.Instance.PlayerEffect(buildingSeatInfo.EffectID, base.GetBindPos((int)EBodyPart.EBIND_ROOT), -1f, true, Quaternion.identity, 0, 0f, this, 7, 0, 1f, 0, null));
			}
			// On a seat that can turn, the camera yaw from the config is added to the building's
			// current yaw.
			if (this.canChangeVisualAngle)
			{
				cameraRotateY += base.transform.localRotation.eulerAngles.y;
			}
			this.visualLeft = buildingSeatInfo.leftlimiRotate;
			this.visualRight = buildingSeatInfo.RightRotate;
			this.visualUp = buildingSeatInfo.upLimit;
			this.visualDown = buildingSeatInfo.downlimit;
			this.visualspeed = buildingSeatInfo.visualanglespeed;
			// The camera must be set up before SetCameraView and SetCameraRotate, because both do
			// nothing while cameraController is null.
			this.InitCameraController();
			this.SetCameraView(buildingSeatInfo.CameraDistance, buildingSeatInfo.CameraHeight);
			this.SetCameraRotate(cameraRotateY, buildingSeatInfo.centerOY);
			// Copies up to four seat skills into the slots; slots beyond the seat's list are
			// zeroed so no skills from a previous seat remain.
			for (int i = 0; i < 4; i++)
			{
				if (i < buildingSeatInfo.BuildingSkil.Count)
				{
					this.HotKey[i] = (int)buildingSeatInfo.BuildingSkil[i].skillid;
					this.skillLv[i] = (int)buildingSeatInfo.BuildingSkil[i].skilllevel;
				}
				else
				{
					this.HotKey[i] = 0;
					this.skillLv[i] = 0;
				}
			}
		}
	}

	public void ChangePKState(EPKState newSate)
	{
		base.eAttackModel = newSate;
	}

	/// <summary>
	/// Frees the seat for any player. For the local player it also shows the name again, removes
	/// the attack effect, clears the rider state and removes the camera component.
	/// </summary>
	public void SetPlayerOutBuilding(uint seatpos, uint pID)
	{
		this.buildSetInfo[seatpos] = 0u;
		this._CheckNoFullEffect();
		base.UpdateBuildingName();
		if (pID != UnitySingleton<PlayerManager>.Instance.MainPlayerID)
		{
			return;
		}
		base.SetNameShow(true);
		if (this.AttackEffectIndex > 0)
		{
			UnitySingleton<EffectManager>.Instance.DestroyEffectInIndex(this.AttackEffectIndex);
		}
		this.AttackEffectIndex = 0;
		this.IsMainRider = false;
		this.MainSeatPos = 0u;
		this.MainP = null;
		this.canOperateBuilding = false;
		this.DeletCamer();
	}

	public void SetCameraView(float distance, float height)
	{
		if (this.cameraController != null)
		{
			this.cameraController.distance = distance;
			this.cameraController.height = height;
		}
	}

	public void InitCameraController()
	{
		// Gets the CameraController on this object through Helper.TryGetComponent and binds it to
		// this building.
		this.cameraController = Helper.TryGetComponent<CameraController>(base.gameObject);
		this.cameraController.Init(this);
	}

	/// <summary>
	/// Rebuilds the building from server values: it clears the seats, skill times and rider flag,
	/// reloads the level config by build index, and recreates or rescales the model.
	/// </summary>
	public void ChangeTheBuilding(uint buildIndex, uint level, uint state, uint hp, uint maxHp)
	{
		this.CurrenBuildingBBL = null;
		this.IsMainRider = false;
		this.SKillLastUseTime.Clear();
		this.Hp = hp;
		this.MaxHP = maxHp;
		base.byLevel = (int)level;
		this.CurrentState = (EBuildingState)state;
		this.SetIsAlive(this.Hp != 0uL);
		BuildingBase buildingBase = UnitySingleton<DataManager>.Instance.GetBuildingBase((int)buildIndex);
		base.fScale = 1f;
		// The old graphics ID is kept so the model is recreated only when the new config picks a
		// different one.
		int graphicsID = base.GraphicsID;
		this.bCanAttack = false;
		this.BuildingSeatClear();
		this.NamePosY = 0f;
		if (buildingBase != null)
		{
			base.OrgName = buildingBase.orcName;
			this.CurrenBuildingBBL = buildingBase.GetLevel(base.byLevel);
			if (this.CurrenBuildingBBL != null)
			{
				base.DisName = UnitySingleton<DataManager>.Instance.GetString(this.CurrenBuildingBBL.NameIndex);
				this.NamePosY = this.CurrenBuildingBBL.NameY;
				this.bCanAttack = (this.CurrenBuildingBBL.CanBeAttack == 1u);
				base.SetCharacterController(this.CurrenBuildingBBL.SelectScale);
				// Here the seat count comes from the config's Seating value; SerializerData reads
				// it from the stream instead.
				this.MaxSeatNum = this.CurrenBuildingBBL.Seating;
				base.fScale = this.CurrenBuildingBBL.fcale;
				base.GraphicsID = this.CheckModelBuildModelID(this.CurrenBuildingBBL);
			}
		}
		// A nonzero, changed model ID rebuilds the model; otherwise the existing model only takes
		// the new scale.
		if (base.GraphicsID != 0 && base.GraphicsID != graphicsID)
		{
			base.DestroyMainModel();
			base._CreateModel();
		}
		else if (base.objMainModel != null)
		{
			base.objMainModel.transform.localScale = base.fScale * Vector3.one;
		}
		// If this building is selected, the selection UI is refreshed so it shows the new name and
		// values.
		if (UnitySingleton<UIManager>.Instance.SelectObject != null && UnitySingleton<UIManager>.Instance.SelectObject == this)
		{
			UnitySingleton<UIManager>.Instance.OnSelectObj(this);
		}
		base.UpdateBuildingName();
	}

	/// <summary>
	/// Does nothing when the state is unchanged. Entering ride state re-checks the free-seat
	/// marker; any other state removes it.
	/// </summary>
	public void ChangeState(EBuildingState newState)
	{
		if (this.CurrentState == newState)
		{
			return;
		}
		this.CurrentState = newState;
		if (this.CurrentState == EBuildingState.EBS_RIDESTATE)
		{
			this._CheckNoFullEffect();
		}
		else if (this.noFullEffectIndex > 0)
		{
			UnitySingleton<EffectManager>.Instance.DestroyEffectInIndex(this.noFullEffectIndex);
		}
		// Without level config the new state is stored but the model stays as it is.
		if (this.CurrenBuildingBBL == null)
		{
			return;
		}
		int modelId = this.CheckModelBuildModelID(this.CurrenBuildingBBL);
		if (modelId != 0 && base.GraphicsID != modelId)
		{
			base.GraphicsID = modelId;
			base.DestroyMainModel();
			base._CreateModel();
		}
	}

	/// <summary>
	/// Picks the model for the current state and HP percentage and rebuilds it only when the result
	/// is nonzero and differs from the current one.
	/// </summary>
	public void UpdateBuildingModel()
	{
		int modelId = this.CheckModelBuildModelID(this.CurrenBuildingBBL);
		if (modelId != 0 && base.GraphicsID != modelId)
		{
			base.GraphicsID = modelId;
			base.DestroyMainModel();
			base._CreateModel();
		}
	}

	public void SetCameraRotate(float rotateY, float cY)
	{
		if (this.cameraController != null)
		{
			this.cameraController.rotationY = rotateY;
			this.cameraController.ChangeCenterY(cY);
		}
	}

	/// <summary>
	/// Removes the CameraController component that InitCameraController uses.
	/// </summary>
	public void DeletCamer()
	{
		CameraController component = base.GetComponent<CameraController>();
		if (component != null)
		{
			UnityEngine.Object.Destroy(component);
		}
	}

	public ulong GetBuildingSkillLastUseTime(uint skillID)
	{
		if (this.SKillLastUseTime.ContainsKey(skillID))
		{
			return this.SKillLastUseTime[skillID];
		}
		return 0uL;
	}

	public int GetSkillGoodNum(string strGName)
	{
		if (this.buildingMateralInfo.ContainsKey(strGName))
		{
			return this.buildingMateralInfo[strGName];
		}
		return 0;
	}

	public bool HaveSkillGood(string strGName)
	{
		// True only when the material is listed with a count above zero.
		return this.buildingMateralInfo.ContainsKey(strGName) && this.buildingMateralInfo[strGName] > 0;
	}

	public void SetBuildingSkillTime(uint skillID, ulong sTime)
	{
		this.SKillLastUseTime[skillID] = sTime;
	}

	/// <summary>
	/// Only the local rider's skill bar is updated, with all four slots, empty ones included.
	/// </summary>
	public void SetUseSkill()
	{
		if (!this.IsMainRider)
		{
			return;
		}
		for (int i = 0; i < 4; i++)
		{
			UnitySingleton<UIManager>.Instance.SetBuildingSkill(this.HotKey[i], this.skillLv[i], i);
		}
	}

	/// <summary>
	/// FixedUpdate does nothing until this sets bInit; it also creates the NavMeshPath that the
	/// path-finding methods fill.
	/// </summary>
	public void Init(uint id)
	{
		base.Init(id, ObjectType.NTYPE_BUILD);
		this.bInit = true;
		this.path = new NavMeshPath();
	}

	public void Death()
	{
		this._death();
	}

	/// <summary>
	/// ResValue runs before destruction so movement and animation stop at once.
	/// </summary>
	private void _death()
	{
		base.Death();
		this.ResValue();
		// A model that is still being created gets a 1-second delay before the object is
		// destroyed.
		if (base.IsModelState(ModelState.Creating))
		{
			UnityEngine.Object.Destroy(base.gameObject, 1f);
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// Runs the per-step handlers in a fixed order. UpdatePos goes first, so a correction that
	/// finishes this step clears bUpdatePos before the movement handlers check it.
	/// </summary>
	private void FixedUpdate()
	{
		if (!this.bActive || !this.bInit)
		{
			return;
		}
		this.UpdatePos();
		this.UpdateMove();
		this.ChangeTheVisualAngleControl();
		this.OtherMove();
		this.TongBuPlayerPos();
		this.UpdateSkillMove();
		this.UpdateSkillWait();
		this.FindRloe();
	}

	protected override void Update()
	{
		base.Update();
	}

	/// <summary>
	/// Every 0.2 seconds, copies the building's rotation and XZ position onto the local rider, so
	/// the player object travels with the building.
	/// </summary>
	private void TongBuPlayerPos()
	{
		this.tongBuTime -= Time.deltaTime;
		if (this.tongBuTime <= 0.01f)
		{
			if (this.MainP != null)
			{
				this.MainP.transform.localRotation = base.transform.localRotation;
				this.MainP.SetCurPos(base.transform.position.x, base.transform.position.z, true);
			}
			this.tongBuTime = 0.2f;
		}
	}

	private void ResValue()
	{
		this.bActive = false;
		this.bInit = false;
		this.bUpdatePos = false;
		if (this.animator != null)
		{
			this.animator.Clear();
		}
		this.bAutoMove = false;
		this.SetIsAlive(false);
		if (this.moveController != null)
		{
			this.moveController.StopMove();
		}
		this.endPoint = Vector3.zero;
	}

	/// <summary>
	/// Halts all movement and places the building at pos.
	/// </summary>
	public void StopMove(Vector3 pos)
	{
		this.moveController.StopMove();
		this.bAutoMove = false;
		this.endPoint = Vector3.zero;
		this.SetPosition(pos, true);
	}

	/// <summary>
	/// Runs once the model exists: it sets the name, buffs and facing from m_lDir and activates the
	/// object. It then starts the model-dependent effects: the free-seat marker, which needs the
	/// Normal model state, and the rim color, which needs a SkinnedMeshRenderer.
	/// </summary>
	public override void AfterModelCreaete()
	{
		base.UpdateBuildingName();
		this.ShowBuffEffect();
		base.SetLocalRotation(Helper.GetDir(this.m_lDir));
		this.SetActive(true);
		base.AfterModelCreaete();
		this._CheckNoFullEffect();
		this.UpdateEffect();
	}

	/// <summary>
	/// Builds the head UI and model only on the first call; once the head UI exists, later calls
	/// return at once.
	/// </summary>
	public override void CreateModel()
	{
		if (base.HasHeadUI)
		{
			return;
		}
		this.CreateHeadUI();
		base.CreateModel();
	}

	public void SetNormalAttackTime()
	{
		this.NomalAttck = 0.2f;
	}

	/// <summary>
	/// Automatic normal attack for the local rider. It gives up when the selected object differs
	/// from the stored normal target, and lets a queued player skill go first.
	/// </summary>
	private void UseNomalAttck()
	{
		if (!this.IsMainRider)
		{
			return;
		}
		if (!base.IsAlive || base.bSkillDo || !UnitySingleton<DataManager>.Instance.bNomalSkill || null == UnitySingleton<UIManager>.Instance.SelectObject)
		{
			return;
		}
		if (UnitySingleton<DataManager>.Instance.objNormalTarget != UnitySingleton<UIManager>.Instance.SelectObject.transform.name)
		{
			UnitySingleton<DataManager>.Instance.objNormalTarget = string.Empty;
			UnitySingleton<DataManager>.Instance.bNomalSkill = false;
			return;
		}
		if (UnitySingleton<DataManager>.Instance.PlayerWantUse != 0)
		{
			if (UnitySingleton<DataManager>.Instance.GetMainPlayerSkill(UnitySingleton<DataManager>.Instance.PlayerWantUse) != null)
			{
				this.UseSkill(UnitySingleton<DataManager>.Instance.PlayerWantUse, UnitySingleton<DataManager>.Instance.GetMainPlayerSkill(UnitySingleton<DataManager>.Instance.PlayerWantUse).SkillLv);
			}
			return;
		}
		int skillId = this.HotKey[0];
		// The attack range is RangeMax of level 0 of the skill in slot 0.
		this.nomalSkillRange = (float)UnitySingleton<DataManager>.Instance.GetSkillByID(skillId).skilllvSet.skill_lv[0].RangeMax;
		// One attack attempt per 0.2 seconds of accumulated deltaTime.
		this.NomalAttck -= Time.deltaTime;
		if (this.NomalAttck <= 0f)
		{
			this.NomalAttck = 0.2f;
			if (null == UnitySingleton<UIManager>.Instance.SelectObject)
			{
				return;
			}
			if (UnitySingleton<UIManager>.Instance.SelectObject.Type == ObjectType.NTYPE_MONSTER)
			{
				MonsterBase monster = UnitySingleton<DataManager>.Instance.GetMonster(UnitySingleton<UIManager>.Instance.SelectObject.OrgName);
				if (monster == null)
				{
					return;
				}
				// A monster whose config flag CanBeAttacked equals 1 is left alone.
				if (monster.baseProperty.CanBeAttacked == 1u)
				{
					return;
				}
				// Only monster types 0 and 2 are attacked. A target out of range, or a failed
				// UseSkill, turns normal attack off.
				if (((Monster)UnitySingleton<UIManager>.Instance.SelectObject).m_MonsterType == 0u || ((Monster)UnitySingleton<UIManager>.Instance.SelectObject).m_MonsterType == 2u)
				{
					if (Vector3.Distance(UnitySingleton<UIManager>.Instance.SelectObject.transform.localPosition, base.transform.localPosition) <= this.nomalSkillRange)
					{
						if (!this.UseSkill(skillId, 1))
						{
							UnitySingleton<DataManager>.Instance.bNomalSkill = false;
						}
					}
					else
					{
						UnitySingleton<DataManager>.Instance.bNomalSkill = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Ends an automatic find-way move once the building is within 2 units (XZ) of the target and
	/// on the target map; for example, a distance of 1.8 on the right map stops it, the same
	/// distance on another map does not.
	/// </summary>
	private void FindRloe()
	{
		if (this.IsFindWay && this.bAutoMove && !this.bSkillMove)
		{
			Vector2 selfPos = new Vector2(base.transform.localPosition.x, base.transform.localPosition.z);
			Vector2 targetPos = new Vector2(this.tragetquest.TragetPos.x, this.tragetquest.TragetPos.z);
			if (Vector2.Distance(selfPos, targetPos) < 2f && SceneManager.CurMapID == this.tragetquest.TragetMapID)
			{
				this.StopAutoMove();
			}
		}
	}

	/// <summary>
	/// Steering runs only for a seat that can move and a living building. While a skill that
	/// forbids movement is running, touch input is zeroed, but an automatic path keeps going.
	/// </summary>
	private void UpdateMove()
	{
		if (!this.canOperateBuilding)
		{
			return;
		}
		if (!base.IsAlive)
		{
			return;
		}
		Vector3 dir = this.MoveControl();
		if (base.bSkillDo && !base.curSkillCanMove)
		{
			dir = Vector3.zero;
		}
		if (this.bAutoMove)
		{
			this.myAutoMove();
		}
		else
		{
			this.myCtrlMove(dir);
		}
	}

	private Vector3 myCtrlMove(Vector3 dir)
	{
		// Touch direction is turned by offsetRotationY around the vertical axis before it is used.
		Quaternion rotation = Quaternion.Euler(0f, this.offsetRotationY, 0f);
		dir = rotation * dir;
		if (!dir.Equals(Vector3.zero) && !this.bUpdatePos)
		{
			this.moveController.MoveBy(dir);
			Vector3 normalized = dir.normalized;
			// The first movement after a stop sends a start message with position, direction in
			// radians and map, then sets bMove so later frames send only turns.
			if (!this.bMove && (!base.bSkillDo || (base.bSkillDo && base.curSkillCanMove)))
			{
				MSGC2S_RIDEBUILDINGSTARTMOVE startMsg = new MSGC2S_RIDEBUILDINGSTARTMOVE();
				startMsg.buildingID = base.ID;
				startMsg.fStartX = base.transform.position.x;
				startMsg.fStartZ = base.transform.position.z;
				startMsg.fMoveDir = Helper.GetRadian(normalized.normalized.x, normalized.normalized.z);
				startMsg.fFaceDir = startMsg.fMoveDir;
				startMsg.regionid = SceneManager.CurMapID;
				this.PlayerFaceDir = startMsg.fMoveDir;
				this.bMove = true;
				UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(startMsg));
				// A negative start coordinate is only logged; the message has already been sent.
				if (startMsg.fStartX < 0f || startMsg.fStartZ < 0f)
				{
					if (LOG.LogError)
					{
						Debug.LogError("Start point is error!");
					}
				}
			}
			else if (this.bMove || (base.bSkillDo && base.curSkillCanMove))
			{
				// A turn is sent only when the direction changes by more than 0.1 radian (about
				// 5.7 degrees), which keeps small input jitter from flooding the server.
				if (Mathf.Abs(this.PlayerFaceDir - Helper.GetRadian(normalized.normalized.x, normalized.normalized.z)) > 0.1f)
				{
					MSGC2S_RIDEBUILDINGSTARTMOVE turnMsg = new MSGC2S_RIDEBUILDINGSTARTMOVE();
					turnMsg.buildingID = base.ID;
					turnMsg.fStartX = base.transform.position.x;
					turnMsg.fStartZ = base.transform.position.z;
					turnMsg.fMoveDir = Helper.GetRadian(normalized.normalized.x, normalized.normalized.z);
					turnMsg.fFaceDir = turnMsg.fMoveDir;
					turnMsg.regionid = SceneManager.CurMapID;
					this.PlayerFaceDir = turnMsg.fMoveDir;
					UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(turnMsg));
					if (turnMsg.fStartX < 0f || turnMsg.fStartZ < 0f)
					{
						if (LOG.LogError)
						{
							Debug.LogError("Start point is error!");
						}
					}
				}
			}
		}
		else
		{
			// With no input, or during a correction, the controller stops, and a stop message goes
			// out if a start was sent.
			this.moveController.StopMove();
			if (this.bMove)
			{
				this.SendStopMove();
			}
		}
		return dir;
	}

	/// <summary>
	/// Normal auto move sends one move message per waypoint, using tempPoint to tell a new waypoint
	/// from one already announced. When MoveTo returns false, it advances to the next corner, and
	/// it stops once the waypoint equals endPoint.
	/// </summary>
	private void myAutoMove()
	{
		if (!this.bAutoRide && !this.bSkillFindWay && !this.SkillAutoPlay && !LimitState.GetMoveLimit())
		{
			if (!this.curAutoPoint.Equals(Vector3.zero))
			{
				if (this.tempPoint != this.nextPoint)
				{
					this.tempPoint = this.nextPoint;
					MSGC2S_RIDEBUILDMOVE moveMsg = new MSGC2S_RIDEBUILDMOVE();
					moveMsg.buildingID = base.ID;
					moveMsg.fStartX = base.transform.position.x;
					moveMsg.fStartZ = base.transform.position.z;
					moveMsg.fDestX = this.curAutoPoint.x;
					moveMsg.fDestZ = this.curAutoPoint.z;
					moveMsg.regionid = SceneManager.CurMapID;
					UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(moveMsg));
				}
				if (!this.moveController.MoveTo(this.curAutoPoint))
				{
					this.nextPoint++;
					this.NextPoint();
					if (this.curAutoPoint.Equals(this.endPoint))
					{
						this.StopAutoMove();
						this.bMoveByMsg = false;
					}
				}
			}
			else
			{
				this.StopAutoMove();
			}
		}
		else if (this.bAutoRide)
		{
			// While bAutoRide is set, this only sends a stop message if a start was sent.
			if (this.bMove)
			{
				this.SendStopMove();
			}
		}
		else if (!this.NeedMove(this.curAutoPoint))
		{
			// For a skill-driven path, skill autoplay or a move limit, waypoints advance through
			// NeedMove and no move messages are sent.
			this.nextPoint++;
			this.NextPoint();
			if (this.curAutoPoint.Equals(this.endPoint))
			{
				this.StopAutoMove();
			}
		}
	}

	public void SendNextPos()
	{
		MSGC2S_RIDEBUILDMOVE moveMsg = new MSGC2S_RIDEBUILDMOVE();
		moveMsg.buildingID = base.ID;
		moveMsg.fStartX = base.transform.position.x;
		moveMsg.fStartZ = base.transform.position.z;
		moveMsg.fDestX = this.curAutoPoint.x;
		moveMsg.fDestZ = this.curAutoPoint.z;
		moveMsg.regionid = SceneManager.CurMapID;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(moveMsg));
	}

	/// <summary>
	/// Only the local rider reports stops; bMove is cleared so the next movement sends a new start
	/// message.
	/// </summary>
	public void SendStopMove()
	{
		if (!this.IsMainRider)
		{
			return;
		}
		MSGC2S_RIDEBUILDINGSTOPMOVE stopMsg = new MSGC2S_RIDEBUILDINGSTOPMOVE();
		stopMsg.buildingID = base.ID;
		stopMsg.fEndX = base.transform.position.x;
		stopMsg.fEndZ = base.transform.position.z;
		stopMsg.regionid = SceneManager.CurMapID;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(stopMsg));
		this.bMove = false;
	}

	/// <summary>
	/// Registers a skill with DataManager, with its charge time starting at 0.
	/// </summary>
	public void AddSkillInfo(int sID, int sLv, int sCD, int chargeCount)
	{
		SkillInfo skillInfo = new SkillInfo();
		skillInfo.SkillID = sID;
		skillInfo.SkillLv = sLv;
		skillInfo.SkillCoolDownTime = sCD;
		skillInfo.nChargeCount = chargeCount;
		skillInfo.nLastChargeTime = 0uL;
		UnitySingleton<DataManager>.Instance.AddSkillInfo(skillInfo);
	}

	/// <summary>
	/// Returns the touch direction, or zero while movement is limited, a guide is showing, touch
	/// moving is off, a correction is running or the building is dead. Any nonzero input cancels
	/// auto move, the normal attack, skill moves and path finding.
	/// </summary>
	private Vector3 MoveControl()
	{
		if (LimitState.GetMoveLimit() || UnitySingleton<UIManager>.Instance.IsShowGuide || !UnitySingleton<DataManager>.Instance.CanTouchMove)
		{
			return Vector3.zero;
		}
		Vector3 result = Vector3.zero;
		if (this.bUpdatePos || !base.IsAlive)
		{
			return Vector3.zero;
		}
		result = UIManager.TouchDir;
		if (!result.Equals(Vector3.zero))
		{
			this.bCanAutoMove = false;
			if (this.bAutoMove)
			{
				this.StopAutoMove();
			}
			UnitySingleton<DataManager>.Instance.bNomalSkill = false;
			base.bSkillMove = false;
			base.CurWantSkillID = 0;
			base.curSkillAction = 0;
			if (this.IsFindWay)
			{
				this.StopFindWay();
			}
		}
		else
		{
			this.bCanAutoMove = true;
		}
		// A new direction within 10 degrees of the previous one returns the previous one, so small
		// drift does not count as a turn.
		if (Vector3.Angle(this.Olddir, result) < 10f)
		{
			return this.Olddir;
		}
		this.Olddir = result;
		return result;
	}

	public bool SetMoveEndPoint(Vector2 v)
	{
		// Takes map coordinates (x, z) and converts them to a world position before routing.
		return this.SetMoveEndPoint(SceneManager.CurSceneInfo.GetRealVec(v.x, v.y));
	}

	/// <summary>
	/// Finds which area rectangle holds the player and which holds the end point, stores both IDs,
	/// and compares them. With fewer than two areas, everything counts as one area.
	/// </summary>
	public bool SameArea(Vector2 playerpso, Vector2 endPoint)
	{
		List<AreaSetting> areainfo = SceneManager.CurSceneInfo.areainfo;
		if (areainfo == null || areainfo.Count < 2)
		{
			return true;
		}
		for (int i = 0; i < areainfo.Count; i++)
		{
			Rect rect = new Rect((float)areainfo[i].AreaLeft, (float)areainfo[i].AreaTop, (float)areainfo[i].AreaWidth, (float)areainfo[i].AreaHeight);
			// An ID is updated only when a rectangle contains the point; a point outside every
			// rectangle keeps the ID from the last call, and with overlapping rectangles the last
			// match wins.
			if (rect.Contains(new Vector2(playerpso.x, playerpso.y)))
			{
				SceneManager.curAreaID = areainfo[i].AreaID;
			}
			if (rect.Contains(new Vector2(endPoint.x, endPoint.y)))
			{
				this.targetAreaID = areainfo[i].AreaID;
			}
		}
		return SceneManager.curAreaID == this.targetAreaID;
	}

	public int NextArea(int tagetareaid)
	{
		// Starts the search with an empty visited list.
		return this.NextArea(tagetareaid, new List<int>());
	}

	/// <summary>
	/// Works backward from the target area to find the first area to enter from the current one.
	/// For example, if the current area is 1, the target is 3, area 2 has a portal to 3 and area 1
	/// has a portal to 2, then NextArea(3) recurses with 2, which is reached directly from 1, so it
	/// returns 2.
	/// </summary>
	private int NextArea(int tagetareaid, List<int> visited)
	{
		// The target already being the current area, or the map having no area portal data,
		// returns 0 with a log entry.
		if (tagetareaid == SceneManager.curAreaID)
		{
			if (LOG.LogError)
			{
				Debug.LogError("已在同一区域");
			}
			return 0;
		}
		if (!UnitySingleton<DataManager>.Instance.MapAreaInfo.ContainsKey(SceneManager.CurMapID))
		{
			if (LOG.LogError)
			{
				Debug.LogError("地图" + SceneManager.CurMapID + " 区域传送门配置错误");
			}
			return 0;
		}
		foreach (AreaItem item in UnitySingleton<DataManager>.Instance.GetMapAreaList(SceneManager.CurMapID, SceneManager.curAreaID))
		{
			if (item.nextid == tagetareaid)
			{
				return tagetareaid;
			}
		}
		// Marking the target as visited stops the recursion from looping between areas whose
		// portals point at each other.
		visited.Add(tagetareaid);
		foreach (int areaId in UnitySingleton<DataManager>.Instance.MapAreaInfo[SceneManager.CurMapID].Keys)
		{
			foreach (AreaItem item in UnitySingleton<DataManager>.Instance.GetMapAreaList(SceneManager.CurMapID, areaId))
			{
				if (item.nextid == tagetareaid && !visited.Contains(areaId))
				{
					int next = this.NextArea(areaId, visited);
					if (next != 0)
					{
						return next;
					}
				}
			}
		}
		// 0 means no chain of portals leads from the current area to the target.
		if (LOG.LogError)
		{
			Debug.LogError("not find this AreaID " + this.targetAreaID + " 的传送门");
		}
		return 0;
	}

	/// <summary>
	/// Starts an automatic NavMesh move to v. If v is in another area of the map, the destination
	/// becomes the portal toward that area. Returns false without moving when the target is within
	/// 1.5 units, movement is limited, a blocking skill runs outside path finding, or a correction
	/// is active.
	/// </summary>
	public bool SetMoveEndPoint(Vector3 v)
	{
		if (!this.bCanAutoMove)
		{
			return false;
		}
		Vector2 selfPos = new Vector2(base.transform.position.x, base.transform.position.z);
		Vector2 target = new Vector2(v.x, v.z);
		if (!this.SameArea(selfPos, target))
		{
			// GetMapAreaTransmitInfo gives the portal in the current area that leads toward the
			// area NextArea chose.
			AreaItem mapAreaTransmitInfo = UnitySingleton<DataManager>.Instance.GetMapAreaTransmitInfo(SceneManager.CurMapID, SceneManager.curAreaID, this.NextArea(this.targetAreaID));
			if (mapAreaTransmitInfo != null)
			{
				v = SceneManager.CurSceneInfo.GetRealVec(mapAreaTransmitInfo.posx, mapAreaTransmitInfo.posz);
				target = new Vector2(mapAreaTransmitInfo.posx, mapAreaTransmitInfo.posz);
			}
			else if (LOG.LogError)
			{
				Debug.LogError(string.Concat(new object[]
				{
					"not find MapArea: map",
					SceneManager.CurMapID,
					"  area:",
					SceneManager.curAreaID
				}));
			}
		}
		if (Vector2.Distance(target, selfPos) < 1.5f || LimitState.GetMoveLimit() || ((base.bSkillDo && !base.curSkillCanMove && !this.IsFindWay) || this.bUpdatePos))
		{
			this.bMiniMapFinWay = false;
			this.StopAutoMove();
			return false;
		}
		// A running auto move is stopped first, so its stop message goes out before the new path
		// starts.
		if (this.bAutoMove)
		{
			this.StopAutoMove();
		}
		// Area mask 255 allows NavMesh areas 0 through 7; the corners found fill the shared path
		// field.
		bool found = NavMesh.CalculatePath(base.transform.position, v, 255, this.path);
		if (found)
		{
			// A path found while a blocking skill runs during path finding sets bSkillFindWay, so
			// myAutoMove only advances waypoints without messages until the skill ends.
			if (base.bSkillDo && !base.curSkillCanMove && this.IsFindWay)
			{
				this.bSkillFindWay = true;
			}
			UnitySingleton<DataManager>.Instance.bNomalSkill = false;
			// Resetting tempPoint to -1 makes myAutoMove announce the first waypoint.
			this.tempPoint = -1;
			this.bAutoMove = true;
			this.endPoint = SceneManager.CurSceneInfo.GetRealVec(target.x, target.y);
			this.nextPoint = 0;
		}
		else
		{
			this.bMiniMapFinWay = false;
			this.StopFindWay();
			if (LOG.LogError)
			{
				Debug.LogError("Can not move to this point: " + v);
			}
		}
		// Runs either way: on success it selects corners[1] as the first waypoint; on failure
		// bAutoMove is false, so it only clears curAutoDir.
		this.NextPoint();
		return found;
	}

	/// <summary>
	/// Gives the last corner of the current path, or false with a zero point when no auto move is
	/// running or the path is empty.
	/// </summary>
	public bool GetLastAutoMovePoint(out Vector3 point)
	{
		if (this.bAutoMove)
		{
			if (this.path.corners.Length > 0)
			{
				point = this.path.corners[this.path.corners.Length - 1];
				return true;
			}
			point = Vector3.zero;
			return false;
		}
		point = Vector3.zero;
		return false;
	}

	/// <summary>
	/// A plainer version of SetMoveEndPoint: no area redirect, no movement-limit or skill checks,
	/// and a 0.5-unit minimum distance.
	/// </summary>
	public bool SetAMoveEndPoint(Vector3 v)
	{
		Vector2 selfPos = new Vector2(base.transform.position.x, base.transform.position.z);
		Vector2 target = new Vector2(v.x, v.z);
		if (Vector2.Distance(target, selfPos) < 0.5f)
		{
			this.StopAutoMove();
			return false;
		}
		bool found = NavMesh.CalculatePath(base.transform.position, v, 255, this.path);
		if (found)
		{
			this.tempPoint = -1;
			this.bAutoMove = true;
			this.endPoint = SceneManager.CurSceneInfo.GetRealVec(target.x, target.y);
			this.nextPoint = 0;
		}
		else if (LOG.LogError)
		{
			Debug.LogError("Can not move to this point: " + v);
		}
		this.NextPoint();
		return found;
	}

	/// <summary>
	/// Ends an automatic move and clears all path state. A stop message goes to the server only if
	/// an auto move was running. It then checks arrival, through CheckRoomTarget for room searches
	/// or the CheckTraget coroutine for named find-way targets.
	/// </summary>
	public void StopAutoMove()
	{
		if (this.bAutoMove)
		{
			this.BuildSendStopMovToServer();
		}
		this.tempPoint = -1;
		this.bAutoMove = false;
		this.bAutoRide = false;
		this.bSkillFindWay = false;
		this.nextPoint = 0;
		this.endPoint = Vector3.zero;
		this.path.ClearCorners();
		this.curAutoPoint = Vector3.zero;
		this.moveController.StopMove();
		if (this.tragetquest.RoomFind == 1)
		{
			this.CheckRoomTarget();
		}
		else if (this.IsFindWay && !string.IsNullOrEmpty(this.tragetquest.TragetName))
		{
			base.StartCoroutine(this.CheckTraget());
		}
	}

	/// <summary>
	/// bAutoMove is cleared before StopAutoMove, so no stop message goes out from there.
	/// PlayerFaceDir is reset and bMove cleared without any message, so the next movement sends a
	/// new start.
	/// </summary>
	public void StopMove()
	{
		this.bAutoMove = false;
		this.moveController.StopMove();
		this.PlayerFaceDir = 0f;
		this.StopAutoMove();
		this.bMove = false;
	}

	/// <summary>
	/// Acts only within 3 units (XZ) of the room target: it fights monsters, touches and finishes
	/// at normal NPCs, or gathers collect targets. A target name with no monster config stops path
	/// finding if any type-0 monster is present.
	/// </summary>
	private void CheckRoomTarget()
	{
		Vector2 selfPos = new Vector2(base.transform.position.x, base.transform.position.z);
		Vector2 targetPos = new Vector2(this.tragetquest.TragetPos.x, this.tragetquest.TragetPos.z);
		if (Vector2.Distance(selfPos, targetPos) <= 3f)
		{
			MonsterBase monster = UnitySingleton<DataManager>.Instance.GetMonster(this.tragetquest.TragetName);
			if (monster != null)
			{
				switch (monster.NPCType)
				{
				case (int)NpcType.NPC_TYPE_MONSTER:
					if (this.tragetquest.TragetNum != 0)
					{
						this.StopWayAndAutoFight();
					}
					break;
				case (int)NpcType.NPC_TYPE_NORMAL:
				{
					Monster npc = UnitySingleton<MonsterManager>.Instance.GetMonster(this.tragetquest.TragetName, (int)NpcType.NPC_TYPE_NORMAL);
					if (npc != null)
					{
						UnitySingleton<NetManager>.Instance.TouchNPC(npc, false, string.Empty);
					}
					this.StopFindWay();
					break;
				}
				case (int)NpcType.NPC_TYPE_COLLECT:
					if (this.tragetquest.TragetNum != 0 && !this.bGuagiing)
					{
						this.CheckGather();
					}
					break;
				}
			}
			else
			{
				List<Monster> allMonster = UnitySingleton<MonsterManager>.Instance.GetAllMonster();
				for (int i = 0; i < allMonster.Count; i++)
				{
					if (allMonster[i].m_MonsterType == 0u)
					{
						this.StopWayAndAutoFight();
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Stops path finding unless a guide is showing without auto skill use, or feature 6 is not
	/// available from DataManager.
	/// </summary>
	private void StopWayAndAutoFight()
	{
		if ((UnitySingleton<UIManager>.Instance.IsShowGuide && !UnitySingleton<UIManager>.Instance.AutoUseSkill) || !UnitySingleton<DataManager>.Instance.FunctionCanUse(6, true))
		{
			return;
		}
		this.StopFindWay();
	}

	/// <summary>
	/// Runs after an auto move ends. It does nothing when path finding is off, and ends the search
	/// when a map-only search has reached its map. Within 3 units of a listed target on the target
	/// map, it waits 0.1 seconds and then acts on the NPC type.
	/// </summary>
	public IEnumerator CheckTraget()
	{
		if (!this.IsFindWay)
		{
			yield break;
		}
		if (this.bFindMap && SceneManager.CurMapID == this.tragetquest.TragetMapID)
		{
			this.StopFindWay();
			yield break;
		}
		Vector3 selfPosition = base.transform.position;
		Vector2 playerpos = new Vector2(selfPosition.x, base.transform.position.z);
		Vector2 tragetpos = new Vector2(this.tragetquest.TragetPos.x, this.tragetquest.TragetPos.z);
		if (SceneManager.CurMapID.Equals(this.tragetquest.TragetMapID) && Vector2.Distance(playerpos, tragetpos) <= 3f)
		{
			MonsterBase mb = UnitySingleton<DataManager>.Instance.GetMonster(this.tragetquest.TragetName);
			if (mb != null)
			{
				yield return new WaitForSeconds(0.1f);
				switch (mb.NPCType)
				{
				case (int)NpcType.NPC_TYPE_MONSTER:
					if (this.tragetquest.TragetNum != 0)
					{
						this.StopWayAndAutoFight();
					}
					break;
				case (int)NpcType.NPC_TYPE_NORMAL:
					// A normal NPC whose camp does not match this building's camp is handled like
					// a monster target.
					if (!Helper.ComperCamp(UnitySingleton<MonsterManager>.Instance.GetAroundMonsterCamp(this.tragetquest.TragetName), this.m_btCamp))
					{
						if (this.tragetquest.TragetNum != 0)
						{
							this.StopWayAndAutoFight();
						}
					}
					else
					{
						Monster npc = UnitySingleton<MonsterManager>.Instance.GetMonster(this.tragetquest.TragetName, (int)NpcType.NPC_TYPE_NORMAL);
						if (npc != null)
						{
							UnitySingleton<UIManager>.Instance.OnSelectObj(npc);
						}
						// A quest ready to hand in touches the NPC for carriage quests and plays
						// the hand-in talk otherwise; a quest not yet taken asks the server for
						// its details; a quest in progress with goods shows a goods tip.
						if (this.tragetquest.curState == EQuestState.QUEST_STATE_CANDILIVER)
						{
							Quest questByID = UnitySingleton<QuestManager>.Instance.GetQuestByID(this.tragetquest.CurQuestID, this.tragetquest.CurQuestGroupID);
							if (questByID != null)
							{
								if (questByID.m_nQuestType == EQuestType.QUESTTYPE_CARRIAGE)
								{
									if (npc != null)
									{
										UnitySingleton<NetManager>.Instance.TouchNPC(npc, false, string.Empty);
									}
								}
								else if (npc != null)
								{
									UnitySingleton<UIManager>.Instance.AddTalkMovie(questByID.m_nQuestCanShellTalk, this.tragetquest.CurQuestGroupID, this.tragetquest.CurQuestID, (int)QuestDialogType.QUEST_DIALOG_NORMAL, (int)npc.ID, true);
								}
								else
								{
									UnitySingleton<UIManager>.Instance.AddTalkMovie(questByID.m_nQuestCanShellTalk, this.tragetquest.CurQuestGroupID, this.tragetquest.CurQuestID, (int)QuestDialogType.QUEST_DIALOG_NORMAL, 0, true);
								}
							}
						}
						else if (this.tragetquest.curState == EQuestState.QUEST_STATE_NONE)
						{
							MSGC2S_QUERYQUESTDETAIL detailMsg = new MSGC2S_QUERYQUESTDETAIL();
							detailMsg.groupID = (uint)this.tragetquest.CurQuestGroupID;
							detailMsg.questID = (uint)this.tragetquest.CurQuestID;
							detailMsg.npcID = 0u;
							detailMsg.nType = 1u;
							UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(detailMsg));
							// The requested group, quest and NPC IDs are stored on NetManager
							// along with the query.
							UnitySingleton<NetManager>.Instance.n_gid = this.tragetquest.CurQuestGroupID;
							UnitySingleton<NetManager>.Instance.n_qid = this.tragetquest.CurQuestID;
							UnitySingleton<NetManager>.Instance.n_npcid = ((npc == null) ? 0 : ((int)npc.ID));
						}
						else if (this.tragetquest.curState == EQuestState.QUEST_STATE_DOING && this.tragetquest.goods != null)
						{
							UnitySingleton<UIManager>.Instance.AddGTip_BR(1, this.tragetquest.goods);
						}
						// Group 0 means a plain search with no quest, so the NPC is simply
						// touched.
						if (this.tragetquest.CurQuestGroupID == 0 && npc != null)
						{
							UnitySingleton<NetManager>.Instance.TouchNPC(npc, false, string.Empty);
						}
						UnitySingleton<MonsterManager>.Instance.ClearOldId();
						this.StopFindWay();
					}
					break;
				case (int)NpcType.NPC_TYPE_COLLECT:
					if (this.tragetquest.TragetNum != 0 && !this.bGuagiing)
					{
						this.CheckGather();
					}
					break;
				}
			}
		}
		// The guide trigger fires whenever the coroutine gets past its two early exits, arrived or
		// not.
		UnitySingleton<UIManager>.Instance.OnGuide(GuideTriggerType.TaskEndPoint, this.tragetquest.CurQuestGroupID, this.tragetquest.CurQuestID);
	}

	/// <summary>
	/// Finds the collect target by ID or by name and moves the target position to it. It touches
	/// the target and returns true within 4 units; otherwise it starts a path toward it and returns
	/// false.
	/// </summary>
	private bool CheckGather()
	{
		UnitySingleton<MonsterManager>.Instance.ClearOldId();
		Monster monster = null;
		if (this.tragetquest.TragetID != 0u)
		{
			monster = UnitySingleton<MonsterManager>.Instance.GetMonster(this.tragetquest.TragetID);
		}
		else
		{
			monster = UnitySingleton<MonsterManager>.Instance.GetMonster(this.tragetquest.TragetName, (int)NpcType.NPC_TYPE_COLLECT);
		}
		if (monster != null)
		{
			this.tragetquest.TragetPos = SceneManager.CurSceneInfo.GetRealVec(monster.transform.position.x, monster.transform.position.z);
			// The target takes this building's height, so the 4-unit check measures only
			// horizontal distance.
			this.tragetquest.TragetPos.y = base.transform.position.y;
			this.tragetquest.TragetID = monster.ID;
			if (Vector3.Distance(base.transform.position, this.tragetquest.TragetPos) <= 4f)
			{
				UnitySingleton<NetManager>.Instance.TouchNPC(monster, false, string.Empty);
				this.tragetquest.TragetID = 0u;
				return true;
			}
			this.SetMoveEndPoint(this.tragetquest.TragetPos);
		}
		return false;
	}

	public bool IsSameQuest(int groupid, int questid)
	{
		return this.tragetquest.CurQuestGroupID.Equals(groupid) && this.tragetquest.CurQuestID.Equals(questid);
	}

	/// <summary>
	/// Chooses the next waypoint from the path corners; corner 0 is the start of the path, so it is
	/// skipped. With corners [A, B, C]: nextPoint 0 selects B, nextPoint 1 selects C, and nextPoint
	/// 2 falls back to endPoint.
	/// </summary>
	private void NextPoint()
	{
		if (this.bAutoMove)
		{
			if (this.path.corners.Length > this.nextPoint + 1)
			{
				this.curAutoPoint = this.path.corners[this.nextPoint + 1];
			}
			else
			{
				this.curAutoPoint = this.endPoint;
			}
		}
		this.curAutoDir = Vector3.zero;
	}

	/// <summary>
	/// Server-driven move for clients that do not steer this building: it snaps to startpos when
	/// more than 0.1 units off and then moves in the given direction every step.
	/// </summary>
	public void MoveByMsg(float moverdir, Vector3 startpos)
	{
		if (this.canOperateBuilding)
		{
			return;
		}
		this.OtherSotpMove();
		this.bUpdatePos = false;
		Vector2 startPos2D = new Vector2(startpos.x, startpos.z);
		Vector2 selfPos = new Vector2(base.transform.position.x, base.transform.position.z);
		if (Vector2.Distance(startPos2D, selfPos) > 0.1f)
		{
			base.transform.position = startpos;
		}
		this.OtherPlayerMoveDir = Helper.GetDir(moverdir);
		this.bMoveByMsg = true;
	}

	/// <summary>
	/// Applies server-driven movement. With bAutoMove it drives toward endPoint and clears the move
	/// when MoveTo returns false; otherwise it keeps moving in the message direction until a
	/// pending end point is reached.
	/// </summary>
	private void OtherMove()
	{
		if (this.canOperateBuilding || !this.bMoveByMsg)
		{
			return;
		}
		if (!base.IsAlive || this.bUpdatePos)
		{
			return;
		}
		if (this.bAutoMove)
		{
			if (!this.moveController.MoveTo(this.endPoint))
			{
				this.moveController.StopMove();
				this.bAutoMove = false;
				this.bMoveByMsg = false;
				this.endPoint = Vector3.zero;
			}
		}
		else
		{
			this.moveController.MoveBy(this.OtherPlayerMoveDir);
			if (!this.bEndMove && this.moveController.MoveTo(this.endPoint))
			{
				this.bEndMove = true;
				this.endPoint = Vector3.zero;
				this.moveController.StopMove();
				this.OtherPlayerMoveDir = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Ends a server-driven move, snapping to endpos only when more than 0.1 units away; it is
	/// ignored during a correction.
	/// </summary>
	public void OtherSotpMove(Vector3 endpos)
	{
		if (this.bUpdatePos)
		{
			return;
		}
		if (Vector3.Distance(base.transform.position, endpos) > 0.1f)
		{
			this.moveController.StopMove();
			this.bMoveByMsg = false;
			this.bEndMove = true;
			this.bAutoMove = false;
			this.SetPosition(endpos, true);
		}
		else
		{
			this.moveController.StopMove();
			this.bMoveByMsg = false;
			this.bEndMove = true;
			this.bAutoMove = false;
		}
	}

	public void OtherSotpMove()
	{
		this.moveController.StopMove();
		this.bMoveByMsg = false;
		this.bEndMove = true;
		this.bAutoMove = false;
		this.endPoint = Vector3.zero;
	}

	/// <summary>
	/// Server-driven move to a target point: it snaps to the start position when more than 0.1
	/// units off, then lets OtherMove drive toward tragetpos.
	/// </summary>
	public void AutotoMoveByMsg(Vector3 Startpos, Vector3 tragetpos)
	{
		this.bUpdatePos = false;
		Vector2 startPos2D = new Vector2(Startpos.x, Startpos.z);
		Vector2 selfPos = new Vector2(base.transform.position.x, base.transform.position.z);
		if (Vector2.Distance(startPos2D, selfPos) > 0.1f)
		{
			base.transform.position = Startpos;
		}
		this.bMoveByMsg = true;
		this.bAutoMove = true;
		this.endPoint = tragetpos;
	}

	/// <summary>
	/// Glides toward tempPos during a correction. A dead building cancels it. When less than 0.001
	/// seconds remain, the correction ends and the position is set to the scene value for the
	/// current XZ.
	/// </summary>
	private void UpdatePos()
	{
		if (!base.IsAlive)
		{
			this.bUpdatePos = false;
			return;
		}
		if (!this.bUpdatePos)
		{
			return;
		}
		if (this.uppostime < 0.001f)
		{
			this.bUpdatePos = false;
			Vector3 realVec = SceneManager.CurSceneInfo.GetRealVec(base.transform.position.x, base.transform.position.z);
			base.transform.position = realVec;
			this.bRotation = false;
			if (this.bAction)
			{
				this.bAction = false;
			}
			return;
		}
		if (this.bRotation)
		{
			// The vertical part is removed from the direction before LookRotation, so the building
			// turns only around its vertical axis.
			Vector3 normalized = (this.tempPos - base.transform.position).normalized;
			base.transform.rotation = Quaternion.LookRotation(normalized - new Vector3(0f, normalized.y, 0f));
		}
		base.transform.localPosition = Vector3.SmoothDamp(base.transform.localPosition, this.tempPos, ref this.refcity, this.uppostime);
		// The countdown uses fixedDeltaTime because this runs from FixedUpdate.
		this.uppostime -= Time.fixedDeltaTime;
	}

	public void StopUpdateP()
	{
		this.vdir = Vector3.zero;
		this.bUpdatePos = false;
		this.tempPos = Vector3.zero;
	}

	/// <summary>
	/// Starts a correction toward pos. With time in milliseconds, for example 500 ms over 3 units,
	/// fspeed is 6 and the glide lasts 0.5 seconds. With time 0, the glide keeps the current height
	/// and lasts distance/6 seconds, so 12 units take 2 seconds.
	/// </summary>
	public void SetUpdatePos(Vector3 pos, byte brotaion, uint time)
	{
		this.uppostime = 0.5f;
		if (this.IsMainRider)
		{
			UnitySingleton<SoundManager>.Instance.StopAllRun();
		}
		if (time > 0u)
		{
			this.fspeed = Vector3.Distance(pos, base.transform.localPosition) / (1f * (time / 1000f));
			this.uppostime = time / 1000f;
		}
		else
		{
			Vector3 localPosition = base.transform.localPosition;
			pos.y = localPosition.y;
			this.uppostime = Vector3.Distance(pos, base.transform.localPosition) / 6f;
		}
		// All other movement is stopped first, and since StopAutoMove runs, a running auto move
		// also sends its stop message.
		this.OtherSotpMove();
		this.StopAutoMove();
		this.bUpdatePos = true;
		this.tempPos = pos;
		this.vdir = (pos - base.transform.position).normalized;
		// brotaion 1 turns the building toward the target during the glide; 2 plays the move
		// animation once.
		if (brotaion == 1)
		{
			this.bRotation = true;
		}
		else if (brotaion == 2)
		{
			this.bAction = true;
			this.MovePlay(false);
		}
	}

	/// <summary>
	/// Without bface, time 1 ms sets uppostime to 0.001: one SmoothDamp step runs with that
	/// smoothing time, the countdown goes negative, and the next step finishes by snapping. With
	/// bface, the glide lasts distance/6 seconds and the controller also moves in that direction.
	/// </summary>
	public void MoveTo(Vector3 pos, bool bface = false)
	{
		Vector3 dir = pos - base.transform.position;
		if (!bface)
		{
			this.SetUpdatePos(pos, 0, 1u);
		}
		else
		{
			this.SetUpdatePos(pos, 0, 0u);
		}
		if (bface)
		{
			this.moveController.MoveBy(dir);
		}
	}

	/// <summary>
	/// Starts a quest search by target name. A name that parses as an integer is shown as a message
	/// ID and nothing moves. Otherwise the listed position is stored with the quest data, and the
	/// map-type checks decide between a prompt, a tip or path finding.
	/// </summary>
	public void FindRole(string tragetname, int num, int groupid, int questid, EQuestState state = EQuestState.NULL, GoodsData goods = null)
	{
		this.tragetquest.TragetName = tragetname;
		int messageId = 0;
		if (int.TryParse(tragetname, out messageId))
		{
			UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, int.Parse(tragetname), MessageDisposType.NULL, null, null);
			return;
		}
		PosItem monsterPosInfo = UnitySingleton<DataManager>.Instance.GetMonsterPosInfo(tragetname);
		if (monsterPosInfo != null)
		{
			this.tragetquest.TragetMapID = monsterPosInfo.mapid;
			this.tragetquest.TragetPos = new Vector3(monsterPosInfo.posx, 1f, monsterPosInfo.posz);
			this.tragetquest.TragetNum = num;
			this.tragetquest.CurQuestGroupID = groupid;
			this.tragetquest.CurQuestID = questid;
			this.tragetquest.curState = state;
			this.tragetquest.goods = goods;
			this.tragetquest.RoomFind = 0;
			// A target on a type-101 map while the current map is another type asks the player to
			// enter it; on a type-101 map only tips are shown, and no path is started.
			if (UnitySingleton<SceneManager>.Instance.GetMapType((int)monsterPosInfo.mapid) == 101 && UnitySingleton<SceneManager>.Instance.GetMapType((int)SceneManager.CurMapID) != 101)
			{
				string enterRoomTip = UnitySingleton<DataManager>.Instance.GetString(150368);
				enterRoomTip = string.Format(enterRoomTip, UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<SceneManager>.Instance.GetMapName((int)monsterPosInfo.mapid)));
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, enterRoomTip, MessageDisposType.EnterRoom, null, null);
			}
			else if (UnitySingleton<SceneManager>.Instance.GetMapFindWay((int)SceneManager.CurMapID) == 0 && UnitySingleton<SceneManager>.Instance.GetMapType((int)SceneManager.CurMapID) == 101 && SceneManager.CurMapID != monsterPosInfo.mapid)
			{
				UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150203));
			}
			else if (UnitySingleton<SceneManager>.Instance.GetMapType((int)SceneManager.CurMapID) == 101)
			{
				UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150202));
			}
			else
			{
				MonsterBase monster = UnitySingleton<DataManager>.Instance.GetMonster(tragetname);
				// A collect target already within reach is touched at once; only the find-way flag
				// is set and no path is built.
				if (monster != null && monster.NPCType == (int)NpcType.NPC_TYPE_COLLECT && this.CheckGather())
				{
					this.IsFindWay = true;
				}
				else
				{
					this._FindRole();
				}
			}
		}
	}

	/// <summary>
	/// Stops path finding when the target name contains the given substring.
	/// </summary>
	public void CheckAutoFindWay()
	{
		if (this.tragetquest.TragetName != null && this.tragetquest.TragetName.IndexOf("传送") != -1)
		{
			this.StopFindWay();
		}
	}

	public void FindRole(string oldName)
	{
		Vector3 vector = Vector3.zero;
		this.FindRole(oldName, out vector);
	}

	/// <summary>
	/// A search by target name alone, with no quest; tragetpos is the target's listed position
	/// (zero when the name is not listed).
	/// </summary>
	public void FindRole(string oldName, out Vector3 tragetpos)
	{
		tragetpos = Vector3.zero;
		PosItem monsterPosInfo = UnitySingleton<DataManager>.Instance.GetMonsterPosInfo(oldName);
		if (monsterPosInfo != null)
		{
			tragetpos = new Vector3(monsterPosInfo.posx, 1f, monsterPosInfo.posz);
		}
		this.FindRole(oldName, 0, 0, 0);
	}

	/// <summary>
	/// Searches for a map alone: the target position is zero and bFindMap ends the search on
	/// arrival at the map.
	/// </summary>
	public void FindMap(uint mapid)
	{
		this.tragetquest.TragetMapID = mapid;
		this.tragetquest.TragetPos = Vector3.zero;
		this.tragetquest.TragetNum = 0;
		this.tragetquest.LastTragetName = string.Empty;
		this.tragetquest.CurQuestGroupID = 0;
		this.tragetquest.CurQuestID = 0;
		this.tragetquest.RoomFind = 0;
		this.bFindMap = true;
		this._FindRole();
	}

	/// <summary>
	/// Searches for a target in the current map. A live monster's position is used first, then the
	/// listed position; if neither exists, nothing starts.
	/// </summary>
	public void RoomFindRole(string oldName, int targetNum)
	{
		this.tragetquest.TragetName = oldName;
		int messageId = 0;
		if (int.TryParse(oldName, out messageId))
		{
			UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, int.Parse(oldName), MessageDisposType.NULL, null, null);
			return;
		}
		this.tragetquest.TragetMapID = SceneManager.CurMapID;
		this.tragetquest.TragetNum = targetNum;
		this.tragetquest.RoomFind = 1;
		Monster monster = UnitySingleton<MonsterManager>.Instance.GetMonster(this.tragetquest.TragetName, (int)NpcType.NPC_TYPE_MONSTER);
		if (monster != null)
		{
			this.tragetquest.TragetPos = monster.GetPosition();
		}
		else
		{
			PosItem monsterPosInfo = UnitySingleton<DataManager>.Instance.GetMonsterPosInfo(oldName);
			if (monsterPosInfo == null)
			{
				return;
			}
			this.tragetquest.TragetPos = new Vector3(monsterPosInfo.posx, 1f, monsterPosInfo.posz);
		}
		this._FindRole();
	}

	/// <summary>
	/// Goes to a point under a fixed target name and keeps createid for the goods found there.
	/// </summary>
	public void GoMapPoint(uint mapid, Vector3 tragetpos, ulong createid)
	{
		this.TreasureGoodsCreateID = createid;
		this.tragetquest.TragetMapID = mapid;
		this.tragetquest.TragetPos = tragetpos;
		this.tragetquest.TragetNum = 0;
		this.tragetquest.TragetName = "宝藏";
		this.tragetquest.CurQuestGroupID = 0;
		this.tragetquest.CurQuestID = 0;
		this._FindRole();
	}

	/// <summary>
	/// Goes to a point without bFindMap, so the search ends through the arrival checks, not on
	/// entering the map.
	/// </summary>
	public void FindCarriage(uint mapid, Vector3 tragetpos)
	{
		this.tragetquest.TragetMapID = mapid;
		this.tragetquest.TragetPos = tragetpos;
		this.tragetquest.TragetNum = 0;
		this.tragetquest.TragetName = string.Empty;
		this.tragetquest.CurQuestGroupID = 0;
		this.tragetquest.CurQuestID = 0;
		this._FindRole();
	}

	/// <summary>
	/// Like FindCarriage, but ends as soon as the target map is entered.
	/// </summary>
	public void GoMapPoint(uint mapid, Vector3 tragetpos)
	{
		this.tragetquest.TragetMapID = mapid;
		this.tragetquest.TragetPos = tragetpos;
		this.tragetquest.TragetNum = 0;
		this.tragetquest.TragetName = string.Empty;
		this.tragetquest.CurQuestGroupID = 0;
		this.tragetquest.CurQuestID = 0;
		this.bFindMap = true;
		this._FindRole();
	}

	/// <summary>
	/// While a skill that forbids movement runs, the search is only flagged in NeedFindWayAngan and
	/// deferred. Otherwise routes are rebuilt from tragetquest, and a cross-map route heads first
	/// for the transmit point to SelectWay[0].
	/// </summary>
	private void _FindRole()
	{
		if (base.bSkillDo && !base.curSkillCanMove)
		{
			this.NeedFindWayAngan = true;
			return;
		}
		this.NeedFindWayAngan = false;
		this.SelectWay.Clear();
		this.FindWay(this.tragetquest.TragetMapID, this.tragetquest.TragetPos);
		if (this.SelectWay.Count > 0 && UnitySingleton<DataManager>.Instance.MapTransmitInfo.ContainsKey(SceneManager.CurMapID))
		{
			TransmitItem mapTransmitInfo = UnitySingleton<DataManager>.Instance.GetMapTransmitInfo(SceneManager.CurMapID, this.SelectWay[0], this.m_btCamp);
			if (mapTransmitInfo != null)
			{
				float posx = mapTransmitInfo.posx;
				float posz = mapTransmitInfo.posz;
				Vector3 realVec = SceneManager.CurSceneInfo.GetRealVec(posx, posz);
				this.SetMoveEndPoint(realVec);
			}
		}
	}

	public void GoToQuestDest()
	{
		PosItem monsterPosInfo = UnitySingleton<DataManager>.Instance.GetMonsterPosInfo(this.tragetquest.LastTragetName);
		if (monsterPosInfo != null)
		{
			this.tragetquest.TragetMapID = monsterPosInfo.mapid;
			this.tragetquest.TragetPos = new Vector3(monsterPosInfo.posx, 1f, monsterPosInfo.posz);
			this.tragetquest.TragetName = this.tragetquest.LastTragetName;
			this._FindRole();
		}
	}

	/// <summary>
	/// Continues a cross-map search after a move ends. A reached target map ends a map-only search.
	/// With more than one map left, it drops the reached map and heads for the next transmit point;
	/// otherwise it heads for the target position in the current map.
	/// </summary>
	public void FindNextWay()
	{
		this.StopAutoMove();
		if (!this.IsFindWay)
		{
			this.StopFindWay();
			return;
		}
		if (this.bFindMap && SceneManager.CurMapID == this.tragetquest.TragetMapID)
		{
			this.StopFindWay();
			return;
		}
		if (this.SelectWay.Count > 1)
		{
			this.SelectWay.RemoveAt(0);
			if (!UnitySingleton<DataManager>.Instance.MapTransmitInfo.ContainsKey(SceneManager.CurMapID))
			{
				this.StopFindWay();
				return;
			}
			TransmitItem mapTransmitInfo = UnitySingleton<DataManager>.Instance.GetMapTransmitInfo(SceneManager.CurMapID, this.SelectWay[0], this.m_btCamp);
			if (mapTransmitInfo == null)
			{
				this.StopFindWay();
				return;
			}
			float posx = mapTransmitInfo.posx;
			float posz = mapTransmitInfo.posz;
			Vector3 realVec = SceneManager.CurSceneInfo.GetRealVec(posx, posz);
			this.SetMoveEndPoint(realVec);
		}
		else
		{
			Vector3 realVec2 = SceneManager.CurSceneInfo.GetRealVec(this.tragetquest.TragetPos.x, this.tragetquest.TragetPos.z);
			this.SetMoveEndPoint(realVec2);
		}
	}

	/// <summary>
	/// Routing is refused in three server scene types, and both the current and target maps need
	/// transmit data. The same map routes directly; another map fills SelectWay through SerchMap
	/// and sets the find-way flag even if no route is found.
	/// </summary>
	private void FindWay(uint mapid, Vector3 pos)
	{
		if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170024));
		}
		else if (!UnitySingleton<DataManager>.Instance.MapTransmitInfo.ContainsKey(SceneManager.CurMapID) || !UnitySingleton<DataManager>.Instance.MapTransmitInfo.ContainsKey(mapid))
		{
			UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100240, MessageDisposType.NULL, null, null);
		}
		else if (SceneManager.CurMapID == mapid)
		{
			Vector3 realVec = SceneManager.CurSceneInfo.GetRealVec(pos.x, pos.z);
			this.IsFindWay = true;
			this.SetMoveEndPoint(realVec);
		}
		else
		{
			List<uint> havefind = new List<uint>();
			List<uint> findlist = new List<uint>();
			havefind.Add(SceneManager.CurMapID);
			this.SerchMap(UnitySingleton<DataManager>.Instance.MapTransmitInfo[SceneManager.CurMapID], havefind, findlist);
			this.IsFindWay = true;
		}
	}

	/// <summary>
	/// Depth-first search over transmit points. Each point leads to a map (nextid) and is usable
	/// only if its camp is 0 or matches this building's camp. Reaching the target map stores the
	/// route, ending with the target, in SelectWay.
	/// </summary>
	private void SerchMap(List<TransmitItem> Item, List<uint> havefind, List<uint> findlist)
	{
		foreach (TransmitItem item in Item)
		{
			List<uint> way = new List<uint>(findlist.ToArray());
			uint nextMap = item.nextid;
			if (this.m_btCamp == item.camp || item.camp == 0)
			{
				if (!havefind.Contains(nextMap))
				{
					if (nextMap == this.tragetquest.TragetMapID)
					{
						way.Add(nextMap);
						this.SelectWay = new List<uint>(way.ToArray());
						break;
					}
					// The maps already searched plus every neighbor at this level are passed down
					// as visited, so deeper levels skip them.
					List<uint> visited = new List<uint>(havefind.ToArray());
					foreach (TransmitItem sibling in Item)
					{
						visited.Add(sibling.nextid);
					}
					List<uint> nextWay = new List<uint>(findlist.ToArray());
					nextWay.Add(nextMap);
					if (UnitySingleton<DataManager>.Instance.MapTransmitInfo.ContainsKey(nextMap))
					{
						this.SerchMap(UnitySingleton<DataManager>.Instance.MapTransmitInfo[nextMap], visited, nextWay);
					}
				}
			}
		}
	}

	/// <summary>
	/// Ends path finding and replaces the target with an empty one.
	/// </summary>
	public void StopFindWay()
	{
		this.IsFindWay = false;
		this.bFindMap = false;
		this.tragetquest = new TragetQuest(string.Empty, string.Empty, 0u, Vector3.zero, 0, 0u, 0, 0);
		this.SelectWay.Clear();
	}

	/// <summary>
	/// While moving toward a skill target, checks every 0.1 seconds. A missing or dead target stops
	/// the move; being within skill range or 0.05 units of the skill position stops it too and,
	/// unless autoplay is on, casts the wanted skill.
	/// </summary>
	private void UpdateSkillMove()
	{
		if (!base.bSkillMove)
		{
			return;
		}
		if (this.skillMovejudge <= 0f)
		{
			this.skillMovejudge = 0.1f;
			if (null == base.SkillTarget || !base.SkillTarget.IsAlive)
			{
				base.bSkillMove = false;
				this.StopAutoMove();
				return;
			}
			if (Vector3.Distance(base.SkillTarget.transform.localPosition, base.transform.localPosition) <= base.CurSkillUseRange || Vector3.Distance(base.transform.localPosition, base.SkillTargetPos) <= 0.05f)
			{
				this.StopAutoMove();
				base.bSkillMove = false;
				if (!base.SkillAutoPlay)
				{
					if (base.CurWantSkillID == 0)
					{
						base.bSkillMove = false;
						base.SkillTarget = null;
					}
					else if (UnitySingleton<DataManager>.Instance.GetMainPlayerSkill(base.CurWantSkillID) != null)
					{
						this.UseSkill(base.CurWantSkillID, UnitySingleton<DataManager>.Instance.GetMainPlayerSkill(base.CurWantSkillID).SkillLv);
					}
				}
			}
		}
		else
		{
			this.skillMovejudge -= Time.deltaTime;
		}
	}

	private Vector3 MoveVisualAngleControl()
	{
		Vector3 result = Vector3.zero;
		result = UIManager.TouchDir;
		return result;
	}

	/// <summary>
	/// On seats that can turn, horizontal touch input turns the building and its camera by
	/// visualspeed degrees per second, within visualLeft and visualRight of the base yaw.
	/// </summary>
	private void ChangeTheVisualAngleControl()
	{
		if (!this.canChangeVisualAngle)
		{
			return;
		}
		if (this.cameraController == null)
		{
			return;
		}
		Vector3 touchDir = this.MoveVisualAngleControl();
		if (touchDir.x != 0f)
		{
			float step = Time.deltaTime * this.visualspeed;
			Quaternion localRotation = base.transform.localRotation;
			Vector3 eulerAngles = localRotation.eulerAngles;
			float y = eulerAngles.y;
			// Signed offset from the base yaw, in -180 to 180. For example, base 350 and current
			// 10 give +20, checked against visualRight.
			float offsetAngle = Mathf.DeltaAngle(this.BuildingResourceRotateY, y);
			if (touchDir.x > 0f && offsetAngle < this.visualRight)
			{
				this.cameraController.rotationY += step;
				this.changeTotal += step;
				base.transform.Rotate(new Vector3(0f, step, 0f));
			}
			else if (touchDir.x < 0f && offsetAngle > this.visualLeft)
			{
				this.cameraController.rotationY -= step;
				base.transform.Rotate(new Vector3(0f, -step, 0f));
				this.changeTotal -= step;
			}
			// Once the turn adds up to 5 degrees either way, the new facing is sent to the server
			// and the running total restarts. At 30 degrees per second with 0.02-second steps,
			// that takes about 9 steps.
			if (Mathf.Abs(this.changeTotal) >= 5f)
			{
				MSGC2S_CHANGESHAPEDIR dirMsg = new MSGC2S_CHANGESHAPEDIR();
				dirMsg.nTargType = (int)this.Type;
				dirMsg.nTargetID = this.ID;
				dirMsg.fDir = Helper.GetRadian(base.transform.forward.normalized.x, base.transform.forward.normalized.z);
				UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(dirMsg));
				this.changeTotal = 0f;
			}
		}
	}

	/// <summary>
	/// Sets the rim color from the building's color effect: level 0 when no listed player sits
	/// inside, otherwise the level indexed by the occupant's CrystalTeam, so team 2 uses Levels[2].
	/// Configs with fewer than 3 levels are ignored.
	/// </summary>
	public void UpdateEffect()
	{
		int effectID = UnitySingleton<DataManager>.Instance.GetBuildingBase(base.OrgName).EffectID;
		if (effectID == 0)
		{
			return;
		}
		_EffectColorInfo colorEffect = UnitySingleton<DataManager>.Instance.GetColorEffect(effectID);
		if (colorEffect == null)
		{
			return;
		}
		if (colorEffect.Levels.Count < 3)
		{
			return;
		}
		Player buildingPlayer = this.GetBuildingPlayer();
		if (buildingPlayer == null)
		{
			this.SetEffect(colorEffect.Levels[0]);
			return;
		}
		this.SetEffect(colorEffect.Levels[buildingPlayer.CrystalTeam]);
	}

	/// <summary>
	/// Finds the SkinnedMeshRenderer once and caches it, then gives it a new material copied from
	/// the shared one with the rim color, power and RIM keyword set.
	/// </summary>
	protected void SetEffect(EffectLevel effect)
	{
		if (this.my_msr == null)
		{
			this.my_msr = base.gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
		}
		if (this.my_msr != null)
		{
			Material material = new Material(this.my_msr.sharedMaterial);
			material.SetColor("_RimColor", new Color32(effect.colorR, effect.colorG, effect.colorB, effect.colorA));
			material.SetFloat("_RimPower", effect.power);
			this.my_msr.sharedMaterial = material;
			Helper.SetMatKey(ref material, "RIM");
		}
	}
}
