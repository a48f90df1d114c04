/*
 * Drives an element-skill screen: a row of element-type tabs, a recycled scrolling list of skills
 * for the selected type, a detail area with inlay slots, and a recycled grid of owned runes laid
 * out three per row. Show caches child references once through Init and resets the view. It then
 * builds the tabs, which cascade into the skill list, skill detail and slots, and finally fills
 * the rune grid. The selected type and skill live in public static fields. Refreshes are requested
 * through public static flags that FixedUpdate consumes and clears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIYsSkill : MonoBehaviour
{
	/// <summary>
	/// Number of inlay slot items looked up in Init and filled by ShowSkillRuneInfo.
	/// </summary>
	private const int MAXINLAYNUM = 4;
	/// <summary>
	/// Size of the pooled rune-row items; when there are more rows than this, the wrap content
	/// recycles them.
	/// </summary>
	private const int MaxItemGoodNum = 6;
	/// <summary>
	/// Size of the pooled skill-row items; lists longer than this are recycled by the skill wrap
	/// content.
	/// </summary>
	private const int MaxItemSkillNum = 7;
	private bool bInit;
	private Transform objQualityCheck;
	private UIPanel panelPos;
	private SpringPanel springPos;
	private GameObject item_QualityBtn;
	private UIGrid qualityGrid;
	private UISprite sprSkillBaseIcon;
	private UISprite sprCurrencyIcon;
	private UILabel lab_CurrencyNum;
	private GameObject objDetail;
	private UISprite sprSkillIcon;
	private UILabel lab_SkillName;
	private UIPanel panelDetail;
	private SpringPanel springDetail;
	private UILabel lab_Detail;
	private BoxCollider boxCDetail;
	private GameObject objGoods;
	private UIYsSkill_Pack uiYsSkill_Pack;
	private UIYsSkill_FenJie uiYsSkill_FenJie;
	private UIYsFuShi_Add uiYsFuShi_Add;
	/// <summary>
	/// Result of CheckRedTip: true when any skill of any configured type reports a red tip.
	/// </summary>
	public static bool bRedTip;
	private Item_YsSkillInlay[] ysSkillInlayList = new Item_YsSkillInlay[MAXINLAYNUM];
	/// <summary>
	/// Selected element type; 0 means none. InitShow resets it to 0 so SetQualityBtn picks the
	/// first configured type.
	/// </summary>
	public static int CurrCheckEType;
	private List<int> eTypeList = new List<int>();
	/// <summary>
	/// Maps element type to its tab transform, rebuilt by SetQualityBtn; SetQualityPos parents the
	/// highlight to the matching entry.
	/// </summary>
	private Dictionary<int, Transform> eTypePos = new Dictionary<int, Transform>();
	private List<PlayerYsRuneInfo> FuShiGoods = new List<PlayerYsRuneInfo>();
	/// <summary>
	/// Number of rune rows, computed by SetMyGoodsUIData and never below 6.
	/// </summary>
	private int MaxItemLine;
	private UIScrollView panelGoodsView;
	private UIMyWrapContent myGoodWrap;
	private UIPanel goodsPanel;
	private SpringPanel springGoods;
	private Item_YsSkillGoodsList[] item_YsSkillGoodsList = new Item_YsSkillGoodsList[MaxItemGoodNum];
	private int OneLineCount = 3;
	private UIMyWrapContent uiSkillWrap;
	private SpringPanel springSkill;
	private UIScrollView uiScrollViewSkill;
	private UIPanel panelSkill;
	private Item_YsSkill[] item_YsSkill = new Item_YsSkill[MaxItemSkillNum];
	/// <summary>
	/// Selected skill index, or 0 when the selected type has no skills.
	/// </summary>
	public static int CurrCheckSkillID;
	private List<YsSkillInfo> showSkillList = new List<YsSkillInfo>();
	/// <summary>
	/// Refresh requests read by FixedUpdate; each flag is cleared there before its work runs.
	/// </summary>
	public static bool bRefreshXQReturn;
	public static bool bSetCheckQHadd;
	public static bool bRefreshFJReturn;
	public static bool bRefreshQHReturn;
	public static bool bRefreshHBNum;
	/// <summary>
	/// Any value above 0 is passed to ShowType on the next FixedUpdate and then reset to 0.
	/// </summary>
	public static int bCheckShowType;
	public static int ShowCurrSkillPos;

	/// <summary>
	/// Recomputes bRedTip from scratch, leaving it false when function 1030 is unavailable.
	/// </summary>
	public static void CheckRedTip()
	{
		UIYsSkill.bRedTip = false;
		if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(1030, false))
		{
			return;
		}
		List<YsSkillTypeInfo> ysSkillTypeInfo = UnitySingleton<DataManager>.Instance.ysSkillConfig.ysSkillTypeInfo;
		for (int i = 0; i < ysSkillTypeInfo.Count; i++)
		{
			List<YsSkillInfo> ysSkillListByType = UnitySingleton<DataManager>.Instance.GetYsSkillListByType(ysSkillTypeInfo[i].elementType);
			int j = 0;
			while (j < ysSkillListByType.Count)
			{
				// Once one skill reports a red tip, the remaining skills are stepped over without
				// being queried.
				if (!UIYsSkill.bRedTip)
				{
					PlayerYsSkillInfo myYsSkillInfoByID = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetmyYsSkillInfoByID(ysSkillListByType[j].index);
					UIYsSkill.bRedTip = myYsSkillInfoByID.HaveRedTip();
				}
				j++;
			}
		}
	}

	private void Init()
	{
		// Show and Hide both call Init, so this guard makes the child lookups run once.
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.objQualityCheck = base.transform.FindChild("PosCheck");
		this.panelPos = base.transform.FindChild("PanelPos").GetComponent<UIPanel>();
		this.springPos = base.transform.FindChild("PanelPos").GetComponent<SpringPanel>();
		this.item_QualityBtn = this.panelPos.transform.FindChild("Item_Btn").gameObject;
		this.qualityGrid = this.panelPos.transform.FindChild("Grid").GetComponent<UIGrid>();
		this.sprSkillBaseIcon = base.transform.FindChild("MySkill/sprIcon").GetComponent<UISprite>();
		this.sprCurrencyIcon = base.transform.FindChild("sprCurrencyIcon").GetComponent<UISprite>();
		this.sprCurrencyIcon.spriteName = GameCurrency.GetCurrencyIcon(26);
		this.lab_CurrencyNum = base.transform.FindChild("lab_CurrencyNum").GetComponent<UILabel>();
		this.objDetail = base.transform.FindChild("ObjDetail").gameObject;
		this.sprSkillIcon = this.objDetail.transform.FindChild("sprSkillIcon").GetComponent<UISprite>();
		this.lab_SkillName = this.objDetail.transform.FindChild("lab_SkillName").GetComponent<UILabel>();
		this.panelDetail = this.objDetail.transform.FindChild("Panel").GetComponent<UIPanel>();
		this.springDetail = this.objDetail.transform.FindChild("Panel").GetComponent<SpringPanel>();
		this.lab_Detail = this.panelDetail.transform.FindChild("lab_Detail").GetComponent<UILabel>();
		this.boxCDetail = this.panelDetail.transform.FindChild("lab_Detail").GetComponent<BoxCollider>();
		this.objGoods = base.transform.FindChild("ObjGoods").gameObject;
		this.panelGoodsView = base.transform.FindChild("ObjGoods").GetComponent<UIScrollView>();
		this.goodsPanel = this.panelGoodsView.GetComponent<UIPanel>();
		this.springGoods = this.panelGoodsView.GetComponent<SpringPanel>();
		this.myGoodWrap = this.panelGoodsView.GetComponent<UIMyWrapContent>();
		// The wrap content is initialised before the callback is attached, so rows are rebound
		// through OnInitializeItemGoods.
		this.myGoodWrap.InitThis();
		this.myGoodWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnInitializeItemGoods);
		for (int i = 0; i < MaxItemGoodNum; i++)
		{
			// Child names are numbered from 1, so slot i is "_" + (i + 1); OnInitializeItemGoods
			// parses that number back to find the slot.
			this.item_YsSkillGoodsList[i] = this.myGoodWrap.transform.FindChild("Item_YsSkillGoodsList_" + (i + 1)).GetComponent<Item_YsSkillGoodsList>();
			this.item_YsSkillGoodsList[i].InitMaxNum(this.OneLineCount, GoodsPosType.UIYsSkillBBLittle);
		}
		this.uiScrollViewSkill = base.transform.FindChild("ObjSkillList").GetComponent<UIScrollView>();
		this.panelSkill = this.uiScrollViewSkill.GetComponent<UIPanel>();
		this.springSkill = this.uiScrollViewSkill.GetComponent<SpringPanel>();
		this.uiSkillWrap = this.uiScrollViewSkill.GetComponent<UIMyWrapContent>();
		this.uiSkillWrap.InitThis();
		this.uiSkillWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnInitializeItemSkill);
		for (int j = 0; j < MaxItemSkillNum; j++)
		{
			this.item_YsSkill[j] = this.uiSkillWrap.transform.FindChild("Item_YsSkill" + (j + 1)).GetComponent<Item_YsSkill>();
		}
		for (int k = 0; k < MAXINLAYNUM; k++)
		{
			this.ysSkillInlayList[k] = base.transform.FindChild("StoneList/Item_YsSkillInlay" + (k + 1)).GetComponent<Item_YsSkillInlay>();
		}
		this.uiYsSkill_Pack = base.transform.FindChild("UIYsSkill_Pack").GetComponent<UIYsSkill_Pack>();
		this.uiYsSkill_FenJie = base.transform.FindChild("UIYsSkill_FenJie").GetComponent<UIYsSkill_FenJie>();
		this.uiYsFuShi_Add = base.transform.FindChild("UIYsFuShi_Add").GetComponent<UIYsFuShi_Add>();
	}

	public void Show()
	{
		// Order matters: InitShow clears the selected type before SetQualityBtn picks a default,
		// and the object is activated only after all data is filled.
		this.Init();
		this.InitShow();
		this.lab_CurrencyNum.text = GameCurrency.GetCurrency(EMoneyList.ECOIN_ELE_RUNE).ToString();
		this.SetQualityBtn();
		this.SetMyGoodsUIData();
		base.gameObject.SetActive(true);
	}

	private void SetQualityBtn()
	{
		this.eTypeList.Clear();
		this.eTypePos.Clear();
		List<YsSkillTypeInfo> ysSkillTypeInfo = UnitySingleton<DataManager>.Instance.ysSkillConfig.ysSkillTypeInfo;
		// Clones the template only when there are fewer tabs than configured types; existing tabs
		// are reused and none are removed.
		int missingCount = ysSkillTypeInfo.Count - this.qualityGrid.transform.childCount;
		for (int i = 0; i < missingCount; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.item_QualityBtn);
			gameObject.transform.parent = this.qualityGrid.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			gameObject.SetActive(true);
		}
		for (int j = 0; j < this.qualityGrid.transform.childCount; j++)
		{
			this.qualityGrid.transform.GetChild(j).FindChild("Label").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(ysSkillTypeInfo[j].DesID);
			this.qualityGrid.transform.GetChild(j).FindChild("RedTip").gameObject.SetActive(UnitySingleton<DataManager>.Instance.CheckTuJianRedQuality(ysSkillTypeInfo[j].elementType));
			// The tab name carries the element type; CheckPosRed and _OnClick parse the number
			// back out of it.
			this.qualityGrid.transform.GetChild(j).name = "eTypeBtn" + ysSkillTypeInfo[j].elementType;
			// Tabs are spaced 159 units apart, so the third tab (j = 2) sits at x = 318.
			this.qualityGrid.transform.GetChild(j).localPosition = new Vector3(j * 159, 0f, 0f);
			this.eTypeList.Add(ysSkillTypeInfo[j].elementType);
			// Dictionary.Add throws if two configured types share an element type.
			this.eTypePos.Add(ysSkillTypeInfo[j].elementType, this.qualityGrid.transform.GetChild(j));
		}
		if (UIYsSkill.CurrCheckEType == 0)
		{
			UIYsSkill.CurrCheckEType = ysSkillTypeInfo[0].elementType;
		}
		// The spring is disabled so it cannot keep animating the panel after it is snapped back to
		// its fixed start position.
		this.springPos.enabled = false;
		this.panelPos.transform.localPosition = new Vector3(65f, 252f, 0f);
		this.panelPos.clipOffset = Vector2.zero;
		this.SetQualityPos();
		this.CheckPosRed();
	}

	/// <summary>
	/// Moves the highlight under the selected tab, then rebuilds the skill list. An unknown type
	/// leaves the highlight where it was, but the list is still rebuilt.
	/// </summary>
	private void SetQualityPos()
	{
		if (this.eTypePos.ContainsKey(UIYsSkill.CurrCheckEType))
		{
			this.objQualityCheck.parent = this.eTypePos[UIYsSkill.CurrCheckEType];
			this.objQualityCheck.transform.localPosition = Vector3.zero;
			this.objQualityCheck.transform.localScale = Vector3.one;
			this.objQualityCheck.gameObject.SetActive(true);
		}
		this.SetMySkillUIData();
	}

	private void CheckPosRed()
	{
		for (int i = 0; i < this.qualityGrid.transform.childCount; i++)
		{
			bool hasRedTip = false;
			int eType = 0;
			// A name that does not parse leaves eType at 0, so that tab gets no red tip.
			int.TryParse(this.qualityGrid.transform.GetChild(i).name.Replace("eTypeBtn", string.Empty), out eType);
			if (eType != 0)
			{
				List<YsSkillInfo> ysSkillListByType = UnitySingleton<DataManager>.Instance.GetYsSkillListByType(eType);
				for (int j = 0; j < ysSkillListByType.Count; j++)
				{
					// Same early-stop pattern as CheckRedTip: later skills are skipped once one
					// reports a red tip.
					if (!hasRedTip)
					{
						PlayerYsSkillInfo myYsSkillInfoByID = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetmyYsSkillInfoByID(ysSkillListByType[j].index);
						hasRedTip = myYsSkillInfoByID.HaveRedTip();
					}
				}
			}
			this.qualityGrid.transform.GetChild(i).FindChild("RedTip").gameObject.SetActive(hasRedTip);
		}
	}

	private void ShowGoodsUIListData()
	{
		// Wrap indexes run downward from 0: with 10 rows, minIndex is -9, so realIndex covers 0 to
		// -9.
		this.myGoodWrap.maxIndex = 0;
		this.myGoodWrap.minIndex = 1 - this.MaxItemLine;
		// More rows than pooled items needs recycling: the wrap is enabled and the six items are
		// filled with rows 0 to 5.
		if (this.MaxItemLine > MaxItemGoodNum)
		{
			this.myGoodWrap.enabled = true;
			for (int i = 0; i < MaxItemGoodNum; i++)
			{
				this.item_YsSkillGoodsList[i].gameObject.SetActive(true);
				this.SetGoodsItemData(i, i);
				// Rows stack downward one itemSize apart, starting at y = 0.
				this.item_YsSkillGoodsList[i].transform.localPosition = new Vector3(0f, (float)(-(float)this.myGoodWrap.itemSize * i), 0f);
			}
		}
		else
		{
			for (int j = 0; j < MaxItemGoodNum; j++)
			{
				this.item_YsSkillGoodsList[j].transform.localPosition = new Vector3(0f, (float)(-(float)this.myGoodWrap.itemSize * j), 0f);
				if (j >= this.MaxItemLine)
				{
					this.item_YsSkillGoodsList[j].Hide();
				}
				else
				{
					this.SetGoodsItemData(j, j);
				}
			}
		}
		// The scroll view and clip are reset so a rebuilt grid always starts at its top.
		this.springGoods.enabled = false;
		this.panelGoodsView.ResetPosition();
		this.goodsPanel.transform.localPosition = new Vector3(393f, 175f, 0f);
		this.goodsPanel.clipOffset = Vector2.zero;
	}

	/// <summary>
	/// Collects the runes for row LinePos, indexes 3*LinePos to 3*LinePos+2. With 7 runes, row 2
	/// gets only index 6, and rows past the end get an empty list.
	/// </summary>
	private void SetGoodsItemData(int itemPos, int LinePos)
	{
		List<PlayerYsRuneInfo> list = new List<PlayerYsRuneInfo>();
		for (int i = 0; i < this.OneLineCount; i++)
		{
			if (this.OneLineCount * LinePos + i < this.FuShiGoods.Count)
			{
				list.Add(this.FuShiGoods[this.OneLineCount * LinePos + i]);
			}
		}
		this.item_YsSkillGoodsList[itemPos].SetData(list, false);
	}

	private void OnInitializeItemGoods(GameObject go, int wrapIndex, int realIndex)
	{
		// Recycling only applies when there are more than six rows, matching the condition that
		// enables the wrap in ShowGoodsUIListData.
		if (this.MaxItemLine < 7 || !this.bInit)
		{
			return;
		}
		if (go.name.StartsWith("Item_YsSkillGoodsList_"))
		{
			int rowNumber = 0;
			int.TryParse(go.name.Replace("Item_YsSkillGoodsList_", string.Empty), out rowNumber);
			// Positive realIndex lies above the first row and has no data, so that item is
			// deactivated.
			if (realIndex > 0)
			{
				// The number parsed from the name is 1-based, so subtracting 1 gives the pool
				// slot.
				this.item_YsSkillGoodsList[rowNumber - 1].gameObject.SetActive(false);
				return;
			}
			int lineIndex = Mathf.Abs(realIndex);
			if (this.MaxItemLine > lineIndex)
			{
				this.SetGoodsItemData(rowNumber - 1, lineIndex);
			}
		}
	}

	private void SetMyGoodsUIData()
	{
		this.CheckGoodsShowGoodsList();
		// Ceiling division by OneLineCount: 7 runes gives 7 / 3 = 2 with remainder 1, so 3 rows.
		this.MaxItemLine = ((this.FuShiGoods.Count % this.OneLineCount != 0) ? (this.FuShiGoods.Count / this.OneLineCount + 1) : (this.FuShiGoods.Count / this.OneLineCount));
		// The count is raised to 6 so the grid always fills all pooled rows, padding with empty
		// ones.
		if (this.MaxItemLine < 6)
		{
			this.MaxItemLine = 6;
		}
		this.ShowGoodsUIListData();
	}

	private void CheckGoodsShowGoodsList()
	{
		this.FuShiGoods.Clear();
		this.FuShiGoods.AddRange(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetYsFuShiBeiPack());
	}

	private void SetMySkillUIData()
	{
		this.showSkillList = UnitySingleton<DataManager>.Instance.GetYsSkillListByType(UIYsSkill.CurrCheckEType);
		// Same negative index range as the rune grid: n skills give realIndex 0 to 1 - n.
		this.uiSkillWrap.minIndex = 1 - this.showSkillList.Count;
		if (this.showSkillList.Count > MaxItemSkillNum)
		{
			this.uiSkillWrap.maxIndex = 0;
			this.uiSkillWrap.minIndex = 1 - this.showSkillList.Count;
			for (int i = 0; i < MaxItemSkillNum; i++)
			{
				// The second argument is true only when the list holds more than five skills.
				this.item_YsSkill[i].Show(this.showSkillList[i], this.showSkillList.Count > 5);
				// Skill rows are spaced 90 units apart downward.
				this.item_YsSkill[i].transform.localPosition = new Vector3(0f, 0 - i * 90, 0f);
			}
		}
		else
		{
			this.uiSkillWrap.minIndex = 1 - this.showSkillList.Count;
			for (int j = 0; j < MaxItemSkillNum; j++)
			{
				this.item_YsSkill[j].transform.localPosition = new Vector3(0f, 0 - j * 90, 0f);
				if (j >= this.showSkillList.Count)
				{
					this.item_YsSkill[j].Hide();
				}
				else
				{
					this.item_YsSkill[j].Show(this.showSkillList[j], this.showSkillList.Count > 5);
				}
			}
		}
		this.springSkill.enabled = false;
		this.uiScrollViewSkill.ResetPosition();
		this.panelSkill.transform.localPosition = new Vector3(-400f, 175f, 0f);
		this.panelSkill.clipOffset = Vector2.zero;
		// The first skill becomes selected, or 0 for an empty list. It must be set before the
		// detail, slot, check and red-tip refreshes below, which all read it.
		UIYsSkill.CurrCheckSkillID = ((this.showSkillList.Count <= 0) ? 0 : this.showSkillList[0].index);
		this.ShowSkillDesInfo();
		this.ShowSkillRuneInfo();
		this.SetCheckSkill();
		this.SetRedSkill();
	}

	private void ShowSkillDesInfo()
	{
		YsSkillInfo ysSkillInfoByID = UnitySingleton<DataManager>.Instance.GetYsSkillInfoByID(UIYsSkill.CurrCheckSkillID);
		this.sprSkillBaseIcon.spriteName = ysSkillInfoByID.IconName;
		this.sprSkillIcon.spriteName = ysSkillInfoByID.IconName;
		this.lab_SkillName.text = UnitySingleton<DataManager>.Instance.GetString(ysSkillInfoByID.NameID);
		PlayerYsSkillInfo myYsSkillInfoByID = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetmyYsSkillInfoByID(UIYsSkill.CurrCheckSkillID);
		// A SkillIndex of 0 shows the fixed text 532916; otherwise the first level's description
		// is shown.
		this.lab_Detail.text = ((myYsSkillInfoByID.SkillIndex == 0u) ? UnitySingleton<DataManager>.Instance.GetString(532916) : UnitySingleton<DataManager>.Instance.GetString(ysSkillInfoByID.ysSkillLvInfo[0].desID));
		this.boxCDetail.transform.localPosition = Vector3.zero;
		// The collider matches the printed text: 310 wide, its height equal to the printed height,
		// and its centre half that height down. A 120-high text gives centre y = -60 and size 310
		// x 120.
		this.boxCDetail.center = new Vector3(155f, -(this.lab_Detail.printedSize.y / 2f), 0f);
		this.boxCDetail.size = new Vector3(310f, this.lab_Detail.printedSize.y, 0f);
	}

	private void ShowSkillRuneInfo()
	{
		PlayerYsSkillInfo myYsSkillInfoByID = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetmyYsSkillInfoByID(UIYsSkill.CurrCheckSkillID);
		// With SkillIndex 0, every slot is shown locked instead of being filled.
		if (myYsSkillInfoByID.SkillIndex == 0u)
		{
			for (int i = 0; i < MAXINLAYNUM; i++)
			{
				this.ysSkillInlayList[i].ShowLock();
			}
			return;
		}
		for (int j = 0; j < MAXINLAYNUM; j++)
		{
			// Slot numbers passed on are 1-based, 1 to MAXINLAYNUM.
			this.ysSkillInlayList[j].Show(UIYsSkill.CurrCheckSkillID, j + 1);
		}
	}

	/// <summary>
	/// Rebinds a pooled skill row as it scrolls. The 1-based number in the item name selects the
	/// slot, and |realIndex| selects the skill. Indexes past the list end hide the row.
	/// </summary>
	private void OnInitializeItemSkill(GameObject go, int wrapIndex, int realIndex)
	{
		if (go.name.StartsWith("Item_YsSkill"))
		{
			int rowNumber = 0;
			int.TryParse(go.name.Replace("Item_YsSkill", string.Empty), out rowNumber);
			int skillIndex = Mathf.Abs(realIndex);
			if (skillIndex > this.showSkillList.Count - 1)
			{
				this.item_YsSkill[rowNumber - 1].Hide();
			}
			else
			{
				this.item_YsSkill[rowNumber - 1].Show(this.showSkillList[skillIndex], this.showSkillList.Count > 5);
			}
		}
	}

	/// <summary>
	/// Each pooled row refreshes its check state; this is called whenever CurrCheckSkillID changes.
	/// </summary>
	private void SetCheckSkill()
	{
		for (int i = 0; i < MaxItemSkillNum; i++)
		{
			this.item_YsSkill[i].SetCheck();
		}
	}

	private void SetRedSkill()
	{
		// Tab red tips are recomputed first, then each skill row refreshes its own.
		this.CheckPosRed();
		for (int i = 0; i < MaxItemSkillNum; i++)
		{
			this.item_YsSkill[i].SetRed();
		}
	}

	/// <summary>
	/// Returns to a neutral state: no selected type, the detail view shown instead of the rune
	/// grid, blank detail text, and the three sub-panels hidden.
	/// </summary>
	private void InitShow()
	{
		UIYsSkill.CurrCheckEType = 0;
		this.objGoods.SetActive(false);
		this.objDetail.SetActive(true);
		this.sprSkillIcon.spriteName = string.Empty;
		this.lab_SkillName.text = string.Empty;
		this.lab_Detail.text = string.Empty;
		this.uiYsSkill_Pack.Hide();
		this.uiYsSkill_FenJie.Hide();
		this.uiYsFuShi_Add.Hide();
	}

	/// <summary>
	/// Type 1 shows the detail view; any other value shows the rune grid instead.
	/// </summary>
	private void ShowType(int type = 1)
	{
		this.objGoods.SetActive(type != 1);
		this.objDetail.SetActive(type == 1);
	}

	public void Hide()
	{
		// Init runs here too, so references are cached even if the panel is hidden before its
		// first Show.
		this.Init();
		base.gameObject.SetActive(false);
	}

	public void OnClickSkill(int id)
	{
		// Clicking the selected skill again does nothing. A new selection refreshes the detail and
		// slots without rebuilding the list.
		if (UIYsSkill.CurrCheckSkillID == id)
		{
			return;
		}
		UIYsSkill.CurrCheckSkillID = id;
		this.ShowType(1);
		this.SetCheckSkill();
		this.ShowSkillDesInfo();
		this.ShowSkillRuneInfo();
	}

	public void _OnClick(string btnName)
	{
		int eType;
		if (btnName.StartsWith("eTypeBtn"))
		{
			// int.Parse throws if the text after the prefix is not a number. Reselecting the
			// current tab returns early.
			eType = int.Parse(btnName.Replace("eTypeBtn", string.Empty));
			if (UIYsSkill.CurrCheckEType == eType)
			{
				return;
			}
			UIYsSkill.CurrCheckEType = eType;
			this.SetQualityPos();
		}
		else if (btnName.StartsWith("Texture"))
		{
			// Clicking a name starting with "Texture" switches back to the detail view.
			this.ShowType(1);
		}
		// Runs after the prefix checks; only exact button names match a case.
		switch (btnName)
		{
		case "btn_FJ":
			this.uiYsSkill_FenJie.Show();
			break;
		case "btn_BB":
			this.uiYsSkill_Pack.Show();
			break;
		case "ObjHelp":
			UnitySingleton<UIManager>.Instance.ShowHelp(121103, 100242, NGUIText.Alignment.Left);
			break;
		}
	}

	private void FixedUpdate()
	{
		// Several flags can be handled in the same step, in the order written. Each is cleared
		// first, so one request runs once.
		if (UIYsSkill.bRefreshXQReturn)
		{
			UIYsSkill.bRefreshXQReturn = false;
			this.ShowSkillRuneInfo();
			this.ShowType(1);
			this.SetMyGoodsUIData();
			this.SetRedSkill();
		}
		if (UIYsSkill.bSetCheckQHadd)
		{
			UIYsSkill.bSetCheckQHadd = false;
			this.uiYsFuShi_Add.Show();
		}
		if (UIYsSkill.bCheckShowType > 0)
		{
			this.ShowType(UIYsSkill.bCheckShowType);
			UIYsSkill.bCheckShowType = 0;
		}
		if (UIYsSkill.bRefreshFJReturn)
		{
			UIYsSkill.bRefreshFJReturn = false;
			this.lab_CurrencyNum.text = GameCurrency.GetCurrency(EMoneyList.ECOIN_ELE_RUNE).ToString();
			this.uiYsSkill_FenJie.Hide();
			this.SetMyGoodsUIData();
			this.SetRedSkill();
		}
		if (UIYsSkill.bRefreshQHReturn)
		{
			UIYsSkill.bRefreshQHReturn = false;
			this.SetMyGoodsUIData();
			this.ShowSkillRuneInfo();
			// The pack panel is told to refresh through its own static flag only while it is open.
			if (this.uiYsSkill_Pack.gameObject.activeSelf)
			{
				UIYsSkill_Pack.bRefresh = true;
			}
			this.SetRedSkill();
		}
		if (UIYsSkill.bRefreshHBNum)
		{
			UIYsSkill.bRefreshHBNum = false;
			this.lab_CurrencyNum.text = GameCurrency.GetCurrency(EMoneyList.ECOIN_ELE_RUNE).ToString();
		}
	}
}
