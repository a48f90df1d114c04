/*
 * Runs a synthesis screen. A type and subtype drop-down menu picks a recipe, the player fills up
 * to three material slots, and a compose request is sent to the server. Static fields work as
 * flags that static methods and other code set (ShowPutList, PutInGoodsByPos, DelUpGood, bHideMe,
 * equMakeResult); FixedUpdate consumes them on the next physics tick and applies the work to this
 * instance's UI. Menu rebuilds go through UIEvent: InitEvent registers SetMyType and SetMyList,
 * SelectTypeList and SelectSubList raise the update events, and Update dispatches them each frame.
 */
using UnityEngine;
using System.Collections.Generic;
public class UISSHeCheng : MonoBehaviour
{

    //选定合成第几个装备
    private static int currChoiceEquipID = 0;
    //刷新数据
    public static bool bRefreshRatio = false;
    /// <summary>
    /// 是否需要刷新整个界面
    /// </summary>
    private static bool CheckBiG = false;


    /// <summary>
    /// 是否展示
    /// </summary>
    private static bool bShowPut = false;
    /// <summary>
    /// Count of placeholder objects shown while no required item is set.
    /// </summary>
    private const int NONEED = 4;
    /// <summary>
    /// Number of material slots; it is also the upper bound for the nEqNum loops in SetRatioSHow
    /// and OneKeyPutIn, which index upGoodsList directly.
    /// </summary>
    private const int UPNEED = 3;

    /// <summary>
    /// -1 means no result is pending. Other code writes 0 or 1; FixedUpdate then reloads the
    /// recipe, shows a tip for 0 or replays the effect for 1, and resets the value to -1.
    /// </summary>
    public static int equMakeResult = -1;
    //可以合成的装备
    private GameObject[] noNeedList = new GameObject[NONEED];
    private Item_SSFU[] upGoodsList = new Item_SSFU[UPNEED];
    private bool bInit = false;
    private Item_Good cMakeEq;
    private Item_Good mustNdgood;
    /// <summary>
    /// EquipIDs of the equipment placed in the slots. It is sent in the compose request and is
    /// passed with the recipe to GetSSEquipFoundryList when slots are auto-filled.
    /// </summary>
    public static List<uint> UpGoodList = new List<uint>();

    private UILabel labSuccess;
    private GameObject objHelp;
    private GameObject objEffect;
    private UISSHCFuGood uisshcEq;
    private SSHCSetting ssHCSetting;
    private static SSHCInfo sshcInfo;
    public static SSHCInfo CurrChildSetInfo { get { return sshcInfo; } }
    /// <summary>
    /// Results of the last SetRatioSHow run; the compose button checks both before sending.
    /// </summary>
    private bool bCanMeke;
    private bool bHaveMakeGoods;

    //打开选择列表
    public static void ShowPutList(List<SSEquipServer> GoodsList,int pos)
    {
        bShowPut = false;
        UISSHCFuGood.showList = GoodsList;
        UISSHCFuGood.itemPos = pos;
        bShowPut = true;
    }
    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        cMakeEq = transform.FindChild("CMGoods").GetComponent<Item_Good>();
        mustNdgood = transform.FindChild("MustNeedGoods").GetComponent<Item_Good>();
        for (int i = 0; i < NONEED; i++)
            noNeedList[i] = transform.FindChild("noNeed/noNeed" + (i + 1)).gameObject;
        for (int i = 0; i < UPNEED; i++)
        {
            upGoodsList[i] = transform.FindChild("UpGoods/ItemN" + (i + 1)).GetComponent<Item_SSFU>();
            // Each slot gets its 1-based position, which matches the pos that PutInGoodsByPos
            // later turns into the index operaPos - 1.
            upGoodsList[i].IntPos(i+1);
        }
        labSuccess = transform.FindChild("LabSuccess").GetComponent<UILabel>();
        panel = transform.FindChild("PanelGoods").GetComponent<UIPanel>();
        uiTab = transform.FindChild("PanelGoods/Tabel").GetComponent<UITable>();

