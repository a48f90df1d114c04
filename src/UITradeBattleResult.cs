/*
 * Shows the end-of-match scoreboard from a static result message: total kills and family names for
 * both sides, the local player's kills, deaths and assists, the score line with a result string
 * chosen from the two scores, and two scrolling fighter lists. Show caches the child widgets once
 * through Init. ShowData then fills the labels, splits the message's fighters into red and blue
 * lists by their team in DataManager.WarPlayerTemInfo, and hands each list to its own fill method.
 * Each side has six reusable row items inside a wrap content, and when a side has more than six
 * fighters its wrap callback rebinds rows to list entries as they scroll.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UITradeBattleResult : UIWindow {
    /// <summary>
    /// Number of row items built into each side's panel; longer lists scroll by rebinding these
    /// rows.
    /// </summary>
    private const int MaxItemNum = 6;
    /// <summary>
    /// Set by Init so the widget lookup runs only once; both wrap callbacks also return early while
    /// it is false.
    /// </summary>
    private bool bInit;

    /// <summary>
    /// Shared result message read by ShowData; when it is null, ShowData leaves every label as it
    /// was.
    /// </summary>
    public static MSGS2C_CRYSTAL_RESULT msg;
    private UILabel lab_Record1;
    private UILabel lab_Record2;
    private UILabel lab_TradeName1;
    private UILabel lab_TradeName2;
    private UILabel lab_Result;
    private UILabel lab_Win;
    private UILabel lab_MyKill;
    private UILabel lab_MyDead;
    private UILabel lab_MyAssist;

    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    private SpringPanel springP;

    private UIScrollView panelLeftView;
    private UIMyWrapContent myLeftWrap;
    private SpringPanel springLeftP;


    /// <summary>
    /// Fighters of team 1, sorted by Compare and shown in the left panel.
    /// </summary>
    private List<TradeBattleMInfo> showRedList = new List<TradeBattleMInfo>();
    /// <summary>
    /// Fighters whose team is anything other than 1, shown in the right panel.
    /// </summary>
    private List<TradeBattleMInfo> showBlueList = new List<TradeBattleMInfo>();
    private Item_TradeBattleM[] itemRights = new Item_TradeBattleM[MaxItemNum];
    private Item_TradeBattleM[] itemLefts = new Item_TradeBattleM[MaxItemNum];

    /// <summary>
    /// Looks up every label and both scroll panels under fixed child paths and wires each wrap
    /// content to its own initialize callback. It also collects the six row items per side, so
    /// Item_PRecord_1 to Item_PRecord_6 land at index 0 to 5.
    /// </summary>
    private void Init() {
        if (bInit)
            return;
        bInit = true;

        Transform tran = transform.FindChild("Function");
        lab_Record1 = tran.FindChild("Lab_Record1").GetComponent<UILabel>();
        lab_Record2 = tran.FindChild("Lab_Record2").GetComponent<UILabel>();
        lab_TradeName1 = tran.FindChild("Lab_TradeName1").GetComponent<UILabel>();
        lab_TradeName2 = tran.FindChild("Lab_TradeName2").GetComponent<UILabel>();
        lab_Result = tran.FindChild("Lab_Result").GetComponent<UILabel>();
        lab_Win = tran.FindChild("Lab_Win").GetComponent<UILabel>();
        lab_MyKill = transform.FindChild("MyRecord/Lab_Kill").GetComponent<UILabel>();
        lab_MyDead = transform.FindChild("MyRecord/Lab_Dead").GetComponent<UILabel>();
        lab_MyAssist = transform.FindChild("MyRecord/Lab_Assist").GetComponent<UILabel>();


        //for left
        panelLeftView = transform.FindChild("Panel_L").GetComponent<UIScrollView>();
        myLeftWrap = panelLeftView.GetComponent<UIMyWrapContent>();
        myLeftWrap.InitThis();
        myLeftWrap.onInitializeItem = OnLeftInitializeItem;
        springLeftP = panelLeftView.GetComponent<SpringPanel>();

        for (int i = 0; i < MaxItemNum; ++i) {
            itemLefts[i] = panelLeftView.transform.FindChild("Item_PRecord_" + (i + 1)).GetComponent<Item_TradeBattleM>();
        }


        //for right
        panelView = transform.FindChild("Panel_R").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        springP = panelView.GetComponent<SpringPanel>();

        for (int i = 0; i < MaxItemNum; ++i) {
            itemRights[i] = panelView.transform.FindChild("Item_PRecord_" + (i + 1)).GetComponent<Item_TradeBattleM>();
        }
    }

    /// <summary>
    /// Init must come before ShowData, since ShowData writes to the labels and rows Init finds; the
    /// window is made visible only after the data is in place.
    /// </summary>
    public override void Show() {
        Init();
        ShowData();
        base.Show();
    }



    public void ShowData() {
        if (msg == null) {
            return;
        }

        lab_Record1.text = msg.totalkills1.ToString();
        lab_Record2.text = msg.totalkills2.ToString();

        lab_TradeName1.text = msg.szRedFamilyName;
        lab_TradeName2.text = msg.szBlueFamilyName;



        lab_MyKill.text = msg.selfkills.ToString();
        lab_MyDead.text = msg.selfdies.ToString();
        lab_MyAssist.text = msg.selfassists.ToString();

        // The team starts as the main player's CrystalTeam and is replaced by the WarPlayerTemInfo
        // entry when one exists for the main player's ID; it decides which result string is shown.
        int team = UnitySingleton<PlayerManager>.Instance.MainPlayer.CrystalTeam;
        if (UnitySingleton<DataManager>.Instance.WarPlayerTemInfo.ContainsKey(UnitySingleton<PlayerManager>.Instance.MainPlayerID)) {
            team = UnitySingleton<DataManager>.Instance.WarPlayerTemInfo[UnitySingleton<PlayerManager>.Instance.MainPlayerID].team;
        }

        // Below, param1 is paired with team 1 and param2 with team 2: param1 3 and param2 1 picks
        // string 150322 for a team 2 player and 150321 for a team 1 player. Equal scores pick
        // 150320 whatever the team.
        lab_Result.text = msg.param1 + "：" + msg.param2;

        if (msg.param1 == msg.param2) {
            lab_Win.text = UnitySingleton<DataManager>.Instance.GetString(150320);
        }
        else if (msg.param1 > msg.param2) {
            int tips = 0;
            if (team == 1)
                tips = 150321;
            else
                tips = 150322;
            lab_Win.text = UnitySingleton<DataManager>.Instance.GetString(tips);
        }
        else if (msg.param1 < msg.param2) {
            int tips = 0;
            if (team == 2)
                tips = 150321;
            else
                tips = 150322;
            lab_Win.text = UnitySingleton<DataManager>.Instance.GetString(tips);
        }

        // Fighters absent from WarPlayerTemInfo are dropped. Team 1 goes to the red (left) list,
        // any other team to blue (right). Both lists are cleared first, so each ShowData call
        // starts from the current message only.
        showRedList.Clear();
        showBlueList.Clear();
        for (int i = 0; i < msg.num; ++i)
        {
            if (UnitySingleton<DataManager>.Instance.WarPlayerTemInfo.ContainsKey(msg.data[i].roleid)) {
                if (UnitySingleton<DataManager>.Instance.WarPlayerTemInfo[msg.data[i].roleid].team == 1)
                {
                    showRedList.Add(msg.data[i]);
                }
                else
                {
                    showBlueList.Add(msg.data[i]);
                }
            }

        }

        ShowUILeftListData();
        ShowUIRightListData();
    }


    /// <summary>
    /// Sort order for fighter rows: more kills first, then fewer deaths, then more assists. For
    /// example (kills 5, dies 2) goes before (5, 3) whatever the assists, and (5, 2, assists 4)
    /// goes before (5, 2, 1).
    /// </summary>
    private int Compare(TradeBattleMInfo a, TradeBattleMInfo b) {
        if (a.kills > b.kills) {
            return -1;
        }
        else if (a.kills == b.kills) {
            if (a.dies < b.dies) {
                return -1;
            }
            else if (a.dies == b.dies) {
                if (a.assists > b.assists) {
                    return -1;
                }
                else {
                    return 1;
                }
            }
        }
        return 1;
    }

    /// <summary>
    /// Asks the server to leave the copy room, then closes the window without waiting for a reply.
    /// </summary>
    public void Leave() {
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAVECOPYROOM>();
        Hide();
    }

    /// <summary>
    /// Sorts the blue list and lays out the six right-hand rows one itemSize apart, going down from
    /// 0. minIndex is 1 minus the count, so with 10 fighters the wrap's real indices run 0 to -9,
    /// and OnInitializeItem maps them to list index 0 to 9.
    /// </summary>
    private void ShowUIRightListData()
    {
        showBlueList.Sort(Compare);

        // More than six fighters: every row is reactivated, since an earlier call may have hidden
        // some, and bound to the first six entries; later entries are bound as the panel scrolls.
        if (showBlueList.Count > MaxItemNum) {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showBlueList.Count;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                itemRights[i].gameObject.SetActive(true);
                itemRights[i].SetData(showBlueList[i]);
                itemRights[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i);
            }
            panelView.ResetPosition();
        }
        else {
            // Six or fewer: rows past the count are hidden, so 4 fighters leave rows 5 and 6
            // hidden, and the wrap callback returns early because the count is below seven.
            myWrap.minIndex = 1 - showBlueList.Count;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                itemRights[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i);
                if (i >= showBlueList.Count)
                {
                    itemRights[i].Hide();
                    continue;
                }
                itemRights[i].SetData(showBlueList[i]);
            }

            panelView.ResetPosition();
        }
    }

    /// <summary>
    /// Wrap callback for the right panel. It acts only after Init and when more than six blue
    /// fighters exist. The number in the row's name picks the slot, so Item_PRecord_3 is
    /// itemRights[2]. A positive realIndex lies above the first entry, so that row is hidden.
    /// Otherwise the absolute realIndex is the list index, and an index past the end leaves the row
    /// untouched.
    /// </summary>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (showBlueList.Count < MaxItemNum + 1 || !bInit)
            return;
        if (go.name.StartsWith("Item_PRecord_"))
        {
            int pos = 0;
            int.TryParse(go.name.Replace("Item_PRecord_", string.Empty), out pos);
            if (realIndex > 0)
            {
                itemRights[pos - 1].gameObject.SetActive(false);
                return;
            }
            int realPos = Mathf.Abs(realIndex);
            if (showBlueList.Count > realPos)
            {
                itemRights[pos - 1].SetData(showBlueList[realPos]);
            }
        }
    }


    /// <summary>
    /// Same layout as the right panel, applied to the red list, the left rows and the left wrap
    /// content.
    /// </summary>
    private void ShowUILeftListData()
    {
        showRedList.Sort(Compare);

        if (showRedList.Count > MaxItemNum)
        {
            myLeftWrap.maxIndex = 0;
            myLeftWrap.minIndex = 1 - showRedList.Count;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                itemLefts[i].gameObject.SetActive(true);
                itemLefts[i].SetData(showRedList[i]);
                itemLefts[i].transform.localPosition = new Vector3(0, -myLeftWrap.itemSize * i);
            }
            panelLeftView.ResetPosition();
        }
        else
        {
            myLeftWrap.minIndex = 1 - showRedList.Count;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                itemLefts[i].transform.localPosition = new Vector3(0, -myLeftWrap.itemSize * i);
                if (i >= showRedList.Count)
                {
                    itemLefts[i].Hide();
                    continue;
                }
                itemLefts[i].SetData(showRedList[i]);
            }

            panelLeftView.ResetPosition();
        }
    }

    /// <summary>
    /// Left-panel counterpart of OnInitializeItem, reading showRedList and itemLefts.
    /// </summary>
    private void OnLeftInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (showRedList.Count < MaxItemNum + 1 || !bInit)
            return;
        if (go.name.StartsWith("Item_PRecord_"))
        {
            int pos = 0;
            int.TryParse(go.name.Replace("Item_PRecord_", string.Empty), out pos);
            if (realIndex > 0)
            {
                itemLefts[pos - 1].gameObject.SetActive(false);
                return;
            }
            int realPos = Mathf.Abs(realIndex);
            if (showRedList.Count > realPos)
            {
                itemLefts[pos - 1].SetData(showRedList[realPos]);
            }
        }
    }
}
