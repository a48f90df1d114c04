/*
 * A medal window: it lists the player's medals in a five-row recycled scroll list and shows the
 * selected medal's properties, upgrade materials, skills and experience bar. It sends level-up
 * requests to the server. Show runs Init once, picks NowMedalID and NowUpGoodsID, sorts the list
 * with the current medal first, draws the panel, then sets the red dots. Public static flags can
 * be raised from anywhere, and FixedUpdate clears each one as it handles it: redrawing, playing
 * effects or flying a material icon. While auto-upgrade is on, FixedUpdate also sends a new
 * request every 0.1 s of fixed time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIMedal : UIWindow
{
    /// <summary>
    /// Show calls Init every time the window opens, so this flag keeps the child lookups and effect
    /// loads to one run per window instance.
    /// </summary>
    private bool bInit;
    private UILabel labCurr;
    private UILabel labChiose;
    private UILabel labTips;
    private UISprite nowIcon;
    private GameObject lockIcon;
    private UILabel labUpBefore_L;
    private UILabel labUpBefore_R; //加成
    private UILabel labCurMedal;
    private UILabel labState;
    private GameObject objAuto;
    private UILabel labAuto;
    private GameObject autoRedTip;
    private GameObject objAutoStop;
    private UILabel labAutoStop;

    private List<MedalInfo> mInfoList = new List<MedalInfo>();
    /// <summary>
    /// The MedalInfo for NowMedalID, set by ShowMedalInfo. CheckGood and FlyEffect read it, so it
    /// must be set before either runs.
    /// </summary>
    private MedalInfo thInfo = new MedalInfo();
    /// <summary>
    /// Seconds between auto-upgrade sends, counted down in FixedUpdate with the fixed time step.
    /// </summary>
    private const float AutoTime = 0.1f;
    /// <summary>
    /// The five rows are named Item_Medal1 to Item_Medal5, and OnInitializeItem turns that name
    /// suffix back into an index here.
    /// </summary>
    private Item_Medal[] item_Targets = new Item_Medal[5];
    /// <summary>
    /// A copy of the data manager's medal list, sorted with the current medal first; rows index
    /// into this list by position.
    /// </summary>
    private List<MedalInfo> showList = new List<MedalInfo>();
    /// <summary>
    /// Material slots are filled by their position in a medal's material list, so that list must
    /// hold at most three entries.
    /// </summary>
    private Item_UpGood[] UpGoodsList = new Item_UpGood[3];
    private GameObject[] SkillList = new GameObject[4];//技能列表
    /// <summary>
    /// Next-level value labels, one per medal property by index, so a medal may have at most four
    /// properties.
    /// </summary>
    private GameObject[] Add = new GameObject[4];
    private UILabel labReduced;

    private UISlider sliRroportion;

    private UIPanel panel_Info;
    /// <summary>
    /// Zero means no selection. Hide resets it to zero, and Show then falls back to the first medal
    /// in data order.
    /// </summary>
    public static uint NowMedalID;
    /// <summary>
    /// The material that the next level-up request will consume.
    /// </summary>
    public static int NowUpGoodsID;
    private ParticleSystem jihuo;
    private ParticleSystem shengji;
    public static bool bChick;//是否点击过墨宝     是否还可以消耗(点击过并且材料没消耗完为false，刷新时并且还有材料为true，点击墨宝为true，点消耗后为false)
    public static bool bGoodName;//刷新物品名称，只在激活时刷新(升级后有时会直接跳转到下一个等级造成激活状况)
    public static bool HaveRedTip;//是否有红点，在打开安逸界面时判断
    /// <summary>
    /// FixedUpdate clears this flag and redraws the rows, the medal panel and the red dots on its
    /// next tick.
    /// </summary>
    public static bool bRefreshUI = false;
    public static bool bJiHuoEffect;//激活特效判断
    public static bool bShenJiEffect;//升级特效判断
    private GameObject up_before;
    private GameObject redTip;

    /// <summary>
    /// 飞特效
    /// </summary>
    private TweenPosition tp;
    private Transform EffectTo;//其他物品移动位置
    private GameObject OnClickEffect;
    /// <summary>
    /// FixedUpdate runs FlyEffect once when this is set, then clears it.
    /// </summary>
    public static bool bFlyEffect;

    private UIGrid addGrid;
    private Transform effectTo;
    private UILabel AddTips;
    private GameObject ObjZero;
    private UILabel labZero;

    private UIMyWrapContent uiWrap;
    private SpringPanel springP;
    private UIScrollView uiScrollViewSe;
    private UIPanel panelSe;
    private UIGrid upListGrid;
    private GameObject ObjSkill;
    /// <summary>
    /// Resets all nine static fields of the class, so no selection, red-dot state or pending effect
    /// carries over.
    /// </summary>
    public static void ClearData()
    {
        NowMedalID = 0;
        NowUpGoodsID = 0;
        bGoodName = false;
        HaveRedTip = false;
        bRefreshUI = false;
        bJiHuoEffect = false;
        bShenJiEffect = false;
        bChick = false;
        bFlyEffect = false;
    }

    /// <summary>
    /// Caches child widgets by hierarchy path, so each path must match the window's prefab.
    /// </summary>
    private void Init()
    {
        if (bInit)
            return;

        bInit = true;

        up_before = transform.FindChild("up_before").gameObject;

        panel_Info = transform.FindChild("Panel_Info").GetComponent<UIPanel>();
        labCurr = transform.FindChild("Lab_Curr").GetComponent<UILabel>();
        labTips = transform.FindChild("Lab_Tips").GetComponent<UILabel>();
        AddTips = up_before.transform.FindChild("Lab_Tips").GetComponent<UILabel>();
        nowIcon = transform.FindChild("NowMedalIcon").GetComponent<UISprite>();
        lockIcon = transform.FindChild("NowMedalIcon/Lock").gameObject;
        labUpBefore_L = up_before.transform.FindChild("Lab_nature_L").GetComponent<UILabel>();
        labUpBefore_R = up_before.transform.FindChild("Lab_nature_R").GetComponent<UILabel>();
        addGrid = up_before.transform.FindChild("AddList").GetComponent<UIGrid>();
        // The next-value labels are named Add1 to Add4 under AddList.
        for (int i = 0; i < 4; i++)
        {
            Add[i] = addGrid.transform.FindChild("Add" + (i + 1).ToString()).gameObject;
        }

        labState = transform.FindChild("Btn_UseMedal/Lab_State").GetComponent<UILabel>();
        labReduced = transform.FindChild("Slider/Reduced_value").GetComponent<UILabel>();
        labChiose = transform.FindChild("Lab_Chiose").GetComponent<UILabel>();
        sliRroportion = transform.FindChild("Slider").GetComponent<UISlider>();

        // Both effects load through the App singleton's coroutine, so the callback can arrive
        // after this window is gone; LoadUIEffect checks for that. The second argument selects
        // which field receives the effect.
        UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadUIEffect(UnitySingleton<EffectManager>.Instance.GetEffectNameByID(100002), 1, LoadUIEffect));
        UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadUIEffect(UnitySingleton<EffectManager>.Instance.GetEffectNameByID(100005), 2, LoadUIEffect));
        for (int i = 0; i < 5; i++)
        {
            item_Targets[i] = transform.FindChild("Panel_Info/Item_Medal" + (i + 1).ToString()).GetComponent<Item_Medal>();
        }

        // Panel_Info carries the wrap content, spring panel, scroll view and panel. Hooking
        // onInitializeItem lets the five rows be refilled as the list scrolls.
        uiWrap = transform.FindChild("Panel_Info").GetComponent<UIMyWrapContent>();
        springP = transform.FindChild("Panel_Info").GetComponent<SpringPanel>();
        uiScrollViewSe = transform.FindChild("Panel_Info").GetComponent<UIScrollView>();
        panelSe = transform.FindChild("Panel_Info").GetComponent<UIPanel>();
        uiWrap.onInitializeItem = OnInitializeItem;

        upListGrid = transform.FindChild("UpList").GetComponent<UIGrid>();

        for (int i = 0; i < 3; i++)
        {
            UpGoodsList[i] = transform.FindChild("UpList/UpGood" + (i + 1).ToString()).GetComponent<Item_UpGood>();
        }
        ObjSkill = transform.FindChild("SkillList").gameObject;
        for (int i = 0; i < 4; i++)
        {
            SkillList[i] = ObjSkill.transform.FindChild("Skill_" + (i + 1).ToString()).gameObject;
        }

        OnClickEffect = transform.FindChild("Effect_medal_guangdian").gameObject;
        tp = OnClickEffect.transform.GetComponent<TweenPosition>();
        effectTo = transform.FindChild("Slider/EffectTo");

        objAuto = transform.FindChild("Btn_AutoStart").gameObject;
        objAutoStop = transform.FindChild("Btn_AutoStop").gameObject;
        labAuto = objAuto.transform.FindChild("Lab_State").GetComponent<UILabel>();
        labAutoStop = objAutoStop.transform.FindChild("Lab_State").GetComponent<UILabel>();
        autoRedTip = objAuto.transform.FindChild("redTip").gameObject;
        redTip = transform.FindChild("Btn_UseMedal/redTip").gameObject;
        ObjZero = transform.FindChild("ObjZero").gameObject;
        labZero = ObjZero.transform.FindChild("lab").GetComponent<UILabel>();
    }

    /// <summary>
    /// Instantiates the loaded prefab under this window at a fixed spot. useType 1 fills jihuo
    /// (activation) and 2 fills shengji (upgrade). Any earlier instance is destroyed first, so only
    /// one of each exists.
    /// </summary>
    private void LoadUIEffect(AssetBundleLoadAssetOperation request, int useType)
    {
        // Unity's overloaded equality makes this true once the component has been destroyed, which
        // can happen while the load is still pending.
        if (this == null)
            return;
        if (request == null)
            return;

        var go = request.GetAsset<GameObject>();
        if (go != null)
        {
            if (useType == 1)//激活
            {
                if (jihuo != null)
                {
                    Destroy(jihuo.gameObject);
                    jihuo = null;
                }
                // If the prefab has no ParticleSystem the field stays null, and FixedUpdate then
                // skips playing it.
                jihuo = Instantiate(go).GetComponent<ParticleSystem>();
                if (jihuo != null)
                {
                    jihuo.transform.parent = transform;
                    jihuo.transform.localPosition = new Vector3(-87f, 122.5f);
                    jihuo.transform.localScale = Vector3.one;
                    jihuo.gameObject.SetActive(true);
                }
            }
            else if (useType == 2)//升级
            {
                if (shengji != null)
                {
                    Destroy(shengji.gameObject);
                    shengji = null;
                }
                shengji = Instantiate(go).GetComponent<ParticleSystem>();
                if (shengji != null)
                {
                    shengji.transform.parent = transform;
                    shengji.transform.localPosition = new Vector3(-87f, 122.5f);
                    shengji.transform.localScale = Vector3.one;
                    shengji.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Sets HaveRedTip when some medal below max level has a usable material in the bag. Active
    /// medals check level-up materials. Locked medals check unlock materials if any are listed,
    /// otherwise level-up materials. It stops at the first hit and never lights the dot while the
    /// function check fails.
    /// </summary>
    public static void CheckHaveReward()
    {
        HaveRedTip = false;
        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(34, false))
            return;

        for (int i = 0; i < UnitySingleton<DataManager>.Instance.medalInfo.Count; i++)
        {
            var info = UnitySingleton<DataManager>.Instance.medalInfo[i];
            if (info != null)
            {
                // Without a main player every medal is skipped, so the dot stays off.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
                    continue;

                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetActivateMedalLv((uint)info.MedalID) >= info.MaxLv())
                    continue;
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetActivateMedalLv((uint)info.MedalID) > 0)
                {
                    for (int j = 0; j < info.madalStuffList.Count; j++)
                    {
                        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(info.madalStuffList[j].StuffID) > 0)
                        {
                            HaveRedTip = true;
                            return;
                        }
                    }
                }
                else
                {
                    if(info.madalUnlockStuffList.Count > 0)
                    {
                        for(int j = 0;j < info.madalUnlockStuffList.Count; j++)
                        {
                            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(info.madalUnlockStuffList[j].StuffID) > 0)
                            {
                                HaveRedTip = true;
                                return;
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < info.madalStuffList.Count; j++)
                        {
                            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(info.madalStuffList[j].StuffID) > 0)
                            {
                                HaveRedTip = true;
                                return;
                            }
                        }
                    }
                }
            }
        }
    }

    public override void Show()
    {
        Init();

        List<MedalInfo> mInfo = UnitySingleton<DataManager>.Instance.medalInfo;
        // Copying keeps the later sort from reordering the data manager's own list.
        showList.Clear();
        showList.AddRange(mInfo);
        thInfo = null;
        CheckHaveReward();
        if (showList == null)
            return;
        if (showList.Count == 0)
            return;
        // A remembered ID is kept only if it is still in the list; otherwise the first medal in
        // data order, before sorting, is chosen.
        if (NowMedalID == 0)
            NowMedalID = (uint)showList[0].MedalID;
        else
        {
            bool haveThis = false;
            for (int i = 0; i < showList.Count; i++)
            {
                if (NowMedalID == showList[i].MedalID)
                {
                    haveThis = true;
                    break;
                }
            }
            if (!haveThis)
                NowMedalID = (uint)showList[0].MedalID;
        }
        // Example: IDs 3, 1, 2 with NowMedalID 2 sort to 2, 1, 3.
        showList.Sort(Compare);
        // The wrap content uses non-positive real indices, and OnInitializeItem takes their
        // absolute value. With 8 medals, minIndex is -7 and maxIndex is 0, so real indices 0 to -7
        // map to showList 0 to 7.
        uiWrap.minIndex = -showList.Count + 1;//先把两个数值重置，也可能在OnInitializeItem里面直接刷新掉
        int index;
        if (showList.Count > 5)
        {
            uiWrap.maxIndex = 0;
            uiWrap.minIndex = -showList.Count + 1;
            // Rows are laid out 146 units apart from the top.
            for (index = 0; index < 5; index++)
            {
                item_Targets[index].ShowThisInfo(showList[index], NowMedalID);
                item_Targets[index].transform.localPosition = new Vector3(0, -index * 146, 0);
            }
        }
        else
        {
            uiWrap.minIndex = -showList.Count + 1;//先把两个数值重置，也可能在OnInitializeItem里面直接刷新掉
            // With fewer than five medals, rows past the end are hidden instead of filled.
            for (int i = 0; i < 5; i++)
            {
                item_Targets[i].transform.localPosition = new Vector3(0, -i * 146, 0);
                if (i >= showList.Count)
                    item_Targets[i].Hide();
                else
                    item_Targets[i].ShowThisInfo(showList[i], NowMedalID);
            }
        }
        // The spring is stopped before the reset so a running spring cannot move the panel back
        // after the fixed position and clip offset are applied.
        springP.enabled = false;
        uiScrollViewSe.ResetPosition();
        panelSe.transform.localPosition = new Vector3(450, 150, 0);
        panelSe.clipOffset = new Vector2(-478, -150);

        ShowMedal(NowMedalID);

        var info = UnitySingleton<DataManager>.Instance.GetMedalInfo((int)NowMedalID);
        if(info == null)
        {
            UnityEngine.Debug.LogError("mInfo为空");
            return;
        }
        thInfo = info;

        // Material choice: the first listed material the player owns, or the first listed one if
        // none is owned. Locked medals use the unlock list when it is non-empty. Example: list A,
        // B, C owning only C gives C. An active medal must list at least one level-up material.
        int activatedLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetActivateMedalLv(NowMedalID);
        //判断进循环的依据，未激活从unload里面去，激活了的话一定有物品
        if (activatedLv > 0)//激活
        {
            NowUpGoodsID = info.madalStuffList[0].StuffID;
            for (int i = 0; i < info.madalStuffList.Count; i++)
            {
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(info.madalStuffList[i].StuffID) > 0)
                {
                    NowUpGoodsID = info.madalStuffList[i].StuffID;
                    break;
                }
            }
        }
        else
        {
            if(info.madalUnlockStuffList.Count > 0)
            {
                NowUpGoodsID = info.madalUnlockStuffList[0].StuffID;
                for (int i = 0; i < info.madalUnlockStuffList.Count; i++)
                {
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(info.madalUnlockStuffList[i].StuffID) > 0)
                    {
                        NowUpGoodsID = info.madalUnlockStuffList[i].StuffID;
                        break;
                    }
                }
            }
            else
            {
                NowUpGoodsID = info.madalStuffList[0].StuffID;
                for (int i = 0; i < info.madalStuffList.Count; i++)
                {
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(info.madalStuffList[i].StuffID) > 0)
                    {
                        NowUpGoodsID = info.madalStuffList[i].StuffID;
                        break;
                    }
                }
            }
        }
        // Red dots depend on both thInfo and NowUpGoodsID, so they are set only after both are
        // chosen.
        CheckGood();
        base.Show();
    }
    /// <summary>
    /// Puts the current medal before every other one, and orders the rest by ascending ID.
    /// </summary>
    private int Compare(MedalInfo a, MedalInfo b)
    {
        if(a.MedalID == NowMedalID && b.MedalID != NowMedalID)
        {
            return -1;
        }
        else if (a.MedalID != NowMedalID && b.MedalID != NowMedalID && a.MedalID < b.MedalID)
            return -1;
        else
            return 1;
    }

    /// <summary>
    /// Auto-upgrade stops on close. Clearing NowMedalID makes the next Show start from the first
    /// medal.
    /// </summary>
    public override void Hide()
    {
        if (bAutoUpgrade)
            StopAuto();
        NowMedalID = 0;
        base.Hide();
    }

    /// <summary>
    /// A row named Item_Medal3 is slot item_Targets[2]. Its real index, zero or negative, becomes a
    /// showList position. Example: with 5 medals, real index -6 gives 6, which is past the end, so
    /// the row hides.
    /// </summary>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("Item_Medal"))
        {
            int target = 0;
            int.TryParse(go.name.Replace("Item_Medal", string.Empty), out target);
            int index = Mathf.Abs(realIndex);
            if (index > showList.Count - 1)
            {
                item_Targets[target - 1].Hide();
            }
            else
            {
                item_Targets[target - 1].ShowThisInfo(showList[index], NowMedalID);
            }
        }
    }
    /// <summary>
    /// Redraws the panel first, then tells every row which medal is current.
    /// </summary>
    private void ShowMedal(uint id)
    {
        ShowMedalInfo(id);
        CheckMe();
    }
    /// <summary>
    /// Fills the detail panel for one medal. Locked medals (level 0) show a gray icon, a lock,
    /// level-1 values in green and the zero panel. Active medals show current values in white with
    /// next-level values, plus the exp slider. It also switches the material slots and the skill
    /// row.
    /// </summary>
    private void ShowMedalInfo(uint id)
    {
        MedalInfo info = UnitySingleton<DataManager>.Instance.GetMedalInfo((int)id);
        if (info == null)
        {
            UnityEngine.Debug.LogError("mInfo为空");
            return;
        }

        thInfo = info;

        // The chosen-material label is drawn later in FixedUpdate, so it reads the NowUpGoodsID
        // that callers pick after this method returns.
        bGoodName = true;
        int MedalLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetActivateMedalLv(id);

        // A level above max is logged and the panel is left as it was, although thInfo has already
        // changed.
        if (MedalLv > info.MaxLv())
        {
            UnityEngine.Debug.LogError("最大等级错误为：" + MedalLv);
            return;
        }
        nowIcon.spriteName = info.MedalIconName;
        nowIcon.color = MedalLv <= 0 ? Color.gray : Color.white;
        lockIcon.SetActive(MedalLv <= 0);
        labCurr.text = UnitySingleton<DataManager>.Instance.GetString(info.NameID);
        labTips.text = MedalLv <= 0 ? string.Empty : UnitySingleton<DataManager>.Instance.GetString(530954);
        AddTips.text = MedalLv <= 0 ? UnitySingleton<DataManager>.Instance.GetString(530951) : UnitySingleton<DataManager>.Instance.GetString(530952);
        labState.text = MedalLv <= 0 ? UnitySingleton<DataManager>.Instance.GetString(530955) : UnitySingleton<DataManager>.Instance.GetString(530956);
        labAuto.text = MedalLv <= 0 ? UnitySingleton<DataManager>.Instance.GetString(540001) : UnitySingleton<DataManager>.Instance.GetString(540003);
        labAutoStop.text = MedalLv <= 0 ? UnitySingleton<DataManager>.Instance.GetString(540002) : UnitySingleton<DataManager>.Instance.GetString(540004);
        ObjZero.SetActive(MedalLv <= 0);
        sliRroportion.gameObject.SetActive(MedalLv > 0);
        // All four next-value labels are hidden first; each is shown again only for an existing
        // property below max level.
        for (int i = 0; i < 4; i++)
        {
            Add[i].gameObject.SetActive(false);
        }
        if (MedalLv != 0)//已激活
        {
            string proTips = string.Empty;
            string valueTips = string.Empty;
            // Builds two newline-joined columns, names on the left and "+value" on the right.
            // Example: two properties give "Name1\nName2" and "+v1\n+v2".
            for (int i = 0; i < info.medalProperty.Count; i++)
            {
                if (!string.IsNullOrEmpty(proTips))
                {
                    proTips = proTips + "\n";
                }
                proTips = proTips + UnitySingleton<DataManager>.Instance.GetAddtionProName(info.medalProperty[i].proIndex);
                if (!string.IsNullOrEmpty(valueTips))
                {
                    valueTips = valueTips + "\n";
                }
                valueTips = valueTips + "+" + UnitySingleton<DataManager>.Instance.GetAddtionProValue(info.medalProperty[i].proIndex, info.GetAddValueByLv(MedalLv, info.medalProperty[i].ValueIndex));

                if (MedalLv < info.MaxLv())
                {
                    // The label shows the value returned for level MedalLv + 1, not a difference
                    // from the current level.
                    var Lv = MedalLv + 1;
                    Add[i].transform.FindChild("LabAdd").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetAddtionProValue(info.medalProperty[i].proIndex, info.GetAddValueByLv(Lv, info.medalProperty[i].ValueIndex));
                    Add[i].SetActive(true);
                }
            }

            // At max level there is no next-value column, so both columns move right to the same
            // spots used for locked medals.
            labUpBefore_L.transform.localPosition = MedalLv >= info.MaxLv() ? new Vector3(-1.5f, 53, 0) : new Vector3(-102.5f, 53, 0);
            labUpBefore_R.transform.localPosition = MedalLv >= info.MaxLv() ? new Vector3(71f, 53, 0) : new Vector3(-30f, 53, 0);
            labUpBefore_L.text = proTips;
            labUpBefore_R.text = valueTips;
            labUpBefore_R.text = MyColor.GetColor(labUpBefore_R.text, EMyColor.White);
        }
        else//未激活
        {
            string proTips = string.Empty;
            string valueTips = string.Empty;
            for (int i = 0; i < info.medalProperty.Count; i++)
            {
                if (!string.IsNullOrEmpty(proTips))
                {
                    proTips = proTips + "\n";
                }
                proTips = proTips + UnitySingleton<DataManager>.Instance.GetAddtionProName(info.medalProperty[i].proIndex);

                if (!string.IsNullOrEmpty(valueTips))
                {
                    valueTips = valueTips + "\n";
                }

                // Locked medals preview their level-1 values.
                valueTips = valueTips + "+" + UnitySingleton<DataManager>.Instance.GetAddtionProValue(info.medalProperty[i].proIndex, info.GetAddValueByLv(1, info.medalProperty[i].ValueIndex));
            }
            labUpBefore_L.transform.localPosition = new Vector3(-1.5f, 53, 0);
            labUpBefore_R.transform.localPosition = new Vector3(71, 53, 0);
            labUpBefore_L.text = proTips;
            labUpBefore_R.text = valueTips;
            labUpBefore_R.text = MyColor.GetColor(labUpBefore_R.text, EMyColor.Green);
        }
        addGrid.repositionNow = true;
        // Slots are hidden first, then shown by list position. Active medals use level-up
        // materials; locked medals use unlock materials when listed, otherwise level-up materials.
        for (int i = 0; i < 3; i++)
        {
            UpGoodsList[i].gameObject.SetActive(false);
        }
        if (MedalLv > 0)
        {
            for (int i = 0; i < info.madalStuffList.Count; i++)
            {
                UpGoodsList[i].ShowInfo(info.madalStuffList[i].StuffID);
            }
        }
        else
        {
            if (info.madalUnlockStuffList.Count > 0)
            {
                for (int i = 0; i < info.madalUnlockStuffList.Count; i++)
                {
                    UpGoodsList[i].ShowInfo(info.madalUnlockStuffList[i].StuffID);
                }
            }
            else
            {
                for (int i = 0; i < info.madalStuffList.Count; i++)
                {
                    UpGoodsList[i].ShowInfo(info.madalStuffList[i].StuffID);
                }
            }
        }
        upListGrid.repositionNow = true;

        ObjSkill.SetActive(false);

        // The skill row appears only when HaveSkill is 1. Each skill shows its level requirement,
        // and its lock stays on while the medal level is below that requirement.
        if (info.HaveSkill == 1)
        {
            var list = info.myMadalSkillList;
            ObjSkill.SetActive(true);
            for (int i = 0; i < 4; i++)
            {
                SkillList[i].SetActive(false);
            }
            for (int i = 0; i < list.Count; i++)
            {
                SkillList[i].transform.FindChild("LabStart").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530950), list[i].LvLimits);
                SkillList[i].transform.FindChild("sprLock").gameObject.SetActive(MedalLv < list[i].LvLimits);
                SkillList[i].transform.FindChild("sprIcon").GetComponent<UISprite>().spriteName = UnitySingleton<DataManager>.Instance.GetSkillByID(list[i].SkillID).IconName;
                SkillList[i].SetActive(true);
            }
        }



        // At max level both values are 0, so the slider and percent label show full; the bar is
        // hidden only for locked medals.
        int maxExp = MedalLv >= info.MaxLv() ? 0 : info.GetNeedExpMedalLv(MedalLv);
        int nowExp = MedalLv >= info.MaxLv() ? 0 : UnitySingleton<PlayerManager>.Instance.MainPlayer.GetActivateMedalExp(id);
        labReduced.text = nowExp + "/" + maxExp;
        // Example: 30 of 120 exp gives a slider value of 0.25 and a label of 25%.
        float proportion = maxExp > 0 ? (float)nowExp / maxExp : 1f;
        sliRroportion.value = proportion;
        labZero.text = Helper.DoubleToInt(100f * proportion) + "%";
        // A refresh that reaches max level swaps in the final tip and ends auto-upgrade here.
        if (MedalLv >= info.MaxLv())
        {
            AddTips.text = UnitySingleton<DataManager>.Instance.GetString(530958);
            if (bAutoUpgrade)
                StopAuto();
        }
    }
    /// <summary>
    /// Lets each of the five rows compare itself with the current medal.
    /// </summary>
    private void CheckMe()
    {
        for (int i = 0; i < 5; i++)
        {
            item_Targets[i].CheckMe(NowMedalID);
        }
    }
    /// <summary>
    /// Highlights the chosen material slot. Both red dots show only when that material is owned and
    /// the medal is below max level.
    /// </summary>
    private void CheckGood()
    {
        for (int i = 0; i < 3; i++)
        {
            UpGoodsList[i].CheckMe(NowUpGoodsID);
        }

        redTip.SetActive(false);
        autoRedTip.SetActive(false);
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(NowUpGoodsID) > 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer.GetActivateMedalLv(NowMedalID) < thInfo.MaxLv())
        {
            redTip.SetActive(true);
            autoRedTip.SetActive(true);
        }
    }

    /// <summary>
    /// Dispatches clicks by widget name. Row and skill names are matched by prefix, and the buttons
    /// by exact name in the switch below.
    /// </summary>
    public void _OnClick(string name)
    {
        if (name.StartsWith("Item_Medal"))
        {
            // A row click does not change NowMedalID here. It stops auto-upgrade and redraws
            // whatever NowMedalID holds when the call arrives.
            StopAuto();
            ShowMedal(NowMedalID);

            MedalInfo mInfo = new MedalInfo();
            mInfo = UnitySingleton<DataManager>.Instance.GetMedalInfo((int)NowMedalID);

            if (mInfo == null || mInfo.MedalID == 0)
                return;
            int tempNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetActivateMedalLv(NowMedalID);
            //判断进循环的依据，未激活从unload里面去，激活了的话一定有物品
            if (tempNum > 0)//激活
            {
                // Reselects the material with the same rule Show uses, then refreshes the red
                // dots.
                NowUpGoodsID = mInfo.madalStuffList[0].StuffID;
                for (int i = 0; i < mInfo.madalStuffList.Count; i++)
                {
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(mInfo.madalStuffList[i].StuffID) > 0)
                    {
                        NowUpGoodsID = mInfo.madalStuffList[i].StuffID;
                        break;
                    }
                }
            }
            else
            {
                if (mInfo.madalUnlockStuffList.Count > 0)
                {
                    NowUpGoodsID = mInfo.madalUnlockStuffList[0].StuffID;
                    for (int i = 0; i < mInfo.madalUnlockStuffList.Count; i++)
                    {
                        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(mInfo.madalUnlockStuffList[i].StuffID) > 0)
                        {
                            NowUpGoodsID = mInfo.madalUnlockStuffList[i].StuffID;
                            break;
                        }
                    }
                }
                else
                {
                    NowUpGoodsID = mInfo.madalStuffList[0].StuffID;
                    for (int i = 0; i < mInfo.madalStuffList.Count; i++)
                    {
                        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(mInfo.madalStuffList[i].StuffID) > 0)
                        {
                            NowUpGoodsID = mInfo.madalStuffList[i].StuffID;
                            break;
                        }
                    }
                }
            }
            CheckGood();
            mInfo = null;
        }
        else if (name.StartsWith("Skill"))
        {
            // Skill slots are named Skill_1 to Skill_4, so "Skill_2" asks for the skill at order
            // 2. The ID is passed through a static field before the preview opens.
            string[] temps = name.Split('_');
            int id = int.Parse(temps[1]);

            UISkillPreview.SkillD = UnitySingleton<DataManager>.Instance.GetMedalInfo((int)NowMedalID).GetSkillIDByOrder(id);
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UISkillPreview);
        }

        switch (name)
        {
            case "Btn_UseMedal":
                SendUpMsg();
                break;
            case "Btn_Back":
                // Collapses the full-info view and brings back the button that opens it.
                transform.FindChild("AllInfo").gameObject.SetActive(false);
                transform.FindChild("Btn_AllInfo").gameObject.SetActive(true);
                break;
            case "ObjHelp":
                UnitySingleton<UIManager>.Instance.ShowHelp(96953, 100242, NGUIText.Alignment.Left);
                break;
            case "Btn_AutoStart":
                TryAutoUpdata();
                break;
            case "Btn_AutoStop":
                StopAuto();
                break;
        }
    }

    /// <summary>
    /// While true, FixedUpdate counts down AutoUseTime and calls TryAutoUpdata each time it runs
    /// out.
    /// </summary>
    private bool bAutoUpgrade = false;
    private float AutoUseTime = 0.2f;
    /// <summary>
    /// Only one of the start and stop buttons is visible at a time.
    /// </summary>
    private void SetAutoState(bool bAuto)
    {
        bAutoUpgrade = bAuto;
        objAuto.SetActive(!bAuto);
        objAutoStop.SetActive(bAuto);
    }
    /// <summary>
    /// 尝试进行自动升级操作
    /// </summary>
    public void TryAutoUpdata()
    {
        // At max level it shows a tip and does not start. Otherwise it turns auto mode on and
        // sends a request. FixedUpdate calls it again on each timer expiry.
        MedalInfo mInfo = UnitySingleton<DataManager>.Instance.GetMedalInfo((int)NowMedalID);
        if (mInfo == null)
        {
            UnityEngine.Debug.LogError("msgInfo为空");
            return;
        }

        int tempNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetActivateMedalLv(NowMedalID);
        if (tempNum >= mInfo.MaxLv())
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(190836));
            return;
        }

        //开始自动升级
        SetAutoState(true);
        AutoUseTime = AutoTime;//计时从0.1F立即开始
        // The first request goes out now instead of waiting for the timer.
        SendUpMsg();
        return;
    }

    /// <summary>
    /// 停止自动升级
    /// </summary>
    public void StopAuto()
    {
        SetAutoState(false);
    }

    /// <summary>
    /// Sends a level-up request for NowMedalID using one NowUpGoodsID, if at least one is owned.
    /// Otherwise it shows the missing-goods tip and stops auto-upgrade. The panel changes only when
    /// a refresh flag is raised later.
    /// </summary>
    private void SendUpMsg()
    {
        MedalInfo mInfo = UnitySingleton<DataManager>.Instance.GetMedalInfo((int)NowMedalID);
        if (mInfo == null)
        {
            UnityEngine.Debug.LogError("msgInfo为空");
            return;
        }

        int tempNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetActivateMedalLv(NowMedalID);
        if (tempNum >= mInfo.MaxLv())
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(190836));
            return;
        }

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(NowUpGoodsID) > 0)
        {
            MSGC2S_MEDAL_LEVELUP send = new MSGC2S_MEDAL_LEVELUP();
            send.nMedalID = NowMedalID;
            send.nStuffID = NowUpGoodsID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(NowUpGoodsID, 0, null);
            StopAuto();
        }
    }

    /// <summary>
    /// Runs when the tween finishes, hiding the flying icon.
    /// </summary>
    void HideFlyEffect()
    {
        OnClickEffect.SetActive(false);
    }

    /// <summary>
    /// Finds the 1-based position of NowUpGoodsID in the level-up list, where the last match wins.
    /// Zero means it is not there, as with an unlock material, so nothing flies. Example: the
    /// second entry gives 2, and the tween starts from UpGoodsList[1] and runs to the slider target
    /// in 1 s.
    /// </summary>
    void FlyEffect()
    {
        if (NowUpGoodsID == 0)
        {
            return;
        }

        int index = 0;
        for (int i = 0; i < thInfo.madalStuffList.Count; i++)
        {
            if (thInfo.madalStuffList[i].StuffID == NowUpGoodsID)
            {
                index = i + 1;
            }
        }
        if (index == 0)
        {
            return;
        }


        switch (index)
        {
            case 1:
                tp.from = UpGoodsList[0].transform.localPosition + new Vector3(-87, -120.8f, 0);
                break;
            case 2:
                tp.from = UpGoodsList[1].transform.localPosition + new Vector3(-87, -120.8f, 0);
                break;
            case 3:
                tp.from = UpGoodsList[2].transform.localPosition + new Vector3(-87, -120.8f, 0);
                break;
            default:
                tp.from = Vector3.zero + new Vector3(-87, -120.8f, 0);
                break;
        }

        tp.to = effectTo.transform.localPosition + new Vector3(-227.9f, -331.7f, 0);
        tp.SetOnFinished(HideFlyEffect);
        tp.duration = 1f;
        // Resetting before enabling makes a repeated trigger restart from the slot, not from the
        // tween's last position.
        tp.ResetToBeginning();
        tp.enabled = true;
        OnClickEffect.SetActive(true);
    }

    /// <summary>
    /// The order matters. A bRefreshUI redraw sets bGoodName through ShowMedalInfo, and the
    /// bGoodName check below then handles it on the same tick.
    /// </summary>
    void FixedUpdate()
    {
        if (bRefreshUI)
        {
            bRefreshUI = false;
            for (int i = 0; i < 5; i++)
            {
                item_Targets[i].RefreshUI();
            }
            ShowMedal(NowMedalID);
            CheckGood();
        }
        if (bChick)
        {
            bChick = false;
            CheckGood();
        }
        if (bJiHuoEffect)
        {
            bJiHuoEffect = false;
            if (jihuo != null)
            {
                jihuo.Play();
            }
        }
        if (bShenJiEffect)
        {
            bShenJiEffect = false;
            if (shengji != null)
            {
                shengji.Play();
            }
        }
        if(bGoodName)
        {
            bGoodName = false;
            // GetGoods must return an item for NowUpGoodsID here, since its name is read directly.
            labChiose.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530957), UnitySingleton<GoodsManager>.Instance.GetGoods(NowUpGoodsID).GetName(true));
        }
        if (bFlyEffect)
        {
            FlyEffect();
            bFlyEffect = false;
        }
        if (bAutoUpgrade)
        {
            // With a 0.02 s fixed step, about five ticks pass between sends. The 0.001 margin
            // absorbs float error when 0.1 minus five steps lands just above zero.
            AutoUseTime -= Time.fixedDeltaTime;
            if (AutoUseTime <= 0.001f)
            {
                AutoUseTime = AutoTime;
                TryAutoUpdata();
            }
        }
    }
}
