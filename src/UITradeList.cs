/*
 * Runs the family list screen. ShowThis asks the server for the recommended list. The response is
 * picked up through the static flags that FixedUpdate polls, and _ShowRecommonData then fills up
 * to eight row slots and selects the first row. Clicks on rows move a check marker and record the
 * chosen family so that "btn_SendRequest" can act on it. Other buttons send search, quick-join,
 * refresh and invite-shield messages or open and close the create panel.
 */
using UnityEngine;

public class UITradeList : MonoBehaviour
{
    /// <summary>
    /// Eight slots, matching the eight fixed children named Item_TradeList1 to Item_TradeList8.
    /// </summary>
    Item_tradeList[] items = new Item_tradeList[7 + 1];

    /// <summary>
    /// Set from outside to report that list data is ready; FixedUpdate consumes them and records
    /// whether the data is the recommended list or search results.
    /// </summary>
    public static bool beShowCommon = false;
    public static bool beShowSerch = false;
    public static uint refreshID = 0;
    /// <summary>
    /// 1 means the recommended list is on screen and 2 means search results are; it decides whether
    /// the search input or the return button is visible.
    /// </summary>
    int commonListType = 1;
    int curChose = -1;

    UICreateTrade objCreateTreade;
    Transform tranCheckItem;
    UIInput inputName;

    UILabel labNotice;

    /// <summary>
    /// Zero means no row has been chosen yet, and "btn_SendRequest" ignores the click in that case.
    /// </summary>
    uint CurChoceTradeID = 0;
    int CurChocePos = -1;

    bool isShieldInvite = false;//是否战团邀请

    bool bInit = false;
    void InitComponent()
    {
        if (bInit == true)
            return;
        bInit = true;
        tranCheckItem = this.transform.FindChild("itemCheck");
        // The count must stay equal to the array length and the number of slot children, or
        // FindChild returns null.
        for (int i = 0; i < 8 ; ++i)
        {
            items[i] = this.transform.FindChild("panel_List/" + "Item_TradeList"+(i+1).ToString()).GetComponent<Item_tradeList>();
            items[i].Hide();
        }
        inputName = this.transform.FindChild("ObjSearch/Input").GetComponent<UIInput>();
        labNotice = this.transform.FindChild("ObjOperate/Label_TradeNotice").GetComponent<UILabel>();
        objCreateTreade = this.transform.FindChild("UICreate").GetComponent<UICreateTrade>();

        sprShield = this.transform.FindChild("btn_CanInvite/sprBg").GetComponent<UISprite>();
        objReturnCommon = this.transform.FindChild("ObjSearch/btn_RefreshList").gameObject;
        objHelp = transform.FindChild("ObjHelp").gameObject;
        labNotice.text = string.Empty;
        inputName.value = string.Empty;

        tranCheckItem.gameObject.SetActive(false);
    }

    void SendToGetRecommonList()
    {
        MSGC2S_FAMILY_QUESTLIST quest = new MSGC2S_FAMILY_QUESTLIST();
        byte[] sendBuf = MySerializer.Serialize<MSGC2S_FAMILY_QUESTLIST>(quest);
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(sendBuf);
    }

    public void ShowThis()
    {
        InitComponent();
        this.gameObject.SetActive(true);
        // Both the return button and the search input stay hidden until the list data arrives and
        // _ShowRecommonData chooses which one to show.
        objReturnCommon.SetActive(false);
        inputName.gameObject.SetActive(false);
        SendToGetRecommonList();

        // Reads the stored invite-shield setting; changeShield(false) then only updates the switch
        // sprite without sending anything.
        isShieldInvite = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("ShieldFamilyInvite") == 1;//是否战团邀请
        changeShield(false);
        
    }

    GameObject objHelp;
    public void ShowTHelp()
    {
        if (objHelp != null)
            objHelp.SetActive(true);
    }

    public void CloseTHelp()
    {
        if (objHelp != null)
            objHelp.SetActive(false);
    }


    /// <summary>
    /// 变换战团邀请
    /// </summary>
    void changeShield(bool bsendMsg)
    {
        // With bsendMsg the flag is flipped and the new value is sent as 1 or 0; without it, only
        // the sprite is synced to the current flag.
        if (bsendMsg)
        {
            isShieldInvite = !isShieldInvite;
            MSGC2S_FAMILY_SHIELDINVITESET msg = new MSGC2S_FAMILY_SHIELDINVITESET();
            msg.isshield = (uint)((isShieldInvite) ? 1 : 0);
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize<MSGC2S_FAMILY_SHIELDINVITESET>(msg));
        }

