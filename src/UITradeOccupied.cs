/*
 * Shows up to four trade occupation maps, with details for one selected map: time text, join
 * level, name, up to three rewards and the occupying trade. It also lets the player request a
 * teleport. SetData loads the list from DataManager, selects the first entry and fills the four
 * list items. ShowCurMapInfo(TradeOccupiedInfo) fills the details and sets ErrorType, which OnJoin
 * reads later to either send the teleport message or show a tip. Other code can select a map by
 * setting the static wantShowID, which FixedUpdate handles once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class UITradeOccupied : UIWindow
{
    /// <summary>
    /// Map id requested from outside; any value above 0 is handled and reset to 0 by FixedUpdate.
    /// </summary>
    public static int wantShowID = 0;
    UILabel labFTime;
    UILabel labJoinLv;
    UILabel labOccName;
    UILabel labTradename;
    private Item_Good[] itemRewards = new Item_Good[3];
    private Item_TradeOccupied[] itemTO = new Item_TradeOccupied[4];
    List<TradeOccupiedInfo> showList = new List<TradeOccupiedInfo>();
    /// <summary>
    /// Set by ShowCurMapInfo and read by OnJoin: 0 sends the teleport, while 1, 2 and 3 each show a
    /// different tip.
    /// </summary>
    private int ErrorType = 0;
    bool bInit = false;

    /// <summary>
    /// Selected map id; the next two fields copy its activity id and teleport type from the
    /// selected info.
    /// </summary>
    int curShowMapID = 0;
    int curShowActiveID = 0;
    int curTranID = 0;

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        this.labFTime = this.transform.FindChild("Lab_FTime").GetComponent<UILabel>();
        this.labJoinLv = this.transform.FindChild("Lab_JoinLv").GetComponent<UILabel>();
        this.labOccName = this.transform.FindChild("Lab_OName").GetComponent<UILabel>();
        this.labTradename = this.transform.FindChild("Lab_TName").GetComponent<UILabel>();

        // The loop covers the three reward slots and the first three list items, so the fourth
        // list item is looked up separately.
        for (int i = 0; i < 3; i++)
        {
            this.itemRewards[i] = this.transform.FindChild("Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
            this.itemTO[i] = this.transform.FindChild("Item_TradeOccpuied" + (i + 1).ToString()).GetComponent<Item_TradeOccupied>();
        }
        this.itemTO[3] = this.transform.FindChild("Item_TradeOccpuied4".ToString()).GetComponent<Item_TradeOccupied>();
    }


    public override void Show()
    {
        // Child lookups must finish before SetData writes to the labels.
        InitComponent();
        base.Show();
        SetData();
    }


    public override void Hide()
    {

        base.Hide();
    }

    /// <summary>
    /// Linear search that returns null when no entry matches; ShowCurMapInfo(info) ignores null.
    /// </summary>
    TradeOccupiedInfo GetInfoFromShowList(int mapID)
    {
        foreach (var item in showList)
        {
            if (item.mapid == mapID)
            {
                return item;
            }
        }
        return null;
    }

    void ShowCurMapInfo(int wSID)
    {
        // Ignores id 0 and any attempt to reselect the current map.
        if (wSID == this.curShowMapID || wSID == 0)
        {
            return;
        }
        // Must be set before ChangeItemCheck and the lookup, because both read curShowMapID.
        this.curShowMapID = wSID;
        ChangeItemCheck();
        ShowCurMapInfo(GetInfoFromShowList(curShowMapID));
    }

    public void ShowHelp()
    {
        UIManager.Instance.ShowHelp(101319, 100242, NGUIText.Alignment.Left);
    }

    void ShowCurMapInfo(TradeOccupiedInfo info)
    {
        if (info == null)
        {
            return;
        }
        // Reset before the checks so an error from the previously shown map does not carry over.
        this.ErrorType = 0;
        labFTime.text = DataManager.Instance.GetString(info.TimeIndex);
        labJoinLv.text = string.Format(DataManager.Instance.GetString(101316), info.JoinLV);
        labOccName.text = DataManager.Instance.GetString(info.NameIndex);

        curShowActiveID = info.ActiveID;
        curTranID = info.transtype;
        // Slots beyond the reward count are emptied; for example, two rewards fill slots 0 and 1
        // and clear slot 2.
        for (int i = 0; i < 3; i++)
        {
            if (i < info.rewards.Count)
            {
                itemRewards[i].SetData(GoodsManager.Instance.GetGoods(info.rewards[i].GIndex), info.rewards[i].gNum, false);
            }else
            {
                itemRewards[i].ShowEmpty(null);
            }
        }
        //是否开启
        if (ActiveManager.Instance.GetActiveState(info.ActiveID) != 4)
        {
            this.ErrorType = 2;
        }
        //占领是否已结束
        else if (TradeManager.Instance.GetMapOccTradeState(curShowMapID) == 2)
        {
            this.ErrorType = 3;          
        }

        // When error 2 or 3 is set, the label shows the occupier's name in green, or string 101315
        // if the map is not occupied.
        if (ErrorType == 2 || ErrorType == 3)
        {
            labTradename.text = TradeManager.Instance.CurMapIsOccupied(curShowMapID) ? MyColor.SetColor(TradeManager.Instance.GetMapOccTradeName(curShowMapID), EMyColor.Green) : DataManager.Instance.GetString(101315);
        }
        else if(TradeManager.Instance.GetMainTradeID() != 0 && TradeManager.Instance.GetMapOccTradeID(curShowMapID) == TradeManager.Instance.GetMainTradeID())
        {
            labTradename.text = DataManager.Instance.GetString(101332);
        }else
        {
            labTradename.text = DataManager.Instance.GetString(101328);
        }

        //人物不满足条件
        if (PlayerManager.Instance.MainPlayer.byLevel < info.JoinLV)
        {
            this.ErrorType = 1;
        }
    }

    private void SetData()
    {
        // Replaces the list each time the window is shown.
        showList = DataManager.Instance.GetTradeOccupiedList();

        if (showList.Count > 0)
        {
            // Selects the first entry; with an empty list, curShowMapID keeps its previous value.
            curShowMapID = showList[0].mapid;
            ShowCurMapInfo(showList[0]);
        }
        for (int i = 0; i < 4; i++)
        {
            // Items past the list count are hidden, and entries beyond the fourth are never shown.
            if (i < showList.Count)
            {
                itemTO[i].SetData(showList[i], curShowMapID);
            }
            else
            {
                itemTO[i].Hide();
            }
        }

    }

    void ChangeItemCheck()
    {
        for (int i = 0; i < 4; i++)
        {
            // Each item receives the selected id so it can mark itself.
            itemTO[i].CheckItem(curShowMapID);
        }
    }

    //传送
    public void OnJoin()
    {
		// Does nothing until a map has been selected.
		if (curShowMapID > 0)
		{
			switch(this.ErrorType)
			{
			case 0:
                MSGC2S_MISC_CHUANSONG msg = new MSGC2S_MISC_CHUANSONG();
                // Uses the teleport type copied from the selected map's info.
                msg.type = curTranID;
                NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
				break;
			case 1:
				//人物等级不满足
				UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(101317));
				break;
			case 2:
				//活动未开启
				UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(101318));
				break;
            case 3:
                //占领已结束
                UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(101333));
                break;
			}
		}
    }

    void FixedUpdate()
    {
        if (UITradeOccupied.wantShowID > 0)
        {
            // The request is handled once, then cleared.
            ShowCurMapInfo(wantShowID);
            UITradeOccupied.wantShowID = 0;
        }

    }
}
