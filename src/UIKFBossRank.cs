/*
 * Drives a ranking panel that has a progress slider, a label naming the next reward month, an
 * experience-bonus notice with a per-second countdown, and a nine-row recycled list. Show binds
 * the child widgets once through Init and fills the slider and bonus notice. It then has Unity
 * call ShowRank at once and every 60 seconds until Hide cancels it. ShowRank pulls the list and
 * server ID from KFBossRankInfo and lays out the nine rows. While the list scrolls,
 * UIMyWrapContent calls OnInitializeItem to refill recycled rows, and FixedUpdate ticks the
 * countdown that ShowAddInfo starts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIKFBossRank : MonoBehaviour
{
	public const string BoomKey = "MServerIslandBoom";

	private List<KFEvilRankInfo> showList = new List<KFEvilRankInfo>();

	/// <summary>
	/// Nine pooled row components; slot i holds the child named Item_KFBRank(i+1).
	/// </summary>
	private Item_KFBRank[] item_KfbRank = new Item_KFBRank[9];

	private bool bInit;

	private UISlider slider;

	private UILabel labSlider;

	private UIMyWrapContent uiWrap;

	private SpringPanel springP;

	private UIScrollView uiScrollViewSe;

	private UIPanel panelSe;

	private GameObject objTip;

	private UILabel labTime;

	private int CurrPlayerSeverID;

	private GameObject haveAdd;

	private UILabel labHaveAdd;

	private GameObject noAdd;

	private string str = string.Empty;

	/// <summary>
	/// Whole seconds left on the bonus; useTime below counts down the fraction of the current
	/// second.
	/// </summary>
	private int CountDownTime;

	private float useTime = 1f;

	private bool bTimeGo;

	/// <summary>
	/// bInit makes the lookups run once, so Show and Hide can both call this freely; every
	/// FindChild path must exist under this object.
	/// </summary>
	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.slider = base.transform.FindChild("Slider").GetComponent<UISlider>();
		this.labSlider = this.slider.transform.FindChild("Reduced_value").GetComponent<UILabel>();
		this.objTip = base.transform.FindChild("TiP").gameObject;
		this.objTip.SetActive(false);
		this.uiWrap = base.transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
		this.springP = base.transform.FindChild("Panel").GetComponent<SpringPanel>();
		this.uiScrollViewSe = base.transform.FindChild("Panel").GetComponent<UIScrollView>();
		this.panelSe = base.transform.FindChild("Panel").GetComponent<UIPanel>();
		this.labTime = base.transform.FindChild("LabTime").GetComponent<UILabel>();
		this.haveAdd = base.transform.FindChild("HaveAddinfo").gameObject;
		this.labHaveAdd = this.haveAdd.transform.FindChild("Lab").GetComponent<UILabel>();
		this.noAdd = base.transform.FindChild("NoAddinfo").gameObject;
		for (int i = 0; i < 9; i++)
		{
			this.item_KfbRank[i] = base.transform.FindChild("Panel/Item_KFBRank" + (i + 1).ToString()).GetComponent<Item_KFBRank>();
		}
		this.uiWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnInitializeItem);
	}

	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		if (go.name.StartsWith("Item_KFBRank"))
		{
			int rowNumber = 0;
			// The name suffix is the 1-based row number, e.g. "Item_KFBRank3" gives 3 and slot 2.
			int.TryParse(go.name.Replace("Item_KFBRank", string.Empty), out rowNumber);
			// realIndex runs from 0 down to minIndex, which is negative, so Abs turns -4 into list
			// index 4; indexes past the list end hide the row.
			int listIndex = Mathf.Abs(realIndex);
			if (listIndex > this.showList.Count - 1)
			{
				this.item_KfbRank[rowNumber - 1].Hide();
			}
			else
			{
				this.item_KfbRank[rowNumber - 1].SetData(this.showList[listIndex], this.CurrPlayerSeverID);
			}
		}
	}

	public void Show()
	{
		this.Init();
		base.gameObject.SetActive(true);
		this.ShowSlider();
		DateTime serverUTCTime = Helper.GetServerUTCTime();
		// Takes the month after the current server month; for a December server date AddMonths
		// rolls the year, and the label shows 1.
		DateTime monthStart = new DateTime(serverUTCTime.Year, serverUTCTime.Month, 1);
		DateTime nextMonth = monthStart.AddMonths(1);
		this.labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532264), nextMonth.Month);
		this.ShowAddInfo();
		base.InvokeRepeating("ShowRank", 0f, 60f);
	}

	public void Hide()
	{
		this.Init();
		base.CancelInvoke("ShowRank");
		base.gameObject.SetActive(false);
	}

	public void ShowSlider()
	{
		int intData = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MServerIslandBoom");
		int evilMaxBoom = UnitySingleton<DataManager>.Instance.GetEvilMaxBoom();
		this.labSlider.text = intData.ToString() + "/" + evilMaxBoom.ToString();
		// Guards against a zero maximum; e.g. 300 of 1200 gives 0.25.
		this.slider.value = ((evilMaxBoom > 0) ? (intData / (float)evilMaxBoom) : 0f);
	}

	public void ShowAddInfo()
	{
		MSGS2C_MSERVERISLAND_EXPBUFF buffAddMSG = KFBossRankInfo.buffAddMSG;
		// A missing message or a factor of zero or less shows the no-bonus block instead.
		if (buffAddMSG == null || buffAddMSG.expfactor <= 0)
		{
			this.haveAdd.SetActive(false);
			this.noAdd.SetActive(true);
			this.str = string.Empty;
		}
		else
		{
			this.noAdd.SetActive(false);
			string arg = Helper.DoubleToInt(buffAddMSG.expfactor / 100) + "%";
			// A nonzero yesrank uses rank-specific wording; zero uses the generic string 532263 in
			// the same slot.
			if (buffAddMSG.yesrank != 0)
			{
				this.str = string.Format(UnitySingleton<DataManager>.Instance.GetString(532265), string.Format(UnitySingleton<DataManager>.Instance.GetString(532266), buffAddMSG.yesrank), arg);
			}
			else
			{
				this.str = string.Format(UnitySingleton<DataManager>.Instance.GetString(532265), UnitySingleton<DataManager>.Instance.GetString(532263), arg);
			}
			// Ticking stops while the countdown is recomputed, and restarts only if time remains.
			this.bTimeGo = false;
			// Remaining seconds are the end time minus the current server second; an end already
			// passed falls back to the no-bonus block.
			this.CountDownTime = (int)(buffAddMSG.endtime - Global.ServerTimeForSecond);
			if (this.CountDownTime <= 0)
			{
				this.haveAdd.SetActive(false);
				this.noAdd.SetActive(true);
				this.str = string.Empty;
			}
			else
			{
				this.labHaveAdd.text = string.Format("{0}\n{1}", this.str, string.Format(UnitySingleton<DataManager>.Instance.GetString(532267), Helper.TimeToString(this.CountDownTime)));
				// Resets the sub-second counter so the first tick lands one full second later.
				this.useTime = 1f;
				this.haveAdd.SetActive(true);
				this.bTimeGo = true;
			}
		}
	}

	public void ShowRank()
	{
		this.CurrPlayerSeverID = KFBossRankInfo.GetServerID();
		this.showList = KFBossRankInfo.GetShowList();
		// With maxIndex 0, minIndex 1 - Count lets realIndex span 0 to -(Count-1); e.g. 12 entries
		// give -11.
		this.uiWrap.minIndex = 1 - this.showList.Count;
		// Beyond nine entries all slots take the first nine; otherwise unused slots are hidden.
		if (this.showList.Count > 9)
		{
			this.uiWrap.maxIndex = 0;
			this.uiWrap.minIndex = 1 - this.showList.Count;
			for (int i = 0; i < 9; i++)
			{
				this.item_KfbRank[i].SetData(this.showList[i], this.CurrPlayerSeverID);
				this.item_KfbRank[i].transform.localPosition = new Vector3(0f, 0 - i * 62, 0f);
			}
		}
		else
		{
			this.uiWrap.minIndex = 1 - this.showList.Count;
			for (int j = 0; j < 9; j++)
			{
				this.item_KfbRank[j].transform.localPosition = new Vector3(0f, 0 - j * 62, 0f);
				if (j >= this.showList.Count)
				{
					this.item_KfbRank[j].Hide();
				}
				else
				{
					this.item_KfbRank[j].SetData(this.showList[j], this.CurrPlayerSeverID);
				}
			}
		}
		// Stops the spring, resets the scroll view and restores the panel position and clip
		// offset, so each refresh shows the list from the top.
		this.springP.enabled = false;
		this.uiScrollViewSe.ResetPosition();
		this.panelSe.transform.localPosition = new Vector3(320f, 197f, 0f);
		this.panelSe.clipOffset = Vector2.zero;
	}

	public void _OnClick(string btnName)
	{
		string text = btnName;
		if (text == "goods")
		{
			this.objTip.SetActive(true);
		}
		else if (text == "BtnEnter")
		{
			this.objTip.SetActive(false);
		}
	}

	private void FixedUpdate()
	{
		if (this.bTimeGo)
		{
			// Subtracts the fixed step; once under 0.01 a second is counted off and the label is
			// rewritten, and at zero the notice swaps to no-bonus and ticking stops.
			this.useTime -= Time.fixedDeltaTime;
			if (this.useTime <= 0.01f)
			{
				this.CountDownTime--;
				this.useTime = 1f;
				this.labHaveAdd.text = string.Format("{0}\n{1}", this.str, string.Format(UnitySingleton<DataManager>.Instance.GetString(532267), Helper.TimeToString(this.CountDownTime)));
				if (this.CountDownTime <= 0)
				{
					this.haveAdd.SetActive(false);
					this.noAdd.SetActive(true);
					this.str = string.Empty;
					this.bTimeGo = false;
				}
			}
		}
	}
}
