/*
 * Shows the VIP window. It has a progress bar toward the next VIP level and a paged list of
 * privilege lines, one page per level, with page-up and page-down buttons limited to the range 1
 * to the maximum level. Privilege lines come from a pool of cloned Item_Vip rows that only grows.
 * Another component requests a refresh through the static bRefreshUI, and FixedUpdate picks it up.
 * FixedUpdate also updates the scroll arrows every 15th frame when a page has eight or more lines.
 * Confirming the privilege-pack message sends a gift purchase request for the page being viewed.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIVip : UIWindow
{
	/// <summary>
	/// Set from outside to request a redraw. It is consumed in the next FixedUpdate.
	/// </summary>
	public static bool bRefreshUI;

	private UILabel labCurrLV;

	private GameObject objRecharge;

	private UILabel labRecharge;

	private GameObject objUpgrade;

	private UILabel labUpgrade;

	private UILabel labReduced;

	private UISlider sliRroportion;

	private UILabel labPageUp;

	private UILabel labCurrPage;

	private UILabel labPageDown;

	private GameObject btnPageUp;

	private GameObject btnPageDown;

	private GameObject labMaxVipLv;

	private UIGrid uiGrid;

	private UIPanel uiPanel;

	private GameObject vipDesItem;

	private List<Item_Vip> itemVips = new List<Item_Vip>();

	private UILabel labNeed;

	private GameObject effect;

	private GameObject objHave;

	private Item_Good vipGoods;

	private GameObject btnBuy;

	/// <summary>
	/// Page shown in the privilege list. Show and FixedUpdate keep it at 1 or above.
	/// </summary>
	private int currentPage = MyVip.vipLV;

	private UILabel labprivilege;

	private GameObject objAlready;

	private GameObject arrowUp;

	private GameObject arrowDown;

	private UIScrollView myScrollV;

	/// <summary>
	/// True only when the current page has eight or more lines. Otherwise FixedUpdate skips the
	/// arrow check.
	/// </summary>
	private bool isNeedArrow;

	private bool bInit;

	private void Init()
	{
		if (!bInit)
		{
			labCurrLV = base.transform.FindChild("CurrLV_num").GetComponent<UILabel>();
			objRecharge = base.transform.FindChild("ObjRecharge").gameObject;
			labRecharge = base.transform.FindChild("ObjRecharge/Recharge_num").GetComponent<UILabel>();
			objUpgrade = base.transform.FindChild("ObjUpgrade").gameObject;
			labUpgrade = base.transform.FindChild("ObjUpgrade/Upgrade_num").GetComponent<UILabel>();
			labReduced = base.transform.FindChild("Slider/Reduced_value").GetComponent<UILabel>();
			sliRroportion = base.transform.FindChild("Slider").GetComponent<UISlider>();
			labPageUp = base.transform.FindChild("btn_PageUp/Lab_PageUp").GetComponent<UILabel>();
			labCurrPage = base.transform.FindChild("btn_Privilege/Lab_CurrPage").GetComponent<UILabel>();
			labPageDown = base.transform.FindChild("btn_PageDown/Lab_PageDown").GetComponent<UILabel>();
			btnPageUp = base.transform.FindChild("btn_PageUp").gameObject;
			btnPageDown = base.transform.FindChild("btn_PageDown").gameObject;
			uiGrid = base.transform.FindChild("VipDes/drag").GetComponent<UIGrid>();
			uiPanel = base.transform.FindChild("VipDes").GetComponent<UIPanel>();
			myScrollV = uiPanel.transform.GetComponent<UIScrollView>();
			vipDesItem = base.transform.FindChild("Item_Des").gameObject;
			// The recharge button's visibility is decided once, from app configuration function 2.
			base.transform.FindChild("btn_Recharge").gameObject.SetActive(DataManager.AppConfig.FunctionCanUse(2));
			labMaxVipLv = base.transform.FindChild("_lab_MaxVipLv").gameObject;
			labNeed = base.transform.FindChild("Lab_Need").GetComponent<UILabel>();
			objHave = base.transform.FindChild("objHave").gameObject;
			vipGoods = base.transform.FindChild("Item_Goods").GetComponent<Item_Good>();
			effect = base.transform.FindChild("effect").gameObject;
			btnBuy = base.transform.FindChild("btn_Buy").gameObject;
			labprivilege = base.transform.FindChild("Lab_privilege").GetComponent<UILabel>();
			objAlready = base.transform.FindChild("objAlready").gameObject;
			arrowUp = base.transform.FindChild("ArrowUp").gameObject;
			arrowDown = base.transform.FindChild("ArrowDown").gameObject;
		}
	}

	public void _OnClick(string name)
	{
		switch (name)
		{
		case "btn_Close":
			Hide();
			break;
		case "btn_Recharge":
			OnRecharge();
			break;
		case "btn_PageUp":
			PageUp();
			break;
		case "btn_PageDown":
			PageDown();
			break;
		}
	}

	private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
	{
		if (Event == EBtnType.OK)
		{
			switch (messageType)
			{
			case MessageDisposType.VipPrivilegePack:
				// The request carries currentPage, so it refers to the page being viewed, not
				// necessarily the player's own level.
				SentBuyGift(currentPage);
				break;
			}
		}
	}

	private void PageUp()
	{
		// Stops at page 1. SetPageItemShow still runs, so the buttons stay consistent when nothing
		// changes.
		if (currentPage > 1)
		{
			btnPageDown.SetActive(true);
			currentPage--;
			ShowVipInfo(currentPage);
		}
		SetPageItemShow();
	}

	private void PageDown()
	{
		// Stops at the maximum VIP level from DataManager.
		if (currentPage < DataManager.GetVipMaxLevel())
		{
			btnPageUp.SetActive(true);
			currentPage++;
			ShowVipInfo(currentPage);
		}
		SetPageItemShow();
	}

	private void SetPageItemShow()
	{
		// Both buttons are shown first, then hidden at the ends: page-up below page 2 and
		// page-down at the maximum level.
		btnPageUp.SetActive(true);
		btnPageDown.SetActive(true);
		if (currentPage < 2)
		{
			btnPageUp.SetActive(false);
		}
		if (currentPage == DataManager.GetVipMaxLevel())
		{
			btnPageDown.SetActive(false);
		}
	}

	private void OnRecharge()
	{
		UnitySingleton<UIManager>.Instance.OpenRecharge();
	}

	public override void Show()
	{
		Init();
		SetCurChargeInfo();
		currentPage = MyVip.vipLV;
		// Players at VIP 0 see page 1, because no page 0 is ever shown.
		if (currentPage < 2)
		{
			currentPage = 1;
		}
		ShowVipInfo(currentPage);
		SetPageItemShow();
		base.Show();
	}

	private void SetCurChargeInfo()
	{
		int mainPlayerVip = UnitySingleton<PlayerManager>.Instance.MainPlayer.m_Vip;
		int vipLevel = MyVip.vipLV;
		// Example: VIP 3 with a maximum of 10 gives target level 4. At VIP 10 the target stays 10.
		int targetLevel = ((MyVip.vipLV < DataManager.GetVipMaxLevel()) ? (vipLevel + 1) : MyVip.vipLV);
		VipInfo targetVipInfo = DataManager.GetVipInfo(targetLevel);
		labCurrLV.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(190015), vipLevel.ToString());
		// Without data for the target level, only the level label is updated, and the rest of the
		// header keeps its previous state.
		if (targetVipInfo == null)
		{
			return;
		}
		// At the maximum level the bar is shown full against the current level's value, and the
		// recharge and upgrade prompts are hidden.
		if (vipLevel >= DataManager.GetVipMaxLevel())
		{
			VipInfo currentVipInfo = DataManager.GetVipInfo(vipLevel);
			if (currentVipInfo != null)
			{
				labReduced.text = mainPlayerVip + "/" + currentVipInfo.Value;
				sliRroportion.value = 1f;
				labMaxVipLv.SetActive(true);
				btnPageDown.SetActive(false);
				objRecharge.SetActive(false);
				objUpgrade.SetActive(false);
			}
			return;
		}
		labMaxVipLv.SetActive(false);
		btnPageDown.SetActive(true);
		objRecharge.SetActive(true);
		objUpgrade.SetActive(true);
		// Example: an m_Vip of 300 against a target value of 500 gives a bar at 0.6, the text
		// "300/500" and 200 in the recharge label.
		sliRroportion.value = mainPlayerVip / (float)targetVipInfo.Value;
		labReduced.text = mainPlayerVip + "/" + targetVipInfo.Value;
		labRecharge.text = (targetVipInfo.Value - mainPlayerVip).ToString();
		labUpgrade.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(190015), (vipLevel + 1).ToString());
		targetVipInfo = null;
	}

	private void ShowVipInfo(int lv)
	{
		ShowVipDesc(lv);
	}

	private void ShowVipDesc(int lv)
	{
		// The labels for neighbouring pages may read 0 or max+1 at the ends. The matching buttons
		// are hidden there by SetPageItemShow.
		labPageUp.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(190004), lv - 1);
		labCurrPage.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(190004), lv);
		labPageDown.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(190004), lv + 1);
		VipInfo infoByCurrLv = UnitySingleton<DataManager>.Instance.GetInfoByCurrLv(lv);
		if (infoByCurrLv != null)
		{
			// Grows the row pool to at least the number of lines on this page. Extra rows are
			// hidden in the loop below.
			CreateItem(infoByCurrLv.vipDes.Count);
			if (infoByCurrLv.vipDes.Count < 8)
			{
				isNeedArrow = false;
				arrowUp.SetActive(false);
				arrowDown.SetActive(false);
			}
			else
			{
				isNeedArrow = true;
			}
			for (int i = 0; i < itemVips.Count; i++)
			{
				if (i < infoByCurrLv.vipDes.Count)
				{
					// The description string is split on the full-width comma (U+FF0C), and the
					// pieces become the format arguments for the localized text.
					itemVips[i].Show(string.Format(UnitySingleton<DataManager>.Instance.GetString(infoByCurrLv.vipDes[i].DesID), infoByCurrLv.vipDes[i].DesStr.Split('\uff0c')));
					// Rows are placed 41.6 units apart going down, which replaces the temporary
					// position given in CreateItem.
					itemVips[i].transform.localPosition = new Vector3(0f, -41.6f * i, 0f);
				}
				else
				{
					itemVips[i].Hide();
				}
			}
			// The spring is stopped and the panel's position and clip offset are reset, so every
			// page opens scrolled to the top.
			myScrollV.DisableSpring();
			uiPanel.transform.localPosition = new Vector3(154f, 248.1f, 0f);
			uiPanel.clipOffset = new Vector2(0f, -5f);
			uiGrid.repositionNow = true;
			myScrollV.ResetPosition();
		}
	}

	private void CreateItem(int needNum)
	{
		// Zero or negative when the pool is already large enough, so the list is never shrunk.
		int num = needNum - itemVips.Count;
		for (int i = 0; i < num; i++)
		{
			GameObject gameObject = Object.Instantiate(vipDesItem);
			itemVips.Add(gameObject.GetComponent<Item_Vip>());
			gameObject.transform.name = "Item_VipDes_" + itemVips.Count;
			gameObject.transform.parent = uiGrid.transform;
			gameObject.transform.localPosition = new Vector3(0f, -41.6f * i, 0f);
			gameObject.transform.localScale = Vector3.one;
			gameObject.SetActive(true);
		}
	}

	private void SentBuyGift(int lv)
	{
		MSGC2S_MISC_VIPGIFT_BUY mSGC2S_MISC_VIPGIFT_BUY = new MSGC2S_MISC_VIPGIFT_BUY();
		mSGC2S_MISC_VIPGIFT_BUY.nVipLevel = lv;
		byte[] proto = MySerializer.Serialize(mSGC2S_MISC_VIPGIFT_BUY);
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(proto);
	}

	private void FixedUpdate()
	{
		if (bRefreshUI)
		{
			bRefreshUI = false;
			SetCurChargeInfo();
			if (currentPage != MyVip.vipLV)
			{
				currentPage = MyVip.vipLV;
				// VIP 0 maps to page 1, matching Show.
				if (currentPage == 0)
				{
					currentPage = 1;
				}
				SetPageItemShow();
				ShowVipInfo(currentPage);
			}
			else
			{
				SetPageItemShow();
				ShowVipInfo(currentPage);
			}
		}
		// The arrow state is only recomputed every 15th frame, and only for pages long enough to
		// scroll.
		if (Time.frameCount % 15 != 0 || !isNeedArrow)
		{
			return;
		}
		float num = Mathf.Abs(uiPanel.clipOffset.y);
		VipInfo infoByCurrLv = UnitySingleton<DataManager>.Instance.GetInfoByCurrLv(currentPage);
		arrowUp.SetActive(num >= 18.5f);
		// Example: with 12 lines the limit is 12*41-400 = 92. The down arrow stays visible until
		// the panel has scrolled past both 18.5 and 92 units.
		arrowDown.SetActive(num < 18.5f || num < infoByCurrLv.vipDes.Count * 41 - 400);
	}
}
