/*
 * Shows a window where the player picks other goods from their PackagePeiS collection to feed into
 * one target item, named by CurrWantAddGoodsID, and raise its experience. Show resolves the target
 * and its GoodsData, resets the two filter dropdowns, and builds a filtered, sorted candidate
 * list. That list goes into a wrap-content scroll view of pooled rows holding four goods each, and
 * the target's details fill the info panel. Static flags set elsewhere are polled in FixedUpdate
 * to redraw the list, the experience preview or everything. The upgrade button runs a chain of
 * checks and optional confirmations before sending MSGC2S_ORNAMENT_UPGRADE with the selection held
 * in CurrMyPSAddChioceInfo.
 */
using System;
using System.Collections.Generic;

public class UIPeiShiAdd : UIWindow
{
	/// <summary>
	/// Number of pooled row objects, Item_PsAddList_1 to Item_PsAddList_6. When there are more rows
	/// than this, the wrap content recycles these objects.
	/// </summary>
	private const int MaxItemNum = 6;

	/// <summary>
	/// Target item id, which must be set before Show. Zero makes Show return without opening, and
	/// Hide and ClearData reset it to zero.
	/// </summary>
	public static uint CurrWantAddGoodsID = 0;

	private bool bInit = false;
	private UISlider slider;
	private UILabel labSlider;
	private Item_Good currGoods;
	private UILabel lab_Name;
	private UILabel lab_Score;
	private UILabel lab_Step;
	private UILabel lab_Tip;
	private UILabel lab_Befo;
	private UnityEngine.GameObject lab_After;
	/// <summary>
	/// Three fixed property slots. ShowGoodsInfo writes the before values by index, and
	/// UpdataAddExp places an arrow and an after value next to the same index.
	/// </summary>
	private UILabel[] lab_befoPro = new UILabel[3];
	private UnityEngine.GameObject[] spr_aftePro = new UnityEngine.GameObject[3];
	private UILabel[] lab_aftePro = new UILabel[3];
	private UILabel lab_LeNum;
	private UnityEngine.GameObject spr_gou;

	private UnityEngine.GameObject  spr_Dou = null;
	private UnityEngine.Transform spr_tsDou = null;
	private UILabel lab_Dou = null;
	/// <summary>
	/// Filter values, where 0 means no filter. CheckShowGoodsList compares checkType with
	/// GetQuality() and checkStep with GetStepLV().
	/// </summary>
	private int checkType = 0;
	private int checkStep = 0;

	private UnityEngine.GameObject btn_ListType;
	private UnityEngine.GameObject btn_ListStep;
	private UnityEngine.GameObject objClose;
	private UISprite sprListType;
	private UISprite sprListStep;
	private UILabel labListType;
	private UILabel labListStep;

	/// <summary>
	/// Every PackagePeiS good except the target itself, rebuilt by GetShowList. CheckShowGoodsList
	/// filters it into myPeiShiShowList.
	/// </summary>
	private List<Goods> myPeiShiAllList = new List<Goods>();
	/// <summary>
	/// Property types shown in lab_befoPro order, so index i here matches slot i in UpdataAddExp.
	/// </summary>
	private List<int> currAddTypeList = new List<int>();

	private Goods currGs = null;
	private GoodsData currGd = null;

	/// <summary>
	/// Set from outside to ask FixedUpdate for a new experience preview and a refreshed double-cost
	/// display. It is cleared before that work runs.
	/// </summary>
	public static  bool upDataExp = false;

	/// <summary>
	/// Whether the type dropdown (choice1) or the step dropdown (choice2) is open. The
	/// Btn_ChoseType and Btn_ChoseStep clicks flip these flags.
	/// </summary>
	private bool choice1 = false;
	private bool choice2 = false;
	/// <summary>
	/// Overflow experience computed in wantQH before any dialog, so wantQH1 can read it whether it
	/// is reached directly or after confirmation.
	/// </summary>
	private int OverExp = 0;

	private List<Goods> myPeiShiShowList = new List<Goods>();

	#region ItemList
	/// <summary>
	/// Polled and cleared by FixedUpdate. bRefreshCurShow rebuilds only the list; bRefreshAllUI
	/// also re-reads the target and the info panel.
	/// </summary>
	public static bool bRefreshCurShow = false;
	public static bool bRefreshAllUI = false;
	private Item_PsAddList[] items = new Item_PsAddList[MaxItemNum];
	/// <summary>
	/// Goods per row. MaxItemLine is the row count, raised to at least MaxItemNum by SetMyUIData.
	/// </summary>
	private int OneLineCount = 4;
	private int MaxItemLine = 0;

