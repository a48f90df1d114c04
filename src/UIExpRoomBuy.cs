/*
 * Runs a three-mode purchase window for the player's active room, showing one panel chosen by the
 * static wantShowType. Show binds the child objects once, picks a panel, and opens the base window
 * only if that panel's setup succeeds. Each setup reads the current room info and hides the window
 * when the room does not allow that mode. The panels store prices and the selected option in
 * fields, and the click handler later uses them to check currency and send a skill-script message
 * or make a shop purchase. One click sets a flag that makes FixedUpdate redraw the third panel on
 * the next fixed step.
 */
using UnityEngine;
using System;

public class UIExpRoomBuy : UIWindow
{
    //应敌五短蜡烛ID
    const int YdwGoodsID = 200047;

    const int EdlGoodsID = 200048;

    const int EdwGoodsID = 200049;

    /// <summary>
    /// Checked with two different second arguments to decide, for each of the two items, whether
    /// its effect is already active.
    /// </summary>
    const int BuffID = 4006;
    
    /// <summary>
    /// Guards Init so the child lookups run only on the first Show.
    /// </summary>
    bool bIint = false;

    /// <summary>
    /// Set by other code before Show. A value of 0 is treated as 1, the values 1 and 3 pick their
    /// own panels, and any other value shows the blessing panel.
    /// </summary>
    public static int wantShowType = 0;//显示类型

    UILabel labShowName;

    //强力Or开关
    GameObject Power;

    //强力
    UILabel labGoldNum;
    UILabel labGemNum;
    GameObject Chick1;
    GameObject Chick2;

    //强力类型
    int powerChick = 0;

    //金币需要
    int goldNum = 0;

    //钻石需要
    int gemNum = 0;


    //古物
    GameObject Guwu;
    UILabel labGNum;


    //祝福开关
    GameObject Blessing;
    //五短
    GameObject obj_Double;
    UILabel labYdw;
    UILabel labEdl;

    Item_Good YdwGoods;
    Item_Good EdlGoods;

    GameObject Btn_UseY;
    GameObject Btn_BuyY;
    UILabel lab_HaveNumY;

    GameObject Btn_UseD;
    GameObject Btn_BuyD;
    UILabel lab_HaveNumD;

    GameObject ydw_bg5;
    GameObject ydw_LabDesUse;
    GameObject edl_bg5;
    GameObject edl_LabDesUse;

    public UIExpRoomBuy()
    {
    }
    /// <summary>
    /// Binds the children of all three panels in one pass, whichever panel is shown first.
    /// </summary>
    void Init()
    {
        if(bIint)
            return;
        bIint = true;

        labShowName = transform.FindChild("lab_name").GetComponent<UILabel>();

        Power = transform.FindChild("Power").gameObject;

        //强力
        labGoldNum = Power.transform.FindChild("Gold/LabDes").GetComponent<UILabel>();
        labGemNum = Power.transform.FindChild("Gem/LabDes").GetComponent<UILabel>();
        Chick1 = Power.transform.FindChild("btnChoice1/Chick").gameObject;
        Chick2 = Power.transform.FindChild("btnChoice2/Chick").gameObject;
        //強力

        //祝福
        Blessing = transform.FindChild("Blessing").gameObject;
        ydw_bg5 = Blessing.transform.FindChild("Ydwble/_bg5").gameObject;
        ydw_LabDesUse = Blessing.transform.FindChild("Ydwble/_LabDesUse").gameObject;
        obj_Double = Blessing.transform.FindChild("Double").gameObject;
        

        labYdw = Blessing.transform.FindChild("Ydwble/LabDes").GetComponent<UILabel>();
        labEdl = Blessing.transform.FindChild("Double/LabDes").GetComponent<UILabel>();
        edl_bg5 = Blessing.transform.FindChild("Double/_bg5").gameObject;
        edl_LabDesUse = Blessing.transform.FindChild("Double/_LabDesUse").gameObject;


        YdwGoods = Blessing.transform.FindChild("Ydwble/Item_Goods").GetComponent<Item_Good>();
        EdlGoods = Blessing.transform.FindChild("Double/Item_Goods").GetComponent<Item_Good>();

        Btn_UseY = Blessing.transform.FindChild("Ydwble/Btn_UseY").gameObject;
        Btn_BuyY = Blessing.transform.FindChild("Ydwble/Btn_BuyY").gameObject;
        lab_HaveNumY = Blessing.transform.FindChild("Ydwble/Lab_HNum").GetComponent<UILabel>();

        Btn_UseD = Blessing.transform.FindChild("Double/Btn_UseD").gameObject;
        Btn_BuyD = Blessing.transform.FindChild("Double/Btn_BuyD").gameObject;
        lab_HaveNumD = Blessing.transform.FindChild("Double/Lab_HNum").GetComponent<UILabel>();
        //祝福

        //古物
        Guwu = transform.FindChild("GuWu").gameObject;
        labGNum = Guwu.transform.FindChild("Lab_num").GetComponent<UILabel>();

    }

