/*
 * Main guild trade panel: a map of nine building tiles, the guild name, level and league grade,
 * and sub-panels for level-up, depot, skills and boss hunting. Show finds all child components
 * once, then _SetUIData fills each tile from the trade manager's building list in order and calls
 * RefreshData for the header. A tile click writes its 1-based slot to the static ClickBuildPos.
 * FixedUpdate resolves that building's level-1 go-way info and type, runs _GoWay and resets the
 * slot to 0. Confirmation dialogs call back into OnMessageEvent, which relies on curBuildGo still
 * holding the last clicked building.
 */
using UnityEngine;

public class UITradeActive : MonoBehaviour {

    /// <summary>
    /// Written by Item_TradeBuild.OnClick and consumed by FixedUpdate. A value of 0 means no
    /// pending click; 1 to 9 selects builds[slot - 1].
    /// </summary>
    public static int ClickBuildPos = 0;

    private Item_TradeBuild [] builds = new Item_TradeBuild[9];

    private UILabel labName = null;
    private UILabel labLv = null;
    private UILabel labGrade = null;

    private ParticleSystem upEffect = null;

    private UITradeSkill uiTS = null;
    private UITradeLevelUp uiTLU = null;
    private UITradeHuntBoss uiHuntBoss = null;
    private UITradeDepot uiTD = null;

    private GameObject objDayRewardTip = null;

    private bool bInit = false;

    GoWayInfo curBuildGo = null;
    /// <summary>
    /// Type of the last clicked building. _GoWay switches on it for OpenType 3.
    /// </summary>
    int _curBuildT = 0;

    private void InitComponent()
    {
        if (bInit == true)
            return;

        bInit = true;
        Transform buildParent = gameObject.transform.FindChild("TradeBuild/textureBg");
        for (int i = 0; i < 9; i++)
        {
            // Children are named Item_Build1 to Item_Build9. Each tile is given its 1-based slot,
            // matching the ClickBuildPos convention.
            builds[i] = buildParent.FindChild("Item_Build" + (i +1).ToString()).GetComponent<Item_TradeBuild>();
            builds[i].InitPos(i + 1);
        }
        upEffect = buildParent.FindChild("levelup_effect").GetComponent<ParticleSystem>();
        labName = gameObject.transform.FindChild("LabTN").GetComponent<UILabel>();
        labLv = gameObject.transform.FindChild("LabTLv").GetComponent<UILabel>();
        labGrade = gameObject.transform.FindChild("LabTF").GetComponent<UILabel>();
        uiTS = gameObject.transform.FindChild("UISkillUp").GetComponent<UITradeSkill>();
        uiTLU = gameObject.transform.FindChild("UITradeUp").GetComponent<UITradeLevelUp>();
        uiTD = gameObject.transform.FindChild("TradeDepot").GetComponent<UITradeDepot>();
        uiHuntBoss = gameObject.transform.FindChild("UITradeBoss").GetComponent<UITradeHuntBoss>();
        objDayRewardTip = gameObject.transform.FindChild("Btn_QD/sprRedTip").gameObject;
    }

    /// <summary>
    /// upBTYpe is a building type; the level-up effect plays only over a shown tile whose config
    /// type equals it.
    /// </summary>
    private void _SetUIData(int upBTYpe = 0)
    {
        System.Collections.Generic.List<TradeBuildConfig> allData = UnitySingleton<TradeManager>.Instance.GetAllTradeBuilds();
        for (int i = 0; i < 9; i++)
        {
            // Slots map one-to-one to list entries. Entry i fills builds[i] only if it exists and
            // has ShowInUI 1; otherwise the tile is hidden. For example, a list of 6 hides slots 7
            // to 9.
            if (i < allData.Count && allData[i].ShowInUI == 1)
            {
                builds[i].SetData(allData[i]);
                if (upBTYpe == allData[i].type)
                {
                    // Places the effect half the tile's height above the tile's position, using
                    // integer division. For example, a tile at (100, 40) with height 81 gets the
                    // effect at (100, 80).
                    upEffect.transform.localPosition = builds[i].transform.localPosition + 
                                    new Vector3(0,builds[i].GetIconHigh()/2,0);
                    upEffect.Play();
                }
            }
            else
            {
                builds[i].Hide();
            }
        }
        RefreshData();
    }

