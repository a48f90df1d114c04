/// <summary>
/// Death and revive window: ShowReborn takes the server's MSGS2C_RELIVE_INFO, writes the killer's
/// name and lays out one of three panels, a leave countdown or a revive countdown for the listed
/// copy scene types, or the normal panel with Btn_Place and Btn_Peace choices. Reborn sends
/// MSGC2S_RELIVE_SELECT with type 1 (place) or 2 (peace) and hides the window. FixedUpdate ticks
/// once per second of fixed time and advances the copy countdown, the leave countdown and the peace
/// punishment countdown, each guarded by its own flag or counter.
/// </summary>
public class UIReborn : UIWindow
{
	private bool bInit;

	private UnityEngine.GameObject objBtn;

	private UnityEngine.GameObject ObjSpecialScene;

	private int specialSceneTime;

	private bool bSpecialScene;

	private UnityEngine.GameObject ObjSpcialFreeReb;

	private UILabel labSpecialTip;

	private UnityEngine.GameObject ObjNormal;

	private UILabel Lab_Place_;

	private UILabel Label_PeaceTitle;

	private UILabel Lab_Peace_;

	private uint PeacePunishTime;

	private bool CanCurPosRelive;

	private UnityEngine.GameObject objPunish;

	private UILabel labPunish;

	private UILabel labCDT;

	private bool bFuBenCDT;

	private int fuBenCDT;

	/// <summary>
	/// Gates Reborn(1); DisposeNormal clears it when neither gems nor coupons cover the revive
	/// cost.
	/// </summary>
	private bool canReborn_place = true;

	/// <summary>
	/// Set by DisposeNormal when the place revive is affordable; UpdateAutoRelive counts
	/// autoRebornTime down while it is set.
	/// </summary>
	private bool canAutoReborn;

	private string strPunishTip = string.Empty;

	/// <summary>
	/// Seconds of fixed time left until the next one-second tick in FixedUpdate.
	/// </summary>
	private float updateTime = 1f;

	private int autoRebornTime = 5;

