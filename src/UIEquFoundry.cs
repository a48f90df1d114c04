/*
 * Runs an equipment forging window: a three-level menu of type, subtype and goods on the left, a
 * row of position buttons, up to three equipment slots, a material slot, a result slot and a
 * success-rate label. The selections live in static fields, so static entry points called by item
 * buttons and other windows can change them. Each change raises a UIEvent whose handler,
 * registered in InitEvent, rebuilds that level and resets the levels below it. Other static flags
 * set from outside (put-in, ratio refresh, show list, hide, forge result) are consumed once per
 * FixedUpdate on this instance. The forge button checks locks, material and slots, then sends the
 * chosen equipment IDs and result item ID to the server, whose answer comes back through
 * equMakeResult.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIEquFoundry : UIWindow
{
	const int NONEED = 4;  //没有消耗材料的情况
	const int UPNEED = 3;  //需要升级的装备数量
	
	GameObject objMakeEffect;

	/// <summary>
	/// Placeholder objects shown when a slot has nothing to display; index 0 belongs to the
	/// material slot and is toggled by SetGoodsIndex.
	/// </summary>
	GameObject[] noNeedList = new GameObject[NONEED];
	Item_FoundryUp[] upGoodsList = new Item_FoundryUp[UPNEED];  //需要升级的装备数量----未填充物品的框
	Item_Good mustNeedGoods;  //消耗材料
	Item_Good resultGoods;    //合成物
	UILabel labSuccess;       //概率标签

	UIPanel panelPos;
	UIGrid gridPos;
	GameObject item_Pos;
	Transform posCheck;		//激活不能删除
	GameObject posFrame;		//框架

	UIEquFouPut uiEquFouPut;

	GameObject btnOneKeyIn;
	GameObject btnDZ;
	GameObject btnHelp;
	UILabel labBtn_DZ;
	UILabel labTip;
	UILabel labList;

	Transform ck1;
	Transform ck2;
    Transform ck3;
	
	UITable uiTab1;
	UITable uiTab2;

    /// <summary>
    /// Button instances for each menu level. They are reused and grow on demand, never shrink, so
    /// their order matches the index given to SetData.
    /// </summary>
    List<UIEqu_Item_Type> item_type = new List<UIEqu_Item_Type>();
    List<UIEqu_Item_SubType> item_subtype = new List<UIEqu_Item_SubType>();
    List<UIEqu_Item_Goods> item_goods = new List<UIEqu_Item_Goods>();
    Transform Tween;
    bool bInit = false;

    bool bHaveMakeGoods = false;	//消耗物是否足够
    bool bCanMeke = false;			//是否符合打造数值
    
	GameObject obj_it;
	GameObject obj_sub;
	GameObject obj_goods;
	
    /// <summary>
    /// Set by ShowPutList and consumed in FixedUpdate, which then calls uiEquFouPut.ShowData once.
    /// </summary>
    static bool bShowPut = false;
    public static int equMakeResult = -1;   //装备打造结果反馈  -1为初始值

    /// <summary>
    /// Config objects for the selected type, subtype, goods and position. Later handlers read these
    /// statics, so each level must be resolved before the one below it.
    /// </summary>
    static EquFComposetype currTypeInfo = null;
    static EquFUISetting currFUISetting = null;
    static UISettingChild currChildui = null;
    static EquFComposeInfo currFCInfo = null;

    /// <summary>
    /// Raised by SelectType so the next FixedUpdate resets the right-hand panel for the new type.
    /// </summary>
    static bool CheckBiG = false;

    /// <summary>
    /// Selected ids for the three menu levels; 0 means nothing is selected at that level. Hide
    /// resets all three.
    /// </summary>
    static int type = 0;
    static int subtype = 0;
    static int childtype = 0;
    /// <summary>
    /// Last position id accepted by SetGoodsIndex. Hide does not clear it, so UpdateOneGoods can
    /// reselect the same position after a refresh.
    /// </summary>
    static int currChoicePos = 0;

    /// <summary>
    /// Cached id lists. type_list is loaded only once and then kept across windows; sub_list and
    /// goods_list are reloaded on every refresh.
    /// </summary>
    static List<int> type_list = null;
    static List<int> sub_list  = null;
    static List<int> goods_list = null;

    /// <summary>
    /// IDs of equipment placed in the slots, without duplicates when added through AddUpGood. It is
    /// sent as-is in the forge request.
    /// </summary>
    public static List<uint> UpGoodList = new List<uint>();
    /// <summary>
    /// Slot number (1-based) and goods handed over by PutInGoodsByPos, applied in FixedUpdate by
    /// PutEquipIn.
    /// </summary>
    static int operaPos = 0;
    static Goods oGood = null;
	MyCompose mycompose;

    public static bool bPutInGoods = false;

    public static bool bRefreshRatio = false;  //刷新打造 成功率

    /// <summary>
    /// Set from outside to close the equipment chooser on the next FixedUpdate if it is open.
    /// </summary>
    public static bool bHideMe = false;

    //operaPos pos的格子 这是操作的格子，oGood，操作的装备
    public static void ShowPutList(List<Goods> GoodsList, int pos)
    {
        // The list and slot are written into UIEquFouPut's statics first; the flag raised
        // afterwards makes FixedUpdate call ShowData with them.
        bShowPut = false;
        UIEquFouPut.showList = GoodsList;
        UIEquFouPut.itemPos = pos;
        bShowPut = true;
    }

    public static UISettingChild CurrChildSetInfo
    {
        get { return currChildui; }
    }

    //-------------------初始化 默认设置
    void InitComponent()
    {
        // Awake and every event handler call this, so the lookups below run once per instance no
        // matter which comes first.
        if (bInit) { return; }
        bInit = true;

        for (int i=0; i<NONEED; i++)
        {
			// Looks up children by path, e.g. i = 0 gives "noNeed/noNeed1". A renamed child in the
			// prefab makes FindChild return null and the following .gameObject throws.
			noNeedList[i] = transform.FindChild("noNeed/noNeed"+(i+1).ToString()).gameObject;
		}

        mustNeedGoods = transform.FindChild("MustNeedGoods").GetComponent<Item_Good>();
        resultGoods = transform.FindChild("ResultGoods").GetComponent<Item_Good>();
        for (int i = 0; i < UPNEED; i++)
        {
            upGoodsList[i] = transform.FindChild("UpGoods/ItemN"+(i+1).ToString()).GetComponent<Item_FoundryUp>();
            // Slots are numbered from 1, matching the pos passed to PutInGoodsByPos and the
            // operaPos - 1 index in PutEquipIn.
            upGoodsList[i].IntPos(i + 1);
        }
        labSuccess = transform.FindChild("LabSuccess").GetComponent<UILabel>();

        panelPos = transform.FindChild("PanelPos").GetComponent<UIPanel>();
        gridPos = panelPos.transform.FindChild("Grid").GetComponent<UIGrid>();
        item_Pos = panelPos.transform.FindChild("Item_Btn").gameObject;
        posCheck = transform.FindChild("PosCheck");
        posFrame = transform.FindChild("PosFrame").gameObject;

        uiEquFouPut = transform.FindChild("UIChoseEquip").GetComponent<UIEquFouPut>();
        
        labBtn_DZ = transform.FindChild("Btn_DZ/Lab").GetComponent<UILabel>();
        labTip = transform.FindChild("LabTip").GetComponent<UILabel>();
        labList = transform.FindChild("LabList").GetComponent<UILabel>();

		btnOneKeyIn = transform.FindChild("Btn_OneKeyIn").gameObject;
		btnDZ = transform.FindChild("Btn_DZ").gameObject;
		btnHelp = transform.FindChild("Btn_Help").gameObject;

        ck1 = transform.FindChild("BtnList/Tabel/ck");
        ck2 = transform.FindChild("PanelGoods/ck1");
        ck3 = transform.FindChild("PanelGoods/ck2");
        
        uiTab1 = transform.FindChild("BtnList/Tabel").GetComponent<UITable>();
        uiTab2 = transform.FindChild("PanelGoods/Tabel").GetComponent<UITable>();
        
        obj_it = transform.FindChild("BtnList/Tabel/btn1").gameObject;
        obj_sub = transform.FindChild("PanelGoods/b1").gameObject;
        obj_goods = transform.FindChild("PanelGoods/b2").gameObject;
        Tween = transform.FindChild("PanelGoods/Tween");

        objMakeEffect = transform.FindChild("ef_wingmix").gameObject;

        // type is static; if a previous window left it at 0 (for example after Hide), the first
        // type is selected by default.
        if (type == 0)
        {
            type = 1;    //默认类型
        }
        // Needs every reference found above and the default type, because it shows buttons and
        // texts according to type.
        SetOriginalData();
        InitEvent();
    }

    void Awake()
    {
        InitComponent();
    }

    void Update()
    {
        // Runs the handlers for this window's events that were raised through UIEvent.UpdateEvent.
        UIEvent.DoEvent(UI_ID_NAME.UIEquFoundry);   //始终检测事件
        //打造界面上的各种事件在这里
    }

    public void InitEvent()
    {
        //初始化事件，并给事件设置一个委托对象
        UIEvent.InitEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateType, mUpdateType);
        // Each event id is bound to the handler that rebuilds one level: type list, subtype list,
        // goods list and the right-hand goods panel.
        UIEvent.InitEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateSubType, UpdateSubType);
        UIEvent.InitEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateGoodsList, UpdateGoodsList);
        UIEvent.InitEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateOneGoods, UpdateOneGoods);

        //-----------初始化刷新左侧库列表
        OnInit();
        //------------重刷二级库列表
        UIEvent.UpdateEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateSubType);
        // Refreshes the levels top-down, because each handler reads the static config the previous
        // one stored.
        UIEvent.UpdateEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateGoodsList);
        UIEvent.UpdateEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateOneGoods);
    }

    public static void OnInit()
    {
        UIEvent.UpdateEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateType);
    }

    //选择类型 相应的函数代码在下边
    public static void SelectType(int _type)
    {
        // Clicking the type already selected does nothing, so its subtype list is not rebuilt.
        if (type == _type) { return; } //比对类型，相同直接返回
        type = _type;
        //******************************************************************
        CheckBiG = true;
        //******************************************************************
        UIEvent.UpdateEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateSubType);
        // Passing 0 collapses the subtype level and, through SelectSubType, clears the goods level
        // as well.
        SelectSubType(0);
    }

    public static void SelectSubType(int _subtype)  //SubType设置
    {
        // Clicking the open subtype again toggles it shut by setting subtype to 0; a request for 0
        // while already 0 changes nothing and raises no event.
        if (subtype == _subtype)
        {
            if (_subtype == 0) { return; }
            subtype = 0;    //如果为true，则大分类设为空
        }
        else
        {
            subtype = _subtype;
        }
        UIEvent.UpdateEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateGoodsList);

        // Any subtype change, including the collapse, clears the goods selection below it.
        SelectGoods(0);
    }

    public static void SelectGoods(int _goodsid)  //Goods设置
    {
        // Repeated selection of the same goods is ignored, so the right-hand panel is not reset on
        // a double click.
        if (_goodsid == childtype) { return; }
        childtype = _goodsid;
        UIEvent.UpdateEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateOneGoods);
    }

    //--------------------------刷新左侧库列表
    void mUpdateType()   //点击父物体被调用的方法 UIEqu_Item_Type 的函数调用这里
    {
        InitComponent();
        //设置子物体的数量，然后刷新全部库， 三个参数  子物体 父物体 列表

        //刷新主菜单，获取全部主菜单
        if (type_list == null)
        {
            // Loaded on the first call only; later refreshes reuse the static list.
            type_list = UnitySingleton<DataManager>.Instance.xmlEquFoundry.typeList();
        }

        // Type buttons get their config from GetEuqFComposeBuyType for each id; uiTab1 then lays
        // them out again.
        SetInstantiateInfo1<UIEqu_Item_Type>(obj_it, uiTab1.transform, type_list, item_type);  //内存中的item_type list 放到这里设置
        uiTab1.Reposition();
    }

    //刷新按钮下子集 ----------类似UpdateGoodsList()
    void UpdateSubType()     //点击小按钮被调用的方法  按钮上的Lab，和父物体下的子集
    {
        InitComponent();

        // With no type (0), sub_list is null and all existing subtype buttons are reset to value
        // 0. If the type has no config, the method returns before touching the buttons.
        if (type > 0)
        {
            currTypeInfo = UnitySingleton<DataManager>.Instance.GetEuqFComposeBuyType(type);
            if (currTypeInfo == null) { return; }
            if (currTypeInfo.Type == 0) { return; }
            sub_list = currTypeInfo.curSubtype();
        }
        else
        {
            sub_list = null;
        }

        //如果没有，则为null
        SetInstantiateInfo2<UIEqu_Item_SubType>(obj_sub, uiTab2.transform, sub_list, item_subtype);  //内存中的item_subtype list 放到这里设置

        uiTab2.Reposition();

        // Moves the highlight ck1 onto the button whose value equals the current type, and hides
        // it when type is 0.
        SetSelectSprite(ck1, GetTran(item_type, type), type);
    }

    //刷新库单个装备打造集  ------------类似UpdateType()
    void UpdateGoodsList()      //点击子级被调用的方法  父物体下的子集点击
    {
        InitComponent();

        // Both levels must be chosen. Otherwise goods_list is null and SetInstantiateInfo3 resets
        // every goods button, which then reads currFUISetting from an earlier selection.
        if (subtype > 0 && type > 0)
        {
            currFUISetting = UnitySingleton<DataManager>.Instance.GetEuqUISettingInfo(type, subtype);  //打造播放的界面集合 typeframe
            if (currFUISetting == null) { return; }
            if (currFUISetting.Type == 0) { return; }
            goods_list = UnitySingleton<DataManager>.Instance.GetEuqUISettingChildList(type, subtype);
        }
        else
        {
            goods_list = null;
        }

        SetInstantiateInfo3<UIEqu_Item_Goods>(obj_goods, Tween, goods_list, item_goods);

        // Finds the subtype button just selected; its UIPlayTween is used to expand or collapse
        // the goods list under it.
        Transform tr = GetTran(item_subtype, subtype);  // UIEqu_Item_SubType的实例集合
        if (tr != null)
        {
            UIPlayTween pt = tr.GetComponent<UIPlayTween>();
            pt.resetOnPlay = true;
            if (subtype > 0)
            {
                // The goods container Tween is moved under the selected subtype button, so the
                // goods list opens beneath that entry.
                Tween.parent = tr;
                Tween.localPosition = Vector3.zero;
                pt.Play(true);
            }
            else
            {
                pt.Play(false);
            }
        }

        // The goods container stays hidden while no subtype is open.
        Tween.gameObject.SetActive(subtype > 0);

        SetSelectSprite(ck2, tr, subtype);

        uiTab2.Reposition();
    }

    //动态刷新按钮下子集
    void SetInstantiateInfo1<T>(GameObject obj, Transform pa, List<int> list, List<T> items)
        where T : UIEqu_Item_Base			//泛型方法
    {
        // Fills items from list, reusing existing instances first. For example, with 3 ids and 5
        // items, items 0-2 get the ids and items 3-4 get value 0. With 5 ids and 2 items, 3 copies
        // of obj are created under pa.
        int i = 0;
        int count = 0;
        if (list != null) { count = list.Count; }
        for (i = 0; i < count; ++i)
        {
            if (i < items.Count)
            {
                T item = items[i];
                // Type buttons get their config straight from DataManager by type id.
                item.SetData(list[i], i, UnitySingleton<DataManager>.Instance.GetEuqFComposeBuyType(list[i]));
            }
            else
            {
                // The template needs a component of type T, or GetComponent returns null and the
                // next line throws.
                T Item = Instantiate(obj).GetComponent<T>();
                items.Add(Item);       //每个生成的按钮包含在items中
                Item.transform.parent = pa;
                Item.transform.localScale = Vector3.one;
                Item.SetData(list[i], i, UnitySingleton<DataManager>.Instance.GetEuqFComposeBuyType(list[i]));
            }
        }

        //设置类型
        for (; i < items.Count; ++i)
        {
            T item = items[i];
            item.SetData(0, i, UnitySingleton<DataManager>.Instance.GetEuqFComposeBuyType(0));
        }
    }

    //动态刷新按钮下子集和打造集
    void SetInstantiateInfo2<T>(GameObject obj, Transform pa, List<int> list, List<T> items)
        where T : UIEqu_Item_Base
    {
        // Same reuse pattern as SetInstantiateInfo1, but the config comes from currTypeInfo, so
        // UpdateSubType must store it before calling.
        int i = 0;
        int count = 0;
        if (list != null) { count = list.Count; }
        for (i = 0; i < count; ++i)
        {
            if (i < items.Count)
            {
                T item = items[i];
                item.SetData(list[i], i, currTypeInfo.GetUISettingByType(list[i]));  //打造界面 displaystring判定
            }
            else
            {
                T Item = Instantiate(obj).GetComponent<T>();
                items.Add(Item);
                Item.transform.parent = pa;
                Item.transform.localScale = Vector3.one;
                Item.SetData(list[i], i, currTypeInfo.GetUISettingByType(list[i]));
            }
        }

        //设置类型
        for (; i < items.Count; ++i)
        {
            T item = items[i];
            item.SetData(0, i, currTypeInfo.GetUISettingByType(0));
        }
    }

    void SetInstantiateInfo3<T>(GameObject obj, Transform pa, List<int> list, List<T> items)
        where T : UIEqu_Item_Base
    {
        // Same reuse pattern again, with config from currFUISetting, which UpdateGoodsList must
        // store first.
        int i = 0;
        int count = 0;
        if (list != null) { count = list.Count; }
        for (i = 0; i < count; ++i)
        {
            if (i < items.Count)
            {
                T item = items[i];
                item.SetData(list[i], i, currFUISetting.GetUISettingChildByType(list[i]));  //主界面的打造 displaystring判定
            }
            else
            {
                T Item = Instantiate(obj).GetComponent<T>();
                items.Add(Item);
                Item.transform.parent = pa;
                Item.transform.localScale = Vector3.one;
                Item.SetData(list[i], i, currFUISetting.GetUISettingChildByType(list[i]));
            }
        }

        //设置类型
        for (; i < items.Count; ++i)
        {
            T item = items[i];
            item.SetData(0, i, currFUISetting.GetUISettingChildByType(0));
        }
    }
    //-------------------------------

    //针对player的消耗品数据收集，再刷新到右侧物品显示处
    void UpdateOneGoods()   //设置和判定合成类型
    {
        InitComponent();

        // Needs the subtype config stored by UpdateGoodsList; without it the panel is left as it
        // was.
        if (currFUISetting == null) { return; }
        if (currFUISetting.Type == 0) { return; }

        if (childtype > 0)
        {
            currChildui = currFUISetting.GetUISettingChildByType(childtype);  //按钮在资源表中配置的
            if (currChildui == null) { return; }
            if (currChildui.Type == 0) { return; }

            // The position bar is only built when the goods has several positions and several
            // compose entries. A single position goes straight to SetGoodsIndex below.
            if (currChildui.PosList.Count > 1)
            {
                if (currChildui.equFComposeList.Count > 1)   //1个物品是不刷新的
                {
                    List<int> list = currChildui.PosList;
                    // First build: one button per position id, labelled by _GetLabByPos and named
                    // "Pos_<id>" so _OnClick can read the id back from the name.
                    if (gridPos.transform.childCount == 0)
                    {
                        for (int i = 0; i < list.Count; i++)
                        {
                            Transform tr = Instantiate(item_Pos).transform;
                            tr.parent = gridPos.transform;
                            tr.localScale = Vector3.one;
                            tr.FindChild("Label").GetComponent<UILabel>().text = _GetLabByPos(list[i]);  //Label
                            tr.name = "Pos_" + list[i].ToString();
                            tr.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        // Later builds reuse the grid children. For example, with 6 positions and
                        // 4 children, 2 are added; with 3 positions and 6 children, children 3-5
                        // are hidden. The new ones are labelled and named by the loop below.
                        int dValue = list.Count - gridPos.transform.childCount;
                        if (dValue > 0)		//如果已经实例化的按钮小于了提供的按钮
                        {
                            for (int i = 0; i < dValue; i++)
                            {
                                Transform tr = Instantiate(item_Pos).transform;
                                tr.parent = gridPos.transform;
                                tr.localScale = Vector3.one;
                                tr.gameObject.SetActive(true);			//所以让它显示
                            }
                        }

                        for (int i = 0; i < gridPos.transform.childCount; i++)
                        {
                            if (i < list.Count)
                            {
                                gridPos.transform.GetChild(i).FindChild("Label").GetComponent<UILabel>().text = _GetLabByPos(list[i]);  //Label
                                gridPos.transform.GetChild(i).name = "Pos_" + list[i].ToString();
                                gridPos.transform.GetChild(i).gameObject.SetActive(true);
                            }
                            else
                            {
                                gridPos.transform.GetChild(i).gameObject.SetActive(false);
                            }
                        }
                    }

                    //再设置Panel的数值，让它自动居中
                    panelPos.transform.localPosition = new Vector3(58f, 252f, 0f);
                    panelPos.clipOffset = Vector2.zero;
                    gridPos.transform.localPosition = new Vector3(-453.5f, 11f, 0f);
                    item_Pos.transform.parent = panelPos.transform.GetChild(0);		//Pos设置给panel
                    item_Pos.transform.localPosition = Vector3.zero;
                    item_Pos.transform.localScale = Vector3.one;
                    // Shows the position panel, the selection frame and the highlight that
                    // SetOriginalData hides.
                    SetOriginalPos(true);
                    gridPos.repositionNow = true;

                    //能上能出位置的选择位置
                    if (currChoicePos != 0)
                    {
                        List<int> listss = currChildui.PosList;
                        int choseIndex = -1;              //找出位置id在当前posList中的位置 所以叫choseIndex

                        // Looks for the remembered position in the new list; if it appears more
                        // than once, the last match wins.
                        for (int i = 0; i < listss.Count; i++)
                        {
                            if (listss[i] == currChoicePos)
                            {
                                choseIndex = i;
                            }
                        }

                        if (choseIndex == -1)   //没有找到——Posid不匹配
                        {
                            //未找到则选择第一个位置
                            SetPosCheckShow(gridPos.transform.GetChild(0));
                            // The remembered position is not offered by this goods, so the first
                            // position is selected and the bar is scrolled back to the start.
                            SetGoodsIndex(currChildui.PosList[0]);
                            panelPos.transform.localPosition = new Vector3(58f, 252f, 0f);
                            panelPos.clipOffset = Vector2.zero;	//回归默认值
                        }
                        else
                        {
                            //找到并设置选择框值
                            SetPosCheckShow(gridPos.transform.GetChild(choseIndex));    //设置选中效果
                            SetGoodsIndex(currChoicePos);     //设置该位置的装备效果
                            //这边来个锁定较大位置的判定，用于向左侧移动
                            int panelIndexChange = choseIndex + 1 - 5;      //也就是实际位置 -（4+1） =
                            if (panelIndexChange > 0)
                            {
                                panelPos.transform.localPosition = new Vector3(58f - 151.5f * panelIndexChange, 252f, 0f);
                                panelPos.clipOffset = new Vector2(151.5f * panelIndexChange, 0f);
                            }
                            else
                            {
                                panelPos.transform.localPosition = new Vector3(58f, 252f, 0f);
                                panelPos.clipOffset = Vector2.zero;   //回归默认值
                            }
                        }
                        listss = null;
                        choseIndex = -1;
                    }
                    else
                    {
                        //默认起始自己，变化时影响道具栏
                        SetPosCheckShow(gridPos.transform.GetChild(0));
                        SetGoodsIndex(currChildui.PosList[0]);      //设置该位置装备的显示效果
                        panelPos.transform.localPosition = new Vector3(58f, 252f, 0f);
                        panelPos.clipOffset = Vector2.zero;
                    }
                }
            }
            else if (currChildui.PosList.Count == 1)  //只有一个指定位置
            {
                SetOriginalPos(false);
                SetGoodsIndex(currChildui.PosList[0]);
            }
            else
            {
                SetOriginalPos(false);
            }
        }
        else
        {
            // With no goods selected, the forge state is cleared and the right panel goes back to
            // its empty layout.
            currFCInfo = null;
            bCanMeke = false;
            UpGoodList.Clear();
            SetOriginalData();
        }
        // Highlights the goods button with the current childtype, or hides the highlight when
        // childtype is 0.
        SetSelectSprite(ck3, GetTran(item_goods, childtype), childtype);
    }

    //设置选择框效果
    void SetPosCheckShow(Transform tr)
    {
        // The highlight is reparented rather than copied, so only one position appears selected at
        // a time.
        posCheck.parent = tr;
        posCheck.localPosition = new Vector3(0f, 5f, 0f);
        posCheck.localScale = Vector3.one;
        posCheck.gameObject.SetActive(true);
    }

    //选择框发亮效果设置
    void SetSelectSprite(Transform spr, Transform pa, int value)
    {
        // Reparents the highlight spr under the chosen button and shows it only for a positive
        // value, so a value of 0 hides it even when a button is found.
        if (spr != null && pa != null)
        {
            spr.parent = pa;
            spr.localPosition = Vector3.zero;
            spr.localScale = Vector3.one;
            spr.gameObject.SetActive(value > 0);
        }
        else
        {
            spr.gameObject.SetActive(false);
        }
    }

    //获取选中的值索引
    Transform GetTran<T>(List<T> list, int value)
        where T : UIEqu_Item_Base
    {
        // Returns the first instance whose value matches. The reset entries carry value 0, so
        // looking up 0 can return one of them.
        for (int i = 0; i < list.Count; i++)  //list
        {
            if (list[i].value == value)
            {
                T item = list[i];
                return item.transform;		//从实例化的item中取transform
            }
        }
        return null;
    }

    //经由Tabel内集合按钮调用的方法
    public void _OnClickType(UIEqu_Item_Base item)
    {
        SelectType(item.value);
    }

    public void _OnClickSubType(UIEqu_Item_Base item)
    {
        SelectSubType(item.value);
    }

    public void _OnClickGoods(UIEqu_Item_Base item)
    {
        SelectGoods(item.value);
    }

    //只传入SetGoodsIndex方法的值
    void SetGoodsIndex(int pos)
    {
        // Resolves the compose entry for a position and fills the material, result and slot
        // widgets. It returns early, leaving currChoicePos as it was, if the config has no entry
        // or no result item for that position.
        if (currChildui == null) { return; }
        if (currChildui.Type == 0) { return; }

        currFCInfo = currChildui.GetEquFComposeByPos(pos);
        if (currFCInfo == null) { return; }
        if (currFCInfo.ResultItems == 0) { return; }
        currChoicePos = pos;   //点击pos按钮后，该需要计数关联值
        if (currFCInfo.goodsindex != 0)
        {
            // Shows the required count next to the amount the player owns, using the same
            // GetSameGoodsNum count that SetRatioSHow checks.
            mustNeedGoods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(currFCInfo.goodsindex), currFCInfo.goodsnum, false);
            mustNeedGoods.SetNumShow(currFCInfo.goodsnum, (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(currFCInfo.goodsindex));
            noNeedList[0].SetActive(false);
        }
        else
        {
            noNeedList[0].SetActive(true);
            mustNeedGoods.gameObject.SetActive(false);
        }

        resultGoods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(currFCInfo.ResultItems), 0, false);    //显示合成物
        // Changing position empties the slot list. Slots up to equipCount are shown empty and the
        // rest locked; for example, equipCount 2 leaves slots 1 and 2 empty and slot 3 locked.
        UpGoodList.Clear();
        for (int i = 0; i < UPNEED; i++)
        {
            if (i + 1 > currChildui.equipCount)
            {
                upGoodsList[i].ShowLock();
            }
            else
            {
                upGoodsList[i].ShowEmpty();
            }
        }

        // The success rate is recomputed on the next FixedUpdate.
        bRefreshRatio = true;
    }

    /// <summary>
    /// Static so a slot can drop its equipment from outside; the rate is refreshed even when the ID
    /// was not in the list.
    /// </summary>
    public static void DelUpGood(uint goodID)
    {
        if (UpGoodList.Contains(goodID))
        {
            UpGoodList.Remove(goodID);
        }
        bRefreshRatio = true;
    }

    /// <summary>
    /// Sets the two flags the forge button checks. bHaveMakeGoods is true when no material is
    /// needed or the player owns at least goodsnum. bCanMeke is true only when every required slot
    /// holds equipment of the configured colour and step.
    /// </summary>
    void SetRatioSHow()
    {
        if (currChildui == null) { return; }
        if (currChildui.Type == 0) { return; }
        if (currFCInfo == null) { return; }
        if (currFCInfo.ResultItems == 0) { return; }

        bHaveMakeGoods = true;	//消耗物是否足够
        bCanMeke = false;

        
        if (currFCInfo.goodsindex > 0)
        {
            bHaveMakeGoods = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(currFCInfo.goodsindex) >= currFCInfo.goodsnum;
        }

        int countUpItem = 0;
        if (bHaveMakeGoods)
        {
            // Only the first equipCount slots are checked. For example, with equipCount 2, both of
            // slots 1 and 2 must match equipColor and equipStep, and slot 3 is ignored.
            for (int i = 0; i < currChildui.equipCount; i++)   //从表格中提取的可以继续添加装备的数量
            {
                if (upGoodsList[i].GoodQuality == currChildui.equipColor && upGoodsList[i].GoodStepLv == currChildui.equipStep)
                {
                    countUpItem++;
                }
            }
        
        //-------------------
        if (countUpItem == currChildui.equipCount)
        {
            bCanMeke = true;
        }
        
        //搜集好数据，而后面板刷新值是相同的
        countUpItem = 0;
        }
        
        //再刷新这里
        if (bCanMeke)
        {
            //成功率为配置值除以100
            labSuccess.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501701), (float)currFCInfo.Property / 100);
        }
        else
        {
            labSuccess.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501701), 0);
        }
        btnHelp.SetActive(true);
    }

	string _GetLabByPos(int pos)
    {
        // Only position ids 1 to 12 have a name; id 3 maps to string 501252. Any other id gives an
        // empty label.
        if (pos>0 && pos<13)
        {
			return UnitySingleton<DataManager>.Instance.GetString(501250+pos-1);   //勾玉前端的名称
        }
        return string.Empty;
    }
    //还原数据，UI第一次打开和关闭时都会设置一下
    void SetOriginalData()
    {
        // The put-in and forge buttons appear only while a type is selected.
        btnOneKeyIn.SetActive(type != 0);    //按钮的类型设置
        btnDZ.SetActive(type != 0);   //按钮的类型设置
        SetOriginalPos(false);
        btnHelp.SetActive(false);

        // Types 1 and 2 each have their own button, tip, list and rate texts. Any other type
        // clears the texts but leaves the forge button label as it was.
        if (type == 1)
        {
            labBtn_DZ.text = UnitySingleton<DataManager>.Instance.GetString(531710); //按钮lab_DZ
            labTip.text = UnitySingleton<DataManager>.Instance.GetString(531703);
            labList.text = UnitySingleton<DataManager>.Instance.GetString(531704);
            labSuccess.text = UnitySingleton<DataManager>.Instance.GetString(531705);
        }
        else if (type == 2)
        {
            labBtn_DZ.text = UnitySingleton<DataManager>.Instance.GetString(531711);
            labTip.text = UnitySingleton<DataManager>.Instance.GetString(531707);
            labList.text = UnitySingleton<DataManager>.Instance.GetString(531708);
            labSuccess.text = UnitySingleton<DataManager>.Instance.GetString(531709);
        }
        else
        {
            labTip.text = string.Empty;
            labList.text = string.Empty;
            labSuccess.text = string.Empty;
        }

        for (int i = 0; i < NONEED; i++)
        {
            noNeedList[i].SetActive(true);
        }

        // Every slot starts locked until SetGoodsIndex unlocks up to equipCount.
        for (int i = 0; i < UPNEED; i++)
        {
            upGoodsList[i].ShowLock();
        }
        mustNeedGoods.gameObject.SetActive(false);
        resultGoods.gameObject.SetActive(false);
        uiEquFouPut.Hide();
    }

    void SetOriginalPos(bool bo)
    {
        // Shows or hides the position bar, its highlight and its frame together.
        panelPos.gameObject.SetActive(bo);
        posCheck.gameObject.SetActive(bo);
        posFrame.gameObject.SetActive(bo);
    }

    //-------------查找当前打造装备的消耗品生成方法-----------------
    public static void PutInGoodsByPos(Goods gs, int pos)
    {
        // Static hand-off from the chooser. FixedUpdate applies it through PutEquipIn on the next
        // tick.
        operaPos = pos;
        oGood = gs;
        bPutInGoods = true;
    }

    public void PutEquipIn()
    {
        // operaPos is 1-based, the value passed to IntPos for each slot.
        upGoodsList[operaPos - 1].SetGoods(oGood);
        AddUpGood(oGood.ID);
    }

    void AddUpGood(uint goodID)
    {
        // Duplicate IDs are ignored, but the rate is still refreshed.
        if (!UpGoodList.Contains(goodID))
        {
            UpGoodList.Add(goodID);
        }
        bRefreshRatio = true;
    }

    void OneKeyPutIn()
    {
        if (currChildui == null) { return; }         //若无获取子集则返回
        if (currChildui.Type == 0) { return; }       //若配置表中不匹配则返回
        // Nothing to do when the list already holds as many items as the goods requires.
        if (UpGoodList.Count >= currChildui.equipCount)	//已经放满
        {
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531716));
            return;
        }
                
        // Candidates come from the player's equipment, given the IDs already placed and the
        // current goods config.
        List<Goods> goodsList = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEqueFoundryList(UpGoodList, CurrChildSetInfo);
        int sucessTimes = 0;
        // Fills empty slots (quality and step both 0) in order with the next candidate, stopping
        // when candidates run out. For example, with equipCount 3, slot 1 already filled and 2
        // candidates, slots 2 and 3 are filled and sucessTimes is 2.
        for (int i = 0; i < currChildui.equipCount; i++)
        {
            if (goodsList.Count <= sucessTimes)
            {
                break;
            }
            
            if (upGoodsList[i].GoodQuality == 0 && upGoodsList[i].GoodStepLv == 0)
            {
                upGoodsList[i].SetGoods(goodsList[sucessTimes]);
                UpGoodList.Add(goodsList[sucessTimes].ID);
                sucessTimes++;
            }
        }

        if (sucessTimes == 0)
        {
            //操作失败
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531715));
        }

        bRefreshRatio = true;
    }

    public List<uint> GetNeedLockGoodsByID(List<uint> list)
    {
        // Collects the IDs whose goods is flagged as safe-locked (isSafeLcok == 1); an input with
        // no such goods gives an empty list.
        List<uint> newList = new List<uint>();
        for (int i = 0; i < list.Count; i++)
        {
            if (UnitySingleton<GoodsManager>.Instance.GetGoods((int)list[i]).isSafeLcok == 1)
            {
                newList.Add(list[i]);
            }
        }
        if (newList != null)
        {
            return newList;
        }
        return null;
    }
    //--------------------------------------------------------
    //设置各种按钮的事件响应===========================================-===
    public void _OnClick(string btnName)
    {
        //动态生成的pos按钮是根据PosList来生成的
        if (btnName.StartsWith("Pos_"))
        {
            int pos = 0;
            string[] posNames = btnName.Split('_');     //按钮名中带有pos值
            if (posNames.Length > 1)
            {
                int.TryParse(posNames[1], out pos);
                SetPosCheckShow(gridPos.transform.FindChild(btnName));
                SetGoodsIndex(pos);
            }
        }

        switch (btnName)
        {
            case "Btn_Help":        //帮助按钮
                if (currFCInfo == null) { return; }
                if (currFCInfo.ResultItems == 0) { return; }
                UnitySingleton<UIManager>.Instance.ShowHelp(currFCInfo.HelpIndex, 100242, NGUIText.Alignment.Left);
                break;
            case "Btn_OneKeyIn":       //一键投入按钮
                if (type == 0)
                { return; }
                if (currFCInfo == null || currFCInfo.ResultItems == 0)
                {
                    if (type == 1)
                    {
						UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531705));
                    }
                    else
                    {
						UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531709));
                    }
                    return;
                }
                OneKeyPutIn();
                break;

            case "Btn_DZ":      //打造按钮
                //如果玩家打开设置 并且确定有加锁道具时执行
                List<uint> lockedGoods = GetNeedLockGoodsByID(UpGoodList);
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1
                    && lockedGoods != null && lockedGoods.Count > 0)
                {
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                    return;
                }
                if (type == 0)
                { return; }
                if (currFCInfo == null || currFCInfo.ResultItems == 0)
                {
                    if (type == 1)
                    {
						UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531705));
                    }
                    else
                    {
						UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531709));
                    }
                    return;
                }

                //-------------------------
                if (!bHaveMakeGoods)
                {
					UnitySingleton<UIManager>.Instance.ShowNoGoodTip(currFCInfo.goodsindex, 0, null);
                    return;
                }
                if (!bCanMeke)
                {
					UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531717));
                    return;
                }

                MSGC2S_MISC_EQUIP_FOUNDRY send = new MSGC2S_MISC_EQUIP_FOUNDRY();  //发送放入的装备编号和合成物编号
                // The equipment array is created only when something was placed; with an empty
                // list only num = 0 is set.
                if (UpGoodList.Count > 0)
                {
                    send.num = (uint)UpGoodList.Count;
                    send.nEquipID = new uint[send.num];
                    for (int i = 0; i < UpGoodList.Count; i++)
                    {
                        send.nEquipID[i] = UpGoodList[i];
                    }
                }
                else
                {
                    send.num = 0;
                }

                send.resultItemID = (uint)currFCInfo.ResultItems;
                // The server's answer is expected back through equMakeResult, which FixedUpdate
                // handles.
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
                break;

            case "Btn_CloseUI":
                Hide();      //这边直接使用关闭UI效果
                break;
        }
    }

    void FixedUpdate()
    {
        //----------------------切换type 的时候调整
        if (CheckBiG)
        {
            // Handles flags raised by static methods; each one is cleared after it is handled, so
            // each request runs once. The type reset comes first, so later steps in the same tick
            // see the cleared panel.
            SetOriginalData();
            CheckBiG = false;
        }

        //避免打开装备后，再打开弹出效果又存在的
        if (bHideMe)
        {
            bHideMe = false;
            if (uiEquFouPut.gameObject.activeSelf)
            {
                uiEquFouPut.Hide();
            }
        }

        // Placing equipment comes before the ratio refresh, so the AddUpGood call here is counted
        // in the same tick.
        if (bPutInGoods)
        {
            PutEquipIn();
            bPutInGoods = false;
        }

        //刷新装备的成功率
        if (bRefreshRatio)
        {
            SetRatioSHow();
            bRefreshRatio = false;
        }

        if (bShowPut)
        {
            uiEquFouPut.ShowData();
            bShowPut = false;
        }

        //打造返回 
        if (equMakeResult > -1)
        {
            // Rebuilds the goods panel after a forge result, reselecting the remembered position
            // and emptying the slots.
            UpdateOneGoods();    //开始刷新
            if (equMakeResult == 0)
            {
				UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501706));
            }
            else if (equMakeResult == 1)
            {
                //播放相应特效
                objMakeEffect.SetActive(false);
                objMakeEffect.SetActive(true);
            }
            // Back to -1 so the result is handled once.
            equMakeResult = -1;
        }
    }

    public override void Hide()     //重写
    {
        // Clears the static selection and placed IDs so they do not carry over to the next time
        // the window is used.
        currTypeInfo = null;
        currFUISetting = null;
        currChildui = null;
        currFCInfo = null;

        type = 0;
        subtype = 0;
        childtype = 0;

        UpGoodList.Clear();
        base.Hide();
    }

}