	private UIScrollView panelView;
	private UIMyWrapContent myWrap;
	private UIPanel uiPanel;
	private SpringPanel springP;
	#endregion

	public UIPeiShiAdd()
	{
	}

	public static void ClearData()
	{
		CurrWantAddGoodsID = 0;
		CurrMyPSAddChioceInfo.ClearData();
	}

	/// <summary>
	/// Finds all child widgets once, guarded by bInit. Both Show and Hide call it, so Hide works
	/// even if the window was never shown.
	/// </summary>
	private void Init()
	{
		if (bInit) return;
		bInit = true;

		UnityEngine.Transform tButtom = this.transform.FindChild("btnList");

		btn_ListType = tButtom.FindChild("ObjOperaType").gameObject;
		btn_ListStep = tButtom.FindChild("ObjOperaStep").gameObject;
		objClose = tButtom.FindChild("Close0").gameObject;

		sprListType = tButtom.FindChild("Btn_ChoseType/sprFZ").GetComponent<UISprite>();
		sprListStep = tButtom.FindChild("Btn_ChoseStep/sprFZ").GetComponent<UISprite>();

		labListType = tButtom.FindChild("Btn_ChoseType/LabDes").GetComponent<UILabel>();
		labListStep = tButtom.FindChild("Btn_ChoseStep/LabDes").GetComponent<UILabel>();

		panelView = transform.FindChild("UIMyGoodsPanel").GetComponent<UIScrollView>();
		uiPanel = panelView.GetComponent<UIPanel>();
		springP = panelView.GetComponent<SpringPanel>();
		myWrap = panelView.GetComponent<UIMyWrapContent>();
		myWrap.InitThis();
		myWrap.onInitializeItem = OnInitializeItem;
		for (int i = 0; i < MaxItemNum; i++)
		{
			// Pooled rows are found by the numeric suffix 1 to MaxItemNum. OnInitializeItem later
			// parses the same suffix back into an array index.
			items[i] = myWrap.transform.FindChild("Item_PsAddList_" + (i + 1)).GetComponent<Item_PsAddList>();
			items[i].InitMaxNum(OneLineCount, GoodsPosType.UIPeiShiAddUI);
		}

		UnityEngine.Transform tInfo = this.transform.FindChild("AddInfo");
		slider = tInfo.FindChild("Slider").GetComponent<UISlider>();
		labSlider = tInfo.FindChild("Slider/Reduced_value").GetComponent<UILabel>();
		currGoods = tInfo.FindChild("Goods").GetComponent<Item_Good>();
		currGoods.Init(GoodsPosType.OtherDefault, false);
		lab_Name = tInfo.FindChild("Lab_Name").GetComponent<UILabel>();
		lab_Score = tInfo.FindChild("Lab_Score").GetComponent<UILabel>();
		lab_Step = tInfo.FindChild("Lab_Step").GetComponent<UILabel>();
		lab_Tip = tInfo.FindChild("Lab_Tip").GetComponent<UILabel>();
		lab_Tip.text = string.Format(DataManager.Instance.GetString(532111),  DataManager.Instance.GetPeiShiMaxNum(1));

		lab_Befo = tInfo.FindChild("Lab_Befo").GetComponent<UILabel>();
		lab_After = tInfo.FindChild("Lab_After").gameObject;

		for (int i = 0; i < 3; i++)
		{
			lab_befoPro[i] = tInfo.FindChild("spAddPro/Add" + (i + 1).ToString() + "/Lab_Befo").GetComponent<UILabel>();
			spr_aftePro[i] = tInfo.FindChild("spAddPro/Add" + (i + 1).ToString() + "/Spr").gameObject;
			lab_aftePro[i] = tInfo.FindChild("spAddPro/Add" + (i + 1).ToString() + "/Lab_After").GetComponent<UILabel>();
		}

		lab_LeNum = this.transform.FindChild("Lab_LeNum").GetComponent<UILabel>();
		spr_gou = this.transform.FindChild("spr_gou").gameObject;

		spr_Dou = transform.FindChild("btnList/Btn_HQ/sprdou").gameObject;
		lab_Dou = transform.FindChild("btnList/Btn_HQ/doubCost").GetComponent<UILabel>();
		spr_tsDou = transform.FindChild("btnList/Btn_HQ/_Lab");
	}

