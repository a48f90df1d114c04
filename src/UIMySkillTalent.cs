/*
 * Drives a talent-tree panel. Show resets the shown branch and profession and calls ShowCurBrach,
 * which looks up the tree for the player's occupation, lays out a pooled item per talent and
 * selects the item at grid cell (1,1). ShowDetail and SetUpLevelInfo fill the detail pane and
 * leave ErrorType and ErrorTip describing whether a point can be added; TrySendLearnMsg reads that
 * state to either send an add-point request or show a tip. Reset requests go through a
 * confirmation box answered in OnMessageEvent, and FixedUpdate polls two static flags to refresh
 * the point count, the detail and the items.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIMySkillTalent : MonoBehaviour
{
    /// <summary>
    /// Static, so any code can ask for a refresh without a reference to the panel; FixedUpdate
    /// clears it before acting. RefreshPoint updates only the point count and the detail pane,
    /// while RefreshUI also refreshes every item.
    /// </summary>
    public static bool RefreshPoint = false;
    public static bool RefreshUI = false;

    /// <summary>
    /// Guards InitComponent so child lookups run once, and makes FixedUpdate do nothing until the
    /// panel has been shown.
    /// </summary>
    private bool bInit = false;
    private Transform tranBrach;
    private UILabel labTalentsPoint;
    private UILabel labCurTalentBrachName;
    private UILabel labCurProName;
    private UILabel labOtherName;

    private int CurShowBrach;             //当前展示的分支
    private int CurShowProType;           //当前展示的专业
    private int CurShowTalentBranchID;    //当前展示的天赋树ID
    private int NextProType;              //当前切换的专业        1&2
    private int CurTalentPoint;      //当前天赋点数
    private int curShowTalentID;          //当前展示的天赋

    private UILabel labTalentName;
    private UISprite sprTalentIcon;
    private UILabel labTalentLv;
    private UILabel labNeedProInfo;
    private UILabel labNeedBrachNum;
    private UILabel labNeedPreTalent;
    private UILabel labCurTip;
    private UILabel labCurAffect;
    private UILabel labNextAffect;
    private GameObject objNextTip;

    /// <summary>
    /// The tree's required property type, stored by ShowCurBrach before it calls ShowDetail,
    /// because ShowDetail passes it to SetUpLevelInfo for the property check.
    /// </summary>
    private int TalentNeedProType;
    /// <summary>
    /// Holds text only for error types 1 and 2; TrySendLearnMsg shows fixed strings for the other
    /// error cases.
    /// </summary>
    private string ErrorTip = string.Empty;
    private int ErrorType = 0;        //0可以加点    1专业不满足  2分支点数不满足  3强依赖不满足   4没有天赋点数  5满级  6锁定天赋

    private UIPanel panelTree;
    private List<Item_RTalent> itemTalents = new List<Item_RTalent>();   //面板上的所有天赋
    private GameObject InitTalent;
    /// <summary>
    /// Local position of grid cell (1,1); with xOffset and yOffest each further column moves right
    /// by 140 and each further row moves down by 130.
    /// </summary>
    private Vector3 ItemInitialPos = new Vector3(-310f, 130f); 
    private Transform tranTalentSelect;
    private string strCurTreeName = string.Empty;

    private int xOffset = 140;
    private int yOffest = 130;

    void InitComponent()
    {
        if (bInit)
            return;

        bInit = true;

        tranBrach = transform.FindChild("TogBrach/checkmark");
        labTalentsPoint = transform.FindChild("Lab_TalentNum").GetComponent<UILabel>();
        labCurTalentBrachName = transform.FindChild("Label_BrachName").GetComponent<UILabel>();
        labCurProName = transform.FindChild("Label_Brach").GetComponent<UILabel>();
        labOtherName = transform.FindChild("Btn_ShowOther/LabOName").GetComponent<UILabel>();

        InitTalent = transform.FindChild("Item_Talent").gameObject;

        Transform tranDetail = transform.FindChild("TalentDetail");
        labTalentName = tranDetail.FindChild("Label_SkillName").GetComponent<UILabel>();
        sprTalentIcon = tranDetail.FindChild("sprIcon").GetComponent<UISprite>();
        labTalentLv = tranDetail.FindChild("Label_Lv").GetComponent<UILabel>();
        labNeedProInfo = tranDetail.FindChild("Label_ProNeed").GetComponent<UILabel>();
        labNeedBrachNum = tranDetail.FindChild("Label_BranchProNeed").GetComponent<UILabel>();
        labNeedPreTalent = tranDetail.FindChild("Label_TalentNeed").GetComponent<UILabel>();
        labCurTip = tranDetail.FindChild("LabCurTip").GetComponent<UILabel>();
        labCurAffect = tranDetail.FindChild("Lab_CurAffect").GetComponent<UILabel>();
        labNextAffect = tranDetail.FindChild("Lab_NextAffect").GetComponent<UILabel>();
        objNextTip = tranDetail.FindChild("ObjNextT").gameObject;

        panelTree = transform.FindChild("PanelSkill").GetComponent<UIPanel>();

        tranTalentSelect = panelTree.transform.FindChild("tranCheck");
    }

    public void Show()
    {
        gameObject.SetActive(true);

        InitComponent();

        // Zeroing both values defeats the early return in ShowCurBrach, so the tree is rebuilt on
        // every Show even if branch 1, type 1 was shown last time.
        CurShowBrach = 0;
        CurShowProType = 0;
        ShowCurBrach(1, 1);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds the detail pane for one talent and sets curShowTalentID and ErrorType for
    /// TrySendLearnMsg. ErrorType is reset to 0, then SetUpLevelInfo may set 1, 2 or 3, then a
    /// maxed talent sets 5 and a locked one sets 6, so the last failing check decides which tip is
    /// shown.
    /// </summary>
    private void ShowDetail(MyTalentSkill mts)
    {
        if (null == mts)
            return;
        curShowTalentID = mts.TalentID;

        labTalentName.text = UnitySingleton<DataManager>.Instance.GetString(mts.SkillName);
        sprTalentIcon.spriteName = mts.SkillIcon;

        int skilllv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetTalentSkilLv((uint)mts.TalentID);
        labTalentLv.text = skilllv + "/" + mts.maxLevel;

        ErrorType = 0;
        // Requirements are those of the level being bought; the clamp keeps a maxed talent on its
        // own level. Example with maxLevel 5: level 2 checks level 3, level 5 gives 6 and is
        // clamped to 5.
        int nextLv = skilllv + 1;
        if (nextLv >= mts.maxLevel)
        {
            nextLv = mts.maxLevel;
        }
        SetUpLevelInfo(mts.GetlevelInfoByLevel(nextLv), TalentNeedProType);

        // At level 0 or max level only one effect is shown, and it is the max-level one; the
        // next-level block is hidden and labCurTip picks one of two strings by whether any level
        // is learned.
        if (skilllv == 0 || skilllv == mts.maxLevel)
        {
            MyTalentLevelInfo CurLevelInfo = mts.GetlevelInfoByLevel(mts.maxLevel);
            objNextTip.SetActive(false);
            labNextAffect.text = string.Empty;
            labCurTip.text = skilllv != 0 ? UnitySingleton<DataManager>.Instance.GetString(502309) : UnitySingleton<DataManager>.Instance.GetString(502310);
            if (null != CurLevelInfo)
            {
                // SkillLvDescPro is split on the full-width comma and the pieces become the format
                // arguments for the localized description.
                labCurAffect.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(CurLevelInfo.SkillLvDesc), CurLevelInfo.SkillLvDescPro.Split('，'));
            }
            else if (LOG.LogError)
            {
                Debug.LogError("策划没有配置天赋 ID " + mts.TalentID + " Lv " + mts.maxLevel);
            }
            if (skilllv == mts.maxLevel)
            {
                ErrorType = 5;
            }
        }
        else
        {
            // A partly learned talent shows both its current level's effect and the next level's
            // effect.
            MyTalentLevelInfo CurLevelInfo = mts.GetlevelInfoByLevel(skilllv);
            MyTalentLevelInfo nextLevelInfo = mts.GetlevelInfoByLevel(skilllv + 1);
            objNextTip.SetActive(true);
            labCurTip.text = UnitySingleton<DataManager>.Instance.GetString(502309);
            if (null != CurLevelInfo)
            {
                labCurAffect.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(CurLevelInfo.SkillLvDesc), CurLevelInfo.SkillLvDescPro.Split('，'));
            }
            else if (LOG.LogError)
            {
                Debug.LogError("策划没有配置天赋 ID " + mts.TalentID + " Lv " + skilllv);
            }

            if (null != nextLevelInfo)
            {
                labNextAffect.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(nextLevelInfo.SkillLvDesc), nextLevelInfo.SkillLvDescPro.Split('，'));
            }
            else if (LOG.LogError)
            {
                Debug.LogError("策划没有配置天赋 ID " + mts.TalentID + " Lv " + (mts.maxLevel + 1));
            }
        }

        if (1 == mts.IsLock)
        {
            ErrorType = 6;
        }
    }

    /// <summary>
    /// Fills the three requirement labels for a level and sets ErrorType 1, 2 or 3 when a check
    /// fails. Checks run in the order property, branch points, prerequisite talent, so a later
    /// failure overwrites an earlier ErrorType, while ErrorTip keeps the text of the last property
    /// or branch failure.
    /// </summary>
    private void SetUpLevelInfo(MyTalentLevelInfo mtli, int proType)
    {
        ErrorTip = string.Empty;
        GameBasePropertyInfo GBPI = UnitySingleton<DataManager>.Instance.GetGameBaseProInfo(proType);
        // When no property info is found for proType, labNeedProInfo is not touched and keeps its
        // previous text.
        if (null != GBPI)
        {
            uint serverID = (uint)GBPI.ServerAddID;
            ulong playerPro = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty(serverID);
            if (playerPro >= (ulong)mtli.needProPoint)
            {
                labNeedProInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502306), UnitySingleton<DataManager>.Instance.GetString(GBPI.NameIndex), MyColor.SetColor(playerPro + "/" + mtli.needProPoint, EMyColor.Green));
            }
            else
            {
                ErrorType = 1;
                // The shortfall is only computed in this branch, where playerPro is below the
                // requirement, so the ulong subtraction stays positive. Example: need 100, have
                // 60, shows 40.
                ErrorTip = string.Format(UnitySingleton<DataManager>.Instance.GetString(502317), UnitySingleton<DataManager>.Instance.GetString(GBPI.NameIndex), mtli.needProPoint, (ulong)mtli.needProPoint - playerPro);
                labNeedProInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502306), UnitySingleton<DataManager>.Instance.GetString(GBPI.NameIndex), MyColor.SetColor(playerPro + "/" + mtli.needProPoint, EMyColor.Red));
            }
        }

        // A level with no branch-point requirement clears the label so text from a previously
        // shown talent does not linger.
        if (mtli.NeedBranchPoint > 0)
        {
            int brachTotalNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetTalentBranchTotalNum(mtli.NeedBrachID);
            if (brachTotalNum >= mtli.NeedBranchPoint)
            {
                labNeedBrachNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502307), GetBranchName(mtli.NeedBranchType), MyColor.SetColor(brachTotalNum + "/" + mtli.NeedBranchPoint, EMyColor.Green));
            }
            else
            {
                ErrorType = 2;
                ErrorTip = string.Format(UnitySingleton<DataManager>.Instance.GetString(502316), GetBranchName(mtli.NeedBranchType), mtli.NeedBranchPoint, mtli.NeedBranchPoint - brachTotalNum);
                labNeedBrachNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502307), GetBranchName(mtli.NeedBranchType), MyColor.SetColor(brachTotalNum + "/" + mtli.NeedBranchPoint, EMyColor.Red));
            }
        }
        else
        {
            labNeedBrachNum.text = string.Empty;
        }

        // Both an ID and a level must be positive for the prerequisite to count; otherwise the
        // label is cleared.
        if (mtli.preSkillID > 0 && mtli.preSkillLv > 0)
        {
            int preLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetTalentSkilLv((uint)mtli.preSkillID);
            if (preLv >= mtli.preSkillLv)
            {
                labNeedPreTalent.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502308), UnitySingleton<DataManager>.Instance.GetMyTalentSkillNameByID(mtli.preSkillID), MyColor.SetColor(preLv + "/" + mtli.preSkillLv, EMyColor.Green));
            }
            else
            {
                ErrorType = 3;
                labNeedPreTalent.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502308), UnitySingleton<DataManager>.Instance.GetMyTalentSkillNameByID(mtli.preSkillID), MyColor.SetColor(preLv + "/" + mtli.preSkillLv, EMyColor.Red));
            }
        }
        else
        {
            labNeedPreTalent.text = string.Empty;
        }
    }

    /// <summary>
    /// Maps branch types 1 to 3 to localized names; any other value gives an empty string.
    /// </summary>
    private string GetBranchName(int BranchType)
    {
        switch (BranchType)
        {
            case 1:
                return UnitySingleton<DataManager>.Instance.GetString(502302);

            case 2:
                return UnitySingleton<DataManager>.Instance.GetString(502303);

            case 3:
                return UnitySingleton<DataManager>.Instance.GetString(502304);
        }
        return string.Empty;
    }

    public void ClickTalentItem(Transform tranItem)
    {
        // Item names are set to "ItemTalent_" plus the talent ID in ShowCurBrach, so the suffix
        // here is the talent ID.
        string strIndex = tranItem.name.Replace("ItemTalent_", string.Empty);
        int ItemIndex = 0;
        int.TryParse(strIndex, out ItemIndex);
        // A name that does not parse leaves ItemIndex at 0 and the click is ignored.
        if (ItemIndex > 0)
        {
            // Reparenting the selection marker and zeroing its local position centres it on the
            // clicked item.
            tranTalentSelect.parent = tranItem;
            tranTalentSelect.localPosition = Vector3.zero;
            ShowDetail(UnitySingleton<DataManager>.Instance.GetTalentSkillInfoByID(ItemIndex));
        }
    }

    /// <summary>
    /// Acts on the ErrorType left by the last ShowDetail. Only case 0 contacts the server, and it
    /// also checks CurTalentPoint so an empty point pool shows a tip instead of sending.
    /// </summary>
    public void TrySendLearnMsg()
    {
        switch (ErrorType)
        {
            case 0:
                if (CurTalentPoint <= 0)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(502319));
                }
                else
                {
                    MSGC2S_NG_ADD_POINT NG_ADD_POINT = new MSGC2S_NG_ADD_POINT();
                    // The request carries the branch ID of the tree shown now and the talent last
                    // shown in the detail pane.
                    NG_ADD_POINT.nBranchID = (uint)CurShowTalentBranchID;
                    NG_ADD_POINT.nID = (uint)curShowTalentID;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(NG_ADD_POINT));
                }
                break;
            case 1:
                //专业不满足
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, ErrorTip);
                break;
            case 2:
                //分支不满足
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, ErrorTip);
                break;
            case 3:
                //依赖技能不满足
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(502315));
                break;
            case 5:
                //满级
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(502318));
                break;
            case 6:
                //锁定
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501428));
                break;
        }
    }

    /// <summary>
    /// Prefers the reset item: if any is owned the confirmation uses
    /// MessageDisposType.CleanRoleTalent; otherwise, if gems cover gemCost, the gem confirmation is
    /// shown; if neither holds, only a tip appears and nothing is sent.
    /// </summary>
    public void TryCleanAllTalentSkill()
    {
        uint ownedCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(UnitySingleton<DataManager>.Instance.myTalents.resetCost.goodsID);
        if (ownedCount > 0)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 502312, MessageDisposType.CleanRoleTalent, OnMessageEvent, null);
        }
        else if ((long)(ulong)GameCurrency.Gem >= UnitySingleton<DataManager>.Instance.myTalents.resetCost.gemCost)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(502313), UnitySingleton<DataManager>.Instance.myTalents.resetCost.gemCost), MessageDisposType.CleanRoleTalentGEM, OnMessageEvent, null);
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(220915));
        }
    }

    /// <summary>
    /// Only the OK button sends anything. The cost flag tells which payment the confirmation
    /// offered: 1 for the owned item, 2 for gems.
    /// </summary>
    private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.CleanRoleTalent:
                    MSGC2S_NG_RESET resetUse = new MSGC2S_NG_RESET();
                    resetUse.nCostFlag = 1;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(resetUse));
                    break;

                case MessageDisposType.CleanRoleTalentGEM:
                    MSGC2S_NG_RESET resetGem = new MSGC2S_NG_RESET();
                    resetGem.nCostFlag = 2;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(resetGem));
                    break;
            }
        }
    }

    #region RefreshUI

    /// <summary>
    /// Rebuilds the detail pane for the talent last shown; if the ID no longer resolves the pane is
    /// left as it is.
    /// </summary>
    void RefreshCurTalent()
    {
        MyTalentSkill mts = UnitySingleton<DataManager>.Instance.GetTalentSkillInfoByID(curShowTalentID);
        if (null != mts)
        {
            ShowDetail(mts);
        }
    }

    /// <summary>
    /// Keeps the current branch and switches to the other profession type, which ShowCurBrach
    /// stored in NextProType.
    /// </summary>
    public void ShowOtherTree()
    {
        ShowCurBrach(CurShowBrach, NextProType);
    }

    /// <summary>
    /// Rebuilds the tree panel for a branch and profession type; asking for the pair already shown
    /// does nothing. If no tree is found for the player's occupation, an error is logged and the
    /// panel keeps the previous tree's items and labels.
    /// </summary>
    void ShowCurBrach(int brachType, int proType)
    {
        if (CurShowBrach == brachType && CurShowProType == proType)
            return;

        // The branch checkmark moves by 150 per branch: branch 1 at 0, branch 2 at 150, branch 3
        // at 300.
        tranBrach.localPosition = new Vector3((brachType - 1) * 150, 0f);
        CurShowBrach = brachType;
        CurShowProType = proType;
        // Profession types alternate: 1 gives 2, any other value gives 1.
        NextProType = CurShowProType == 1 ? 2 : 1;
        CurTalentPoint = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.NGSurplusPoint;
        labTalentsPoint.text = CurTalentPoint.ToString();

        int curOcc = UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation;
        int nextTreeID = UnitySingleton<DataManager>.Instance.GetOtherTalentTreeIDByOcc(curOcc, CurShowBrach, CurShowProType);
        TalentSkillTree mTree = UnitySingleton<DataManager>.Instance.GetTalentTreeByID(nextTreeID);
        if (null == mTree)
        {
            Debug.LogError("策划配置错误 Occ" + curOcc + " brach " + CurShowBrach + " proType " + CurShowProType);
            return;
        }

        strCurTreeName = UnitySingleton<DataManager>.Instance.GetString(mTree.TalentTreeNameIndex);
        GameBasePropertyInfo gbpi = UnitySingleton<DataManager>.Instance.GetGameBaseProInfo(mTree.needProType);
        if (null != gbpi)
        {
            ulong playerPro = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty(gbpi.ServerAddID);
            // A shortfall on the tree's property only shows a message; the tree is still laid out
            // and browsable.
            if (playerPro < (ulong)mTree.needProNum)
            {
                string str_err = string.Format(UnitySingleton<DataManager>.Instance.GetString(502314), strCurTreeName, UnitySingleton<DataManager>.Instance.GetString(gbpi.NameIndex), mTree.needProNum, (ulong)mTree.needProNum - playerPro);
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, str_err, MessageDisposType.NULL);
            }
        }

        // Stored before the loop because ShowDetail, called inside it, reads both values.
        TalentNeedProType = mTree.needProType;
        CurShowTalentBranchID = mTree.TalentBranchID;

        // Grows the item pool to at least the talent count; items beyond it are hidden below
        // rather than destroyed.
        InitItemNum(mTree.talents.Count);
        for (int i = 0; i < itemTalents.Count; i++)
        {
            if (i < mTree.talents.Count)
            {
                // Grid cells are 1-based. Example: mX 3, mY 2 gives (-310 + 280, 130 - 130) =
                // (-30, 0).
                itemTalents[i].transform.localPosition = new Vector3(ItemInitialPos.x + xOffset * (mTree.talents[i].mX - 1), ItemInitialPos.y - yOffest * (mTree.talents[i].mY - 1), 0f);

                // The talent at cell (1,1) becomes the initial selection; if the tree has no such
                // cell the marker and detail pane keep their previous state.
                if (mTree.talents[i].mX == 1 && mTree.talents[i].mY == 1)
                {
                    tranTalentSelect.parent = itemTalents[i].transform;
                    tranTalentSelect.localPosition = Vector3.zero;
                    ShowDetail(mTree.talents[i]);
                }

                itemTalents[i].ShowByData(mTree.talents[i], mTree.needProType);
                // Renaming encodes the talent ID for ClickTalentItem to read back.
                itemTalents[i].transform.name = "ItemTalent_" + mTree.talents[i].TalentID;
            }
            else
            {
                itemTalents[i].Hide();
            }
        }

        labCurTalentBrachName.text = strCurTreeName;
        labCurProName.text = UnitySingleton<DataManager>.Instance.GetTalentProNameOccPro(curOcc, CurShowProType);
        labOtherName.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502300), UnitySingleton<DataManager>.Instance.GetTalentProNameOccPro(curOcc, NextProType));
    }

    /// <summary>
    /// Only instantiates the difference; when needNum is not above the pool size the loop does not
    /// run. New items are parented to the tree panel with unit scale.
    /// </summary>
    private void InitItemNum(int needNum)
    {
        int missingCount = needNum - itemTalents.Count;
        for (int i = 0; i < missingCount; i++)
        {
            Item_RTalent itemTalent = Instantiate(InitTalent).GetComponent<Item_RTalent>();
            itemTalent.transform.parent = panelTree.transform;
            itemTalent.transform.localScale = Vector3.one;

            itemTalents.Add(itemTalent);
        }
    }

    private void RefreshAllItems()
    {
        for (int i = 0; i < itemTalents.Count; i++)
        {
            itemTalents[i].RefreshMe();
        }
    }

    /// <summary>
    /// Rereads the remaining points, then refreshes every item and the detail pane.
    /// </summary>
    private void RefreshCurUI()
    {
        CurTalentPoint = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.NGSurplusPoint;
        labTalentsPoint.text = CurTalentPoint.ToString();
        RefreshAllItems();
        RefreshCurTalent();
    }
    #endregion
    /// <summary>
    /// Branch buttons keep the current profession type; ShowCurBrach ignores a click on the branch
    /// already shown.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "btn_Brach_1":
                ShowCurBrach(1, CurShowProType);
                break;

            case "btn_Brach_2":
                ShowCurBrach(2, CurShowProType);
                break;

            case "btn_Brach_3":
                ShowCurBrach(3, CurShowProType);
                break;
        }
    }

    /// <summary>
    /// Each flag is cleared before its refresh runs. Because the flags are static, the first
    /// initialized instance whose FixedUpdate sees a flag clears it for all.
    /// </summary>
    void FixedUpdate()
    {
        if (!bInit)
            return;

        if (RefreshPoint)
        {
            RefreshPoint = false;
            CurTalentPoint = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.NGSurplusPoint;
            labTalentsPoint.text = CurTalentPoint.ToString();
            RefreshCurTalent();
        }

        if (RefreshUI)
        {
            RefreshUI = false;
            RefreshCurUI();
        }
    }
}
