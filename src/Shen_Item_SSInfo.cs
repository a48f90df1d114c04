/*
 * Drives NGUI widgets for a collection of beasts and their equipment. Item_SSInfo draws one beast
 * entry: its name, its icon, a grade made of the base grade plus equipped gear grades, lock and
 * in-use overlays, and a red tip. Item_curEq draws one equipped item and its enhancement level.
 * UISSEquipBag shows the current beast's five gear slots and a scrolling bag grid of four items
 * per row, with quality and star filters and slot-first sorting. The parts talk only through
 * static fields. Clicks write request ids and raise flags on other windows, and UISSEquipBag's own
 * static flags are read and cleared in its FixedUpdate.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class Item_SSInfo : MonoBehaviour
{
    private bool bInit = false;
    public static bool IsRefreshRed = false;
    /// <summary>
    /// When true, the next FixedUpdate redraws the lock and in-use overlays and then clears the
    /// flag.
    /// </summary>
    private bool IsRefresh = false;
    private UILabel dName, uiGrade;
    private GameObject redTip;
    private GameObject black;
    private GameObject assIcon;
    private UISprite dIcon;
    private GameObject objCheck;

    /// <summary>
    /// This field is static, so it is shared by every entry. SetData nulls it and then sets it to
    /// the server info of whichever entry ran SetData last.
    /// </summary>
    private static ShenShouServerInfo curSSI = null;
    private ShenShouServerInfo curSSi = null;
    public static bool HaveRedTip = false;

    /// <summary>
    /// Resets HaveRedTip before the player check, so it reads false when there is no main player.
    /// It becomes true if any configured beast is open, is not in use, and SSZZIsFull is false.
    /// This matches the per-entry red tip test in SetData.
    /// </summary>
    public static void CheckRed()
    {
        HaveRedTip = false;
        List<SSInfoThis> infos = UnitySingleton<DataManager>.Instance.dogzConfig.dogzInfos;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null) return;
        for (int i = 0; i < infos.Count; i++)
        {
            ShenShouServerInfo tempInfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSSInfos(infos[i].id);
            if (tempInfo == null) continue;
            if (tempInfo.isUse == 0 && tempInfo.isOpen == 1 && !UnitySingleton<PlayerManager>.Instance.MainPlayer.SSZZIsFull)
            {
                HaveRedTip = true;
            }
        }
    }

    /// <summary>
    /// Looks up the child widgets by name once. SetCheck does nothing until this has run.
    /// </summary>
    private void Init()
    {
        if (bInit) return;
        bInit = true;
        dName = transform.FindChild("Lab_name").GetComponent<UILabel>();
        uiGrade = transform.FindChild("Lab_grade").GetComponent<UILabel>();
        dIcon = transform.FindChild("Spr_Icon").GetComponent<UISprite>();
        redTip = transform.FindChild("Spr_Red").gameObject;
        black = transform.FindChild("Spr_black").gameObject;
        assIcon = transform.FindChild("Spr_ass").gameObject;
        objCheck = transform.FindChild("Spr_Light").gameObject;
    }

    private int ThisSSID = 0;
    /// <summary>
    /// ThisSSID is stored before SetCheck, so the highlight compares the new id. If the player has
    /// no server info for this id, the method returns early: grade, overlays and red tip keep what
    /// they showed before, and curSSI stays null. Example: base grade 3 with equipped grades 2 and
    /// 4 passes 9 to the grade string.
    /// </summary>
    public void SetData(SSInfoThis dInfo)
    {
        Init();
        ThisSSID = dInfo.id;
        dName.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(dInfo.nameID));
        dIcon.spriteName = dInfo.iconName;
        SetCheck(UISSInfo.CurSSid);

        curSSI = null;
        ShenShouServerInfo ssi = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSSInfos(ThisSSID);
        curSSi = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSSInfos(dInfo.id);
        if (ssi == null) return;
        curSSI = ssi;
        int allEquipGrade = GetAllEquipGrade(curSSi);
        uiGrade.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900130), dInfo.grade + allEquipGrade);
        SetWidgetShow();
        redTip.SetActive(curSSi.isUse == 0 && curSSi.isOpen == 1 && !UnitySingleton<PlayerManager>.Instance.MainPlayer.SSZZIsFull);
    }

    /// <summary>
    /// Adds EquipGrade for dictionary keys 1 to 5 only. A missing key adds 0 and other keys are
    /// ignored, so slots 1 and 3 holding grades 2 and 4 give 6.
    /// </summary>
    private int GetAllEquipGrade(ShenShouServerInfo ssi)
    {
        int allGrade = 0;
        if (ssi.dicEquip.Count == 0) return 0;
        for (int i = 1; i <= 5; i++)
        {
            int ssGrade = 0;
            if (ssi.dicEquip.ContainsKey(i))
            {
                ssGrade = ssi.dicEquip[i].EquipGrade;
            }
            allGrade += ssGrade;
        }
        return allGrade;
    }

    /// <summary>
    /// Fetches the server info again by ThisSSID. The in-use marker shows when isUse is 1, and the
    /// dark overlay shows when isOpen is 0.
    /// </summary>
    public void SetWidgetShow()
    {
        ShenShouServerInfo ssi = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSSInfos(ThisSSID);
        assIcon.SetActive(ssi.isUse == 1);
        black.SetActive(ssi.isOpen == 0);
    }

    /// <summary>
    /// Clicking the entry that is already selected does nothing. Otherwise the id goes to
    /// UISSInfo.wantShowSSID. A hidden entry (id 0) only raises the refresh flag.
    /// </summary>
    public void OnClick()
    {
        if (ThisSSID > 0)
        {
            if (ThisSSID == UISSInfo.CurSSid)
                return;

            UISSInfo.wantShowSSID = ThisSSID;
        }
        UISSInfo.IsRefreshUI = true;
    }

    /// <summary>
    /// Setting the id to 0 makes OnClick and refreshMe treat this entry as empty.
    /// </summary>
    public void Hide()
    {
        ThisSSID = 0;
        gameObject.SetActive(false);
    }

    public void SetCheck(int cID)
    {
        if (bInit)
            objCheck.SetActive(ThisSSID == cID);
    }

    /// <summary>
    /// Reloads the config row by id and runs SetData again, so name, grade and overlays reflect
    /// current server data.
    /// </summary>
    public void refreshMe()
    {
        if (ThisSSID > 0)
        {
            SetData(UnitySingleton<DataManager>.Instance.GetOneSSInfo(ThisSSID));
        }
    }

    void FixedUpdate()
    {
        if (IsRefresh)
        {
            IsRefresh = false;
            SetWidgetShow();
        }
    }
}

    /// <summary>
    /// 当前搭配的装备
    /// </summary>
    public class Item_curEq : MonoBehaviour
{
    private bool bInit = false;
    private Item_SSGoods myGood;
    private UILabel eqName;
    private GameObject objcheck;
    /// <summary>
    /// Runs once, on the first SetData. The child good is given display type 4 before any data is
    /// set.
    /// </summary>
    private void Init()
    {
        if (bInit) return;
        bInit = true;
        myGood = transform.FindChild("Item_SSgood").GetComponent<Item_SSGoods>();
        myGood.myGoodType(4);
        eqName = transform.FindChild("Lab_name").GetComponent<UILabel>();
        objcheck = transform.FindChild("light").gameObject;
    }

    private GoodsData curEq = null;
    private int EqThis = 0;
    /// <summary>
    /// EqThis holds the equipment id used for clicks and reloads, while baseIndex selects the goods
    /// row that supplies the name strings. With enhancement level 3, "+3" is formatted into the
    /// equipLanID string. At level 0 the plain TextName is used. Both are coloured by Quality.
    /// </summary>
    public void SetData(SSEquipServer myEq)
    {
        Init();
        EqThis = (int)myEq.EquipID;
        curEq = UnitySingleton<GoodsManager>.Instance.GetGoods((int)myEq.baseIndex);
        myGood.SetData(myEq.EquipID,(int)myEq.baseIndex, (int)myEq.intensifyLevel);
        if (myEq.intensifyLevel > 0)
        {
            eqName.text = MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(curEq.equipLanID), "+" + myEq.intensifyLevel), (EMyColor)myEq.Quality);
        }
        else
        {
            eqName.text = MyColor.SetColor(UnitySingleton<DataManager>.Instance.GetString(curEq.TextName), (EMyColor)myEq.Quality);
        }
        SetCheck(UIShenShouQH.curEqid);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        EqThis = 0;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// An empty row, or a click on the equipment already selected, does nothing. Otherwise it
    /// requests that equipment and raises both the base and the bag refresh flags of UIShenShouQH.
    /// </summary>
    public void OnClick()
    {
        if (EqThis > 0)
        {
            if (EqThis == UIShenShouQH.curEqid)
                return;

            UIShenShouQH.wantQHEqId = EqThis;
            UIShenShouQH.IsRefreshBase = true;
            UIShenShouQH.IsRefreshBag = true;
        }
    }

    /// <summary>
    /// If the equipment id is no longer found among used equipment, the row keeps its previous
    /// content.
    /// </summary>
    public void RefreshMe()
    {
        if (EqThis > 0)
        {
            SSEquipServer myEq = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSSUseEqInfoByID(EqThis);
            if (myEq != null)
            {
                SetData(myEq);
            }
        }
    }

    public void SetCheck(int cID)
    {
        if (bInit)
            objcheck.SetActive(EqThis == cID);
    }
}

/// <summary>
/// Both item_goods and items are sized by MaxItemNum, so five gear slots and five recycled scroll
/// rows share that constant.
/// </summary>
public class UISSEquipBag : MonoBehaviour
{
    private bool bInit = false;
    private ParticleSystem ActiveEffect;

    /// <summary>
    /// Index i holds slot i+1, and item_lab[i] is that slot's hint label, shown only while the slot
    /// is empty.
    /// </summary>
    private Item_SSGoods[] item_goods = new Item_SSGoods[MaxItemNum];
    private UILabel[] item_lab = new UILabel[MaxItemNum];

    #region 背包详情界面

    private ShenShouServerInfo curSSInfos;

    private UITexture uiTexIcon;
    private string ssIconName = string.Empty;

    /// <summary>
    /// Other code sets curPos and raises this flag, and FixedUpdate then runs
    /// SetCurOnclick(curPos).
    /// </summary>
    public static bool bRefreshOnClickPos = false;
    public static int curPos;

    /// <summary>
    /// Beast id whose activation effect should play. FixedUpdate plays it only when it matches the
    /// shown beast, then resets it to 0 either way.
    /// </summary>
    public static int bShowActiveEffectID = 0;

    private Transform panel;
    private GameObject objChoseQ;
    private UISprite sprQ;
    private UILabel labThisQ;
    private GameObject objChoseS;
    private UISprite sprS;
    private UILabel labThisS;

    #endregion

    #region ScrollView

    private UIPanel uiPanel;
    private UIScrollView uiSV;
    private UIMyWrapContent uiMyWC;
    private SpringPanel uiSpring;

    private const int MaxItemNum = 5;//一屏显示装备行数
    private int OneLineCount = 4;//一行最多装备个数4

    /// <summary>
    /// After SetMaxItemLine this value is never below MaxItemNum.
    /// </summary>
    private int MaxItemLine = 0;//装备总行数

    private Item_SSBagList[] items = new Item_SSBagList[MaxItemNum];

    //方案1 ：只展开已有的装备列表 
    private List<SSEquipServer> curBagList = new List<SSEquipServer>();

    #endregion

    /// <summary>
    /// Snapshot of UISSInfo.CurSSid taken in ShowUI. FixedUpdate compares and refreshes against it.
    /// </summary>
    private int curShowSSid;

    /// <summary>
    /// Row objects ItemgoodsList1 to 5 and slot objects ItemCurEq1 to 5 map to index i, with
    /// 1-based slot position i+1. The wrap callback is hooked after InitThis. The effect load
    /// coroutine runs on the App singleton rather than on this object.
    /// </summary>
    private void Init()
    {
        if (bInit) return;
        bInit = true;

        uiPanel = transform.FindChild("ScrollView").GetComponent<UIPanel>();
        uiSV = uiPanel.transform.GetComponent<UIScrollView>();
        uiMyWC = uiPanel.transform.GetComponent<UIMyWrapContent>();
        uiSpring = uiPanel.transform.GetComponent<SpringPanel>();

        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = transform.FindChild("ScrollView/ItemgoodsList" + (i + 1)).GetComponent<Item_SSBagList>();
            items[i].InitMaxNum(OneLineCount);
        }
        uiMyWC.InitThis();
        uiMyWC.onInitializeItem = OnInitializeItem;


        for (int i = 0; i < MaxItemNum; i++)
        {
            item_goods[i] = transform.FindChild("DressEquip/ItemCurEq" + (i + 1)).GetComponent<Item_SSGoods>();
            item_goods[i].myGoodType(1);
            item_goods[i].SetMyPos(i + 1);
            item_lab[i] = transform.FindChild("LabelQList/Lab_Q"+(i + 1)).GetComponent<UILabel>();
        }

        panel = this.transform.FindChild("panel");
        objChoseQ = panel.transform.transform.FindChild("ObjOperaQ").gameObject;
        objChoseS = panel.transform.transform.FindChild("ObjOperaS").gameObject;
        sprQ = panel.transform.FindChild("ItemChoseQ/sprFZ").GetComponent<UISprite>();
        sprS = panel.transform.FindChild("ItemChoseS/sprFZ").GetComponent<UISprite>();
        labThisQ = panel.transform.FindChild("ItemChoseQ/LabDes").GetComponent<UILabel>();
        labThisS = panel.transform.FindChild("ItemChoseS/LabDes").GetComponent<UILabel>();

        uiTexIcon = transform.FindChild("ss_Icon").GetComponent<UITexture>();

        UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadUIEffect(UnitySingleton<EffectManager>.Instance.GetEffectNameByID(100002), 1, LoadUIEffect));
    }

    /// <summary>
    /// Unity's overloaded == on this detects a panel destroyed before the load finished. Any
    /// earlier effect instance is destroyed first, so only one exists. It is parented here at local
    /// offset (-251, 0) and later played by FixedUpdate.
    /// </summary>
    private void LoadUIEffect(AssetBundleLoadAssetOperation request, int useType)
    {
        if (this == null)
            return;

        if (request != null)
        {
            GameObject prefabModle = request.GetAsset<GameObject>();
            if (prefabModle != null)
            {
                if (ActiveEffect != null)
                {
                    Destroy(ActiveEffect.gameObject);
                    ActiveEffect = null;
                }
                ActiveEffect = Instantiate(prefabModle).GetComponent<ParticleSystem>();
                if (ActiveEffect != null)
                {
                    ActiveEffect.transform.parent = this.transform;
                    ActiveEffect.transform.localPosition = new Vector3(-251f, 0);
                    ActiveEffect.transform.localScale = Vector3.one;
                    ActiveEffect.gameObject.SetActive(true);
                }
            }
        }
    }

    #region ShenShouInfo

    /// <summary>
    /// The bag is fetched unfiltered and the line count is set before Init. Init must still run
    /// before ShowUIListData and SetCurSSUseEq, because those use the cached widgets.
    /// </summary>
    public void ShowUI(int sPos = 0)
    {
        curShowSSid = UISSInfo.CurSSid;
        curSSInfos = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSSInfos(curShowSSid);
        curBagList = UnitySingleton<PlayerManager>.Instance.MainPlayer.CheckShowEquipListInBag(0, 0, false, true);
        SetMaxItemLine(curBagList.Count);

        Init();

        // SortPos is set before ShowUIListData draws the rows, so the shown order is already
        // sorted.
        SortPos = sPos;
        curBagList.Sort(SortBagEquip);
        ShowUIListData();

        SetCurSSUseEq(curShowSSid);

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Slots with no quality entry for the beast are left untouched. An empty slot shows its hint
    /// text and an empty icon, and a filled slot shows the equipment and hides the hint. The beast
    /// texture load is then started.
    /// </summary>
    private void SetCurSSUseEq(int id)
    {
        ShenShouServerInfo ssInfo = curSSInfos;
        for (int i = 0; i < MaxItemNum; i++)
        {
            SSCanEqQuality canEq = UnitySingleton<DataManager>.Instance.GetSSCanEqQuality((int)ssInfo.dogzID, i + 1);
            if (canEq == null) continue;

            SSEquipServer dataEq = ssInfo.GetEquipByPos(i + 1);
            if (dataEq == null)
            {
                item_lab[i].enabled = true;
                item_lab[i].text = UnitySingleton<DataManager>.Instance.GetString(canEq.msgIndex);
                item_goods[i].SetgoodEmpty();
            }
            else
            {
                item_goods[i].SetData(dataEq.EquipID, (int)dataEq.baseIndex, (int)dataEq.intensifyLevel);
                item_lab[i].enabled = false;
            }
        }

        SSInfoThis curSS = UnitySingleton<DataManager>.Instance.GetOneSSInfo(UISSInfo.CurSSid);
        if (curSS == null)
            return;

        // The requested name is recorded before loading, so LoadedHander can reject a texture that
        // arrives after another beast was shown.
        ssIconName = curSS.texName;
        UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(ssIconName, LoadedHander));
    }

    /// <summary>
    /// Only a texture whose name matches the latest request is shown. Example: showing beast A and
    /// then B quickly makes A's texture arrive with a different name, and it is destroyed with
    /// DestroyImmediate(..., true), which allows destroying assets.
    /// </summary>
    private void LoadedHander(AssetBundleLoadAssetOperation request)
    {
        if (this != null)
        {
            if (request != null)
            {
                Texture textureModle = request.GetAsset<Texture>();
                if (textureModle != null && textureModle.name == ssIconName)
                {
                    uiTexIcon.mainTexture = textureModle;
                    uiTexIcon.enabled = true;
                }
                else if(textureModle != null && textureModle.name != ssIconName)
                {
                    UnityEngine.Object.DestroyImmediate(textureModle,true);
                }
            }
        }
    }

    /// <summary>
    /// Checks whether the chosen slot already has gear or the bag has an item for it that meets the
    /// slot's minimum quality; if neither, a no-goods tip is shown. The bag is then re-sorted with
    /// that slot first and redrawn. pos 0 just re-sorts without a slot preference. A slot with no
    /// quality entry for the current beast is skipped, as SetCurSSUseEq skips it.
    /// </summary>
    public void SetCurOnclick(int pos)
    {
        int limitColor = 0;
        bool result = false;
        if (pos > 0)
        {
            SSCanEqQuality canEq = UnitySingleton<DataManager>.Instance.GetSSCanEqQuality(UISSInfo.CurSSid, pos);
            if (canEq == null) return;
            SSEquipServer sseqServer = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSSUseEqInfoByPos(UISSInfo.CurSSid, pos);
            if (sseqServer != null)
            {
                result = true;
            }
            limitColor = canEq.limit;
            // Example: slot 2 with limit 5 accepts a bag item with EquipPos 2 and Quality 6, but
            // not one with Quality 4.
            for (int i = 0; i < curBagList.Count; i++)
            {
                if (pos == curBagList[i].EquipPos)
                {
                    if (canEq.limit <= curBagList[i].Quality)
                    {
                        result = true;
                        break;
                    }
                }
            }
            if (result == false)
            {
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(canEq.noGoodId, 0, null);
            }
        }

        // The sort and redraw run even after the no-goods tip was shown.
        SortPos = pos;
        curBagList.Sort(SortBagEquip);

        ShowUIListData();
    }

    #endregion

    private int SortPos = 0;
    /// <summary>
    /// Comparison for List.Sort, where a negative result puts deA first. When SortPos is set, items
    /// for that slot come first. After that the order is higher StarLv, then higher Quality, then
    /// higher EquipPos. Example with SortPos 3: A(pos 3, star 1) goes before B(pos 1, star 3).
    /// </summary>
    private int SortBagEquip(SSEquipServer deA, SSEquipServer deB)
    {
        if (SortPos > 0)
        {
            if (deA.EquipPos == SortPos && deB.EquipPos != SortPos)
                return -1;
            if (deA.EquipPos != SortPos && deB.EquipPos == SortPos)
                return 1;
        }

        if (deA.StarLv > deB.StarLv)
            return -1;
        else if (deA.StarLv == deB.StarLv)
        {
            if (deA.Quality > deB.Quality)
                return -1;
            else if (deA.Quality == deB.Quality)
                return deA.EquipPos > deB.EquipPos ? -1 : 1;
        }

        return 1;
    }

    #region 获得装备
    /// <summary>
    /// wantShowType is set before Open is called.
    /// </summary>
    public void GoToYSKS()
    {
        UIWorldBoss.wantShowType = 5;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIWorldBOSS);
    }
    #endregion

    #region 背包品阶品级筛选[界面显示]

    //过滤
    private int filterQuality = 0;
    /// <summary>
    /// A value of 0 means no filter. Both filters feed every CheckShowEquipListInBag call that
    /// reloads the bag.
    /// </summary>
    private int filterStar = 0;

    /// <summary>
    /// Buttons 1 to 5 map to quality 0, 4, 5, 6 and 7. Any other id keeps the previous filter but
    /// still reloads. MaxItemLine is not recomputed here, so lines past the filtered items are
    /// drawn with empty cells.
    /// </summary>
    private void CheckQuality(int id)
    {
        switch (id)
        {
            case 1://all : 0
                labThisQ.text = UnitySingleton<DataManager>.Instance.GetString(531209);
                filterQuality = 0;
                break;
            case 2://4:优秀 白色
                labThisQ.text = UnitySingleton<DataManager>.Instance.GetString(500191);
                filterQuality = 4;
                break;
            case 3:
                labThisQ.text = UnitySingleton<DataManager>.Instance.GetString(500190);
                filterQuality = 5;
                break;
            case 4://6:特殊 绿色
                labThisQ.text = UnitySingleton<DataManager>.Instance.GetString(500189);
                filterQuality = 6;
                break;
            case 5://7:稀有 蓝色
                labThisQ.text = UnitySingleton<DataManager>.Instance.GetString(500188);
                filterQuality = 7;
                break;
        }

        curBagList = UnitySingleton<PlayerManager>.Instance.MainPlayer.CheckShowEquipListInBag(filterQuality, filterStar, filterQuality != 0, filterStar == 0);
        ShowUIListData();
    }

    /// <summary>
    /// Buttons 0 to 3 map directly to star filters 0 to 3. The reload passes true for the star flag
    /// only when the star filter is 0.
    /// </summary>
    private void CheckStar(int id)
    {
        switch (id)
        {
            case 0://all : 0
                labThisS.text = UnitySingleton<DataManager>.Instance.GetString(500195);
                filterStar = 0;
                break;
            case 1:
                labThisS.text = UnitySingleton<DataManager>.Instance.GetString(500194);
                filterStar = 1;
                break;
            case 2:
                labThisS.text = UnitySingleton<DataManager>.Instance.GetString(500193);
                filterStar = 2;
                break;
            case 3:
                labThisS.text = UnitySingleton<DataManager>.Instance.GetString(500192);
                filterStar = 3;
                break;
        }

        curBagList = UnitySingleton<PlayerManager>.Instance.MainPlayer.CheckShowEquipListInBag(filterQuality, filterStar, filterQuality != 0, filterStar == 0);
        ShowUIListData();
    }

    /// <summary>
    /// The suffix after Btn_Q or Btn_S is parsed as the filter id, so "Btn_Q3" gives quality 5.
    /// Choosing a filter closes its dropdown and unflips its arrow.
    /// </summary>
    public void _OnClick(string name)
    {
        if (name.StartsWith("Btn_Q"))
        {
            int id = int.Parse(name.Replace("Btn_Q", string.Empty));
            objChoseQ.SetActive(false);
            sprQ.flip = UIBasicSprite.Flip.Nothing;
            CheckQuality(id);
        }
        else if (name.StartsWith("Btn_S"))
        {
            int id = int.Parse(name.Replace("Btn_S", string.Empty));
            objChoseS.SetActive(false);
            sprS.flip = UIBasicSprite.Flip.Nothing;
            CheckStar(id);
        }
        else
        {
            switch (name)
            {
                // These toggle the dropdowns. While a list is open its arrow sprite is flipped
                // horizontally. Close shuts the quality list and Closed shuts the star list.
                case "ItemChoseQ":
                    if (!objChoseQ.activeSelf)
                    {
                        objChoseQ.SetActive(true);
                        sprQ.flip = UIBasicSprite.Flip.Horizontally;
                    }
                    else
                    {
                        objChoseQ.SetActive(false);
                        sprQ.flip = UIBasicSprite.Flip.Nothing;
                    }
                    break;
                case "ItemChoseS":
                    if (!objChoseS.activeSelf)
                    {
                        objChoseS.SetActive(true);
                        sprS.flip = UIBasicSprite.Flip.Horizontally;
                    }
                    else
                    {
                        objChoseS.SetActive(false);
                        sprS.flip = UIBasicSprite.Flip.Nothing;
                    }
                    break;
                case "Close":
                    objChoseQ.SetActive(false);
                    sprQ.flip = UIBasicSprite.Flip.Nothing;
                    break;
                case "Closed":
                    objChoseS.SetActive(false);
                    sprS.flip = UIBasicSprite.Flip.Nothing;
                    break;
            }
        }
    }

    #endregion

    #region Scrollview 列表配置

    /// <summary>
    /// 列表赋值方法
    /// 优化1： 只对当前显示的数据进行赋值
    /// 优化2 ： 列表上下滑动的buffer界面进行赋值
    /// </summary>
    private void ShowUIListData()
    {
        // Bounds the wrap content to realIndex values 0 down to 1-MaxItemLine, which
        // OnInitializeItem turns into lines. Example: 9 items gives 3 lines, raised to 5, so
        // minIndex is -4.
        uiMyWC.maxIndex = 0;
        uiMyWC.minIndex = 1 - MaxItemLine;

        if (MaxItemLine > MaxItemNum) //超出部分要滑动出现
        {
            uiMyWC.enabled = true;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                SetItemData(i, i);
                items[i].transform.localPosition = new Vector3(0, -uiMyWC.itemSize * i, 0);
            }
        }
        else //显示设置
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, -uiMyWC.itemSize * i, 0);
                if (i < MaxItemLine)
                {
                    SetItemData(i, i);
                }
                else
                {
                    items[i].Hide();
                }
            }
        }

        // Resets the scroll and disables the spring. The panel goes back to its fixed position
        // with no clip offset, so every redraw starts at the top.
        uiSV.ResetPosition();
        uiSpring.enabled = false;

        uiPanel.transform.localPosition = new Vector3(251, 159);
        uiPanel.clipOffset = Vector2.zero;
    }

    private void SetItemData(int itemPos, int LinePos)
    {
        List<SSEquipServer> list = new List<SSEquipServer>();
        for (int i = 0; i < OneLineCount; i++)
        {
            if (OneLineCount * LinePos + i < curBagList.Count) //防止索引越界
                list.Add(curBagList[OneLineCount * LinePos + i]);
        }
        items[itemPos].SetData(list);//不足添加空装备
    }

    /// <summary>
    /// Runs only when the list scrolls (at least 6 lines) and after Init. The row comes from the
    /// name suffix, so "ItemgoodsList3" is items[2]. A positive realIndex lies above the first line
    /// and is hidden, and otherwise line = -realIndex is filled if it exists.
    /// </summary>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (MaxItemLine < 6 || !bInit) return;

        if (go.name.StartsWith("ItemgoodsList"))
        {
            int itemPos = 0;
            int.TryParse(go.name.Replace("ItemgoodsList", string.Empty), out itemPos);

            if (realIndex > 0)
            {
                items[itemPos - 1].gameObject.SetActive(false);
                return;
            }

            int LinePos = Mathf.Abs(realIndex);
            if (MaxItemLine > LinePos)
            {
                SetItemData(itemPos - 1, LinePos);
            }
        }
    }
    #endregion

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Ceiling division with a floor of MaxItemNum. Example: 13 items give 4 lines, raised to 5,
    /// and 22 items give 6.
    /// </summary>
    void SetMaxItemLine(int bagCount)
    {
        MaxItemLine = bagCount % OneLineCount == 0 ? (bagCount / OneLineCount) : (bagCount / OneLineCount + 1);
        if (MaxItemLine < MaxItemNum)
            MaxItemLine = MaxItemNum;
    }

    //界面刷新
    void FixedUpdate()
    {
        // Before Init the flags are not read, so they stay raised until the panel is first shown.
        if (!bInit)
            return;

        if (IsRefreshBag)
        {
            IsRefreshBag = false;
            // The list uses the current filters, but the line count comes from the unfiltered bag
            // size.
            curBagList = UnitySingleton<PlayerManager>.Instance.MainPlayer.CheckShowEquipListInBag(filterQuality, filterStar, filterQuality != 0, filterStar == 0);
            SetMaxItemLine(UnitySingleton<PlayerManager>.Instance.MainPlayer.CheckShowEquipListInBag(0, 0, false, true).Count);
            ShowUIListData();
        }

        if (bShowActiveEffectID > 0)
        {
            if (bShowActiveEffectID == curShowSSid)
            {
                if (ActiveEffect != null)
                    ActiveEffect.Play();
            }
            bShowActiveEffectID = 0;
        }

        if (IsRefreshEq)
        {
            IsRefreshEq = false;
            SetCurSSUseEq(curShowSSid);
        }

        if(bRefreshOnClickPos)
        {
            bRefreshOnClickPos = false;
            SetCurOnclick(curPos);

        }
    }

    /// <summary>
    /// Raised by other code. FixedUpdate reloads the bag or the gear slots and then clears them.
    /// </summary>
    public static bool IsRefreshBag = false;
    public static bool IsRefreshEq = false;
}
