/*
 * Builds a paged building-upgrade window and its parts. UITradeBuildUp collects buildings flagged
 * ShowInUp, shows them three per page in Item_TradeBUp slots, and shows trade money and daily
 * cost. Requests arrive through static fields that FixedUpdate reads and then resets: upBType
 * triggers a refresh, and PageType, set by a slot's horizontal drag, turns the page with
 * wrap-around. Item_TradeBUp sends an upgrade request or shows a tip explaining why it cannot.
 * Item_TradeUPTip shows one upgrade condition. UITradeLevelUp shows level, member counts and money
 * progress, and sends a level-up request.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_TradeBUp : MonoBehaviour
{
    /// <summary>
    /// Cleared by Hide. GetBuildType returns 0 and ReFreshData does nothing while it is null.
    /// </summary>
    TradeBuildConfig curBuildConfig = null;

    TradebuildLevelInfo curBuildLevelInfo = null;

    GameObject objThis;

    ///建筑名字；
    UILabel labName;

    ///满级；
    GameObject objMax;

    ///升级按钮界面；
    GameObject objUpBtn;

    ///升级条件达到可升级界面；
    GameObject objUp;

    Item_TradeUPTip[] items = new Item_TradeUPTip[3];

    GameObject objRedTip;

    bool bInit = false;

    /// <summary>
    /// Decides in _OnClick between sending the upgrade request and showing a tip. SetData also uses
    /// it to show or hide the red marker.
    /// </summary>
    bool canUp = true;

    bool buildIsMax = false;

    bool canMove = true;

    public int GetBuildType()
    {
        if (curBuildConfig!= null)
        {
            return curBuildConfig.type;
        }
        return 0;
    }

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        objThis = transform.FindChild("obj").gameObject;

        labName = objThis.transform.FindChild("Lab_TBUildName").GetComponent<UILabel>();

        objUp = objThis.transform.FindChild("ObjUpCondition").gameObject;
        objMax = objThis.transform.FindChild("Lab_TBuildFull").gameObject;
        objUpBtn = objThis.transform.FindChild("Btn_Up").gameObject;
        objRedTip = objUpBtn.transform.FindChild("sprRedTip").gameObject;

        for (int i = 0; i < 3; i++)
        {
            items[i] = objUp.transform.FindChild("Item_TUp" + (i + 1)).GetComponent<Item_TradeUPTip>();
        }
    }

    /// <summary>
    /// Re-runs SetData with the current config.
    /// </summary>
    public void ReFreshData()
    {
        if (curBuildConfig != null)
        {
            SetData(curBuildConfig);
        }
    }

    /// <summary>
    /// A null config returns right after initialisation, leaving buildIsMax reset to false.
    /// </summary>
    public void SetData(TradeBuildConfig tbc)
    {
        InitComponent();
        buildIsMax = false;

        if (tbc == null)
        {
            return;
        }

        objRedTip.SetActive(canUp);

    }

    public void Hide()
    {
        curBuildLevelInfo = null;
        curBuildConfig = null;
        objThis.SetActive(false);
    }

    /// <summary>
    /// For Btn_Up, when no upgrade is possible, a maxed building gets one tip. Otherwise the tip
    /// depends on whether GetMianTradeJob returns 0.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Up":
                if (canUp)
                {
                    MSGC2S_FAMILY_UPGRADEBUILD mUp = new MSGC2S_FAMILY_UPGRADEBUILD();
                    mUp.type = (byte)curBuildConfig.type;
                    NetManager nm = UnitySingleton<NetManager>.Instance;
                    nm.GetGameNet().Send(MySerializer.Serialize(mUp));
                }
                else if (buildIsMax)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100467));
                }
                else
                {
                    if (UnitySingleton<TradeManager>.Instance.GetMianTradeJob() == 0)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170447));
                    }
                    else
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100217));
                    }
                }
                break;
            case "BtnHelp":
                UnitySingleton<UIManager>.Instance.ShowHelp(curBuildConfig.HelpIndex, 100242);
                break;
        }
    }


    ///监控页面左右拖动；
    bool IsDrag;
    /// <summary>
    /// Horizontal drag accumulated since the last release; reset to 0 on release.
    /// </summary>
    float DragX;

    public void OnDragStart()
    {
        IsDrag = true;
        canMove = true;
    }

    public void OnDrag(Vector2 detail)
    {
        if (canMove)
        {
            DragX += detail.x;
        }
    }

    /// <summary>
    /// On release after a drag, more than 10 units to the right asks for the previous page and less
    /// than -10 asks for the next. Anything in between does nothing.
    /// </summary>
    void OnPress(bool isPressed)
    {

        if (!isPressed && IsDrag)
        {
            IsDrag = false;
            if (DragX > 10)
            {
                //上一页；
                PageChange(true);
            }

            if (DragX < -10)
            {
                //下一页；
                PageChange(false);
            }
            DragX = 0;
        }
    }

    /// <summary>
    /// Only sets the static PageType; the window acts on it in its next FixedUpdate.
    /// </summary>
    void PageChange(bool bPageUp)
    {
        if (bPageUp)
        {
            UITradeBuildUp.PageType = 1;
        }
        else
        {
            UITradeBuildUp.PageType = 2;
        }
    }

}
public class Item_TradeUPTip : MonoBehaviour
{
    UILabel labTip;
    UISprite sprFull;

    bool bInit = false;

    public bool isEmpty;
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        labTip = transform.FindChild("Lable_Need").GetComponent<UILabel>();
        sprFull = transform.FindChild("sprFull").GetComponent<UISprite>();
    }

    public void Hide()
    {
        isEmpty = true;

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the condition text, shows a tick or cross sprite depending on isEnough, then activates
    /// the row.
    /// </summary>
    public void SetData(string tip, bool isEnough)
    {
        InitComponent();
        isEmpty = true;
        labTip.text = tip;

        sprFull.spriteName = isEnough ? "agree_btn_00" : "close_btn_00";
        gameObject.SetActive(true);
    }
}
public class UITradeBuildUp : UIWindow
{
    /// <summary>
    /// Pending refresh request. Any value above 0 makes FixedUpdate call RefreshData once and then
    /// reset it.
    /// </summary>
    public static int upBType=0;
    UILabel labTradeZY;

    Item_TradeBUp[] ItemTB = new Item_TradeBUp[3];

    List<TradeBuildConfig> showList = new List<TradeBuildConfig>();

    int curPage = 1;

    int maxPage = 1;

    UILabel labDayCost;

    bool bInit = false;

    /// <summary>
    /// Pending page turn: 1 means previous, 2 means next, 0 means none.
    /// </summary>
    public static int PageType = 0;

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        for (int i = 0; i < 3; i++)
        {
            ItemTB[i] = transform.FindChild("Item_TBuild" + (i + 1)).GetComponent<Item_TradeBUp>();
        }
        labTradeZY = transform.FindChild("Lab_TradeZiYuan").GetComponent<UILabel>();


        labDayCost = transform.FindChild("Lab_TradeDayCost").GetComponent<UILabel>();

    }

    /// <summary>
    /// Rebuilds showList, in config order, from the buildings whose ShowInUp is 1, then opens page
    /// 1.
    /// </summary>
    public override void Show()
    {
        base.Show();
        InitComponent();
        showList.Clear();

        for (int i = 0; i < UnitySingleton<TradeManager>.Instance.tradeConfig.tradeBuild.builds.Count; i++)
        {
            if (UnitySingleton<TradeManager>.Instance.tradeConfig.tradeBuild.builds[i].ShowInUp == 1)
            {
                showList.Add(UnitySingleton<TradeManager>.Instance.tradeConfig.tradeBuild.builds[i]);
            }
        }

        SetData();
    }

    /// <summary>
    /// Closing this window reopens the UITrade window.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITrade);
    }

    void RefreshData(int upBuildType = 0)
    {
        labTradeZY.text = UnitySingleton<TradeManager>.Instance.myTradeInfo.money.ToString();
        labDayCost.text = UnitySingleton<TradeManager>.Instance.GetMyTradeCost().ToString(); ;
        ShowPage(curPage);
    }


    void FixedUpdate()
    {
        if (upBType > 0)
        {
            RefreshData(upBType);
            upBType = 0;
        }

        // Page turns are ignored when there is only one page, but PageType is still cleared. With
        // maxPage 3, previous from page 1 goes to page 3, and next from page 3 goes to page 1.
        if (PageType > 0)
        {
            if (maxPage > 1)
            {
                int setPage = curPage;
                if (PageType == 1)
                {
                    //向上翻页；
                    setPage--; 
                    if (setPage < 1)
                    {
                        setPage = maxPage;
                    }
                    ShowPage(setPage);
                }
                else if (PageType == 2)
                {
                    setPage++; 
                    if (setPage > maxPage)
                    {
                        setPage = 1;
                    }
                    //向下翻页；
                    ShowPage(setPage);
                }
            }

            PageType = 0;
        }
    }


    /// <summary>
    /// Slot i shows entry 3*(page-1)+i. Example: with 7 buildings, page 3 shows entry 6 in slot 0
    /// and hides slots 1 and 2.
    /// </summary>
    void ShowPage(int page)
    {
        int count = showList.Count;

        curPage = page;

        for (int i = 0; i <3; i++)
        {
            if (3 * (curPage - 1) + i > count - 1)
            {
                ItemTB[i].Hide();
            }
            else
            {
                ItemTB[i].SetData(showList[3 * (curPage - 1) + i]);
            }
        }

    }

    void SetData()
    {
        // Ceiling division: 7 entries give 2 pages, then 3 after the remainder check. Zero entries
        // give maxPage 0, and page 1 then hides every slot.
        maxPage = showList.Count/3;
        if (showList.Count%3 != 0)
        {
            maxPage++;
        }
        curPage = 1;
        RefreshData(0);
    }

}
/// <summary>
/// Level-up panel. Show works out UpErrorType, which TryToUp later reads.
/// </summary>
public class UITradeLevelUp : MonoBehaviour
{
    UILabel labLv;

    UILabel labNowMemNum;
    UILabel labNextMemNum;

    UILabel labCurrency;

    UISlider sliExp;

    GameObject objIsMax;

    bool bInit = false;

    /// <summary>
    /// 0 means the upgrade can go ahead, 1 means not enough money, 2 means maximum level.
    /// </summary>
    int UpErrorType = 0;

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        labLv = transform.FindChild("Lab_TradeLevel").GetComponent<UILabel>();

        labNowMemNum = transform.FindChild("Lab_TradeCN").GetComponent<UILabel>();
        labNextMemNum = transform.FindChild("Lab_TradeNN").GetComponent<UILabel>();

        sliExp = transform.FindChild("BarExp").GetComponent<UISlider>();

        objIsMax = transform.FindChild("ObjIsMax").gameObject;

        labCurrency = transform.FindChild("Lab_Exp").GetComponent<UILabel>();
    }

    public void Show()
    {
        InitComponent();
        int nowLevel = UnitySingleton<TradeManager>.Instance.myTradeInfo.familylevel;

        uint nowHaveCurrency = UnitySingleton<TradeManager>.Instance.myTradeInfo.money;
        TradeBaseInfo nBInfo = UnitySingleton<TradeManager>.Instance.GetTradeBaseInfo(nowLevel);

        labLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150811), nowLevel);
        labNowMemNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502102), nBInfo.maxMembers);
        UpErrorType = 0;

        // An UpNeedres of 0 marks maximum level: the max object shows, money reads "0/0", and the
        // next member count shows a dash.
        objIsMax.SetActive(nBInfo.UpNeedres == 0);

        labNextMemNum.color = nBInfo.UpNeedres == 0 ? Color.white : Color.green;
        if (nBInfo.UpNeedres == 0)
        {
            labCurrency.text = "0/0";
            sliExp.value = 0;
            UpErrorType = 2;
            labNextMemNum.text = "—";
        }
        else
        {
            labCurrency.text = nowHaveCurrency + "/" + nBInfo.UpNeedres;
            // Example: 300 money against 1200 needed gives 0.25.
            sliExp.value = 1f*nowHaveCurrency / nBInfo.UpNeedres;

            TradeBaseInfo nextbInfo = UnitySingleton<TradeManager>.Instance.GetTradeBaseInfo(nowLevel + 1);
            if (nBInfo.UpNeedres > nowHaveCurrency)
            {
                UpErrorType = 1;
            }

            // Without next-level info, the next member label keeps its previous text.
            if (nextbInfo != null)
            {
                 labNextMemNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502102), nextbInfo.maxMembers);
            }

        }

        gameObject.SetActive(true);
    }

    /// <summary>
    /// A job value below 2 blocks the request before UpErrorType is checked. Type 0 sends an
    /// upgrade with type 1 and closes the panel. UpErrorType comes from the last Show call, so Show
    /// must run first.
    /// </summary>
    public void TryToUp()
    {
        if (UnitySingleton<TradeManager>.Instance.GetMianTradeJob() < 2)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,UnitySingleton<DataManager>.Instance.GetString(501613));
            return;
        }

        switch (UpErrorType)
        {
            case 0:
                MSGC2S_FAMILY_UPGRADEBUILD mUp = new MSGC2S_FAMILY_UPGRADEBUILD();
                mUp.type = 1;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mUp));
                HIde();
                break;
            case 1:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501615));
                break;

            case 2:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501614));
                break;
        }
    }

    public void HIde()
    {

        gameObject.SetActive(false);
    }
}
