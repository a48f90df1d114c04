/*
 * Drives one collection page: a strip of quality buttons built from config, a recycled list of
 * entries, a totals label, a progress bar and a stage list with an optional skill. Show runs Init,
 * closes the two popups, rebuilds the buttons (which may also default the static CurrCheckQuality)
 * and then calls SetMyUIData, which reloads every section for that quality. Clicking another
 * quality button repeats only the marker move and SetMyUIData. Three row objects of four entries
 * each are reused through OnInitializeItem once more than three lines exist. Later updates arrive
 * as public static flags, which FixedUpdate polls and clears.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITJ_TJ : MonoBehaviour
{
    /// <summary>
    /// Number of row objects reused by the wrap content; Init finds them as Item_myTjList_1 to
    /// Item_myTjList_3.
    /// </summary>
    private const int MaxItemNum = 3;

    /// <summary>
    /// Set by Init so the child lookups run only once; Show and Hide both call Init, so either may
    /// come first.
    /// </summary>
    private bool bInit;

    private Transform objQualityCheck;

    private UIPanel panelPos;
    private SpringPanel springPos;
    private GameObject item_QualityBtn;
    private UIGrid qualityGrid;
    private List<int> qualityList = new List<int>();
    /// <summary>
    /// Maps each quality to its button so SetQualityPos can move the check marker under it; rebuilt
    /// together with qualityList by SetQualityBtn.
    /// </summary>
    private Dictionary<int, Transform> qualityPos = new Dictionary<int, Transform>();

    private GameObject objLabXiao;
    private GameObject objLabDa;

    private GameObject objSkill;
    private BoxCollider skillBox;
    private UISprite skillIcon;
    private GameObject skillLockIcon;
    private UILabel lab_Skill;
    /// <summary>
    /// Skill of the current quality, passed to the skill popup on an ObjSkill click; it is only
    /// replaced when ShowStageAndSkill shows a skill.
    /// </summary>
    private PokedexSkillInfo skillInfo = new PokedexSkillInfo();

    private UISlider progressBar;
    private UILabel lab_Progress;

    private UIPanel panelZong;
    private SpringPanel springZong;
    private UILabel lab_Zong;
    private BoxCollider boxCZong;

    private UIPanel panelXiao;
    private SpringPanel springXiao;
    private UILabel lab_Xiao;
    private BoxCollider boxCXiao;

    private UIPanel panelDa;
    private SpringPanel springDa;
    private UILabel lab_Da;
    private BoxCollider boxCDa;

    private UITJ_CardInfo uiTJ_CardInfo;
    private UITJ_SkillInfo uiTJ_SkillInfo;

    /// <summary>
    /// Result of the last CheckRedTip; UITuJian reads it for its tab red tip.
    /// </summary>
    public static bool bRedTip;
    /// <summary>
    /// Static, so it survives Hide of this page; UITuJian.Hide sets it to 0, which SetQualityBtn
    /// treats as "use the first configured quality".
    /// </summary>
    public static int CurrCheckQuality;//检测用于显示的图鉴

    /// <summary>
    /// Entries of the current quality, copied by CheckShowGoodsList; rows read them four at a time.
    /// </summary>
    List<PokedexInfo> PokedexInfoList = new List<PokedexInfo>();

    /// <summary>
    /// Line count for PokedexInfoList, raised by SetMyUIData to at least MaxItemNum.
    /// </summary>
    int MaxItemLine;
    int OneLineCount = 4;
    UIScrollView panelView;
    UIMyWrapContent myWrap;
    UIPanel cardPanel;
    SpringPanel springCard;
    Item_myTjList[] item_myTjList = new Item_myTjList[MaxItemNum];//为了刷新

    /// <summary>
    /// Only recomputes the static flag; callers apply it to their own red tip objects.
    /// </summary>
    public static void CheckRedTip()
    {
        bRedTip = UnitySingleton<DataManager>.Instance.CheckAllTuJianRed();
    }
    /// <summary>
    /// Must run before any other member touches the cached references. It hooks OnInitializeItem
    /// after InitThis, and that callback also checks bInit.
    /// </summary>
    void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        objQualityCheck = transform.FindChild("PosCheck");

        panelPos = transform.FindChild("PanelPos").GetComponent<UIPanel>();
        springPos = transform.FindChild("PanelPos").GetComponent<SpringPanel>();
        item_QualityBtn = panelPos.transform.FindChild("Item_Btn").gameObject;
        qualityGrid = panelPos.transform.FindChild("Grid").GetComponent<UIGrid>();

        objLabXiao = transform.FindChild("ObjLabXiao").gameObject;
        objLabDa = transform.FindChild("ObjLabDa").gameObject;

        objSkill = transform.FindChild("ObjSkill").gameObject;
        skillBox = objSkill.GetComponent<BoxCollider>();
        skillIcon = objSkill.transform.FindChild("SkillIcon").GetComponent<UISprite>();
        skillLockIcon = objSkill.transform.FindChild("LockIcon").gameObject;
        lab_Skill = objSkill.transform.FindChild("lab_SkillName").GetComponent<UILabel>();
        

        progressBar = transform.FindChild("ProgressBar").GetComponent<UISlider>();
        lab_Progress = progressBar.transform.FindChild("Label").GetComponent<UILabel>();

        panelZong = transform.FindChild("ObjLabZong/Panel").GetComponent<UIPanel>();
        springZong = transform.FindChild("ObjLabZong/Panel").GetComponent<SpringPanel>();
        lab_Zong = panelZong.transform.FindChild("lab_Zong").GetComponent<UILabel>();
        boxCZong = panelZong.transform.FindChild("lab_Zong").GetComponent<BoxCollider>();

        panelXiao = objLabXiao.transform.FindChild("Panel").GetComponent<UIPanel>();
        springXiao = objLabXiao.transform.FindChild("Panel").GetComponent<SpringPanel>();
        lab_Xiao = objLabXiao.transform.FindChild("Panel/lab_Xiao").GetComponent<UILabel>();
        boxCXiao = objLabXiao.transform.FindChild("Panel/lab_Xiao").GetComponent<BoxCollider>();

        panelDa = objLabDa.transform.FindChild("Panel").GetComponent<UIPanel>();
        springDa = objLabDa.transform.FindChild("Panel").GetComponent<SpringPanel>();
        lab_Da = objLabDa.transform.FindChild("Panel/lab_Da").GetComponent<UILabel>();
        boxCDa = objLabDa.transform.FindChild("Panel/lab_Da").GetComponent<BoxCollider>();

        uiTJ_CardInfo = transform.FindChild("UITJ_CardInfo").GetComponent<UITJ_CardInfo>();
        uiTJ_SkillInfo = transform.FindChild("UITJ_SkillInfo").GetComponent<UITJ_SkillInfo>();

        panelView = transform.FindChild("PanelCard").GetComponent<UIScrollView>();
        cardPanel = panelView.GetComponent<UIPanel>();
        springCard = panelView.GetComponent<SpringPanel>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        // Rows are found by name, so the wrap content must hold children Item_myTjList_1 to
        // Item_myTjList_3.
        for (int i = 0; i < MaxItemNum; i++)
        {
            item_myTjList[i] = myWrap.transform.FindChild("Item_myTjList_" + (i + 1)).GetComponent<Item_myTjList>();
        }
    }
    /// <summary>
    /// Order matters: SetQualityBtn may change CurrCheckQuality from 0 to the first configured
    /// quality, and SetMyUIData reads it.
    /// </summary>
    public void Show()
    {
        Init();
        InitHide();

        SetQualityBtn();
        SetMyUIData();

        gameObject.SetActive(true);
    }
    void SetQualityBtn()
    {
        qualityList.Clear();
        qualityPos.Clear();
        List<PokedexList> listPokedexList = UnitySingleton<DataManager>.Instance.tuJianConfig.PokedexList;
        // Clones only the buttons the grid lacks, so repeat calls reuse earlier clones; 4 config
        // entries and 1 existing child give 3 new clones, and a negative count adds none.
        int count = listPokedexList.Count - qualityGrid.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            GameObject itemBtn = GameObject.Instantiate(item_QualityBtn);
            itemBtn.transform.parent = qualityGrid.transform;
            itemBtn.transform.localPosition = Vector3.zero;
            itemBtn.transform.localScale = Vector3.one;
            itemBtn.SetActive(true);
        }
        // Child i is bound to config entry i, so the grid must not hold more children than the
        // list has entries.
        for (int i = 0; i < qualityGrid.transform.childCount; i++)
        {
            qualityGrid.transform.GetChild(i).FindChild("Label").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(listPokedexList[i].DesID);

            qualityGrid.transform.GetChild(i).FindChild("RedTip").gameObject.SetActive(UnitySingleton<DataManager>.Instance.CheckTuJianRedQuality(listPokedexList[i].Quality));
            // The name carries the quality, e.g. QualityBtn3; _OnClick and CheckPosRed parse the
            // number back from it.
            qualityGrid.transform.GetChild(i).name = "QualityBtn" + listPokedexList[i].Quality;
            // Buttons are placed by hand 159 apart: child 2 lands at x = 318.
            qualityGrid.transform.GetChild(i).localPosition = new Vector3(i * 159, 0, 0);//间隔
            qualityList.Add(listPokedexList[i].Quality);
            // Dictionary.Add throws on a repeated key, so every configured Quality must be
            // distinct.
            qualityPos.Add(listPokedexList[i].Quality, qualityGrid.transform.GetChild(i));
        }
        // 0 means nothing selected; the first configured entry then becomes current, which needs a
        // non-empty list.
        if (CurrCheckQuality == 0)
        {
            CurrCheckQuality = listPokedexList[0].Quality;
        }
        SetQualityPos();

        //默认位置
        springPos.enabled = false;

        // With the spring disabled, moving the panel back and zeroing clipOffset returns the
        // scrolled button strip to its start without a spring pulling it elsewhere.
        panelPos.transform.localPosition = new Vector3(-36, 285, 0);
        panelPos.clipOffset = Vector2.zero;
    }
    /// <summary>
    /// Reparents the single check marker under the selected button; for an unknown quality the
    /// marker stays where it was.
    /// </summary>
    void SetQualityPos()
    {
        if (qualityPos.ContainsKey(CurrCheckQuality))
        {
            objQualityCheck.parent = qualityPos[CurrCheckQuality];
            objQualityCheck.transform.localPosition = Vector3.zero;
            objQualityCheck.transform.localScale = Vector3.one;
            objQualityCheck.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Updates only the red tips, reading each button's quality back from its name; int.Parse
    /// throws if a child's name lacks that number.
    /// </summary>
    void CheckPosRed()
    {
        for (int i = 0; i < qualityGrid.transform.childCount; i++)
        {
            qualityGrid.transform.GetChild(i).FindChild("RedTip").gameObject.SetActive(UnitySingleton<DataManager>.Instance.CheckTuJianRedQuality(int.Parse(qualityGrid.transform.GetChild(i).name.Replace("QualityBtn", string.Empty))));
        }
    }
    /// <summary>
    /// Builds the totals text from the player's per-type values for the current quality, keeping
    /// only types 7010 through 7030 inclusive.
    /// </summary>
    void ShowAllPro()
    {
        Dictionary<int, int> listData = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetAllTjDataProByQuality(CurrCheckQuality);
        List<PropertyBase> listPro = new List<PropertyBase>();

        foreach (var item in listData)
        {
            PropertyBase proTmp = new PropertyBase();
            proTmp.Type = item.Key;
            proTmp.Value = item.Value;
            listPro.Add(proTmp);
        }
        string StrZong = string.Empty;
        for (int i = 0; i < listPro.Count; i++)
        {
            if (listPro[i].Type < 7010 ||
                listPro[i].Type > 7030)
            {
                continue;
            }
            string statEntry = string.Empty;
            // Spacing follows the index in the full list, skipped types included: index 0 has no
            // leading space, index 2 ends with a line break unless it is last, others get a
            // leading space; kept entries at indices 0 to 3 give "A B C" then a break then "D".
            if (i % 3 == 0)
            {
                // The value is wrapped in NGUI colour markup: [96ff00] starts the colour and [-]
                // ends it.
                statEntry = string.Format("{0}+[96ff00]{1}[-]", UnitySingleton<DataManager>.Instance.GetAddtionProName(listPro[i].Type), UnitySingleton<DataManager>.Instance.GetAddtionProValue(listPro[i].Type, listPro[i].Value));
            }
            else if (i % 3 == 2 && i != listPro.Count - 1)
            {
                statEntry = string.Format(" {0}+[96ff00]{1}[-]\n", UnitySingleton<DataManager>.Instance.GetAddtionProName(listPro[i].Type), UnitySingleton<DataManager>.Instance.GetAddtionProValue(listPro[i].Type, listPro[i].Value));
            }
            else
            {
                statEntry = string.Format(" {0}+[96ff00]{1}[-]", UnitySingleton<DataManager>.Instance.GetAddtionProName(listPro[i].Type), UnitySingleton<DataManager>.Instance.GetAddtionProValue(listPro[i].Type, listPro[i].Value));
            }
            StrZong += statEntry;
        }
        // The assembled text fills {0} of the format string with ID 532705.
        lab_Zong.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532705), StrZong);
        springZong.enabled = false;

        panelZong.transform.localPosition = new Vector3(-550, -212, 0);
        panelZong.clipOffset = Vector2.zero;

        // A collider of printedSize centred at (w/2, -h/2) spans from the label origin right and
        // down over exactly the printed text; 300 by 120 gives centre (150, -60). It is read after
        // the text is set so it matches the new text.
        boxCZong.size = new Vector3(lab_Zong.printedSize.x, lab_Zong.printedSize.y, 0);
        boxCZong.center = new Vector3(lab_Zong.printedSize.x / 2, -(lab_Zong.printedSize.y / 2), 0);
    }
    /// <summary>
    /// Shows collected over total, e.g. 3 of 10 gives "3/10" and value 0.3; the float cast avoids
    /// integer division giving 0, and an empty list shows 0 instead of dividing by zero.
    /// </summary>
    void ShowSlider()
    {
        int shoujiNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetTJShouJiListByQuality(CurrCheckQuality).Count;
        int tuJianNum = UnitySingleton<DataManager>.Instance.GetPokedexListByQuality(CurrCheckQuality).PokedexInfo.Count;

        lab_Progress.text = shoujiNum + "/" + tuJianNum;

        progressBar.value = tuJianNum > 0 ? shoujiNum / (float)tuJianNum : 0;
    }
    /// <summary>
    /// Builds the stage text and, when OpenSkillStage is non-zero, the skill; the text goes to
    /// lab_Xiao beside the skill or to lab_Da when there is none.
    /// </summary>
    void ShowStageAndSkill()
    {
        PokedexList pokedexInfo = UnitySingleton<DataManager>.Instance.GetPokedexListByQuality(CurrCheckQuality);

        bool bShowSkill = pokedexInfo.OpenSkillStage != 0;

        objSkill.SetActive(bShowSkill);//有天赋的显示技能
        objLabXiao.SetActive(bShowSkill);
        objLabDa.SetActive(!bShowSkill);

        // Stages the player has reached for this quality, compared with each stage's seq and with
        // OpenSkillStage.
        int stageNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPokedexStageNum(CurrCheckQuality);

        string desSkill = UnitySingleton<DataManager>.Instance.GetString(532712);
        for (int i = 0; i < pokedexInfo.PokedexStageInfo.Count; i++)
        {
            // The text starts from string 532712 and a blank line separates entries; if that
            // string is empty the first entry gets no leading blank line.
            if (!string.IsNullOrEmpty(desSkill))
            {
                desSkill += "\n\n";
            }
            // A stage not reached (stageNum below seq) is drawn wholly grey; a reached one gets a
            // yellow condition and green reward. With stageNum 2, seq 2 counts as reached and seq
            // 3 is grey.
            string descTmp = stageNum < pokedexInfo.PokedexStageInfo[i].seq ?
                "[767676]{0}\n{1}[-]" : "[ffff00]{0}[-]\n[96ff00]{1}[-]";
            // Reward ID 0 means the reward is built from the first entry of proList, which must
            // then exist; otherwise it is the string with that ID.
            if (pokedexInfo.PokedexStageInfo[i].JiangLiDesID == 0)
            {
                string desTmp = string.Format("{0}+{1}", UnitySingleton<DataManager>.Instance.GetAddtionProName(pokedexInfo.PokedexStageInfo[i].proList[0].Type),
                   UnitySingleton<DataManager>.Instance.GetAddtionProValue(pokedexInfo.PokedexStageInfo[i].proList[0].Type, pokedexInfo.PokedexStageInfo[i].proList[0].Value));
            
                desSkill += string.Format(descTmp, UnitySingleton<DataManager>.Instance.GetString(pokedexInfo.PokedexStageInfo[i].TiaoJianDesID), desTmp);
            }
            else
            {
                desSkill += string.Format(descTmp,
                    UnitySingleton<DataManager>.Instance.GetString(pokedexInfo.PokedexStageInfo[i].TiaoJianDesID),
                    UnitySingleton<DataManager>.Instance.GetString(pokedexInfo.PokedexStageInfo[i].JiangLiDesID));
            }
        }

        if (bShowSkill)//天赋
        {
            skillInfo = pokedexInfo.MySkillInfo;
            // Without skill data the whole page is hidden and the stage text is never applied.
            if (skillInfo == null)
            {
                Hide();
                return;
            }
            // Locked while OpenSkillStage exceeds stageNum: open stage 3 with 2 reached shows the
            // lock and Lv.0 with the collider off, so the ObjSkill click cannot reach _OnClick; at
            // 3 reached it shows Lv.1 and is clickable.
            skillLockIcon.SetActive(pokedexInfo.OpenSkillStage > stageNum);
            skillBox.enabled = pokedexInfo.OpenSkillStage <= stageNum;
            skillIcon.spriteName = skillInfo.IconName;
            lab_Skill.text = pokedexInfo.OpenSkillStage > stageNum ? "Lv.0 " + UnitySingleton<DataManager>.Instance.GetString(skillInfo.DesID) : "Lv.1 " + UnitySingleton<DataManager>.Instance.GetString(skillInfo.DesID);

            lab_Xiao.text = desSkill;

            //默认位置
            springXiao.enabled = false;

            // Same reset as the other text panels: spring off, panel back to its start, collider
            // fitted to the printed text.
            panelXiao.transform.localPosition = new Vector3(288, 211, 0);
            panelXiao.clipOffset = Vector2.zero;

            boxCXiao.size = new Vector3(lab_Xiao.printedSize.x, lab_Xiao.printedSize.y, 0);
            boxCXiao.center = new Vector3(lab_Xiao.printedSize.x / 2, -(lab_Xiao.printedSize.y / 2), 0);
        }
        else//大图标
        {
            lab_Da.text = desSkill;

            //默认位置
            springDa.enabled = false;

            // The same reset for the panel used when there is no skill.
            panelDa.transform.localPosition = new Vector3(288, 211, 0);
            panelDa.clipOffset = Vector2.zero;

            boxCDa.size = new Vector3(lab_Da.printedSize.x, lab_Da.printedSize.y, 0);
            boxCDa.center = new Vector3(lab_Da.printedSize.x / 2, -(lab_Da.printedSize.y / 2), 0);
        }
    }
    /// <summary>
    /// The wrap range runs from maxIndex 0 down to minIndex 1 - MaxItemLine, one index per line: 5
    /// lines give 0 to -4, the negative realIndex values OnInitializeItem turns into line numbers.
    /// </summary>
    void ShowUIListData()
    {
        myWrap.maxIndex = 0;
        myWrap.minIndex = 1 - MaxItemLine;
        if (MaxItemLine > MaxItemNum)
        {
            myWrap.enabled = true;
            for (int i = 0; i < MaxItemNum; i++)
            {
                item_myTjList[i].gameObject.SetActive(true);
                SetItemData(i, i);
                item_myTjList[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
        }
        else
        {
            // Otherwise each row shows its own line directly and rows past MaxItemLine are hidden.
            for (int i = 0; i < MaxItemNum; i++)
            {
                item_myTjList[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i >= MaxItemLine)
                {
                    item_myTjList[i].Hide();
                }
                else
                {
                    SetItemData(i, i);
                }
            }
        }

        // Spring off and ResetPosition before the manual move, so the list starts at its top after
        // a quality change.
        springCard.enabled = false;
        panelView.ResetPosition();

        cardPanel.transform.localPosition = new Vector3(-548, 230, 0);
        cardPanel.clipOffset = Vector2.zero;
    }
    void SetItemData(int itemPos, int LinePos)
    {
        List<PokedexInfo> listData = new List<PokedexInfo>();

        for (int j = 0; j < OneLineCount; j++)
        {
            if (OneLineCount * LinePos + j < PokedexInfoList.Count)
            {
                listData.Add(PokedexInfoList[OneLineCount * LinePos + j]);
            }
        }
        item_myTjList[itemPos].SetData(listData);
    }
    /// <summary>
    /// Called by the wrap content when a row moves to a new index; it does nothing below 4 lines,
    /// where rows never recycle, or before Init.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (MaxItemLine < 4)
        {
            return;
        }
        if (!bInit)
        {
            return;
        }
        if (go.name.StartsWith("Item_myTjList_"))
        {
            int iItemPos = 0;
            // The row number comes from the name suffix: Item_myTjList_2 is array slot 1.
            int.TryParse(go.name.Replace("Item_myTjList_", string.Empty), out iItemPos);

            if (realIndex > 0)
            {
                item_myTjList[iItemPos - 1].gameObject.SetActive(false);
            }
            else
            {
                int LinePos = Mathf.Abs(realIndex);
                if (MaxItemLine > LinePos)
                {
                    SetItemData(iItemPos - 1, LinePos);
                }
            }
        }
    }
    /// <summary>
    /// The entry list is copied first because MaxItemLine and every row are derived from it.
    /// </summary>
    void SetMyUIData()
    {
        CheckShowGoodsList();

        // Rounds up to whole lines of four: 10 entries give 3 lines, 13 give 4, and 8 give 2,
        // which the next step raises to 3.
        MaxItemLine = PokedexInfoList.Count % OneLineCount != 0 ? PokedexInfoList.Count / OneLineCount + 1 : PokedexInfoList.Count / OneLineCount;

        if (MaxItemLine < MaxItemNum)
        {
            MaxItemLine = MaxItemNum;
        }

        ShowUIListData();//上方物品列表显示
        ShowAllPro();//总属性
        ShowSlider();//进度值

        ShowStageAndSkill();
    }
    /// <summary>
    /// Rebuilds the list from scratch for the current quality, in config order.
    /// </summary>
    void CheckShowGoodsList()
    {
        PokedexInfoList.Clear();
        PokedexList pokedexList = UnitySingleton<DataManager>.Instance.GetPokedexListByQuality(CurrCheckQuality);
        for (int i = 0; i < pokedexList.PokedexInfo.Count; i++)
        {
            PokedexInfoList.Add(pokedexList.PokedexInfo[i]);
        }
    }

    /// <summary>
    /// Calls Init so hiding works before the first Show, since UITuJian hides every tab page on a
    /// switch, including pages never shown.
    /// </summary>
    public void Hide()
    {
        Init();
        InitHide();

        gameObject.SetActive(false);
    }
    void InitHide()
    {
        uiTJ_CardInfo.Hide();
        uiTJ_SkillInfo.Hide();
    }
    /// <summary>
    /// Quality buttons are recognised by the QualityBtn prefix from SetQualityBtn, and clicking the
    /// current one does nothing; a quality click then reaches the switch's default case.
    /// </summary>
    public void _OnClick(string btnName)
    {
        if (btnName.StartsWith("QualityBtn"))
        {
            int Quality = int.Parse(btnName.Replace("QualityBtn", string.Empty));
            if (CurrCheckQuality == Quality)
            {
                return;
            }
            CurrCheckQuality = Quality;
            // Only the marker and the data are refreshed; the buttons are not rebuilt.
            SetQualityPos();
            SetMyUIData();
        }
        switch (btnName)
        {
            case "ObjSkill":
                uiTJ_SkillInfo.Show(skillInfo);
                break;
            case "Btn_Help":
                UnitySingleton<UIManager>.Instance.ShowHelp(120074, 100242, NGUIText.Alignment.Left);
                break;
            default:
                break;
        }
    }
    #region FixedUpdate

    /// <summary>
    /// Unity calls this only while the object is active, so requests made while hidden wait until
    /// the next Show; each flag is cleared before its work so it is handled once.
    /// </summary>
    void FixedUpdate()
    {
        if (bRefreshTuJianData)
        {
            bRefreshTuJianData = false;
            // Keeps the list layout and only updates red tips, row contents, totals and progress.
            CheckPosRed();
            //刷新收集数量
            for (int i = 0; i < MaxItemNum; i++)
            {
                item_myTjList[i].RefreshData();
            }
            ShowAllPro();//总属性
            ShowSlider();//进度值
        }
        if (bRefreshTuJianStageData)
        {
            bRefreshTuJianStageData = false;
            ShowStageAndSkill();
        }
        // A non-zero number opens the card popup for it and is then reset to 0, so it opens only
        // once.
        if (showTuJianInfoNum > 0)
        {
            uiTJ_CardInfo.Show(showTuJianInfoNum);
            showTuJianInfoNum = 0;
        }
    }
    #endregion

    #region 图鉴
    //刷新数据
    public static bool bRefreshTuJianData;
    /// <summary>
    /// Set from outside to rebuild the stage text and skill on the next FixedUpdate.
    /// </summary>
    public static bool bRefreshTuJianStageData;
    /// <summary>
    /// A non-zero value asks FixedUpdate to open the card popup for it; 0 means no request.
    /// </summary>
    public static uint showTuJianInfoNum;
    #endregion
}
