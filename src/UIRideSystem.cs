/*
 * Ride window that shows the main player's ride level, stage, exp bar, upgrade cost and
 * per-property gains, plus a 3D model for the current rank. It also sends level-up, auto-level-up
 * and mount/dismount requests. The static Check methods compute red-dot flags from player and
 * config data and need no instance. The static bools refreshData, showEffect, bRefreshRed and
 * refreshBtn are set from outside and consumed once each in FixedUpdate. Show runs InitComponent
 * before ShowRideData, because the latter writes to cached labels. ShowRideData sets ErrorType,
 * which then decides what TryToUp and TryAutoUp do.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRideSystem : UIWindow
{
	/// <summary>
	/// Read by Show to open a sub-panel: 1 opens rideJP, 2 opens rideFashion, 3 opens rideIllusion.
	/// Show resets it to 0, so the choice applies to one opening only.
	/// </summary>
	public static int sub_type_id;

	public static bool refreshData;

	public static bool showEffect;

	public static bool bRefreshRed;

	public static bool refreshBtn;

	/// <summary>
	/// Saved online setting. A value of 1 makes TryAutoUp skip the gem confirmation dialog.
	/// </summary>
	private const string Key_NoTipRide = "KEY_NoTipUpRide";

	private UILabel LabName;

	private UILabel labLv;

	private UILabel labstage;

	private UILabel labExp;

	private UILabel labNextStageTip;

	private UILabel labCostNum;

	private UIProgressBar sliExp;

	private GameObject objRed;

	private GameObject objIllRed;

	private GameObject objJPRed;

	private Item_Good itemCost;

	private UIRideJP rideJP;

	private ParticleSystem upEffect;

	private UIRideFashion rideFashion;

	private UIRideIllusion rideIllusion;

	private bool binit;

	/// <summary>
	/// Four property rows, filled by ShowMyRidePropertyInfo.
	/// </summary>
	private Item_RideProInfo[] itemPro = new Item_RideProInfo[4];

	public static bool HaveUpRedTip;

	public static bool HaveIllusionUnLockTip;

	public static bool HaveIllusionUpRed;

	public static bool HaveSpirit;

	/// <summary>
	/// Material needed for the current level. Set only when the level is not at max.
	/// </summary>
	private int UpStuffID;

	/// <summary>
	/// 0 means an upgrade is possible, 1 means max level (MaxPoint is 0), and 2 means not enough
	/// material. Recomputed by each ShowRideData.
	/// </summary>
	private int ErrorType;

	private GameObject objModel;

	/// <summary>
	/// Pool key of the loaded model. OnModelLoadEnd also compares it against the pool's name to
	/// drop stale loads.
	/// </summary>
	private string curRideModleName = string.Empty;

	private Transform tranModel;

	/// <summary>
	/// Rank whose model is shown. ClearModel sets it to 0 so the next ShowMyRideModel reloads.
	/// </summary>
	private int curshowModleRank;

	private float fScale = 1f;

	private float posY;

	private GameObject objRideOn;

	private GameObject objRideDown;

	/// <summary>
	/// True if any of the four flags is set. ShowRed itself only displays the illusion and JP dots.
	/// </summary>
	public static bool HaveRedTip
	{
		get
		{
			return UIRideSystem.HaveUpRedTip || UIRideSystem.HaveIllusionUnLockTip || UIRideSystem.HaveIllusionUpRed || UIRideSystem.HaveSpirit;
		}
	}

	/// <summary>
	/// The lock sprite depends on FunctionCanUse(84, false), the same check that gates both
	/// illusion red checks.
	/// </summary>
	public override void Show()
	{
		base.Show();
		this.InitComponent();
		this.ShowRideData();
		this.ShowRed();
		base.transform.FindChild("Btn_RidePF/sprLock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(84, false));
		this.SetBtnShow();
		switch (UIRideSystem.sub_type_id)
		{
		case 1:
			this.ShowRideJP();
			break;
		case 2:
			this.ShowRideIllsuion();
			break;
		case 3:
			this.ShowIllsuion();
			break;
		}
		UIRideSystem.sub_type_id = 0;
	}

	/// <summary>
	/// Only recomputes the static flags. ShowRed or bRefreshRed is needed to update visible dots.
	/// </summary>
	public static void CheckRed()
	{
		UIRideSystem.CheckUpRed();
		UIRideSystem.CheckIllusionRed();
		UIRideSystem.CheckIllusionUpRed();
		UIRideSystem.CheckJpRed();
	}

	/// <summary>
	/// The flag is cleared first and set only if the function is usable, the level is not max, and
	/// the player holds enough material. For example, holding 12 of a required 10 sets it.
	/// </summary>
	public static void CheckUpRed()
	{
		UIRideSystem.HaveUpRedTip = false;
		if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(24, false))
		{
			return;
		}
		uint myRideLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.myRideLevel;
		RideLevelInfo rideLevelInfo = UnitySingleton<DataManager>.Instance.GetRideLevelInfo(myRideLevel);
		if (rideLevelInfo == null)
		{
			return;
		}
		if (rideLevelInfo.MaxPoint > 0u)
		{
			uint sameGoodsNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(rideLevelInfo.Stuffid);
			if (sameGoodsNum < (ulong)rideLevelInfo.StuffCount)
			{
				return;
			}
			UIRideSystem.HaveUpRedTip = true;
		}
	}

	/// <summary>
	/// Scans active illusions and stops at the first whose current level info has UpExp &gt; 0 and
	/// whose material count is met.
	/// </summary>
	public static void CheckIllusionUpRed()
	{
		UIRideSystem.HaveIllusionUpRed = false;
		if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(84, false))
		{
			return;
		}
		List<RideIllsionInfo> rildeIllusionlist = UnitySingleton<DataManager>.Instance.GetRildeIllusionlist();
		for (int i = 0; i < rildeIllusionlist.Count; i++)
		{
			if (UnitySingleton<PlayerManager>.Instance.MainPlayer.RideIllusionIsActive(rildeIllusionlist[i].FashionID))
			{
				uint rideIllusionLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRideIllusionLevel(rildeIllusionlist[i].FashionID);
				RideIllusionLevelInfo illusionLevelInfoByLevel = rildeIllusionlist[i].GetIllusionLevelInfoByLevel(rideIllusionLevel);
				if (illusionLevelInfoByLevel != null && illusionLevelInfoByLevel.UpExp > 0u)
				{
					uint sameGoodsNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(illusionLevelInfoByLevel.Stuffid);
					if (sameGoodsNum >= (ulong)illusionLevelInfoByLevel.StuffCount)
					{
						UIRideSystem.HaveIllusionUpRed = true;
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Looks only at inactive illusions. UnLockType 2 compares held UnLockGoodsID goods against
	/// UnLockGoodsNum. Any other type compares the level of illusion UnLockPreID against
	/// UnLockPreLv. The first match sets the flag.
	/// </summary>
	public static void CheckIllusionRed()
	{
		UIRideSystem.HaveIllusionUnLockTip = false;
		if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(84, false))
		{
			return;
		}
		List<RideIllsionInfo> rildeIllusionlist = UnitySingleton<DataManager>.Instance.GetRildeIllusionlist();
		for (int i = 0; i < rildeIllusionlist.Count; i++)
		{
			if (!UnitySingleton<PlayerManager>.Instance.MainPlayer.RideIllusionIsActive(rildeIllusionlist[i].FashionID))
			{
				if (rildeIllusionlist[i].UnLockType == 2)
				{
					uint sameGoodsNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(rildeIllusionlist[i].UnLockGoodsID);
					if (sameGoodsNum >= (ulong)rildeIllusionlist[i].UnLockGoodsNum)
					{
						UIRideSystem.HaveIllusionUnLockTip = true;
						return;
					}
				}
				else
				{
					uint rideIllusionLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRideIllusionLevel(rildeIllusionlist[i].UnLockPreID);
					if (rideIllusionLevel >= (ulong)rildeIllusionlist[i].UnLockPreLv)
					{
						UIRideSystem.HaveIllusionUnLockTip = true;
						return;
					}
				}
			}
		}
	}

	public static void CheckJpRed()
	{
		UIRideSystem.HaveSpirit = UnitySingleton<PlayerManager>.Instance.MainPlayer.HaveSpirit(SpiritType.RideSpirit);
	}

	/// <summary>
	/// Skipped before InitComponent has run, since the dot objects are not yet cached.
	/// </summary>
	private void ShowRed()
	{
		if (!this.binit)
		{
			return;
		}
		this.objIllRed.SetActive(UIRideSystem.HaveIllusionUnLockTip || UIRideSystem.HaveIllusionUpRed);
		this.objJPRed.SetActive(UIRideSystem.HaveSpirit);
	}

	private void InitComponent()
	{
		if (this.binit)
		{
			return;
		}
		this.binit = true;
		this.LabName = base.transform.FindChild("Label_Name").GetComponent<UILabel>();
		this.labLv = base.transform.FindChild("Label_LV").GetComponent<UILabel>();
		this.labstage = base.transform.FindChild("Label_Stage").GetComponent<UILabel>();
		this.labExp = base.transform.FindChild("LabUpExp").GetComponent<UILabel>();
		this.labNextStageTip = base.transform.FindChild("Label_ExpTip").GetComponent<UILabel>();
		this.sliExp = base.transform.FindChild("sliExp").GetComponent<UIProgressBar>();
		this.itemCost = base.transform.FindChild("RideUp/ItemCost").GetComponent<Item_Good>();
		this.objIllRed = base.transform.FindChild("Btn_RidePF/sprRed").gameObject;
		// Find and FindChild both resolve the path relative to this transform.
		this.objJPRed = base.transform.Find("Btn_RideJP/sprRed").gameObject;
		for (int i = 0; i < 4; i++)
		{
			this.itemPro[i] = base.transform.FindChild("RideUp/Pro/Item_RideUp" + (i + 1).ToString()).GetComponent<Item_RideProInfo>();
		}
		this.tranModel = base.transform.FindChild("ModelPos/MPos");
		this.labCostNum = base.transform.FindChild("RideUp/Label_CostNum").GetComponent<UILabel>();
		this.rideJP = base.transform.FindChild("UIRideJP").GetComponent<UIRideJP>();
		this.rideFashion = base.transform.FindChild("UIRideFashion").GetComponent<UIRideFashion>();
		this.rideIllusion = base.transform.FindChild("UIRideIllusion").GetComponent<UIRideIllusion>();
		this.objRed = base.transform.FindChild("ObjRed").gameObject;
		// The effect loads asynchronously through a coroutine on the App singleton. upEffect stays
		// null until LoadUIEffect runs, so an earlier showEffect request plays nothing.
		UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadUIEffect(UnitySingleton<EffectManager>.Instance.GetEffectNameByID(100004), 1, new LoadedHanderUIEffect(this.LoadUIEffect)));
		this.objRideOn = base.transform.FindChild("RideUp/Btn_RideOn").gameObject;
		this.objRideDown = base.transform.FindChild("RideUp/Btn_RideDown").gameObject;
	}

	/// <summary>
	/// this == null uses Unity's overloaded equality to skip the callback if the window was
	/// destroyed while loading. Any previous effect is destroyed before a new one is placed.
	/// </summary>
	private void LoadUIEffect(AssetBundleLoadAssetOperation request, int useType)
	{
		if (this == null)
		{
			return;
		}
		if (request == null)
		{
			return;
		}
		GameObject asset = request.GetAsset<GameObject>();
		if (asset == null)
		{
			return;
		}
		if (this.upEffect != null)
		{
			UnityEngine.Object.Destroy(this.upEffect.gameObject);
			this.upEffect = null;
		}
		this.upEffect = UnityEngine.Object.Instantiate<GameObject>(asset).GetComponent<ParticleSystem>();
		if (this.upEffect != null)
		{
			this.upEffect.transform.parent = base.transform;
			this.upEffect.transform.localPosition = new Vector3(-113f, 3f, -574f);
			this.upEffect.transform.localScale = UnityEngine.Vector3.one;
			this.upEffect.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Returns early, leaving labels and ErrorType unchanged, if there is no config for the level.
	/// Example: exp 30 with MaxPoint 120 gives a bar at 0.25, "30/120", and "12/10" in white when
	/// 12 of 10 are held.
	/// </summary>
	public void ShowRideData()
	{
		uint myRideLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.myRideLevel;
		uint myRideExp = UnitySingleton<PlayerManager>.Instance.MainPlayer.myRideExp;
		RideLevelInfo rideLevelInfo = UnitySingleton<DataManager>.Instance.GetRideLevelInfo(myRideLevel);
		if (rideLevelInfo == null)
		{
			return;
		}
		this.ErrorType = 0;
		this.LabName.text = UnitySingleton<DataManager>.Instance.GetString(rideLevelInfo.NameIndex);
		this.labLv.text = "LV." + rideLevelInfo.SLevel.ToString();
		this.labstage.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(101422), rideLevelInfo.Rank);
		this.ShowMyRideModel(rideLevelInfo.Rank);
		if (rideLevelInfo.MaxPoint > 0u)
		{
			this.sliExp.value = 1f * myRideExp / rideLevelInfo.MaxPoint;
			this.itemCost.Init(GoodsPosType.OtherDefault, true);
			this.itemCost.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(rideLevelInfo.Stuffid), 0L, false);
			uint sameGoodsNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(rideLevelInfo.Stuffid);
			this.labCostNum.text = sameGoodsNum + "/" + rideLevelInfo.StuffCount;
			this.labExp.text = myRideExp + "/" + rideLevelInfo.MaxPoint;
			this.labNextStageTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501401), rideLevelInfo.UpRankLv);
			this.UpStuffID = rideLevelInfo.Stuffid;
			// The cast widens to ulong before comparing. Too little material marks ErrorType 2,
			// and the cost text turns red.
			if (sameGoodsNum < (ulong)rideLevelInfo.StuffCount)
			{
				this.ErrorType = 2;
			}
			this.labCostNum.color = ((this.ErrorType != 2) ? UnityEngine.Color.white : UnityEngine.Color.red);
		}
		else
		{
			this.labCostNum.text = string.Empty;
			this.sliExp.value = 0f;
			this.labExp.text = "MAX";
			this.labNextStageTip.text = string.Empty;
			this.ErrorType = 1;
			this.itemCost.ShowEmpty(null);
		}
		// The upgrade dot shows only when an upgrade is possible.
		this.objRed.SetActive(this.ErrorType == 0);
		List<PropertyBase> myRideProperty = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyRideProperty();
		// Config for the next level can be null at the top level. Gains then show as 0.
		RideLevelInfo rideLevelInfo2 = UnitySingleton<DataManager>.Instance.GetRideLevelInfo(myRideLevel + 1u);
		this.ShowMyRidePropertyInfo(myRideProperty, rideLevelInfo, rideLevelInfo2);
	}

	/// <summary>
	/// Fills up to four rows from the current property list and hides any spare rows. The gain is
	/// the next level's value minus the current one for that property type: 100 now and 120 next
	/// shows +20.
	/// </summary>
	private void ShowMyRidePropertyInfo(List<PropertyBase> proCurList, RideLevelInfo rliCur, RideLevelInfo rliNext)
	{
		for (int i = 0; i < 4; i++)
		{
			if (i < proCurList.Count)
			{
				int type = proCurList[i].Type;
				if (rliCur == null || rliNext == null)
				{
					this.itemPro[i].SetData(type, proCurList[i].Value, 0);
				}
				else
				{
					this.itemPro[i].SetData(type, proCurList[i].Value, rliNext.getProValueByIndex(type) - rliCur.getProValueByIndex(type));
				}
			}
			else
			{
				this.itemPro[i].Hide();
			}
		}
	}

	/// <summary>
	/// Does nothing if the rank is unchanged or has no model config, which keeps the old model. The
	/// name is set before the async pool request so OnModelLoadEnd can reject a result for an older
	/// rank.
	/// </summary>
	private void ShowMyRideModel(int showR)
	{
		if (this.curshowModleRank == showR)
		{
			return;
		}
		RideIllsionInfo rideModelInfo = UnitySingleton<DataManager>.Instance.GetRideModelInfo((uint)showR);
		if (rideModelInfo == null)
		{
			return;
		}
		this.ClearModel();
		this.curshowModleRank = showR;
		this.curRideModleName = UnitySingleton<DataManager>.Instance.GetModelName(rideModelInfo.ModelID);
		this.fScale = rideModelInfo.ModelScale;
		this.posY = rideModelInfo.ModelPosY;
		UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(this.curRideModleName, AssetType.Model, new OnLoadPool(this.OnModelLoadEnd), true);
	}

	/// <summary>
	/// Each sub-panel opener hides tranModel, and its matching close restores it. ShowRideIllsuion
	/// and CloseRideIllsuion drive rideFashion, while ShowIllsuion and CloseNewIllusion drive
	/// rideIllusion.
	/// </summary>
	public void CloseRideIllsuion()
	{
		this.rideFashion.Hide();
		this.tranModel.gameObject.SetActive(true);
	}

	public void CloseRideJP()
	{
		this.rideJP.Hide();
		this.tranModel.gameObject.SetActive(true);
	}

	public void ShowRideJP()
	{
		this.rideJP.Show(1);
		this.tranModel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Unlike the red checks, this passes true as the second FunctionCanUse argument. If the check
	/// fails, nothing opens.
	/// </summary>
	public void ShowIllsuion()
	{
		if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(84, true))
		{
			return;
		}
		this.rideIllusion.Show();
		this.tranModel.gameObject.SetActive(false);
	}

	public void CloseNewIllusion()
	{
		this.rideIllusion.Hide();
		this.tranModel.gameObject.SetActive(true);
	}

	public void ShowRideIllsuion()
	{
		this.rideFashion.Show();
		this.tranModel.gameObject.SetActive(false);
	}

	/// <summary>
	/// ErrorType 0 sends the auto request with ucType 1, and 1 shows tip 501412. For 2, a price of
	/// 0 shows the missing-material tip. Otherwise, with enough gems, it sends ucType 0 straight
	/// away if the no-tip setting is 1, or asks for confirmation. Example: price 50, 80 gems and no
	/// setting opens the dialog quoting 50. Too few gems shows the gem shortage tip.
	/// </summary>
	public void TryAutoUp()
	{
		int ErrorType = this.ErrorType;
		if (ErrorType != 0)
		{
			if (ErrorType != 1)
			{
				if (ErrorType == 2)
				{
					uint noGoodPrice = UnitySingleton<DataManager>.Instance.GetNoGoodPrice(this.UpStuffID);
					if (noGoodPrice > 0u)
					{
						if (GameCurrency.Gem >= noGoodPrice)
						{
							if (LocalSetting.GetOnlineSetting("KEY_NoTipUpRide") == 1)
							{
								this._SendGemUp(0);
							}
							else
							{
								UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(501424), noGoodPrice), MessageDisposType.RideUpByGem, new OnMessageEvent(this.OnMessageEvent), null);
							}
						}
						else
						{
							UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0, null);
						}
					}
					else
					{
						UnitySingleton<UIManager>.Instance.ShowNoGoodTip(this.UpStuffID, 0, null);
					}
				}
			}
			else
			{
				UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501412));
			}
		}
		else
		{
			this._SendGemUp(1);
		}
	}

	/// <summary>
	/// Acts only on OK from the RideUpByGem dialog. A ticked checkbox stores the no-tip setting so
	/// later attempts skip the dialog.
	/// </summary>
	private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
	{
		if (messageType == MessageDisposType.RideUpByGem && Event == EBtnType.OK)
		{
			if (bCheck)
			{
				LocalSetting.SetOnlineSetting("KEY_NoTipUpRide", 1);
			}
			this._SendGemUp(0);
		}
	}

	/// <summary>
	/// Only sends the request. The display is redrawn when refreshData is set and FixedUpdate runs.
	/// </summary>
	private void _SendGemUp(byte ucType = 1)
	{
		MSGC2S_RIDES_AUTOMATIC_LEVELUP mSGC2S_RIDES_AUTOMATIC_LEVELUP = new MSGC2S_RIDES_AUTOMATIC_LEVELUP();
		mSGC2S_RIDES_AUTOMATIC_LEVELUP.ucType = ucType;
		UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_RIDES_AUTOMATIC_LEVELUP>(mSGC2S_RIDES_AUTOMATIC_LEVELUP);
	}

	/// <summary>
	/// Same ErrorType routing as TryAutoUp, but missing material always shows the shortage tip,
	/// with no gem option. ErrorType 0 sends a bodiless level-up message.
	/// </summary>
	public void TryToUp()
	{
		int ErrorType = this.ErrorType;
		if (ErrorType != 0)
		{
			if (ErrorType != 1)
			{
				if (ErrorType == 2)
				{
					UnitySingleton<UIManager>.Instance.ShowNoGoodTip(this.UpStuffID, 0, null);
				}
			}
			else
			{
				UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501412));
			}
		}
		else
		{
			UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_RIDES_LEVELUP>();
		}
	}

	/// <summary>
	/// Discards the result if the pool is null, the window was destroyed, or curRideModleName has
	/// changed since the request, meaning the rank changed mid-load.
	/// </summary>
	public void OnModelLoadEnd(Pool modelPool)
	{
		if (modelPool == null)
		{
			if (LOG.LogError)
			{
				Debug.LogError("创建模型错误：" + this.curRideModleName);
			}
			return;
		}
		if (this == null)
		{
			return;
		}
		if (this.curRideModleName != modelPool.name)
		{
			if (LOG.LogError)
			{
				Debug.LogError("当前显示的模型过时了");
			}
			return;
		}
		this.objModel = modelPool.GetObject();
		this.SetModel();
	}

	/// <summary>
	/// Returns the model to the pool under its name, or destroys it if there is no name. Resetting
	/// curshowModleRank forces the next ShowMyRideModel to load.
	/// </summary>
	private void ClearModel()
	{
		this.curshowModleRank = 0;
		if (this.objModel != null)
		{
			if (string.IsNullOrEmpty(this.curRideModleName))
			{
				UnityEngine.Object.DestroyObject(this.objModel);
			}
			else
			{
				UnitySingleton<PoolManager>.Instance.BackPool(this.curRideModleName, this.objModel);
			}
			this.objModel = null;
		}
	}

	/// <summary>
	/// Parents the model under tranModel and applies the config's height and scale. The container
	/// is turned 135° on Y while the model's own rotation is reset. A render queue component with
	/// offset 8 is added each time a model is placed.
	/// </summary>
	private void SetModel()
	{
		this.objModel.gameObject.SetActive(true);
		this.objModel.transform.parent = this.tranModel;
		this.objModel.transform.localPosition = new Vector3(0f, this.posY, 0f);
		this.objModel.transform.localScale = UnityEngine.Vector3.one * this.fScale;
		this.tranModel.transform.localRotation = Quaternion.Euler(0f, 135f, 0f);
		this.objModel.transform.localRotation = Quaternion.identity;
		SZUIRenderQueueToWidget sZUIRenderQueueToWidget = this.objModel.AddComponent<SZUIRenderQueueToWidget>();
		sZUIRenderQueueToWidget.renderoffset = 8;
		sZUIRenderQueueToWidget.CHangeWIthNew();
		Helper.TryGetComponent<UIAnimator>(this.objModel);
	}

	/// <summary>
	/// Exactly one of the two buttons is active, chosen by isOnRide. This is skipped before init.
	/// </summary>
	private void SetBtnShow()
	{
		if (!this.binit)
		{
			return;
		}
		this.objRideOn.SetActive(!UnitySingleton<PlayerManager>.Instance.MainPlayer.isOnRide);
		this.objRideDown.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.isOnRide);
	}

	/// <summary>
	/// Only sends the state change. The buttons update when refreshBtn is set.
	/// </summary>
	public void TryODRide()
	{
		UnitySingleton<NetManager>.Instance.SendRideStateChange();
	}

	/// <summary>
	/// Each flag is handled at most once per step and then cleared. showEffect is cleared even when
	/// upEffect has not loaded, so that play request is lost.
	/// </summary>
	private void FixedUpdate()
	{
		if (UIRideSystem.refreshData)
		{
			this.ShowRideData();
			this.ShowRed();
			UIRideSystem.refreshData = false;
		}
		if (UIRideSystem.showEffect)
		{
			if (this.upEffect != null)
			{
				this.upEffect.Play();
			}
			UIRideSystem.showEffect = false;
		}
		if (UIRideSystem.bRefreshRed)
		{
			UIRideSystem.bRefreshRed = false;
			this.ShowRed();
		}
		if (UIRideSystem.refreshBtn)
		{
			UIRideSystem.refreshBtn = false;
			this.SetBtnShow();
		}
	}
}
