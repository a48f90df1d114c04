/*
 * Pages activity cards three at a time. Show refreshes ActiveManager, takes the list for the given
 * type, sorts it, and SetData works out the page count, builds one page-dot sprite per page and
 * shows the starting page. Page turns arrive through the static PageType, which card drags set and
 * FixedUpdate consumes, wrapping from the first page to the last and back.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIActives : MonoBehaviour
{
    private bool bInit;
    /// <summary>
    /// Page to open on the next SetData; 0 means the first page, and Hide resets it.
    /// </summary>
    public static int showPage;
    List<ActiveInfo> showList = new List<ActiveInfo>();

    Item_GActive[] items = new Item_GActive[3];
    int curPage = 1;
    int maxPage = 1;
    List<UISprite> sprPage = new List<UISprite>();
    public static int PageType;

    public UIActives()
    {
    }

    void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        for (int i = 0; i < 3; ++i)
            items[i] = transform.FindChild("Item_Active" + (i + 1).ToString()).GetComponent<Item_GActive>();
        UISprite tmpSpr = transform.FindChild("Pages/spr1").GetComponent<UISprite>();
        sprPage.Add(tmpSpr);
    }

    //显示页码
    void CreatePageSpr()
    {
        // Missing dots are cloned from the first one; surplus dots are kept but hidden when
        // maxPage shrinks.
        int c = maxPage - sprPage.Count;
        Transform sprParent = transform.FindChild("Pages");
        for (int i = 0; i < c; ++i)
        {
            UISprite item = GameObject.Instantiate(sprPage[0].gameObject).GetComponent<UISprite>();
            sprPage.Add(item);
            item.name = "spr" + sprPage.Count;
            item.transform.parent = sprParent;
            item.transform.localScale = Vector3.one;
        }
        for (int i = 0; i < sprPage.Count; i++)
        {
            if (i < maxPage)
            {
                sprPage[i].gameObject.SetActive(true);
                sprPage[i].spriteName = "server_State03";
                sprPage[i].transform.localPosition = new Vector3(i * 30, 0, 0);
            }
            else
                sprPage[i].gameObject.SetActive(false);
        }
        // Centres the dot row with integer maths: maxPage 4 puts it at x 100-45 = 55.
        sprParent.localPosition = new Vector3(100 - 30 * (maxPage - 1) / 2, -340, 0);
    }

    //显示活动
    public void Show(int sTYpe)
    {
        gameObject.SetActive(true);
        UnitySingleton<ActiveManager>.GetInstance().CheckActive();
        InitComponent();
        showList = UnitySingleton<ActiveManager>.GetInstance().GetActiveListByDay(sTYpe);
        showList.Sort(Compare);
        SetData();
    }

    int Compare(ActiveInfo a, ActiveInfo b)
    {
        // Orders by LevelLimit, then by ID, both ascending.
        if (a.LevelLimit < b.LevelLimit)
        {
            return -1;
        }
        else if (a.LevelLimit == b.LevelLimit && a.ID < b.ID)
        {
            return -1;
        }
        return 1;
    }

    public void Hide()
    {
        InitComponent();
        if (curPage != 0)
            sprPage[curPage - 1].spriteName = "server_State03";
        curPage = 0;
        showPage = 0;
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        //翻页
        if (PageType > 0)
        {
            if (maxPage > 1)
            {
                int tempPage = curPage;
                if (PageType == 1)//上
                {
                    tempPage--;
                    if (tempPage < 1)
                        tempPage = maxPage;
                    ShowPage(tempPage);
                }
                else if (PageType == 2)//下
                {
                    tempPage++;
                    if (tempPage > maxPage)
                        tempPage = 1;
                    ShowPage(tempPage);
                }
            }
            PageType = 0;
        }
    }

    //显示页面 按页来显示活动
    public void ShowPage(int page)
    {
        if (!bInit)
            return;

        // server_State00 marks the current page's dot; the previous one goes back to
        // server_State03.
        sprPage[curPage - 1].spriteName = "server_State03";
        curPage = page;
        sprPage[curPage - 1].spriteName = "server_State00";

        int count = showList.Count;
        for (int i = 0; i < 3; ++i)
        {
            // Page p shows entries 3(p-1) to 3(p-1)+2; slots past the list end are hidden, so 7
            // entries leave only the first slot filled on page 3.
            if (3 * (curPage - 1) + i > count - 1)
                items[i].Hide();
            else
                items[i].SetData(showList[3 * (curPage - 1) + i]);
        }
    }

    //显示第一页数据
    void SetData()
    {
        // Ceiling of count / 3: 7 entries give 2 + 1 = 3 pages.
        maxPage = showList.Count / 3;
        if (showList.Count % 3 != 0)
            maxPage++;
        curPage = showPage != 0 ? showPage : 1;
        CreatePageSpr();
        ShowPage(curPage);
    }
}
