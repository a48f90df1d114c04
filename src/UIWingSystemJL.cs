/*
 * Shows up to three wing property slots and lets the player activate a slot or level it with cost
 * goods. Each config entry in wJLProList is paired with the player's server entry of the same
 * listID. Ticking one of three checks sets curCheckID (1 to 3, or 0 for none) and raises the
 * static IsRefrshUI flag, and FixedUpdate then rebuilds the view through ShowMyProInfo and
 * SetCurProInfo. SetCurProInfo stores curProinfo and curSProinfo, which _SendJHMsg and _SendJLMsg
 * later read, so it must have run for the checked slot before either send. Levelling can repeat on
 * a 0.2 second timer driven from FixedUpdate, and the static CheckRedTip computes HaveRedTip for
 * the parent window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWingSystemJL : MonoBehaviour
{
	public enum WING_PRO_TYPE
	{
		PRO_NULL,
		PRO_BIHU,
		PRO_SHIXIE,
		PRO_CHUANTOU
	}
	private bool bInit;
	private UILabel labName;
	private GameObject objLabs;
	private Item_UIModelShow itemModel;
	private WingJinLianProperty curProinfo;
	private WingJLLevel curLvInfo;
	private GameObject objLv;
	private GameObject objProInfo;
	private UILabel labLv;
	private UILabel labExp;
	private UIProgressBar pbExp;
	private UILabel labPro1;
	private UILabel labPro2;
	private GameObject objSeven;
	private UILabel labPro3;
	private GameObject objAllBtn;
	private GameObject objQH;
	private GameObject objJH;
	private UILabel labState;
	private GameObject objBtnAuto;
	private GameObject objBtnStop;
	private Item_Good jhGood;
	private UILabel labJhGoodNum;
	private List<ServerWingInfo> curSerWIList = new List<ServerWingInfo>();
	private List<WingNeedGood> curNeedGdList = new List<WingNeedGood>();
	private Item_WingJLGood[] itemGoods = new Item_WingJLGood[3];
	private ServerWingInfo curSProinfo;
	private GameObject objGou1;
	private GameObject objGou2;
	private GameObject objGou3;
	private GoodsData gd;
	/// <summary>
	/// Checked slot's listID: 1 to 3, or 0 when no slot is checked, which also stops auto
	/// levelling.
	/// </summary>
	private int curCheckID;
	/// <summary>
	/// Item id of the chosen cost good; 0 means none is chosen, and that blocks both level buttons.
	/// </summary>
	private uint CurSelectGood;
	/// <summary>
	/// Decides whether the auto button or the stop button shows; bTimeGo separately drives the
	/// countdown in AutoTime, and the code sets and clears the two together.
	/// </summary>
	private bool IsClickedAotu;
	/// <summary>
	/// Seconds left until the next automatic level message; reset to 0.2 after each send.
	/// </summary>
	private float AutoUseTime = 0.2f;
	/// <summary>
	/// Set when a different slot gets checked, so FixedUpdate clears the chosen good and stops auto
	/// levelling.
	/// </summary>
	private bool IsChangeCheckID;
	/// <summary>
	/// Static so other code can request a rebuild; FixedUpdate consumes it once per fixed tick.
	/// </summary>
	public static bool IsRefrshUI;
	public static bool HaveRedTip;
	private bool bTimeGo;
	/// <summary>
	/// Runs once per instance; the loop below binds ItemMyUpCost1 to ItemMyUpCost3 into itemGoods
	/// slots 0 to 2.
	/// </summary>
	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.labName = base.transform.FindChild("Label_CurWingName").GetComponent<UILabel>();
		this.objLabs = base.transform.FindChild("Lab_s").gameObject;
		this.itemModel = base.transform.FindChild("ModelPos/MPos").GetComponent<Item_UIModelShow>();
		this.objLv = base.transform.FindChild("ObjLv").gameObject;
		this.objProInfo = base.transform.FindChild("ObjInfo").gameObject;
		this.objSeven = this.objProInfo.transform.FindChild("sevenInfo").gameObject;
		this.objAllBtn = this.objProInfo.transform.FindChild("ObjAllBtn").gameObject;
		this.objQH = this.objAllBtn.transform.FindChild("objQH").gameObject;
		this.objJH = this.objAllBtn.transform.FindChild("objJH").gameObject;
		this.objBtnAuto = this.objQH.transform.FindChild("Btn_AutoUp").gameObject;
		this.objBtnStop = this.objQH.transform.FindChild("Btn_StopAuto").gameObject;
		this.labLv = this.objLv.transform.FindChild("Label_LV").GetComponent<UILabel>();
		this.labExp = this.objLv.transform.FindChild("LabUpExp").GetComponent<UILabel>();
		this.pbExp = this.objLv.transform.FindChild("sliExp").GetComponent<UIProgressBar>();
		this.labPro1 = this.objProInfo.transform.FindChild("Lab_1").GetComponent<UILabel>();
		this.labPro2 = this.objProInfo.transform.FindChild("Lab_2").GetComponent<UILabel>();
		this.labPro3 = this.objSeven.transform.FindChild("Lab_3").GetComponent<UILabel>();
		this.labState = this.objAllBtn.transform.FindChild("Lab_state").GetComponent<UILabel>();
		for (int i = 0; i < 3; i++)
		{
			this.itemGoods[i] = this.objQH.transform.FindChild("ItemCosts/ItemMyUpCost" + (i + 1)).GetComponent<Item_WingJLGood>();
		}
		this.jhGood = this.objJH.transform.FindChild("ItemJHgood").GetComponent<Item_Good>();
		this.labJhGoodNum = this.objJH.transform.FindChild("Label_CostNum").GetComponent<UILabel>();
		this.objGou1 = this.objProInfo.transform.FindChild("check1/Checkmark").gameObject;
		this.objGou2 = this.objProInfo.transform.FindChild("check2/Checkmark").gameObject;
		this.objGou3 = this.objSeven.transform.FindChild("check3/Checkmark").gameObject;
	}
	/// <summary>
	/// Starts from false and sets the flag when any slot could be used. Config and server entries
	/// are matched by list position i. The method returns when the config has more entries than the
	/// player list or when a cost list is missing, and the flag keeps whatever value it had
	/// reached.
	/// </summary>
	public static void CheckRedTip()
	{
		UIWingSystemJL.HaveRedTip = false;
		List<ServerWingInfo> list = UnitySingleton<PlayerManager>.Instance.MainPlayer.mySerWIList;
		if (list == null)
		{
			return;
		}
		List<WingJinLianProperty> wJLProList = UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList;
		if (wJLProList == null)
		{
			return;
		}
		for (int i = 0; i < list.Count; i++)
		{
			if (wJLProList.Count > list.Count)
			{
				return;
			}
			// A slot below its max level qualifies when the player holds at least addValue of any
			// one of its cost goods.
			if (list[i].curLv < wJLProList[i].maxLv)
			{
				List<WingNeedGood> needGoodsListByType = UnitySingleton<DataManager>.Instance.wingConfig.wJL.GetNeedGoodsListByType(wJLProList[i].qhGoodType);
				if (needGoodsListByType == null)
				{
					return;
				}
				for (int j = 0; j < needGoodsListByType.Count; j++)
				{
					GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods((int)needGoodsListByType[j].gdID);
					if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(goods.GoodsName) >= needGoodsListByType[j].addValue)
					{
						UIWingSystemJL.HaveRedTip = true;
					}
				}
			}
			// A slot at level 0 also qualifies when the player holds at least nNum of its
			// activation good.
			if (list[i].curLv == 0u)
			{
				GoodsData goods2 = UnitySingleton<GoodsManager>.Instance.GetGoods(wJLProList[i].jhIndex);
				if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(goods2.GoodsName) >= wJLProList[i].nNum)
				{
					UIWingSystemJL.HaveRedTip = true;
				}
			}
		}
	}
	public void ShowUI()
	{
		this.Init();
		Goods equipment = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment(EQUIP_POS.EPOS_WINGS);
		// With no wing equipped the panel is cleared, but it is still made active below.
		if (equipment == null)
		{
			this.ShowEmpty();
		}
		else
		{
			this.ShowMyInfo(equipment);
		}
		base.gameObject.SetActive(true);
	}
	private void ShowEmpty()
	{
		this.labName.text = string.Empty;
		this.objLabs.SetActive(false);
		this.objLv.SetActive(false);
		this.objProInfo.SetActive(false);
	}
	private void ShowMyInfo(Goods gs)
	{
		this.gd = UnitySingleton<GoodsManager>.Instance.GetGoods(gs.GoodIndex);
		if (this.gd != null)
		{
			this.itemModel.ShowModel(this.gd.Modelid, 0f, 1f, -150f, 8, 0f, false);
			this.labName.text = this.gd.GetName(true);
		}
		// Missing config stops here after the model and name are shown, and the other parts stay
		// as they were.
		if (UnitySingleton<DataManager>.Instance.wingConfig == null || UnitySingleton<DataManager>.Instance.wingConfig.wJL == null || UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList.Count == 0)
		{
			return;
		}
		// The first entry's wingLimit gates the whole panel: a wing whose StepLv is below it sees
		// only objLabs. Otherwise the rows are built first, and then the three check marks are
		// cleared.
		if (this.gd.StepLv < UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[0].wingLimit)
		{
			this.objLabs.SetActive(true);
			this.objProInfo.SetActive(false);
			this.objLv.SetActive(false);
		}
		else
		{
			this.ShowMyProInfo();
			this.objLabs.SetActive(false);
			this.objProInfo.SetActive(true);
			this.objGou1.SetActive(false);
			this.objGou2.SetActive(false);
			this.objGou3.SetActive(false);
		}
	}
	/// <summary>
	/// Builds the three property rows and then, when a slot is checked, its detail part. Each row
	/// has three cases. At or above maxLv it shows the capped value in red with a suffix string
	/// added; at level 0 it shows the format with a fixed placeholder string; above level 0 it
	/// shows the level's value as a percent, coloured by GetStrColorId.
	/// </summary>
	public void ShowMyProInfo()
	{
		this.curSerWIList = UnitySingleton<PlayerManager>.Instance.MainPlayer.mySerWIList;
		if (this.curSerWIList == null)
		{
			return;
		}
		ServerWingInfo oneSWIByListID = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetOneSWIByListID(UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[0].listID);
		ServerWingInfo oneSWIByListID2 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetOneSWIByListID(UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[1].listID);
		ServerWingInfo oneSWIByListID3 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetOneSWIByListID(UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[2].listID);
		if (oneSWIByListID.curLv >= UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[0].maxLv)
		{
			// Dividing by 10f shows a stored 125 as 12.5%.
			this.labPro1.text = MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(501745), UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[0].maxValue / 10f + "%" + UnitySingleton<DataManager>.Instance.GetString(900339)), EMyColor.Red);
		}
		else
		{
			WingJLLevel oneWingJLLevelByLv = UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[0].GetOneWingJLLevelByLv((int)oneSWIByListID.curLv);
			if (oneWingJLLevelByLv == null)
			{
				this.labPro1.text = string.Empty;
			}
			if (oneSWIByListID.curLv == 0u)
			{
				this.labPro1.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501745), UnitySingleton<DataManager>.Instance.GetString(501748));
			}
			if (oneSWIByListID.curLv > 0u)
			{
				// Row 1 colours by value measured against maxValue, scaled by 10; rows 2 and 3 do
				// the same with chapter against maxChanger.
				this.labPro1.text = MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(501745), oneWingJLLevelByLv.value / 10f + "%"), (EMyColor)this.GetStrColorId(oneWingJLLevelByLv.value / UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[0].maxValue * 10f));
			}
		}
		if (oneSWIByListID2.curLv >= UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[1].maxLv)
		{
			this.labPro2.text = MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(501746), UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[1].maxChanger / 10f + "%" + UnitySingleton<DataManager>.Instance.GetString(900339)), EMyColor.Red);
		}
		else
		{
			WingJLLevel oneWingJLLevelByLv2 = UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[1].GetOneWingJLLevelByLv((int)oneSWIByListID2.curLv);
			if (oneWingJLLevelByLv2 == null)
			{
				this.labPro2.text = string.Empty;
			}
			if (oneSWIByListID2.curLv == 0u)
			{
				this.labPro2.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501746), UnitySingleton<DataManager>.Instance.GetString(501748));
			}
			if (oneSWIByListID2.curLv > 0u)
			{
				this.labPro2.text = MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(501746), oneWingJLLevelByLv2.chapter / 10f + "%"), (EMyColor)this.GetStrColorId(oneWingJLLevelByLv2.chapter / UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[1].maxChanger * 10f));
			}
		}
		if (this.gd == null)
		{
			return;
		}
		// The third row appears only once StepLv reaches the third entry's wingLimit and a level
		// record exists for the player's current level.
		if (this.gd.StepLv < UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[2].wingLimit)
		{
			this.objSeven.SetActive(false);
		}
		else
		{
			WingJLLevel oneWingJLLevelByLv3 = UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[2].GetOneWingJLLevelByLv((int)oneSWIByListID3.curLv);
			this.objSeven.SetActive(oneWingJLLevelByLv3 != null);
			if (oneWingJLLevelByLv3 == null)
			{
				this.objSeven.SetActive(false);
			}
			else if (oneSWIByListID3.curLv >= UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[2].maxLv)
			{
				this.labPro3.text = MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(501747), UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[2].maxChanger / 10f + "%" + UnitySingleton<DataManager>.Instance.GetString(900339)), EMyColor.Red);
			}
			else
			{
				if (oneSWIByListID3.curLv == 0u)
				{
					this.labPro3.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501747), UnitySingleton<DataManager>.Instance.GetString(501748));
				}
				if (oneSWIByListID3.curLv > 0u)
				{
					this.labPro3.text = MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(501747), oneWingJLLevelByLv3.chapter / 10f + "%"), (EMyColor)this.GetStrColorId(oneWingJLLevelByLv3.chapter / UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[2].maxChanger * 10f));
				}
			}
		}
		// With no slot checked, the buttons and the level bar are hidden instead of filled.
		if (this.curCheckID > 0)
		{
			this.SetCurProInfo();
		}
		else
		{
			this.objAllBtn.SetActive(false);
			this.objLv.SetActive(false);
		}
	}
	/// <summary>
	/// Buckets a value into a colour id that callers cast to EMyColor: (0,20] gives 1, (20,40]
	/// gives 3, (40,60] gives 4, (60,80] gives 5, above 80 gives 6, and 0 or less gives 0. For
	/// example, 35 returns 3 and 85 returns 6.
	/// </summary>
	private int GetStrColorId(float value)
	{
		if (value > 0f && value <= 20f)
		{
			return 1;
		}
		if (value > 20f && value <= 40f)
		{
			return 3;
		}
		if (value > 40f && value <= 60f)
		{
			return 4;
		}
		if (value > 60f && value <= 80f)
		{
			return 5;
		}
		if (value > 80f)
		{
			return 6;
		}
		return 0;
	}
	/// <summary>
	/// Looks up the checked slot in both config and server data; if either lookup fails it returns,
	/// and the previous detail view stays. A levelled slot gets its cost goods, level and exp bar.
	/// A slot at level 0 gets its activation good with its held and needed counts.
	/// </summary>
	private void SetCurProInfo()
	{
		this.curProinfo = UnitySingleton<DataManager>.Instance.wingConfig.wJL.GetOneJLProByListID(this.curCheckID);
		if (this.curProinfo == null)
		{
			return;
		}
		this.curSProinfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetOneSWIByListID(this.curCheckID);
		if (this.curSProinfo == null)
		{
			return;
		}
		if (this.curSProinfo.curLv > 0u)
		{
			this.labState.text = UnitySingleton<DataManager>.Instance.GetString(900340);
			this.curNeedGdList = UnitySingleton<DataManager>.Instance.wingConfig.wJL.GetNeedGoodsListByType(this.curProinfo.qhGoodType);
			if (this.curNeedGdList == null)
			{
				this.objQH.SetActive(false);
			}
			else
			{
				this.SetQHGoods();
			}
			this.curLvInfo = this.curProinfo.GetOneWingJLLevelByLv((int)this.curSProinfo.curLv);
			if (this.curLvInfo == null)
			{
				return;
			}
			this.labExp.text = this.curSProinfo.curExp + "/" + this.curLvInfo.nExp;
			this.labLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531025), this.curSProinfo.curLv);
			// The guard stops a zero nExp from dividing by zero; otherwise 30 exp of 120 fills the
			// bar to 0.25.
			if (this.curLvInfo.nExp != 0uL)
			{
				this.pbExp.value = 1f * this.curSProinfo.curExp / this.curLvInfo.nExp;
			}
			else
			{
				this.pbExp.value = 0f;
			}
		}
		else
		{
			this.labState.text = UnitySingleton<DataManager>.Instance.GetString(900340);
			GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(this.curProinfo.jhIndex);
			if (goods == null)
			{
				return;
			}
			this.jhGood.SetData(goods, 0L, false);
			uint sameGoodsNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(goods.GoodsName);
			// Counts show as held/needed, so 5/5 appears plain while 2/5 appears in red.
			if (sameGoodsNum >= this.curProinfo.nNum)
			{
				this.labJhGoodNum.text = string.Format(sameGoodsNum + "/" + this.curProinfo.nNum, new object[0]);
			}
			else
			{
				this.labJhGoodNum.text = MyColor.SetColor(string.Format(sameGoodsNum + "/" + this.curProinfo.nNum, new object[0]), EMyColor.Red);
			}
		}
		// Level 0 shows only the activation part. A levelled slot shows the level bar and, when
		// its cost list exists, the cost goods.
		this.objJH.SetActive(this.curSProinfo.curLv == 0u);
		this.objLv.SetActive(this.curSProinfo.curLv != 0u);
		this.objQH.SetActive(this.curSProinfo.curLv > 0u && this.curNeedGdList != null);
		this.objAllBtn.SetActive(true);
	}
	/// <summary>
	/// Fills the three cost slots from curNeedGdList in order and hides the rest, so two cost goods
	/// fill slots 0 and 1 and hide slot 2. It then matches the auto and stop buttons to
	/// IsClickedAotu and re-applies the current selection.
	/// </summary>
	private void SetQHGoods()
	{
		if (this.curNeedGdList == null)
		{
			this.objQH.SetActive(false);
		}
		for (int i = 0; i < 3; i++)
		{
			if (i < this.curNeedGdList.Count)
			{
				this.itemGoods[i].SetData(this.curNeedGdList[i]);
			}
			else
			{
				this.itemGoods[i].gameObject.SetActive(false);
			}
		}
		this.objBtnStop.SetActive(this.IsClickedAotu);
		this.objBtnAuto.SetActive(!this.IsClickedAotu);
		this.SetSelectHide();
	}
	/// <summary>
	/// A second click on the already chosen good opens its goods tip instead of selecting it again.
	/// A new choice is passed to every slot, so each slot updates its own highlight.
	/// </summary>
	public void ClickGood(Item_WingJLGood obj)
	{
		uint upGoodID = obj.GetUpGoodID();
		if (upGoodID == this.CurSelectGood)
		{
			UnitySingleton<UIManager>.Instance.ShowGoodsTip(UnitySingleton<GoodsManager>.Instance.GetGoods((int)upGoodID), GoodsPosType.OtherDefault, null);
			return;
		}
		this.CurSelectGood = upGoodID;
		for (int i = 0; i < 3; i++)
		{
			this.itemGoods[i].SetSelect(this.CurSelectGood);
		}
	}
	public void SetSelectHide()
	{
		for (int i = 0; i < 3; i++)
		{
			this.itemGoods[i].SetSelect(this.CurSelectGood);
		}
	}
	public void _OnClick(string name)
	{
		string clickedName = name;
		if (clickedName == null)
		{
			return;
		}
		Dictionary<string, int> dictionary = new Dictionary<string, int>(7);
		dictionary.Add("check1", 0);
		dictionary.Add("check2", 1);
		dictionary.Add("check3", 2);
		dictionary.Add("Btn_Up", 3);
		dictionary.Add("Btn_AutoUp", 4);
		dictionary.Add("Btn_StopAuto", 5);
		dictionary.Add("Btn_OK", 6);
		int buttonIndex;
		if (!dictionary.TryGetValue(clickedName, out buttonIndex))
		{
			return;
		}
		switch (buttonIndex)
		{
		// Clicking the checked box again clears curCheckID to 0 without touching the chosen good.
		// Checking a new slot sets IsChangeCheckID, so FixedUpdate drops the chosen good and stops
		// auto levelling. Either way the view is rebuilt on the next tick.
		case 0:
			if (this.curCheckID == 1)
			{
				this.curCheckID = 0;
				this.objGou1.SetActive(false);
			}
			else
			{
				this.curCheckID = 1;
				this.IsChangeCheckID = true;
				this.objGou1.SetActive(true);
				this.objGou2.SetActive(false);
				this.objGou3.SetActive(false);
			}
			UIWingSystemJL.IsRefrshUI = true;
			return;
		case 1:
			if (this.curCheckID == 2)
			{
				this.curCheckID = 0;
				this.objGou2.SetActive(false);
			}
			else
			{
				this.curCheckID = 2;
				this.IsChangeCheckID = true;
				this.objGou3.SetActive(false);
				this.objGou2.SetActive(true);
				this.objGou1.SetActive(false);
			}
			UIWingSystemJL.IsRefrshUI = true;
			return;
		case 2:
			if (this.curCheckID == 3)
			{
				this.curCheckID = 0;
				this.objGou3.SetActive(false);
			}
			else
			{
				this.curCheckID = 3;
				this.IsChangeCheckID = true;
				this.objGou3.SetActive(true);
				this.objGou2.SetActive(false);
				this.objGou1.SetActive(false);
			}
			UIWingSystemJL.IsRefrshUI = true;
			return;
		case 3:
			// Both level buttons need a chosen good first; without one they only show a tip.
			if (this.CurSelectGood == 0u)
			{
				UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900342));
				return;
			}
			this._SendJLMsg();
			return;
		case 4:
			if (this.CurSelectGood == 0u)
			{
				UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900342));
				return;
			}
			// Auto mode sends nothing here; AutoTime sends the first message once the countdown
			// runs out.
			this.IsClickedAotu = true;
			this.bTimeGo = true;
			UIWingSystemJL.IsRefrshUI = true;
			return;
		case 5:
			this.IsClickedAotu = false;
			this.bTimeGo = false;
			UIWingSystemJL.IsRefrshUI = true;
			return;
		case 6:
			this._SendJHMsg();
			return;
		default:
			return;
		}
	}
	/// <summary>
	/// Counts AutoUseTime down by the fixed step and sends a level message each time it reaches
	/// zero, then restarts at 0.2. With a 0.02 second fixed step that is one message every ten
	/// ticks. Auto mode is turned off when no slot is checked.
	/// </summary>
	private void AutoTime()
	{
		if (this.bTimeGo)
		{
			if (this.curCheckID <= 0)
			{
				this.IsClickedAotu = false;
				this.bTimeGo = false;
				return;
			}
			this.AutoUseTime -= Time.fixedDeltaTime;
			if (this.AutoUseTime <= Mathf.Epsilon)
			{
				this.AutoUseTime = 0.2f;
				this._SendJLMsg();
			}
		}
	}
	/// <summary>
	/// Sends the activation request for the checked slot using curProinfo from the last
	/// SetCurProInfo. The player must hold at least nNum of the activation good; otherwise only a
	/// tip shows.
	/// </summary>
	private void _SendJHMsg()
	{
		if (this.curCheckID <= 0)
		{
			return;
		}
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(this.curProinfo.jhIndex) < this.curProinfo.nNum)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900344));
			return;
		}
		MSGC2S_WING__JIHUO mSGC2S_WING__JIHUO = new MSGC2S_WING__JIHUO();
		mSGC2S_WING__JIHUO.goodid = this.curProinfo.jhIndex;
		mSGC2S_WING__JIHUO.listid = this.curCheckID;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mSGC2S_WING__JIHUO));
	}
	/// <summary>
	/// Sends one level request with the chosen good and the checked slot. Running out of that good
	/// or reaching maxLv ends auto mode, and the buttons are switched here directly because no
	/// refresh flag is raised.
	/// </summary>
	private void _SendJLMsg()
	{
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum((int)this.CurSelectGood) == 0u)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900345));
			this.IsClickedAotu = false;
			this.bTimeGo = false;
			this.objBtnStop.SetActive(this.IsClickedAotu);
			this.objBtnAuto.SetActive(!this.IsClickedAotu);
			return;
		}
		if (this.curSProinfo.curLv >= this.curProinfo.maxLv)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900343));
			this.IsClickedAotu = false;
			this.bTimeGo = false;
			this.objBtnStop.SetActive(this.IsClickedAotu);
			this.objBtnAuto.SetActive(!this.IsClickedAotu);
			return;
		}
		MSGC2S_WING_JINGLIAN mSGC2S_WING_JINGLIAN = new MSGC2S_WING_JINGLIAN();
		mSGC2S_WING_JINGLIAN.goodid = (int)this.CurSelectGood;
		mSGC2S_WING_JINGLIAN.listid = this.curCheckID;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mSGC2S_WING_JINGLIAN));
	}
	public void ShowHelp()
	{
		UnitySingleton<UIManager>.Instance.ShowHelp(11101877, 100242, NGUIText.Alignment.Left);
	}
	/// <summary>
	/// Clearing curCheckID means the next ShowUI starts with no slot checked.
	/// </summary>
	public void Hide()
	{
		this.curCheckID = 0;
		base.gameObject.SetActive(false);
	}
	/// <summary>
	/// The rebuild runs before the slot-change reset, and both run before AutoTime, so a slot
	/// change stops auto levelling in the same tick that redraws the view.
	/// </summary>
	private void FixedUpdate()
	{
		if (UIWingSystemJL.IsRefrshUI)
		{
			UIWingSystemJL.IsRefrshUI = false;
			this.ShowMyProInfo();
		}
		if (this.IsChangeCheckID)
		{
			this.IsChangeCheckID = false;
			this.CurSelectGood = 0u;
			this.SetSelectHide();
			this.IsClickedAotu = false;
			this.bTimeGo = false;
		}
		this.AutoTime();
	}
}
