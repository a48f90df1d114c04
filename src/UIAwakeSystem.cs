/*
 * Presents the player's awakening progress on five tabs. Stages 1 to 3 share the Awake panel,
 * which is driven by the current job quest and the step property tables. Stage 4 shows a
 * twelve-star constellation panel, and stage 5 shows three phases of six stars each. Show runs
 * Init once to cache child objects by hierarchy path, works out which tab buttons to show and the
 * player's working stage, then calls ShowByStage, which sends control to ShowQuest and
 * ShowDetailsInfo, to ShowFourInfo, or to ShowFiveStage. Button clicks reach _OnClick by object
 * name and either send network messages or open other windows. Other code sets the static refresh
 * flags and star counters, and FixedUpdate polls the flags to redraw.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class UIAwakeSystem : UIWindow
{
    /// <summary>
    /// Stars in one phase of stage five. Three phases give 18 stars, and that total
    /// (FiveZhuanStarNum * 3) is the completion threshold tested in Curr5Stage, ShowStageInfo and
    /// SetFiveFly.
    /// </summary>
    private const int FiveZhuanStarNum = 6;

    /// <summary>
    /// Six objective labels, Label_Dist1 to Label_Dist6, filled by ShowQuest. A slot's index
    /// follows the position of the quest variable in the quest's variable collection.
    /// </summary>
    private UILabel[] distList = new UILabel[6];
    /// <summary>
    /// Up to four tip slots of the constellation panel. ShowFourInfo fills at most four, whatever
    /// LabtipList holds.
    /// </summary>
    GameObject[] Item_Des = new GameObject[4];
    /// <summary>
    /// Twelve constellation stars. Slot i belongs to constellation id i + 1, which is how
    /// ShowAllStarInfo, ShowStarCheck and Fly2 index it.
    /// </summary>
    GameObject[] Item_Star = new GameObject[12];

    /// <summary>
    /// The flames and fire children of the six stars in the phase now drawn. ShowStageInfo switches
    /// them to show owned stars and the next star.
    /// </summary>
    GameObject[] Item_A5Starflames = new GameObject[FiveZhuanStarNum];
    GameObject[] Item_A5Starfire = new GameObject[FiveZhuanStarNum];

    /// <summary>
    /// One pair of markers per phase. Liang is on for phases already passed and Check is on for the
    /// phase being drawn, as set by the switch at the end of ShowStageInfo.
    /// </summary>
    GameObject[] Item_A5StageLiang = new GameObject[3];
    GameObject[] Item_A5StageCheck = new GameObject[3];

    /// <summary>
    /// Fly effects for each of the six stars. SetFiveFly restarts them by turning each object off
    /// and then on.
    /// </summary>
    GameObject[] Item_A5StarRu = new GameObject[FiveZhuanStarNum];
    GameObject[] Item_A5StarChu = new GameObject[FiveZhuanStarNum];
    /// <summary>
    /// Name of the target that Move transfers to. ShowQuest sets it from the quest NPC or from the
    /// first unfinished objective, and Move replaces it for group 306 quests 4 and 5.
    /// </summary>
    private string findName = string.Empty;
    /// <summary>
    /// Guards Init so the child lookups run only on the first Show.
    /// </summary>
    private bool bInit = false;

    /// <summary>
    /// Tab currently drawn. Zero means nothing is drawn, so ShowByStage's same-tab early return
    /// cannot skip a forced redraw.
    /// </summary>
    private int wantOpenStage = 0;
    /// <summary>
    /// Stage the player is working toward. Show sets it to OccStage + 1, or to OccStage when the
    /// player is already at the maximum stage.
    /// </summary>
    private int CurrPlayerStage = 1;
    Transform tranCheck;
    GameObject btnstage1;
    GameObject btnstage2;
    GameObject btnstage3;
    GameObject btnstage4;
    GameObject btnstage5;

    GameObject btnMove;
    GameObject btnFindWay;
    GameObject btnGetQuest;
    GameObject btnFlash;
    GameObject btnStage;
    GameObject objFunction;
    UILabel labTitle;
    UILabel labFNum;
    UILabel labStage;
    UILabel labChBefore;
    UILabel labChAfter;
    UILabel labSuccess;
    UILabel labFramelab;
    GameObject ObjDacheng;

    UILabel labAwakeDes;
    GameObject objSkill;
    GameObject objPropertyNum;
    GameObject objNature;

    Item_UIModelShow models;
    GameObject Awake;
    GameObject Constellation;
    GameObject objAwake5;


    UITexture starTexture;
    UILabel labCName;
    UILabel labCAfter;
    UILabel labCBefore;
    UILabel labCOdds;
    GameObject _lab2;
    UILabel labCTitle;
    UILabel labCJN;
    UILabel labCJV;
    UILabel labCDTip;
    UILabel labCDV;
    UILabel labCDL;
    UILabel labCDInfo;

    UILabel lab_A5After;
    UILabel lab_A5Before;
    UILabel lab_A5AddName;
    UILabel lab_A5AddNow;
    UILabel lab_A5AddAll;
    UILabel lab_A5Odds;
    UILabel lab_A5Tip1;
    UILabel lab_A5Tip2;
    UILabel lab_A5Tip3;

    UIAwake5Star uiAwake5Star;

    GameObject btnDL;
    GameObject btn_5DL;

    GameObject uiCEffect;
    GameObject uiCEffectOut;
    GameObject uiCEffectChangeCards;
    GameObject uiCEffectAllFull;

    /// <summary>
    /// Set by other code and polled in FixedUpdate. Each flag is cleared before its redraw, so one
    /// set causes one redraw.
    /// </summary>
    public static bool bRefresh = false;
    public static bool bFourRefresh = false;
    public static bool bFiveRefresh = false;

    /// <summary>
    /// Job quest picked by ShowQuest. Move reads it without a null check and relies on ShowQuest
    /// having hidden the window when no job quest was found.
    /// </summary>
    Quest checkQuest;
    /// <summary>
    /// Group and quest id of checkQuest, kept for FindWay, Move and the group 306 special case.
    /// </summary>
    private int curGroupID;
    private int curQuestID;
    int SkillBefore;
    int SkillAfter;
    /// <summary>
    /// Step reached inside the current stage, read from the "OccStageStep" player data. ShowQuest
    /// treats 0 as step 1.
    /// </summary>
    int pStageCount;
    /// <summary>
    /// Gem cost read by FlashAwake when the confirm dialog opens and checked later by SendFlash
    /// once the player confirms.
    /// </summary>
    int GemNum;

    OccFourStageInfo CurrFourInfo;
    OccFourStageConstellation CurrConstellationInfo;
    /// <summary>
    /// Number of constellations lit, read from the "OccStageConstellation" player data by
    /// ShowFourAllDemand. Fly2 uses the value from before that re-read to find the star that was
    /// just lit.
    /// </summary>
    int CurrFourCompleted;

    OccFiveStageInfo CurrFiveInfo;
    /// <summary>
    /// Maps each stage-five property index to the sum of its values over the owned stars.
    /// ShowFiveStage sets the keys and ShowStageInfo recomputes the values.
    /// </summary>
    Dictionary<int, int> CurrFiveAddValueInfo = new Dictionary<int, int>();

    /// <summary>
    /// Wanted and owned stage-five star counts. This class only reads them. Curr5Stage,
    /// ShowStageInfo, SetFiveFly, ShowFiveAllDemand and the click handler all derive their state
    /// from these two numbers.
    /// </summary>
    public static int Curr5WantStar = 0;
    public static int Curr5HaveStar = 0;
    /// <summary>
    /// Set by ShowStageInfo when the wanted and owned counts are equal and fall on a phase
    /// boundary. It decides whether Btn_5DL path-finds to the phase's boss quest or opens the star
    /// window.
    /// </summary>
    bool b5LastStar = false;
    /// <summary>
    /// True only when both counts have reached 18 and the wanted count is larger. It switches
    /// ShowStageInfo to the finished view with every star lit.
    /// </summary>
    bool b5Completed = false;
	/// <summary>
	/// Looks up every child object by hierarchy path and caches it on the first call only. Every
	/// other drawing method assumes these fields are filled, which is why Show calls this first. A
	/// renamed or missing child makes FindChild return null, and the chained .gameObject or
	/// GetComponent call then throws.
	/// </summary>
	void Init(){
		if (bInit) return;
		bInit = true;
        Awake = transform.FindChild("Awake").gameObject;
        objFunction = Awake.transform.FindChild("Function").gameObject;

        tranCheck = transform.FindChild("Checkmark");
        btnstage1 = transform.FindChild("Btn_Awake1").gameObject;
        btnstage2 = transform.FindChild("Btn_Awake2").gameObject;
        btnstage3 = transform.FindChild("Btn_Awake3").gameObject;
        btnstage4 = transform.FindChild("Btn_Awake4").gameObject;
        btnstage5 = transform.FindChild("Btn_Awake5").gameObject;

        btnMove = Awake.transform.FindChild("Btn_Move").gameObject;
        btnFindWay = Awake.transform.FindChild("Btn_FindWay").gameObject;
        btnGetQuest = Awake.transform.FindChild("Btn_GetQuest").gameObject;
        btnFlash = Awake.transform.FindChild("Btn_Flash").gameObject;
        btnStage = Awake.transform.FindChild("Btn_Stage").gameObject;
        // Caches the six objective labels, named DistList/Label_Dist1 to Label_Dist6.
        for (int i = 0; i < 6; ++i)
        {
            distList[i] = objFunction.transform.FindChild("DistList/Label_Dist" + (i + 1).ToString()).GetComponent<UILabel>();
        }
        labTitle = objFunction.transform.FindChild("Label_Title").GetComponent<UILabel>();
        labStage = Awake.transform.FindChild("LabStage").GetComponent<UILabel>();
        models = Awake.transform.FindChild("ModelPos/MPos").GetComponent<Item_UIModelShow>();
        labFNum = btnMove.transform.FindChild("Label_FNum").GetComponent<UILabel>();
        labChBefore = Awake.transform.FindChild("LabChBefore").GetComponent<UILabel>();
        labChAfter = Awake.transform.FindChild("LabChAfter").GetComponent<UILabel>();
        // Skill, propertyNum and Nature are alternative detail blocks under AwakeInfo.
        // ShowDetailsInfo turns on at most one of them.
        Transform tAwakeInfo = Awake.transform.FindChild("AwakeInfo");

        labAwakeDes = tAwakeInfo.transform.FindChild("labDes").GetComponent<UILabel>();
        objSkill = tAwakeInfo.transform.FindChild("Skill").gameObject;
        objPropertyNum = tAwakeInfo.transform.FindChild("propertyNum").gameObject;
        objNature = tAwakeInfo.transform.FindChild("Nature").gameObject;
        labSuccess = Awake.transform.FindChild("labsuccess").GetComponent<UILabel>();
        labFramelab = Awake.transform.FindChild("frame/_lab").GetComponent<UILabel>();
        ObjDacheng = Awake.transform.FindChild("frame/_bg10").gameObject;


        Constellation = transform.FindChild("Constellation").gameObject;

        starTexture = Constellation.transform.FindChild("StarTexture").GetComponent<UITexture>();
        labCName = Constellation.transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labCAfter = Constellation.transform.FindChild("Lab_After").GetComponent<UILabel>();
        labCBefore = Constellation.transform.FindChild("Lab_Before").GetComponent<UILabel>();
        labCOdds = Constellation.transform.FindChild("Lab_Odds").GetComponent<UILabel>();
        for (int i = 0; i < 4; ++i)
        {
            Item_Des[i] = Constellation.transform.FindChild("TipGrid/Item_Des" + (i+1).ToString()).gameObject;
        }
        Transform tCInfo = Constellation.transform.FindChild("Nature");
        _lab2 = tCInfo.FindChild("frame/_lab2").gameObject;
        labCTitle = tCInfo.transform.FindChild("Lab_Title").GetComponent<UILabel>();
        labCJN = tCInfo.transform.FindChild("Lab_JN").GetComponent<UILabel>();
        labCJV = tCInfo.transform.FindChild("Lab_JV").GetComponent<UILabel>();
        labCDTip = tCInfo.transform.FindChild("Lab_DTip").GetComponent<UILabel>();
        labCDV = tCInfo.transform.FindChild("Lab_DV").GetComponent<UILabel>();
        labCDL = tCInfo.transform.FindChild("Lab_DL").GetComponent<UILabel>();
        labCDInfo = tCInfo.transform.FindChild("Lab_DInfo").GetComponent<UILabel>();
        btnDL = Constellation.transform.FindChild("Btn_DL").gameObject;

        // Caches the twelve constellation stars, Star/Item_AStar1 to Item_AStar12, in id order.
        for (int i = 0; i < 12; ++i)
        {
            Item_Star[i] = Constellation.transform.FindChild("Star/Item_AStar" + (i + 1).ToString()).gameObject;
        }

        uiCEffect = Constellation.transform.FindChild("Fx_awake").gameObject;
        uiCEffectOut = Constellation.transform.FindChild("Fx_awake_out").gameObject;
        uiCEffectChangeCards = Constellation.transform.FindChild("Fx_awake_changeCards").gameObject;
        uiCEffectAllFull = Constellation.transform.FindChild("Fx_awake_allFull").gameObject;

        objAwake5 = transform.FindChild("Awake5").gameObject;
        lab_A5After = objAwake5.transform.FindChild("Lab_After").GetComponent<UILabel>();
        lab_A5Before = objAwake5.transform.FindChild("Lab_Before").GetComponent<UILabel>();
        lab_A5AddName = objAwake5.transform.FindChild("Lab_AddName").GetComponent<UILabel>();
        lab_A5AddNow = objAwake5.transform.FindChild("Lab_AddNow").GetComponent<UILabel>();
        lab_A5AddAll = objAwake5.transform.FindChild("Lab_AddAll").GetComponent<UILabel>();
        lab_A5Odds = objAwake5.transform.FindChild("Lab_Odds").GetComponent<UILabel>();
        lab_A5Tip1 = objAwake5.transform.FindChild("Lab_Tip1").GetComponent<UILabel>();
        lab_A5Tip2 = objAwake5.transform.FindChild("Lab_Tip2").GetComponent<UILabel>();
        lab_A5Tip3 = objAwake5.transform.FindChild("Lab_Tip3").GetComponent<UILabel>();
        // For each of the six stage-five stars, caches its flames and fire children and the
        // matching flyru and flychu effects, all numbered 1 to 6.
        for (int i = 0; i < FiveZhuanStarNum; ++i)
        {
            Item_A5Starflames[i] = objAwake5.transform.FindChild("Star/Item5AStar_" + (i + 1).ToString() + "/flames").gameObject;
            Item_A5Starfire[i] = objAwake5.transform.FindChild("Star/Item5AStar_" + (i + 1).ToString() + "/fire").gameObject;
            Item_A5StarRu[i] = objAwake5.transform.FindChild("Fx_awake/flyru" + (i + 1).ToString()).gameObject;
            Item_A5StarChu[i] = objAwake5.transform.FindChild("Fx_awake/flychu" + (i + 1).ToString()).gameObject;
        }
        // Caches the Liang and Check markers of the three phase objects, Obj_JD1 to Obj_JD3.
        for (int i = 0; i < 3; ++i)
        {
            Item_A5StageLiang[i] = objAwake5.transform.FindChild("Obj_JD" + (i + 1).ToString() + "/effect_liang").gameObject;
            Item_A5StageCheck[i] = objAwake5.transform.FindChild("Obj_JD" + (i + 1).ToString() + "/effect_choice").gameObject;
        }

        uiAwake5Star = transform.FindChild("Awake5Star").GetComponent<UIAwake5Star>();

        btn_5DL = objAwake5.transform.FindChild("Btn_5DL").gameObject;
    }

    /// <summary>
    /// A tab n from 2 to 5 is shown when the player's level meets that stage's LevelLimit and
    /// OccStage is at least n - 1. Tab 1 is not touched here. For example, with OccStage 2 and a
    /// high enough level, tabs 2 and 3 are shown and tabs 4 and 5 are hidden.
    /// </summary>
    public override void Show()
    {
        Init();
        int PlayerLv = PlayerManager.Instance.MainPlayer.byLevel;
        int PlyaerStage = PlayerManager.Instance.MainPlayer.OccStage;
        btnstage2.SetActive(DataManager.Instance.GetAwakeStepInfo(2).LevelLimit <= PlayerLv && PlyaerStage > 0);
        btnstage3.SetActive(DataManager.Instance.GetAwakeStepInfo(3).LevelLimit <= PlayerLv && PlyaerStage > 1);
        btnstage4.SetActive(DataManager.Instance.AwakeConfig.FourStageInfo.LevelLimit <= PlayerLv&& PlyaerStage > 2);
        btnstage5.SetActive(DataManager.Instance.AwakeConfig.FiveStageInfo.LevelLimit <= PlayerLv && PlyaerStage > 3);
        // Example: with OccStage 2 and a maximum of 5 this gives 3. With OccStage equal to the
        // maximum it stays at the maximum, so no tab past the last stage is opened.
        CurrPlayerStage = (PlyaerStage == DataManager.Instance.GetMaxAwakeStage()) ? PlyaerStage : PlyaerStage + 1;
        // Cleared so that ShowByStage redraws even when the window reopens on the tab it showed
        // last time.
        wantOpenStage = 0;
        ShowByStage(CurrPlayerStage);
        base.Show();
    }

    //---------------------------------------
    // public func.

    public void ShowByStage(int stage)
    {
        // Clicking the tab already shown does nothing. Show and FixedUpdate clear wantOpenStage
        // first, so their redraw always runs.
        if (wantOpenStage == stage) return;
        wantOpenStage = stage;
        // Moves the shared checkmark under the clicked tab button. Stages 0 and 1 both mark tab 1,
        // and any value outside 0 to 5 leaves the checkmark where it was.
        switch (wantOpenStage)
        {
            case 0:
            case 1:
                {
                    tranCheck.parent = btnstage1.transform;
                }
                break;
            case 2:
                {
                    tranCheck.parent = btnstage2.transform;
                }
                break;
            case 3:
                {
                    tranCheck.parent = btnstage3.transform;
                }
                break;
            case 4:
                {
                    tranCheck.parent = btnstage4.transform;
                }
                break;
            case 5:
                {
                    tranCheck.parent = btnstage5.transform;
                }
                break;
        }
        // The local position and scale are reset after reparenting so the checkmark sits at the
        // new button's origin at unit size.
        tranCheck.localPosition = Vector3.zero;
        tranCheck.localScale = Vector3.one;
        // Stages 4 and 5 each replace the shared Awake panel with their own panel. Every other
        // value, including 0, goes to the quest and detail view and looks up that stage's step
        // info.
        if (wantOpenStage > 3)
        {
            Awake.SetActive(false);
            if (wantOpenStage == 4)
            {
                objAwake5.SetActive(false);
                Constellation.SetActive(true);
                ShowFourInfo();
            }
            else if (wantOpenStage == 5)
            {
                Constellation.SetActive(false);
                objAwake5.SetActive(true);
                ShowFiveStage();
            }
        }
        else
        {
            Awake.SetActive(true);
            Constellation.SetActive(false);
            objAwake5.SetActive(false);
            OccstageupStageInfo stepInfo = DataManager.Instance.GetAwakeStepInfo(wantOpenStage);
            ShowQuest(stepInfo);
            ShowDetailsInfo(stepInfo);
        }
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// Handles a click by the clicked object's name. "collider_N" selects constellation N.
    /// "Item5AStar_N" selects star N of the phase now drawn. Any other name is matched exactly
    /// against the button names below, and unknown names do nothing.
    /// </summary>
    public void  _OnClick(string btnName)
    {
        if (btnName.StartsWith("collider_"))
        {
            string[] btnNames = btnName.Split('_');
            int id = 0;
            // If the suffix is not a number, TryParse leaves id at 0, and the click is ignored.
            int.TryParse(btnNames[1], out id);
            if (id != 0)
            {
                ShowConstellationInfo(id);
            }
        }
        else if (btnName.StartsWith("Item5AStar_"))
        {
            string[] btnNames = btnName.Split('_');
            int id = 0;
            int.TryParse(btnNames[1], out id);
            if (id != 0)
            {
                // Converts the star's slot in the phase into a global star number. Example: in
                // phase 2, slot 3 gives (2 - 1) * 6 + 3 = 9. If the player already owns 9 or more
                // stars, the click opens nothing.
                int tID = (Curr5Stage - 1) * FiveZhuanStarNum+ id;
                if (Curr5HaveStar >= tID)
                    return;
                uiAwake5Star.Show(tID);
            }
        }
        else
        {
            switch (btnName)
            {
                case "Btn_GetQuest":
                    // Asks for the awakening step quest with an empty request message, then closes
                    // the window.
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(new MSGC2S_MISC_OCCSTAGE_STEP()));
                    Hide();
                    break;
                case "Btn_Flash":
                    FlashAwake();
                    break;
                case "Btn_Stage":
                    // The target stage is handed over through the static field before the window
                    // opens, so UIAwakeStage can read it when it shows.
                    UIAwakeStage.wantStage = wantOpenStage;
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIAwakeStage);
                    break;
                case "Btn_Awake1":
                    ShowByStage(1);
                    break;
                case "Btn_Awake2":
                    ShowByStage(2);
                    break;
                case "Btn_Awake3":
                    ShowByStage(3);
                    break;
                case "Btn_Awake4":
                    ShowByStage(4);
                    break;
                case "Btn_Awake5":
                    ShowByStage(5);
                    break;
                case "Btn_DL":
                    SendDL();
                    break;
                case "ObjCHelp":
                    {
                        UnitySingleton<UIManager>.Instance.ShowHelp(900111, 100242, NGUIText.Alignment.Left);
                    }
                    break;
                case "Btn_5DL":
                    // On a phase boundary (b5LastStar), the button path-finds to the boss quest of
                    // the current phase. It returns quietly when the phase table entry or the
                    // quest is missing. Otherwise it opens the star window at the wanted star.
                    if (b5LastStar)
                    {
                        OccFiveSBigStage FiveSStage = DataManager.Instance.GetFiveSBigStage(Curr5Stage);
                        if (FiveSStage == null)
                        {
                            if (LOG.LogError) Debug.LogError("FiveZhuan CurrStage Error");
                            return;
                        }
                        Quest quest = UnitySingleton<QuestManager>.Instance.GetQuestByID(FiveSStage.bossQuestID, FiveSStage.bossGroupID);
                        if (quest == null)
                        {
                            return;
                        }
                        int errCode = 0;
                        QuestManager.QuestFindWay(FiveSStage.bossGroupID, FiveSStage.bossQuestID, ref errCode, EQuestState.NULL, quest);
                    }
                    else
                    {
                        uiAwake5Star.Show(Curr5WantStar);
                    }
                    break;
                case "Btn_5Help":
                    {
                        UnitySingleton<UIManager>.Instance.ShowHelp(11101047, 100242, NGUIText.Alignment.Left);
                    }
                    break;
            }
        }
    }

    //---------------------------------------
    // Update.
    private void FixedUpdate()
    {
        if (bRefresh)
        {
            bRefresh = false;
            // wantOpenStage is cleared first, because ShowByStage returns early when asked for the
            // tab that is already recorded.
            wantOpenStage = 0;
            ShowByStage(CurrPlayerStage);
        }
        if (bFourRefresh)
        {
            bFourRefresh = false;
            Fly1();
        }
        if (bFiveRefresh)
        {
            bFiveRefresh = false;
            uiAwake5Star.Hide();
            ShowStageInfo();
        }
    }


    /// <summary>
    /// For the working stage or a later one (CurrPlayerStage &lt;= wantOpenStage), shows the action
    /// buttons, the current job quest and its objectives. For an earlier, finished stage it shows
    /// only the completed frame and success label. Example: working on stage 3 and viewing tab 2
    /// gives the completed view, with labStage moved up to y 257.
    /// </summary>
    void ShowQuest(OccstageupStageInfo setpInfo)
    {
        btnMove.SetActive((CurrPlayerStage <= wantOpenStage));
        btnFindWay.SetActive((CurrPlayerStage <= wantOpenStage));
        btnGetQuest.SetActive((CurrPlayerStage <= wantOpenStage));
        btnFlash.SetActive((CurrPlayerStage <= wantOpenStage));
        btnStage.SetActive((CurrPlayerStage <= wantOpenStage));
        objFunction.SetActive((CurrPlayerStage <= wantOpenStage));
        labFramelab.gameObject.SetActive((CurrPlayerStage > wantOpenStage));
        ObjDacheng.SetActive((CurrPlayerStage > wantOpenStage));
        labSuccess.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530818), wantOpenStage);
        labSuccess.gameObject.SetActive((CurrPlayerStage > wantOpenStage));
        labStage.transform.localPosition = (CurrPlayerStage > wantOpenStage) ? new Vector3(312f, 257f, 0f) : new Vector3(312f, 190f, 0f);
        // Shows the stage's total step count and last step name. For the active stage this text is
        // replaced further down by the current step.
        labStage.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530820), setpInfo.occstageupStepList.Count, setpInfo.GetLastStepName());
        OccstageupStageModel mModel = DataManager.Instance.GetMyModelByStage(setpInfo.Stage);
        if (mModel != null)
        {
            models.ShowModel(mModel.mID, mModel.PosY, mModel.fScale, 0f, 8, 180f, false);
        }

        // The search order is an accepted job quest from NowQuestList first, then an acceptable
        // job quest from QuestCanGetList. The first match in list order wins, and the buttons
        // switch to match the case.
        checkQuest = null;
        if (CurrPlayerStage <= wantOpenStage)
        {
            for (int i = 0; i < UnitySingleton<QuestManager>.Instance.NowQuestList.Count; ++i)
            {
                if (UnitySingleton<QuestManager>.Instance.NowQuestList[i].m_nQuestType == EQuestType.QUESTTYPE_JOB)
                {
                    checkQuest = UnitySingleton<QuestManager>.Instance.NowQuestList[i];
                    btnGetQuest.SetActive(false);
                    btnMove.SetActive(true);
                    btnFindWay.SetActive(true);
                    break;
                }
            }
            if (checkQuest == null)
            {
                // Rebuilds QuestCanGetList before it is scanned, so the scan sees the current
                // acceptable quests.
                UnitySingleton<QuestManager>.Instance.GetCanGetList();
                for (int i = 0; i < UnitySingleton<QuestManager>.Instance.QuestCanGetList.Count; ++i)
                {
                    if (UnitySingleton<QuestManager>.Instance.QuestCanGetList[i].nQuestType == EQuestType.QUESTTYPE_JOB)
                    {
                        checkQuest = UnitySingleton<QuestManager>.Instance.NpcQuestInfoToQuest(UnitySingleton<QuestManager>.Instance.QuestCanGetList[i]);
                        btnMove.SetActive(false);
                        btnFindWay.SetActive(false);
                        btnGetQuest.SetActive(true);
                        break;
                    }
                }
            }

            {
                // The count is the number of the configured transfer goods the player holds, shown
                // on the move button.
                labFNum.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(UnitySingleton<DataManager>.Instance.transferInfo.goodsName).ToString();
                pStageCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("OccStageStep");
                // A step value of 0 means no step has been stored yet, so it is shown as step 1.
                if (pStageCount == 0) pStageCount = 1;
                OccstageupStepInfo stepInfo = setpInfo.GetStepInfoByID(pStageCount);
                labStage.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530820), pStageCount, UnitySingleton<DataManager>.Instance.GetString(stepInfo.nameDes));

                // With no job quest, accepted or acceptable, the window closes. This is also what
                // keeps checkQuest non-null for labTitle here and for Move later.
                if (checkQuest == null)
                {
                    Hide();
                    return;
                }

                labTitle.text = UnitySingleton<DataManager>.Instance.GetString(checkQuest.m_nQuestName);

                // All six objective labels are hidden first so that only the ones filled below are
                // shown.
                for (int i = 0; i < 6; ++i)
                {
                    distList[i].gameObject.SetActive(false);
                }

                {
                    curGroupID = checkQuest.GroupID;
                    curQuestID = checkQuest.m_nQuestID;

                    string findName1;
                    string findName2;

                    // Not yet accepted: shows the text for an unaccepted quest and points at the
                    // NPC who gives it. The label's object name carries the target name and the
                    // numeric quest state.
                    if (checkQuest.mQuestState == EQuestState.QUEST_STATE_NONE)
                    {
                        distList[0].text = UnitySingleton<DataManager>.Instance.GetString(checkQuest.m_nUnAcceptdist);
                        findName = findName1 = UnitySingleton<QuestManager>.Instance.FindQuestNpcGet(curQuestID, curGroupID);
                        findName2 = findName1;
                        distList[0].gameObject.name = "LabelFind_" + findName2 + "_" + (int)checkQuest.mQuestState;

                        distList[0].gameObject.SetActive(true);
                    }
                    else if (checkQuest.mQuestState == EQuestState.QUEST_STATE_CANDILIVER)
                    {
                        distList[0].text = UnitySingleton<DataManager>.Instance.GetString(checkQuest.m_nCandiliverdist);
                        findName = findName1 = UnitySingleton<QuestManager>.Instance.FindQuestNpcSend(curQuestID, curGroupID);
                        findName2 = findName1;
                        distList[0].gameObject.name = "LabelFind_" + findName2 + "_" + (int)checkQuest.mQuestState;
                        distList[0].gameObject.SetActive(true);
                    }
                    else if (checkQuest.m_mQuestVariable.Count == 0)
                    {
                        distList[0].text = UnitySingleton<DataManager>.Instance.GetString(checkQuest.m_nCandiliverdist);
                        distList[0].gameObject.name = "Label_Dist" + checkQuest.m_nCandiliverdist;
                        distList[0].gameObject.SetActive(true);
                    }
                    else
                    {
                        // index moves forward for every variable, including those with no target,
                        // so the labels of skipped variables stay hidden. This assumes the quest
                        // has no more than six variables, the size of distList.
                        int index = 0;
                        foreach (QuestVariable questVar in checkQuest.m_mQuestVariable.Values)
                        {
                            if (questVar.m_nFinalValue > 0)
                            {
                                distList[index].text = UnitySingleton<DataManager>.Instance.GetString(questVar.m_nVarDesc);
                                distList[index].text = distList[index].text + "(" + questVar.m_nCurrentValue + " / " + questVar.m_nFinalValue + " )";
                                distList[index].gameObject.name = "Label_Dist" + questVar.m_nVarDesc;
                                distList[index].gameObject.SetActive(true);
                            }
                            index++;
                        }
                        // Move's target becomes the first objective that is not yet finished, or
                        // empty when all are done.
                        findName = getKeyQuestString(checkQuest);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Walks the quest's variables in enumeration order and returns the name from GetOldName for
    /// the first one that has a positive target and has not reached it. Returns an empty string
    /// when every objective is met or none has a target.
    /// </summary>
    private string getKeyQuestString(Quest quest)
    {
        foreach (QuestVariable questVar in quest.m_mQuestVariable.Values)
        {
            if (questVar.m_nFinalValue > 0 && questVar.m_nFinalValue != questVar.m_nCurrentValue)
            {
                return UnitySingleton<DataManager>.Instance.GetOldName(questVar.m_nVarDesc);
            }
        }
        return string.Empty;
    }

    //---------------------------------------
    // NGUI buttons.

    public void FindWay()
    {
        Quest quest = UnitySingleton<QuestManager>.Instance.GetQuestByID(curQuestID, curGroupID);
        int errCode = 0;
        if ((curGroupID == 306 && curQuestID == 4) || (curGroupID == 306 && curQuestID == 5))
        { 
            UnitySingleton<PlayerManager>.Instance.MainPlayer.FindRole("1001冰原秃鹫", 100, curGroupID, curQuestID, EQuestState.QUEST_STATE_DOING);
        }
        QuestManager.QuestFindWay(curGroupID, curQuestID, ref errCode, EQuestState.NULL, quest);
        Hide();
    }

    /// <summary>
    /// Transfers the player to findName after three guard checks, in order: quest level, carriage
    /// quest, and adventure quest not yet accepted. Each failed guard either shows a tip or does
    /// nothing. For group 306, quests 4 and 5, the target name is fixed. Nothing happens when
    /// findName is empty.
    /// </summary>
    public void Move()
    {
        // 等级不够：
        if (checkQuest.m_nQuestLevel > UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(530513));
            return;
        }
        // 马车状态下：
        if (checkQuest.m_nQuestType == EQuestType.QUESTTYPE_CARRIAGE)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150410);
            return;
        }
        // 具有随机性的支线
        if (checkQuest.m_nQuestType == EQuestType.QUESTTYPE_ADVENTURE && checkQuest.mQuestState == EQuestState.QUEST_STATE_NONE)
        {
            return;
        }


        if ((curGroupID == 306 && curQuestID == 4) || (curGroupID == 306 && curQuestID == 5))
        {
            findName = "1001冰原秃鹫";
        }
        if (!string.IsNullOrEmpty(findName))
        {
            // The target is looked up in the monster position table. If it lies on a map of type
            // 101 and the player is not on such a map, the target map is stored and a confirm
            // message is shown instead of a direct transfer.
            PosItem posInfo = DataManager.Instance.GetMonsterPosInfo(findName);
            if ((UnitySingleton<SceneManager>.Instance.GetMapType((int)posInfo.mapid) == 101) && (UnitySingleton<SceneManager>.Instance.GetMapType((int)SceneManager.CurMapID) != 101))
            {
                UnitySingleton<PlayerManager>.Instance.MainPlayer.tragetquest.SetTargetMap(posInfo.mapid);
                string strTip = string.Format(UnitySingleton<DataManager>.Instance.GetString(150368), DataManager.Instance.GetString(UnitySingleton<SceneManager>.Instance.GetMapName((int)posInfo.mapid)));
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, strTip, MessageDisposType.EnterRoom);
                return;
            }
            TransferManager.Transfer_Quest(findName, 0, 0);
        }
    }

    /// <summary>
    /// Fills the detail block for a stage 1 to 3 tab. The before and after labels use the
    /// occupation names for Stage - 1 and Stage. Exactly one block is shown: skill first, then
    /// property number, then property values, following the first flag equal to 1. If no flag is
    /// set, all three stay hidden and the description is empty.
    /// </summary>
    void ShowDetailsInfo(OccstageupStageInfo stepInfo)
    {
        objSkill.SetActive(false);
        objPropertyNum.SetActive(false);
        objNature.SetActive(false);
        labAwakeDes.text = string.Empty;
        labChBefore.text = Occupation.GetOccName(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation, (byte)(stepInfo.Stage - 1));
        labChAfter.text = Occupation.GetOccName(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation, (byte)stepInfo.Stage);
        if (stepInfo.bSkill == 1)
        {
            objSkill.SetActive(true);
            labAwakeDes.text = UnitySingleton<DataManager>.Instance.GetString(stepInfo.myDesLab());
            // Skill icons come from the skill table, and the before and after skill ids are kept
            // in SkillBefore and SkillAfter.
            OccstageupStageSkill mStageSkill = stepInfo.GetMySkill();
            objSkill.transform.FindChild("Skill_Befo/sprIcon").GetComponent<UISprite>().spriteName = UnitySingleton<DataManager>.Instance.GetSkillByID(mStageSkill.BeforeID).IconName;
            SkillBefore = mStageSkill.BeforeID;
            objSkill.transform.FindChild("Skill_After/sprIcon").GetComponent<UISprite>().spriteName = UnitySingleton<DataManager>.Instance.GetSkillByID(mStageSkill.AfterID).IconName;
            SkillAfter = mStageSkill.AfterID;
        }
        else if (stepInfo.bNatureNum == 1)
        {
            objPropertyNum.SetActive(true);
            labAwakeDes.text = UnitySingleton<DataManager>.Instance.GetString(stepInfo.myDesLab());
        }
        else if (stepInfo.bProperty == 1)
        {
            objNature.SetActive(true);
            UILabel labFinL = objNature.transform.FindChild("LabFinL").GetComponent<UILabel>();
            UILabel labFinR = objNature.transform.FindChild("LabFinR").GetComponent<UILabel>();

            UILabel labCurrN = objNature.transform.FindChild("LabCurrN").GetComponent<UILabel>();
            UILabel labCurrV = objNature.transform.FindChild("LabCurrV").GetComponent<UILabel>();
            UILabel labNextV = objNature.transform.FindChild("LabNextV").GetComponent<UILabel>();

            // Builds newline-joined property names and final values from the stage's last step.
            // The labels are assigned inside the loop, so an empty list leaves their earlier text
            // in place.
            List<OccstageupStepProp> propLists = stepInfo.GetlastStepProp();
            string strL = string.Empty;
            string strR = string.Empty;
            for (int i = 0; i < propLists.Count; ++i)
            {
                if (!string.IsNullOrEmpty(strL)) strL = strL + "\n";
                strL += UnitySingleton<DataManager>.Instance.GetAddtionProName(propLists[i].proIndex);
                if (!string.IsNullOrEmpty(strR)) strR = strR + "\n";
                strR += UnitySingleton<DataManager>.Instance.GetAddtionProValue(propLists[i].proIndex, propLists[i].Value);
                labFinL.text = strL;
                labFinR.text = strR;
                labCurrN.text = strL;
                
            }

            // Working stage: shows current values beside next-step values. Example: at step 3 the
            // current values come from step 3 and the next values from step 4. At step 0 or 1 the
            // current column shows a fixed three lines of 0, whatever the number of properties.
            if (CurrPlayerStage <= wantOpenStage)
            {
                objNature.transform.FindChild("frame/_lab2").localPosition = new Vector3(424.4f, -144f, 0f);
                objNature.transform.FindChild("frame/_lab3").gameObject.SetActive(true);
                labCurrV.transform.localPosition = new Vector3(424.4f, -217.8f, 0f);
                labNextV.gameObject.SetActive(true);

                int nCurr = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("OccStageStep");
                if (nCurr <= 1)
                {
                    labCurrV.text = "0\n0\n0";
                }
                else
                {
                    strR = string.Empty;
                    List<OccstageupStepProp> CurrpropLists = stepInfo.GetStepInfoByID(nCurr).StepPropList;
                    for (int i = 0; i < CurrpropLists.Count; ++i)
                    {
                        if (!string.IsNullOrEmpty(strR)) strR = strR + "\n";
                        strR += CurrpropLists[i].Value.ToString();
                        labCurrV.text = strR;
                    }
                    strR = string.Empty;
                }

                string strRN = string.Empty;
                List<OccstageupStepProp> NextpropLists = stepInfo.GetStepInfoByID(nCurr + 1).StepPropList;
                for (int i = 0; i < NextpropLists.Count; ++i)
                {
                    if (!string.IsNullOrEmpty(strRN)) strRN = strRN + "\n";
                    strRN += NextpropLists[i].Value.ToString();
                    labNextV.text = strRN;
                }
            }
            else
            {
                // Finished stage: the next column is hidden, the current column moves to x 456,
                // and it shows the final totals built above in strR.
                objNature.transform.FindChild("frame/_lab2").localPosition = new Vector3(456f, -144f, 0f);
                objNature.transform.FindChild("frame/_lab3").gameObject.SetActive(false);
                labCurrV.transform.localPosition = new Vector3(456f, -217.8f, 0f);
                labCurrV.text = strR;
                labNextV.gameObject.SetActive(false);
            }
            strL = string.Empty;
            strR = string.Empty;
        }
    }

    /// <summary>
    /// Callback from the confirm dialog. Only OK on a FlashAwake dialog sends the request, and any
    /// other button or dialog type is ignored.
    /// </summary>
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.FlashAwake:
                    SendFlash();
                    break;
            }
        }
    }

    /// <summary>
    /// Sends the stage-up request if the player has at least GemNum gems. Otherwise it shows the
    /// shortage tip for the gem goods item. GemNum must already be set by FlashAwake.
    /// </summary>
    void SendFlash()
    {
        if (GameCurrency.GetCurrencyEnough(EMoneyList.EML_GEM, GemNum) == true)
        {
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(new MSGC2S_MISC_OCCSTAGE_UP()));
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0);
        }
    }

    /// <summary>
    /// Reads the gem cost, stores it for SendFlash, and opens a cancellable confirm dialog showing
    /// the cost. The request goes out only from OnMessageEvent after OK.
    /// </summary>
    void FlashAwake()
    {
        GemNum = DataManager.Instance.GetFlashCurrencyNum();
        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(530827), GemNum), MessageDisposType.FlashAwake, OnMessageEvent);
    }

    #region Show Constellation UI
    /// <summary>
    /// First link of the lighting animation: Fly1, then 0.8 s, then Fly2, then 0.7 s, then a redraw
    /// in Wait2. Turning the effect off and then on restarts it. The coroutines run on the App
    /// singleton, so they do not depend on this window's GameObject staying active.
    /// </summary>
    private void Fly1()
    {
        uiCEffect.SetActive(false);
        uiCEffect.SetActive(true);
        UnitySingleton<App>.Instance.StartCoroutine(Wait1());
    }

    IEnumerator Wait1()
    {
        yield return new WaitForSeconds(0.8f);
        Fly2();
    }

    /// <summary>
    /// CurrFourCompleted still holds the count from before the refresh, so it is the 0-based index
    /// of the star just lit. Example: with 4 lit before, the out effect is moved under
    /// Item_Star[4], the fifth star. An index outside 0 to 11 or a missing fire/huo child ends the
    /// chain here, and no redraw follows.
    /// </summary>
    private void Fly2()
    {
        if (CurrFourCompleted < 0) return;
        if (Item_Star.Length <= CurrFourCompleted) return;
        
        Transform tParent = Item_Star[CurrFourCompleted].transform.FindChild("fire/huo");
        if (tParent == null) return;
        uiCEffectOut.transform.parent = tParent;
        uiCEffectOut.transform.localPosition = Vector3.zero;
        uiCEffectOut.transform.localScale = Vector3.one;
        uiCEffectOut.SetActive(false);
        uiCEffectOut.SetActive(true);
        tParent = null;
        UnitySingleton<App>.Instance.StartCoroutine(Wait2());
    }

    /// <summary>
    /// After the effect, plays sound 2038, re-reads the lit count and redraws the stars. It then
    /// selects the next constellation, or constellation 12 with the all-full effect once all twelve
    /// are lit.
    /// </summary>
    IEnumerator Wait2()
    {
        yield return new WaitForSeconds(0.7f);
        UnitySingleton<SoundManager>.Instance.PlaySound(2038, false);
        ShowFourAllDemand();
        if (CurrFourCompleted >= 12)
        {
            ShowConstellationInfo(12);
            uiCEffectAllFull.SetActive(false);
            uiCEffectAllFull.SetActive(true);
        }
        else
        {
            ShowConstellationInfo(CurrFourCompleted + 1);
        }
    }

    /// <summary>
    /// Completion callback for the constellation texture load started in ShowConstellationInfo. It
    /// restarts the card-change effect and shows the loaded texture.
    /// </summary>
    public void SetTexture(AssetBundleLoadAssetOperation request)
    {
        Texture mTexture = request.GetAsset<Texture>();
        uiCEffectChangeCards.SetActive(false);
        uiCEffectChangeCards.SetActive(true);
        starTexture.mainTexture = mTexture;
    }

    // Show Four Stage
    void ShowFourInfo()
    {
        // Returns without drawing if stage four is not configured. The panel has already been
        // activated by ShowByStage at this point.
        CurrFourInfo = DataManager.Instance.AwakeConfig.FourStageInfo;
        if (CurrFourInfo == null) return;
        labCBefore.text = Occupation.GetOccName(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation, UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage);
        labCAfter.text = CurrFourInfo.GetAfterName;
        for (int i = 0; i < 4; ++i)
        {
            Item_Des[i].SetActive(false);
        }
        // Fills at most four tips, each label two font lines tall. Extra tips in LabtipList are
        // ignored.
        for (int i = 0; i < CurrFourInfo.LabtipList.Count; ++i)
        {
            if (i < 4)
            {
                UILabel tTiplabel = Item_Des[i].transform.FindChild("Lab_des").GetComponent<UILabel>();
                tTiplabel.text = UnitySingleton<DataManager>.Instance.GetString(CurrFourInfo.LabtipList[i].lab);
                tTiplabel.height = tTiplabel.fontSize * 2;
                Item_Des[i].SetActive(true);
            }
        }
        // Exactly two tips are centred at y 0. Any other count puts the first two slots at y 15.
        Item_Des[0].transform.localPosition = (CurrFourInfo.LabtipList.Count == 2) ? new Vector3(-90f, 0, 0) : new Vector3(-90f, 15f, 0f);
        Item_Des[1].transform.localPosition = (CurrFourInfo.LabtipList.Count == 2) ? new Vector3(90f, 0, 0) : new Vector3(90f, 15f, 0f);

        ShowFourAllDemand();

        // Selects the next constellation to light, or constellation 12 with the all-full effect
        // once all twelve are lit.
        if (CurrFourCompleted >= 12)
        {
            ShowConstellationInfo(12);
            uiCEffectAllFull.SetActive(false);
            uiCEffectAllFull.SetActive(true);
        }
        else
        {
            ShowConstellationInfo(CurrFourCompleted + 1);
        }
    }

    /// <summary>
    /// Re-reads the lit count before the null check, so the count is updated even when stage four
    /// is not configured. The label shows the level requirement first and then the lit count, each
    /// in green when met (level at or above TargetLv, count at 12 or more) and in red otherwise.
    /// </summary>
    void ShowFourAllDemand()
    {
        CurrFourCompleted = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("OccStageConstellation");
        if (CurrFourInfo == null) return;
        string strL = string.Empty;
        string strR = string.Empty;
        strL = string.Format(UnitySingleton<DataManager>.Instance.GetString(530838), CurrFourCompleted);
        strL = (CurrFourCompleted >= 12) ? MyColor.GetColor(strL, EMyColor.Green) : MyColor.GetColor(strL, EMyColor.Red);
        strR = string.Format(UnitySingleton<DataManager>.Instance.GetString(530839), Helper.SupremeLvOtherNum((uint)CurrFourInfo.TargetLv), Helper.SupremeLvOtherNum((uint)UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel), Helper.SupremeLvOtherNum((uint)CurrFourInfo.TargetLv));
        strR = (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= CurrFourInfo.TargetLv) ? MyColor.GetColor(strR, EMyColor.Green) : MyColor.GetColor(strR, EMyColor.Red);
        labCOdds.text = strR + " " + strL;
        ShowAllStarInfo();
    }

    /// <summary>
    /// Stars below the lit count show fire, the star at the count shows flames as the next one, and
    /// the rest show neither. Example: a count of 3 lights stars 0 to 2 and puts flames on star 3.
    /// A count of 12 lights all of them.
    /// </summary>
    void ShowAllStarInfo()
    {
        for (int i = 0; i < 12; ++i)
        {
            if (i + 1 < CurrFourCompleted + 1)
            {
                Item_Star[i].transform.FindChild("fire").gameObject.SetActive(true);
                Item_Star[i].transform.FindChild("flames").gameObject.SetActive(false);
            }
            else if (i + 1 == CurrFourCompleted + 1)
            {
                Item_Star[i].transform.FindChild("fire").gameObject.SetActive(false);
                Item_Star[i].transform.FindChild("flames").gameObject.SetActive(true);
            }
            else
            {
                Item_Star[i].transform.FindChild("fire").gameObject.SetActive(false);
                Item_Star[i].transform.FindChild("flames").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Turns on the check mark only on the star for id, at slot id - 1. An id outside 1 to 12
    /// clears every check.
    /// </summary>
    void ShowStarCheck(int id)
    {
        for (int i = 0; i < 12; ++i)
        {
            if (i + 1 == id)
            {
                Item_Star[i].transform.FindChild("check").gameObject.SetActive(true);
            }
            else
            {
                Item_Star[i].transform.FindChild("check").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows constellation id (1 to 12). The texture loads asynchronously on this window and
    /// arrives through SetTexture. nCurr is read fresh from player data as the lit count plus one.
    /// Only constellation nCurr enables Btn_DL and gets the button_24 sprite. The others get
    /// button_26 with the collider off.
    /// </summary>
    void ShowConstellationInfo(int id)
    {
        if (CurrFourInfo == null) return;
        CurrConstellationInfo = CurrFourInfo.GetFSInfo(id);
        if (CurrConstellationInfo == null) return;
        ShowStarCheck(id);
        StartCoroutine(AssetBundleManager.loader.LoadTexture(CurrConstellationInfo.TextureName, SetTexture));
        labCName.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530841), UnitySingleton<DataManager>.Instance.GetString(CurrConstellationInfo.lab));
        int nCurr = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("OccStageConstellation") + 1;
        btnDL.transform.GetComponent<BoxCollider>().enabled = (id == nCurr);
        btnDL.transform.FindChild("Background").GetComponent<UISprite>().spriteName = (id != nCurr) ? "button_26" : "button_24";

        labCJN.text = CurrFourInfo.GetAddTypeName();
        labCJV.text = CurrFourInfo.GetAddTypeValue(1);
        // Three cases. A lit constellation (id < nCurr) shows the total bonus so far. The next one
        // (id == nCurr) shows its costs with the _lab2 frame. A later one shows its costs plus a
        // line that names constellation nCurr.
        if (id < nCurr)
        {
            labCTitle.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530831), CurrFourCompleted);
            labCDTip.text = CurrFourInfo.GetAddTypeName();
            labCDV.text = CurrFourInfo.GetAddTypeValue(CurrFourCompleted);
            labCDL.text = string.Empty;
            labCDInfo.text = string.Empty;
            _lab2.SetActive(false);
        }
        else
        {
            labCTitle.text = UnitySingleton<DataManager>.Instance.GetString(530832);
            labCDInfo.text = CurrConstellationInfo.GetUpLab();
            labCDV.text = string.Empty;
            labCDTip.text = string.Empty;
            if (id == nCurr)
            {
                labCDL.text = string.Empty;
                _lab2.SetActive(true);
            }
            else
            {
                labCDL.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530840), CurrFourInfo.GetFSLabName(nCurr));
                _lab2.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Works on the last constellation shown, and its button can only be pressed for the next one.
    /// The request is allowed when the goods count covers the cost or, failing that, when the
    /// current exp covers UpCostExp. Otherwise the goods shortage tip is shown.
    /// </summary>
    void SendDL()
    {
        if (CurrConstellationInfo == null) return;
        bool bEnough = (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(CurrConstellationInfo.UpCostGoodsIndex) >= CurrConstellationInfo.UpCostGoodsCount);
        if (!bEnough) bEnough = (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetCurExp() >= CurrConstellationInfo.UpCostExp);
        if (bEnough)
        {
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(new MSGC2S_MISC_OCCSTAGE_CONSTELLATION()));
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(CurrConstellationInfo.UpCostGoodsIndex, 0);
        }
    }

    #endregion

    #region Show Five Stage UI
    // show five
    void ShowFiveStage()
    {
        // Closes the window when stage five is not configured, even though ShowByStage has already
        // activated its panel.
        CurrFiveInfo = DataManager.Instance.AwakeConfig.FiveStageInfo;
        if (CurrFiveInfo == null) { Hide(); return; }
        lab_A5Before.text = Occupation.GetOccName(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation, UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage);
        lab_A5After.text = CurrFiveInfo.GetAfterName;

        string strL = string.Empty;
        string strR = string.Empty;
        // Rebuilds the property keys at 0 in AllStepPropList order, together with the name and
        // full-value columns. Dictionary.Add throws on a repeated proIndex, so the list must have
        // unique indexes.
        CurrFiveAddValueInfo.Clear();
        for (int i = 0; i < CurrFiveInfo.AllStepPropList.Count; ++i)
        {
            if (!string.IsNullOrEmpty(strL)) strL = strL + "\n";
            strL += UnitySingleton<DataManager>.Instance.GetAddtionProName(CurrFiveInfo.AllStepPropList[i].proIndex);
            CurrFiveAddValueInfo.Add(CurrFiveInfo.AllStepPropList[i].proIndex, 0);
            if (!string.IsNullOrEmpty(strR)) strR = strR + "\n";
            strR += UnitySingleton<DataManager>.Instance.GetAddtionProValue(CurrFiveInfo.AllStepPropList[i].proIndex, CurrFiveInfo.AllStepPropList[i].Value);
        }
        lab_A5AddName.text = strL;
        lab_A5AddAll.text = strR;
        ShowStageInfo();
    }

    /// <summary>
    /// The left part is the level requirement, in green once the level reaches TargetLv. The right
    /// part is the phase number derived from the wanted star: 1 to 6 gives 0, 7 to 12 gives 1, 13
    /// to 18 gives 2, and 19 or more gives 3. Only 3 is green. A wanted count of 0 or less also
    /// gives 0.
    /// </summary>
    void ShowFiveAllDemand()
    {
        if (CurrFiveInfo == null) return;
        string strL = string.Empty;
        string strR = string.Empty;
        strL = string.Format(UnitySingleton<DataManager>.Instance.GetString(530839), Helper.SupremeLvOtherNum((uint)CurrFiveInfo.TargetLv), Helper.SupremeLvOtherNum((uint)UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel), Helper.SupremeLvOtherNum((uint)CurrFiveInfo.TargetLv));
        strL = (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= CurrFiveInfo.TargetLv) ? MyColor.GetColor(strL, EMyColor.Green) : MyColor.GetColor(strL, EMyColor.Red);
        
        int index = 0;
       
        
        if (Curr5WantStar >= 7 && Curr5WantStar < 13)
        {
            index = 1;
        }
        else if (Curr5WantStar >= 13 && Curr5WantStar < 19)
        {
            index = 2;
        }
        else if (Curr5WantStar >= 19)
        {
            index = 3;
        }
        strR = string.Format(UnitySingleton<DataManager>.Instance.GetString(532511), index);
        strR = (index != 3) ? MyColor.GetColor(strR, EMyColor.Red) : MyColor.GetColor(strR, EMyColor.Green);
        lab_A5Odds.text = strL + " " + strR;
    }
    /// <summary>
    /// 界面显示阶数
    /// </summary>
    int Curr5Stage
    {
        // Phase 3 when 18 or more stars are wanted, or when 13 or more are wanted with at least 12
        // owned. Phase 1 when 6 or fewer are wanted. Otherwise: wanting 7 to 11 gives phase 2.
        // Wanting 12 to 17 gives phase 2 only when the owned count equals the wanted count or is
        // one below it, and phase 3 otherwise. Example: wanted 12 with 11 owned gives 2, and with
        // 10 owned gives 3.
        get
        {
            if (Curr5WantStar >= FiveZhuanStarNum * 3 ||
                (Curr5WantStar >= FiveZhuanStarNum * 2 + 1 && Curr5HaveStar >= FiveZhuanStarNum * 2))
            {
                return 3;
            }
            else if (Curr5WantStar <= FiveZhuanStarNum)
            {
                return 1;
            }
            else
            {
                if (Curr5WantStar / FiveZhuanStarNum == 2)
                {
                    if (Curr5WantStar == Curr5HaveStar || (Curr5WantStar - Curr5HaveStar == 1))
                    {
                        return 2;
                    }
                }
                return Curr5WantStar / FiveZhuanStarNum + 1;
            }
        }
    }

    /// <summary>
    /// Redraws the stage-five panel for phase Curr5Stage. If the phase table has no entry, it
    /// closes the window and logs an error.
    /// </summary>
    void ShowStageInfo()
    {
        OccFiveSBigStage FiveSStage = DataManager.Instance.GetFiveSBigStage(Curr5Stage);
        if (FiveSStage == null)
        {
            Hide();
            if (LOG.LogError) Debug.LogError("FiveZhuan CurrStage Error");
            return;
        }

        ShowFiveAllDemand();

        //加属性显示
        int[] keys = Enumerable.ToArray(CurrFiveAddValueInfo.Keys);
        // Every sum is reset to 0 before the owned stars are added again, so repeated redraws do
        // not add up twice.
        for (int i = 0; i < keys.Length; ++i)
        {
            if (CurrFiveAddValueInfo[keys[i]] != 0)
            {
                CurrFiveAddValueInfo[keys[i]] = 0;
            }
        }
        
        // Adds the properties of small stages 1 to the owned count. Example: 8 owned sums stages 1
        // to 8. Property indexes that ShowFiveStage did not register are skipped.
        if (Curr5HaveStar > 0)
        {
            for (int j = 1; j < Curr5HaveStar+1; ++j)
            {
                OccFiveSSmallStage tSmallStage = DataManager.Instance.GetFiveSSmallStage(j);
                for (int i = 0; i < tSmallStage.PropList.Count; ++i)
                {
                    if (CurrFiveAddValueInfo.ContainsKey(tSmallStage.PropList[i].proIndex))
                    {
                        CurrFiveAddValueInfo[tSmallStage.PropList[i].proIndex] += tSmallStage.PropList[i].Value;
                    }
                }
            }
        }
        string strR = string.Empty;
        // Writes one line per key in the dictionary's enumeration order.
        foreach (var item in CurrFiveAddValueInfo)
        {
            if (!string.IsNullOrEmpty(strR)) strR = strR + "\n";
            strR += item.Value;
        }
        lab_A5AddNow.text = strR;

        
        btn_5DL.SetActive(true);
        // Equal counts on a multiple of 6 mark the phase's last star, including the case where
        // both counts are 0. Tip 3 then names the phase's last quest. When all 18 are owned and
        // more are wanted, the button is hidden and b5LastStar keeps its earlier value.
        if (Curr5WantStar == Curr5HaveStar && (Curr5WantStar % FiveZhuanStarNum) == 0)
        {
            b5LastStar = true;
            lab_A5Tip3.text = UnitySingleton<DataManager>.Instance.GetString(FiveSStage.lastQuestNameLab);
        }
        else if (Curr5HaveStar == FiveZhuanStarNum * 3 && Curr5WantStar > Curr5HaveStar)
        {
            btn_5DL.SetActive(false);
            lab_A5Tip3.text = string.Empty;
        }
        else
        {
            b5LastStar = false;
            lab_A5Tip3.text = string.Empty;
        }
        // Finished means both counts have reached 18 and more are wanted. Tip 1 then switches from
        // the phase name to a fixed text, and tip 2 is cleared.
        b5Completed = (Curr5WantStar >= FiveZhuanStarNum*3 && Curr5HaveStar >= FiveZhuanStarNum *3 && Curr5WantStar > Curr5HaveStar);
        lab_A5Tip1.text = !b5Completed ? UnitySingleton<DataManager>.Instance.GetString(FiveSStage.stageNameLab) : UnitySingleton<DataManager>.Instance.GetString(530828);
        if (b5Completed)
        {
            lab_A5Tip2.text = string.Empty;
        }
        else if (Curr5HaveStar == 0)//星星为0
        {
            lab_A5Tip2.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(FiveSStage.smallStageNameLab), "[ff0000]0[-]", FiveZhuanStarNum);
        }
        else if ((Curr5HaveStar % FiveZhuanStarNum) == 0)//星星为整数
        {
            // On a phase boundary, tip 2 shows 6 of 6 in green when the last star is pending and 0
            // of 6 in red otherwise. In the next branch, for example, 8 owned shows 2 of 6 in red.
            lab_A5Tip2.text = b5LastStar ? string.Format(UnitySingleton<DataManager>.Instance.GetString(FiveSStage.smallStageNameLab), "[96ff00]" + FiveZhuanStarNum + "[-]", FiveZhuanStarNum) : (lab_A5Tip2.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(FiveSStage.smallStageNameLab), "[ff0000]0[-]", FiveZhuanStarNum));
        }
        else//当前显示星星<所有星星
        {
            lab_A5Tip2.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(FiveSStage.smallStageNameLab), "[ff0000]" + Curr5HaveStar % FiveZhuanStarNum + "[-]", FiveZhuanStarNum);
        }
        // Earlier phases show Liang and the current phase shows Check. The third Liang appears
        // only once more than 18 stars are wanted.
        switch (Curr5Stage)
        {
            case 1:
                for (int j = 0; j < 3; j++)
                {
                    Item_A5StageLiang[j].SetActive(false);
                }
                Item_A5StageCheck[0].SetActive(true);
                Item_A5StageCheck[1].SetActive(false);
                Item_A5StageCheck[2].SetActive(false);
                break;
            case 2:
                Item_A5StageLiang[0].SetActive(true);
                Item_A5StageLiang[1].SetActive(false);
                Item_A5StageLiang[2].SetActive(false);
                Item_A5StageCheck[0].SetActive(false);
                Item_A5StageCheck[1].SetActive(true);
                Item_A5StageCheck[2].SetActive(false);
                break;
            case 3:
                Item_A5StageLiang[0].SetActive(true);
                Item_A5StageLiang[1].SetActive(true);
                Item_A5StageLiang[2].SetActive((Curr5WantStar > FiveZhuanStarNum * 3));
                Item_A5StageCheck[0].SetActive(false);
                Item_A5StageCheck[1].SetActive(false);
                Item_A5StageCheck[2].SetActive(true);
                break;
        }

        // SetFiveFly runs after b5LastStar is set above, because it reads that flag.
        SetFiveFly();
        if (b5Completed)
        {
            for (int i = 0; i < FiveZhuanStarNum; ++i)
            {
                Item_A5Starflames[i].SetActive(true);
                Item_A5Starfire[i].SetActive(true);
            }
        }
        else
        {
            // All stars are cleared first. On a phase boundary with equal counts all six are lit.
            // Otherwise the owned part of the phase is lit and the next star gets flames only.
            // Example: 8 owned lights stars 0 and 1 and puts flames on star 2. Because the
            // remainder is at most 5, that flames index stays in range.
            for (int i = 0; i < FiveZhuanStarNum; ++i)
            {
                Item_A5Starflames[i].SetActive(false);
                Item_A5Starfire[i].SetActive(false);
            }
            if (Curr5HaveStar % FiveZhuanStarNum == 0 && Curr5WantStar == Curr5HaveStar)
            {
                for (int i = 0; i < FiveZhuanStarNum; ++i)
                {
                    Item_A5Starflames[i].SetActive(true);
                    Item_A5Starfire[i].SetActive(true);
                }
            }
            if (Curr5HaveStar % FiveZhuanStarNum != 0)
            {
                for (int i = 0; i < (Curr5HaveStar % FiveZhuanStarNum); ++i)
                {
                    Item_A5Starflames[i].SetActive(true);
                    Item_A5Starfire[i].SetActive(true);
                }
                Item_A5Starflames[Curr5HaveStar % FiveZhuanStarNum].SetActive(true);
            }
            else
            {
                Item_A5Starflames[0].SetActive(true);
            }
        }
    }

    /// <summary>
    /// On the phase's last star, or when all 18 are owned and more are wanted, restarts every Ru
    /// and Chu effect. Otherwise it clears them all and restarts only the Ru effect of the star
    /// whose global number equals the owned count. Example: phase 2 with 9 owned gives i = 3 and
    /// Item_A5StarRu[2]. The sixth slot is never reached because the loop returns at i = 6 first.
    /// </summary>
    void SetFiveFly()
    {
        if (b5LastStar || (Curr5HaveStar == FiveZhuanStarNum * 3 && Curr5WantStar > Curr5HaveStar))
        {
            for (int i = 0; i < FiveZhuanStarNum; ++i)
            {
                Item_A5StarRu[i].SetActive(false);
                Item_A5StarRu[i].SetActive(true);
                Item_A5StarChu[i].SetActive(false);
                Item_A5StarChu[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < FiveZhuanStarNum; ++i)
            {
                Item_A5StarRu[i].SetActive(false);
                Item_A5StarChu[i].SetActive(false);
            }

            for (int i = 1; i < FiveZhuanStarNum + 1; ++i)
            {
                int index = (Curr5Stage - 1) * FiveZhuanStarNum + i;
                if (i + 1 >= FiveZhuanStarNum + 1)
                {
                    return;
                }
                else if (Curr5HaveStar >= index && Curr5HaveStar < (Curr5Stage - 1) * FiveZhuanStarNum + (i + 1))
                {

                    Item_A5StarRu[i - 1].SetActive(false);
                    Item_A5StarRu[i - 1].SetActive(true);
                    return;
                }
            }
        }
    }
    #endregion
}
