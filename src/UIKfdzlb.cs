/*
 * Fills a two-section league-war panel from TradeManager data. Section 0 (MyInfo) describes the
 * player's own entry from myTradeLWInfo, and section 1 (TmInfo) describes the entry found by that
 * entry's nUnionID. Show runs the lazy Init lookup and hides the panel when there is no own entry.
 * Otherwise it picks the enter button sprite from the current league state, then calls ShowMyInfo
 * and ShowTMInfo. Those two methods also record each side's grade and whether an enemy was found,
 * and _OnClick reads that state to decide whether to send the enter message.
 */
using UnityEngine;

public class UIKfdzlb : MonoBehaviour
{
    /// <summary>
    /// Number of reward slots per section. Every label and slot array is indexed 0 for the MyInfo
    /// section and 1 for the TmInfo section.
    /// </summary>
    const int maxNum = 2;
    bool bInit = false;
    Transform BtnEnter;
    GameObject _LabNoTM;
    UILabel[] labLv = new UILabel[maxNum];
    UILabel[] labTime = new UILabel[maxNum];
    UILabel[] labJGName = new UILabel[maxNum];       //进攻方
    UILabel[] labJGNameTM = new UILabel[maxNum];     //进攻方联盟
    UILabel[] labFSName = new UILabel[maxNum];       //防守方
    UILabel[] labFSNameTM = new UILabel[maxNum];     //防守方联盟
    UILabel[] labNull = new UILabel[maxNum];         //空 
    Item_Good[] myGood = new Item_Good[maxNum];
    Item_Good[] tmGood = new Item_Good[maxNum];
    GameObject objMy;
    GameObject objTm;

    /// <summary>
    /// Grades recorded by ShowMyInfo and ShowTMInfo, which _OnClick uses to look up fight-time
    /// configs. TmGrade is reset to 0 whenever ShowTMInfo runs, including when there is no union.
    /// </summary>
    uint MyGrade = 0;
    /// <summary>
    /// True when ShowMyInfo found a nonzero nEnemyID for the own entry and false when it found
    /// none. _OnClick blocks entry when the own grade can join but this is false.
    /// </summary>
    bool bINoEnemy = false;
    uint TmGrade = 0;
    /// <summary>
    /// Same meaning as bINoEnemy, set by ShowTMInfo for the union entry.
    /// </summary>
    bool bTMNoEnemy = false;

    /// <summary>
    /// Resolves child objects once, and bInit makes later calls return at once so Show can call it
    /// every time. Both sections must contain the same child names, because the same paths are
    /// looked up under MyInfo and TmInfo.
    /// </summary>
    void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        BtnEnter = transform.FindChild("BtnEnter");
        objMy = transform.FindChild("MyInfo").gameObject;
        objTm = transform.FindChild("TmInfo").gameObject;
        labLv[0] = objMy.transform.FindChild("LabLv").GetComponent<UILabel>();
        labTime[0] = objMy.transform.FindChild("LabTime").GetComponent<UILabel>();
        labJGName[0] = objMy.transform.FindChild("LabJGName").GetComponent<UILabel>();
        labJGNameTM[0] = objMy.transform.FindChild("LabJGNameTM").GetComponent<UILabel>();
        labFSName[0] = objMy.transform.FindChild("LabFSName").GetComponent<UILabel>();
        labFSNameTM[0] = objMy.transform.FindChild("LabFSNameTM").GetComponent<UILabel>();
        labNull[0] = objMy.transform.FindChild("LabNull").GetComponent<UILabel>();

        labLv[1] = objTm.transform.FindChild("LabLv").GetComponent<UILabel>();
        labTime[1] = objTm.transform.FindChild("LabTime").GetComponent<UILabel>();
        labJGName[1] = objTm.transform.FindChild("LabJGName").GetComponent<UILabel>();
        labJGNameTM[1] = objTm.transform.FindChild("LabJGNameTM").GetComponent<UILabel>();
        labFSName[1] = objTm.transform.FindChild("LabFSName").GetComponent<UILabel>();
        labFSNameTM[1] = objTm.transform.FindChild("LabFSNameTM").GetComponent<UILabel>();
        labNull[1] = objTm.transform.FindChild("LabNull").GetComponent<UILabel>();