    public override void Show()
    {
        Init();

        // A zero type is rewritten to 1, so later shows keep using the power panel until another
        // caller changes the static.
        if(wantShowType == 0)
            wantShowType = 1;


        bool bShow;
        if(wantShowType == 1)//强力
        {
            bShow = ShowPower();
        }
        else if (wantShowType == 3)//古物
        {
            bShow = ShowGuWu();
        }
        else //祝福
        {
            bShow = ShowBlessing();
        }

        // A Show* method that hid the window returns false, and the window stays closed.
        if(!bShow)
            return;
        base.Show();
    }

    bool ShowPower()
    {
        labShowName.text = UnitySingleton<DataManager>.Instance.GetString(531037);

        AcCopyInfo info = UnitySingleton<DataManager>.Instance.GetMyActiveRoomInfo();

        // A room that disallows this mode logs an error, hides the window and returns false, so
        // Show does not open it.
        if(info.bPower == 0)
        {
            Debug.LogError("当前副本配置表中，不能显示强力界面，请检查是否是配置错误，RoomIndex："+ UnitySingleton<DataManager>.Instance.PlayerRoomIndex);
            Hide();
            return false;
        }


        Power.SetActive(true);
        Blessing.SetActive(false);
        Guwu.SetActive(false);

        // The selection is reset on every show, so an earlier choice of option 2 is not kept.
        powerChick = 1;

        ShowPowerChick();

        // Stored for SendYesBuy, which compares them against the player's gold or gem balance.
        goldNum = info.PowerGold;
        gemNum = info.PowerGem;

        labGoldNum.text = goldNum.ToString();
        labGemNum.text = gemNum.ToString();
        return true;
    }

    bool ShowGuWu()
    {
        labShowName.text = UnitySingleton<DataManager>.Instance.GetString(900210);

        AcCopyInfo info = UnitySingleton<DataManager>.Instance.GetMyActiveRoomInfo();

        if (info.bGuwu == 0)
        {
            Debug.LogError("当前副本配置表中，不能显示鼓舞界面，请检查是否是配置错误，RoomIndex：" + UnitySingleton<DataManager>.Instance.PlayerRoomIndex);
            Hide();
            return false;
        }

        Power.SetActive(false);
        Blessing.SetActive(false);
        Guwu.SetActive(true);


        // The used count comes from player data. Once it reaches 10, the label shows 10 and the
        // window hides instead of opening.
        int usedCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MUGUANG_01");

        // Looks up the cost of the next use by count plus one. For example, 3 uses so far looks up
        // entry 4.
        int bugNum = UnitySingleton<DataManager>.Instance.GetNeedGemByID(usedCount +1);

        if (usedCount >= 10)
        {
            labGNum.text = 10.ToString();

            Hide();
            return false;
        }

        labGNum.text = bugNum.ToString();
        return true;
    }

    /// <summary>
    /// Ticks only the mark that matches powerChick, and any value other than 1 or 2 clears both
    /// marks.
    /// </summary>
    void ShowPowerChick()
    {
        Chick1.SetActive(powerChick == 1);
        Chick2.SetActive(powerChick == 2);
    }

    bool ShowBlessing()
    {
        labShowName.text = UnitySingleton<DataManager>.Instance.GetString(531074);
        AcCopyInfo info = UnitySingleton<DataManager>.Instance.GetMyActiveRoomInfo();

        if (info.bBlessing == 0)
        {
            Debug.LogError("当前副本配置表中，不能显示强力界面，请检查是否是配置错误，RoomIndex：" + UnitySingleton<DataManager>.Instance.PlayerRoomIndex);
            Hide();
            return false;
        }


        Power.SetActive(false);
        Blessing.SetActive(true);
        Guwu.SetActive(false);

        //五短
        uint getNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(YdwGoodsID);
        YdwGoods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(YdwGoodsID), 0);

        // getNum is unsigned, so the label is empty only when none are held.
        lab_HaveNumY.text = getNum <= 0 ? string.Empty : getNum.ToString();

        //获取应敌五短售价
        ydwPrice = (int)(UnitySingleton<DataManager>.Instance.GetNoGoodPrice(YdwGoodsID));

        // The cached price is used later by the buy click, so that click compares against 0 until
        // this panel has been shown once.
        labYdw.text = ydwPrice.ToString();

        // Holding the item switches the window title to a different string.
        if(getNum > 0)
        {
            labShowName.text = UnitySingleton<DataManager>.Instance.GetString(531073);
        }

        //是否有buff
        bool bHaveBuff = UIBuffShow.CheckPlayerHaveBuffByID(BuffID,1);



        // When the buff check passes, the price and its background hide and the use description
        // shows in their place.
        ydw_bg5.SetActive(!bHaveBuff);
        ydw_LabDesUse.SetActive(bHaveBuff);
        labYdw.gameObject.SetActive(!bHaveBuff);




