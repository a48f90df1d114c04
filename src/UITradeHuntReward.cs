/*
 * Shows the owned boss's reward goods in pages of 15 Item_Good slots. Every slot reports
 * page-change requests back through changePage, and small markers show whether a previous or next
 * page exists.
 */
using UnityEngine;

public class UITradeHuntReward : MonoBehaviour
{

    /// <summary>
    /// Recomputed in Show from the reward count, so this starting value is overwritten before it is
    /// used.
    /// </summary>
    int MAX_PAGE = 3;
    int OnePageNum = 15;

    Item_Good[] items = new Item_Good[15];

    bool bInit = false;
    int CurShowPage = 1;

    System.Collections.Generic.List<Room_goods> showList;

    GameObject objUp;
    GameObject objUDown;

    void InitComponent()
    {
        if (bInit == true)
            return;
        bInit = true;
        objUp = this.transform.FindChild("ObjUp").gameObject;
        objUDown = this.transform.FindChild("ObjDown").gameObject;
        for (int i = 0; i < OnePageNum; ++i)
        {
            items[i] = this.transform.FindChild("Items/" + "Item_Reward_" + (i + 1)).GetComponent<Item_Good>();
            items[i].Init( GoodsPosType.OtherDefault );

            items[i].InitEvent(changePage);
        }
    }

    public void Show()
    {
        InitComponent();

        showList = UnitySingleton<TradeManager>.Instance.tradeConfig.ownBoss.rewardGoods;
        CurShowPage = 1;
        // Rounds the page count up: 32 rewards gives 32/15 = 2 with a remainder, so 3 pages, while
        // 30 rewards gives exactly 2.
        if (showList.Count % OnePageNum == 0)
            MAX_PAGE = showList.Count / OnePageNum;
        else
            MAX_PAGE = showList.Count / OnePageNum + 1;
        ShowPageGoods();
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 调用更换信息
    /// </summary>
    public void changePage(bool bPageUp)
    {
        // True moves to the previous page and false to the next page; both stop at the ends.
        if(bPageUp == true)
            PageUp();
        else
            PageDown();     
    }

    void PageDown()
    {
        if (CurShowPage == MAX_PAGE)
            return;
        CurShowPage += 1;
        ShowPageGoods(); 
    }

    void PageUp()
    {
        if (CurShowPage == 1)
            return;
        CurShowPage -= 1;
        ShowPageGoods(); 
    }
    void SetUpDownTip()
    {
        objUp.SetActive(CurShowPage != 1);
        // The down marker needs more than one page and a current page that is not the last one.
        objUDown.SetActive(CurShowPage != MAX_PAGE && MAX_PAGE > 1);
    }

    void ShowPageGoods()
    {
        for (int i = 0; i < OnePageNum; ++i)
        {
            // Maps a slot to a list position: on page 3 with 32 rewards, slots 0 and 1 show items
            // 30 and 31, and the rest are shown empty.
            int index = OnePageNum * (CurShowPage - 1) + i;
            if ((OnePageNum * (CurShowPage - 1) + i) > (showList.Count - 1))
            {
                items[i].ShowEmpty( null);
                continue;
            }

            items[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(showList[index].index), showList[index].num);
        }
        SetUpDownTip();
    }
}