    public void RefreshData()
    {
        // Returns early until InitComponent has run, because the labels are still null before
        // then.
        if (bInit == false)
            return;
        // The daily-reward dot shows while familydayrewardstate is 0. GetDailyReward uses the same
        // test to allow a claim.
        objDayRewardTip.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("familydayrewardstate") == 0);
        labName.text = UnitySingleton<TradeManager>.Instance.myTradeInfo.szFamilyName;
        labLv.text = UnitySingleton<TradeManager>.Instance.myTradeInfo.familylevel.ToString();
        // Grade 0 shows a fixed localized string; any other grade is looked up as a league name.
        if (UnitySingleton<TradeManager>.Instance.myTradeInfo.TradeGrade == 0)
        {
            labGrade.text = UnitySingleton<DataManager>.Instance.GetString(500045);
        }
        else
        {
            labGrade.text = UnitySingleton<TradeManager>.Instance.GetTradeLeagueMatchName((int)UnitySingleton<TradeManager>.Instance.myTradeInfo.TradeGrade);
        }
        // The boss panel is refreshed only while it is open.
        if (uiHuntBoss.gameObject.activeSelf)
        {
            uiHuntBoss.RefreshData();
        }
    }

    public void GetDailyReward()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("familydayrewardstate") == 0)
        {
            MSGC2S_FAMILY_GETDAYREWARD familydayrewardstat = new MSGC2S_FAMILY_GETDAYREWARD();
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(familydayrewardstat));
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100441));
        }

    }

    public void Show()
    {
        InitComponent();
        gameObject.SetActive(true);
        _SetUIData();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Callback for the confirmation dialogs opened in _GoWay, and only an OK press acts. The
    /// EnterTradeScene dialog sends the enter-region request. Any other type, including the NULL
    /// type used for OpenType 2, follows curBuildGo with the trade window type and closes the trade
    /// UI.
    /// </summary>
    public void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            if (messageType == MessageDisposType.EnterTradeScene)
            {
                MSGC2S_FAMILY_ENTERREGION myEnterRegion = new MSGC2S_FAMILY_ENTERREGION();
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(myEnterRegion));
            }
            else
            {
                if (curBuildGo != null)
                {
                    curBuildGo.GoWay(GoWayWinType_W.Trade_W);
                    UnitySingleton<UIManager>.Instance.CloseWindowByID(UI_ID_NAME.UITrade, false);
                }
            }
        }
    }

    void _GoWay()
    {
        if (curBuildGo == null)
        {
            return;
        }
        // OpenType 2 requires level 160. If a family quest is already in progress, it redirects to
        // the quest UI instead of showing the dialog.
        if (curBuildGo.OpenType == 2)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < 160)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,
                        UnitySingleton<DataManager>.Instance.GetString(501667));
                return;
            }
            //判断是否是在商会任务期间
            for (int i = 0; i < UnitySingleton<QuestManager>.Instance.NowQuestList.Count; i++)
            {
                Quest curQuest = UnitySingleton<QuestManager>.Instance.NowQuestList[i];
                if (curQuest.m_nQuestType == EQuestType.QUESTTYPE_FAMILY ||
                    curQuest.m_nQuestType == EQuestType.QUESTTYPE_FAMILYTTable)
                {
                    // Opens the quest UI with wantOpenUI set to 2 and registers the trade UI to
                    // reopen afterwards.
                    UIQuest.wantOpenUI = 2;
                    UIManager.SetUIReOpenData(UI_ID_NAME.UITrade, UI_ID_NAME.UIQuest, null);
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIQuest);
                    return;
                }
            }
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 100464,
                MessageDisposType.NULL, OnMessageEvent);
        }
        else if (curBuildGo.OpenType == 3)
        {
            // OpenType 3 opens a panel or action chosen by building type. Types not listed, such
            // as 5, 6 and 8, do nothing.
            switch(_curBuildT)
            {
                //升级
                case 1:
                    uiTLU.Show();
                    break;
                case 2://出售仓库
                    uiTD.Show();
                    break;
                case 3://临时任务
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < 160) {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,
                            UnitySingleton<DataManager>.Instance.GetString(501667));
                        return;
                    }
                    // Once the level check passes, type 3 sends its message directly without
                    // opening any panel.
                    MSGS2C_FAMILY_ACCEPTQUEST myacceptmsg = new MSGS2C_FAMILY_ACCEPTQUEST();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(myacceptmsg));
                    break;
                case 4://技能
                    uiTS.Show();
                    break;
                case 7:
                    // If the player is already in the family region, entering is refused with a
                    // tip. Otherwise a confirmation is shown, and its OK is handled in
                    // OnMessageEvent.
                    if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_FAMILY)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,
                                UnitySingleton<DataManager>.Instance.GetString(501675));
                        return;
                    }
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 104023,
                        MessageDisposType.EnterTradeScene, OnMessageEvent);
                    break;
                case 9://boss
                    uiHuntBoss.Show();
                    break;
            }
        }
        else
        {
            // All other open types call GoWay(0) and close the trade window only when it returns
            // true.
            if (curBuildGo.GoWay(0) == true)
            {
                UnitySingleton<UIManager>.Instance.CloseWindowByID(UI_ID_NAME.UITrade, false);
            }
        }
    }

    /// <summary>
    /// Updates every tip without rebuilding the layout. Tiles hidden by _SetUIData have BuildType 0
    /// and just clear their dot.
    /// </summary>
    public void RefreshAllRed()
    {
        if (bInit == false)
            return;
        objDayRewardTip.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("familydayrewardstate") == 0);
        for(int i = 0; i < builds.Length; i++)
        {
            builds[i].RefreshRed();
        }
    }

    void FixedUpdate()
    {
        if (ClickBuildPos > 0)
        {
            // The slot's BuildType, set by that tile's last SetData, is looked up again as a
            // config. A hidden tile has type 0.
            TradeBuildConfig tbc = UnitySingleton<TradeManager>.Instance.GetTradeBuildByType((byte)builds[ClickBuildPos - 1].BuildType);
            if (tbc == null)
            {
                ClickBuildPos = 0;
                return;
            }
            // Only level-1 info is used, matching how the tiles were laid out.
            TradebuildLevelInfo curLevelInfo = tbc.GetTradeBuildLevelInfo(1);
            if (curLevelInfo == null)
            {
                ClickBuildPos = 0;
                return;
            }
            curBuildGo = curLevelInfo.goInfo;
            _curBuildT = tbc.type;
            _GoWay();
            // The slot is reset on every path, including the early returns above, so each click is
            // handled once.
            ClickBuildPos = 0;
        }
    }
}