	/// <summary>
	/// For the eight listed scene types, map revive type 0 starts a 10-second leave countdown and
	/// any other type a 5-second countdown that revives; returns true so ShowReborn skips
	/// DisposeNormal, and false for every other scene type.
	/// </summary>
	private bool DisposeSpecial()
	{
		if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NORMALCOPY || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_FVE || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MAGICPORTAL || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_LOADBALANCE || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_DIMEN || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_SPECIALCOPY || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_FAMILY || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_DEVILLACEY)
		{
			if (UnitySingleton<SceneManager>.Instance.GetReviveTypeByID((int)SceneManager.CurMapID) == 0)
			{
				this.ObjNormal.SetActive(false);
				this.ObjSpcialFreeReb.SetActive(false);
				this.ObjSpecialScene.SetActive(true);
				this.specialSceneTime = 10;
				this.labSpecialTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531276), this.specialSceneTime);
				this.bSpecialScene = true;
			}
			else
			{
				this.fuBenCDT = 5;
				this.canReborn_place = true;
				this.labCDT.text = this.fuBenCDT.ToString();
				this.ObjNormal.SetActive(false);
				this.ObjSpcialFreeReb.SetActive(true);
				this.ObjSpecialScene.SetActive(false);
				this.bFuBenCDT = true;
			}
			return true;
		}
		return false;
	}

	public void ShowPunish()
	{
		this.objPunish.SetActive(true);
	}

	public void HidePunish()
	{
		this.objPunish.SetActive(false);
	}

	public void ReliveWithGem()
	{
		this.Reborn(1);
	}

	private void DisposeNormal(MSGS2C_RELIVE_INFO msg)
	{
		this.canAutoReborn = false;
		this.CanCurPosRelive = (msg.ucCanCurPosRelive == 1);
		if (msg.ucCanCurPosRelive == 1)
		{
			this.canReborn_place = true;
			// A zero revive price hides the place button and becomes int.MaxValue, so the
			// affordability check below fails for any balance under int.MaxValue.
			this.objBtn.SetActive(msg.reliveGem != 0);
			if (msg.reliveGem == 0)
			{
				if (LOG.LogError)
				{
					UnityEngine.Debug.LogError ("比例错误，不能为0");
				}
				msg.reliveGem = int.MaxValue;
			}
			this.objPunish.transform.FindChild("Lab_PunishGem").GetComponent<UILabel>().text = msg.reliveGem.ToString();
			this.Lab_Place_.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(90214), msg.reliveGem) + "\n";
			// Blocked only when both balances fall short, e.g. cost 50 with 30 gems and 80 coupons
			// still counts as affordable; button_26 and button_24 sprites show the blocked and
			// open states.
			if (GameCurrency.Gem < msg.reliveGem && GameCurrency.Coupons < msg.reliveGem)
			{
				base.transform.FindChild("ObjNormal/Btn_Place/Background").GetComponent<UISprite>().spriteName = "button_26";
				base.transform.FindChild("ObjShowPunish/Btn_Relive/bg").GetComponent<UISprite>().spriteName = "button_26";
				this.canReborn_place = false;
				this.Lab_Place_.text += UnitySingleton<DataManager>.Instance.GetString(90169);
			}
			else
			{
				base.transform.FindChild("ObjNormal/Btn_Place/Background").GetComponent<UISprite>().spriteName = "button_24";
				base.transform.FindChild("ObjShowPunish/Btn_Relive/bg").GetComponent<UISprite>().spriteName = "button_24";
				this.canAutoReborn = true;
				this.autoRebornTime = 5;
			}
		}
		else
		{
			this.Lab_Place_.text = UnitySingleton<DataManager>.Instance.GetString(90167);
			this.objBtn.SetActive(false);
		}
		this.Label_PeaceTitle.text = ((msg.ucGoHomeRelive != 1) ? UnitySingleton<DataManager>.Instance.GetString(90151) : UnitySingleton<DataManager>.Instance.GetString(90152));
		this.Lab_Peace_.text = ((msg.ucGoHomeRelive != 1) ? UnitySingleton<DataManager>.Instance.GetString(90154) : UnitySingleton<DataManager>.Instance.GetString(90156));
		base.transform.FindChild("ObjNormal/Btn_Peace").gameObject.SetActive(msg.ucCanNowRelive == 1);
		// The peace button looks blocked only while a punishment time runs and the place revive is
		// not offered.
		if (msg.punishtime > 0u && msg.ucCanCurPosRelive == 0)
		{
			base.transform.FindChild("ObjNormal/Btn_Peace/Background").GetComponent<UISprite>().spriteName = "button_26";
		}
		else
		{
			base.transform.FindChild("ObjNormal/Btn_Peace/Background").GetComponent<UISprite>().spriteName = "button_24";
		}
		if (msg.ucCanNowRelive != 1)
		{
			this.Lab_Peace_.text = UnitySingleton<DataManager>.Instance.GetString(90155);
		}
		// A nonzero punishtime replaces the peace text with the countdown format, which
		// UpdatePeacePunishTime refreshes each second.
		this.PeacePunishTime = msg.punishtime;
		this.strPunishTip = UnitySingleton<DataManager>.Instance.GetString(500173);
		if (this.PeacePunishTime > 0u)
		{
			this.Lab_Peace_.text = string.Format(this.strPunishTip, this.PeacePunishTime);
			this.labPunish.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500174), this.PeacePunishTime);
		}
		this.ObjNormal.SetActive(true);
		this.ObjSpcialFreeReb.SetActive(false);
		this.ObjSpecialScene.SetActive(false);
	}

	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.ObjSpcialFreeReb = base.transform.FindChild("SpecialFreeReb").gameObject;
		this.ObjSpecialScene = base.transform.FindChild("OutSpecialScene").gameObject;
		this.labSpecialTip = this.ObjSpecialScene.transform.FindChild("Btn_SpecialScene/LabDes").GetComponent<UILabel>();
		this.labCDT = this.ObjSpcialFreeReb.transform.FindChild("labCDT").GetComponent<UILabel>();
		this.ObjNormal = base.transform.FindChild("ObjNormal").gameObject;
		this.Lab_Place_ = base.transform.FindChild("ObjNormal/Lab_Place_").GetComponent<UILabel>();
		this.Lab_Peace_ = base.transform.FindChild("ObjNormal/Lab_Peace_").GetComponent<UILabel>();
		this.Label_PeaceTitle = base.transform.FindChild("ObjNormal/Label_peace").GetComponent<UILabel>();
		this.objBtn = base.transform.FindChild("ObjNormal/Btn_Place").gameObject;
		this.objPunish = base.transform.FindChild("ObjShowPunish").gameObject;
		this.labPunish = this.objPunish.transform.FindChild("Lab_PunishTip").GetComponent<UILabel>();
	}

	public override void InitUI()
	{
		this.Init();
		base.InitUI();
	}

	public void ShowReborn(MSGS2C_RELIVE_INFO msg)
	{
		// The name comes from the message for players, AI players and builds, from monster data
		// for monsters, and stays empty for any other killer type.
		string killerName = string.Empty;
		this.HidePunish();
		switch ((ObjectType)msg.nKillerType)
		{
		case ObjectType.NTYPE_PLAYER:
		case ObjectType.NTYPE_AI_PLAYER:
		case ObjectType.NTYPE_BUILD:
			killerName = msg.szKillerName;
			break;
		case ObjectType.NTYPE_MONSTER:
			killerName = UnitySingleton<DataManager>.Instance.GetMonsterDisName(msg.nKillerID);
			break;
		}
		// Reset before the panel is chosen, so a special-scene death never inherits an earlier
		// punishment countdown.
		this.PeacePunishTime = 0u;
		base.transform.FindChild("Lab_Name").GetComponent<UILabel>().text = MyColor.GetColor(killerName, EMyColor.Red);
		if (!this.DisposeSpecial())
		{
			this.DisposeNormal(msg);
		}
		base.Show();
	}

	public void Reborn(int type)
	{
		// Type 1 is refused while canReborn_place is false, so an unaffordable place revive sends
		// nothing and the window stays open.
		if (type == 1 && !this.canReborn_place)
		{
			return;
		}
		MSGC2S_RELIVE_SELECT mSGC2S_RELIVE_SELECT = new MSGC2S_RELIVE_SELECT();
		mSGC2S_RELIVE_SELECT.type = type;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mSGC2S_RELIVE_SELECT));
		base.Hide();
	}

	public void _OnClick(string name)
	{
		if (name == null)
		{
			return;
		}
		switch (name)
		{
		case "Btn_Place":
			this.Reborn(1);
			break;
		case "Btn_Peace":
			// Normal copy and DEVILLACEY scenes ask for confirmation first; OnEvnetSend sends type
			// 2 only when the PeaceReborn prompt returns OK.
			if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NORMALCOPY || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_DEVILLACEY)
			{
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 95070, MessageDisposType.PeaceReborn, new OnMessageEvent(this.OnEvnetSend), null);
			}
			else if (this.PeacePunishTime <= 0u)
			{
				this.Reborn(2);
			}
			else
			{
				// With punishment running and no place revive offered the click does nothing;
				// otherwise the punishment panel opens.
				if (this.PeacePunishTime > 0u && !this.CanCurPosRelive)
				{
					return;
				}
				this.ShowPunish();
			}
			break;
		}
	}

	public void OnEvnetSend(MessageDisposType mType, bool bCheck, EBtnType Event)
	{
		MessageDisposType messageDisposType = mType;
		if (messageDisposType != MessageDisposType.PeaceReborn)
		{
		}
		else if (Event == EBtnType.OK)
		{
			this.Reborn(2);
		}
	}

    /// <summary>
    /// Stops the copy countdown so a hidden window cannot later fire Reborn from UpdateFB.
    /// </summary>
    public override void Hide()
    {
        this.bFuBenCDT = false;
        this.fuBenCDT = 0;
        base.Hide();
    }

	/// <summary>
	/// The 0.0001 threshold absorbs float drift from subtracting fixedDeltaTime; each tick resets
	/// to a full second instead of carrying the remainder.
	/// </summary>
	private void FixedUpdate()
	{
		this.updateTime -= UnityEngine.Time.fixedDeltaTime;
		if (this.updateTime <= 0.0001f)
		{
			this.updateTime = 1f;
			this.UpdateFB();
			this.UpdateSpecialTime();
			this.UpdatePeacePunishTime();
		}
	}

	/// <summary>
	/// When the count reaches 0 the player leaves the copy room through MSGC2S_LEAVECOPYROOM
	/// instead of reviving.
	/// </summary>
	private void UpdateSpecialTime()
	{
		if (this.bSpecialScene)
		{
			this.specialSceneTime--;
			this.labSpecialTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531276), this.specialSceneTime);
			if (this.specialSceneTime <= 0)
			{
				this.SendLeaveRoom();
				this.bSpecialScene = false;
			}
		}
	}

	/// <summary>
	/// After 5 ticks, map revive type 2 sends Reborn(1) and any other type Reborn(2); clearing the
	/// flag makes it fire once.
	/// </summary>
	private void UpdateFB()
	{
		if (this.bFuBenCDT)
		{
			this.fuBenCDT--;
			this.labCDT.text = this.fuBenCDT.ToString();
			if (this.fuBenCDT <= 0)
			{
				if (UnitySingleton<SceneManager>.Instance.GetReviveTypeByID((int)SceneManager.CurMapID) == 2)
				{
					this.Reborn(1);
				}
				else
				{
					this.Reborn(2);
				}
				this.bFuBenCDT = false;
			}
		}
	}

	/// <summary>
	/// Counts the unsigned punishment down to 0; reaching 0 restores the normal peace text and
	/// button sprite and closes the punishment panel.
	/// </summary>
	private void UpdatePeacePunishTime()
	{
		if (this.PeacePunishTime > 0u)
		{
			this.PeacePunishTime -= 1u;
			if (this.PeacePunishTime == 0u)
			{
				this.Lab_Peace_.text = UnitySingleton<DataManager>.Instance.GetString(90154);
				base.transform.FindChild("ObjNormal/Btn_Peace/Background").GetComponent<UISprite>().spriteName = "button_24";
				this.HidePunish();
			}
			else
			{
				this.labPunish.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500174), this.PeacePunishTime);
				this.Lab_Peace_.text = string.Format(this.strPunishTip, this.PeacePunishTime);
			}
		}
	}

	public void SendLeaveRoom()
	{
		UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAVECOPYROOM>();
	}

	/// <summary>
	/// Counts autoRebornTime down from the 5 set in DisposeNormal and requests a type-1 revive once
	/// it reaches 0.
	/// </summary>
	private void UpdateAutoRelive()
	{
		if (this.canAutoReborn)
		{
			this.autoRebornTime--;
			if (this.autoRebornTime <= 0)
			{
				this.Reborn(1);
			}
		}
	}
}
