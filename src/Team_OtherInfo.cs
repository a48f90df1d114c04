/*
 * Drives a team sub-window with five modes: choosing a team target, handling join applications,
 * and inviting friends, nearby players or guild members. SetDate is the entry point; it lazily
 * binds child widgets, hides every sub-panel, then lets ShowTitle set the title and rebuild the
 * one panel the mode needs. In target mode, the player picks a target row and adjusts the min and
 * max level inputs, both checked against system limits by CheckMinAndMax. Confirming either stores
 * a local team target or sends a change request, then hides the window. Two static flags let other
 * code request refreshes that FixedUpdate consumes once each.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Team_OtherInfo : MonoBehaviour
{
    /// <summary>
    /// Guards InitCompent so the FindChild lookups run only once per instance.
    /// </summary>
    private bool bInit;
    private UIPanel PanelInvite;
    private UIPanel PanelTarget;
    private GameObject UITarget;
    private GameObject UIApply;
    private UILabel labTitle;
    private UIToggle Check_Set;
    private GameObject AiInfo;
    private UIGrid AuG;
    private GameObject TiInfo;
    private UIGrid TuG;
    private UIInput labMin;
    private UIInput labMax;
    private GameObject objInvite;
    private UIGrid IuG;
    private UILabel LabTime;
    /// <summary>
    /// Target row currently selected; ShowTargetLv or the saved team target sets it, and Hide sets
    /// it to null.
    /// </summary>
    private TeamTargetInfo choiceInfo = new TeamTargetInfo();
    public ETeamOtherType currType;
    /// <summary>
    /// Target type sent on confirm; 0 is the default target selected when nothing else applies.
    /// </summary>
    private int choiceRectype;
    /// <summary>
    /// Set from outside to ask FixedUpdate to re-sync the auto-agree toggle; static, so it is
    /// shared by every instance.
    /// </summary>
    public static bool bReflApply;
    /// <summary>
    /// Set from outside to ask FixedUpdate to re-lay out the applicant grid and flag the admin
    /// view's tip refresh.
    /// </summary>
    public static bool bRefAns;

    /// <summary>
    /// Binds the widget fields by hierarchy path; every other method that touches these fields
    /// depends on this having run first.
    /// </summary>
    void InitCompent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        PanelInvite = transform.FindChild("PanelInvite").GetComponent<UIPanel>();
        PanelTarget = transform.FindChild("PanelTarget").GetComponent<UIPanel>();
        UITarget = transform.FindChild("UITarget").gameObject;
        labTitle = transform.FindChild("Lab_Title").GetComponent<UILabel>();
        UIApply = transform.FindChild("UIApply").gameObject;

        objInvite = PanelInvite.transform.FindChild("Item_TeamInfo").gameObject;
        IuG = PanelInvite.transform.FindChild("Grid").GetComponent<UIGrid>();

        AiInfo = UIApply.transform.FindChild("PanelApply/Item_TeamInfo").gameObject;
        AuG = UIApply.transform.FindChild("PanelApply/Grid").GetComponent<UIGrid>();
        Check_Set = UIApply.transform.FindChild("Check_Set").GetComponent<UIToggle>();
        TiInfo = PanelTarget.transform.FindChild("Item_TeamInfo").gameObject;
        TuG = PanelTarget.transform.FindChild("Grid").GetComponent<UIGrid>();

        labMin = UITarget.transform.FindChild("InputTop").GetComponent<UIInput>();
        labMax = UITarget.transform.FindChild("InputBot").GetComponent<UIInput>();
        LabTime = UITarget.transform.FindChild("InviteFrame/LabTime").GetComponent<UILabel>();
    }

    /// <summary>
    /// Must call InitCompent before HideAll, because the panel fields are null until bound.
    /// </summary>
    public void SetDate(ETeamOtherType eType)
    {
        InitCompent();
        HideAll();
        currType = eType;
        ShowTitle(eType);
        gameObject.SetActive(true);
    }

    void HideAll()
    {
        PanelInvite.gameObject.SetActive(false);
        PanelTarget.gameObject.SetActive(false);
        UITarget.SetActive(false);
        UIApply.SetActive(false);
    }

    /// <summary>
    /// The three invite modes share PanelInvite and differ only in the list type passed to
    /// ShowInvite (3, 4 or 5); unknown types leave every panel hidden but still show the window.
    /// </summary>
    void ShowTitle(ETeamOtherType eType)
    {
        switch (eType)
        {
            case ETeamOtherType.ETEAM_TARGET:
			labTitle.text = UnitySingleton<DataManager>.Instance.GetString(530607);
                ShowTarget();
                PanelTarget.gameObject.SetActive(true);
                UITarget.SetActive(true);
                break;
            case ETeamOtherType.ETEAM_APPLY:
			labTitle.text = UnitySingleton<DataManager>.Instance.GetString(530601);
                ShowApply();
                UIApply.SetActive(true);
                break;
            case ETeamOtherType.ETEAM_FRIEND:
			labTitle.text = UnitySingleton<DataManager>.Instance.GetString(530612);
                ShowInvite(3);
                PanelInvite.gameObject.SetActive(true);
                break;
            case ETeamOtherType.ETEAM_NEARBY:
			labTitle.text = UnitySingleton<DataManager>.Instance.GetString(530613);
                ShowInvite(4);
                PanelInvite.gameObject.SetActive(true);
                break;
            case ETeamOtherType.ETEAM_GUILD:
			labTitle.text = UnitySingleton<DataManager>.Instance.GetString(530614);
                ShowInvite(5);
                PanelInvite.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Builds the selectable target rows, then restores the team's saved target if it is still
    /// listed, else selects the default type 0.
    /// </summary>
    void ShowTarget()
    {
        List<TeamTargetInfo> teamListData = UnitySingleton<DataManager>.Instance.GetTeamListByLv();
        // On map 401, rows of Type 1 are dropped; the i-- keeps the index on the element that
        // shifted into the removed slot.
        if (SceneManager.CurMapID == 401u)
        {
            for (int i = 0; i < teamListData.Count; i++)
            {
                if (teamListData[i].Type == 1)
                {
                    teamListData.RemoveAt(i);
                    i--;
                }
            }
        }
        // Rows with limitDes 0 have no time limit and are always kept; timed rows are checked slot
        // by slot against server UTC time.
        for (int i = 0; i < teamListData.Count; i++)
        {
            TeamTargetInfo info = teamListData[i];
            if (info.limitDes == 0)
            {
                continue;
            }
            for (int j = 0; j < info.time.timeinfo.Count; j++)
            {
                TimeInfo timeInfo = info.time.timeinfo[j];
                // A slot with Week, Hour and Min all -1, a slot for another weekday, or a slot for
                // today with no hour and minute is skipped, so none of these can remove the row.
                if (timeInfo.Week == -1 && timeInfo.Hour == -1 && timeInfo.Min == -1)
                {
                    continue;
                }
                DateTime serverDatetime = Helper.GetServerUTCTime();
                if (timeInfo.Week != -1 && (int)serverDatetime.DayOfWeek != timeInfo.Week)
                {
                    continue;
                }
                if (timeInfo.Week == (int)serverDatetime.DayOfWeek && timeInfo.Hour == -1 && timeInfo.Min == -1)
                {
                    continue;
                }
                // Builds today's date at the slot's hour and minute; timeSec is that time minus
                // now. For example, with the slot at 20:00, now 20:10 and LastTime 1800, timeSec
                // is -600 and 600 < 1800, so the slot is open and is skipped.
                DateTime timeInterVal = new DateTime(serverDatetime.Year, serverDatetime.Month, serverDatetime.Day, timeInfo.Hour,
                    timeInfo.Min, 0);
                int timeSec = (int)timeInterVal.Subtract(serverDatetime).TotalSeconds;
                if (timeSec < 0 && Mathf.Abs(timeSec) < info.LastTime)
                {
                    continue;
                }
                // The first slot that is not currently open removes the row; break stops checking
                // its other slots, and i-- compensates for the removal.
                teamListData.RemoveAt(i);
                i--;
                break;
            }
        }
        // Destroy is deferred until the end of the frame, so the old children still count. The new
        // rows are appended after them, which is why the first new row sits at index tuCount.
        int tuCount = TuG.transform.childCount;
        for (int i = 0; i < tuCount; i++)
        {
            UnityEngine.Object.Destroy(TuG.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < teamListData.Count; i++)
        {
            GameObject go = UnityEngine.Object.Instantiate(TiInfo.gameObject);
            go.transform.parent = TuG.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            // The row name encodes the target type after an underscore; _OnClick and the restore
            // loop below parse it back with Split('_').
            go.transform.name = "ItemTarget_" + teamListData[i].Type.ToString();
            go.transform.FindChild("Label_nobility").GetComponent<UILabel>().text = teamListData[i].InfoDes();
            

            go.SetActive(true);
        }
        TuG.repositionNow = true;
        if (null == UnitySingleton<TeamManager>.Instance.teamTargetInfo)
        {
            ShowTargetLv(0);
            // Selects the first newly created row; with type 0 it is taken to be the default
            // target.
            TuG.transform.GetChild(tuCount).transform.GetComponent<UIToggle>().value = true;
        }
        else
        {
            TeamDetailsInfo tinfo = UnitySingleton<TeamManager>.Instance.teamTargetInfo;


            TeamTargetInfo pinfo = UnitySingleton<DataManager>.Instance.GetTeamInfoByType(tinfo.TeamRectype);
            bool isContain = false;
            // Checks that the saved target type survived the filtering above before restoring it.
            for (int i = 0; i < teamListData.Count; i++)
            {
                if (teamListData[i].Type == tinfo.TeamRectype)
                {
                    isContain = true;
                }
            }
            if (isContain)
            {
                choiceInfo = pinfo;
                // Restores the team's own level range instead of the recommended values
                // ShowTargetLv would compute.
                labMin.value = tinfo.Minlevel.ToString();
                labMax.value = tinfo.Maxlevel.ToString();
                choiceRectype = tinfo.TeamRectype;
                for (int i = 0; i < TuG.transform.childCount; i++)
                {
                    string[] name = TuG.transform.GetChild(i).name.Split('_');
                    int type = int.Parse(name[1]);
                    if (choiceInfo.Type == type)
                    {
                        TuG.transform.GetChild(i).transform.GetComponent<UIToggle>().value = true;
                    }
                }
            }
            else
            {
                ShowTargetLv(0);
                TuG.transform.GetChild(tuCount).transform.GetComponent<UIToggle>().value = true;
            }
        }
    }
    /// <summary>
    /// Makes the given type the current choice and fills the time label and the level inputs. A
    /// non-positive MinRecoDelta or MaxRecoDelta means the fixed limit is used; otherwise the value
    /// comes from the row's current-team level calculation.
    /// </summary>
    void ShowTargetLv(int type)
    {
        TeamTargetInfo info = UnitySingleton<DataManager>.Instance.GetTeamInfoByType(type);
        choiceInfo = info;
        LabTime.text = info.limitDes != 0 ? UnitySingleton<DataManager>.Instance.GetString(info.limitDes) : string.Empty;
        int mainLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
  
        if (info.MinRecoDelta <= 0)
        {
            labMin.value = info.LevelMinLimit.ToString();
        }
        else
        {
            labMin.value = info.CurrTeamMinLv().ToString();
        }
        if (info.MaxRecoDelta <= 0)
        {
            labMax.value = info.LevelMaxLimit.ToString();
        }
        else
        {
            labMax.value = info.CurrTeamMaxLv().ToString();
        }
        choiceRectype = type;
    }

    /// <summary>
    /// With type 0, raises choicelv to the system minimum level; with any other type, lowers it to
    /// the system maximum. For example, with a maximum of 80, type 1 and choicelv 95 returns "80".
    /// </summary>
    string CheckTargetReasonable(int type, int choicelv)
    {

        if (type == 0)
        {
            int minDataLv = UnitySingleton<DataManager>.Instance.GetTeamSysMinLv();
            if (choicelv < minDataLv)
            {
                return minDataLv.ToString();
            }
            return choicelv.ToString();
        }
        else
        {
            int maxDataLv = UnitySingleton<DataManager>.Instance.GetTeamSysMaxLv();
            if (choicelv > maxDataLv)
            {
                return maxDataLv.ToString();
            }
            return choicelv.ToString();
        }
    }

	//判断输入的最高和最低是否满足最高和最低条件
    bool CheckMinAndMax()
    {
        // Each failing check shows its own tip and returns at once, so at most one tip appears per
        // call.
        if (int.Parse(labMin.value) < UnitySingleton<DataManager>.Instance.GetTeamSysMinLv())
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,
                string.Format(UnitySingleton<DataManager>.Instance.GetString(530651), UnitySingleton<DataManager>.Instance.GetTeamSysMinLv()));
            return false;

        }

        if (int.Parse(labMax.value) > UnitySingleton<DataManager>.Instance.GetTeamSysMaxLv())
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,
                string.Format(UnitySingleton<DataManager>.Instance.GetString(530652), UnitySingleton<DataManager>.Instance.GetTeamSysMaxLv()));
            return false;

        }
        // Checked last, so min greater than max is reported only once both bounds are inside the
        // system range.
        if (int.Parse(labMax.value) < int.Parse(labMin.value))
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,
                UnitySingleton<DataManager>.Instance.GetString(530653));
            return false;
        }
        return true;
    }

	//玩家点击确定按钮后判断最高等级最低等级输入是否正确
    void SendSureTeam()
    {
        if (CheckMinAndMax())
        {
            SureThisTarget();
        }
    }

    /// <summary>
    /// The toggle mirrors TeamApplyKey == 1. The applicant grid is rebuilt from
    /// TeamManager.teamquest, one row per request.
    /// </summary>
    void ShowApply()
    {
        Check_Set.value = false;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.TeamApplyKey == 1)
            Check_Set.value = true;
        int auCount = AuG.transform.childCount;
        for (int i = 0; i < auCount; i++)
        {
            UnityEngine.Object.Destroy(AuG.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < UnitySingleton<TeamManager>.Instance.teamquest.Count; i++)
        {
            GameObject go = UnityEngine.Object.Instantiate(AiInfo.gameObject);
            go.transform.parent = AuG.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            Item_ApplyPlayer qa = go.transform.GetComponent<Item_ApplyPlayer>();
            qa.SetData(UnitySingleton<TeamManager>.Instance.teamquest[i]);
        }
        // Re-activates the grid because btn_Clear deactivates it.
        AuG.gameObject.SetActive(true);
        AuG.repositionNow = true;
    }


    /// <summary>
    /// Rebuilds the invite list for the given type, then resets the panel's position and clip
    /// offset so the list shows from its start.
    /// </summary>
    void ShowInvite(int type)
    {
        List<InviteTeamNeedData> mateListData = UnitySingleton<TeamManager>.Instance.GetCanInvListbytype(type);
        int iuCount = IuG.transform.childCount;
        for (int i = 0; i < iuCount; i++)
        {
            UnityEngine.Object.Destroy(IuG.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < mateListData.Count; i++)
        {
            GameObject go = UnityEngine.Object.Instantiate(objInvite.gameObject);
            go.transform.parent = IuG.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            Team_InviteTeammate inviteInfo = go.transform.GetComponent<Team_InviteTeammate>();
            inviteInfo.SetMateInfo(mateListData[i]);
        }
        IuG.repositionNow = true;
        PanelInvite.transform.localPosition = Vector3.zero;
        PanelInvite.clipOffset = Vector2.zero;
    }

	/// <summary>
	/// Consumes each static flag once. InitCompent is called because a flag may arrive before
	/// SetDate has bound the widgets.
	/// </summary>
	void FixedUpdate()
    {
        if (bReflApply)
        {
            bReflApply = false;
            InitCompent();
            // Re-syncs the toggle from player state after the server changes TeamApplyKey.
            Check_Set.value = UnitySingleton<PlayerManager>.Instance.MainPlayer.TeamApplyKey == 1 ? true : false;
        }
        if (bRefAns)
        {
            bRefAns = false;
            InitCompent();
            UITeamAdmin.bRefreTip = true;
            AuG.repositionNow = true;
        }
    }


    /// <summary>
    /// Clears the mode and selection so the next SetDate starts fresh.
    /// </summary>
    public void Hide()
    {
        currType = ETeamOtherType.ETEAM_NULL;
        choiceRectype = 0;
        choiceInfo = null;
        gameObject.SetActive(false);
    }

    void SureThisTarget()
    {
        // With no saved target or no members, the target is only stored locally and the admin view
        // is flagged to refresh. Otherwise a target-change message goes to the server.
        if (null == UnitySingleton<TeamManager>.Instance.teamTargetInfo || UnitySingleton<TeamManager>.Instance.teamMember.Count <= 0)
        {
            //创建队伍
            TeamDetailsInfo temp = new TeamDetailsInfo();
            // uint.Parse relies on CheckMinAndMax having already accepted both inputs as integers
            // within the system range.
            temp.UpdateData(choiceRectype, uint.Parse(labMin.value), uint.Parse(labMax.value));
            UnitySingleton<TeamManager>.Instance.teamTargetInfo = temp;
            UITeamAdmin.bRefreshTar = true;
        }
        else
        {
            //修改队伍
            MSGC2S_SETTARGETTYPE sendInfo = new MSGC2S_SETTARGETTYPE();
            sendInfo.rectype = choiceRectype;
            sendInfo.minlevel = uint.Parse(labMin.value);
            sendInfo.maxlevel = uint.Parse(labMax.value);
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendInfo));
        }
        // Runs on both branches, so confirming always closes the window.
        Hide();
    }

    /// <summary>
    /// Receives the clicked widget's name. Target rows are matched by prefix before the switch, so
    /// their names fall through it with no case matching.
    /// </summary>
    public void _OnClick(string name)
    {
        if (name.StartsWith("ItemTarget"))
        {
            string[] str = name.Split('_');
            int type = int.Parse(str[1]);
            ShowTargetLv(type);
            // Looks the row up by its full name to set its toggle.
            TuG.transform.FindChild(name).GetComponent<UIToggle>().value = true;
        }
        switch (name)
        {

            case "btn_Close":
                Hide();
                break;
            case "btn_Clear":
                // Clears the pending requests in TeamManager and hides the grid instead of
                // destroying its rows; ShowApply rebuilds them on the next open.
                UnitySingleton<TeamManager>.Instance.ClearTeamquest();
                AuG.gameObject.SetActive(false);
                break;
            // Each of the four step buttons works the same way: it acts only when the current
            // values are valid, changes its bound by one, and reverts the step if the new values
            // fail. For example, with a system minimum of 10 and min at 10, minus gives 9, the
            // check fails with a tip, and min returns to 10.
            case "btnTopMinus":
                if (CheckMinAndMax())
                {
                    int cur = int.Parse(labMin.value);
                    cur--;
                    labMin.value = cur.ToString();
                    if (!CheckMinAndMax())
                    {
                        int ao = int.Parse(labMin.value);
                        ao++;
                        labMin.value = ao.ToString();
                    }
                }
                break;
            case "btnTopAdd":
                if (CheckMinAndMax())
                {
                    int cur = int.Parse(labMin.value);
                    cur++;
                    labMin.value = cur.ToString();
                    if (!CheckMinAndMax())
                    {
                        int ao = int.Parse(labMin.value);
                        ao--;
                        labMin.value = ao.ToString();
                    }
                }
                break;
            // Same step-and-revert pattern applied to the max input; lowering it below min also
            // fails the check and is reverted.
            case "btnBotMinus":
                if (CheckMinAndMax())
                {
                    int cur = int.Parse(labMax.value);
                    cur--;
                    labMax.value = cur.ToString();
                    if (!CheckMinAndMax())
                    {
                        int ao = int.Parse(labMax.value);
                        ao++;
                        labMax.value = ao.ToString();
                    }
                }
                break;
            case "btnBotAdd":
                if (CheckMinAndMax())
                {
                    int cur = int.Parse(labMax.value);
                    cur++;
                    labMax.value = cur.ToString();
                    if (!CheckMinAndMax())
                    {
                        int ao = int.Parse(labMax.value);
                        ao--;
                        labMax.value = ao.ToString();
                    }
                }
                break;

            case "btn_Sure":
                SendSureTeam();
                break;
            // Sends the auto-agree request with no payload; the toggle is re-synced later through
            // bReflApply.
            case "Check_Set":
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(new MSGC2S_AUTOAGREEJOINTEAM()));
                break;
        }
    }
}