	/// <summary>
	/// GetShowList may call Hide and leave currGs or currGd null. In that case Show returns before
	/// base.Show, so the window stays closed.
	/// </summary>
	public override void Show()
	{
		Init();
		GetShowList();
		if (CurrWantAddGoodsID <= 0 || currGs == null || currGd == null) return;
		ShowNormalBtn();
		SetMyUIData();
		ShowGoodsInfo();
		base.Show();
	}

	/// <summary>
	/// Checks in turn that the target id is set, that the player owns the good and that GoodsData
	/// exists for it. It hides the window at the first failure, and only then rebuilds the
	/// candidate list.
	/// </summary>
	private void GetShowList()
	{
		if (CurrWantAddGoodsID <= 0)
		{
			Hide();
			return;
		}
		currGs = PlayerManager.GetMainPlayerGoods(CurrWantAddGoodsID);
		if (currGs == null)
		{
			Hide();
			return;
		}
		currGd = GoodsManager.Instance.GetGoods(currGs.GoodIndex);
		if (currGd == null)
		{
			Hide();
			return;
		}

		myPeiShiAllList.Clear();

		List<Goods> mylist = new List<Goods>();
		// The loop works on a copy of PackagePeiS.
		mylist.AddRange(PlayerManager.Instance.MainPlayer.PackagePeiS);
		for (int i = 0; i < mylist.Count; i++)
		{
			if (mylist[i].ID != CurrWantAddGoodsID)
			{
				myPeiShiAllList.Add(mylist[i]);
			}
		}
	}

	/// <summary>
	/// Fills the info panel from the stored target. The level label goes back to the before-only
	/// position and the after label is hidden, until UpdataAddExp shows a preview.
	/// </summary>
	private void ShowGoodsInfo()
	{
		if (currGs == null || currGd == null)
		{
			Hide();
			return;
		}
		currGoods.SetData(GoodsManager.Instance.GetGoods(currGs.GoodIndex), 0L, false);

		int currLv1 = currGs.GetAddValue(EGOODS_ADDON_PRO.EGAP_QUALITY);
		lab_Name.text = GoodsManager.Instance.GetGoods(currGs.GoodIndex).GetNameWithColor(currLv1);
		lab_Score.text = string.Format(DataManager.Instance.GetString(532014), currGs.TotalScore);

		int currLv2 = currGs.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL);
		lab_Befo.text = "Lv." + currLv2;
		lab_Befo.transform.localPosition = new UnityEngine.Vector3(-190, 70, 0);
		lab_After.SetActive(false);

		int currnum = currGs.GetAddValue(EGOODS_ADDON_PRO.EGAP_ORNAMENT_CUREXP);
		int currV = DataManager.Instance.GetPeiSLvNextValue(currGs.GetQuality(), (int)currGd.OrnamentPos, currGd.StepLv, currLv2);
		labSlider.text = currnum + "/" + currV;
		// The zero guard avoids dividing by zero. For example, 30 current exp against 120 needed
		// gives a slider value of 0.25.
		slider.value = currV != 0 ? (currnum / (float)currV) : 0;

		List<PropertyBase> addlist = currGd.addInfo;

		List<string> mya = new List<string>();
		currAddTypeList.Clear();
		for (int i = 0; i < addlist.Count; i++)
		{
			// Only property types from 2000 to 2020 are listed, minus 2006 and 2007. Each value
			// shown is the base value plus what the good has already gained.
			if (addlist[i].Type > 2020 || addlist[i].Type < 2000) continue;
			if (addlist[i].Type == 2006 || addlist[i].Type == 2007) continue;
			int curradd = currGs.GetAddValue((EGOODS_ADDON_PRO)addlist[i].Type);
			mya.Add(DataManager.Instance.GetAddtionProFomatString(addlist[i].Type, addlist[i].Value + curradd));
			currAddTypeList.Add(addlist[i].Type);
		}

		// Clears all three slots first, so labels from a previously shown good are not left
		// behind.
		for (int i = 0; i < 3; i++)
		{
			lab_befoPro[i].text = string.Empty;
			spr_aftePro[i].gameObject.SetActive(false);
			lab_aftePro[i].text = string.Empty;
		}

