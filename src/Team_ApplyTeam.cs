/*
 * Lists recruiting teams the player can join, filtered by goal. Show builds one filter button per
 * goal after a fixed first button, selects and scrolls to the button for the static wantShowType,
 * and fills the team grid from TeamManager's recommend list. A goal click refilters the list, the
 * create button sends a creation request after checking the goal's room state, and refresh asks
 * the server for a new list at most once per cooldown. The cooldown start is static, so it spans
 * instances, and a repeating LoopOne call clears it when it runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class Team_ApplyTeam : MonoBehaviour
{
    bool bInit;
    UIPanel PanelInfo;
    GameObject Item_TeamInfo;
    UIGrid TeamInfoGrid;
    UIPanel PanelBtn;
    GameObject Item_BtnInfo;
    GameObject labTip;
    UIGrid BtnInfoGrid;
    UIScrollView btnScrollV;
    GameObject btn_CreateTeam;
    GameObject btn_Refurbish;
    GameObject btn_Autowire;

    UILabel labRefurbish;
    /// <summary>
    /// Holds the selected goal type. It is static, so the choice survives closing and reopening.
    /// Both 0 (the default) and 1 (set by the first button) show every team.
    /// </summary>
    public static int wantShowType = 0;
    const int _ClearUpCDTime = 2;
    /// <summary>
    /// Holds the server time of the last refresh request, where 0 means no cooldown is running. It
    /// is static, so a new instance sees a cooldown that an older one started.
    /// </summary>
    static ulong clearUpCDStartTime = 0;
    void InitCompent()
    {

        if (bInit)
        {
            return;
        }
        bInit = true;

        PanelInfo = transform.FindChild("PanelInfo").GetComponent<UIPanel>();
        Item_TeamInfo = PanelInfo.transform.FindChild("Item_TeamInfo").gameObject;
        labTip = PanelInfo.transform.FindChild("_LabTip").gameObject;

        TeamInfoGrid = PanelInfo.transform.FindChild("Grid").GetComponent<UIGrid>();
        PanelBtn = transform.FindChild("PanelBtn").GetComponent<UIPanel>();
        btnScrollV = PanelBtn.transform.GetComponent<UIScrollView>();
        Item_BtnInfo = PanelBtn.transform.FindChild("Item_BtnInfo").gameObject;
        BtnInfoGrid = PanelBtn.transform.FindChild("Grid").GetComponent<UIGrid>();

        btn_CreateTeam = transform.FindChild("btn_CreateTeam").gameObject;
        btn_Refurbish = transform.FindChild("btn_Refurbish").gameObject;
        btn_Autowire = transform.FindChild("btn_Autowire").gameObject;
    }


    public void Show()
    {

        InitCompent();
        // Hides the tip first, and ShowTeam turns it back on only when the filtered list is empty.
        HideBtn();
        ShowBtn();
        ShowTeam(wantShowType);
        gameObject.SetActive(true);
    }

    void HideBtn()
    {
        labTip.SetActive(false);
        btn_Autowire.SetActive(false);
    }

    void ShowBtn()
    {
        List<TeamTargetInfo> TlArr = DataManager.Instance.GetTeamListByLv();
        List<TeamTargetInfo> TlTArr = new List<TeamTargetInfo>();
        for (int i = 0; i < TlArr.Count; i++)
        {
            // Only types above 1 get their own buttons, because type 1 is served by the fixed
            // first button created below.
            if (TlArr[i].Type > 1)
            {
                TlTArr.Add(TlArr[i]);
            }
        }
        int iC = BtnInfoGrid.transform.childCount;
        for (int childIndex = 0; childIndex < iC; childIndex++)
        {
            // Object.Destroy takes effect only at the end of the frame, so the old buttons stay in
            // the grid while the new ones are added after them.
            UnityEngine.Object.Destroy(BtnInfoGrid.transform.GetChild(childIndex).gameObject);
        }
        GameObject TIBtn = UnityEngine.Object.Instantiate(Item_BtnInfo.gameObject);
        TIBtn.transform.parent = BtnInfoGrid.transform;
        TIBtn.transform.localScale = Vector3.one;
        TIBtn.transform.localPosition = Vector3.zero;
        TIBtn.transform.name = "ItemTarget_1";
        TIBtn.transform.FindChild("Label_nobility").GetComponent<UILabel>().text = DataManager.Instance.GetString(530639);
        TIBtn.SetActive(true);

        for (int i = 0; i < TlTArr.Count; i++)
        {
            int index = i;
            TIBtn = UnityEngine.Object.Instantiate(Item_BtnInfo.gameObject);
            TIBtn.transform.parent = BtnInfoGrid.transform;
            TIBtn.transform.localScale = Vector3.one;
            TIBtn.transform.localPosition = Vector3.zero;
            // Each name carries its goal type after the underscore, for example ItemTarget_4, and
            // _OnClick and ShowChickBtn read it back with Split('_').
            TIBtn.transform.name = "ItemTarget_" + TlTArr[index].Type;
            TIBtn.transform.FindChild("Label_nobility").GetComponent<UILabel>().text = TlTArr[index].InfoDes();
            TIBtn.SetActive(true);
        }
        BtnInfoGrid.repositionNow = true;
        ShowChickBtnPos(TlTArr);
        ShowChickBtn();
    }

    void ShowTeam(int type)
    {
        List<TeamRecruit> TempList = new List<TeamRecruit>();
        // Only types above 1 filter. Types 0 and 1 use TeamManager's list object itself, so
        // TempList must not be modified here.
        if (type > 1)
        {
            for (int i = 0; i < TeamManager.Instance.recommendList.Count; i++)
            {
                if (TeamManager.Instance.recommendList[i].rec.rectype == type)
                {

                    TempList.Add(TeamManager.Instance.recommendList[i]);
                }
            }
        }
        else
            TempList = TeamManager.Instance.recommendList;

        int iC = TeamInfoGrid.transform.childCount;
        for (int i = 0; i < iC; i++)
        {
            UnityEngine.Object.Destroy(TeamInfoGrid.transform.GetChild(i).gameObject);
        }
        labTip.transform.localPosition = new Vector3(129f, 17f, 0f);
        // The tip shows only for an empty result, for example type 3 when no recommended team has
        // rectype 3.
        labTip.SetActive(TempList.Count == 0);
        for (int i = 0; i < TempList.Count; i++)
        {
            GameObject TInfo = UnityEngine.Object.Instantiate(Item_TeamInfo.gameObject);
            TInfo.transform.parent = TeamInfoGrid.transform;
            TInfo.transform.localScale = Vector3.one;
            TInfo.transform.localPosition = Vector3.zero;
            TInfo.transform.GetComponent<Item_AppTInfo>().SetData(TempList[i]);
            TInfo.SetActive(true);
        }
        TeamInfoGrid.repositionNow = true;
    }

    void ShowChickBtn()
    {
        int iCount = BtnInfoGrid.transform.childCount;
        if (wantShowType == 0)
        {
            // The last child named ItemTarget_1 is the newly created "all" button.
            for (int i = iCount - 1; i >= 0; i--)
            {
                if (BtnInfoGrid.transform.GetChild(i).name == "ItemTarget_1")
                {
                    BtnInfoGrid.transform.GetChild(i).GetComponent<UIToggle>().value = true;
                    return;
                }
            }
            return;
        }
        for (int i = 0; i < iCount; i++)
        {
            string[] sArr = BtnInfoGrid.transform.GetChild(i).name.Split('_');
            int iid = int.Parse(sArr[1]);
            if (iid == wantShowType)
            {
                BtnInfoGrid.transform.GetChild(i).GetComponent<UIToggle>().value = true;
            }
        }
    }

    /// <summary>
    /// Scrolls the goal list so the chosen button is visible. buttonPos is the position counting the
    /// "all" button as 1: the goal at i = 5 gives buttonPos 7, so the panel shifts 56 + 1*100 = 156 up.
    /// </summary>
    void ShowChickBtnPos(List<TeamTargetInfo> Sl)
    {
        // buttonPos stays 0 when no goal matches, as with wantShowType 0 or 1, and then the panel
        // resets to its top.
        int buttonPos = 0;
        for (int i = 0; i < Sl.Count; i++)
        {
            if (Sl[i].Type == wantShowType)
                buttonPos = i + 2;
        }
        if (buttonPos > 5)
        {
            // Position and clipOffset move by the same amount in opposite directions, so the clip
            // window stays put while the content scrolls.
            PanelBtn.transform.localPosition = new Vector3(0f, 56 + (buttonPos - 6) * 100, 0f);
            PanelBtn.clipOffset = new Vector2(0f, -(56 + (buttonPos - 6) * 100));
        }
        else
        {
            PanelBtn.transform.localPosition = Vector3.zero;
            PanelBtn.clipOffset = Vector2.zero;
        }
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void _OnClick(string name)
    {

        // Goal buttons are handled here by their name prefix, and no case in the switch below
        // matches them. wantShowType is updated before the refill, so a later create uses the goal
        // chosen here.
        if (name.StartsWith("ItemTarget"))
        {
            string[] sArr = name.Split('_');
            int iType = int.Parse(sArr[1]);
            wantShowType = iType;
            ShowTeam(iType);
        }
        switch (name)
        {
            case "btn_CreateTeam":
                {
                    TeamTargetInfo TargetData = new TeamTargetInfo();
                    // With no goal chosen, a team for goal type 1 is created at once, and the room
                    // checks below are skipped.
                    if (wantShowType == 0)
                    {
                        TargetData = DataManager.Instance.GetTeamInfoByType(1);
                        MSGC2S_CREATETEAM msg = new MSGC2S_CREATETEAM();
                        msg.rectype = TargetData.Type;
                        msg.minlevel = (uint)TargetData.CurrTeamMinLv();
                        msg.maxlevel = (uint)TargetData.CurrTeamMaxLv();
                        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                        Hide();
                        return;
                    }
                    TargetData = DataManager.Instance.GetTeamInfoByType(wantShowType);
                    Room_List room = DataManager.Instance.GetRoom_ListInfo(TargetData.RoomIndex);
                    ActiveInfo activeInfo = ActiveManager.Instance.GetActiveByID(TargetData.ActiveID);
                    // Creation is blocked with tip 531066 when the goal's room, or its copy entry
                    // if no room exists, has GetRoomNumState 1. An activity whose btnState is 4
                    // lifts the block. For example, room state 1 with no activity shows the tip,
                    // while room state 1 with activity state 4 still sends. With neither a room
                    // nor a copy entry, the request is sent.
                    if (room == null)
                    {
                        AcCopyInfo copyInfo = DataManager.Instance.GetAcCopyinfoByID(TargetData.RoomIndex);
                        if (copyInfo != null)
                        {
                            if (activeInfo != null)
                            {
                                if (activeInfo.btnState != 4)
                                {
                                    if (copyInfo.GetRoomNumState == 1)
                                    {
                                        UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(531066));
                                        return;
                                    }
                                }
                            }
                            else if (copyInfo.GetRoomNumState == 1)
                            {
                                UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(531066));
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (activeInfo != null)
                        {
                            if (activeInfo.btnState != 4)
                            {
                                if (room.GetRoomNumState == 1)
                                {
                                    UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(531066));
                                    return;
                                }
                            }
                        }
                        else if (room.GetRoomNumState == 1)
                        {
                            UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(531066));
                            return;
                        }
                    }

                    if (TargetData != null)
                    {
                        MSGC2S_CREATETEAM msg1 = new MSGC2S_CREATETEAM();
                        msg1.rectype = TargetData.Type;
                        msg1.minlevel = (uint)TargetData.CurrTeamMinLv();
                        msg1.maxlevel = (uint)TargetData.CurrTeamMaxLv();
                        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg1));
                        Hide();
                    }
                } break;
            case "btn_Refurbish":
                {
                    TrySortOut();
                }
                break;
            //暂时隐藏自动队伍系统
            case "btn_Autowire": break;
            case "btn_CloseApply": Hide(); break;
        }
    }

    void TrySortOut()
    {
        // Elapsed time is divided by 1000 and truncated. With a start of 10000, a server time of
        // 11500 gives 2 - 1 = 1 and blocks the request, while 12000 gives 0 and lets it through.
        int iLastTime = _ClearUpCDTime - (int)((Global.ServerTime - clearUpCDStartTime) / 1000);
        if (iLastTime <= 0)
        {
            MSGC2S_TEAMRECQUEST msg = new MSGC2S_TEAMRECQUEST();
            NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            // The start time is set right after sending, and LoopOne then polls once a second to
            // end the cooldown.
            clearUpCDStartTime = Global.ServerTime;
            InvokeRepeating("LoopOne", 0, 1);
        }
    }
    void UpdateClearUpCD()
    {
        int iLastTime = _ClearUpCDTime - (int)((Global.ServerTime - clearUpCDStartTime) / 1000);
        iLastTime = iLastTime > 99 ? 99 : iLastTime;
        // When the cooldown ends, the start resets to 0 and polling stops. The polling is invoked
        // by the string "LoopOne", so renaming that method stops it being found.
        if (iLastTime <= 0)
        {
            clearUpCDStartTime = 0;
            CancelInvoke("LoopOne");
        }
    }

    void Start()
    {
        // A fresh instance resumes polling for a cooldown started elsewhere, and CancelInvoke
        // first keeps only one repeat running.
        if (clearUpCDStartTime > 0)
        {
            CancelInvoke("LoopOne");
            InvokeRepeating("LoopOne", 0.1f, 1);
        }
    }

    void LoopOne()
    {
        if (clearUpCDStartTime > 0)
            UpdateClearUpCD();
    }

    /// <summary>
    /// Resets the static cooldown so the next refresh is allowed at once. A running LoopOne is not
    /// cancelled and just idles because of its check.
    /// </summary>
    public static void ClearOnEnter()
    {
        clearUpCDStartTime = 0;
    }
}
