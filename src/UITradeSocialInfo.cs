/*
 * Builds a scrolling family list from eight pooled Item_TradeSocial rows in a wrap content. Show
 * takes TradeManager's family list and either only requests fresh data or draws the cached list
 * and requests as well. ShowUIListData lays out the rows and sets the wrap index range. When there
 * are more than eight families, OnInitializeItem rebinds recycled rows to list positions during
 * scrolling. Buttons can filter by relation, search by name, or leave the family after a
 * confirmation dialog, which goes to the unlock screen first when the player's safe flag is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_TradeSocial : MonoBehaviour
{
    /// <summary>
    /// Set by SetData and reset to 0 by Hide, so a zero ID marks an unused row.
    /// </summary>
    public uint FamilyID = 0;

    bool bInit = false;
    UILabel labName;
    UILabel labMaster;
    UILabel labLv;
    UILabel labNum;
    UILabel labFP;

    UILabel labPJ;
    UILabel labRank;
    UISprite sprRank;
    void InitComponent()
    {
        if (bInit == true)
            return;
        bInit = true;
        labName = this.transform.FindChild("Lab_TradeName").GetComponent<UILabel>();
        labMaster = this.transform.FindChild("Lab_MasterName").GetComponent<UILabel>();
        labLv = this.transform.FindChild("Lab_TLevel").GetComponent<UILabel>();
        labNum = this.transform.FindChild("Lab_PNum").GetComponent<UILabel>();
        labFP = this.transform.FindChild("Lab_TFP").GetComponent<UILabel>();
        labPJ = this.transform.FindChild("Lab_PJ").GetComponent<UILabel>();
        labRank = this.transform.FindChild("Lab_Rank").GetComponent<UILabel>();
        sprRank = this.transform.FindChild("sprRank").GetComponent<UISprite>();

    }

    public void SetData(TradeSocialInfo tsi)
    {
        InitComponent();
        labName.text = tsi.familyName;
        FamilyID = tsi.familyid;
        labMaster.text = tsi.szLeaderName;
        labLv.text = tsi.familylevel.ToString();
        labNum.text = tsi.number.ToString() + "/" + tsi.maxnumber.ToString();
        labFP.text = tsi.fightpower.ToString();
        labRank.text = string.Empty;
        // Ranks 1 to 3 use a sprite with no text; any other rank clears the sprite and prints the
        // number.
        switch (tsi.rank)
        {
            case 1:
                sprRank.spriteName = "fst_font";
                break;
            case 2:
                sprRank.spriteName = "snd_font";
                break;
            case 3:
                sprRank.spriteName = "tth_font";
                break;
            default:
                {
                    sprRank.spriteName = string.Empty;
                    labRank.text = tsi.rank.ToString();//设置排名文字
                }
                break;
        }
        // A nonzero knightID adds the knight name to the leader's name after a separator dot.
        if (tsi.knightID != 0)
        {
            labMaster.text += "·" + UnitySingleton<DataManager>.Instance.GetKnightName((int)tsi.knightID);
        }
        // Grade 0 shows a formatted text with the fight power; any other grade shows the league
        // match name for that grade.
        if (tsi.tradeGrade == 0)
        {
            labPJ.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500041), tsi.fightpower);
        }
        else
        {
            labPJ.text = UnitySingleton<TradeManager>.Instance.GetTradeLeagueMatchName((int)tsi.tradeGrade);
        }
        
        
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        FamilyID = 0;
        this.gameObject.SetActive(false);
    }
}

public class UITradeSocialInfo : MonoBehaviour
{
    public static bool bRefreshData = false;

    /// <summary>
    /// Fixed pool of MaxItemNum rows; longer lists reuse these rows as the view scrolls.
    /// </summary>
    Item_TradeSocial[] items = new Item_TradeSocial[MaxItemNum];

    /// <summary>
    /// Show assigns TradeManager's list object itself, so later changes to that list are seen here
    /// without copying.
    /// </summary>
    public List<TradeSocialInfo> showList = new List<TradeSocialInfo>();

    byte curShowMType = 0;//0全部 1应邀


    const int MaxItemNum = 8;

    bool bInit = false;
    UIInput inputSerach;
    UILabel labNoTip;

    void InitComponent()
    {
        if (bInit == true)
            return;
        bInit = true;
        inputSerach = this.transform.FindChild("Input_Search").GetComponent<UIInput>();
        panelView = this.transform.FindChild("Panel").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        springP = panelView.GetComponent<SpringPanel>();
        for (int i = 0; i < MaxItemNum; ++i)
        {
            items[i] = myWrap.transform.FindChild("Item_TradeInfoBase" + (i + 1)).GetComponent<Item_TradeSocial>();
        }
        myWrap.InitThis();

        myWrap.onInitializeItem = OnInitializeItem;
        labNoTip = this.transform.FindChild("ObjNoTarget").GetComponent<UILabel>();
    }

    int lockType = 0;
    UIScrollView panelView;
    UIMyWrapContent myWrap;
    SpringPanel springP;
    public void Show()
    {
        InitComponent();
        this.gameObject.SetActive(true);
        labNoTip.gameObject.SetActive(false);
        inputSerach.value = string.Empty;
        showList = UnitySingleton<TradeManager>.Instance.myTradeSocialInfoList;
        curShowMType = 0;
        // With no cached data, or with SendTSocialCD false, only the request is sent; otherwise
        // the cached list is drawn first and the request still follows.
        if (showList.Count == 0 || UnitySingleton<TradeManager>.Instance.SendTSocialCD == false)//两次不同的调用
        {
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_FAMILY_QUESTALLLIST>();
        }
        else
        {
            ShowUIListData();
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_FAMILY_QUESTALLLIST>();
        }
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    
    public void ShowUIListData()
    {
        labNoTip.gameObject.SetActive(showList.Count == 0);//无数据显示
        if (showList.Count == 0)
        {
            if (isInSerach == true)
                labNoTip.text = UnitySingleton<DataManager>.Instance.GetString(104026);
            else
                labNoTip.text = UnitySingleton<DataManager>.Instance.GetString(104027);
        }
        // For 20 families the range becomes 0 down to -19, so the wrap's realIndex runs from 0 to
        // -19 and OnInitializeItem turns it into list positions 0 to 19.
        if (showList.Count > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].gameObject.SetActive(true);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i);
                items[i].SetData(showList[i]);
            }
            panelView.ResetPosition();
        }
        else
        {
            // Short lists fill what they can and hide the remaining rows; every row is still
            // placed at -itemSize*i so hidden rows keep their slots.
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i]);
                }
            }
            // Turns the spring off so the short list does not keep easing after ResetPosition.
            springP.enabled = false;
            panelView.ResetPosition();
        }
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Recycling applies only when the list is longer than the pool and the widgets are cached;
        // short lists are laid out entirely by ShowUIListData.
        if (showList.Count < MaxItemNum + 1 || bInit == false)
            return;
        if (go.name.StartsWith("Item_TradeInfoBase"))
        {
            int iCurSign = 0;
            // The digit suffix of the row name gives its pool slot, so "Item_TradeInfoBase4" is
            // slot 3.
            int.TryParse(go.name.Replace("Item_TradeInfoBase", string.Empty), out iCurSign);

            if (realIndex > 0)//表示往上推的数据
            {
                items[iCurSign - 1].gameObject.SetActive(false);
                return;
            }
            // Non-positive indices map to list positions: realIndex -12 binds showList[12], and an
            // index past the end leaves the row unchanged.
            int iClamIndex = Mathf.Abs(realIndex);
            if (showList.Count > iClamIndex)//显示前几个数据
            {
                items[iCurSign - 1].SetData(showList[iClamIndex]);

            }
        }
    }

    public void ShowSHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(102109, 100242);
    }

    /// <summary>
    /// Sends the relation type the server should filter by; Btn_ReturnTotal uses 0.
    /// </summary>
    void _SendRequsetList(byte type)
    {
        MSGC2S_FAMILY_QUESTALLLIST gart = new MSGC2S_FAMILY_QUESTALLLIST();
        gart.relation = type;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize<MSGC2S_FAMILY_QUESTALLLIST>(gart));
    }

    bool isInSerach = false;
    /// <summary>
    /// An empty name shows a tip and sends nothing; a sent search sets type 1, so a later
    /// Btn_ShowAll request for type 1 is skipped.
    /// </summary>
    void SendSearch()
    {
        if (string.IsNullOrEmpty(inputSerach.value) == true)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100564));
            return;
        }
        MSGC2S_FAMILY_SEARCH2 fMsg = new MSGC2S_FAMILY_SEARCH2();
        fMsg.szName = inputSerach.value;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize<MSGC2S_FAMILY_SEARCH2>(fMsg));
        isInSerach = true;
        curShowMType = 1;
    }
    /// <summary>
    /// Asking for the type already shown does nothing; otherwise the search text is cleared and a
    /// new list is requested.
    /// </summary>
    void _WantShowType(byte sType)
    {
        if (curShowMType == sType)
            return;
        curShowMType = sType;
        inputSerach.value = string.Empty;
        _SendRequsetList(sType);
    }

    public void OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Seerch":
                SendSearch();
                break;
            case "Btn_ReturnTotal":
                inputSerach.value = string.Empty;
                _SendRequsetList(0);
                break;
            case "Btn_ShowAll":
                _WantShowType(0);
                break;
            // A safe flag of 1 opens the unlock screen instead of the leave confirmation;
            // confirming with OK then sends the leave message through OnMessageEvent.
            case "Btn_OireTrade":
                if(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1)
                    {
                        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                    return;
                    }

              
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 100212, MessageDisposType.OutTrade, OnMessageEvent);
                break;
        }
    }

    public void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.OutTrade:
                    {
                        MSGC2S_FAMILY_LEAVE fmsg = new MSGC2S_FAMILY_LEAVE();

                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize<MSGC2S_FAMILY_LEAVE>(fmsg));
                       
                    }
                    break;
               
            }
        }
    }
}
