/*
 * HP pool window and its potion rows. Each Item_HpPool shows how many of one potion the player
 * owns. When the player has some, it shows the use button; otherwise it shows a buy panel with a
 * quantity from 1 to 999. Use and buy can go through confirm dialogs whose OK answer returns to
 * OnMessageEvent. UIHPPool fills the rows from the misc config, shows the pool fill with masked
 * textures, lets the player pick a restore percent and sends it on OK. Other code sets
 * RefreshGoodsNum to make the window refresh the counts.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_HpPool : MonoBehaviour
{
    UILabel labGoodName;
    UILabel labNum;
    UILabel labTip;
    Item_Good itemGoods;
    GameObject objUse;
    GameObject objNotHave;
    UILabel labBuyNum;
    UILabel buyPrice;
    UILabel labBuyPrice;
    
    UILabel labCurPrice;
    UISprite sprHB;
    UIInput inputNum;
    
    /// <summary>
    /// Goods index from the goods data, sent with a buy request.
    /// </summary>
    int goodIndex;
    int priceType;
    int onePrice;
    bool bInit;

    /// <summary>
    /// Pool capacity passed in by UIHPPool and used in the overflow checks in TryToUse.
    /// </summary>
    private int MaxHpPoolNum;
    private string goodsOrcName = string.Empty;
    private string goodDisName = string.Empty;
    private int reHp = 0;

    /// <summary>
    /// Purchase quantity, kept between 1 and 999 by AddOne, DelOne and InputEnd, and reset to 1
    /// whenever the player owns the potion.
    /// </summary>
    private int curBuyNum = 1;

    private void InitComponnet()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labGoodName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labNum = transform.FindChild("Lab_Num").GetComponent<UILabel>();
        labTip = transform.FindChild("Lab_Des").GetComponent<UILabel>();
        itemGoods = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
        itemGoods.Init(GoodsPosType.OtherDefault, true);
        objUse = transform.FindChild("Btn_Use").gameObject;
        objNotHave = transform.FindChild("ObjNotHave").gameObject;
        sprHB = objNotHave.transform.FindChild("sprHB").GetComponent<UISprite>();
        inputNum = objNotHave.transform.FindChild("InputNum").GetComponent<UIInput>();
        labBuyNum = inputNum.transform.FindChild("LabNum").GetComponent<UILabel>();
        labBuyPrice = objNotHave.transform.FindChild("Lab_Price").GetComponent<UILabel>();
    }

    //数据
    public void SetData(HPGoods hpData, int maxHpPool)
    {
        InitComponnet();

        //购买数据
        onePrice = hpData.cost;
        priceType = hpData.costType;
        goodsOrcName = hpData.orgName;
        labTip.text = UnitySingleton<DataManager>.Instance.GetString(hpData.DescID);

        MaxHpPoolNum = maxHpPool;

        RefreshData();
    }
    
    //背包物品数量刷新，使用之后刷新
    public void RefreshData()
    {
        InitComponnet();

        uint haveNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(goodsOrcName);

        GoodsData goodsData = UnitySingleton<GoodsManager>.Instance.GetGoods(goodsOrcName);
        // If no goods data is found, the name labels, reHp and goodIndex keep their earlier
        // values.
        if (goodsData != null)
        {
            reHp = goodsData.GetAddon(EGOODS_ADDON_PRO.EGAP_RESTORE_HP_RECHARGE).Value;
            goodDisName = goodsData.GetName(true);
            itemGoods.SetData(goodsData, haveNum, false);
            //可使用数据
            labGoodName.text = goodsData.GetName(true);
            labNum.text = haveNum.ToString();
            //购买数据            
            goodIndex = goodsData.GoodIndex;
        }        

        // Exactly one of the use button and the buy panel is active, chosen by whether the owned
        // count is zero.
        objUse.SetActive(haveNum != 0);
        objNotHave.SetActive(haveNum == 0);
        if (haveNum == 0)
        {
            //购买数据           
            sprHB.spriteName = GameCurrency.GetCurrencyIcon(priceType);
            SetBuyData();
        }
        else
        {
            curBuyNum = 1;
            inputNum.value = curBuyNum.ToString();
        }
    }

    private void SetBuyData()
    {
        inputNum.value = curBuyNum.ToString();
        labBuyNum.text = curBuyNum.ToString();
        // Total is quantity times unit price; for example 3 × 50 shows 150, in red when the
        // player's currency is below it.
        labBuyPrice.text = (curBuyNum * onePrice).ToString();
        labBuyPrice.color = GameCurrency.GetCurrency((EMoneyList)priceType) < curBuyNum * onePrice ? Color.red : Color.white;
    }


    public void AddOne()
    {
        if(curBuyNum < 999)
        {
            curBuyNum++;
            SetBuyData();
        }
        else
        {
            return;
        }
    }

    public void DelOne()
    {
        if(curBuyNum > 1)
        {
            curBuyNum--;
            SetBuyData();
        }
        else
        {
            return;
        }
    }

    public void InputEnd()
    {
        int enteredCount = 0;
        // A failed parse leaves 0, which is clamped to 1; for example "abc" becomes 1 and "5000"
        // becomes 999.
        int.TryParse(inputNum.value, out enteredCount);
        curBuyNum = enteredCount;
        if(curBuyNum < 1)
        {
            curBuyNum = 1;
        }
        else if (curBuyNum > 999)
        {
            curBuyNum = 999;
        }
        SetBuyData();
    }

    /// <summary>   
    /// 消息回调
    /// </summary>   
    /// <param name="messageType">消息类型</param>
    /// <param name="bCheck">是否选择, false为无选择项</param>
    /// <param name="Event">确认取消类型</param>
    private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // Only OK acts; the dialog type decides whether to buy or to use.
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.HPPoolBuy:
                    SendBuyMsg();
                    break;
                case MessageDisposType.HPPool:
                    SendUseGoods();
                    break;
                default:
                    break;
            }
        }
    }

    public void TryToUse()
    {
        // A full pool shows an OK-only tip and sends nothing. If the potion would overflow the
        // pool, a confirm dialog is shown first; for example a pool of 9999000 plus a reHp of 2000
        // is more than 9999999. Otherwise the use request is sent at once.
        if(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("storehp_value") == MaxHpPoolNum)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK,
                                                                150487,
                                                                MessageDisposType.NULL,
                                                                null);
            return;
        }
        else if ( UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("storehp_value") + reHp > MaxHpPoolNum)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel,
                                                                150193,
                                                                MessageDisposType.HPPool,
                                                                OnMessageEvent);
        }
        else
        {
            SendUseGoods();
        }
    }

    private void SendUseGoods()
    {
        // Uses one unit of a goods object found by its name, reporting its bag position and id
        // with container type 1.
        Goods goods = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(goodsOrcName);
        if (goods != null)
        {
            MSGC2S_USEGOOD msg = new MSGC2S_USEGOOD();
            msg.ucGoodPos = (byte)goods.PackegPos;
            msg.nGoodID = goods.ID;
            msg.nContainerType = 1;
            msg.num = 1;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
    }

    public void TryToBuy()
    {
        // When the player cannot afford it, only coupon prices go on to the coupon prompt, which
        // calls SendBuyMsg; other currencies do nothing. When the player can afford it, a confirm
        // dialog shows the total, currency name, count and goods name.
        if(GameCurrency.GetCurrency((EMoneyList)priceType) < onePrice * curBuyNum)
        {
            if(priceType == (int)EMoneyList.EML_COUPONS)
            {
                UnitySingleton<UIManager>.Instance.TryGoodsTip_Coupon(onePrice * curBuyNum, 160105, KeyType.HPPool, SendBuyMsg);
            }
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel,
                                                                 string.Format(UnitySingleton<DataManager>.Instance.GetString(150484), onePrice * curBuyNum, GameCurrency.GetCurrencyName(priceType), curBuyNum, goodDisName),
                                                                 MessageDisposType.HPPoolBuy,
                                                                 OnMessageEvent);
        }
    }

    private void SendBuyMsg()
    {
        MSGC2S_BUY_STOREHP_GOODS msg = new MSGC2S_BUY_STOREHP_GOODS();
        msg.goodsindex = goodIndex;
        // Buys curBuyNum of the goods at goodIndex.
        msg.goodsnum = curBuyNum;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

}

public class UIHPPool : UIWindow
{
    private bool bInit;
    /// <summary>
    /// One a refill potion of the misc table's HPGoods, set in Init; slots past its rows stay null,
    /// so each slot is checked for null before refreshing.
    /// </summary>
    private Item_HpPool[] items = new Item_HpPool[3];

    private UILabel lab_des;
    private UILabel lab_Num;
    private UILabel lab_Tip;
    private UISlider slider_hp;
    private MeshRenderer slider_hp1;
    private MeshRenderer slider_hp2;
    private UISprite sp_hp;

    /// <summary>
    /// Pool capacity shown in the count label, used as the fill divisor and passed to each row.
    /// </summary>
    private int maxHP = 9999999;
    //纪录当前界面选择回血的最大值
    int value;

    /// <summary>
    /// Handled in FixedUpdate only after Init has run, then cleared.
    /// </summary>
    public static bool RefreshGoodsNum = false;

    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        lab_des = transform.FindChild("Function/Lab_Des").GetComponent<UILabel>();
        lab_Num = transform.FindChild("Function/Lab_Num").GetComponent<UILabel>();
        lab_Tip = transform.FindChild("Function/Lab_Tip").GetComponent<UILabel>();
        slider_hp = transform.FindChild("Slider").GetComponent<UISlider>();
        sp_hp = transform.FindChild("SprXueChi").GetComponent<UISprite>();
        slider_hp1 = transform.FindChild("hppool01").GetComponent<MeshRenderer>();
        slider_hp2 = transform.FindChild("hppool02").GetComponent<MeshRenderer>();
        List<HPGoods> hpGoods = UnitySingleton<DataManager>.Instance.miscConfig.hpGoods;
        // Stops at whichever is shorter, the three slots or the config rows.
        for (int i = 0; i < items.Length && i < hpGoods.Count; i++)
        {
            items[i] = transform.FindChild("Item_HpPool" + (i + 1)).GetComponent<Item_HpPool>();
            items[i].SetData(hpGoods[i], maxHP);
        }
    }

    public override void Show()
    {
        Init();
        value = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("restorehp_propvalue");
        // The restore value is a percent and the slider runs from 0 to 1; for example 30 gives
        // 0.3.
        slider_hp.value = value / 100f;
        lab_Tip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150167), value);
        UpdateGoodsNum();
        base.Show();
    }

    /// <summary>
    /// 物品数量刷新
    /// </summary>
    private void UpdateGoodsNum()
    {
        // Refreshes each existing row, then the pool count, fill, mask offsets and per-second
        // text.
        for (int i = 0; i < 3; i++ )
        {
            if (items[i] != null)
            {
                items[i].RefreshData();
            }
        }
        lab_Num.text = (1f * UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("storehp_value")).ToString() + " / " + maxHP;
        
        // Fill is the stored HP over capacity. The three curves move the mask offset from 0.5 when
        // empty to 0 when full; for example half full gives about 0.251.
        sp_hp.fillAmount = (1f * UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("storehp_value")) / maxHP;
        float offset = 0;
        float real = sp_hp.fillAmount;
        if (real <= 0.2f)
        {
            offset = 3 * Mathf.Pow(real, 2) - 1.3f * real + 0.5f;
        }
        else if (real > 0.85f)
        {
            offset = -4 * Mathf.Pow(real, 2) + 6.5f * real - 2.5f;
        }
        else
        {
            offset = -0.88f * Mathf.Pow(real, 3) + 4f / 3f * Mathf.Pow(real, 2) - 0.944f * real + 0.5f;
        }
        slider_hp1.material.SetTextureOffset("_MaskTex", new Vector2(0, offset));
        slider_hp2.material.SetTextureOffset("_MaskTex", new Vector2(0, offset));

        lab_des.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150166), UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("storehp_per_sec"));
    }


    //拉条改变时查看
    public void SetValue(UISlider slider)
    {
        // Converts the slider to a percent clamped to 1 through 99; for example 0.004 rounds to 0
        // and becomes 1, and 0.996 becomes 99.
        value = Mathf.RoundToInt(slider.value * 100);
        if (value < 1)
        {
            value = 1;
        }
        else if (value > 99)
        {
            value = 99;
        }
        lab_Tip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150167), value);

        // A different slider has its raw value copied onto slider_hp, without the clamp.
        if (!slider.Equals(slider_hp))
        {
            SetValue_(slider.value);
        }        
    }

    /// <summary>
    /// Offset is 0.5 - fill up to a fill of 0.1, then 0.4 - (fill - 0.1) / 2 below 0.9, and 0 above
    /// that; for example a fill of 0.5 gives 0.2. The second renderer uses 0.5 - fill / 2.
    /// </summary>
    private void SetSlider()
    {
        float y = sp_hp.fillAmount;

        float offset = 0f;
        if (y <= 0.1f)
        {
            offset = 0.5f - y;
        }
        else if (y < 0.9)
        {
            offset = 0.4f - (y - 0.1f) / 2;
        }
        slider_hp1.material.SetTextureOffset("_MaskTex", new Vector2(0, offset));
        slider_hp2.material.SetTextureOffset("_MaskTex", new Vector2(0, 0.5f - sp_hp.fillAmount / 2));
    }

    private void SetValue_(float val)
    {
        slider_hp.value = val;
    }


    //点击
    public void _OnClick( string name )
    {
        switch( name )
        {
        case "Btn_OK":        
            MSGC2S_SETRESTOREHPPROP msg = new MSGC2S_SETRESTOREHPPROP();
            // Sends the percent chosen in SetValue, or the value read in Show if the slider never
            // moved.
            msg.value = value;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            Hide();
            break;
        case "Btn_Close":
            Hide();
            break;
        default:
            break;
        }
    }

    public void FixedUpdate()
    {
        if (RefreshGoodsNum && bInit)
        {
            UpdateGoodsNum();
            RefreshGoodsNum = false;
        }
    }
}
