/*
 * Runs a two-tab quest window: one tab lists the player's main and branch quests with their
 * objectives and rewards, and the other shows a single family quest with its own buttons and
 * reward flow. Show reads the static wantOpenUI and ShowByType swaps the panels. The story path
 * runs ShowAllAccept, which reads QuestManager's accepted and obtainable lists, fills the main
 * slot and a pooled list of branch rows, then places the highlight. Clicks arrive as object names
 * in _OnClick, which parses IDs encoded into those names. Static flags let other code start the
 * reward effect or a family-quest refresh, and FixedUpdate consumes them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIQuest : UIWindow
{
    /// <summary>
    /// Pool of cloned branch-quest rows. Rows are added but never removed, and entry i of
    /// CurrBranchQuestList is always drawn into showList[i], so skipped entries leave their row
    /// hidden.
    /// </summary>
    private List<GameObject> showList = new List<GameObject>();

    /// <summary>
    /// Story-tab reward slots. ShowDetail fills currency-type rewards first, then item rewards, in
    /// slot order.
    /// </summary>
    private Item_Good[] goodsList = new Item_Good[4];
    /// <summary>
    /// Story-tab objective labels, Label_Dist1 to Label_Dist6 under Function/DistList.
    /// </summary>
    private UILabel[] distList = new UILabel[6];
    /// <summary>
    /// Target name that Move travels to. QuestDec, GQuestDec and getKeyQuestString set it. When it
    /// is empty, Move does nothing after its checks.
    /// </summary>
    private string findName = string.Empty;

    /// <summary>
    /// Family-tab counterparts of distList and goodsList, filled by GQuestDec and ShowGuildInfo.
    /// </summary>
    private UILabel[] GdistList = new UILabel[6];
    private Item_Good[] GgoodsList = new Item_Good[4];
    /// <summary>
    /// Rebuilt by GetBranchQuestList on every ShowAllAccept.
    /// </summary>
    private List<Quest> CurrBranchQuestList = new List<Quest>();

    /// <summary>
    /// Formatted into the confirmation text shown before the Btn_Flash request.
    /// </summary>
    private const int FlashGet = 10;

    /// <summary>
    /// Tab to open on the next Show: 1 or 0 is the story tab and 2 is the family tab. Show treats 0
    /// as 1, and Hide resets it to 0.
    /// </summary>
    public static int wantOpenUI = 0;
    /// <summary>
    /// Tab currently drawn. ShowByType skips all work when asked for this same value, so Hide
    /// resets it to force a redraw on the next Show.
    /// </summary>
    private int curShowUIType;
    /// <summary>
    /// Makes Init run its child lookups only once.
    /// </summary>
    private bool bInit = false;

    private UIGrid grid;
    private UILabel labTitle;
    private UILabel labFNum;
    private GameObject vipIcon;
    private GameObject uiStory;
    private GameObject btnMove;
    private GameObject btnFindWay;

    private GameObject Btn_AcceptQuest;
    private GameObject Btn_GuildQuest;
    /// <summary>
    /// Selection highlight sprite. It is reparented onto whichever row is selected and resized for
    /// that row.
    /// </summary>
    private Transform check;


    /// <summary>
    /// LocalSetting key. A value above 0 skips the Btn_Flash confirmation prompt.
    /// </summary>
    private const string FlashGetGuild = "Key_FleshGT";

    private Transform item_zhuxian;
    private UISprite zhuxianSpr;
    private UILabel zhuxianTit;
    private UILabel zhuxianSte;

    private UIPanel panel;
    private UIScrollView uiScrollView;

    private UIGrid goodsGrid;

    /// <summary>
    /// Set by other code to preselect an unaccepted quest row. ShowAllAccept clears it after use,
    /// so it applies to one refresh only.
    /// </summary>
    public static Quest wantOpenWeiJieQuest = null;
    /// <summary>
    /// Quest most recently described by QuestDec or GQuestDec. Move checks its level, type and
    /// state.
    /// </summary>
    private Quest checkQuest;

    private int curShow = 0;
    /// <summary>
    /// Group and quest IDs of the quest shown in detail. FindWay, the disband message and LabelFind
    /// clicks use them.
    /// </summary>
    private int curGroupID = 0;
    private int curQuestID = 0;
    /// <summary>
    /// Tab-button marker. ShowByType reparents it onto the active tab button and zeroes its
    /// position.
    /// </summary>
    private Transform tranCheck;

    private GameObject objNoZhuX;
    private GameObject obgNoZhiX;

    private GameObject uiGuild;

    private UILabel Glabname;
    private UILabel GlabTitle;
    private UILabel GlabGuildQuestNum;

    private UILabel GlabFNum;
    private GameObject GvipIcon;

    private Transform GBtn_Move;
    private Transform GBtn_FindWay;
    private Transform GBtn_GetReward;
    private Transform GBtn_Flash;

    private UIGrid GgoodsGrid;

    private GameObject UIBox;
    private GameObject UIGoods;
    /// <summary>
    /// Copies the requested special type into wantOpenUI, so the next Show opens that tab.
    /// </summary>
    internal static void SetGoWayInfo(GoWayInfo info)
    {
        UIQuest.wantOpenUI = info.SpecialType;
    }
    /// <summary>
    /// Caches child objects by hierarchy path. Every path here has to exist in the window prefab,
    /// because each result is used straight away.
    /// </summary>
    private void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;
        uiStory = transform.FindChild("UIStory").gameObject;
        uiGuild = transform.FindChild("UIGuild").gameObject;
        Glabname = uiGuild.transform.FindChild("Label_name").GetComponent<UILabel>();
        GlabTitle = uiGuild.transform.FindChild("Function/Label_Title").GetComponent<UILabel>();
        GlabGuildQuestNum = uiGuild.transform.FindChild("Function/Label_Num").GetComponent<UILabel>();
        // Labels are named Label_Dist1 to Label_Dist6, hence the i + 1.
        for (int i = 0; i < 6; ++i)
        {
            GdistList[i] = uiGuild.transform.FindChild("Function/DistList/Label_Dist" + (i + 1)).GetComponent<UILabel>();
        }
        GgoodsGrid = uiGuild.transform.FindChild("GoodList").GetComponent<UIGrid>();
        for (int i = 0; i < 4; ++i)
        {
            GgoodsList[i] = uiGuild.transform.FindChild("GoodList/Item_Goods" + (i + 1)).GetComponent<Item_Good>();
        }
        GBtn_Move = uiGuild.transform.FindChild("Btn_Move");
        GBtn_FindWay = uiGuild.transform.FindChild("Btn_FindWay");
        GBtn_GetReward = uiGuild.transform.FindChild("Btn_GetReward");
        GBtn_Flash = uiGuild.transform.FindChild("Btn_Flash");
        GlabFNum = GBtn_Move.FindChild("Label_FNum").GetComponent<UILabel>();
        GvipIcon = GBtn_Move.FindChild("VipIcon").gameObject;

        UIBox = transform.FindChild("UIBox").gameObject;
        UIGoods = transform.FindChild("UIGoods").gameObject;
        // Found at the window root here. InitEffect later moves it under UIBox.
        chest_epic = transform.FindChild("chest_epic").gameObject;
        tranCheck=transform.FindChild("Checkmark");
        //初始化Story
        check = uiStory.transform.FindChild("check");
        Btn_AcceptQuest = transform.FindChild("Btn_AcceptQuest").gameObject;
        Btn_GuildQuest = transform.FindChild("Btn_GuildQuest").gameObject;
        labTitle = uiStory.transform.FindChild("Function/Label_Title").GetComponent<UILabel>();
        grid = uiStory.transform.FindChild("Panel/Grid").GetComponent<UIGrid>();
        panel = uiStory.transform.FindChild("Panel").GetComponent<UIPanel>();
        uiScrollView = uiStory.transform.FindChild("Panel").GetComponent<UIScrollView>();

        objNoZhuX = uiStory.transform.FindChild("Item_zhuxian/Lab_noZhuX").gameObject;
        obgNoZhiX = uiStory.transform.FindChild("Panel/Lab_noZhiX").gameObject;

        btnMove = uiStory.transform.FindChild("Btn_Move").gameObject;
        btnFindWay = uiStory.transform.FindChild("Btn_FindWay").gameObject;

        labFNum = btnMove.transform.FindChild("Label_FNum").GetComponent<UILabel>();
        vipIcon = btnMove.transform.FindChild("VipIcon").gameObject;

        item_zhuxian = uiStory.transform.FindChild("Item_zhuxian");
        zhuxianSpr = item_zhuxian.FindChild("targetBG").GetComponent<UISprite>();
        zhuxianTit = item_zhuxian.FindChild("Label_name").GetComponent<UILabel>();
        zhuxianSte = item_zhuxian.FindChild("Label_state").GetComponent<UILabel>();

        goodsGrid = uiStory.transform.FindChild("GoodList").GetComponent<UIGrid>();

        for (int i = 0; i < 4; ++i)
        {
            goodsList[i] = uiStory.transform.FindChild("GoodList/Item_Goods" + (i + 1)).GetComponent<Item_Good>();
        }

        for (int i = 0; i < 6; ++i)
        {
            distList[i] = uiStory.transform.FindChild("Function/DistList/Label_Dist" + (i + 1)).GetComponent<UILabel>();
        }
    }
    GameObject chest_epic;
    /// <summary>
    /// Waits 0.1 s, then hides UIBox and parents the chest effect under it at a fixed local offset,
    /// so the effect shows only when OpenChuanSongMen reactivates the box.
    /// </summary>
    IEnumerator InitEffect()
    {
        yield return new WaitForSeconds(0.1f);
        UIBox.SetActive(false);
        chest_epic.transform.parent = UIBox.transform;
        chest_epic.transform.localPosition = new Vector3(0, -120, -502);
    }
    /// <summary>
    /// Plays the reward effect. Setting chest_epic inactive and then active restarts it from the
    /// beginning. ShowGoods runs on the App singleton's coroutine runner, so it follows that
    /// object's lifetime rather than this window's.
    /// </summary>
    void OpenChuanSongMen()
    {
        UnitySingleton<SoundManager>.Instance.PlaySound(2031);
        UIBox.SetActive(true);
        chest_epic.SetActive(false);
        chest_epic.SetActive(true);
        UnitySingleton<App>.Instance.StartCoroutine(ShowGoods());
    }
    private static bool bRandomData = false;
    /// <summary>
    /// One-shot request from other code to play the reward effect. FixedUpdate clears it before
    /// acting.
    /// </summary>
    public static bool bePlayEffect = false;
    public static bool beFlashQuest = false;

    /// <summary>
    /// Polls the two static flags. Each is cleared before it is handled, so one set produces one
    /// action. For a refresh, a familyDQ value of 70 or more hides the window instead of redrawing.
    /// A null result from GetCurrGuildQuest leaves the current content in place.
    /// </summary>
    void FixedUpdate()
    {
        if (bePlayEffect)
        {
            bePlayEffect = false;
            OpenChuanSongMen();
        }
        if (beFlashQuest)
        {
            beFlashQuest = false;
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("familyDQ") >= 70)
            {
                Hide();
                return;
            }
            Quest quest = null;
            quest = GetCurrGuildQuest();

            if (quest == null)
            {
                return;
            }
            ShowGuildQuest(quest);
        }
    }
    /// <summary>
    /// After 2.8 s, replaces the chest effect with the reward item, built from the goods for reward
    /// index 4 with ExpNum as its amount.
    /// </summary>
    IEnumerator ShowGoods()
    {
        yield return new WaitForSeconds(2.8f);
        UIBox.SetActive(false);
        UIGoods.transform.FindChild("ItemMyGoods").GetComponent<Item_Good>().SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(QuestManager.GetRewardIndex(4)), ExpNum);
        UIGoods.SetActive(true);
    }
    /// <summary>
    /// Amount shown on the reward item in ShowGoods. Other code sets it before triggering the
    /// effect.
    /// </summary>
    public static int ExpNum = 0;
    /// <summary>
    /// Returns true only when familyDQ is exactly 10, 20, ... or 70 and familyTQ differs from
    /// familyDQ / 10. For example, DQ 30 with TQ 2 gives true, DQ 30 with TQ 3 gives false, and DQ
    /// 35 gives false from the default case.
    /// </summary>
    public static bool GetFinishRandom()
    {
        int gulidIndex = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("familyDQ");
        int myIndex = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("familyTQ");
        switch (gulidIndex)
        {
            case 10:
                return myIndex != 1;
            case 20:
                return myIndex != 2;
            case 30:
                return myIndex != 3;
            case 40:
                return myIndex != 4;
            case 50:
                return myIndex != 5;
            case 60:
                return myIndex != 6;
            case 70:
                return myIndex != 7;
            default:
                return false;
        }
    }
    /// <summary>
    /// Orders quests by the numeric value of m_nQuestType, ascending. It returns 1 whenever a's
    /// type is not smaller, so quests of the same type are not ordered by any other field.
    /// </summary>
    private int Compare(Quest a, Quest b)
    {
        if ((int)a.m_nQuestType < (int)b.m_nQuestType)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }
    /// <summary>
    /// Orders by type, then level, then groupID, then QuestID, all ascending. For example, equal
    /// type and level with groups 3 and 5 returns -1. A lower type on b, or a higher level or group
    /// on a, falls through to the final 1.
    /// </summary>
    private int Compare(_NpcQuestInfo a, _NpcQuestInfo b)
    {
        if ((int)a.nQuestType < (int)b.nQuestType)
        {
            return -1;
        }
        else if (a.nQuestType == b.nQuestType)
        {
            if (a.nQuestLevel < b.nQuestLevel)
            {
                return -1;
            }
            else if (a.nQuestLevel == b.nQuestLevel)
            {
                if (a.groupID < b.groupID)
                {
                    return -1;
                }
                else if (a.groupID == b.groupID)
                {
                    if (a.QuestID < b.QuestID)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }
        }
        return 1;
    }

    /// <summary>
    /// Accepted main-type quest shown in the main slot. CurrZXQuestUn holds the obtainable one when
    /// none is accepted. CurrJZQuest is the first accepted elder-type quest.
    /// </summary>
    private Quest CurrZXQuestAl;
    private Quest CurrJZQuest;
    private _NpcQuestInfo CurrZXQuestUn;
    /// <summary>
    /// Rebuilds the story tab. It resets scrolling, finds the elder quest, fills the main slot,
    /// sorts both lists, rebuilds and draws the branch rows, then positions the highlight and
    /// scrolls to any requested row.
    /// </summary>
    public void ShowAllAccept()
    {
        // Returns the scroll panel to its top position with no clip offset before the rows are
        // redrawn.
        uiScrollView.DisableSpring();
        panel.gameObject.transform.localPosition = new Vector3(-273, 11, 0);
        panel.clipOffset = Vector2.zero;
        for (int i = 0; i < showList.Count; ++i)
        {
            showList[i].gameObject.SetActive(false);
        }

        List<Quest> yjList = new List<Quest>();
        // yjList refers to QuestManager's own list, not a copy, so the Sort below reorders
        // NowQuestList itself. The list created above is discarded.
        yjList = UnitySingleton<QuestManager>.Instance.NowQuestList;


        // Runs before QuestCanGetList is read below; keep this order.
        UnitySingleton<QuestManager>.Instance.GetCanGetList();

        List<_NpcQuestInfo> wjList = new List<_NpcQuestInfo>();
        wjList = UnitySingleton<QuestManager>.Instance.QuestCanGetList;

        CurrZXQuestAl = null;
        CurrZXQuestUn = null;

        // Must run before ShowZXQuestInfo, because ShowDetail and QuestDec read CurrJZQuest to
        // decide the main quest's text and buttons.
        GetJieZhiQuest(yjList);
        
        ShowZXQuestInfo(yjList, wjList);

        if (CurrZXQuestAl==null && CurrZXQuestUn==null)
        {
            Debug.LogError("主线任务为空");
            objNoZhuX.SetActive(true);
        }
        else
        {
            objNoZhuX.SetActive(false);
        }

        // Sorting before GetBranchQuestList makes the rows appear in the comparer's order:
        // accepted quests first, then obtainable ones.
        yjList.Sort(this.Compare);
        wjList.Sort(this.Compare);

        GetBranchQuestList(yjList, wjList);

        if (CurrBranchQuestList.Count<=0)
        {
            obgNoZhiX.SetActive(true);
            check.gameObject.SetActive(false);
        }
        else
        {
            obgNoZhiX.SetActive(false);
            for (int i = 0; i < CurrBranchQuestList.Count; ++i)
            {
                if (CurrBranchQuestList[i] == null)
                {
                    continue;
                }
                if (CurrBranchQuestList[i].m_nQuestType != EQuestType.QUESTTYPE_BRANCH)
                {
                    continue;
                }

                GameObject go;
                // Grows the pool until index i exists, cloning the hidden Item_Quest template
                // under the panel into the grid.
                while (i >= showList.Count)
                {
                    go = GameObject.Instantiate(panel.transform.FindChild("Item_Quest").gameObject);
                    go.SetActive(false);
                    go.transform.parent = grid.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    showList.Add(go);
                }

                Quest q = CurrBranchQuestList[i];

                // Row label: the formatted level string followed by the quest's name.
                showList[i].transform.FindChild("Label_Name").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(190830), Helper.SupremeLvDaiLv((uint)q.m_nQuestLevel)) + UnitySingleton<DataManager>.Instance.GetString(q.m_nQuestName);
                showList[i].transform.FindChild("Label_State").GetComponent<UILabel>().text = GetQuestStateDes(q.mQuestState);

                // The row name encodes state and IDs as ItemAccept_<group>_<quest> or
                // ItemUnAccept_<group>_<quest>. _OnClick splits on '_' to recover them. Quests in
                // QUEST_STATE_NONE count as unaccepted.
                showList[i].name = q.mQuestState != EQuestState.QUEST_STATE_NONE ? "ItemAccept_" + Helper.IntToString(q.GroupID, 2) + "_" + q.m_nQuestID : "ItemUnAccept_" + Helper.IntToString(q.GroupID, 2) + "_" + q.m_nQuestID;

                showList[i].gameObject.SetActive(true);
                q = null;
            }
            // Asks the grid to lay out the newly activated rows.
            grid.repositionNow = true;
        }

        #region Check
        // Default selection is the main slot, with its larger size and offset. Toggling active
        // re-enables the sprite under its new parent.
        check.parent = item_zhuxian;
        check.GetComponent<UISprite>().width = 370;
        check.GetComponent<UISprite>().height = 100;
        check.transform.localPosition = new Vector3(142, -10, 0);
        check.gameObject.SetActive(false);
        check.gameObject.SetActive(true);

        // Moves the highlight to the requested unaccepted row and queries its details.
        if (wantOpenWeiJieQuest != null)
        {
            string itemName = string.Empty;
            itemName = "ItemUnAccept_" + Helper.IntToString(wantOpenWeiJieQuest.GroupID, 2) + "_" + wantOpenWeiJieQuest.m_nQuestID;
            check.parent = grid.transform.FindChild(itemName);
            check.GetComponent<UISprite>().width = 370;
            check.GetComponent<UISprite>().height = 80;
            check.transform.localPosition = Vector3.zero;
            check.gameObject.SetActive(false);
            check.gameObject.SetActive(true);
            SendRequestDetail(wantOpenWeiJieQuest.GroupID, wantOpenWeiJieQuest.m_nQuestID);
            // Scrolls only when there are more than six rows. index counts grid children before
            // the match, hidden ones included. Beyond index 5, each extra row shifts the panel by
            // 68 units. For example, index 8 moves the panel to y = 11 + 204 = 215 with a clip
            // offset of -204.
            if (grid.transform.childCount > 6)
            {
                int index = 0;
                for (int k = 0; k < grid.transform.childCount; k++)
                {
                    if (grid.transform.GetChild(k).name != itemName)
                    {
                        ++index;
                    }
                    else
                    {
                        break;
                    }
                }
                if (index > 5)
                {
                    panel.gameObject.transform.localPosition = new Vector3(-273, 11 + 68 * (index - 5), 0);
                    panel.clipOffset = new Vector2(0, -68 * (index - 5));
                }
            }
            wantOpenWeiJieQuest = null;
        }
        #endregion
    }

    /// <summary>
    /// Keeps only the first elder-type quest in list order, or null if there is none.
    /// </summary>
    private void GetJieZhiQuest(List<Quest> yjList)
    {
        CurrJZQuest = null;
        for (int i = 0; i < yjList.Count; ++i)
        {
            if (yjList[i].m_nQuestType == EQuestType.QUESTTYPE_ELDER)
            {
                CurrJZQuest = yjList[i];
                return;
            }
        }
    }

    /// <summary>
    /// Collects accepted branch quests at or below the player's level, then every obtainable branch
    /// quest converted to Quest. The level filter applies only to the accepted ones.
    /// </summary>
    private void GetBranchQuestList(List<Quest> yjList, List<_NpcQuestInfo> wjList)
    {
        CurrBranchQuestList.Clear();
        for (int i = 0; i < yjList.Count; ++i)
        {
            if (yjList[i].m_nQuestType == EQuestType.QUESTTYPE_BRANCH)
            {
                if (yjList[i].m_nQuestLevel <= UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel)
                {
                    CurrBranchQuestList.Add(yjList[i]);
                }

            }
        }
        for (int i = 0; i < wjList.Count; ++i)
        {
            if (wjList[i].nQuestType == EQuestType.QUESTTYPE_BRANCH)
            {
                CurrBranchQuestList.Add(UnitySingleton<QuestManager>.Instance.NpcQuestInfoToQuest(wjList[i]));
            }
        }
    }

    /// <summary>
    /// Fills the main slot. Every qualifying accepted main quest overwrites the slot, so the last
    /// one in list order is shown. Obtainable main quests are used only when none is accepted; each
    /// one found sends a detail query. The action buttons are greyed when no quest was found.
    /// </summary>
    public void ShowZXQuestInfo(List<Quest> yjList, List<_NpcQuestInfo> wjList)
    {
        Quest q = null;
        for (int i = 0; i < yjList.Count; ++i)
        {
            if (yjList[i].m_nQuestType == EQuestType.QUESTTYPE_MAIN)
            {
                if (yjList[i].m_nQuestLevel <= UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel)
                {
                    CurrZXQuestAl = yjList[i];
                    q = yjList[i];

                    zhuxianTit.text = UnitySingleton<DataManager>.Instance.GetString(q.m_nQuestName);
                    zhuxianSte.text = GetQuestStateDes(q.mQuestState);

                    ShowDetail(q);
                }
            }
        }

        if (q == null)
        {
            for (int i = 0; i < wjList.Count; ++i)
            {

                if (wjList[i].nQuestType == EQuestType.QUESTTYPE_MAIN)
                {
                    q = UnitySingleton<QuestManager>.Instance.NpcQuestInfoToQuest(wjList[i]);
                    // Set before the null check, so CurrZXQuestUn can be non-null even when the
                    // conversion fails.
                    CurrZXQuestUn = wjList[i];
                    if (q == null)
                    {
                        continue;
                    }
                    zhuxianTit.text = UnitySingleton<DataManager>.Instance.GetString(q.m_nQuestName);
                    zhuxianSte.text = GetQuestStateDes(q.mQuestState);
                    SendRequestDetail(wjList[i].groupID,wjList[i].QuestID);
                }
            }
        }

        if (q==null)
        {
            btnGrey(false);
        }
        else
        {
            btnGrey(true);
        }
    }

    /// <summary>
    /// Maps the four handled states to text strings. Any other state yields an empty string.
    /// </summary>
    private string GetQuestStateDes(EQuestState state)
    {
        switch (state)
        {
            case EQuestState.QUEST_STATE_CANDILIVER:
                return UnitySingleton<DataManager>.Instance.GetString(150146);
            case EQuestState.QUEST_STATE_FAILED:
                return UnitySingleton<DataManager>.Instance.GetString(90120);
            case EQuestState.QUEST_STATE_DOING:
                return UnitySingleton<DataManager>.Instance.GetString(90119);
            case EQuestState.QUEST_STATE_NONE:
                return UnitySingleton<DataManager>.Instance.GetString(90118);
            default:
                return string.Empty;
        }
    }

    public void UpdateQuest()
    {
        ShowAllAccept();
    }

    /// <summary>
    /// Sends a detail query for the given group and quest, with npcID and nType left at 0. This
    /// method draws nothing itself.
    /// </summary>
    private void SendRequestDetail(int gID, int qID)
    {
        MSGC2S_QUERYQUESTDETAIL qu = new MSGC2S_QUERYQUESTDETAIL();
        qu.groupID = (uint)gID;
        qu.questID = (uint)qID;
        qu.npcID = 0;
        qu.nType = 0;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(qu));
    }

    /// <summary>
    /// true enables the move and find-way colliders with their active sprites. false disables them
    /// with the grey sprite and also hides the reward grid.
    /// </summary>
    private void btnGrey(bool bG)
    {
        btnMove.GetComponent<BoxCollider>().enabled = bG;
        btnMove.transform.FindChild("Background").GetComponent<UISprite>().spriteName = bG == false ? "button_26" : "button_25";
        btnFindWay.GetComponent<BoxCollider>().enabled = bG;
        btnFindWay.transform.FindChild("Background").GetComponent<UISprite>().spriteName = bG == false ? "button_26" : "button_24";
        goodsGrid.gameObject.SetActive(bG);
    }

    /// <summary>
    /// Draws one quest in the story detail area: title, objectives via QuestDec, and rewards. A
    /// null quest only greys the buttons.
    /// </summary>
    public void ShowDetail(Quest quest)
    {
        if (quest == null)
        {
            btnGrey(false);
            return;
        }
        else
        {
            btnGrey(true);
        }
        findName = string.Empty;
        curGroupID = quest.GroupID;
        curQuestID = quest.m_nQuestID;
        labTitle.text = UnitySingleton<DataManager>.Instance.GetString(quest.m_nQuestName);
        QuestDec(quest);

        for (int i = 0; i < 4; ++i)
        {
            goodsList[i].gameObject.SetActive(false);
        }
        btnMove.SetActive(true);
        btnFindWay.SetActive(true);

        // While an elder quest is accepted, a main quest's detail hides both buttons and shows no
        // rewards.
        if (CurrJZQuest != null && quest.m_nQuestType == EQuestType.QUESTTYPE_MAIN)
        {
            btnMove.SetActive(false);
            btnFindWay.SetActive(false);
            return;
        }

        if (quest.m_pQuestPay == null)
        {
            return;
        }
        int index = 0;
        // Currency-type rewards come first; a reward is skipped when its computed value is 0 or
        // less.
        for (int i = 0; i < quest.m_pQuestPay.questReward.Count; ++i)
        {
            Int64 value = QuestManager.GetRewardValue(quest.m_pQuestPay.questReward[i].Value, quest.m_pQuestPay.questReward[i].type);
            if (value <= 0)
            {
                continue;
            }
            int type = QuestManager.GetRewardIndex(quest.m_pQuestPay.questReward[i].type);
            goodsList[index].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(type), value);
            goodsList[index].gameObject.SetActive(true);
            ++index;
        }
        for (int i = 0; i < quest.m_pQuestPay.mGoods.Count; ++i)
        {
            // nOccupation -1 skips the occupation test, so that item is shown to every player. Any
            // other value must match the player's occupation.
            if (quest.m_pQuestPay.mGoods[i].nOccupation != -1)
            {
                if (quest.m_pQuestPay.mGoods[i].nOccupation != UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                {
                    continue;
                }
            }
            if (index >= goodsList.Length)
            {
                break;
            }
            goodsList[index].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(quest.m_pQuestPay.mGoods[i].strGoodsName), quest.m_pQuestPay.mGoods[i].nNumber);
            goodsList[index].gameObject.SetActive(true);
            ++index;
        }
        goodsGrid.repositionNow = true;
    }
    /// <summary>
    /// Writes the objective text for the story tab by quest state. It also sets findName and
    /// encodes the travel target into the label's name, which _OnClick reads back.
    /// </summary>
    private void QuestDec(Quest quest)
    {
        string str = string.Empty;
        checkQuest = quest;
        for (int i = 0; i < 6; ++i)
        {
            distList[i].gameObject.SetActive(false);
        }

        if (quest.mQuestState == EQuestState.QUEST_STATE_NONE)
        {
            if (CurrJZQuest != null && quest.m_nQuestType == EQuestType.QUESTTYPE_MAIN)
            {
                // An elder quest makes the main quest's text name the elder, looked up through the
                // scroll entry for the elder quest's group.
                ElderInfo elder = UnitySingleton<DataManager>.Instance.GetElderByEID((uint)UnitySingleton<QuestManager>.Instance.CheckScrListHaveQuest(CurrJZQuest.GroupID).scrollID);
                distList[0].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530511), UnitySingleton<DataManager>.Instance.GetString(elder.ElderNameIndex));
            }
            else if (quest.m_nQuestType == EQuestType.QUESTTYPE_ADVENTURE)//冒险
            {
                distList[0].text = UnitySingleton<DataManager>.Instance.GetString(150788);
            }
            else
            {
                distList[0].text = UnitySingleton<DataManager>.Instance.GetString(quest.m_nUnAcceptdist);
            }
            findName = UnitySingleton<QuestManager>.Instance.FindQuestNpcGet(curQuestID, curGroupID);
            str = findName;
            // For example, target Npc with state 0 gives LabelFind_Npc_0. _OnClick reads the
            // target as part 1 and the state as part 2.
            distList[0].gameObject.name = "LabelFind_" + str + "_" + (int)quest.mQuestState;
            distList[0].gameObject.SetActive(true);
        }
        else if (quest.mQuestState == EQuestState.QUEST_STATE_FAILED)
        {
            distList[0].text = UnitySingleton<DataManager>.Instance.GetString(quest.m_nUnAcceptdist) + UnitySingleton<DataManager>.Instance.GetString(150038);
            findName = UnitySingleton<QuestManager>.Instance.FindQuestNpcGet(curQuestID, curGroupID);
            str = findName;
            distList[0].gameObject.name = "LabelFind_" + str + "_" + (int)quest.mQuestState;
            distList[0].gameObject.SetActive(true);
        }
        else if (quest.mQuestState == EQuestState.QUEST_STATE_CANDILIVER)
        {
            distList[0].text = UnitySingleton<DataManager>.Instance.GetString(quest.m_nCandiliverdist);
            findName = UnitySingleton<QuestManager>.Instance.FindQuestNpcSend(curQuestID, curGroupID);
            str = findName;
            distList[0].gameObject.name = "LabelFind_" + str + "_" + (int)quest.mQuestState;
            distList[0].gameObject.SetActive(true);
        }
        else if (quest.m_mQuestVariable.Count == 0)
        {
            distList[0].text = UnitySingleton<DataManager>.Instance.GetString(quest.m_nCandiliverdist);
            distList[0].gameObject.name = "Label_Dist" + quest.m_nCandiliverdist;
            distList[0].gameObject.SetActive(true);
        }
        else
        {
            // index advances for every variable, so one with m_nFinalValue 0 leaves its slot
            // hidden. For example, final values 5, 0, 3 fill labels 0 and 2.
            int index = 0;
            foreach (QuestVariable variable in quest.m_mQuestVariable.Values)
            {
                if (variable.m_nFinalValue > 0)
                {
                    distList[index].text = UnitySingleton<DataManager>.Instance.GetString(variable.m_nVarDesc);
                    // Appends progress, for example (2 / 5).
                    distList[index].text += "(" + variable.m_nCurrentValue + " / " + variable.m_nFinalValue + ")";
                    distList[index].gameObject.name = "Label_Dist" + variable.m_nVarDesc;
                    distList[index].gameObject.SetActive(true);
                }
                ++index;
            }
            findName = getKeyQuestString(quest);
        }
    }
    /// <summary>
    /// Returns the name for the first variable that has a positive goal not yet reached. It returns
    /// an empty string when every goal is met or there are no variables.
    /// </summary>
    private string getKeyQuestString(Quest quest)
    {
        foreach (QuestVariable variable in quest.m_mQuestVariable.Values)
        {
            if (variable.m_nFinalValue > 0)
            {
                if (variable.m_nFinalValue != variable.m_nCurrentValue)
                {
                    return UnitySingleton<DataManager>.Instance.GetOldName(variable.m_nVarDesc);
                }
            }
        }
        return string.Empty;
    }



    /// <summary>
    /// Starts pathfinding for the quest identified by curGroupID and curQuestID, with findIndex 0
    /// and state NULL.
    /// </summary>
    public void FindWay()
    {
        Quest quest = UnitySingleton<QuestManager>.Instance.GetQuestByID(curQuestID, curGroupID);
        int findIndex = 0;
        QuestManager.QuestFindWay(curGroupID, curQuestID, ref findIndex, EQuestState.NULL, quest);

    }
    /// <summary>
    /// Checks in this order: player level against checkQuest, carriage type, and an adventure quest
    /// not yet accepted. It then travels to findName. A target on a map of type 101 reached from
    /// another map type only stores the target map and asks for confirmation, instead of
    /// transferring.
    /// </summary>
    public void Move()
    {
        if (checkQuest.m_nQuestLevel > UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(530513));
            return;
        }
        if (checkQuest.m_nQuestType == EQuestType.QUESTTYPE_CARRIAGE)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150410, MessageDisposType.NULL, null);
            return;
        }
        //冒险类型 并且不可接取 关闭移动选项
        if (checkQuest.m_nQuestType == EQuestType.QUESTTYPE_ADVENTURE)
        {
            if (checkQuest.mQuestState == EQuestState.QUEST_STATE_NONE)
            {
                //不可接取
                return;
            }
        }
        if (!string.IsNullOrEmpty(findName))
        {
            PosItem post = UnitySingleton<DataManager>.Instance.GetMonsterPosInfo(findName);
            if (UnitySingleton<SceneManager>.Instance.GetMapType((int)post.mapid) == 101 && UnitySingleton<SceneManager>.Instance.GetMapType((int)SceneManager.CurMapID) != 101)
            {
                UnitySingleton<PlayerManager>.Instance.MainPlayer.tragetquest.SetTargetMap(post.mapid);
                string str = string.Format(UnitySingleton<DataManager>.Instance.GetString(150368), UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<SceneManager>.Instance.GetMapName((int)post.mapid)));
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, str, MessageDisposType.EnterRoom, null);
                return;
            }
            TransferManager.Transfer_Quest(findName);
        }
    }

    /// <summary>
    /// Handles the disband confirmation. OK sends a disband for the current quest IDs; any other
    /// button or message type does nothing.
    /// </summary>
    public void OnEvnetSend(MessageDisposType mType, bool bCheck, EBtnType Event)
    {
        switch (mType)
        {
            case MessageDisposType.DisbandQuest:
                if (Event == EBtnType.OK)
                {
                    MSGC2S_QUESTDISBAND qu = new MSGC2S_QUESTDISBAND();
                    qu.nQuestID = curQuestID;
                    qu.nGroupID = curGroupID;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(qu));
                }
                break;
            default:
                break;
        }
    }
    #region GuildQuest

    #region Show
    /// <summary>
    /// Clears titles, objectives, rewards and family buttons on both tabs. With a positive VIP
    /// count at index 101 the transfer count is blanked and the VIP icon shown; otherwise it shows
    /// how many transfer goods the player holds.
    /// </summary>
    private void InitData()
    {
        findName = string.Empty;
        curGroupID = 0;
        curQuestID = 0;
        labTitle.text = string.Empty;
        GlabTitle.text = string.Empty;
        Glabname.text = string.Empty;
        for (int i = 0; i < 3; ++i)
        {
            goodsList[i].gameObject.SetActive(false);
            GgoodsList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < 6; ++i)
        {
            distList[i].gameObject.SetActive(false);
            GdistList[i].gameObject.SetActive(false);
        }

        labFNum.text = MyVip.GetVipCountByIndex(101) > 0 ? string.Empty : UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(UnitySingleton<DataManager>.Instance.transferInfo.goodsName).ToString();
        vipIcon.SetActive(MyVip.GetVipCountByIndex(101) > 0);
        GlabFNum.text = MyVip.GetVipCountByIndex(101) > 0 ? string.Empty : UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(UnitySingleton<DataManager>.Instance.transferInfo.goodsName).ToString();
        GvipIcon.SetActive(MyVip.GetVipCountByIndex(101) > 0);

        GBtn_Move.gameObject.SetActive(false);
        GBtn_FindWay.gameObject.SetActive(false);
        GBtn_GetReward.gameObject.SetActive(false);
        GBtn_Flash.gameObject.SetActive(false);
    }
    /// <summary>
    /// Resets both tabs, then draws the given family quest.
    /// </summary>
    private void ShowGuildQuest(Quest GQ)
    {
        InitData();
        ShowGuildInfo(GQ);
    }
    /// <summary>
    /// Draws the family tab: objectives, button state, title and the progress line formatted from
    /// familyDQ and the configured QuestCount. Rewards are filled with the same rules as
    /// ShowDetail.
    /// </summary>
    private void ShowGuildInfo(Quest Gq)
    {
        findName = string.Empty;
        for (int i = 0; i < 4; ++i)
        {
            GgoodsList[i].gameObject.SetActive(false);
        }
        GQuestDec(Gq);
        ShowGuildBtn(Gq.m_nQuestType);

        if (Gq == null)
        {
            GlabTitle.text = string.Empty;
            Glabname.text = string.Empty;
            return;
        }

        curGroupID = Gq.GroupID;
        curQuestID = Gq.m_nQuestID;
        GlabTitle.text = UnitySingleton<DataManager>.Instance.GetString(Gq.m_nQuestName);

        int familyQuestsDone = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("familyDQ");
        int questCount = UnitySingleton<TradeManager>.Instance.tradeConfig.QuestCount;
        GlabGuildQuestNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530531), familyQuestsDone, questCount);
        Glabname.text = UnitySingleton<DataManager>.Instance.GetString(Gq.m_nQuestName);
        if (Gq.m_pQuestPay == null)
        {
            return;
        }

        int index = 0;
        for (int i = 0; i < Gq.m_pQuestPay.questReward.Count; ++i)
        {
            Int64 value = QuestManager.GetRewardValue(Gq.m_pQuestPay.questReward[i].Value, Gq.m_pQuestPay.questReward[i].type);
            if (value <= 0)
            {
                continue;
            }
            int type = QuestManager.GetRewardIndex(Gq.m_pQuestPay.questReward[i].type);
            GgoodsList[index].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(type), value);
            GgoodsList[index].gameObject.SetActive(true);
            ++index;
        }
        for (int i = 0; i < Gq.m_pQuestPay.mGoods.Count; ++i)
        {
            if (Gq.m_pQuestPay.mGoods[i].nOccupation != -1)
            {
                if (Gq.m_pQuestPay.mGoods[i].nOccupation != UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                {
                    continue;
                }
            }
            if (index >= GgoodsList.Length)
            {
                break;
            }
            GgoodsList[index].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(Gq.m_pQuestPay.mGoods[i].strGoodsName), Gq.m_pQuestPay.mGoods[i].nNumber);
            GgoodsList[index].gameObject.SetActive(true);
            ++index;
        }
        GgoodsGrid.repositionNow = true;
    }

    /// <summary>
    /// Move and find-way are always shown but clickable only for FAMILY quests. The reward button
    /// appears only for FAMILYTTable quests, and the flash button only for FAMILY quests.
    /// </summary>
    private void ShowGuildBtn(EQuestType type)
    {
        GBtn_Move.gameObject.SetActive(true);
        GBtn_Move.transform.FindChild("Background").GetComponent<UISprite>().spriteName = type != EQuestType.QUESTTYPE_FAMILY ? "button_26" : "button_25";
        GBtn_Move.transform.GetComponent<BoxCollider>().enabled = type != EQuestType.QUESTTYPE_FAMILY ? false : true;
        GBtn_FindWay.gameObject.SetActive(true);
        GBtn_FindWay.transform.FindChild("Background").GetComponent<UISprite>().spriteName = type != EQuestType.QUESTTYPE_FAMILY ? "button_26" : "button_24";
        GBtn_FindWay.transform.GetComponent<BoxCollider>().enabled = type != EQuestType.QUESTTYPE_FAMILY ? false : true;
        GBtn_GetReward.gameObject.SetActive(type == EQuestType.QUESTTYPE_FAMILYTTable);
        GBtn_Flash.gameObject.SetActive(type == EQuestType.QUESTTYPE_FAMILY);
    }
    /// <summary>
    /// Family-tab version of QuestDec. It has no branch for QUEST_STATE_NONE, and it uses the
    /// quest's own IDs rather than curGroupID and curQuestID.
    /// </summary>
    private void GQuestDec(Quest quest)
    {
        string str = string.Empty;
        checkQuest = quest;
        for (int i = 0; i < 6; ++i)
        {
            GdistList[i].gameObject.SetActive(false);
        }

        if (quest == null)
        {
            return;
        }
        if (quest.mQuestState == EQuestState.QUEST_STATE_FAILED)
        {
            GdistList[0].text = UnitySingleton<DataManager>.Instance.GetString(quest.m_nUnAcceptdist) + UnitySingleton<DataManager>.Instance.GetString(150038);
            findName = UnitySingleton<QuestManager>.Instance.FindQuestNpcGet(quest.m_nQuestID, quest.GroupID);
            str = findName;
            GdistList[0].gameObject.name = "LabelFind_" + str + "_" + (int)quest.mQuestState;
            GdistList[0].gameObject.SetActive(true);
        }
        else if (quest.mQuestState == EQuestState.QUEST_STATE_CANDILIVER)
        {
            GdistList[0].text = UnitySingleton<DataManager>.Instance.GetString(quest.m_nCandiliverdist);
            findName = UnitySingleton<QuestManager>.Instance.FindQuestNpcSend(quest.m_nQuestID, quest.GroupID);
            str = findName;
            GdistList[0].gameObject.name = "LabelFind_" + str + "_" + (int)quest.mQuestState;
            GdistList[0].gameObject.SetActive(true);
        }
        else if (quest.m_mQuestVariable.Count == 0)
        {
            GdistList[0].text = UnitySingleton<DataManager>.Instance.GetString(quest.m_nCandiliverdist);
            GdistList[0].gameObject.name = "Label_Dist" + quest.m_nCandiliverdist;
            GdistList[0].gameObject.SetActive(true);
        }
        else
        {
            int index = 0;
            foreach (QuestVariable variable in quest.m_mQuestVariable.Values)
            {
                if (variable.m_nFinalValue > 0)
                {
                    GdistList[index].text = UnitySingleton<DataManager>.Instance.GetString(variable.m_nVarDesc);
                    GdistList[index].text += "(" + variable.m_nCurrentValue + " / " + variable.m_nFinalValue + " )";
                    GdistList[index].gameObject.name = "Label_Dist" + variable.m_nVarDesc;
                    GdistList[index].gameObject.SetActive(true);
                }
                ++index;
            }
            findName = getKeyQuestString(quest);
        }
    }
    #endregion

    /// <summary>
    /// Dispatches clicks by object name. Item_zhuxian is tested before the general Item prefix
    /// because it also starts with Item. The exact-name switch below still runs after the prefix
    /// branches.
    /// </summary>
    public void _OnClick(string name)
    {
        if (name.StartsWith("Item_zhuxian"))
        {
            check.parent = item_zhuxian;
            check.GetComponent<UISprite>().width = 370;
            check.GetComponent<UISprite>().height = 100;
            check.transform.localPosition = new Vector3(142, -10, 0);
            check.gameObject.SetActive(false);
            check.gameObject.SetActive(true);

            if (CurrZXQuestAl != null)
            {
                ShowDetail(CurrZXQuestAl);
            }
            else
            {
                if (CurrZXQuestUn != null)
                {
                    SendRequestDetail(CurrZXQuestUn.groupID, CurrZXQuestUn.QuestID);
                }
            }
        }
        else if (name.StartsWith("Item"))
        {
            // For example, ItemAccept_3_1205 gives group 3 and quest 1205, which are stored as the
            // current IDs.
            string[] tb = name.Split(new char[1] { '_' });
            int groupID = curGroupID = int.Parse(tb[1]);
            int questID = curQuestID = int.Parse(tb[2]);
            check.parent = grid.transform.FindChild(name);
            check.GetComponent<UISprite>().width = 370;
            check.GetComponent<UISprite>().height = 80;
            check.transform.localPosition = Vector3.zero;
            check.gameObject.SetActive(false);
            check.gameObject.SetActive(true);
            if (name.StartsWith("ItemAccept_"))
            {
                Quest quest = UnitySingleton<QuestManager>.Instance.GetQuestByID(questID, groupID);
                ShowDetail(quest);
                quest = null;
            }
            else if (name.StartsWith("ItemUnAccept_"))
            {
                SendRequestDetail(groupID, questID);
            }
        }
        else if (name.StartsWith("Label_Dist"))
        {
            // For example, Label_Dist42 gives 42, which is passed to GetOldName for the role
            // search; the window then hides.
            int varDesc = int.Parse(name.Replace("Label_Dist", string.Empty));
            UnitySingleton<PlayerManager>.Instance.MainPlayer.FindRole(UnitySingleton<DataManager>.Instance.GetOldName(varDesc));
            base.Hide();
        }
        else if (name.StartsWith("LabelFind"))
        {
            // For example, LabelFind_Npc_2 searches for Npc with state 2 and the current quest
            // IDs.
            string[] tb = name.Split(new char[1] { '_' });
            string npcName = tb[1];
            int state = int.Parse(tb[2]);
            UnitySingleton<PlayerManager>.Instance.MainPlayer.FindRole(npcName, 0, curGroupID, curQuestID, (EQuestState)state);
            base.Hide();
        }
        switch (name)
        {
            case "Btn_AcceptQuest":
                ShowByType(1);
                break;
            case "Btn_GuildQuest":
                ShowByType(2);
                break;
            case "Btn_Flash":
                // Blocked only when both gems and coupons are below 10. The tip names the gem
                // goods.
                if (GameCurrency.Gem < 10 && GameCurrency.Coupons < 10)
                {
                    UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM));
                    return;
                }
                // Once the prompt's checkbox has been accepted, the stored setting sends the
                // request straight away.
                if (LocalSetting.GetOnlineSetting(FlashGetGuild) > 0)
                {
                    SendGetReward();
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(530524), FlashGet), MessageDisposType.FlashGetGuild, OnMessageEvent);
                }
                break;
            case "Btn_GetReward":
                // The button hides once done count reaches QuestCount, but the request is sent
                // either way.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("familyDQ") >= UnitySingleton<TradeManager>.Instance.tradeConfig.QuestCount)
                {
                    GBtn_GetReward.gameObject.SetActive(false);
                }
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(new MSGC2S_FAMILY_TURNTABLEQUEST()));
                break;
            // Closes the reward display and sets beFlashQuest, so the next FixedUpdate reloads the
            // family quest.
            case "Btn_CloseReward":
                UIBox.SetActive(false);
                UIGoods.SetActive(false);
                beFlashQuest = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sends the family finish request; the message carries no fields.
    /// </summary>
    private void SendGetReward()
    {
        MSGC2S_FAMILY_QFINSHQUEST qu = new MSGC2S_FAMILY_QFINSHQUEST();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(qu));
    }

    /// <summary>
    /// On OK for the flash prompt, a ticked checkbox saves the skip setting before the request is
    /// sent.
    /// </summary>
    private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.FlashGetGuild:
                    {
                        if (bCheck)
                        {
                            LocalSetting.SetOnlineSetting(FlashGetGuild, 1);
                        }
                        SendGetReward();
                    }
                    break;
                default:
                    break;
            }
        }
    }

    #endregion

    /// <summary>
    /// Clears the static requests and the tab marker, so the next Show redraws from the default
    /// tab.
    /// </summary>
    public override void Hide()
    {
        wantOpenUI = 0;
        curShowUIType = 0;
        wantOpenWeiJieQuest = null;
        base.Hide();
    }

    public void _OnClose()
    {
        Hide();
    }

    /// <summary>
    /// Draws the requested tab before the base class shows the window.
    /// </summary>
    public override void Show()
    {
        if (wantOpenUI == 0)
        {
            wantOpenUI = 1;
        }
        ShowByType(wantOpenUI);
        base.Show();
    }

    /// <summary>
    /// Returns the first accepted FAMILY or FAMILYTTable quest. Without a family, with familyTQ at
    /// 7 or more, or with no such quest, it shows a tip and returns null.
    /// </summary>
    private Quest GetCurrGuildQuest()
    {
        if (UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid <= 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531028));
            return null;
        }
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("familyTQ") >= 7)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531027));
            return null;
        }
        int cout = UnitySingleton<QuestManager>.Instance.NowQuestList.Count;
        for (int i = 0; i < cout; ++i)
        {
            if (UnitySingleton<QuestManager>.Instance.NowQuestList[i].m_nQuestType == EQuestType.QUESTTYPE_FAMILY || UnitySingleton<QuestManager>.Instance.NowQuestList[i].m_nQuestType == EQuestType.QUESTTYPE_FAMILYTTable)
            {
                return UnitySingleton<QuestManager>.Instance.NowQuestList[i];
            }

        }

        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(530518));
        return null;
    }

    /// <summary>
    /// A repeated request returns at once. A family request with no quest returns before anything
    /// changes, leaving the current tab visible. Both 0 and 1 draw the story tab.
    /// </summary>
    private void ShowByType(int wantID)
    {
        if (curShowUIType == wantID)
        {
            return;
        }
        Quest quest = null;
        if (wantID == 2)
        {
            quest = GetCurrGuildQuest();
            if (quest == null)
            {
                return;
            }
        }

        uiStory.SetActive(false);
        uiGuild.SetActive(false);
        UIGoods.SetActive(false);
        curShowUIType = wantID;
        switch (curShowUIType)
        {
            case 0:
            case 1:
                ShowStoryQuest();
                tranCheck.parent = Btn_AcceptQuest.transform;
                uiStory.SetActive(true);
                break;
            case 2:
                ShowGuildQuest(quest);
                quest = null;
                tranCheck.parent = Btn_GuildQuest.transform;
                uiGuild.SetActive(true);
                break;
            default:
                break;
        }
        tranCheck.localPosition = Vector3.zero;
    }

    /// <summary>
    /// ShowAllAccept runs only when either quest list has entries; otherwise the story tab keeps
    /// its existing rows and main slot.
    /// </summary>
    private void ShowStoryQuest()
    {
        InitData();
        if (UnitySingleton<QuestManager>.Instance.QuestCanGetList.Count > 0 || UnitySingleton<QuestManager>.Instance.NowQuestList.Count > 0)
        {
            ShowAllAccept();
        }
    }
    /// <summary>
    /// Child lookups must finish before InitEffect uses UIBox and chest_epic.
    /// </summary>
    public override void InitUI()
    {
        Init();

        StartCoroutine(InitEffect());
        base.InitUI();
    }
}