		for (int i = 0; i < mya.Count; i++)
		{
			lab_befoPro[i].text = mya[i];
		}

		lab_Step.text = currGd.GetGoodsPeiShiPosName() + string.Format(DataManager.Instance.GetString(101422), currGd.StepLv);

		int MaxNum =  DataManager.Instance.GetPeiShiMaxNum(3);
		// Upgrades used so far against the limit from GetPeiShiMaxNum(3). wantQH checks the same
		// pair before upgrading.
		int currlvNum = PlayerManager.Instance.MainPlayer.GetIntData("OrnamentUpgradeNum");
		lab_LeNum.text = string.Format(DataManager.Instance.GetString(532113), currlvNum, MaxNum);

		spr_gou.SetActive(CurrMyPSAddChioceInfo.CheckDouble == 1);

		spr_Dou.SetActive(CurrMyPSAddChioceInfo.CheckDouble == 1);
		// In double mode the cost label appears and the sibling label moves up 15. The cost turns
		// red when GameCurrency.Gem is below CurrExpConst.
		spr_tsDou.localPosition = (CurrMyPSAddChioceInfo.CheckDouble == 1) ? new UnityEngine.Vector3(0, 15, 0) : UnityEngine.Vector3.zero;
		lab_Dou.text = (CurrMyPSAddChioceInfo.CheckDouble != 1) ? string.Empty : CurrMyPSAddChioceInfo.CurrExpConst.ToString();
		lab_Dou.text = (GameCurrency.Gem < CurrMyPSAddChioceInfo.CurrExpConst) ? MyColor.GetColor(lab_Dou.text, EMyColor.Red) : MyColor.GetColor(lab_Dou.text, EMyColor.White);
	}

	/// <summary>
	/// Previews the result of the current selection. Total exp is the pending CurrExpValue plus the
	/// exp the target already has. For example, 80 owned plus 50 selected against 120 needed shows
	/// 130/120. Because the ratio is at least 1, the reachable level and its property values are
	/// shown next to the current ones.
	/// </summary>
	public void UpdataAddExp()
	{
		if (currGs == null) return;
		int currV1 = CurrMyPSAddChioceInfo.CurrExpValue + currGs.GetAddValue(EGOODS_ADDON_PRO.EGAP_ORNAMENT_CUREXP);

		int currV = DataManager.Instance.GetPeiSLvNextValue(currGs.GetQuality(), (int)currGd.OrnamentPos, currGd.StepLv, currGs.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL));
		labSlider.text = currV1 + "/" + currV;
		slider.value = currV != 0 ? (currV1 / (float)currV) : 0;

		if (slider.value >= 1)
		{
			// Looks up the level and property values that the total exp reaches. A null result
			// clears only the after-value slots.
			OrnamentListGoodsUp upInfo = DataManager.Instance.GetPeiShiGoodsStepUpInfo(currGs.GetQuality(), (int)currGd.OrnamentPos, currGd.StepLv, currGs.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL), currV1);
			if (upInfo == null)
			{
				for (int i = 0; i < 3; i++)
				{
					spr_aftePro[i].SetActive(false);
					lab_aftePro[i].text = string.Empty;
				}
			}
			else
			{
				lab_After.transform.GetComponent<UILabel>().text = "Lv." + upInfo.Level;
				lab_After.SetActive(true);
				// Moves the before label left to make room for the after label.
				lab_Befo.transform.localPosition = new UnityEngine.Vector3(-270, 70, 0);

				for (int i = 0; i < currAddTypeList.Count; i++)
				{
					if (!DataManager.Instance.GetIsHaveAddtionData(currAddTypeList[i])) continue;
					spr_aftePro[i].SetActive(true);
					// Puts the arrow 30 units past the printed end of the before text, and the
					// value 30 units past the arrow.
					spr_aftePro[i].transform.localPosition = new UnityEngine.Vector3(
						lab_befoPro[i].transform.localPosition.x + lab_befoPro[i].printedSize.x + 30, 11, 0);
					lab_aftePro[i].text = upInfo.GetTypeValue(currAddTypeList[i]).ToString();
					lab_aftePro[i].transform.localPosition = new UnityEngine.Vector3(spr_aftePro[i].transform.localPosition.x + 30, 0, 0);
				}
			}
		}
		else
		{
			lab_After.transform.GetComponent<UILabel>().text = string.Empty;
			lab_After.SetActive(false);
			lab_Befo.transform.localPosition = new UnityEngine.Vector3(-190, 70, 0);
			for (int i = 0; i < 3; i++)
			{
				spr_aftePro[i].SetActive(false);
				lab_aftePro[i].text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Resets both filters to 0 and closes both dropdowns. Show and Hide both call this, so filters
	/// never carry over between openings.
	/// </summary>
	private void ShowNormalBtn()
	{
		Close0();

		checkType = 0;
		checkStep = 0;
		labListType.text = DataManager.Instance.GetString(532101);
		labListStep.text = DataManager.Instance.GetString(532103);

		choice1 = false;
		choice2 = false;

		objClose.SetActive(false);
	}

	private void Close0()
	{
		btn_ListType.SetActive(false);
		sprListType.flip = UIBasicSprite.Flip.Nothing;
		btn_ListStep.SetActive(false);
		sprListStep.flip = UIBasicSprite.Flip.Nothing;

		objClose.SetActive(false);
	}

	/// <summary>
	/// Only types 0, 3 and 5 change the label text. Any other value still becomes the filter, but
	/// the label keeps its old text.
	/// </summary>
	private void CheckType(int type)
	{
		checkType = type;
		switch (type)
		{
			case 0:
				labListType.text = DataManager.Instance.GetString(532101);
				break;
			case 3:
				labListType.text = DataManager.Instance.GetString(532105);
				break;
			case 5:
				labListType.text = DataManager.Instance.GetString(532104);
				break;
		}
	}

	/// <summary>
	/// Step 0 shows the no-filter text. Steps 1 to 13 format the step string with their own number,
	/// and other values change only the filter.
	/// </summary>
	private void CheckStep(int step)
	{
		checkStep = step;
		switch (step)
		{
			case 0:
				labListStep.text = DataManager.Instance.GetString(532103);
				break;
			case 1:
				labListStep.text = string.Format(DataManager.Instance.GetString(101422), 1);
				break;
			case 2:
				labListStep.text = string.Format(DataManager.Instance.GetString(101422), 2);
				break;
			case 3:
				labListStep.text = string.Format(DataManager.Instance.GetString(101422), 3);
				break;
			case 4:
				labListStep.text = string.Format(DataManager.Instance.GetString(101422), 4);
				break;
			case 5:
				labListStep.text = string.Format(DataManager.Instance.GetString(101422), 5);
				break;
			case 6:
				labListStep.text = string.Format(DataManager.Instance.GetString(101422), 6);
				break;
			case 7:
				labListStep.text = string.Format(DataManager.Instance.GetString(101422), 7);
				break;
			case 8:
				labListStep.text = string.Format(DataManager.Instance.GetString(101422), 8);
				break;
			case 9:
				labListStep.text = string.Format(DataManager.Instance.GetString(101422), 9);
				break;
			case 10:
				labListStep.text = string.Format(DataManager.Instance.GetString(101422), 10);
				break;
			case 11:
				labListStep.text = string.Format(DataManager.Instance.GetString(101422), 11);
				break;
			case 12:
				labListStep.text = string.Format(DataManager.Instance.GetString(101422), 12);
				break;
			case 13:
				labListStep.text = string.Format(DataManager.Instance.GetString(101422), 13);
				break;
		}
	}

	/// <summary>
	/// Clears the target and CurrMyPSAddChioceInfo, so the next opening starts with no selection.
	/// </summary>
	public override void Hide()
	{
		Init();
		ShowNormalBtn();
		CurrWantAddGoodsID = 0;
		CurrMyPSAddChioceInfo.ClearData();
		base.Hide();
	}

	/// <summary>
	/// Keeps goods that match both filters, where a filter of 0 matches all, then sorts them.
	/// </summary>
	private void CheckShowGoodsList()
	{
		myPeiShiShowList.Clear();
		for (int i = 0; i < myPeiShiAllList.Count; i++)
		{
			Goods mygs = myPeiShiAllList[i];
			if (checkType == 0 || mygs.GetQuality() == checkType)
			{
				if (checkStep == 0 || mygs.GetStepLV() == checkStep)
				{
					myPeiShiShowList.Add(myPeiShiAllList[i]);
				}
			}
		}
		myPeiShiShowList.Sort(ComperPackegPos);
	}

	/// <summary>
	/// Orders by PeiShi position ascending, then quality, step and TotalScore descending, then
	/// PackegPos ascending. A null on either side returns 1.
	/// </summary>
	private int ComperPackegPos(Goods a, Goods b)
	{
		if (a == null || b == null) return 1;
		if ((int)a.GetPeiShiPos() < (int)b.GetPeiShiPos()) return -1;
		if (a.GetPeiShiPos() > b.GetPeiShiPos()) return 1;

		if (a.GetQuality() > b.GetQuality()) return -1;
		if (a.GetQuality() < b.GetQuality()) return 1;

		if (a.GetStepLV() > b.GetStepLV()) return -1;
		if (a.GetStepLV() < b.GetStepLV()) return 1;

		if (a.TotalScore > b.TotalScore) return -1;
		if (a.TotalScore < b.TotalScore) return 1;

		if (a.PackegPos < b.PackegPos) return -1;
		if (a.PackegPos > b.PackegPos) return 1;

		return 0;
	}

	/// <summary>
	/// Filter buttons carry their value as a name suffix, so Btn_Type5 selects type 5 and Btn_Step3
	/// selects step 3. int.Parse throws if the suffix is not a number.
	/// </summary>
	public void _OnClick(string btnName)
	{
		if (btnName.StartsWith("Btn_Type"))
		{
			int type = int.Parse(btnName.Replace("Btn_Type", string.Empty));

			btn_ListType.SetActive(false);
			sprListType.flip = UIBasicSprite.Flip.Nothing;
			objClose.SetActive(false);

			CheckType(type);
			// Rebuilds the list at once with the new filter.
			SetMyUIData();
		}
		else if (btnName.StartsWith("Btn_Step"))
		{
			int step = int.Parse(btnName.Replace("Btn_Step", string.Empty));

			btn_ListStep.SetActive(false);
			sprListStep.flip = UIBasicSprite.Flip.Nothing;
			objClose.SetActive(false);

			CheckStep(step);
			SetMyUIData();
		}
		else
		{
			switch (btnName)
			{
				// Toggles the dropdown open or closed. The arrow sprite is flipped while it is
				// open, and objClose catches outside clicks that call Close0.
				case "Btn_ChoseType":
					if (choice1)
					{
						btn_ListType.SetActive(false);
						sprListType.flip = UIBasicSprite.Flip.Nothing;
						objClose.SetActive(false);
						choice1 = false;
					}
					else
					{
						btn_ListType.SetActive(true);
						sprListType.flip = UIBasicSprite.Flip.Horizontally;
						objClose.SetActive(true);
						choice1 = true;
					}
					break;
				case "Btn_ChoseStep":
					if (choice2)
					{
						btn_ListStep.SetActive(false);
						sprListStep.flip = UIBasicSprite.Flip.Nothing;
						objClose.SetActive(false);
						choice2 = false;
					}
					else
					{
						btn_ListStep.SetActive(true);
						sprListStep.flip = UIBasicSprite.Flip.Horizontally;
						objClose.SetActive(true);
						choice2 = true;
					}
					break;
				case "Close0":
					Close0();
					break;
				case "Btn_Close":
					Hide();
					break;
				case "Btn_Dob":
					CurrMyPSAddChioceInfo.UpdataDouble();
					break;
				case "Btn_HQ":
					wantQH();
					break;
			}
		}
	}

	/// <summary>
	/// Start of the upgrade chain. It refuses when the upgrade count is at the limit or nothing is
	/// selected. If any selected good reports GetPeiShiExpCanAdd() == 1, it asks for confirmation
	/// first; otherwise it goes straight to wantQH1.
	/// </summary>
	private void wantQH()
	{
		int MaxNum = DataManager.Instance.GetPeiShiMaxNum(3);
		int currlvNum = PlayerManager.Instance.MainPlayer.GetIntData("OrnamentUpgradeNum");
		if (currlvNum >= MaxNum)
		{
			UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(532125));
			return;
		}

		List<uint> currchoiceList = new List<uint>();
		currchoiceList = CurrMyPSAddChioceInfo.CurrChoiceList;
		if (currchoiceList.Count <= 0)
		{
			UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(532126));
			return;
		}

		bool checkCanAdd = false;
		for (int i = 0; i < currchoiceList.Count; i++)
		{
			Goods currCanGs = PlayerManager.GetMainPlayerGoods(currchoiceList[i]);
			if (currCanGs == null)
				continue;
			if (currCanGs.GetPeiShiExpCanAdd() == 1)
			{
				checkCanAdd = true;
				break;
			}
		}

		// The overflow is computed from the same total as the preview, that is pending exp plus
		// owned exp.
		OverExp = DataManager.Instance.GetPeiSLvOverFlowExp(currGs.GetQuality(), (int)currGd.OrnamentPos, currGd.StepLv,
			currGs.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL), CurrMyPSAddChioceInfo.CurrExpValue + currGs.GetAddValue(EGOODS_ADDON_PRO.EGAP_ORNAMENT_CUREXP));
		if (checkCanAdd)
		{
			UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, DataManager.Instance.GetString(532127),
				MessageDisposType.PeiShiAddHaveAdd, OnMessageEvent, null);
		}
		else
		{
			wantQH1();
		}
	}

	/// <summary>
	/// Routes dialog results to the next step of the chain. Only OK continues; any other button
	/// ends the chain with nothing sent.
	/// </summary>
	private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
	{
		switch (messageType)
		{
			case MessageDisposType.PeiShiAddHaveAdd:
				{
					if (Event == EBtnType.OK)
					{
						wantQH1();
					}
				}
				break;
			case MessageDisposType.PeiShiAddHaveOver:
				{
					if (Event == EBtnType.OK)
					{
						wantQH2();
					}
				}
				break;
		}
	}

	/// <summary>
	/// A positive OverExp asks for a second confirmation that shows the amount. Otherwise it moves
	/// on to wantQH2.
	/// </summary>
	private void wantQH1()
	{
		if (OverExp > 0)
		{
			UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(DataManager.Instance.GetString(532128), OverExp),
				MessageDisposType.PeiShiAddHaveOver, OnMessageEvent, null);
		}
		else
		{
			wantQH2();
		}
	}

	/// <summary>
	/// Final step. Gems are checked only in double mode. The message holds the target id, the
	/// double flag, and the selected ids copied into an array whose length is sent as num.
	/// </summary>
	private void wantQH2()
	{
		if (CurrMyPSAddChioceInfo.CheckDouble == 1)
		{
			if (GameCurrency.Gem < CurrMyPSAddChioceInfo.CurrExpConst)
			{
				UIManager.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0, null);
				return;
			}
		}
		MSGC2S_ORNAMENT_UPGRADE mainData = new MSGC2S_ORNAMENT_UPGRADE();
		if (currGs == null) 
		{
			return;
		}
		mainData.nMainGoodsID = currGs.ID;
		mainData.doubleexp = CurrMyPSAddChioceInfo.CheckDouble;
		List<uint> currchoiceList = new List<uint>();
		currchoiceList = CurrMyPSAddChioceInfo.CurrChoiceList;
		mainData.num = currchoiceList.Count;
		mainData.nOtherGoodsID = new uint[currchoiceList.Count];
		for (int i = 0; i < currchoiceList.Count; i++)
		{
			mainData.nOtherGoodsID[i] = currchoiceList[i];
		}

		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mainData));
	}

	/// <summary>
	/// Polls the static refresh flags once per fixed step. Each flag is reset before its work, so
	/// one request triggers one refresh.
	/// </summary>
	void FixedUpdate()
	{
		if (bRefreshCurShow)
		{
			bRefreshCurShow = false;
			SetMyUIData();
		}

		if (upDataExp) 
		{
			upDataExp = false;
			UpdataAddExp();

			spr_gou.SetActive(CurrMyPSAddChioceInfo.CheckDouble == 1);

			spr_Dou.SetActive(CurrMyPSAddChioceInfo.CheckDouble == 1);
			spr_tsDou.localPosition = (CurrMyPSAddChioceInfo.CheckDouble == 1)? new UnityEngine.Vector3(0, 15, 0) : UnityEngine.Vector3.zero;
			lab_Dou.text = (CurrMyPSAddChioceInfo.CheckDouble != 1)? string.Empty : CurrMyPSAddChioceInfo.CurrExpConst.ToString();
			lab_Dou.text = (GameCurrency.Gem < CurrMyPSAddChioceInfo.CurrExpConst)? MyColor.GetColor(lab_Dou.text, EMyColor.Red) : MyColor.GetColor(lab_Dou.text, EMyColor.White);
		}

		if (bRefreshAllUI)
		{
			bRefreshAllUI = false;
			GetShowList();
			SetMyUIData();
			ShowGoodsInfo();
		}
	}

	#region
	/// <summary>
	/// Row slots run from index 0 down to 1 - MaxItemLine, matching the negative realIndex values
	/// handled in OnInitializeItem. With more rows than pooled objects, wrapping is enabled and the
	/// first six rows are filled. Because SetMyUIData keeps MaxItemLine at six or more, the other
	/// branch fills all six rows, and rows past the data get empty lists.
	/// </summary>
	private void ShowUIListData()
	{
		myWrap.maxIndex = 0;
		myWrap.minIndex = 1 - MaxItemLine;

		if (MaxItemLine > MaxItemNum)
		{
			myWrap.enabled = true;
			for (int i = 0; i < MaxItemNum; i++)
			{
				items[i].gameObject.SetActive(true);
				SetItemData(i, i);
				items[i].transform.localPosition = new UnityEngine.Vector3(0, -myWrap.itemSize * i, 0);
			}
		}
		else
		{
			for (int i = 0; i < MaxItemNum; i++)
			{
				items[i].transform.localPosition = new UnityEngine.Vector3(0, -myWrap.itemSize * i, 0);
				if (i >= MaxItemLine)
				{
					items[i].Hide();
				}
				else
				{
					SetItemData(i, i);
				}
			}
		}

		// Disables the spring, returns the panel to its fixed start position and clears the clip
		// offset, so a rebuilt list starts scrolled to the top.
		springP.enabled = false;
		uiPanel.transform.localPosition = new UnityEngine.Vector3(50, 178, 0);
		uiPanel.clipOffset = UnityEngine.Vector2.zero;
		panelView.ResetPosition();
	}

	/// <summary>
	/// Row LinePos covers indices OneLineCount*LinePos up to three more. For example, row 2 takes
	/// items 8 to 11, and fewer when the list ends sooner.
	/// </summary>
	void SetItemData(int itemPos, int LinePos)
	{
		List<Goods> currGsList = new List<Goods>();
		for (int i = 0; i < OneLineCount; i++)
		{
			if (OneLineCount * LinePos + i < myPeiShiShowList.Count)
			{
				currGsList.Add(myPeiShiShowList[OneLineCount * LinePos + i]);
			}
		}

		items[itemPos].SetData(currGsList, false);
	}

	/// <summary>
	/// Acts only when there are more rows than pooled objects, and only after Init. Positive
	/// realIndex lies above the first row and is hidden. Negative realIndex is mirrored, so -3
	/// fills row 3. The object name gives the slot, so Item_PsAddList_4 maps to items[3].
	/// </summary>
	void OnInitializeItem(UnityEngine.GameObject go, int wrapIndex, int realIndex)
	{
		if (MaxItemLine < (MaxItemNum + 1) || !bInit) return;

		if (go.name.StartsWith("Item_PsAddList_"))
		{
			int goodsPos = 0;
			int.TryParse(go.name.Replace("Item_PsAddList_", string.Empty), out goodsPos);

			if (realIndex > 0)
			{
				items[goodsPos - 1].gameObject.SetActive(false);
				return;
			}

			realIndex = realIndex < 0 ? -realIndex : 0;
			if (MaxItemLine > realIndex)
			{
				SetItemData(goodsPos - 1, realIndex);
			}
		}
	}

	/// <summary>
	/// Row count is the goods count divided by four, rounded up, with a floor of MaxItemNum. For
	/// example, 9 goods give 3 rows, raised to 6; 30 goods give 8 rows, which turns on wrapping.
	/// </summary>
	void SetMyUIData()
	{
		CheckShowGoodsList();
		MaxItemLine = (myPeiShiShowList.Count % OneLineCount != 0) ? (myPeiShiShowList.Count / OneLineCount + 1) :
			myPeiShiShowList.Count / OneLineCount;
		if (MaxItemLine < MaxItemNum)
		{
			MaxItemLine = MaxItemNum;
		}
		ShowUIListData();
	}
	#endregion
}