        sprShield.spriteName = (isShieldInvite) ? "kaiguan_00" : "kaiguan_01";
    }

    void _ShowRecommonData()
    {
        int iDataNum = UnitySingleton<TradeManager>.Instance.recommonList.Count;
        // Slots past the end of the recommended list are hidden, so a list of 3 fills slots 0 to 2
        // and hides 3 to 7.
        for (int i = 0; i < 8; ++i)
        {
            if (i < iDataNum)
            {
                items[i].SetData(UnitySingleton<TradeManager>.Instance.recommonList[i]);
            }
            else
            {
                items[i].Hide();
            }
        }
        // Search results clear the input and offer the return button; the recommended list shows
        // the input instead.
        if (commonListType == 2)
        {
            inputName.value = string.Empty;
            objReturnCommon.SetActive(true);
            inputName.gameObject.SetActive(false);
        }
        else
        {
            objReturnCommon.SetActive(false);
            inputName.gameObject.SetActive(true);
        }
        // Selects the first row so the notice label and chosen ID match the visible data; an empty
        // list leaves the previous selection fields as they were.
        if (iDataNum > 0)
        {
            chocePos(0);
        }
    }

    void chocePos(int pos)
    {
        // Negative positions are ignored, which covers a failed name parse.
        if (pos < 0 || curChose == pos)
            return;
        tranCheckItem.gameObject.SetActive(true);
        tranCheckItem.parent = items[pos].transform;
        tranCheckItem.localPosition = Vector3.zero;
        labNotice.text = items[pos].GetNotice();
        CurChoceTradeID = items[pos].GetTradeID();
        CurChocePos = pos;
    }
    public void Hide()
    {
        if (objCreateTreade != null)
            objCreateTreade.Hide();
        this.gameObject.SetActive(false);
    }


    public void _OnClick(string btnName)
    {
        if (btnName.StartsWith("Item_TradeList"))
        {
            int iCurPos = -1;
            // "Item_TradeList3" parses to 3 and selects position 2; if parsing fails, TryParse
            // yields 0 and chocePos receives -1.
            int.TryParse(btnName.Replace("Item_TradeList", string.Empty), out iCurPos);
            chocePos(iCurPos - 1);//数据是从1开始的
            return;
        }
        switch (btnName)
        {
            case "btn_Search":
                if (string.IsNullOrEmpty(inputName.value) == true)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100564));
                    return;
                }
                MSGC2S_FAMILY_SEARCH search = new MSGC2S_FAMILY_SEARCH();
                search.szName = inputName.value;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize<MSGC2S_FAMILY_SEARCH>(search));
                break;
            case "btn_QuickJoin":
                MSGC2S_FAMILY_FASTJOIN fJoin = new MSGC2S_FAMILY_FASTJOIN();
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize<MSGC2S_FAMILY_FASTJOIN>(fJoin));
                break;
            case "btn_RefreshList":
                SendToGetRecommonList();
                break;
            case "btn_SendRequest":
                // Forwards the send to the selected row's item, using the position stored by
                // chocePos.
                if (CurChoceTradeID != 0)
                    items[CurChocePos].TryToSend();
                break;
            case "btn_CreateTrade":
                {
                    objCreateTreade.Show();

                }
                break;
            case "btn_BackRecommon":
                objCreateTreade.Hide();
                
                break;
            case "btn_CanInvite":
                changeShield(true);
                break;
        }
    }

    void refreshTradeSend()
    {
    }

    void FixedUpdate()
    {
        // Only one flag is handled per frame; if both are set, the recommended list is shown first
        // and the search flag is handled on the next frame.
        if (beShowCommon == true)
        {
            beShowCommon = false;
            commonListType = 1;
            _ShowRecommonData();
            return;
        }
        if (beShowSerch == true)
        {
            beShowSerch = false;
            commonListType = 2;
            _ShowRecommonData();
            return;
        }
        if (refreshID > 0)
        {
            refreshTradeSend();
            refreshID = 0;
        }
        
    }
    
    UISprite sprShield;
    GameObject objReturnCommon;

}
