/*
 * Drives an enchant panel that pairs a scheme item from the player's bag with an equipment item,
 * shows the gold cost, gem cost and success percentage, and sends the enchant request. Show runs
 * Init once to cache child widgets, resets the panel with InitData and fills the selectable scheme
 * list. Clicks arrive by object name through _OnClick, which places a scheme (PutScheme), removes
 * the scheme (ClearScheme) or the equipment (OutEquip), or starts the request; equipment enters
 * through the public PutEquip. goods_scheme, gd_scheme and goods_Equip hold the current selection
 * and are read by the list filter, the cost step and the send step. EnchantResult plays an effect
 * and, one second later, clears the scheme and shows the equipment's result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable 0168
public class UIEnchant : MonoBehaviour
{
    /// <summary>
    /// Key of the online setting read by the enchant button: below zero, equipment that already
    /// carries enchant strings asks for confirmation first; OnEvent stores 1 once the player ticks
    /// the box in that prompt.
    /// </summary>
    string EnchantKey = "EnchantKey";
    /// <summary>
    /// Guards Init so the child lookups run only on the first Show.
    /// </summary>
    bool bInit = false;

    /// <summary>
    /// Caches each widget by its path under this transform; FindChild returns null for a missing
    /// path and the chained call then throws, so the hierarchy names must match these strings.
    /// </summary>
    private void Init()
    {
        if (bInit)
            return;
        bInit = true;

        labGold = transform.FindChild("Function/Lab_Gold").GetComponent<UILabel>();
        labGem = transform.FindChild("Function/Lab_Gem").GetComponent<UILabel>();
        labPercent = transform.FindChild("Function/Lab_Percent").GetComponent<UILabel>();
        labSchemeName = transform.FindChild("Function/Lab_GoodsName").GetComponent<UILabel>();
        labLv = transform.FindChild("Function/Lab_Lvl").GetComponent<UILabel>();
        labEquipName = transform.FindChild("Function/Lab_EquipName").GetComponent<UILabel>();
        btnSpr = transform.FindChild("Btn_Enchant/Background").GetComponent<UISprite>();
        goodsScheme = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
        goodsEquip = transform.FindChild("Item_Equipment").GetComponent<Item_Good>();
        item_scheme = transform.FindChild("SchemeGoods/Panel/Item_Scheme").gameObject;
        btnNoGoodsTip = transform.FindChild("SchemeGoods/Panel/Btn_NoGoodsTip").gameObject;
        addon1 = transform.FindChild("Addon1").GetComponent<Item_EnchantAdd>();
        addon2 = transform.FindChild("Addon2").GetComponent<Item_EnchantAdd>();
        addon3 = transform.FindChild("Addon3").GetComponent<Item_EnchantAdd>();
        btnDel = transform.FindChild("Btn_delet").gameObject;
        btnDel1 = transform.FindChild("Btn_delet1").gameObject;
        labTip = transform.FindChild("Frame/_LabelTip").gameObject;
        labTip1 = transform.FindChild("Frame/_LabelPut").gameObject;
        labTip2 = transform.FindChild("Frame/_LabelPut1").gameObject;
        JiaHao = transform.FindChild("Frame/jiahao").gameObject;
        JianTou = transform.FindChild("Frame/jiantou").gameObject;
        objScheme = transform.FindChild("SchemeGoods").gameObject;
        bg1 = transform.FindChild("Frame/shuxing_bg1").gameObject;
        bg2 = transform.FindChild("Frame/shuxing_bg2").gameObject;
        effect = transform.FindChild("Enchant_effect").GetComponent<ParticleSystem>();
        check = transform.FindChild("Check").GetComponent<UIToggle>();
        panelList = transform.FindChild("SchemeGoods/Panel").GetComponent<UIPanel>();
        grid = transform.FindChild("SchemeGoods/Panel/Grid").GetComponent<UIGrid>();
    }

    /// <summary>
    /// Order matters: Init must run before InitData touches the cached widgets, and InitData clears
    /// goods_Equip before ShowSchemeList filters by it, so a reopened panel lists every eligible
    /// scheme.
    /// </summary>
    public void Show()
    {
        Init();
        gameObject.SetActive(true);
        InitData();
        ShowSchemeList();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// showGoods holds the filtered schemes in display order; showList is a pool of instantiated
    /// rows that only grows and is reused by index; checkedScheme maps a row's name to its row for
    /// GoodsChecked.
    /// </summary>
    List<Goods> showGoods = new List<Goods>();
    List<GameObject> showList = new List<GameObject>();
    Dictionary<string, GameObject> checkedScheme = new Dictionary<string, GameObject>();

    UIEquipment uiEquipment;
    UILabel labGold;
    UILabel labGem;
    UILabel labPercent;
    UILabel labSchemeName;
    UILabel labLv;
    UILabel labEquipName;
    UIPanel panelList;
    UISprite btnSpr;
    UIGrid grid;


    Item_Good goodsScheme;
    Item_Good goodsEquip;
    GameObject item_scheme;
    GameObject objScheme;
    GameObject btnNoGoodsTip;
    Item_EnchantAdd addon1;
    Item_EnchantAdd addon2;
    Item_EnchantAdd addon3;
    GameObject btnDel;
    GameObject btnDel1;
    GameObject labTip;
    GameObject labTip1;
    GameObject labTip2;
    GameObject JiaHao;
    GameObject JianTou;
    GameObject bg1;
    GameObject bg2;
    ParticleSystem effect;
    UIToggle check;

    Goods goods_scheme;
    GoodsData gd_scheme;
    Goods goods_Equip;
    public int schemeType;//0无限制，1装备，2玩家精钢，3玩家水晶
    /// <summary>
    /// Success shares set by SetGold: goldPercent always counts, gemPercent is added only while the
    /// check toggle is on, and UseGem caps the sum at 100.
    /// </summary>
    float goldPercent;
    float gemPercent;
    /// <summary>
    /// Costs set by SetGold; useCoupon is charged and shown only while the check toggle is on.
    /// </summary>
    int useGold;
    int useCoupon;
    bool canEnchant;

    /// <summary>
    /// Returns the panel to its empty state: both slots empty, the put-in tips and plus sign shown,
    /// addons hidden, costs at zero, toggle off and no equipment held.
    /// </summary>
    private void InitData()
    {
        btnDel.SetActive(false);
        btnDel1.SetActive(false);
        goodsScheme.ShowEmpty();
        goodsEquip.gameObject.SetActive(false);
        JianTou.SetActive(false);
        JiaHao.SetActive(true);
        labTip2.SetActive(false);
        labTip1.SetActive(true);
        labTip.SetActive(true);
        bg1.SetActive(false);
        bg2.SetActive(false);
        addon1.Hide();
        addon2.Hide();
        addon3.Hide();
        labEquipName.text = string.Empty;
        labSchemeName.text = string.Empty;
        labLv.text = string.Empty;
        labGold.text = "0";
        labPercent.text = "0%";
        labGem.text = "0";
        check.value = false;
        schemeType = 0;
        canEnchant = false;
        goods_Equip = null;
    }

    /// <summary>
    /// Rebuilds showGoods from the bag: an item qualifies when its data exists, its SchemeType is
    /// nonzero, its OccLimit equals the player's occupation and the player's level reaches its
    /// LevelLimit. With equipment placed, a scheme is also dropped unless the equipment's EquipType
    /// equals the scheme's SchemeType; equipment of type 2 keeps only schemes with SchemeType 2.
    /// </summary>
    private void GetSchemeList()
    {
        showGoods.Clear();
        for (int i = 0; i < UnitySingleton<PlayerManager>.Instance.MainPlayer.PackegGoods.Count; i++)
        {
            string name = UnitySingleton<PlayerManager>.Instance.MainPlayer.PackegGoods[i].OrgName;
            GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(name);   //根据物品类型添加物品栏内的物品到列表
            if (gd != null && gd.SchemeType != 0 && gd.OccLimit == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation
                && UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= gd.LevelLimit)
            {
                if (goods_Equip != null)
                {
                    GoodsData gd1 = UnitySingleton<GoodsManager>.Instance.GetGoods(goods_Equip.OrgName);
                    if (gd1.EquipType != gd.SchemeType)
                    {
                        continue;
                    }
                }
                showGoods.Add(UnitySingleton<PlayerManager>.Instance.MainPlayer.PackegGoods[i]);
            }
            gd = null;
        }
        showGoods.Sort(Compare);
    }

    /// <summary>
    /// Puts EquipType 1 first, then other types by ascending EquipType, and within one type higher
    /// Quality first, then higher LevelLimit. For example A of type 1 against B of type 3 returns
    /// -1, so A leads; two type 2 items with quality 4 and 3 also return -1. Every case not matched
    /// returns 1, placing a after b.
    /// </summary>
    private int Compare(Goods a, Goods b) //根据装备类型与武器大类优先
    {
        GoodsData gdA = UnitySingleton<GoodsManager>.Instance.GetGoods(a.OrgName);
        GoodsData gdB = UnitySingleton<GoodsManager>.Instance.GetGoods(b.OrgName);
        if (gdA.EquipType != gdB.EquipType)
        {
            if (gdA.EquipType == 1 && gdB.EquipType != 1)
                return -1;
            else if (gdA.EquipType != 1 && gdB.EquipType == 1)
                return 1;
            else if (gdA.EquipType != 1 && gdB.EquipType != 1)
                if (gdA.EquipType < gdB.EquipType)
                    return -1;
        }
        else if (gdA.EquipType == gdB.EquipType)
        {
            if (gdA.Quality > gdB.Quality)
                return -1;
            else if (gdA.Quality == gdB.Quality)
            {
                if (gdA.LevelLimit > gdB.LevelLimit)
                    return -1;
                else if (gdA.LevelLimit == gdB.LevelLimit)
                    return 1;
            }
        }
        return 1;
    }

    //图谱选择
    public void ShowSchemeList()
    {
        SetSchemeListShow(true);
        GetSchemeList();
        // Rebuilt from scratch because rows are renamed on every refresh.
        checkedScheme.Clear();

        btnNoGoodsTip.SetActive(showGoods.Count == 0); // 没有图谱时显示
        // Every pooled row is hidden first, so rows beyond the new count stay hidden.
        for (int i = 0; i < showList.Count; i++)
        {
            showList[i].SetActive(false);
        }

        for (int i = 0; i < showGoods.Count; i++) //图谱选择列表显示
        {
            // The pool grows by one copy of the item_scheme template only when the list is longer
            // than any earlier one; new rows are parented to the grid with zero position and unit
            // scale.
            if (showList.Count < i + 1)
            {
                GameObject item = Instantiate(item_scheme);
                item.transform.parent = grid.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                showList.Add(item);
            }
            // The row name carries the goods ID after the Item_Scheme prefix, and _OnClick parses
            // that suffix back into an ID, so both must stay in step; goods ID 57 gives
            // Item_Scheme57.
            showList[i].name = "Item_Scheme" + showGoods[i].ID;
            showList[i].transform.FindChild("Labe_Name").GetComponent<UILabel>().text = showGoods[i].DisName; // 显示物品名称
            showList[i].transform.FindChild("Item_Goods").GetComponent<Item_Good>().SetData(showGoods[i]);
            showList[i].SetActive(true);

            // Two rows share a name only when two shown goods share an ID; the later row then
            // replaces the earlier entry.
            if (!checkedScheme.ContainsKey(showList[i].name))
            {
                checkedScheme.Add(showList[i].name, showList[i]);
            }
            else
            {
                checkedScheme[showList[i].name] = showList[i];
            }
        }

        // Asks the grid to lay the rows out again and resets the panel position and clip offset so
        // the list starts at its head.
        grid.repositionNow = true;
        panelList.transform.localPosition = new Vector3(490, 0, 0); // 设置图谱选择列表显示位置
        panelList.clipOffset = Vector2.zero;
    }
    /// <summary>
    /// Clears every pooled row's toggle before setting the named one, so at most one row is marked;
    /// an unknown name leaves all rows unmarked.
    /// </summary>
    public void GoodsChecked(string name)
    {
        ClearChecked();
        if (checkedScheme.ContainsKey(name))
        {
            checkedScheme[name].transform.GetComponent<UIToggle>().Set(true);
        }
    }

    public void ClearChecked()
    {
        for (int i = 0; i < showList.Count; i++)
        {
            showList[i].transform.GetComponent<UIToggle>().Set(false);
        }
    }

    /// <summary>
    /// Shows the scheme list and hides the equipment panel's equip view together, or the reverse;
    /// when UIEquipment is not open only the list changes.
    /// </summary>
    public void SetSchemeListShow(bool bShow)
    {
        if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIEquipment) != null)
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIEquipment).GetComponent<UIEquipment>().ShowEquip(!bShow);
        }
        objScheme.SetActive(bShow);
    }

    //放入图谱
    private void PutScheme(uint id)
    {
        // Looks the scheme up in the bag by ID; missing goods or missing data return with the
        // panel unchanged. Otherwise it stores the scheme, shows its name and level, shows the
        // add-equipment prompt only when no equipment is placed, shows both addons, closes the
        // list and computes costs through SetGold.
        Goods goods = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(id);
        if (goods == null)
            return;
        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName);
        if (gd == null)
            return;
        goods_scheme = goods;
        gd_scheme = gd;
        schemeType = gd.SchemeType;
        goodsScheme.SetData(goods);
        labSchemeName.text = gd.GetName(true); // 显示图谱名称
        labLv.text = gd.LevelLimit.ToString();
        labTip2.gameObject.SetActive(goods_Equip == null);
        labTip1.gameObject.SetActive(false);
        labTip.gameObject.SetActive(false);
        btnDel.SetActive(true);
        bg1.SetActive(true);
        bg2.SetActive(true);
        addon1.ShowData(goods_Equip);
        addon2.ShowData(goods);
        addon3.Hide();
        SetSchemeListShow(false);
        SetGold();
    }

    //移除图谱
    private void ClearScheme()
    {
        // Without equipment, removing the scheme empties the whole panel and reopens the list.
        // With equipment, the list reopens filtered to that equipment's type, the equipment slot
        // stays filled, and only the scheme slot, its labels, costs and addon are reset.
        if (goods_Equip == null)// 当强化栏上没有装备时则初始话除图谱放入界面
        {
            InitData();
            ShowSchemeList();
            return;
        }
        ShowSchemeList();
        goodsScheme.ShowEmpty();
        goods_scheme = null;
        gd_scheme = null;
        labSchemeName.text = string.Empty;
        labLv.text = string.Empty;
        labGold.text = "0";
        labPercent.text = "0%";
        labGem.text = "0";
        labTip2.gameObject.SetActive(false);
        btnDel.SetActive(false);
        bg2.SetActive(false);
        addon2.Hide();
    }

    /// <summary>
    /// Looks the equipment up through GetPlayerGoods with the ID cast to int, shows it in its slot
    /// with its addon, then refreshes the percentage and gem labels through UseGem; costs are not
    /// recomputed because SetGold depends only on the scheme.
    /// </summary>
    public void PutEquip(uint id)
    {
        Goods goods = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerGoods((int)id);
        if (goods == null)
            return;
        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName);
        if (gd == null)
            return;
        goods_Equip = goods;
        goodsEquip.SetData(goods);
        labEquipName.text = gd.GetName(true);
        JiaHao.SetActive(false);
        bg1.SetActive(true);
        btnDel1.SetActive(true);
        labTip2.gameObject.SetActive(false);
        addon1.ShowData(goods);
        UseGem();
    }

    private void OutEquip()
    {
        // Without a scheme, removing equipment empties the whole panel; otherwise only the
        // equipment slot, its name and its addons are cleared and the add-equipment prompt
        // returns.
        if (goods_scheme == null)// 当图谱栏上没有图谱时则只有强化装备界面
        {
            InitData();
            ShowSchemeList();
            return;
        }
        btnDel1.SetActive(false);
        goodsEquip.ShowEmpty();
        labEquipName.text = string.Empty;
        goods_Equip = null;
        JiaHao.SetActive(true);
        bg1.SetActive(false);
        labTip2.gameObject.SetActive(true);
        addon1.Hide();
        addon3.Hide();
        UseGem();
    }

    //强化
    public void EnchantResult(int type)
    {
        // The effect plays at once while the panel update waits in ShowResult, so the effect is
        // seen first.
        effect.Play(true);
        StartCoroutine(ShowResult(type));
    }

    /// <summary>
    /// After one second ClearScheme runs with goods_Equip still set, so the equipment stays in its
    /// slot and the list reopens filtered to it. Percentages are zeroed, both backgrounds and the
    /// first two addons hidden, and addon3 shows the equipment with a tip chosen by type; only type
    /// 1 also raises a system tip.
    /// </summary>
    IEnumerator ShowResult(int type)
    {
        yield return new WaitForSeconds(1f);

        ClearScheme();
        goldPercent = 0;
        gemPercent = 0;
        bg1.SetActive(false);
        bg2.SetActive(false);
        addon1.Hide();
        addon2.Hide();
        addon3.ShowData(goods_Equip);
        addon3.ShowTip(type == 1 ? 150346 : 150353);

        if (type == 1)
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150346));
    }

    /// <summary>
    /// Derives costs from the scheme's level and quality: the level row gives the gold and gem
    /// shares and base costs, the quality ratio for argument 2 scales both shares and the ratio for
    /// argument 1 scales base gold. With GoldProp 40, GemProp 30, ratio 1.5 for argument 2, ratio 2
    /// for argument 1 and BaseGold 1000, goldPercent is 60, gemPercent 45 and useGold 2000.
    /// gd_scheme must be set, which holds since only PutScheme calls this.
    /// </summary>
    private void SetGold()
    {
        EnchantLevel el = UnitySingleton<DataManager>.Instance.GetEnchantLv(gd_scheme.LevelLimit);
        goldPercent = el.GoldProp * UnitySingleton<DataManager>.Instance.GetEnchantRatio(gd_scheme.Quality, 2);
        gemPercent = el.GemProp * UnitySingleton<DataManager>.Instance.GetEnchantRatio(gd_scheme.Quality, 2);
        // The cast truncates, so a ratio of 1.25 with BaseGold 1001 gives 1251 gold, not 1251.25.
        useGold = (int)(UnitySingleton<DataManager>.Instance.GetEnchantRatio(gd_scheme.Quality, 1) * el.BaseGold);
        useCoupon = el.BaseGem;
        
        int _gem = 0;
        _gem = check.value ? useCoupon : 0;
        labGem.text = _gem.ToString();
        // Gold shows green when the player holds at least useGold, red otherwise.
        labGold.text = GameCurrency.Gold >= useGold ? MyColor.GetColor(useGold.ToString(), EMyColor.Green) : MyColor.GetColor(useGold.ToString(), EMyColor.Red);
        UseGem();
    }

    /// <summary>
    /// Recomputes the shown percentage and gem cost for the current toggle state; with no scheme
    /// data it leaves the labels as they are. With goldPercent 60 and gemPercent 45 it shows 60%
    /// with the toggle off and 100% with it on, since 105 is capped.
    /// </summary>
    public void UseGem()
    {
        if (gd_scheme == null)
            return;
        float _percent = 0;
        _percent = goldPercent;
        if (check.value)
            _percent += gemPercent;
        _percent = _percent > 100 ? 100 : _percent;
        labPercent.text = _percent + "%";

        int _gem = 0;
        _gem = check.value ? useCoupon : 0;
        labGem.text = _gem.ToString();
    }

    private void CanEnchant()
    {
    }

    public void SendMsg_()
    {

        // Hands over the gold cost, a string ID and the gem cost (zero with the toggle off) with
        // SendMsg as the callback; whether and when the request goes out is decided by TryGoodTip.
        UnitySingleton<UIManager>.Instance.TryGoodTip(useGold, 0, 160104, KeyType.Enchant, SendMsg, check.value ? useCoupon : 0);
    }

    /// <summary>
    /// Builds the request from the placed scheme and equipment IDs and the toggle as nIsSenior, 1
    /// when on and 0 when off, then serializes and sends it. Both goods_scheme and goods_Equip must
    /// be set; the enchant button checks this before any path reaches here.
    /// </summary>
    public void SendMsg()
    {
        MSGC2S_ENCHANT_OPT msg = new MSGC2S_ENCHANT_OPT();
        msg.nSchemeID = goods_scheme.ID;
        msg.nEquipID = goods_Equip.ID;
        msg.nIsSenior = check.value ? (byte)1 : (byte)0;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// Handles the answer to the confirmation raised by the enchant button: on OK it stores
    /// EnchantKey as 1 when the box was ticked, so later enchants skip the prompt, and continues to
    /// SendMsg_. Other buttons and message types do nothing.
    /// </summary>
    public void OnEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        #region MessageDisposType.Enchant
        if (messageType == MessageDisposType.Enchant)
        {
            if (Event == EBtnType.OK)
            {
                if (bCheck)
                {
                    LocalSetting.SetOnlineSetting(EnchantKey, 1);
                }
                SendMsg_();
            }
        }
        #endregion
    }

    /// <summary>
    /// Maps button names to actions; static, so it is built on the first click and shared by every
    /// instance.
    /// </summary>
    static Dictionary<string, int> jd;
    public void _OnClick(string name)
    {
        if (name.StartsWith("Item_Scheme"))
        {
            // The part after the prefix is parsed as the goods ID; a suffix that is not a number
            // makes int.Parse throw.
            int id = int.Parse(name.Replace("Item_Scheme", string.Empty));
            PutScheme((uint)id);
            GoodsChecked(name);
        }
        else
        {
            if (jd == null)
            {
                jd = new Dictionary<string, int>(){ 
					{"Btn_Enchant",0},
					{"Btn_delet",1},
					{"Btn_delet1",2},
					{"Btn_NoGoodsTip",3},
				};
            }

            int funType;
            if (jd.TryGetValue(name, out funType))
            {
                switch (funType)
                {
                    // 强化按钮
                    case 0:
                        int _gem = 0;
                        _gem = check.value ? useCoupon : 0;
                        if (goods_scheme == null)
                        {
                            //没有图谱，无法进行强化转移，请放入相应图谱
                            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150492));
                            return;
                        }

                        if (goods_Equip == null) 
                        {
                            //没有装备，无法进行强化转移，请放入相应装备
                            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150493));
                            return;
                        }

                        // Equipment that already has enchant strings asks for confirmation first
                        // unless the player chose not to be asked; OnEvent then resumes at
                        // SendMsg_.
                        if (UnitySingleton<DataManager>.Instance.GetEnchantStringList(goods_Equip).Count > 0 && LocalSetting.GetOnlineSetting(EnchantKey) < 0)
                        {
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, 150544, MessageDisposType.Enchant, OnEvent);
                            return;
                        }
                        
                        SendMsg_();
                        break;
                    // 清除
                    case 1:
                        ClearScheme();
                        break;
                    // 取出装备
                    case 2:
                        OutEquip();
                        break;
                    // 没图谱，跳转到道具界面
                    case 3:
                        UnitySingleton<UIManager>.Instance.ShowNoGoodTip(OtherSetting.DrawingIndex);
                        break;
                }
            }
        }
    }
}
