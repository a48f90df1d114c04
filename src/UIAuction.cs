/*
 * Auction window with top-level tabs (Buy, Sell, Selling, Record, Search) and, under Buy, category
 * buttons cloned from config. Selling, Record and Search send a request and set bWaitSendMsg.
 * FixedUpdate later sees the matching static refresh flag, clears the lock and shows the result.
 * Checkmark objects are reparented under whichever button is selected. When shortcutSell is set,
 * Show skips building categories and opens the Sell tab directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAuction : UIWindow {

    bool bInit = false;

    UIAuctionBuy uiBuy;
    UIAuctionSell uiSell;
    UIAuctionTip uiTip;

    GameObject checkFbtn;
    GameObject checkSbtn;

    /// <summary>
    /// Top-level buttons are keyed by their names, and category buttons by "Item_SecondBtn" plus
    /// their type. CheckFBtn and CheckSBtn can only mark names held here.
    /// </summary>
    Dictionary<string, Transform> FBtnCheckList = new Dictionary<string, Transform>();
    Dictionary<string, Transform> SBtnCheckList = new Dictionary<string, Transform>();

    Transform btnBuyTween;
    GameObject item_Sbtn;

    /// <summary>
    /// Set when a Selling, Record or Search request goes out and cleared by FixedUpdate when its
    /// response flag arrives. While it is set, those tabs show a tip and Btn_Sell is ignored.
    /// </summary>
    bool bWaitSendMsg = false;

    /// <summary>
    /// Category last opened by Buy, which Btn_Buy reopens.
    /// </summary>
    public int lastButType;

	public UIAuction(){}

    private void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;
        uiBuy = transform.FindChild("UIBuy").GetComponent<UIAuctionBuy>();
        uiSell = transform.FindChild("UISell").GetComponent<UIAuctionSell>();
        uiTip = transform.FindChild("UITip").GetComponent<UIAuctionTip>();
        checkFbtn = transform.FindChild("Checkmark_f").gameObject;
        checkSbtn = transform.FindChild("Checkmark_s").gameObject;
        btnBuyTween = transform.FindChild("Panel_FBtn/Tabel/Btn_Buy/Tween");
        item_Sbtn = transform.FindChild("Panel_FBtn/Tabel/Btn_Buy/Item_SecondBtn").gameObject;
    }

    /// <summary>
    /// Static flags polled by FixedUpdate and Show. FixedUpdate clears each refresh flag it
    /// handles, and startSelect marks a running search until its result arrives or Hide runs.
    /// </summary>
    public static bool refreshAuc = false;
    public static bool refreshSelling = false;
    public static bool refreshLog = false;
    public static bool startSelect = false;
    public static bool refreshSelect = false;
    public static bool shortcutSell = false;

    public override void Show()
    {
        Init();
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_PERSONALAUCTIONCOUNT>();
        if (!shortcutSell)
        {
            SetBtn();
            Buy(2);
        }
        else
        {
            // The shortcut path registers only the top-level buttons, which CheckFBtn needs for
            // the Sell tab. Category buttons get built later, when Btn_Buy is clicked.
            Transform FBtnParent = transform.FindChild("Panel_FBtn/Tabel");
            for (int i = 0; i < FBtnParent.childCount; i++)
            {
                if (!FBtnCheckList.ContainsKey(FBtnParent.GetChild(i).name))
                {
                    FBtnCheckList.Add(FBtnParent.GetChild(i).name, FBtnParent.GetChild(i));
                }
            }

            _OnClick("Btn_Sell");
        }
        base.Show();
    }

    void SetBtn()
    {
        AuctionBuyInfo buyInfo = UnitySingleton<DataManager>.Instance.auctionConfig.BuyInfo;

        if (buyInfo == null)
            return;

        // Category buttons are cloned from the template once per name; later SetBtn runs reuse the
        // buttons already held in SBtnCheckList.
        for (int i = 0; i < buyInfo.buyType.Count; i++)
        {
            if (SBtnCheckList.ContainsKey("Item_SecondBtn" + buyInfo.buyType[i].Type))
                continue;
            GameObject item = GameObject.Instantiate(item_Sbtn);
            item.transform.parent = btnBuyTween;
            item.transform.localScale = Vector3.one;
            // Rows step down by 65 from the template offset: i = 0 sits at y -25, i = 1 at -90, i
            // = 2 at -155.
            item.transform.localPosition = new Vector3(-10.6f, -25 - 65 * i, 0f);
            item.name = "Item_SecondBtn" + buyInfo.buyType[i].Type;
            item.transform.FindChild("Lab_Name").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(buyInfo.buyType[i].StringID);

            if (!SBtnCheckList.ContainsKey(item.name))
            {
                SBtnCheckList.Add(item.name, item.transform);
            }
        }

        Transform FBtnParent = transform.FindChild("Panel_FBtn/Tabel");
        for (int i = 0; i < FBtnParent.childCount; i++)
        {
            if (!FBtnCheckList.ContainsKey(FBtnParent.GetChild(i).name))
            {
                FBtnCheckList.Add(FBtnParent.GetChild(i).name, FBtnParent.GetChild(i));
            }
        }
        SetBtnPos(true);
    }

    /// <summary>
    /// Expands or collapses the category list and moves every top-level button after the first one
    /// to match. Open reserves 60 per child of the list: with 4 categories the height is 240, so
    /// button 1 goes to the first button's y minus 320. Collapsed, it goes to y minus 80.
    /// </summary>
    void SetBtnPos(bool Open)
    {
        btnBuyTween.gameObject.SetActive(Open);
        btnBuyTween.transform.localScale = !Open ? Vector3.zero : Vector3.one;

        for (int k = 0; k < btnBuyTween.transform.childCount; k++)
        {
            btnBuyTween.transform.GetChild(k).gameObject.SetActive(Open);
        }
        
        float height = 0;
        if (Open)
            height = btnBuyTween.transform.childCount * 60;

        Transform FBtnParent = transform.FindChild("Panel_FBtn/Tabel");
        Vector3 pos = FBtnParent.GetChild(0).localPosition;
        for (int i = 1; i < FBtnParent.childCount; i++)
        {
            FBtnParent.GetChild(i).localPosition = new Vector3(pos.x, pos.y - 80 * i - height , pos.z);
        }
    }

    public void Buy(int type)
    {
        lastButType = type;
        uiBuy.ShowBuy(type, true);
        uiSell.Hide();
        
        CheckFBtn("Btn_Buy");
        CheckSBtn("Item_SecondBtn"+type);
    }

    void SelectByGoods()
    {
        // Selecting by goods needs the goods chosen on the sell page. Without one, a system tip is
        // shown and the pages are left as they are.
        if (UIAuctionSell.sellGoods == null)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150521));
            return;
        }
        GoodsData data = UnitySingleton<GoodsManager>.Instance.GetGoods(UIAuctionSell.sellGoods.OrgName);
        // The buy page opens on the goods' type and is then filtered to that goods, and the
        // category checkmark moves to the matching button.
        uiBuy.ShowBuy(data.G_Type, false);
        uiSell.Hide();

        uiBuy.SelectByGoods(UIAuctionSell.sellGoods);
        CheckFBtn("Btn_Buy");
        CheckSBtn("Item_SecondBtn" + data.G_Type);
    }

    public void Sell()
    {
        uiBuy.Hide();
        uiSell.Show();
    }

    public void Selling()
    {
        uiBuy.ShowSelling();
        uiSell.Hide();

        CheckFBtn("Btn_Selling");
    }

    public void Record()
    {
        uiBuy.ShowRecord();
        uiSell.Hide();

        CheckFBtn("Btn_Record");
    }

    public void UpdateGoods(uint auctionid)
    {
        uiBuy.UpdateGoods(auctionid);
    }

    public void ShowTip(Goods goods, int sellNum, int Price, int type, int sellTime = 0, uint auctionid = 0, AuctionHandler handler = null)
    {
        uiTip.ShowTip(goods, sellNum, Price, type, sellTime, auctionid, handler);
    }

    public void CheckFBtn(string name)
    {
        // An unknown name leaves the checkmark where it was; the same holds in CheckSBtn.
        if (FBtnCheckList.ContainsKey(name))
        {
            checkFbtn.transform.parent = FBtnCheckList[name];
            checkFbtn.transform.localPosition = Vector3.zero;
            checkFbtn.SetActive(true);
        }
    }

    public void CheckSBtn(string name)
    {
        if (SBtnCheckList.ContainsKey(name))
        {
            checkSbtn.transform.parent = SBtnCheckList[name];
            checkSbtn.transform.localPosition = Vector3.zero;
            checkSbtn.SetActive(true);
        }
    }

    public void _OnClick(string name)
    {
        // Category buttons clear both cached lists so the new category loads fresh. The type is
        // the suffix SetBtn appended, e.g. "Item_SecondBtn3" gives 3.
        if (name.StartsWith("Item_SecondBtn"))
        {
            UnitySingleton<DataManager>.Instance.AuctionGoodsList.Clear();
            UnitySingleton<DataManager>.Instance.AuctionAllList.Clear();
            int type = int.Parse(name.Replace("Item_SecondBtn", string.Empty));
            Buy(type);
            uiSell.Hide();
            return;
        }

        switch (name)
        {
            case "Btn_Buy":
                // On the shortcut Sell path the category buttons don't exist yet, so they are
                // built here, category 2 opens and shortcut mode ends.
                if(shortcutSell)
                {
                    UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_PERSONALAUCTIONCOUNT>();
                    SetBtn();
                    Buy(2);
                    shortcutSell = false;
                    return;
                }
                else
                {
                    // Otherwise only the goods list is cleared, the category list is reopened if
                    // collapsed, and the last category is shown again.
                    UnitySingleton<DataManager>.Instance.AuctionGoodsList.Clear();
                    if(!btnBuyTween.gameObject.activeSelf)
                        SetBtnPos(true);
                    Buy(lastButType);
                }
                break;

            case "Btn_Sell":
                // Sell sends no request, so while one is pending the click is dropped without a
                // tip.
                if (bWaitSendMsg)
                    return;
                SetBtnPos(false);
                CheckFBtn("Btn_Sell");
                Sell();
                break;

            case "Btn_Selling":
                if (bWaitSendMsg)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150553));
                    return;
                }
                // The lock is set before sending, so repeated clicks can't send a second request
                // before FixedUpdate sees the response.
                bWaitSendMsg = true;
                SetBtnPos(false);
                {
                    MSGC2S_PERSONALAUCTION ReqMsg = new MSGC2S_PERSONALAUCTION();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(ReqMsg));
                }
                break;

            case "Btn_Record":
                if (bWaitSendMsg)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150553));
                    return; 
                }
                bWaitSendMsg = true;
                SetBtnPos(false);
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LOGAUCTION>();
                break;

            case "Btn_Close":
                Hide();
                break;

            case "Btn_Search":
                if (bWaitSendMsg)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150553));
                    return;
                }
                bWaitSendMsg = true;
                // startSelect marks the search as running. FixedUpdate finishes it on
                // refreshSelect through SelectByGoods.
                startSelect = true;
                UnitySingleton<DataManager>.Instance.AuctionGoodsList.Clear();
                UnitySingleton<DataManager>.Instance.AuctionAllList.Clear();
                {
                    MSGC2S_QUESTAUCTION QuestMsg = new MSGC2S_QUESTAUCTION();
                    QuestMsg.nType = -1;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(QuestMsg));
                }
                break;
        }

    }

    void FixedUpdate()
    {
        // Each refresh flag is handled once: it is cleared, the pending-request lock is released
        // and the matching view is shown.
        if (refreshSelling)
        {
            refreshSelling = false;
            bWaitSendMsg = false;
            Selling();
        }

        if (refreshLog)
        {
            refreshLog = false;
            bWaitSendMsg = false;
            Record();
        }

        if (refreshSelect)
        {
            refreshSelect = false;
            startSelect = false;
            bWaitSendMsg = false;
            // The category list is expanded before SelectByGoods moves the category checkmark into
            // it.
            SetBtnPos(true);
            SelectByGoods();
        }
    }

    public override void Hide()
    {
        // Closing clears the sell-goods selection, the search state and both cached lists, so the
        // next open starts empty.
        UIAuctionSell.sellGoods = null;
        startSelect = false;
        UnitySingleton<DataManager>.Instance.AuctionGoodsList.Clear();
        UnitySingleton<DataManager>.Instance.AuctionAllList.Clear();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIPackage))
        {
            UI_Package.bCloseThisUI = true;
        }
        base.Hide();
    }
}