        // Exactly one of the use and buy buttons is active: use when at least one is held, buy
        // otherwise.
        Btn_UseY.SetActive(getNum != 0);
        Btn_BuyY.SetActive(!(getNum != 0));

        //双倍五短
        getNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(EdlGoodsID);

        // The whole second-item section is active only while the player holds at least one of that
        // item.
        obj_Double.SetActive(getNum != 0);

        EdlGoods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(EdlGoodsID), 0);

        lab_HaveNumD.text = getNum <= 0 ? string.Empty : getNum.ToString();

        //获取双倍五短售价
        edlPrice = (int)(UnitySingleton<DataManager>.Instance.GetNoGoodPrice(EdlGoodsID));

        labEdl.text = edlPrice.ToString();

        if (getNum > 0)
        {
            labShowName.text = UnitySingleton<DataManager>.Instance.GetString(531073);
        }


        //是否有buff
        bool bHaveBuff2 = UIBuffShow.CheckPlayerHaveBuffByID(BuffID, 2);


        edl_bg5.SetActive(!bHaveBuff2);
        edl_LabDesUse.SetActive(bHaveBuff2);
        labEdl.gameObject.SetActive(!bHaveBuff2);

        Btn_UseD.SetActive(getNum != 0);
        Btn_BuyD.SetActive(!(getNum != 0));
        return true;
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// Stops without sending once the used count reaches 10. Otherwise it requests position 1 of
    /// the skill script.
    /// </summary>
    void _SendBugGuWu()
    {
        if(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MUGUANG_01") >= 10)
        {
            return;
        }

        MSGC2S_COPYROOM_RUNSKILLSCRIPT msg = new MSGC2S_COPYROOM_RUNSKILLSCRIPT();
        msg.pos=1;

        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    void _SendYesBuy()
    {

        MSGC2S_COPYROOM_RUNSKILLSCRIPT msg = new MSGC2S_COPYROOM_RUNSKILLSCRIPT();

        // The selected option number is sent as the position.
        msg.pos = powerChick;

        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }


    void SendYesBuy()
    {
        if(powerChick == 1)
        {
            // Option 1 needs gold of at least the power gold cost. Option 2 passes if coupons
            // alone or gems alone cover the gem cost.
            if (GameCurrency.Gold >= goldNum)
            {
                _SendYesBuy();
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GOLD));
            }
        }
        else if(powerChick == 2)
        {
            if(GameCurrency.Coupons >= gemNum || GameCurrency.Gem >= gemNum)
            {
                _SendYesBuy();
            }
            
            // The shortage tip appears only when neither currency covers the cost, so it never
            // follows a sent request.
            if(GameCurrency.Gem < gemNum && GameCurrency.Coupons < gemNum)
            {
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM));
            }
        }
    }

    /// <summary>
    /// Routes clicks by button name. The use and buy actions hide the window right after making
    /// their request, while Btn_OK sends the third-mode request and flags that panel for a redraw.
    /// </summary>
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Yes":
                SendYesBuy();
                break;
            case "btnChoice1":
                powerChick = 1;
                ShowPowerChick();
                break;
            case "btnChoice2":
                powerChick = 2;
                ShowPowerChick();
                break;
            case "Btn_UseY":
                UnitySingleton<PlayerManager>.Instance.MainPlayer.UseGoods(YdwGoodsID);

                Hide();
                break;

            case "Btn_BuyY":

                // Both buy buttons check only the gem balance against the price cached by
                // ShowBlessing, and the two items are bought from different shop sub-types.
                if(GameCurrency.Gem >= ydwPrice)
                {
                    UIMyOwnShop.Buy((int)UIShopType.EMS_MAIN, (int)UIShopSmallType.EMS_MAIN, YdwGoodsID, 1);
                    Hide();
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM));
                }
                
                break;
            case "Btn_UseD":
                UnitySingleton<PlayerManager>.Instance.MainPlayer.UseGoods(EdlGoodsID);

                Hide();
                break;
            case "Btn_BuyD":

                if(GameCurrency.Gem >= edlPrice)
                {
                    UIMyOwnShop.Buy((int)UIShopType.EMS_MAIN, (int)UIShopSmallType.EMS_ITEM,EdlGoodsID , 1);
                    Hide();
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM));
                }
                break;

            case "Btn_OK":

                _SendBugGuWu();

                // The redraw is deferred to FixedUpdate instead of being done here.
                IsRefreshGw = true;

                break;
        }
    }

    bool IsRefreshGw = false;

    int ydwPrice = 0;
    int edlPrice = 0;

    /// <summary>
    /// Consumes the flag once and rebuilds the third panel. ShowGuWu may hide the window at that
    /// point if the used count has reached 10.
    /// </summary>
    void FixedUpdate()
    {
        if(IsRefreshGw)
        {
            IsRefreshGw = false;
            ShowGuWu();
        }
    }
}
