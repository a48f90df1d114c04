using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pages a player's draw history, ten rows per page and at most five page markers, newest draw
/// first.
/// </summary>
public class UILotteryRecord : MonoBehaviour
{
    private Item_LotteryRecord[] itemRecord = new Item_LotteryRecord[10];
    private UISprite[] sprPages = new UISprite[5];

    private List<LotteryRecord> dataList = new List<LotteryRecord>();
    private int maxPage = 5;
    private int maxNum = 10;
    private bool bInit = false;
    private GameObject objTip;
    private Transform sprList;
    private int curPage;
    /// <summary>
    /// Page and data requests arrive through static flags and are applied on the next FixedUpdate,
    /// so callers need no instance.
    /// </summary>
    static bool bPageUp = false;
    static bool updatePage = false;
    public static bool updateDate = false;
    public static MSGS2C_MISC_LOTTERY_LOG record;

    void Init()
    {
        if (bInit)
            return;
        bInit = true;

        objTip = transform.FindChild("_LabelTip").gameObject;
        sprList = transform.FindChild("SprList");

        for (int i = 0; i < 5; ++i)
            sprPages[i] = transform.FindChild("SprList/sprPage" + (i + 1)).GetComponent<UISprite>();
        for (int i = 0; i < 10; ++i)
            itemRecord[i] = transform.FindChild("Panel/_LabelTip" + i).GetComponent<Item_LotteryRecord>();
    }

    public void Show()
    {
        Init();
        InitData();
        this.gameObject.SetActive(true);
    }

    private void InitData()
    {
        for (int i = 0; i < maxNum; ++i)
            itemRecord[i].ShowEmpty();
        curPage = 1;
        // Zero pages hides every page marker until data arrives.
        maxPage = 0;
        SetPageSpr();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    private void UpdateData()
    {
        if (record == null)
            return;
        if (record.num == 0)
        {
            objTip.SetActive(true);
            return;
        }
        objTip.SetActive(false);
        dataList.Clear();
        // The message data is walked backwards so the newest entry lands on page one.
        for (int i = record.num - 1; i >= 0; --i)
        {
            dataList.Add(record.data[i]);
        }
        // Ten rows per page, rounded up: 1 to 10 records give 1 page, 11 give 2, 23 give 3.
        maxPage = (record.num - 1) / 10 + 1;
        SetPageSpr();
        ShowPage();
    }
    private void ShowPage()
    {
        // Page 2 starts at index 10, and slots past the end of the list are shown empty.
        int beginIndex = (curPage - 1) * maxNum;
        for (int i = 0; i < maxNum; ++i)
        {
            if (dataList.Count > beginIndex + i)
            {
                itemRecord[i].ShowData(dataList[beginIndex + i]);
            }
            else
            {
                itemRecord[i].ShowEmpty();
            }
        }
    }
    public static void changePage(bool bUp)
    {
        bPageUp = bUp;
        updatePage = true;
    }
    private void PageChange(bool bPageUp)
    {
        // Paging up moves back a page; going past either end wraps to the other end.
        if (maxPage <= 0)
            return;
        curPage += bPageUp ? -1 : 1;
        if (curPage > maxPage)
            curPage = 1;
        else if (curPage <= 0)
            curPage = maxPage;
        SetPageSpr();
        ShowPage();
    }
    private void SetPageSpr()
    {
        // Shifts the marker row left by 20 per page to keep it centred, so 5 pages puts it at 15
        // and 1 page at 95.
        sprList.localPosition = new Vector3(115 - 20 * maxPage, 0f, 0f);
        for (int i = 0; i < 5; ++i)
            sprPages[i].gameObject.SetActive(i <= maxPage - 1);

        for (int i = 0; i < 5; ++i)
        {
            if (i + 1 != curPage)
                sprPages[i].spriteName = "server_State03";
            else
                sprPages[i].spriteName = "server_State00";
        }
    }
    void FixedUpdate()
    {
        if (updateDate)
        {
            updateDate = false;
            UpdateData();
        }
        if (updatePage)
        {
            updatePage = false;
            PageChange(bPageUp);
        }
    }
}
