/*
 * Drives a compose window in three levels: a type list, a subtype list under the chosen type, and
 * a goods list under the chosen subtype. Selection is held in static fields, so Open can set it
 * before the window exists; each Select method changes it, then queues a UIEvent refresh, and
 * Update dispatches those events every frame through UIEvent.DoEvent. Choosing goods loads its
 * recipe into mycompose, fills the target and material slots, and computes whether composing is
 * possible and how many batches the one-click button asks for. SendHC checks those results and
 * either prompts, shows a tip or sends MSGC2S_GOODSFREECOMPOSE to the server.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIHeCheng : UIWindow
{
    #region Const

    private const int MAX_NUM = 999;
    #endregion

    /// <summary>
    /// Set true by UpdateOneGoods right before the cost check; only a cash shortfall in SetOneCost
    /// clears it, and SendHC refuses to compose while it is false.
    /// </summary>
    private bool canGold = false;
    /// <summary>
    /// True only when every material is held: SetItems resets it to true and each slot narrows it
    /// through SetCanHC, while an empty or unknown selection sets it false.
    /// </summary>
    private bool canHC = true;
    /// <summary>
    /// Goods index of the last material slot found short, used by SendHC's missing-item tip; 0
    /// means no specific material to name.
    /// </summary>
    private int cannot_goods_index=0;
    /// <summary>
    /// Batch count left by the last SetItems run; only the one-click compose sends it.
    /// </summary>
    private int targetNum = 0;
    private bool bInit;

    /// <summary>
    /// Slot 0 shows the target goods and slots 1 to 5 the first five materials of the recipe.
    /// </summary>
    private Item_Good[] items;
    private UILabel labOdd;
    private UILabel labCost2;
    private UISprite sprCost2;
    private GameObject objInfo;
    private GameObject objNone;
    /// <summary>
    /// Selection markers that SetSelectSprite moves under the selected type, subtype and goods
    /// rows.
    /// </summary>
    private Transform ck1;
    private Transform ck2;
    private Transform ck3;
    private UITable uiTab1;
    private UITable uiTab2;
    /// <summary>
    /// Container of the goods rows; UpdateGoodsList reparents it under the selected subtype row.
    /// </summary>
    private Transform Tween;
    private GameObject effect;
    private GameObject btn_allHC;
    /// <summary>
    /// Works as a latch: once canHC is false, later calls cannot bring it back, so one short
    /// material disables the recipe. Example: slots short, held, held leave it false.
    /// </summary>
    void SetCanHC(bool can)
    {
        if (canHC)
        {
            canHC = can;
        }
    }

    /// <summary>
    /// Row pools reused on every refresh by SetInstantiateInfo; they only grow, and rows beyond the
    /// current list are blanked, not destroyed.
    /// </summary>
    private List<UIHC_Item_Type> item_type = new List<UIHC_Item_Type>();
    private List<UIHC_Item_Type> item_subtype = new List<UIHC_Item_Type>();
    private List<UIHC_Item_Goods> item_goods = new List<UIHC_Item_Goods>();

    /// <summary>
    /// Each event handler calls this first, so the references exist whichever runs first; the bInit
    /// guard makes repeat calls cheap and ensures InitEvent, and with it handler registration, runs
    /// once per instance.
    /// </summary>
    void InitComponent()
    {
        if (bInit) { return; }
        bInit = true;
        items = new Item_Good[6];
        items[0] = transform.FindChild("iMain").GetComponent<Item_Good>();
        items[1] = transform.FindChild("i1").GetComponent<Item_Good>();
        items[2] = transform.FindChild("i2").GetComponent<Item_Good>();
        items[3] = transform.FindChild("i3").GetComponent<Item_Good>();
        items[4] = transform.FindChild("i4").GetComponent<Item_Good>();
        items[5] = transform.FindChild("i5").GetComponent<Item_Good>();
        ck1 = transform.FindChild("BtnList/Tabel/ck");
        ck2 = transform.FindChild("PanelGoods/ck1");
        ck3 = transform.FindChild("PanelGoods/ck2");
        uiTab1 = transform.FindChild("BtnList/Tabel").GetComponent<UITable>();
        uiTab2 = transform.FindChild("PanelGoods/Tabel").GetComponent<UITable>();
        obj_it = transform.FindChild("BtnList/Tabel/btn1").gameObject;
        obj_sub = transform.FindChild("PanelGoods/b1").gameObject;
        obj_goods = transform.FindChild("PanelGoods/b2").gameObject;
        objInfo = transform.FindChild("info").gameObject;
        objNone = transform.FindChild("lab_None").gameObject;
        labOdd = transform.FindChild("lab0").GetComponent<UILabel>();
        labCost2 = transform.FindChild("info/lab2").GetComponent<UILabel>();
        sprCost2 = transform.FindChild("info/spr2").GetComponent<UISprite>();
        Tween = transform.FindChild("PanelGoods/Tween");
        effect = transform.FindChild("effect_hecheng").gameObject;
        btn_allHC = transform.Find("btn_AllHC").gameObject;
        InitEvent();
    }

    void Awake()
    {
        InitComponent();
    }

    public void InitEvent()
    {
        // Handlers are registered under this window's id before any refresh is queued, so the
        // queued events have a target.
        UIEvent.InitEvent(UI_ID_NAME.UIHeCheng, MyUIEvent.HC_UpdateType, mUpdateType);
        UIEvent.InitEvent(UI_ID_NAME.UIHeCheng, MyUIEvent.HC_UpdateSubType, UpdateSubType);
        UIEvent.InitEvent(UI_ID_NAME.UIHeCheng, MyUIEvent.HC_UpdateGoodsList, UpdateGoodsList);
        UIEvent.InitEvent(UI_ID_NAME.UIHeCheng, MyUIEvent.HC_UpdateOneGoods, UpdateOneGoods);
        OnInit();

        // Queuing all three lower refreshes paints whatever static selection is already set, such
        // as one placed by Open, on a newly shown window.
        UIEvent.UpdateEvent(UI_ID_NAME.UIHeCheng, MyUIEvent.HC_UpdateSubType );
        UIEvent.UpdateEvent(UI_ID_NAME.UIHeCheng, MyUIEvent.HC_UpdateGoodsList );
        UIEvent.UpdateEvent(UI_ID_NAME.UIHeCheng, MyUIEvent.HC_UpdateOneGoods );
    }

    /// <summary>
    /// Static, so the selection outlives a window instance; 0 means nothing selected at that level.
    /// </summary>
    static int goodsid;
    static int type;
    static int subtype;
    public static int SubType { get { return subtype; } }
    /// <summary>
    /// type_list is loaded once and kept for the process; sub_list and goods_list are reloaded on
    /// each refresh.
    /// </summary>
    static List<int> type_list;
    static List<int> sub_list;
    static List<int> goods_list;
    public static void OnInit()
    {
        UIEvent.UpdateEvent(UI_ID_NAME.UIHeCheng, MyUIEvent.HC_UpdateType  );
    }
    /// <summary>
    /// A new type refreshes the subtype list and cascades through SelectSubType(0) and
    /// SelectGoods(0) to clear lower selections; reselecting the current type does nothing.
    /// </summary>
    public static void SelectType(int _type)
    {
        if (type == _type) { return; }
        type = _type;
        UIEvent.UpdateEvent(UI_ID_NAME.UIHeCheng, MyUIEvent.HC_UpdateSubType );
        SelectSubType(0);
    }
    /// <summary>
    /// Clicking the already selected subtype collapses it: subtype 4 clicked again becomes 0, while
    /// 0 asked for when already 0 returns early. Any change refreshes the goods list and clears the
    /// goods selection.
    /// </summary>
    public static void SelectSubType(int _subtype)
    {
        if (subtype == _subtype) {
            if (_subtype == 0) { return; }
            subtype = 0;
        }
        else {
            subtype = _subtype; 
        }
        UIEvent.UpdateEvent(UI_ID_NAME.UIHeCheng, MyUIEvent.HC_UpdateGoodsList );
        SelectGoods(0);
    }
    public static void SelectGoods(int _goodsid)
    {
        // Only a changed id queues the single-goods refresh.
        if (_goodsid == goodsid) { return; }
        goodsid = _goodsid;
        UIEvent.UpdateEvent(UI_ID_NAME.UIHeCheng, MyUIEvent.HC_UpdateOneGoods );
    }

    GameObject obj_it;
    GameObject obj_sub;
    GameObject obj_goods;
    void mUpdateType()
    {
        InitComponent();
        //类型
        if (type_list == null) {
            // A null check rather than a reload, so the type list read at first use stays for
            // later windows.
            type_list = DataManager.GetComposeUIList();
        }
        SetInstantiateInfo<UIHC_Item_Type>(obj_it, uiTab1.transform, type_list, item_type);
        uiTab1.Reposition();
    }

    void UpdateSubType()
    {
        InitComponent();
        //subtype
        if (type > 0)
        {
            sub_list = DataManager.GetComposeUISubList(type);
        }
        else
        {
            sub_list = null;
        }
        SetInstantiateInfo<UIHC_Item_Type>(obj_sub, uiTab2.transform, sub_list, item_subtype);
        uiTab2.Reposition();

        SetSelectSprite(ck1, GetTran<UIHC_Item_Type>(item_type, type), type);
    }

    void UpdateGoodsList()
    {
        InitComponent();
        //goods
        if (subtype > 0&&type>0)
        {
            goods_list = DataManager.GetComposeGoodsList(type, subtype);
        }
        else
        {
            goods_list = null;
        }
        SetInstantiateInfo<UIHC_Item_Goods>(obj_goods, Tween, goods_list, item_goods);

        // t is the row of the selected subtype, or null when no row carries that value.
        Transform t = GetTran<UIHC_Item_Type>(item_subtype, subtype);
        if (t != null)
        {
            UIPlayTween pplay = t.GetComponent<UIPlayTween>();
            pplay.resetOnPlay = true;
            if (subtype > 0)
            {
                // Parenting Tween under the selected row places the goods list at that row before
                // its tween plays forward; deselecting plays the tween in reverse instead.
                Tween.parent = t;
                Tween.localPosition = Vector3.zero;
               
                pplay.Play(true);
            }
            else
            { pplay.Play(false); }
        }
        // The goods container is hidden whenever no subtype is selected, and uiTab2.Reposition
        // then lays the subtype rows out again around it.
        Tween.gameObject.SetActive(subtype > 0);
        SetSelectSprite(ck2, t, subtype);
        uiTab2.Reposition();
    }

    /// <summary>
    /// Reuses pooled rows for the first list.Count entries, clones the template obj for any extra
    /// ones, parents clones under pa at unit scale, and blanks the rest with value 0. Example: 5
    /// pooled rows and a 3-entry list set rows 0 to 2 and blank rows 3 and 4; a null list blanks
    /// them all.
    /// </summary>
    void SetInstantiateInfo<T>(GameObject obj, Transform pa, List<int> list, List<T> items)where T:UIHC_Item_Base
    {
        int index = 0;
        int sum = 0;
        if (list != null)
        {
            sum = list.Count;
        }
        for (index = 0; index < sum; index++)
        {
            if (index < items.Count)
            {
                T tt = items[index];
                tt.SetData(list[index], index);
            }
            else
            {
                T tt = GameObject.Instantiate(obj).GetComponent<T>();
                items.Add(tt);
                tt.transform.parent = pa;
                tt.transform.localScale = Vector3.one;
                tt.SetData(list[index], index );
            }
        }
        for (; index < items.Count; index++)
        {
            T tt = items[index];
            tt.SetData(0, index );
        }
    }
    void UpdateOneGoods()
    {
        InitComponent();
        //goods
        objNone.SetActive(goodsid == 0 );
        // The cost block and odds text are cleared first and only filled again when a recipe is
        // found.
        objInfo.SetActive(false);
        labOdd.text = "";
        if (goodsid == 0)
        {
            for (int i = 0; i < items.Length; i++)
            {
                items[i].ShowEmpty("hecheng_jinyong");
            }
            canHC = false;
        }
        else
        {
            // The recipe is looked up by goods id, then goodsid is replaced by the recipe's target
            // index, so the goods marker below is matched against that index.
            mycompose = DataManager.GetMyComposeByGoods(goodsid);
            if (mycompose != null)
            {
                goodsid = mycompose.targetgoodsindex;
                GoodsData good = UnitySingleton<GoodsManager>.Instance.GetGoods(mycompose.targetgoodsindex);
                items[0].SetData(good,0 );
                // The target slot always shows a count of 1, the amount one compose yields.
                items[0].SetNumShow(1, true);
                labOdd.text = Helper.GetOddString(mycompose.successodds);
                     
                SetItems();
              
                // canGold is reset before SetOneCost so this recipe's cash shortfall, if any, can
                // clear it.
                canGold = true;
                SetOneCost(labCost2, sprCost2, mycompose.cost_type2, mycompose.cost_value2, 1, true);
                // The cost block is shown only when the recipe has a second cost type.
                objInfo.SetActive(mycompose.cost_type2 != 0);
            }
            else
            {
                for (int i = 0; i < items.Length; i++)
                {
                    items[i].ShowEmpty("hecheng_jinyong");
                }
                canHC = false;
                cannot_goods_index = 0;
            }
        }
        SetSelectSprite(ck3, GetTran<UIHC_Item_Goods>(item_goods, goodsid), goodsid);

        // The one-click button is hidden for the GoldSoul subtype, matching the check in
        // _OnClickSubType.
        btn_allHC.SetActive(subtype != (int)GoodTypeUI.GoldSoul);
    }

    /// <summary>
    /// The total is num times cost_value, compared with the player's holding of that currency; a
    /// shortfall shows the total in red, and for cash also clears canGold. Example: num 1, cost 50
    /// and 30 held shows a red 50. A cost of 0 or less clears the label and hides the icon.
    /// </summary>
    void SetOneCost(UILabel lab, UISprite spr,int cost_type, int cost_value, int num,bool setmaxnum)
    {

        if (cost_value > 0 )
        {
            int needcost = num * cost_value;

            uint value = GameCurrency.GetCurrency((EMoneyList)cost_type);
            if (value < needcost)
            {
                lab.text = MyColor.GetColor(needcost.ToString(), EMyColor.Red);
                if (cost_type == (int)EMoneyList.EML_CASH)
                {
                    canGold = false;
                }
            }
            else
            {
                lab.text = needcost.ToString();
            }
            spr.spriteName = GameCurrency.GetCurrencyIcon(cost_type);
            spr.enabled = true;
        }
        else
        {
            lab.text = "";
            spr.enabled = false;
        }
    }

    /// <summary>
    /// Reads mycompose, so it must only run after UpdateOneGoods has loaded a recipe.
    /// </summary>
    void SetItems()
    {

        canHC = true;
        cannot_goods_index = 0;
        uint goodsnum = 0;
        uint goodsnum2 = 0;
        int need_num = 0;
        string need_name = "";
        GoodsData good;
        for (int i = 1; i < items.Length; i++)
        {
            // Slot i shows material i - 1; slots past the recipe's material count show the
            // disabled placeholder.
            if (i - 1 < mycompose.goods_materials.Count)
            {
                need_num = mycompose.goods_materials[i - 1].goodsnum;
                good = UnitySingleton<GoodsManager>.Instance.GetGoods(mycompose.goods_materials[i - 1].goodsindex);

                items[i].SetData(good, 0);
                goodsnum = 0;

                need_name = mycompose.goods_materials[i - 1].goodsname; 
                
                // Holdings are counted by material name, not index; the out count in goodsnum2 is
                // not read here.
                goodsnum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(need_name, out goodsnum2);

                if (subtype == (int)GoodTypeUI.GoldSoul)
                {
                    //剔除金魂系统已经镶嵌的金魂部分，合成消耗金魂为为镶嵌的金魂个数
                    goodsnum -= DataManager.Instance.GetInactiveGoodsCount(mycompose.goods_materials[i - 1].goodsindex);
                }

                // The slot reads held over needed, e.g. 3/5 drawn red when short; a short slot
                // also greys its icon and records its index for SendHC's tip.
                if (goodsnum >= need_num)
                {
                    items[i].SetNumString(goodsnum + "/" + need_num.ToString());
                    SetCanHC(true);
                }
                else
                {
                    items[i].SetNumString(MyColor.GetColor(goodsnum + "/" + need_num.ToString(), EMyColor.Red));
                    items[i].SetIconColorGray(true);
                    SetCanHC(false);

                    cannot_goods_index = mycompose.goods_materials[i - 1].goodsindex;
                }
            }
            else
            {
                items[i].ShowEmpty("hecheng_jinyong");
            }
            // With two materials, the batch count is the smaller of each holding divided by its
            // own need; for example 7 and 4 held with 2 needed each gives 4 / 2 = 2.
            if (mycompose.goods_materials.Count == 2)
            {
                uint goodsnum1 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(mycompose.goods_materials[0].goodsname, out goodsnum2);
                uint goodsnum3 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(mycompose.goods_materials[1].goodsname, out goodsnum2);
                if (goodsnum1 >= mycompose.goods_materials[0].goodsnum && goodsnum3 >= mycompose.goods_materials[1].goodsnum)
                {
                    targetNum = Mathf.Min((int)goodsnum1 / mycompose.goods_materials[0].goodsnum, (int)goodsnum3 / mycompose.goods_materials[1].goodsnum);
                }
            }
            // Otherwise the count is the smallest holding-to-need ratio over the slots processed.
            // After the materials run out, need_num and goodsnum keep the last material's values.
            if (mycompose.goods_materials.Count != 2 && (i == 1 || (int)goodsnum / need_num < targetNum))
                targetNum = (int)goodsnum / need_num;
        }


    }

    void Update()
    {
        // Runs every frame, so refreshes queued by the static Select methods take effect on the
        // next frame.
        UIEvent.DoEvent(UI_ID_NAME.UIHeCheng);
    }

    /// <summary>
    /// Confirmation callback for the bind-gold prompt; only OK sends, and it always sends a single
    /// compose.
    /// </summary>
    void OnSendHC(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            SendHCTOServer();
        }
    }

    /// <summary>
    /// Nothing is sent without an effect object and a loaded recipe; switching the effect off and
    /// on restarts it. The request asks for one compose of the recipe's listid.
    /// </summary>
    void SendHCTOServer()
    {
        if (effect != null && null != mycompose)
        {
            effect.SetActive(false);
            effect.SetActive(true);	//播放合成特效
            UnitySingleton<SoundManager>.Instance.PlaySoundForce(2037); //播放合成音效

            MSGC2S_GOODSFREECOMPOSE msgg = new MSGC2S_GOODSFREECOMPOSE();
            msgg.listid = (uint)mycompose.listid;
            msgg.targetnum = 1 ;         //合成数量
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_GOODSFREECOMPOSE>(msgg);
        }
    }
    //一键合成
    void SendAllHCToServer()
    {
        // Same as SendHCTOServer, but asks for targetNum composes, the count left by the last
        // SetItems run.
        if (effect != null && null != mycompose)
        {
            effect.SetActive(false);
            effect.SetActive(true);	//播放合成特效
            UnitySingleton<SoundManager>.Instance.PlaySoundForce(2037); //播放合成音效

            MSGC2S_GOODSFREECOMPOSE msgg = new MSGC2S_GOODSFREECOMPOSE();
            msgg.listid = (uint)mycompose.listid;
            msgg.targetnum = (uint)targetNum;         //合成数量
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_GOODSFREECOMPOSE>(msgg);
        }
    }
    /// <summary>
    /// Reached from both buttons; name picks a single or a one-click compose. A compose needs a
    /// selected goods and canHC, then passes the bind-gold prompt, the cash check and, for
    /// GoldSoul, the time check in ShowFinalGoodsTime.
    /// </summary>
    void SendHC(string name)
    {
        if (goodsid != 0 && canHC)
        {
            mycompose = DataManager.GetMyComposeByGoods(goodsid);
            if (mycompose != null)
            {
                // A bind-gold second cost always ends here: a nonzero cost asks for confirmation
                // and OnSendHC then sends a single compose on OK, whichever button was pressed.
                if (mycompose.cost_type2 == (int)EMoneyList.EML_BIND_GOLD)
                {
                    if (mycompose.cost_value2 != 0)
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel,
                        string.Format(UnitySingleton<DataManager>.Instance.GetString(160050), GameCurrency.GetCurrencyName(mycompose.cost_type2), mycompose.cost_value2) , 
                        MessageDisposType.NULL, OnSendHC);
                    return;
                }
            }
            if (!canGold)
            {
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_CASH));
                return;
            }

            // GoldSoul recipes go through the expiry check, which only ever sends a single
            // compose.
            if (mycompose.UISubType == (int)GoodTypeUI.GoldSoul)
			{
                ShowFinalGoodsTime();
                //合成金魂时也要动态获取当前目标成本渊源的最终时效时间，告知玩家剩余时效时间
                //最终时效时间 = 服务器时间 + 时效
                //剩余时效时间 = 最终时效时间 - 当前时间
               
            }
            else
            {
                if (name == "btnHC")
                {
                    SendHCTOServer();
                }
                if (name == "btn_AllHC")
                {
                    SendAllHCToServer();
                }
            }
        }
        else
        {
            if (goodsid != 0)
            {
                // A nonzero cannot_goods_index names the short material; otherwise a general text
                // from DataManager is shown.
                if (cannot_goods_index > 0)
                {
                    UnitySingleton<UIManager>.Instance.ShowNoGoodTip(cannot_goods_index);
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(160108));
                }
            }
            else
            {
                //策划需求替换表里的文本  "请选择想合成的装备"
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(160046));
            }
        }
    }

    #region 合成UI交互
    public void _OnClickType(UIHC_Item_Base item)
    {
        // Row clicks pass the row's value, the id it was filled with by SetInstantiateInfo.
        SelectType(item.value );
    }
    public void _OnClickSubType(UIHC_Item_Base item)
    {
        SelectSubType(item.value);

        // Toggles the one-click button at click time from the clicked value; UpdateOneGoods sets
        // it again from subtype.
        btn_allHC.SetActive(item.value != (int)GoodTypeUI.GoldSoul);
    }
    public void _OnClickGoods(UIHC_Item_Base item)
    {
        SelectGoods(item.value);
    }
    #endregion

    #region Others
    public void _OnClick(string _name)
    {
        // Button names come from the clicked object; unmatched names do nothing.
        switch (_name)
        {
            case "btnHelp":
                UnitySingleton<UIManager>.Instance.ShowHelp(90099, 100242, NGUIText.Alignment.Left);
                break;
            case "Btn_Close":
                Hide();
                break;
            case "btnHC":
                SendHC( "btnHC");
                break;
            case "btn_AllHC":
                SendHC( "btn_AllHC");
                break;
        }
    }
    /// <summary>
    /// Moves the marker under row pa at its origin and shows it only for a positive value; with no
    /// row the marker is hidden.
    /// </summary>
    void SetSelectSprite(Transform spr, Transform pa,int value)
    {
        if (spr != null && pa != null)
        {
            spr.parent = pa;
            spr.localPosition = Vector3.zero;
            spr.localScale = Vector3.one;
            spr.gameObject.SetActive(value > 0);
        
        }
        else
        { 
            spr.gameObject.SetActive(false );
        }
    }
    /// <summary>
    /// Returns the first pooled row whose value matches, or null when none does.
    /// </summary>
    Transform GetTran<T>(List<T> list,int value) where T:UIHC_Item_Base
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].value == value)
            {
                T t = list[i];               
                return t.transform;
            }
        }
        return null;
    }
    public override void Hide()
    {
        // The events registered under this window's id are cleared before the base hide.
        UIEvent.ClearEvent(UI_ID_NAME.UIHeCheng);
        base.Hide();
    }
    #endregion
    MyCompose mycompose;
    #region 打开
    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        // SpecialType is used as the goods index to open on.
        SetOpenData(gwInfo.SpecialType);
    }

    static void SetOpenData(int _goodindex)
    {
        // type and subtype change only when a recipe exists for the goods index; goodsid is set
        // either way, and the window reads these statics when it next refreshes.
        int goodsIndex = _goodindex;
        MyCompose mycompose = DataManager.GetMyComposeByGoods(goodsIndex);

        if (mycompose != null)
        {
            type = mycompose.UIType;
            subtype = mycompose.UISubType;
        }

        goodsid = goodsIndex;
    }

    public static void Open(int _goodindex)
    {
        SetOpenData(_goodindex);

        // The level limit is read for the recipe's subtype, but only GoldSoul is gated: a player
        // below it gets a tip and the window stays closed.
        int heChengLevelLimit = UnitySingleton<DataManager>.Instance.GetHeChengLevelLimit(subtype);
        if (subtype == (int)GoodTypeUI.GoldSoul && UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < heChengLevelLimit)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(99809));
        }
        else
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIHeCheng);
    }
    #endregion


    //! 实时显示合成时效
    private void ShowFinalGoodsTime()
    {
        //检测是否为限时类物品 
        if (mycompose.TimeType != (int)TIME_TYPE.TIME_RELATIVE)
        {
            // Only relative-time recipes continue; other time types return here without sending.
            return;
        }
        //检测随身保护符的时效
        GoodsMaterial   mygoods = null;
        // The first material whose MainMaterial is NormalGoldSoul is the one whose expiry is
        // checked; no match is a table error and stops here.
        foreach (GoodsMaterial item in mycompose.goods_materials)
        {
            if (item.MainMaterial != (int)EYES_GOLD_SOUL_PROPBOX.NormalGoldSoul)
            {
                continue;
            }
            mygoods = item;
            break;
        }

        if (mygoods == null)
        {
            Debug.LogError("合成配置表中 守护合成的相关配置 有问题" );
            return;
        }
        
        Goods mygoodsdata = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoodsbyIndex(mygoods.goodsindex);

        //若没有守护物品，就不用计算时效时间了
        if (mygoodsdata == null)
        {
            // Without any copy of that material a missing-item tip is shown; otherwise the copy
            // with the latest timeout is used.
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(mygoods.goodsindex);
            return;
        }

        //有守护物品，则找到时效时间最大的那个
        mygoodsdata = UnitySingleton<DataManager>.Instance.GetTimeOfSameGoods(mygoods.goodsindex);

        //时效时间 = 创建时间 + 有效秒数
        int final_timeout = mygoodsdata.GetAddValue(EGOODS_ADDON_PRO.EGAP_ACTUAL_TIMEOUT);
        //剩余时间 = 时效时间 - 服务器当前时间

        long real_timeout = final_timeout - Global.ServerTimeForSecond;
        //剩余时间 > 阈值 ，进行合成
        if (real_timeout <= 0 )
        {
            // Remaining time is the copy's final timeout minus server seconds; at 0 or below the
            // copy is treated as not held.
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(mygoods.goodsindex);
            return;
        }
        //剩余时间 < 阈值，提示是否确定合成此物品
        if ( real_timeout < mycompose.TimeLimit)
        {
            // Under TimeLimit the player confirms first; e.g. final timeout 1000 and server time
            // 900 leave 100 seconds, below a TimeLimit of 300, so the remaining time is formatted
            // by BaseTime into the prompt and OnMesseageEvent sends on OK.
            string str = MySingleton<Helper>.Instance.GetTimeByBaseTime(real_timeout,mycompose.BaseTime);
            GoodsData date = UnitySingleton<GoodsManager>.Instance.GetGoods(mycompose.targetgoodsindex);
            string str1 = string.Format(UnitySingleton<DataManager>.Instance.GetString(5400131), UnitySingleton<DataManager>.Instance.GetString(date.TextName), str);
       
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, str1, MessageDisposType.NULL, OnMesseageEvent);
        }
        else//合成这阶段的材料
        { 
            // Enough time left, so a single compose is sent without asking.
            SendHCTOServer();
        }
   
    }

    void OnMesseageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // Only OK sends, and always as a single compose.
        if (Event == EBtnType.OK)
        {
            SendHCTOServer();
        }
    }


}