        Tween = panel.transform.FindChild("Tween");
        ck1 = panel.transform.FindChild("ck1");
        ck2 = panel.transform.FindChild("ck2");
        objType = panel.transform.FindChild("b1").gameObject;
        objGood = panel.transform.FindChild("b2").gameObject;
        uisshcEq = transform.FindChild("UIChoseEquip").GetComponent<UISSHCFuGood>();
        objHelp = transform.FindChild("Btn_Help").gameObject;
        objEffect = transform.FindChild("ef_wingmix").gameObject;
        // SetEmptyGoods uses the label, slots, helper objects and chooser found above, so it has
        // to run after those lookups.
        SetEmptyGoods();
        InitEvent();

    }

    public void ShowUI()
    {
        Init();
        gameObject.SetActive(true);
    }
    
    void SetEmptyGoods()
    {
        labSuccess.text = UnitySingleton<DataManager>.Instance.GetString(900332);
        for (int i = 0; i < NONEED; i++)
        {
            noNeedList[i].SetActive(true);
        }
        for (int i = 0; i < UPNEED; i++)
        {
            upGoodsList[i].ShowLock();
        }

        mustNdgood.gameObject.SetActive(false);
        cMakeEq.gameObject.SetActive(false);
        objHelp.SetActive(false);
        uisshcEq.Hide();
    }

    /// <summary>
    /// Loads the recipe with the given list ID. It returns without changes when there is no
    /// setting, the type is 0, or the recipe is missing or has equipID 0. It shows the required
    /// item with the owned count, shows the result equipment, clears the placed IDs, and locks the
    /// slots past nEqNum; for example, nEqNum 2 leaves slots 1 and 2 empty and slot 3 locked.
    /// </summary>
    void SetGoodsIndex(int ID)
    {
        if (ssHCSetting == null)
            return;

        if (ssHCSetting.type == 0)
            return;
        
        sshcInfo = ssHCSetting.GetOneHCInfoByListID(ID);
        if (sshcInfo == null)
            return;
        if (sshcInfo.equipID == 0)
            return;
        currChoiceEquipID = ID;
        if (sshcInfo.sshcgood.ngdID != 0)
        {
            mustNdgood.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(sshcInfo.sshcgood.ngdID),sshcInfo.sshcgood.ngdNum, false);
            mustNdgood.SetNumShow(sshcInfo.sshcgood.ngdNum, (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(sshcInfo.sshcgood.ngdID));
            noNeedList[0].SetActive(false);
        }
        else
        {
            noNeedList[0].SetActive(true);
            mustNdgood.gameObject.SetActive(false);
        }

        cMakeEq.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(sshcInfo.equipID), 0, false);
        cMakeEq.gameObject.SetActive(true);

        // Only the ID list is cleared here; the slot visuals are reset by the ShowLock/ShowEmpty
        // loop below.
        UpGoodList.Clear();
        for (int i = 0; i < UPNEED; i++)
        {
            if (i + 1 > sshcInfo.sshcgood.nEqNum)
                upGoodsList[i].ShowLock();
            else
                upGoodsList[i].ShowEmpty();
        }
        
        objHelp.SetActive(true);
        bRefreshRatio = true;

    }
    /// <summary>
    /// 删除橙装
    /// </summary>
    /// <param name="goodID"></param>
    public static void DelUpGood(uint goodID)
    {
        if (UpGoodList.Contains(goodID))
        {
            UpGoodList.Remove(goodID);
        }

        // The refresh is requested even when the ID was not in the list.
        bRefreshRatio = true;
    }

    /// <summary>
    /// bHaveMakeGoods is true when the recipe needs no item (ngdID not above 0) or the owned count
    /// reaches ngdNum. bCanMeke is true only when each of the first nEqNum slots matches both the
    /// colour and the step exactly. If no slots are needed, matchCount 0 equals nEqNum and bCanMeke
    /// is true.
    /// </summary>
    void SetRatioSHow()
    {
        if (ssHCSetting == null)
            return;

        if (ssHCSetting.type == 0)
            return;

        if (sshcInfo == null)
            return;

        if (sshcInfo.equipID == 0)
            return;
        bHaveMakeGoods = true;
        bCanMeke = false;
        if (sshcInfo.sshcgood.ngdID > 0)
        {
            bHaveMakeGoods = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(sshcInfo.sshcgood.ngdID) >= sshcInfo.sshcgood.ngdNum;
        }
        int matchCount = 0;
        if (bHaveMakeGoods)
        {
            for (int i = 0; i < sshcInfo.sshcgood.nEqNum; i++)
            {
                if (upGoodsList[i].GoodQuality == sshcInfo.sshcgood.nEqColor && upGoodsList[i].GoodStepLv == sshcInfo.sshcgood.nEqStep)
                    matchCount++;
            }
            if (matchCount == sshcInfo.sshcgood.nEqNum)
                bCanMeke = true;
            matchCount = 0;
        }
       
        if (bCanMeke)
        {
           
            // oddsNum is divided by 100 for display; for example, 7500 shows as 75. When composing
            // is not possible, 0 is shown.
            labSuccess.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501701), sshcInfo.oddsNum / 100f);
        }
        else
            labSuccess.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501701), 0);
    }
    

    /// <summary>
    /// Stores the request in statics; FixedUpdate calls PutEquipIn on the next tick. pos is
    /// 1-based.
    /// </summary>
    public static void PutInGoodsByPos(SSEquipServer gs,int pos)
    {
        operaPos = pos;
        oGood=gs;
        bPutInGoods = true;
    }
    public void PutEquipIn()
    {
        upGoodsList[operaPos - 1].SetGoods(oGood);
        AddUpGood(oGood.EquipID);
    }
    void AddUpGood(uint goodID)
    {
        // An ID is added only once, so placing the same equipment again does not duplicate it in
        // the request.
        if (!UpGoodList.Contains(goodID))
            UpGoodList.Add(goodID);
        bRefreshRatio = true;
    }
    /// <summary>
    /// Shows tip 531716 and stops when the placed count already reaches nEqNum. Otherwise it fills
    /// empty slots (quality and step both 0) in order, one inventory candidate per slot. iNum
    /// counts only the slots filled in this call, and that count is compared with nEqNum to decide
    /// whether tip 11101401 is shown.
    /// </summary>
    void OneKeyPutIn()
    {
        if (sshcInfo == null)
            return;

        if (sshcInfo.id == 0)
            return;

        if (UpGoodList.Count >= sshcInfo.sshcgood.nEqNum)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531716));
            return;
        }
        List<SSEquipServer> gList = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSSEquipFoundryList(UpGoodList, CurrChildSetInfo);
        int iNum = 0;
        for (int i = 0; i < sshcInfo.sshcgood.nEqNum;i++ )
        {
            if (gList.Count <= iNum)
                break;
            if(upGoodsList[i].GoodQuality == 0 && upGoodsList[i].GoodStepLv == 0)
            {
                upGoodsList[i].SetGoods(gList[iNum]);
                UpGoodList.Add(gList[iNum].EquipID);
                iNum++;
            }
        }
        if (iNum < sshcInfo.sshcgood.nEqNum)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(11101401));
        }
        bRefreshRatio = true;
    }

    void Awake()
    {
        Init();
    }
    void Update()
    {
        // Runs the pending UIEvent updates for this screen, so SetMyType and SetMyList execute
        // here after their update events are raised.
        UIEvent.DoEvent(UI_ID_NAME.UIshenshou);
        
    }


    /// <summary>
    /// Static selection state shared with the static methods: type 0 means no type is open and
    /// subtype 0 means no recipe is chosen. typelist is loaded once from config and kept across
    /// openings.
    /// </summary>
    static int type = 0;
    static int subtype = 0;
    static List<int> typelist = null;
    static List<int> sublist = null;

    /// <summary>
    /// Row pools that grow as needed and are kept. Rows beyond the current list get value 0 and
    /// hide themselves.
    /// </summary>
    List<UISSHC_Item_SubType> typeList = new List<UISSHC_Item_SubType>();
    List<UISSHC_Item_Goods> goodsList = new List<UISSHC_Item_Goods>();
    #region 事件响应
    /// <summary>
    /// 检车
    /// </summary>
    Transform ck1;
    Transform ck2;

    /// <summary>
    /// 动画相关
    /// </summary>
    Transform Tween;
    UITable uiTab;
    UIPanel panel;
    GameObject objType;
    GameObject objGood;
    /// <summary>
    /// 事件初始化
    /// </summary>
    public void InitEvent()
    {
        UIEvent.InitEvent(UI_ID_NAME.UIshenshou, MyUIEvent.UISSHC_UpdateType, SetMyType);
        UIEvent.InitEvent(UI_ID_NAME.UIshenshou, MyUIEvent.UISSHC_UpdateGoods, SetMyList);
        // Raising both updates right after registering makes the first Update build the menu.
        UIEvent.UpdateEvent(UI_ID_NAME.UIshenshou, MyUIEvent.UISSHC_UpdateType);
        UIEvent.UpdateEvent(UI_ID_NAME.UIshenshou, MyUIEvent.UISSHC_UpdateGoods);
    }

    /// <summary>
    /// 刷主界面
    /// </summary>
    void SetMyType()
    {
        Init();
        if (typelist == null)
        {

            typelist = UnitySingleton<DataManager>.Instance.dogzConfig.sshc.sshcTypeList();
        }
        SetInstantiateInfo1<UISSHC_Item_SubType>(objType, uiTab.transform, typelist, typeList);
        uiTab.Reposition();
    }

    /// <summary>
    /// 刷桌型列表
    /// </summary>
    void SetMyList()
    {
        // Loads the setting for the open type and returns early, leaving the rows as they are,
        // when it is missing or has type 0. It rebuilds the recipe rows under Tween, moves Tween
        // under the open type row and plays that row's tween forward, or plays it backward when no
        // type is open.
        Init();
        if (type > 0)
        {
            ssHCSetting = UnitySingleton<DataManager>.Instance.dogzConfig.sshc.GetOneHCSetByType(type);
            if (ssHCSetting == null)
                return;

            if (ssHCSetting.type == 0)
                return;
            sublist = ssHCSetting.sshcgoodList();
        }
        else
            sublist = null;

        SetInstantiateInfo2<UISSHC_Item_Goods>(objGood, Tween, sublist, goodsList);
        Transform reff = GetTran<UISSHC_Item_SubType>(typeList, type);
        if (reff != null)
        {
            UIPlayTween p = reff.GetComponent<UIPlayTween>();
            p.resetOnPlay = true;
            if (type > 0)
            {
                // Reparenting puts the recipe rows under the clicked type row; uiTab.Reposition
                // then lays out the table.
                Tween.parent = reff;
                Tween.localPosition = Vector3.zero;
                p.Play(true);
            }
            else
            {
                p.Play(false);
            }
        }
        Tween.gameObject.SetActive((type > 0));
        SetSelectSpr(ck1, GetTran<UISSHC_Item_SubType>(typeList,type), type);
        ChcekItem();
        uiTab.Reposition();
    }

    void ChcekItem()
    {
        // Moves the ck2 marker onto the chosen recipe row; SetSelectSpr hides it when subtype is
        // 0.
        if(goodsList!=null&&subtype>=0)
            SetSelectSpr(ck2, GetTran<UISSHC_Item_Goods>(goodsList, subtype), subtype);
    }

    /// <summary>
    /// 设置选择标志
    /// </summary>
    /// <param name="spr"></param>
    /// <param name="pa"></param>
    /// <param name="value"></param>
    void SetSelectSpr(Transform spr, Transform pa, int value)
    {
        if (spr != null && pa != null)
        {
            // Reparenting with zero position and unit scale lays the marker exactly over the row.
            spr.parent = pa;
            spr.localPosition = Vector3.zero;
            spr.localScale = Vector3.one;
            spr.gameObject.SetActive((value > 0));
        }
        else
        {
            spr.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// 装备第一个下拉菜单列表
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="rowPrefab"></param>
    /// <param name="pa"></param>
    /// <param name="list"></param>
    /// <param name="items"></param>
    void SetInstantiateInfo1<T>(GameObject rowPrefab, Transform pa, List<int> list, List<T> items) where T : UISSHC_Item_Base
    {

        // Reuses existing rows by position and instantiates the prefab under pa for extra entries.
        // Each row's info comes from GetOneHCSetByType. Leftover rows receive value 0 so they
        // hide.
        int i = 0;
        int length = 0;
        if (list != null)
            length = list.Count;
        for (i = 0; i < length; i++)
        {
            if (i < items.Count)
            {
                T it = items[i];
                it.SetData(list[i], i, (UnitySingleton<DataManager>.Instance.dogzConfig.sshc.GetOneHCSetByType(list[i])));
            }
            else
            {
                T it = UnityEngine.Object.Instantiate(rowPrefab).GetComponent<T>();
                items.Add(it);
                it.transform.parent = pa;
                it.transform.localScale = Vector3.one;
                it.SetData(list[i], i, (UnitySingleton<DataManager>.Instance.dogzConfig.sshc.GetOneHCSetByType(list[i])));
            }
        }
        for (; i < items.Count; i++)
        {
            T it = items[i];
            it.SetData(0, i, (UnitySingleton<DataManager>.Instance.dogzConfig.sshc.GetOneHCSetByType(list[i])));
        }
    }

    void SetInstantiateInfo2<T>(GameObject rowPrefab, Transform pa, List<int> list, List<T> items) where T : UISSHC_Item_Base
    {
        // Works like SetInstantiateInfo1, except that each row's recipe is looked up by list ID in
        // the current ssHCSetting.
        int i = 0;
        int length = 0;
        if (list != null)
            length = list.Count;
        for (i = 0; i < length; i++)
        {
            if (i < items.Count)
            {
                T it = items[i];
                it.SetData(list[i], i, ssHCSetting.GetOneHCInfoByListID(list[i]));
            }
            else
            {
                T it = UnityEngine.Object.Instantiate(rowPrefab).GetComponent<T>();
                items.Add(it);
                it.transform.parent = pa;
                it.transform.localScale = Vector3.one;
                it.SetData(list[i], i, ssHCSetting.GetOneHCInfoByListID(list[i]));
            }
        }
        for (; i < items.Count; i++)
        {
            T it = items[i];
            // Leftover rows get value 0, and SetData hides them because the info is null or the
            // value is not positive.
            it.SetData(0, i, ssHCSetting.GetOneHCInfoByListID(0));
        }
    }

    /// <summary>
    /// 获得Transform
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="list"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    Transform GetTran<T>(List<T> list, int value) where T : UISSHC_Item_Base
    {
        // Returns the first row whose value matches. With value 0 it may return a hidden row, but
        // the callers then hide the marker because the value is not positive.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].value == value)
            {
                T it = list[i];
                return it.transform;
            }
        }
        return null;
    }

    /// <summary>
    /// 点击类型事件
    /// </summary>
    public void _OnClickType(UISSHC_Item_Base item)
    {
        // Clicking the open type again collapses it: both selections reset and CheckBiG makes the
        // next FixedUpdate clear the slots.
        if (type == item.value)
        {
            type = 0;
            subtype = 0;
            CheckBiG = true;
        }
        else
            type = item.value;
        // SelectTypeList always leaves subtype at 0, because SelectSubList(0) sets 0 on either
        // branch.
        SelectTypeList();
        ChcekItem();
    }
    /// <summary>
    /// 点击的列表事件
    /// </summary>
    public void _OnClickSubType(UISSHC_Item_Base item)
    {
        // Clicking the chosen recipe again empties the slots and deselects it.
        if (subtype == item.value)
        {
            SetEmptyGoods();
            subtype = 0;
        }
        else
        {
            subtype = item.value;
            SetGoodsIndex(subtype);
        }
        ChcekItem();
    }

    /// <summary>
    /// 选定类型
    /// </summary>
    public static void SelectTypeList()
    {
        UIEvent.UpdateEvent(UI_ID_NAME.UIshenshou, MyUIEvent.UISSHC_UpdateType);
        SelectSubList(0);
    }

    /// <summary>
    /// 选定装备
    /// </summary>
    /// <param name="_type"></param>
    public static void SelectSubList(int _type)
    {
        // Toggle: passing the current id again gives 0.
        if (subtype == _type)
        {
            subtype = 0;
        }
        else
            subtype = _type;
        UIEvent.UpdateEvent(UI_ID_NAME.UIshenshou, MyUIEvent.UISSHC_UpdateGoods);

    }
    /// <summary>
    /// 获取已加锁的装备
    /// </summary>
    /// <returns></returns>
    public List<uint> GetNeedLockGoodsByID(List<uint> list)
    {
        List<uint> lockList = new List<uint>();
        for (int i = 0; i < list.Count; i++)
        {
            if (1 == UnitySingleton<GoodsManager>.Instance.GetGoods((int)list[i]).isSafeLcok)
            {
                lockList.Add(list[i]);
            }
        }
        if (lockList.Count > 0)
            return lockList;
        // Returns null instead of an empty list when nothing is locked; the compose handler tests
        // for null.
        return null;
    }
    /// <summary>
    /// 点击按钮全局事件
    /// </summary>
    /// <param name="name"></param>
    public void _OnClick(string name)
    {
        switch(name)
        {
            case "Btn_DZ":
                // When the safety flag is 1 and any placed equipment is locked, the unlock screen
                // opens instead of composing.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && GetNeedLockGoodsByID(UpGoodList) != null)
                {
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);

                    break;
                }
                if (type == 0)
                    return;
                if (sshcInfo == null || sshcInfo.equipID == 0)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(123465));
                    return;
                }
                if (!bHaveMakeGoods)
                {
                    UnitySingleton<UIManager>.Instance.ShowNoGoodTip(sshcInfo.sshcgood.ngdID);
                    return;
                }
                if (!bCanMeke)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531717));
                    return;
                }
                MSGC2S_MA_COMPOSE ssCompos = new MSGC2S_MA_COMPOSE();
                ssCompos.listid = sshcInfo.id;
                // nEqID is allocated only when equipment is placed; otherwise num is 0 and nEqID
                // is left unassigned.
                if (UpGoodList.Count > 0)
                {
                    ssCompos.num = UpGoodList.Count;
                    ssCompos.nEqID = new uint[ssCompos.num];
                    for (int i = 0; i < UpGoodList.Count; i++)
                    {
                        ssCompos.nEqID[i] = UpGoodList[i];
                    }
                }
                else
                    ssCompos.num = 0;

                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(ssCompos));
                break;
            case "Btn_OneKeyIn":// 一键放入
                if (type == 0)
                    return;
                if (subtype == 0)
                    return;
               
                if (sshcInfo == null || sshcInfo.equipID == 0)
                {
                    
                    return;
                }
                OneKeyPutIn();
                break;
            case "Btn_Help":
                if (sshcInfo == null)
                    return;
                if (sshcInfo.equipID == 0)
                {

                    return;
                }
                UnitySingleton<UIManager>.Instance.ShowHelp(sshcInfo.sshcgood.helpID, 100242);
                break;
        }
    }
    #endregion
    private void FixedUpdate()
    {
        // Order matters: placing equipment sets bRefreshRatio, so the rate check later in the same
        // tick already counts the new piece.
        if (CheckBiG)
        {
            SetEmptyGoods();
            CheckBiG = false;
        }

        if (bHideMe)
        {
            
            bHideMe = false;
            if (uisshcEq.gameObject.activeSelf)
                uisshcEq.Hide();
        }
        if (bPutInGoods)
        {
           
            PutEquipIn();
            bPutInGoods = false;
        }
        if (bRefreshRatio)
        {
            
            SetRatioSHow();
            bRefreshRatio = false;
        }
        if (bShowPut)
        {
            uisshcEq.ShowData();
            bShowPut = false;
        }
        if (equMakeResult > -1)
        {
            // Reloads the current recipe after a server result, which clears the placed IDs and
            // resets the slots.
            SetGoodsIndex(subtype);
            if (equMakeResult == 0)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(160047));
              
            }
            else if (equMakeResult == 1)
            {
                // Turning the effect off and then on restarts it even while it is still active.
                objEffect.SetActive(false);
                objEffect.SetActive(true);
                
            }
            equMakeResult = -1;
        }
    }
    public static bool bHideMe = false;
    #region UI展示相关
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Hide()
    {
        // SetEmptyGoods uses references cached by Init, so it runs only after Init.
        if (bInit)
            SetEmptyGoods();
        // Sets subtype to 0 and raises the goods update, so the recipe menu rebuilds the next time
        // Update runs.
        SelectSubList(0);
        type = 0;
        subtype = 0;
        UpGoodList.Clear();
        gameObject.SetActive(false);
    }
    #endregion


    #region 操作变量
    /*数据操作*/
    public static bool bPutInGoods = false;
    /// <summary>
    /// Pending placement: the 1-based slot and the equipment that PutEquipIn will use.
    /// </summary>
    static int operaPos = 0;
    static SSEquipServer oGood;
    #endregion
}
