/*
 * Runs a window that lists seals in a wrapping scroll list, shows the selected seal's level,
 * flames, properties and skill, and sends use and upgrade requests. Server handlers are static, so
 * they fill static dictionaries of seal levels and upgrade costs even while no window exists, then
 * set a flag that FixedUpdate polls to redraw. Show must run Init, then SetData, then FirstShow:
 * Init caches the references, SetData binds seals to the circles, and FirstShow reads the selected
 * circle's seal id. Clicks arrive by button name through _OnClick, and each request's reply comes
 * back through the matching S2C_ method.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIDevilSealed : UIWindow
{


    /// <summary>
    /// Threshold for SetData: with fewer seals than this, circles past the last seal are hidden;
    /// otherwise every circle is bound straight from the seal array.
    /// </summary>
    private const int MaxDevilSealed = 6;

    /// <summary>
    /// True only when DataManager allows the feature and RedTipCheck finds work. Calling it also
    /// rewrites every canUpgrade flag in sealUpgradeDic as a side effect of RedTipCheck.
    /// </summary>
    public static bool HaveRedTip
    {
        get
        {
            bool haveRedTip = UnitySingleton<DataManager>.Instance.FunctionCanUse(
                                    106,
                                    false);
            if (haveRedTip)
            {
                haveRedTip = RedTipCheck();
            }
            return haveRedTip;
        }
    }

    /// <summary>
    /// Guards Init so the hierarchy lookups run once per instance, even though Show runs on every
    /// open.
    /// </summary>
    private bool _bInit = false;

    //Skill
    private DevilSealed_Skill _skillDetail;
    //MagicCircle
    private DevilSealed_MagicCircle[] _magicCircleArray;

    //Center
    private Item_Good _upgreadeGoodsCenter;
    private UILabel _labCostCenter;
    private UILabel _labSealedTitleCenter;
    private ParticleSystem[] fireArray;
    private GameObject _lockCenter;
    private UITexture maigcCircleCenter;
    private GameObject UpgradeTipCenter;
    private UILabel lab_lockTip;


    //Right
    private DevilSealed_Property[] _propertyRight;
    private UISprite _skillIconRight;
    private GameObject _skillLockRight;
    private UILabel skillNameLabel;

    //Bottom
    private Item_Good _upgradeGoodsBottom;
    private UILabel _labCostBottom;
    private BoxCollider _callBtnBottom;
    private UISprite _callSpriteBottom;
    private BoxCollider _upgradeBtnBottom;
    private UISprite _upgradeSpriteBottom;
    private GameObject redTip_Upgrade;
    private GameObject redTip_Call;

    //Scroll
    private DevilSealed[] _devilSealedArray;
    private UIMyWrapContent _scrollWrapContent;
    private UIScrollView _scrollScrollView;
    private UIPanel _scrollPanel;
    private SpringPanel _scrollSpringPanel;

    //sealedData
    private static int selectedIndex = 0;
    /// <summary>
    /// Seal id of the current selection, used as the key into sealLevelDic and sealUpgradeDic.
    /// </summary>
    private uint _sealedIndex;
    private DevilSealed _sealedData;
    /// <summary>
    /// TopLevel of the selected seal; when _sealedLevel equals it the upgrade button turns grey and
    /// UpgradeCheck refuses.
    /// </summary>
    private int sealedTopLevel;
    /// <summary>
    /// Divisors used by ShowFlame to split the level into full flames and a partial stage.
    /// </summary>
    private int _flameStageLevel;
    private int _flameTopLevel;
    private int upgradeGoodsIndex;

    private SealedSkill _sealedSkill;
    /// <summary>
    /// Gates the skill popup. RefreshData only re-evaluates it while false, so once unlocked it
    /// stays true until another seal is selected.
    /// </summary>
    private bool canShowSkill = false;

    /// <summary>
    /// Per seal id: the goods and cost of the next upgrade and whether the player holds enough.
    /// RefreshUpgradeGoods rebuilds it, RefreshSingleItemInUpgreadeDic patches one entry, and
    /// RedTipCheck rewrites the flags.
    /// </summary>
    private static Dictionary<uint, SealedUpgradeData> sealUpgradeDic = new Dictionary<uint, SealedUpgradeData>();
    /// <summary>
    /// Seal id to level as reported by the server. A present key means the seal is owned; a missing
    /// key is treated as level 0 and locked.
    /// </summary>
    private static Dictionary<uint, int> sealLevelDic = new Dictionary<uint, int>();
    /// <summary>
    /// Level of the selected seal; 0 means locked and drives the lock overlay, grey buttons and no
    /// flames.
    /// </summary>
    static int _sealedLevel = 0;
    /// <summary>
    /// Id of the seal the main player has in use; 0 means none.
    /// </summary>
    static uint inUseSeal = 0;
    /// <summary>
    /// Set by the static server handlers, which cannot reach an instance; FixedUpdate clears it and
    /// redraws on the next physics step.
    /// </summary>
    static bool refreshData = false;
    /// <summary>
    /// True only between Show and Hide, so S2C_Use shows its tip only while the window is open.
    /// </summary>
    static bool bShowUseTip = false;

    /// <summary>
    /// Caches components by fixed child paths that must match the prefab; a missing child makes the
    /// chained GetComponent call fail. Particles, property rows and red tips start hidden, so
    /// nothing shows before data is drawn.
    /// </summary>
    private void Init()
    {
        if (_bInit)
        {
            return;
        }
        _bInit = true;

        _skillDetail = transform.Find("SkillDetial").GetComponent<DevilSealed_Skill>();
        _skillDetail.gameObject.SetActive(false);
        Transform Scroll = transform.Find("LeftPanel/Scroll");
        _scrollPanel = Scroll.GetComponent<UIPanel>();
        _scrollScrollView = Scroll.GetComponent<UIScrollView>();
        _scrollSpringPanel = Scroll.GetComponent<SpringPanel>();
        _scrollWrapContent = Scroll.GetComponent<UIMyWrapContent>();
        // Recycled list items are rebound through OnInitializeItem whenever the wrap content
        // scrolls.
        _scrollWrapContent.onInitializeItem = OnInitializeItem;

        // Circles are collected in hierarchy order; click and wrap handling map an item named
        // Item_Sealed_N to element N-1.
        _magicCircleArray = Scroll.GetComponentsInChildren<DevilSealed_MagicCircle>();

        Transform CenterPanel = transform.Find("CenterPanel");
        _labSealedTitleCenter = CenterPanel.Find("Frame/SealedTitle").GetComponent<UILabel>();
        UpgradeTipCenter = CenterPanel.Find("Frame/Upgrade").gameObject;
        _labCostCenter = CenterPanel.Find("Frame/Upgrade/lab_cost").GetComponent<UILabel>();
        _upgreadeGoodsCenter = CenterPanel.Find("Frame/Upgrade/Item_Goods").GetComponent<Item_Good>();
        _lockCenter = CenterPanel.Find("Frame/Lock").gameObject;
        maigcCircleCenter = CenterPanel.Find("Frame/MagicCircle").GetComponent<UITexture>();

        lab_lockTip = CenterPanel.Find("Frame/lab_LockTip").GetComponent<UILabel>();

        Transform FireCollection = CenterPanel.Find("FireCollections");
        fireArray = FireCollection.GetComponentsInChildren<ParticleSystem>();
        foreach(var p in fireArray)
        {
            p.gameObject.SetActive(false);
        }

        Transform RightPanel = transform.Find("RightPanel");
        Transform Property = RightPanel.Find("Property");
        _propertyRight = Property.GetComponentsInChildren<DevilSealed_Property>();
        foreach(var p in _propertyRight)
        {
            p.gameObject.SetActive(false);
        }
        _skillIconRight = RightPanel.Find("Skill/SkillIcon/icon").GetComponent<UISprite>();
        _skillLockRight = RightPanel.Find("Skill/SkillIcon/lock").gameObject;
        skillNameLabel = RightPanel.Find("Skill/SkillName").GetComponent<UILabel>();
        _skillLockRight.SetActive(true);//默认锁住

        Transform BottomPanel = transform.Find("BottomPanel");
        _callBtnBottom = BottomPanel.Find("Btn_Call").GetComponent<BoxCollider>();
        _callSpriteBottom = BottomPanel.Find("Btn_Call/bg").GetComponent<UISprite>();
        _upgradeBtnBottom = BottomPanel.Find("Btn_Active").GetComponent<BoxCollider>();
        _upgradeSpriteBottom = BottomPanel.Find("Btn_Active/bg").GetComponent<UISprite>();
        _upgradeGoodsBottom = BottomPanel.Find("Item_Goods").GetComponent<Item_Good>();
        _labCostBottom = BottomPanel.Find("costLab").GetComponent<UILabel>();
        redTip_Upgrade= BottomPanel.Find("Btn_Active/RedTip").gameObject;
        redTip_Upgrade.SetActive(false);
        redTip_Call = BottomPanel.Find("Btn_Call/RedTip").gameObject;
        redTip_Call.SetActive(false);
    }

    /// <summary>
    /// Ordered so that references exist before SetData binds circles, and circles are bound before
    /// FirstShow reads a circle's SealedIndex.
    /// </summary>
    public override void Show()
    {
        Init();
        bShowUseTip = true;
        SetData();
        FirstShow();
        base.Show();
    }

    /// <summary>
    /// Clearing selectedIndex makes the next open start at the first circle unless SetGoWayInfo
    /// sets another one.
    /// </summary>
    public override void Hide()
    {
        selectedIndex = 0;
        bShowUseTip = false;
        base.Hide();
    }

    /// <summary>
    /// Ignored while the skill popup is open. Example: "Item_Sealed_3" leaves "3", which becomes
    /// index 2 after the decrement. The old circle is unchecked before the new one is selected.
    /// </summary>
    public void _OnClick(string btnName)
    {
        if (btnName.StartsWith("Item_Sealed_"))
        {
            if (_skillDetail.IsActive) return;
            int index = 0;
            string headsIndex = btnName.Replace("Item_Sealed_",string.Empty);
            int.TryParse(headsIndex, out index);
            _magicCircleArray[selectedIndex].Check(false);
            index--;
            selectedIndex = index;
            ShowMagicCircle(index);
            return;
        }
        switch (btnName)
        {
            case "Btn_Close":
                Hide();
                break;
            case "SkillIcon":
                // Opens the popup only when a skill is loaded and its unlock level is reached;
                // otherwise it shows a tip formatted with the skill's UnlockLevel.
                if (_sealedSkill != null && canShowSkill)
                {
                    ShowSkillDetail();
                }
                else
                {
                    UnitySingleton<UIManager>.GetInstance().ShowTip(TIPS_TYPE._System,string.Format(UnitySingleton<DataManager>.GetInstance().GetString(5400141), _sealedSkill.UnlockLevel));
                }
                break;
            case "Btn_Call":
                // The request only goes out when UseCheck passes; local state changes when the
                // server's reply reaches S2C_Use.
                if (UseCheck())
                {
                    C2S_Use(_sealedIndex);
                }
                break;
            case "Btn_Active":
                // The server's reply is handled by S2C_Upgrade, which sets refreshData to trigger
                // the redraw.
                if (UpgradeCheck())
                {
                    C2S_Upgrade(_sealedIndex);
                }
                break;
            case "HelpBtn":
                UnitySingleton<UIManager>.GetInstance().ShowHelp(11100139,100242, NGUIText.Alignment.Left);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs RedTipCheck before RefreshData so the canUpgrade flags that RefreshData reads reflect
    /// current goods counts.
    /// </summary>
    private void FixedUpdate()
    {
        if (refreshData)
        {
            refreshData = false;
            RedTipCheck();
            RefreshData();
        }
    }

    /// <summary>
    /// The wrap range is minIndex = 1 - count to maxIndex = 0, so realIndex is zero or negative and
    /// Abs gives the array position. Example: with 8 seals, realIndex -5 binds seal 5. The item
    /// name's suffix is one-based.
    /// </summary>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if(go.name.StartsWith("Item_Sealed_"))
        {
            string indexStr = go.name.Replace("Item_Sealed_", string.Empty);
            int index = 0;
            if(int.TryParse(indexStr,out index))
            {
                realIndex = Mathf.Abs(realIndex);
                // Items past the end of the seal list are hidden instead of bound.
                if (_devilSealedArray == null || realIndex >= _devilSealedArray.Length)
                {
                    _magicCircleArray[index - 1].Hide();
                    return;
                }
                var sealedItem = _devilSealedArray[realIndex];
                int level = sealLevelDic.ContainsKey(sealedItem.Id) ? sealLevelDic[sealedItem.Id] : 0;
                var upgradeData = sealUpgradeDic.ContainsKey(sealedItem.Id) ? sealUpgradeDic[sealedItem.Id] :null;

                // Passes whether this seal is in use and whether it can be upgraded, so scrolled
                // items show the same markers as RefreshData gives.
                _magicCircleArray[index - 1].SetData(sealedItem, level, sealedItem.Id == inUseSeal, upgradeData != null && upgradeData.canUpgrade);
                _magicCircleArray[index - 1].Show();
            }
        }
    }

    /// <summary>
    /// Loads every seal, sets the wrap range, and stacks circles 85 units apart downward. Example:
    /// index 2 sits at y = -170.
    /// </summary>
    private void SetData()
    {
        _devilSealedArray = UnitySingleton<DataManager>.GetInstance().GetAllDevilSealed().ToArray();
        _scrollWrapContent.maxIndex = 0;
        _scrollWrapContent.minIndex = 1 - _devilSealedArray.Length;
        if(_devilSealedArray.Length < MaxDevilSealed)
        {
            for(int index = 0; index< _magicCircleArray.Length; ++index)
            {
                _magicCircleArray[index].transform.localPosition = new Vector3(
                    0f,
                    -(85 * index), 
                    0f);
                if (index < _devilSealedArray.Length)
                {
                    var sealedId = _devilSealedArray[index].Id;
                    int level = sealLevelDic.ContainsKey(sealedId) ? sealLevelDic[sealedId] : 0;
                    var upgradeData = sealUpgradeDic.ContainsKey(sealedId) ? sealUpgradeDic[sealedId] : null;

                    // The in-use flag is passed as false here; RefreshData and OnInitializeItem
                    // set the real marker later.
                    _magicCircleArray[index].SetData(_devilSealedArray[index], level, false, upgradeData != null && upgradeData.canUpgrade);
                    _magicCircleArray[index].Show();
                }
                else
                {
                    _magicCircleArray[index].Hide();
                }
            }
        }
        else
        {
            // This branch indexes the seal array by circle position, so it needs at least as many
            // seals as circles.
            for(int index = 0; index< _magicCircleArray.Length; ++index)
            {
                _magicCircleArray[index].transform.localPosition = new Vector3(
                    0f, 
                    -85 * index, 
                    0f);
                if (_magicCircleArray[index] != null)
                {
                    var sealedId = _devilSealedArray[index].Id;
                    int level = sealLevelDic.ContainsKey(sealedId) ? sealLevelDic[sealedId] : 0;
                    var upgradeData = sealUpgradeDic.ContainsKey(sealedId) ? sealUpgradeDic[sealedId] : null;
                    _magicCircleArray[index].SetData(_devilSealedArray[index], level, false, upgradeData != null && upgradeData.canUpgrade);
                    _magicCircleArray[index].Show();
                }
            }
        }

        // The spring is disabled so it cannot tween the panel away from the fixed start position
        // and clip offset set next; ResetPosition then aligns the scroll view to them.
        _scrollSpringPanel.enabled = false; 
        _scrollPanel.transform.localPosition = new Vector3(-370f, 258, 0f);
        _scrollPanel.clipOffset = new Vector2(0, -212);
        _scrollScrollView.ResetPosition();
    }

    /// <summary>
    /// Redraws the selected seal and every circle from the static dictionaries after server data
    /// changes. If the selected id has no level entry, _sealedLevel keeps its earlier value.
    /// </summary>
    private void RefreshData()
    {
        if (sealLevelDic.ContainsKey(_sealedIndex))
        {
            _sealedLevel = sealLevelDic[_sealedIndex];
            // The upgrade button is grey at top level and at level 0.
            Helper.SetBtnSprite(_upgradeSpriteBottom, (_sealedLevel == sealedTopLevel || _sealedLevel == 0) ? EBTN_TYPE.BTN_GREY : EBTN_TYPE.BTN_YELLOW);
        }
        _lockCenter.SetActive(_sealedLevel == 0);
        if (sealUpgradeDic.ContainsKey(_sealedIndex))
        {
            redTip_Upgrade.gameObject.SetActive(sealUpgradeDic[_sealedIndex].canUpgrade);
        }

        // Circles whose seal has no level entry are left as they were drawn.
        foreach (var magicCircle in _magicCircleArray)
        {
            int level = 0;
            if(sealLevelDic.ContainsKey(magicCircle.SealedIndex))
            {
                level = sealLevelDic[magicCircle.SealedIndex];
                var upgradeData = sealUpgradeDic.ContainsKey(magicCircle.SealedIndex) ? sealUpgradeDic[magicCircle.SealedIndex] : null;
                magicCircle.RefreshShow(level,inUseSeal == magicCircle.SealedIndex,upgradeData != null && upgradeData.canUpgrade);
            }
        }

        UpgradeConditionShow();

        // Yellow only when the selected seal is unlocked and not already in use.
        EBTN_TYPE type = (inUseSeal != _sealedIndex && _sealedLevel != 0) ? EBTN_TYPE.BTN_YELLOW : EBTN_TYPE.BTN_GREY;
        Helper.SetBtnSprite(_callSpriteBottom, type);
        // The call red tip shows only when no seal is in use and the selected seal id is 1.
        redTip_Call.SetActive(inUseSeal == 0 && _sealedIndex == 1);

        ShowFlame();
        SetPropertyShow();

        if (!canShowSkill)
        {
            canShowSkill = _sealedLevel >= _sealedSkill.UnlockLevel;
            _skillLockRight.SetActive(!canShowSkill);
        }
    }

    /// <summary>
    /// Rebuilds upgrade data for every owned seal. Example: level 3, top 10, cost 5, owning 7 gives
    /// canUpgrade true. At top level the cost is 0 and the flag is false. A seal missing from
    /// DataManager gets topLevel 0. canUpgrade keeps its default false when goods fall short.
    /// </summary>
    static void RefreshUpgradeGoods()
    {
        sealUpgradeDic.Clear();
        foreach (var id in sealLevelDic.Keys)
        {
            var level = sealLevelDic[id];
            var upgradeGoods = UnitySingleton<DataManager>.GetInstance().GetCurrentUpgradeGoods(id, level);
            var seal = UnitySingleton<DataManager>.GetInstance().GetDevilSealedById(id);
            var topLevel = seal == null? 0 : seal.TopLevel;

            sealUpgradeDic.Add(id, null);
            var data = new SealedUpgradeData
            {
                level = upgradeGoods != null ? upgradeGoods.Level : 0,
                goodsIndex = upgradeGoods != null ? upgradeGoods.GoodsIndex : 0,
            };
            if (level == topLevel)
            {
                data.cost = 0;
                data.canUpgrade = false;
            }
            else
            {
                data.cost = upgradeGoods != null ? upgradeGoods.Cost : 0;
                var ownedCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(data.goodsIndex);
                if (ownedCount >= data.cost)
                {
                    data.canUpgrade = true;
                }
            }

            sealUpgradeDic[id] = data;
        }
    }

    /// <summary>
    /// Recomputes one seal's entry. With no level entry it prices level 1 and never sets
    /// canUpgrade, so locked seals show a cost but no red tip. Callers are UpgradeConditionShow,
    /// for seals without an entry, and S2C_Upgrade, after a level change.
    /// </summary>
    static void RefreshSingleItemInUpgreadeDic(uint sealIndex)
    {
        int level = 1;
        if (sealLevelDic.ContainsKey(sealIndex))
        {
            level = sealLevelDic[sealIndex];
        }

        var upgradeGoods = UnitySingleton<DataManager>.GetInstance().GetCurrentUpgradeGoods(sealIndex, level);
        var topLevel = UnitySingleton<DataManager>.GetInstance().GetDevilSealedById(sealIndex).TopLevel;

        if (!sealUpgradeDic.ContainsKey(sealIndex))
        {
            sealUpgradeDic.Add(sealIndex, null);
        }

        var currentGoods = new SealedUpgradeData
        {
            level = upgradeGoods == null ? 0 : upgradeGoods.Level,
            goodsIndex = upgradeGoods == null ? 0 : upgradeGoods.GoodsIndex,
        };
        if (level == topLevel)
        {
            currentGoods.cost = 0;
            currentGoods.canUpgrade = false;
        }
        else
        {
            currentGoods.cost = upgradeGoods != null ? upgradeGoods.Cost : 0;
            var ownedCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(currentGoods.goodsIndex);
            if (ownedCount >= currentGoods.cost && sealLevelDic.ContainsKey(sealIndex))
            {
                currentGoods.canUpgrade = true;
            }
        }

        sealUpgradeDic[sealIndex] = currentGoods;
    }

    /// <summary>
    /// Replaces both dictionaries and resets the static selection and state flags; _sealedLevel is
    /// left unchanged.
    /// </summary>
    public static void DataClear()
    {
        sealUpgradeDic = new Dictionary<uint, SealedUpgradeData>();
        sealLevelDic = new Dictionary<uint, int>();
        inUseSeal = 0;
        refreshData = false;
        selectedIndex = 0;
        bShowUseTip = false;
    }

    /// <summary>
    /// Example: FlameTopLevel 10, FlameStageLevel 2, level 25 gives 2 full flames in the top color,
    /// and stage (25 % 10) / 2 = 2 colors fire 2. At level 20 the stage is 0, bumped to 1. Both
    /// loops stop at fireArray's length.
    /// </summary>
    private void ShowFlame()
    {
        ClearFlame();

        // Level 0 leaves every flame off after ClearFlame.
        if (_sealedLevel == 0)
        {
            return;
        }

        int flameTopNum = _sealedLevel / _flameTopLevel;
        int flameStageNum = (_sealedLevel % _flameTopLevel) / _flameStageLevel;

        for (int i = 0; (i < flameTopNum) && (i < fireArray.Length); i++)
        {
            fireArray[i].startColor = UnitySingleton<DataManager>.GetInstance().DevilSealed_GetTopFireStageColor();
            fireArray[i].gameObject.SetActive(true);
        }

        flameStageNum = flameStageNum == 0 ? 1 : flameStageNum;
        if (flameTopNum < fireArray.Length)
        {
            fireArray[flameTopNum].startColor = UnitySingleton<DataManager>.GetInstance().DevilSealed_GetCurrentFireStageColor(flameStageNum);
            fireArray[flameTopNum].gameObject.SetActive(true);
        }
    }

    private void ClearFlame()
    {
        foreach (var particle in fireArray)
        {
            particle.gameObject.SetActive(false);
        }
    }
   
    /// <summary>
    /// Marks the circle checked and loads the rest of the view for its seal id. The center texture
    /// arrives asynchronously through OnMagicTextureLoad, so the previous texture stays visible
    /// until loading finishes.
    /// </summary>
    private void ShowMagicCircle(int arrayIndex)
    {
        _magicCircleArray[arrayIndex].Check(true);
        _sealedIndex = _magicCircleArray[arrayIndex].SealedIndex;
        _sealedLevel = sealLevelDic.ContainsKey(_sealedIndex) ? sealLevelDic[_sealedIndex] : 0;
        _sealedData = UnitySingleton<DataManager>.GetInstance().GetDevilSealedById(_sealedIndex);
        sealedTopLevel = _sealedData.TopLevel;
        if (_sealedData == null)
        {
            return;
        }
        _flameStageLevel = _sealedData.FlameStageLevel;
        _flameTopLevel = _sealedData.FlameTopLevel;
        
        UpgradeConditionShow();

        StartCoroutine(AssetBundleManager.loader.LoadTexture(_sealedData.Sprite, OnMagicTextureLoad));
        _labSealedTitleCenter.text = UnitySingleton<DataManager>.GetInstance().GetString(_sealedData.NameIndex);
        _lockCenter.SetActive(_sealedLevel == 0);

        _sealedSkill = UnitySingleton<DataManager>.GetInstance().GetSealedSKillBySealedId(_sealedIndex);
        _skillIconRight.spriteName = _sealedSkill.IconName;
        skillNameLabel.text = UnitySingleton<DataManager>.GetInstance().GetString(_sealedSkill.NameIndex);
        canShowSkill = _sealedLevel >= _sealedSkill.UnlockLevel;
        _skillLockRight.SetActive(!canShowSkill);

        EBTN_TYPE type = (inUseSeal != _sealedIndex && _sealedLevel != 0) ? EBTN_TYPE.BTN_YELLOW : EBTN_TYPE.BTN_GREY;
        Helper.SetBtnSprite(_callSpriteBottom, type);
        redTip_Call.SetActive(inUseSeal == 0 && _sealedIndex == 1);

        redTip_Upgrade.SetActive(sealUpgradeDic.ContainsKey(_sealedIndex) && sealUpgradeDic[_sealedIndex].canUpgrade);

        // Counts as top level only when the seal is owned and its level equals TopLevel.
        bool upgradeToTop = (sealLevelDic.ContainsKey(_sealedIndex) && _sealedData.TopLevel == sealLevelDic[_sealedIndex]);
        EBTN_TYPE upgreadeBtnType = (!upgradeToTop && _sealedLevel != 0) ? EBTN_TYPE.BTN_YELLOW : EBTN_TYPE.BTN_GREY;
        Helper.SetBtnSprite(_upgradeSpriteBottom, upgreadeBtnType);
        // The tip is cleared and then re-enabled only when a non-null entry exists and can
        // upgrade.
        redTip_Upgrade.SetActive(false);
        if (sealUpgradeDic.ContainsKey(_sealedIndex) && sealUpgradeDic[_sealedIndex] != null)
        {
            redTip_Upgrade.SetActive(sealUpgradeDic[_sealedIndex].canUpgrade);
        }

        ShowFlame();
        SetPropertyShow();
    }

    /// <summary>
    /// Owned seals show the cost panel. Unowned seals show an unlock tip naming the seal whose id
    /// is one below this one, plus this seal's UnlockLevel. It then fills both goods slots and the
    /// cost labels from the upgrade entry, creating the entry first if it is missing.
    /// </summary>
    private void UpgradeConditionShow()
    {
        if (sealLevelDic.ContainsKey(_sealedIndex))
        {
            lab_lockTip.gameObject.SetActive(false);
            UpgradeTipCenter.SetActive(true);
        }
        else
        {
            lab_lockTip.gameObject.SetActive(true);
            UpgradeTipCenter.SetActive(false);
            var upgradeSkill = UnitySingleton<DataManager>.GetInstance().GetDevilSealedById(_sealedIndex - 1);
            var upgradeSkillName = upgradeSkill == null ? string.Empty : UnitySingleton<DataManager>.GetInstance().GetString(upgradeSkill.NameIndex);
            //解锁精致时显示解锁条件
            lab_lockTip.text = string.Format(UnitySingleton<DataManager>.GetInstance().GetString(5400138), upgradeSkillName, _sealedData.UnlockLevel);
        }

        // Makes sure an entry exists, so the dictionary read below does not fail for seals the
        // server never reported.
        SealedUpgradeData upgradeData = null;
        if (!sealUpgradeDic.ContainsKey(_sealedIndex))
        {
            RefreshSingleItemInUpgreadeDic(_sealedIndex);
        }
        upgradeData = sealUpgradeDic[_sealedIndex];
        upgradeGoodsIndex = upgradeData.goodsIndex;
        GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(upgradeData.goodsIndex);
        _upgreadeGoodsCenter.SetData(goods, 0, false);
        _upgradeGoodsBottom.SetData(goods, 0, false);

        uint goodsNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(upgradeData.goodsIndex);
        // Later rules override earlier ones: red when short and green otherwise, yellow at top
        // level, white when not owned. Example: owning 3 of cost 5 at level 4 of 10 gives red.
        EMyColor color = goodsNum < upgradeData.cost ? EMyColor.Red : EMyColor.Green;
        color = sealedTopLevel == _sealedLevel ? EMyColor.Yellow : color;
        color = sealLevelDic.ContainsKey(_sealedIndex) ? color : EMyColor.White;
        // Locked seals show a cost of 0.
        string upgreade = string.Format(UnitySingleton<DataManager>.GetInstance().GetString(5400149), _sealedLevel == 0 ? 0 : upgradeData.cost);
        _labCostCenter.text = MyColor.SetColor(upgreade, color);
        // Builds the owned/needed label, e.g. "3/5".
        _labCostBottom.text = MyColor.SetColor(goodsNum + "/" + (_sealedLevel == 0 ? 0 : upgradeData.cost), color);
    }

    private void OnMagicTextureLoad(AssetBundleLoadAssetOperation request)
    {
        Texture loadedTexture = request.GetAsset<Texture>();
        maigcCircleCenter.mainTexture = loadedTexture;
    }

    /// <summary>
    /// Selects the circle at selectedIndex; ShowMagicCircle takes the seal id from that circle.
    /// </summary>
    private void FirstShow()
    {
        _sealedIndex = UnitySingleton<DataManager>.GetInstance().GetFirstDevilSealedId();
        ShowMagicCircle(selectedIndex);
    }

    /// <summary>
    /// Hides every row, then fills one row per property key in dictionary order until the rows run
    /// out; each value array is passed whole to the row.
    /// </summary>
    private void SetPropertyShow()
    {
        var property = UnitySingleton<DataManager>.GetInstance().GetSealedProperty(_sealedIndex, _sealedLevel);
        int index = 0;
        foreach(var p in _propertyRight)
        {
            p.Hide();
        }
        foreach (var key in property.Keys)
        {
            int current = property[key][0];
            int maxValue = property[key][1];

            int[] mProperty = property[key];
            //属性对象右侧属性值
            if ((index < _propertyRight.Length))
            {
                _propertyRight[index].SetData(key, mProperty);
                _propertyRight[index].gameObject.SetActive(true);
            }
            else
            {
                break;
            }
            ++index;
        }
    }
    

    /// <summary>
    /// Example: level 7, UpgradeCondition 3, UnlockLevel 1 gives 7 / 3 + 1 = 3. Level 2 with
    /// UnlockLevel 5 gives 0, raised to 1.
    /// </summary>
    private void ShowSkillDetail()
    {
        int level = _sealedLevel / _sealedSkill.UpgradeCondition;
        if (_sealedSkill.UnlockLevel == 1)
        {
            level += 1;
        }
        level = level == 0 ? 1 : level;//至少要显示出1阶

        _skillDetail.SetData(_sealedIndex, _sealedSkill,level);
        _skillDetail.Show();
    }

    /// <summary>
    /// Sets canUpgrade in place only for entries that are owned, have a goods index, have enough
    /// goods, are at or below the entry's level and are below TopLevel. It returns true if any
    /// entry qualifies, or if nothing is in use while at least one seal is owned.
    /// </summary>
    private static bool RedTipCheck()
    {
        bool res = false;
        foreach (var sealId in sealUpgradeDic.Keys)
        {
            var seal = UnitySingleton<DataManager>.GetInstance().GetDevilSealedById(sealId);
            var upgreadeData = sealUpgradeDic[sealId];
            if (upgreadeData == null || !sealLevelDic.ContainsKey(sealId)|| upgreadeData.goodsIndex == 0)
            {
                continue;
            }
            uint own = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(upgreadeData.goodsIndex);
            int level = sealLevelDic[sealId];
            if (own >= upgreadeData.cost && (level <= upgreadeData.level) && sealLevelDic.ContainsKey(sealId) && level < seal.TopLevel)
            {
                upgreadeData.canUpgrade = true;
                res = true;
            }
            else
            {
                upgreadeData.canUpgrade = false;
            }
        }

        if (inUseSeal == 0 && sealLevelDic.Count > 0)
        {
            res = true;
        }


        return res;
    }

    /// <summary>
    /// Refuses unowned seals and the seal already in use, showing a different tip for each.
    /// </summary>
    private bool UseCheck()
    {
        bool res = true;
        if (!sealLevelDic.ContainsKey(_sealedIndex))
        {
            UnitySingleton<UIManager>.GetInstance().ShowTip(TIPS_TYPE._System,
                UnitySingleton<DataManager>.GetInstance().GetString(5400153));
            res = false;
        } 
        else if (inUseSeal == _sealedIndex)
        {
            UnitySingleton<UIManager>.GetInstance().ShowTip(TIPS_TYPE._System,
                UnitySingleton<DataManager>.GetInstance().GetString(5400155));
            res = false;
        }
        return res;
    }
    
    /// <summary>
    /// Only sends the request; inUseSeal changes when S2C_Use arrives.
    /// </summary>
    private void C2S_Use(uint sealId)
    {
        var request = new MSGC2S_SEAL_USE()
        {
            nSealID = sealId
        };

        UnitySingleton<NetManager>.GetInstance().SendMsg(request);
    }

    /// <summary>
    /// Checks in order: owned, then below top level, then enough goods for the cached cost. The
    /// first failure shows its tip and stops.
    /// </summary>
    private bool UpgradeCheck()
    {
        bool res = true;
        if (!sealLevelDic.ContainsKey(_sealedIndex))
        {
            UnitySingleton<UIManager>.GetInstance().ShowTip(TIPS_TYPE._System,
                UnitySingleton<DataManager>.GetInstance().GetString(5400154));
            res = false;
        }
        else if (_sealedLevel == sealedTopLevel)
        {
            UnitySingleton<UIManager>.GetInstance().ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.GetInstance().GetString(5400157));
            res = false;
        }
        else
        {
            var upgradeData = sealUpgradeDic[_sealedIndex];
            uint ownedCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(upgradeData.goodsIndex);
            if (ownedCount < upgradeData.cost)
            {
                UnitySingleton<UIManager>.GetInstance().ShowTip(TIPS_TYPE._System,
                    UnitySingleton<DataManager>.GetInstance().GetString(5400156));
                res = false;
            }
        }

        return res;
    }

    private void C2S_Upgrade(uint sealId)
    {
        var request = new MSGC2S_SEAL_ACTIVATE()
        {
            nSealID = sealId
        };

        UnitySingleton<NetManager>.GetInstance().SendMsg(request);
    }

    /// <summary>
    /// The first activation adds the seal to sealLevelDic, which marks it owned. Its upgrade entry
    /// is recomputed before the window redraws on the next FixedUpdate.
    /// </summary>
    public static void S2C_Upgrade(MSGS2C_SEAL_ACTIVATE response)
    {
        if (!sealLevelDic.ContainsKey(response.nSealID))
        {
            sealLevelDic.Add(response.nSealID, 0);
        }
        sealLevelDic[response.nSealID] = response.nLevel;

        RefreshSingleItemInUpgreadeDic(response.nSealID);
        UnitySingleton<UIManager>.GetInstance().ShowTip(TIPS_TYPE._System,
                UnitySingleton<DataManager>.GetInstance().GetString(11100142));
        refreshData = true;
    }

    /// <summary>
    /// Received for any role. Only the main player's reply updates inUseSeal and may show a tip,
    /// and the tip appears only while the window is open and the seal actually changes.
    /// </summary>
    public static void S2C_Use(MSGS2C_SEAL_USE response)
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayerID == response.roleid)
        {
            if (bShowUseTip && inUseSeal != response.nSealID)
            {
                int nameIndex = UnitySingleton<DataManager>.Instance.GetDevilSealedById(response.nSealID).NameIndex;
                string tip = string.Format(
                    UnitySingleton<DataManager>.GetInstance().GetString(5400160),
                    UnitySingleton<DataManager>.GetInstance().GetString(nameIndex)
                );
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, tip);
            }
            inUseSeal = response.nSealID;
            refreshData = true;
        }
        // Runs for every role, including other players.
        UnitySingleton<PlayerManager>.Instance.GetPlayer(response.roleid).LoadDevilSealedEffect(response.nSealID, response.nLevel);
        //播放符咒不同阶位神符的特效
    }

    /// <summary>
    /// Full snapshot: clears and refills the levels, then rebuilds all upgrade data. A null data
    /// list is ignored entirely, nUseSealID included.
    /// </summary>
    public static void S2C_SealInfo(MSGS2C_SEAL_INFO response)
    {
        if (response.data == null)
        {
            return;
        }
        inUseSeal = response.nUseSealID;
        sealLevelDic.Clear();
        foreach (var seal in response.data)
        {
            if (!sealLevelDic.ContainsKey(seal.nSealID))
            {
                sealLevelDic.Add(seal.nSealID, 0);
            }
            sealLevelDic[seal.nSealID] = seal.level;
        }
        RefreshUpgradeGoods();
        refreshData = true;

    }

    /// <summary>
    /// Maps the one-based SpecialType to selectedIndex. Example: 3 gives 2, and 0 gives -1, which
    /// is clamped to 0.
    /// </summary>
    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        selectedIndex = gwInfo.SpecialType - 1;
        selectedIndex = selectedIndex >= 0 ? selectedIndex : 0;
    }
}

/// <summary>
/// Cached upgrade state for one seal, filled from DataManager's upgrade goods record and the
/// player's goods count.
/// </summary>
public class SealedUpgradeData
{
    /// <summary>
    /// Level from the upgrade goods record; RedTipCheck allows upgrading only while the seal's
    /// level is at or below it.
    /// </summary>
    public int level; 
    public int cost;
    public int goodsIndex;
    public bool canUpgrade;
}
