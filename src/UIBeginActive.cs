/*
 * Hosts four sub-panels (party, gift, elder contract, four word) behind one row of first-level
 * buttons and shows at most one at a time. Show clears the current type, builds or refreshes the
 * second-level party and elder buttons, and updates the red tips. It then opens the panel
 * requested through wanShowUI, or else the first one whose activity is available, and hides the
 * window when none is. Switching goes through ShowByType, which hides the other panels and moves
 * the two check markers. The party panel itself is shown only from FixedUpdate, using the shared
 * static msg, when bMsg or UpdateFlag is raised; clicks arrive by button name in _OnClick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIBeginActive : UIWindow
{
    /// <summary>
    /// Panel requested from outside before the window opens; _SetUIData uses it once in place of
    /// the automatic choice and then resets it to NULL.
    /// </summary>
    public static UIBEGINACTIVE_TYPE wanShowUI = UIBEGINACTIVE_TYPE.NULL;

    /// <summary>
    /// Panel now shown; ShowByType returns early when asked for this same type, which is why Show
    /// resets it to NULL before choosing.
    /// </summary>
    public UIBEGINACTIVE_TYPE curShowUIType;

    /// <summary>
    /// First-level buttons under Panel_btn/Tabel, keyed by object name; SetBtn adds only names not
    /// yet present.
    /// </summary>
    private Dictionary<string, Transform> FBtnCheckList = new Dictionary<string, Transform>();
    /// <summary>
    /// Keyed by "SecondPartyBtn_&lt;id&gt;" (and "SecondElderBtn_&lt;id&gt;" below), so each
    /// reopening finds and refreshes the same clone instead of instantiating another.
    /// </summary>
    private Dictionary<string, Transform> PartySBCheckList = new Dictionary<string, Transform>();
    private Dictionary<string, Transform> ElderSBCheckList = new Dictionary<string, Transform>();

    /// <summary>
    /// Marker placed under the selected first-level button by SetCheckPos; secondCheck marks the
    /// selected sub-button via SetSecCheckPos.
    /// </summary>
    Transform firstCheck;
    Transform secondCheck;

    Transform obTogBeginParty;
    Transform obTogViiGift;
    Transform obTogElderContract;
    Transform obTogfourWord;

    UIPanel btnPanel;
    UITable btnTabel;
    /// <summary>
    /// Template cloned once per configured party id by SetBtn; SecondElderBtn plays the same role
    /// for elder entries.
    /// </summary>
    GameObject SecondPartyBtn;
    /// <summary>
    /// Container the party sub-buttons are parented to; SetPartyBtnPos opens or collapses it.
    /// </summary>
    Transform btnPartyTween;
    GameObject SecondElderBtn;
    Transform btnElderTween;

    //开服活动系列的数据 开服系列的界面 全服竞速 全服比拼 等界面在这里

    public static int CurrActiveNum = 3;

    /// <summary>
    /// Party activity id last queried; 0 means none chosen yet, so ShowByType derives it from the
    /// server start day. Hide resets it to 0.
    /// </summary>
    public static int todayActiveID = 0;

    //开服活动系列
    bool bInit = false;

    /// <summary>
    /// Looks up every child object and sub-panel once; bInit stops later calls from repeating the
    /// lookups. The paths are fixed, so a renamed child makes FindChild return null and the
    /// following GetComponent or gameObject access throws.
    /// </summary>
    private void Init()
    {
        if (bInit)
            return;
        bInit = true;

        firstCheck = transform.FindChild("Checkmark_f");
        secondCheck = transform.FindChild("Checkmark_s");

        btnPanel = transform.FindChild("Panel_btn").GetComponent<UIPanel>();
        btnTabel = btnPanel.transform.FindChild("Tabel").GetComponent<UITable>();
        obTogBeginParty = btnTabel.transform.FindChild("btn_Party");
        obTogViiGift = btnTabel.transform.FindChild("btn_Gift");
        obTogElderContract = btnTabel.transform.FindChild("btn_Elder");
        obTogfourWord = btnTabel.transform.FindChild("btn_FourWord");

        btnPartyTween = transform.FindChild("Panel_btn/Tabel/btn_Party/Tween");
        SecondPartyBtn = transform.FindChild("Panel_btn/Tabel/btn_Party/SecondPartyBtn").gameObject;
        // Red-tip objects for the four first-level buttons, toggled by CheckBtnRedTip.
        objParActRedTip = transform.FindChild("Panel_btn/Tabel/btn_Party/RedTip").gameObject;
        objBegGifRedTip = transform.FindChild("Panel_btn/Tabel/btn_Gift/RedTip").gameObject;
        objEldActRedTip = transform.FindChild("Panel_btn/Tabel/btn_Elder/RedTip").gameObject;
        objFouWorRedTip = transform.FindChild("Panel_btn/Tabel/btn_FourWord/RedTip").gameObject;

        btnElderTween = transform.FindChild("Panel_btn/Tabel/btn_Elder/Tween");
        SecondElderBtn = transform.FindChild("Panel_btn/Tabel/btn_Elder/SecondElderBtn").gameObject;

        uiPartyActive = transform.FindChild("UIPartyActive").GetComponent<UIPartyActive>();
        uiElderActive = transform.FindChild("UIElderActive").GetComponent<UIElderActive>();
        uiBeginGift = transform.FindChild("UIBeginGift").GetComponent<UIBeginGift>();
        uiFourWord = transform.FindChild("UIFourWord").GetComponent<UIFourWord>();
    }

    public override void InitUI()
    {
        // Init runs before the base call so the cached references already exist when the base
        // initialization runs.
        Init();
        base.InitUI();
    }

    public override void Show()
    {
        base.Show();
        // Reset so ShowByType does not skip the panel chosen below when it matches the one shown
        // before the last Hide.
        curShowUIType = UIBEGINACTIVE_TYPE.NULL;
        SetBtn();
        CheckBtnRedTip();
        _SetUIData();
    }

    public override void Hide()
    {
        // Forgetting the chosen party id makes the next opening recompute it from the start day
        // rather than reopening the last clicked activity.
        todayActiveID = 0;
        uiFourWord.Hide();
        uiPartyActive.Hide();
        uiElderActive.Hide();
        uiBeginGift.Hide();
        base.Hide();
    }

    /// <summary>
    /// Shared with code outside this class: bMsg and UpdateFlag both lead to
    /// uiPartyActive.Show(msg), UpdateRedTip leads to CheckBtnRedTip.
    /// </summary>
    public static MSGS2C_BEGINACT_INFO msg = new MSGS2C_BEGINACT_INFO();
    public static bool bMsg = false;
    public static bool UpdateFlag = false;
    public static bool UpdateRedTip = false;

    /// <summary>
    /// Polls the static flags each fixed step and clears each before acting, so a raised flag is
    /// handled once; with bMsg and UpdateFlag raised in the same step the party panel is shown
    /// twice.
    /// </summary>
    void FixedUpdate()
    {
        if (bMsg)
        {
            bMsg = false;
            uiPartyActive.Show(msg);
        }

        if (UpdateFlag)
        {
            UpdateFlag = false;
            uiPartyActive.Show(msg);

        }

        if (UpdateRedTip)
        {
            UpdateRedTip = false;
            CheckBtnRedTip();
        }
    }

    #region 数据

    /// <summary>
    /// Builds or refreshes one sub-button per configured party and elder entry, stacked 65 units
    /// apart: the third party entry (i = 2) sits at local y = -130 under btnPartyTween. A null
    /// party list returns before the elder buttons and FBtnCheckList are handled.
    /// </summary>
    private void SetBtn()
    {
        ActivePartyInfo OpenserverParty = DataManager.Instance.BeginActiveConfig.PartyInfoList;
        if (OpenserverParty == null)
            return;
        for (int i = 0; i < OpenserverParty.ApPartyInfoList.Count; i++)
        {
            string partyBtnName = "SecondPartyBtn_" + OpenserverParty.ApPartyInfoList[i].id;
            GameObject tempSecondBtn = PartySBCheckList.ContainsKey(partyBtnName) ? PartySBCheckList[partyBtnName].gameObject : GameObject.Instantiate(SecondPartyBtn);
            tempSecondBtn.transform.parent = btnPartyTween;
            tempSecondBtn.transform.localScale = Vector3.one;
            tempSecondBtn.transform.localPosition = new Vector3(0, -65 * i, 0);
            tempSecondBtn.name = "SecondPartyBtn_" + OpenserverParty.ApPartyInfoList[i].id;
            tempSecondBtn.transform.FindChild("Lab_Name").GetComponent<UILabel>().text = DataManager.Instance.GetString(OpenserverParty.ApPartyInfoList[i].StringID);
            // Lock is shown while GetOpenState reports the entry not open for the current server
            // start day.
            tempSecondBtn.transform.FindChild("lock").gameObject.SetActive(!(OpenserverParty.ApPartyInfoList[i].GetOpenState(DataManager.Instance.nStartServerDay)));
            tempSecondBtn.transform.FindChild("RedTip").gameObject.SetActive(UIPartyActive.GetRedTipByID(OpenserverParty.ApPartyInfoList[i].id) == 1);

            // Show calls this on every opening; a button already in the map is reused and
            // refreshed instead of being cloned again.
            if (!PartySBCheckList.ContainsKey(tempSecondBtn.name))
            {
                PartySBCheckList.Add(tempSecondBtn.name, tempSecondBtn.transform);
            }
        }

        ActiveElderInfo ElderList = DataManager.Instance.BeginActiveConfig.ElderInfoList;
        if (ElderList == null)
            return;
        for (int i = 0; i < ElderList.AeElderInfoList.Count; i++)
        {
            string elderBtnName = "SecondElderBtn_" + ElderList.AeElderInfoList[i].id;
            GameObject tempSecondBtn = ElderSBCheckList.ContainsKey(elderBtnName) ? ElderSBCheckList[elderBtnName].gameObject : GameObject.Instantiate(SecondElderBtn);
            tempSecondBtn.transform.parent = btnElderTween;
            tempSecondBtn.transform.localScale = Vector3.one;
            tempSecondBtn.transform.localPosition = new Vector3(0, -65 * i, 0);
            tempSecondBtn.name = "SecondElderBtn_" + ElderList.AeElderInfoList[i].id;
            tempSecondBtn.transform.FindChild("Lab_Name").GetComponent<UILabel>().text = DataManager.Instance.GetString(ElderList.AeElderInfoList[i].StringID);
            // The first elder entry is never locked and its id becomes firstElderID, the entry
            // ShowByType opens by default; later entries are locked while GetElderActiveState of
            // GetElderActiveLastid(id) returns 1.
            if (i == 0)
            {
                tempSecondBtn.transform.FindChild("lock").gameObject.SetActive(false);
                firstElderID = ElderList.AeElderInfoList[i].id;
            }
            else
            {
                tempSecondBtn.transform.FindChild("lock").gameObject.SetActive(UIElderActive.GetElderActiveState(DataManager.Instance.GetElderActiveLastid(ElderList.AeElderInfoList[i].id)) == 1);
            }
            tempSecondBtn.transform.FindChild("RedTip").gameObject.SetActive(UIElderActive.GetElderActiveRedTip(ElderList.AeElderInfoList[i].id) == 1);

            if (!ElderSBCheckList.ContainsKey(tempSecondBtn.name))
            {
                ElderSBCheckList.Add(tempSecondBtn.name, tempSecondBtn.transform);
            }
        }

        Transform FBtns = transform.FindChild("Panel_btn/Tabel");
        for (int i = 0; i < FBtns.childCount; i++)
        {
            if (!FBtnCheckList.ContainsKey(FBtns.GetChild(i).name))
            {
                FBtnCheckList.Add(FBtns.GetChild(i).name, FBtns.GetChild(i));
            }
        }
        FBtns = null;
        OpenserverParty = null;
        ElderList = null;
    }


    /// <summary>
    /// Recomputes each activity's availability, hides first-level buttons without one, and opens
    /// the first available panel in the order party, gift, elder, four word; with none it hides the
    /// whole window. Reposition re-lays the table after buttons were hidden.
    /// </summary>
    private void CheckToogleBtn()
    {
        UIPartyActive.CheckHaveActive();
        UIBeginGift.CheckHaveActive();
        UIElderActive.CheckHaveActive();
        UIFourWord.CheckHaveActive();

        obTogBeginParty.gameObject.SetActive(UIPartyActive.bHaveActive);
        obTogViiGift.gameObject.SetActive(UIBeginGift.bHaveActive);
        obTogElderContract.gameObject.SetActive(UIElderActive.bHaveActive);
        obTogfourWord.gameObject.SetActive(UIFourWord.bHaveActive);

        if (UIPartyActive.bHaveActive)
        {
            ShowByType(UIBEGINACTIVE_TYPE.BEGINPARTY);
        }
        else if (UIBeginGift.bHaveActive)
        {
            ShowByType(UIBEGINACTIVE_TYPE.VIIGIFT);
        }
        else if (UIElderActive.bHaveActive)
        {
            ShowByType(UIBEGINACTIVE_TYPE.ELDERCONTRACT);
        }
        else if (UIFourWord.bHaveActive)
        {
            ShowByType(UIBEGINACTIVE_TYPE.FOURWORD);
        }
        else
        {
            Hide();
        }
        btnTabel.Reposition();
    }

    //显示副标签按钮
    void SetPartyBtnPos(bool Open)
    {
        // Opens or collapses the party sub-buttons: the container is activated at scale one or
        // deactivated at scale zero, each child follows, and the table is repositioned so the
        // buttons below move to fit.
        btnPartyTween.gameObject.SetActive(Open);
        btnPartyTween.transform.localScale = Open ? Vector3.one : Vector3.zero;
        for (int i = 0; i < btnPartyTween.transform.childCount; i++)
        {
            btnPartyTween.transform.GetChild(i).gameObject.SetActive(Open);
        }
        btnTabel.Reposition();
    }

    void SetElderBtnPos(bool Open)
    {
        // Same open or collapse for the elder sub-buttons.
        btnElderTween.gameObject.SetActive(Open);
        btnElderTween.transform.localScale = Open ? Vector3.one : Vector3.zero;
        for (int i = 0; i < btnElderTween.transform.childCount; i++)
        {
            btnElderTween.transform.GetChild(i).gameObject.SetActive(Open);
        }
        btnTabel.Reposition();
    }

    private void _SetUIData()
    {
        // A request in wanShowUI replaces the automatic choice; the reset afterwards means it
        // affects only this opening.
        if (wanShowUI == UIBEGINACTIVE_TYPE.NULL)
        {
            CheckToogleBtn();
        }
        else
        {
            ShowByType(wanShowUI);
        }
        wanShowUI = UIBEGINACTIVE_TYPE.NULL;
    }

    #endregion

    #region 消息
    /// <summary>
    /// Switches to the given panel unless it is already current. curShowUIType is set before
    /// CloseCurUI, so CloseCurUI hides the three panels other than the new one. The party case only
    /// sends the query; the panel itself appears when FixedUpdate sees its flag.
    /// </summary>
    private void ShowByType(UIBEGINACTIVE_TYPE tYpe)
    {
        if (curShowUIType == tYpe)
            return;
        curShowUIType = tYpe;
        CloseCurUI();
        SetCheckPos(curShowUIType);
        switch (curShowUIType)
        {
            case UIBEGINACTIVE_TYPE.BEGINPARTY:
                if (todayActiveID == 0)
                {
                    // Start day to party id: days 0 to 2 give 1, day 3 gives 2, up to day 6 giving
                    // 5; day 7 or later, and any negative day, gives 6. Example: day 4 selects id
                    // 3 and the marker goes to "SecondPartyBtn_3".
                    switch (DataManager.Instance.nStartServerDay)
                    {
                        case 0:
                        case 1:
                        case 2: { todayActiveID = 1; }; break;
                        case 3: { todayActiveID = 2; }; break;
                        case 4: { todayActiveID = 3; }; break;
                        case 5: { todayActiveID = 4; }; break;
                        case 6: { todayActiveID = 5; }; break;
                        default: { todayActiveID =6; }; break;
                    }
                }
                SendBeginParty(todayActiveID);
                SetSecCheckPos("SecondPartyBtn_" + todayActiveID);
                SetPartyBtnPos(true);
                SetElderBtnPos(false);
                break;
            case UIBEGINACTIVE_TYPE.VIIGIFT:
                uiBeginGift.Show();
                SetSecCheckPos("");
                SetPartyBtnPos(false);
                SetElderBtnPos(false);
                break;
            case UIBEGINACTIVE_TYPE.ELDERCONTRACT:
                // The elder panel always opens on the first configured entry, recorded by SetBtn.
                UIElderActive.CurrElder = firstElderID;
                uiElderActive.Show();
                SetSecCheckPos("SecondElderBtn_" + firstElderID);
                SetPartyBtnPos(false);
                SetElderBtnPos(true);
                break;
            case UIBEGINACTIVE_TYPE.FOURWORD:
                uiFourWord.Show();
                SetSecCheckPos("");
                SetPartyBtnPos(false);
                SetElderBtnPos(false);
                break;
        }
    }

    void CloseCurUI()
    {
        // Hides every panel except the one named by curShowUIType; with NULL nothing is hidden.
        switch (curShowUIType)
        {
            case UIBEGINACTIVE_TYPE.BEGINPARTY:
                uiElderActive.Hide();
                uiBeginGift.Hide();
                uiFourWord.Hide();
                break;
            case UIBEGINACTIVE_TYPE.VIIGIFT:
                uiPartyActive.Hide();
                uiElderActive.Hide();
                uiFourWord.Hide();
                break;
            case UIBEGINACTIVE_TYPE.ELDERCONTRACT:
                uiPartyActive.Hide();
                uiBeginGift.Hide();
                uiFourWord.Hide();
                break;
            case UIBEGINACTIVE_TYPE.FOURWORD:
                uiPartyActive.Hide();
                uiElderActive.Hide();
                uiBeginGift.Hide();
                break;
        }
    }

    void SetCheckPos(UIBEGINACTIVE_TYPE cType)
    {
        // Reparents the first marker under the chosen first-level button; the zeroed local
        // position then puts it on that button. Other types leave the parent unchanged but still
        // reset the position.
        switch (cType)
        {
            case UIBEGINACTIVE_TYPE.BEGINPARTY:
                firstCheck.parent = obTogBeginParty;
                break;
            case UIBEGINACTIVE_TYPE.VIIGIFT:
                firstCheck.parent = obTogViiGift;
                break;
            case UIBEGINACTIVE_TYPE.ELDERCONTRACT:
                firstCheck.parent = obTogElderContract;
                break;
            case UIBEGINACTIVE_TYPE.FOURWORD:
                firstCheck.parent = obTogfourWord;
                break;
        }
        firstCheck.localPosition = Vector3.zero;
    }

    int firstElderID;

    void SetSecCheckPos(string secend)
    {
        // An empty name returns early, so for gift and four word the marker stays wherever it was
        // last placed. Otherwise it moves under the named sub-button of the current type, 5 units
        // right at unit scale, and is activated; if no child has that name the .transform access
        // throws.
        if (string.IsNullOrEmpty(secend))
            return;
        if (curShowUIType == UIBEGINACTIVE_TYPE.BEGINPARTY)
        {
            secondCheck.parent = btnPartyTween.transform.FindChild(secend).transform;
        }
        else if (curShowUIType == UIBEGINACTIVE_TYPE.ELDERCONTRACT)
        {
            secondCheck.parent = btnElderTween.transform.FindChild(secend).transform;
        }
        secondCheck.transform.localPosition = new Vector3(5f, 0f, 0f);
        secondCheck.transform.localScale = Vector3.one;
        secondCheck.gameObject.SetActive(true);
    }

    //申请开服活动数据
    void SendBeginParty(int id)
    {
        // Asks for the given party activity with rank field 0; the message is serialized and sent
        // on the game connection, and no local state changes here.
        MSGC2S_BEGINACT_QUERYINFO msg = new MSGC2S_BEGINACT_QUERYINFO();
        msg.nInfoID = id;
        msg.ucRank = 0;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public static bool CheckBeginActive
    {
        // Static, so it works without an open window: refreshes every sub-panel's availability and
        // is true when any one has an active activity.
        get
        {
            UIPartyActive.CheckHaveActive();
            UIBeginGift.CheckHaveActive();
            UIElderActive.CheckHaveActive();
            UIFourWord.CheckHaveActive();
            return UIPartyActive.bHaveActive || UIBeginGift.bHaveActive || UIElderActive.bHaveActive || UIFourWord.bHaveActive;
        }
    }


    public static bool HaveRedTip
    {
        // Refreshes every sub-panel's reward state and is true when any one has a reward.
        get
        {
            UIPartyActive.CheckHaveReword();
            UIElderActive.CheckHaveReword();
            UIFourWord.CheckHaveReword();
            UIBeginGift.CheckHaveReword();
            return UIPartyActive.bHaveReword || UIBeginGift.bHaveReword || UIElderActive.bHaveReword || UIFourWord.bHaveReword;
        }
    }
    GameObject objParActRedTip;
    GameObject objEldActRedTip;
    GameObject objBegGifRedTip;
    GameObject objFouWorRedTip;

     void CheckBtnRedTip()
    {
        // Refreshes the first-level red tips and each sub-button's tip. Ids come back from names:
        // "SecondPartyBtn_3" splits to "3", giving 3; names without the "_" suffix don't match the
        // prefix, and an id that fails to parse stays 0 and is skipped.
        UIPartyActive.CheckHaveReword();
        objParActRedTip.SetActive(UIPartyActive.bHaveReword);

        Transform trans = transform.FindChild("Panel_btn/Tabel/btn_Party/Tween");
        if (trans != null)
        {
            for (int i = 0; i < trans.childCount; i++)
            {
                if (trans.GetChild(i).name.StartsWith("SecondPartyBtn_"))
                {
                    string[] str = trans.GetChild(i).name.Split('_');
                    int id = 0;
                    int.TryParse(str[1], out id);
                    if (id == 0)
                        continue;
                    trans.GetChild(i).transform.FindChild("RedTip").gameObject.SetActive(UIPartyActive.GetRedTipByID(id) == 1);
                }
            }
        }
        // The gift tip reads UIBeginGift.bHaveReword as it stands, without a fresh check here.
        objBegGifRedTip.SetActive(UIBeginGift.bHaveReword);

        UIElderActive.CheckHaveReword();
        objEldActRedTip.SetActive(UIElderActive.bHaveReword);
        trans = transform.FindChild("Panel_btn/Tabel/btn_Elder/Tween");
        if (trans != null)
        {
            for (int i = 0; i < trans.childCount; i++)
            {
                if (trans.GetChild(i).name.StartsWith("SecondElderBtn_"))
                {
                    string[] str = trans.GetChild(i).name.Split('_');
                    int id = 0;
                    int.TryParse(str[1], out id);
                    if (id == 0)
                        continue;
                    trans.GetChild(i).transform.FindChild("RedTip").gameObject.SetActive(UIElderActive.GetElderActiveRedTip(id) == 1);
                    // Child index 0 keeps the lock SetBtn gave it; other elder sub-buttons are
                    // re-evaluated by the same rule SetBtn uses.
                    if (i != 0)
                    {
                        trans.GetChild(i).transform.FindChild("lock").gameObject.SetActive(UIElderActive.GetElderActiveState(DataManager.Instance.GetElderActiveLastid(id)) == 1);
                    }
                }
            }
        }
        UIFourWord.CheckHaveReword();
        objFouWorRedTip.SetActive(UIFourWord.bHaveReword);
    }
    #endregion

    #region public 点击
    /// <summary>
    /// Handles clicks by object name. Sub-button names are handled first, and the name is then
    /// matched against the first-level names; a sub-button name matches none of them and falls to
    /// default.
    /// </summary>
    public void _OnClick(string name)
    {
        //二级按钮

        if (name.StartsWith("SecondPartyBtn_"))
        {
            string[] str = name.Split('_');
            int id = 0;
            int.TryParse(str[1], out id);
            // An id that fails to parse falls back to party activity 1.
            if (id == 0)
            {
                todayActiveID = 1;
                SendBeginParty(1);
            }
            else
            {
                // Clicking the activity already shown does nothing; a locked one shows a tip
                // formatted with its start day and returns before the group or marker changes.
                if (UIPartyActive.partyActID == id)
                    return;
                ApPartyInfo config = DataManager.Instance.GetApPartyInfoByID(id);
                if (config.GetOpenState(DataManager.Instance.nStartServerDay))
                {
                    todayActiveID = id;
                    SendBeginParty(id);
                }
                else
                {
                    UIManager.Instance.ShowTip(TIPS_TYPE._System,string.Format(DataManager.Instance.GetString(531108),config.StartDay));
                    return;
                }
            }

            SetPartyBtnPos(true);
            SetElderBtnPos(false);
            SetSecCheckPos(name);
        }
        else if (name.StartsWith("SecondElderBtn_"))
        {
            string[] str = name.Split('_');
            int id = 0;
            int.TryParse(str[1], out id);
            // The elder entry already shown is ignored; an entry is refused while
            // GetElderActiveState of GetElderActiveLastid(id) returns 1.
            if (UIElderActive.CurrElder == id)
                return;

            if (UIElderActive.GetElderActiveState(DataManager.Instance.GetElderActiveLastid(id)) == 1)
            {
                UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(531130));
            }
            else
            {
                UIElderActive.CurrElder = id;
                uiElderActive.Show();
                SetPartyBtnPos(false);
                SetElderBtnPos(true);
                SetSecCheckPos(name);
            }
        }


        switch (name)
        {
            ////一级按钮
            //开服活动相关
            case "btn_Party":
                {
                    // ShowByType returns early when the type is unchanged, so the group calls
                    // below reopen the sub-buttons even on a repeat click.
                    ShowByType(UIBEGINACTIVE_TYPE.BEGINPARTY);
                    SetPartyBtnPos(true);
                    SetElderBtnPos(false);
                }
                break;
            case "btn_Gift":
                {
                    ShowByType(UIBEGINACTIVE_TYPE.VIIGIFT);
                    SetPartyBtnPos(false);
                    SetElderBtnPos(false);
                }
                break;
            case "btn_Elder":
                {
                    ShowByType(UIBEGINACTIVE_TYPE.ELDERCONTRACT);
                    SetPartyBtnPos(false);
                    SetElderBtnPos(true);
                }
                break;
            case "btn_FourWord":
                {
                    ShowByType(UIBEGINACTIVE_TYPE.FOURWORD);
                    SetPartyBtnPos(false);
                    SetElderBtnPos(false);
                }
                break;
            case "btn_Close":
                {
                    Hide();
                }
                break;
            default: break;
        }
    }
    #endregion

    UIPartyActive uiPartyActive;
    UIElderActive uiElderActive;
    UIBeginGift uiBeginGift;
    UIFourWord uiFourWord;
}
