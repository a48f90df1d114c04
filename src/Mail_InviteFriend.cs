/*
 * Builds the Facebook invite pane: a reward track for invite counts and a scrolling friend list
 * laid out three per row across five pooled row objects. Show runs Init once, then fills rewards
 * and rows; with more than five rows, UIMyWrapContent recycles the row objects through
 * OnInitializeItem. Other code raises the static refurbish or up_init flags, and FixedUpdate
 * redraws on the next physics step. SendInviteMSG is static and sends one invite message per id on
 * its own.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class Mail_InviteFriend : MonoBehaviour {
	/// <summary>
	/// Polled and cleared in FixedUpdate; static, so every instance sees the same flag.
	/// </summary>
	public static bool refurbish = false;
	public static bool up_init = false;

	private const int MaxItemNum = 5;
	private UIMyWrapContent uiWrap;
	private SpringPanel springP;
	private UIScrollView uiScrollViewSe;
	private UIPanel panelSe;
	private int OneLineCount = 3;
	private int MaxItemLine = 0;
	private List<FBFriends> showList = new List<FBFriends>();

	private Item_InviteFList[] items = new Item_InviteFList[MaxItemNum];

	private bool bInit = false;

	private UILabel labHave;
	private GameObject[] RewardList = new GameObject[MaxItemNum];
	private UIGrid RewardGird;


	private UIOnKFInviFriend uiOnKFInviFriend;
	
	/// <summary>
	/// Takes a comma-separated list of name ids; empty entries, as from "a,,b" or a trailing comma,
	/// are skipped, and each remaining id is serialized and sent over the game net.
	/// </summary>
	static public void SendInviteMSG(string StartSendPNameID)
	{
		if(string.IsNullOrEmpty(StartSendPNameID))
		{
			return;
		}
		string[] ArrayStr = StartSendPNameID.Split(',');
		
		for(int i = 0; i < ArrayStr.Length; ++i)
		{
			if(string.IsNullOrEmpty(ArrayStr[i]))
				continue;
			MSGC2S_NRELATION_FACEBOOK_INVITE msg = new MSGC2S_NRELATION_FACEBOOK_INVITE();
			
			msg.nameID = ArrayStr[i];
			
			UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
		}
		StartSendPNameID = string.Empty;
	}
	private void RefreshAllItem()
	{
		for (int i = 0; i < MaxItemNum; i++)
		{
			items[i].UpdateData();
		}
	}

	private void ShowUIListData()
	{
		showList = UnitySingleton<FBManager>.Instance.friends;
		
		if (null == showList)
		{
			return;
		}

		// Rows are the ceiling of friends over three: 7 friends give 7/3+1 = 3 rows, and 15 give
		// exactly 5.
		MaxItemLine = (showList.Count % OneLineCount != 0) ? (showList.Count / OneLineCount + 1) : showList.Count / OneLineCount;

		// Over five rows the wrap takes over, with indices from 0 down to 1-MaxItemLine; 20
		// friends make 7 rows and minIndex -6.
		if (MaxItemLine > MaxItemNum)
		{
			uiWrap.maxIndex = 0;
			uiWrap.minIndex = 1 - MaxItemLine;

			for (int i = 0; i < MaxItemNum; ++i)
			{
				items[i].gameObject.SetActive(true);
				SetItemData(i, i);
				items[i].transform.localPosition = new Vector3(0, -uiWrap.itemSize * i, 0);
			}
			
			uiScrollViewSe.ResetPosition();
		}
		else
		{
			uiWrap.minIndex = 1 - MaxItemLine;
			for (int i = 0; i < MaxItemNum; ++i)
			{
				items[i].transform.localPosition = new Vector3(0, -uiWrap.itemSize * i, 0);
				if (i >= MaxItemLine)
				{
					items[i].Hide();
				}
				else
				{
					SetItemData(i, i);
				}
			}
			uiScrollViewSe.ResetPosition();
		}
		
		// The spring is disabled and the panel position and clip offset are set to fixed values,
		// so each Show starts from the same scroll position.
		springP.enabled = false;
		panelSe.transform.localPosition = new Vector3(97, 100, 0);
		panelSe.clipOffset = new Vector2(0, 30);
	}
	
	void SetItemData(int itemPos, int LinePos)
	{
		List<FBFriends> showDataList = new List<FBFriends>();
		// Collects up to OneLineCount entries starting at this row, so each row receives only its
		// own three when that many remain.
		for (int i = 0; i < OneLineCount; i++)
		{
			// Past the end of the list the slot is skipped, so with 7 friends row 2 gets only
			// index 6.
			if (OneLineCount * LinePos + i >= showList.Count)
			{
				continue;
			}
			showDataList.Add(showList[OneLineCount * LinePos + i]);
		}
		
		items[itemPos].SetData(showDataList);
	}

	void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		if(MaxItemLine < MaxItemNum + 1 || !bInit)//item不够时不刷新位置
		{
			return;
		}

		if(!go.name.StartsWith("Item_InviteList"))
		{
			return;
		}
		
		int itempos = 0;
		// The slot number comes from the object name's suffix, so Item_InviteList3 maps to
		// items[2]; rows run downward as realIndex goes negative.
		int.TryParse(go.name.Replace("Item_InviteList",string.Empty),out itempos);
		
		// A positive realIndex lies above the first row, so that slot is switched off.
		if (realIndex > 0)
		{
			items[itempos - 1].gameObject.SetActive(false);
			return;
		}
		
		int linepos = Mathf.Abs(realIndex);
		
		if (linepos < MaxItemLine)
		{
			SetItemData(itempos - 1, linepos);
		}
	}
	
	void Init()
	{
		if(bInit) return;
		bInit = true;
		uiWrap = this.transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
		springP = transform.FindChild("Panel").GetComponent<SpringPanel>();
		uiScrollViewSe = transform.FindChild("Panel").GetComponent<UIScrollView>();
		panelSe = transform.FindChild("Panel").GetComponent<UIPanel>();
		uiOnKFInviFriend = transform.FindChild("UIOnKFInviFriend").GetComponent<UIOnKFInviFriend>();

		labHave = transform.FindChild("lab_Have").GetComponent<UILabel>();
		RewardGird = transform.FindChild("RewardList").GetComponent<UIGrid>();
		
		for(int i = 0; i < MaxItemNum; i++)
		{
			RewardList[i] = transform.FindChild("RewardList/Reward" + (i + 1)).gameObject;
		}


		uiWrap.InitThis();
		uiWrap.onInitializeItem = OnInitializeItem;

		for (int i = 0; i < MaxItemNum; i++)
		{
			items[i] = uiWrap.transform.FindChild("Item_InviteList" + (i + 1)).GetComponent<Item_InviteFList>();
		}
	}
	
	public void Show()
	{
		Init();
		this.gameObject.SetActive(true);
		ShowRewardList();
		ShowUIListData();

	}

	public void ShowRewardList()
	{
		// The label's format string is filled with the player's invite count, read from the script
		// variable named in the Facebook invite config.
		labHave.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531552), UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<DataManager>.Instance.FaceBookInConfig.FbInFrInfoList.CountScriptVar));

		List<FBInviteInfo> rlist = UnitySingleton<DataManager>.Instance.GetFBInivteRewardList();

		if (rlist == null)
		{
			RewardGird.gameObject.SetActive(false);
			return;
		}

		// All five slots are hidden first so slots left from a longer earlier list do not stay
		// visible; only the first five entries are drawn.
		for (int i = 0; i < MaxItemNum; i++)
		{
			RewardList[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < rlist.Count; i++)
		{
			if (i > 4)
			{
				return;
			}
			_ShowReward(RewardList[i], rlist[i]);
		}

		RewardGird.gameObject.SetActive(true);
		RewardGird.repositionNow = true;
	}

	private void _ShowReward(GameObject obj, FBInviteInfo info)
	{
		// The claimed marker shows when the player's script variable for this reward equals 1.
		obj.transform.FindChild("YesReward").gameObject.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(info.RewardScriptVar) == 1);
		obj.transform.FindChild("Mingci").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531553), info.Count);
		FBInviteInfoReward tempReward = info.MyReward;
		obj.transform.FindChild("Item_Goods").GetComponent<Item_Good>().SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(tempReward.Index), tempReward.Count, false);

		obj.SetActive(true);
	}

	public void ShowOneKey()
	{
		uiOnKFInviFriend.Show();
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	void FixedUpdate()
	{
		// Each flag is cleared before its work, so one raise gives one refresh.
		if(refurbish)
		{
			refurbish = false;
			ShowRewardList();
			RefreshAllItem();
		}
		if(up_init)
		{
			up_init = false;
			this.Show();
		}
	}
}