        for (int i = 0; i < maxNum; i++)
        {
            // Slot names are 1-based: i = 0 finds ItemGoods1 and i = 1 finds ItemGoods2.
            myGood[i] = objMy.transform.FindChild("ItemGoods" + (i + 1).ToString()).GetComponent<Item_Good>(); ;
            tmGood[i] = objTm.transform.FindChild("ItemGoods" + (i + 1).ToString()).GetComponent<Item_Good>(); ;
        }

        _LabNoTM = transform.FindChild("_LabNoTM").gameObject;
    }

    public void Show()
    {
        Init();

        // With no own entry (null or nID 0) the panel is hidden and nothing is filled, so the
        // grade and enemy fields keep their previous values.
        if (UnitySingleton<TradeManager>.Instance.myTradeLWInfo == null || UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nID == 0)
        {
            Hide();
            return;
        }

        UISprite spr = BtnEnter.FindChild("bg").GetComponent<UISprite>();
        // The enter button background depends only on whether the league state equals
        // KFGHZZState.Attacking. _OnClick repeats the same test before allowing entry.
        spr.spriteName = UnitySingleton<TradeManager>.Instance.GetCurrTimeLeagueState() != (int)KFGHZZState.Attacking ? "button_26" : "button_24";

        ShowMyInfo();

        ShowTMInfo();

        // The panel is activated only after both sections are filled.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Expects myTradeLWInfo to be non-null, as Show ensures before calling it. Fills section 0
    /// with the grade and fight-time texts, up to two rewards, then the attacker and defender
    /// labels chosen by nAttackFlag.
    /// </summary>
    public void ShowMyInfo()
    {
        MyGrade = 0;
        TradeLeagueWarInfo info = UnitySingleton<TradeManager>.Instance.myTradeLWInfo;
        MyGrade = info.nGrade;
        labLv[0].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532353), UnitySingleton<TradeManager>.Instance.GetKFttLevelDes(info.nGrade));
        KFGHZFightTimeInfo fightInfo = UnitySingleton<TradeManager>.Instance.GetKFZFightTimeInfoByID((int)info.nGrade);
        // With no fight-time config for this grade, the time label is cleared and no reward slot
        // is filled.
        labTime[0].text = fightInfo != null ? UnitySingleton<DataManager>.Instance.GetString(fightInfo.DesID) : string.Empty;

        // All slots are hidden first, and only the first maxNum rewards are passed to SetData.
        // With three rewards, for example, the third is ignored.
        for (int i = 0; i < maxNum; i++)
        {
            myGood[i].gameObject.SetActive(false);
        }

        if (fightInfo != null)
        {
            for (int i = 0; i < fightInfo.Reward.Count; i++)
            {
                if (i < maxNum)
                {
                    myGood[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(fightInfo.Reward[i].Index), fightInfo.Reward[i].Count, false);
                }
            }
        }

        // nAttackFlag 0 puts the own family (green) in the FS labels and the enemy in the JG
        // labels, and any other value swaps the sides. Each TM label uses format 532410. It is
        // filled with string 532411 when that family's nUnionID is 0, otherwise with the name of
        // the entry found by that ID.
        if (info.nAttackFlag == 0)
        {
            labFSName[0].text = MyColor.GetColor(info.cFamilyName, EMyColor.Green);
            if (info.nUnionID == 0)
            {
                labFSNameTM[0].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532410), UnitySingleton<DataManager>.Instance.GetString(532411));
            }
            else
            {
                TradeLeagueWarInfo TMinfo = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(info.nUnionID);
                labFSNameTM[0].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532410), TMinfo.cFamilyName);
            }

            if (info.nEnemyID == 0)
            {
                bINoEnemy = false;
                labJGName[0].text = string.Empty;
                labJGNameTM[0].text = string.Empty;
                // With no enemy, the empty side's names are cleared and labNull shows 532407. It
                // is placed at x = -125 here, where the JG side is empty, and at x = 186 in the
                // other branch, where the FS side is empty.
                labNull[0].text = UnitySingleton<DataManager>.Instance.GetString(532407);
                labNull[0].transform.localPosition = new Vector3(-125, 44, 0);
            }
            else
            {
                // Set true here because an enemy exists; _OnClick treats false as having no
                // opponent.
                bINoEnemy = true;
                labNull[0].text = string.Empty;
                TradeLeagueWarInfo Eninfo = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(info.nEnemyID);
                labJGName[0].text = Eninfo.cFamilyName;
                if (Eninfo.nUnionID == 0)
                {
                    labJGNameTM[0].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532410), UnitySingleton<DataManager>.Instance.GetString(532411));
                }
                else
                {
                    TradeLeagueWarInfo TMinfo = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(Eninfo.nUnionID);
                    labJGNameTM[0].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532410), TMinfo.cFamilyName);
                }
            }
        }
        else
        {
            labJGName[0].text = MyColor.GetColor(info.cFamilyName, EMyColor.Green);
            if (info.nUnionID == 0)
            {
                labJGNameTM[0].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532410), UnitySingleton<DataManager>.Instance.GetString(532411));
            }
            else
            {
                TradeLeagueWarInfo TMinfo = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(info.nUnionID);
                labJGNameTM[0].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532410), TMinfo.cFamilyName);
            }

            if (info.nEnemyID == 0)
            {
                bINoEnemy = false;
                labFSName[0].text = string.Empty;
                labFSNameTM[0].text = string.Empty;
                labNull[0].text = UnitySingleton<DataManager>.Instance.GetString(532407);
                labNull[0].transform.localPosition = new Vector3(186, 44, 0);
            }
            else
            {
                bINoEnemy = true;
                labNull[0].text = string.Empty;
                TradeLeagueWarInfo Eninfo = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(info.nEnemyID);
                labFSName[0].text = Eninfo.cFamilyName;
                if (Eninfo.nUnionID == 0)
                {
                    labFSNameTM[0].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532410), UnitySingleton<DataManager>.Instance.GetString(532411));
                }
                else
                {
                    TradeLeagueWarInfo TMinfo = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(Eninfo.nUnionID);
                    labFSNameTM[0].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532410), TMinfo.cFamilyName);
                }
            }
        }
    }

    /// <summary>
    /// Fills section 1 for the entry whose ID is the own entry's nUnionID. With nUnionID 0 it shows
    /// _LabNoTM, hides the TmInfo object and returns after only resetting TmGrade, so _OnClick then
    /// looks up grade 0.
    /// </summary>
    public void ShowTMInfo()
    {
        TmGrade = 0;
        TradeLeagueWarInfo info = UnitySingleton<TradeManager>.Instance.myTradeLWInfo;
        if (info.nUnionID == 0)
        {
            _LabNoTM.SetActive(true);
            objTm.SetActive(false);
            return;
        }
        else
        {
            _LabNoTM.SetActive(false);
            objTm.SetActive(true);
        }

        TradeLeagueWarInfo infoTM = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(info.nUnionID);
        TmGrade = infoTM.nGrade;

        // Same layout as ShowMyInfo, but the level text uses format 532354 and the time and
        // rewards come from the union entry's grade.
        labLv[1].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532354), UnitySingleton<TradeManager>.Instance.GetKFttLevelDes(infoTM.nGrade));
        KFGHZFightTimeInfo fightInfo = UnitySingleton<TradeManager>.Instance.GetKFZFightTimeInfoByID((int)infoTM.nGrade);
        labTime[1].text = fightInfo != null ? UnitySingleton<DataManager>.Instance.GetString(fightInfo.DesID) : string.Empty;

        for (int i = 0; i < maxNum; i++)
        {
            tmGood[i].gameObject.SetActive(false);
        }

        if (fightInfo != null)
        {
            for (int i = 0; i < fightInfo.Reward.Count; i++)
            {
                if (i < maxNum)
                {
                    tmGood[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(fightInfo.Reward[i].Index), fightInfo.Reward[i].Count, false);
                }
            }
        }

        // The union's name goes into the name label uncoloured, and its TM label shows the
        // player's own family name in green through format 532410. The enemy side follows the same
        // rules as in ShowMyInfo.
        if (infoTM.nAttackFlag == 0)
        {
            labFSName[1].text = infoTM.cFamilyName;
            labFSNameTM[1].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532410), MyColor.GetColor(info.cFamilyName, EMyColor.Green));

            if (infoTM.nEnemyID == 0)
            {
                bTMNoEnemy = false;
                labJGName[1].text = string.Empty;
                labJGNameTM[1].text = string.Empty;
                // The empty-side text uses 532408 and sits at y = -160. x is -186 when the JG side
                // is empty and -125 when the FS side is empty.
                labNull[1].text = UnitySingleton<DataManager>.Instance.GetString(532408);
                labNull[1].transform.localPosition = new Vector3(-186, -160, 0);
            }
            else
            {
                bTMNoEnemy = true;
                labNull[1].text = string.Empty;
                TradeLeagueWarInfo Eninfo = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(infoTM.nEnemyID);
                labJGName[1].text = Eninfo.cFamilyName;
                if (Eninfo.nUnionID == 0)
                {
                    labJGNameTM[1].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532410), UnitySingleton<DataManager>.Instance.GetString(532411));
                }
                else
                {
                    TradeLeagueWarInfo TMinfo = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(Eninfo.nUnionID);
                    labJGNameTM[1].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532410), TMinfo.cFamilyName);
                }
            }
        }
        else
        {
            labJGName[1].text = infoTM.cFamilyName;
            labJGNameTM[1].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532410), MyColor.GetColor(info.cFamilyName, EMyColor.Green));
            if (infoTM.nEnemyID == 0)
            {
                bTMNoEnemy = false;
                labFSName[1].text = string.Empty;
                labFSNameTM[1].text = string.Empty;
                labNull[1].text = UnitySingleton<DataManager>.Instance.GetString(532408);
                labNull[1].transform.localPosition = new Vector3(-125, -160, 0);
            }
            else
            {
                bTMNoEnemy = true;
                labNull[1].text = string.Empty;
                TradeLeagueWarInfo Eninfo = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(infoTM.nEnemyID);
                labFSName[1].text = Eninfo.cFamilyName;
                if (Eninfo.nUnionID == 0)
                {
                    labFSNameTM[1].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532410), UnitySingleton<DataManager>.Instance.GetString(532411));
                }
                else
                {
                    TradeLeagueWarInfo TMinfo = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(Eninfo.nUnionID);
                    labFSNameTM[1].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532410), TMinfo.cFamilyName);
                }
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
    }

    /// <summary>
    /// Acts only on the names BtnEnter and btnHelp; any other name does nothing.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            //进去
            case "BtnEnter":
                {
                    // Outside the Attacking state, entry is refused with tip 532412 before any
                    // config lookup.
                    if (UnitySingleton<TradeManager>.Instance.GetCurrTimeLeagueState() != (int)KFGHZZState.Attacking)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532412));
                        return;
                    }

                    // info2 is null-checked below because TmGrade is zero when there is no
                    // alliance; info1 is null-checked too.
                    KFGHZFightTimeInfo info1 = UnitySingleton<TradeManager>.Instance.GetKFZFightTimeInfoByID((int)MyGrade);
                    KFGHZFightTimeInfo info2 = UnitySingleton<TradeManager>.Instance.GetKFZFightTimeInfoByID((int)TmGrade);

                    // A side whose config can join but which has no enemy blocks entry with tip
                    // 532419, and the own side is checked first. For example, an own grade
                    // joinable with an enemy and a union grade joinable without one still stops at
                    // the second check.
                    if (info1 != null && info1.CheckCanJoin() && !bINoEnemy)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532419));
                        return;
                    }
                    if (info2 != null && info2.CheckCanJoin() && !bTMNoEnemy)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532419));
                        return;
                    }

                    // Tells UIKFBoss whether the own grade can join. It is false when only the
                    // union's grade can join.
                    UIKFBoss.bMainbattle = info1 != null && info1.CheckCanJoin();

                    // Entry is sent when at least one grade can join, always with the own entry's
                    // nID, and the UIKFBoss window is closed after sending. For example, an own
                    // grade that cannot join and a union grade joinable with an enemy give
                    // bMainbattle false, and the message is still sent.
                    if ((info1 != null && info1.CheckCanJoin()) || (info2 != null && info2.CheckCanJoin()))
                    {
                        MSGC2S_LEAGUE_WAR_ENTER msg = new MSGC2S_LEAGUE_WAR_ENTER();
                        msg.nMineID = UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nID;
                        UnitySingleton<NetManager>.Instance.SendMsg(msg);
                        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIKFBoss);
                    }
                    else
                    {
                        // Neither grade can join, so the same tip as the wrong-state case is
                        // shown.
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532412));
                    }
                }
                break;
            case "btnHelp":
                {
                    UnitySingleton<UIManager>.Instance.ShowHelp(99925, 100242, NGUIText.Alignment.Left);
                }
                break;
        }
    }
}
