/*
 * Pages a list of adventure NPC entries across three item slots and marks the current page with a
 * sprite slid along a strip. Show runs Init once to cache child components, then InitData loads
 * the list, page count and counter label, then ShowPage fills the slots. Other code asks for a
 * page turn or a redraw through static flags (changePage, bRefresh), which FixedUpdate consumes on
 * the window's next physics step. CheckRedTip is static and sets RedTip when any adventure quest
 * holds rewards.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAdventureQuest : UIWindow
{
    bool bInit = false;
    List<AdventureNPC> dataList = new List<AdventureNPC>();
    Item_AdQuest[] item = new Item_AdQuest[3];
    UILabel labNum;
    UISprite sprPage;
    UISprite sprPage_;
    GameObject objArrow;
    GameObject redTip;

    int maxNum = 3;
    int curPage;
    int maxPage;
    float pagePos;
    public static bool bRefresh = false;
    public static bool RedTip = false;
    static bool bPageUp = false;
    static bool updatePage = false;
    void Init()
    {
        if (bInit)
            return;

        bInit = true;
        labNum = transform.FindChild("LabNum").GetComponent<UILabel>();
        sprPage = transform.FindChild("Page").GetComponent<UISprite>();
        sprPage_ = transform.FindChild("_Page").GetComponent<UISprite>();
        objArrow = transform.FindChild("ObjArrow").gameObject;
        redTip = transform.FindChild("Btn_Reward/RedPoint").gameObject;
        for (int i = 0; i < maxNum; i++)
        {
            UnityEngine.Transform tra = transform.FindChild(string.Format("Item_AdQuest{0}", i + 1));
            item[i] = tra.GetComponent<Item_AdQuest>();
        }
    }

    public override void Show()
    {
        Init();
        InitData();
        ShowPage();
        base.Show();
    }

    void InitData()
    {
        curPage = 1;
        dataList = DataManager.Instance.adventureConfig.NpcList;
        // Ceiling division: 7 entries give 6/3+1 = 3 pages, 3 entries give 1, and an empty list
        // still gives 1 because -1/3 truncates to 0.
        maxPage = (dataList.Count - 1) / maxNum + 1;
        objArrow.SetActive(maxPage > 1);
        // Shows totalcount minus the player's integer stored under the config's script key.
        labNum.text = (DataManager.Instance.adventureConfig.totalcount - PlayerManager.Instance.MainPlayer.GetIntData(DataManager.Instance.adventureConfig.script)) + string.Empty;
        // Each page marker is 27 wide; pagePos centres the strip, so 3 pages give width 81 and
        // marker positions -27, 0 and 27.
        sprPage_.width = 27 * maxPage;
        pagePos = -13.5f * (maxPage - 1);
        CheckRedTip();
        redTip.SetActive(RedTip);
        SetPageSpr();
    }

    void ShowPage()
    {
        // Page 2 starts at index 3; slots past the end of the list are hidden rather than left
        // with stale data.
        int beginIndex = (curPage - 1) * maxNum;
        for (int i = 0; i < maxNum; i++)
        {
            if (dataList.Count > beginIndex + i)
            {
                item[i].SetData(dataList[beginIndex + i]);
            }
            else
            {
                item[i].Hide();
            }
        }
    }

    public static void changePage(bool bUp)
    {
        // Only records the request; the page moves when FixedUpdate next runs on the open window.
        bPageUp = bUp;
        updatePage = true;
    }
    
    void PageChange(bool bPageUp)
    {
        // Page up moves back; stepping below page 1 wraps to the last page and past the last wraps
        // to page 1.
        curPage += bPageUp ? -1 : 1;
        if (curPage > maxPage)
            curPage = 1;
        else if (curPage <= 0)
            curPage = maxPage;

        ShowPage();
        SetPageSpr();
    }
    
    void SetPageSpr()
    {
        sprPage.transform.localPosition = new UnityEngine.Vector3(pagePos + (curPage - 1) * 27, sprPage.transform.localPosition.y, 0);
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Help":
                UIManager.Instance.ShowHelp(150784, 100242, NGUIText.Alignment.Left);
                break;
            case "Btn_Reward":
                UIManager.Instance.Open(UI_ID_NAME.UIAdventureReward);
                break;
        }
    }

    public static void CheckRedTip()
    {
        // Reset first so the tip clears when no quest has rewards; the scan stops at the first
        // quest that has any.
        RedTip = false;
        for (int i = 0; i < QuestManager.Instance.adventureList.Count; i++)
        {
            if (QuestManager.Instance.adventureList[i].rewardList.Count > 0)
            {
                RedTip = true;
                return;
            }
        }
    }

    void FixedUpdate()
    {
        if (updatePage)
        {
            // The flag is cleared before acting, so one request causes exactly one page turn.
            updatePage = false;
            PageChange(bPageUp);
        }

        if (bRefresh)
        {
            bRefresh = false;
            ShowPage();
            SetPageSpr();
        }
    }
}
