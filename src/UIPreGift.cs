/*
 * Shows a gift-pack popup built from the static message UITopLeft_New.nowGiftMsg, counts down its
 * remaining seconds and sends a purchase request. Show finds the child widgets once, fills them
 * from the message and opens the window only when a message exists. FixedUpdate then ticks the
 * countdown and hides the window at zero. Buy either prompts for a gem top-up or asks for
 * confirmation, and both paths end in SendMsg.
 */
using UnityEngine;

/// <summary>
///该类主要功能:玩家升级时候弹的礼包
/// </summary>
public class UIPreGift : UIWindow
{
    private bool bInit = false;
    private UILabel labDes1;
    private UILabel labDes2;
    private UILabel labDes3;
    private UILabel labDesBig;
    private UILabel labTime;
    private UILabel labPrice;
    private UILabel labPriceNow;
    /// <summary>
    /// Five fixed reward slots, found as the children Item_Goods0 to Item_Goods4 in Init.
    /// </summary>
    private Item_Good[] goods = new Item_Good[5];

    /// <summary>
    /// Countdown state: bUpdate enables ticking, updatetime is the seconds left until the next
    /// tick, and endTime is the remaining seconds shown.
    /// </summary>
    private bool bUpdate = false;
    private float updatetime = 1f;
    private int endTime = 0;

    /// <summary>
    /// Looks up child widgets by name only on the first call, so Show can be called repeatedly.
    /// </summary>
    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labDes1 = transform.FindChild("Lab1").GetComponent<UILabel>();
        labDes2 = transform.FindChild("Lab2").GetComponent<UILabel>();
        labDes3 = transform.FindChild("Lab3").GetComponent<UILabel>();
        labDesBig = transform.FindChild("Label_Big").GetComponent<UILabel>();
        labTime = transform.FindChild("Label_Time").GetComponent<UILabel>();
        labPrice = transform.FindChild("Label_Price").GetComponent<UILabel>();
        labPriceNow = transform.FindChild("Label_PriceNow").GetComponent<UILabel>();

        for (int i = 0; i < 5; i++)
            goods[i] = transform.FindChild("Item_Goods" + i).GetComponent<Item_Good>();
    }
    public override void Show()
    {
        Init();
        InitData();
        if (UITopLeft_New.nowGiftMsg != null)
            base.Show();
    }
    

    private void InitData()
    {
        MSGS2C_PRE_PRIVILEGEGOODS curData = UITopLeft_New.nowGiftMsg;
        if(curData == null)
        {
            // Without a message the window is hidden and the labels keep their previous text, and
            // Show then skips base.Show.
            Hide();
            return;
        }
        labDes1.text = curData.szLeftStr;
        labDesBig.text = curData.szMiddleStr;
        labDes2.text = curData.szRightStr;
        // Places the right-hand text 5 units past the middle label's x plus its width, so it
        // follows the middle text whatever its length.
        labDes2.transform.localPosition = new Vector3(labDesBig.transform.localPosition.x + labDesBig.width + 5, labDes2.transform.localPosition.y, 0);
        labDes3.text = curData.szBottomStr;
        labPrice.text = curData.nGemPrice + UnitySingleton<DataManager>.Instance.GetString(150155);//#钻石
        labPriceNow.text =  curData.nGemPriceNow +  UnitySingleton<DataManager>.Instance.GetString(150155);//#钻石

        // Server time is in milliseconds, so it is divided by 1000 before it is subtracted from
        // the end time in seconds; for example, an end of 1000 and a server time of 940000 give 60
        // seconds.
        endTime = (int)(curData.nEndTime - (uint)(Global.ServerTime / 1000));
        labTime.text = Helper.GetTimeShow(endTime);
        bUpdate = true;
        updatetime = 1f;
        for(int i = 0;i < 5;i++)
        {
            // Slots past curData.num, or with goods index 0, show empty; with num 3, slots 3 and 4
            // are empty.
            if(i<curData.num)
            {
                if(curData.data[i].nGoodsIndex!=0)
                    goods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(curData.data[i].nGoodsIndex), curData.data[i].nGoodsNum);
                else
                    goods[i].ShowEmpty();
            }
            else
                goods[i].ShowEmpty();
        }
    }
    
    public void Buy()
    {
        // The price is read from the current message at click time, not from the labels.
        int gem = (int)UITopLeft_New.nowGiftMsg.nGemPriceNow;
        // If the price exceeds the gem balance, the top-up prompt gets SendMsg as its callback;
        // otherwise a confirm dialog tagged BuyPreGift routes its answer to OnMessageEvent.
        if (gem > GameCurrency.Gem)
            UnitySingleton<UIManager>.Instance.TryGoodsTip_Gem(gem, SendMsg);
        else
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(150771), gem), MessageDisposType.BuyPreGift, OnMessageEvent);
    }

    public void SendMsg()
    {
        // The request carries only the message's nID.
        MSGC2S_PRE_BUYPRIVILEGEGOODS buyPrivilege = new MSGC2S_PRE_BUYPRIVILEGEGOODS();
        buyPrivilege.nID = UITopLeft_New.nowGiftMsg.nID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(buyPrivilege));
    }

    private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        switch (messageType)
        {
            case MessageDisposType.BuyPreGift:
                // Only the OK button of the BuyPreGift dialog sends the request; other buttons or
                // dialog types do nothing.
                if (Event == EBtnType.OK) 
                    SendMsg();
                
                break;
        }
    }

    void FixedUpdate()
    {
        if (bUpdate)
        {
            updatetime -= Time.deltaTime;
            // updatetime falls by the frame step on each call; once it drops below 0.01, about a
            // second has passed, so it resets to 1 and endTime drops by one.
            if (updatetime < 0.01f)
            {
                updatetime = 1f;
                endTime--;
                labTime.text = Helper.GetTimeShow(endTime);
            }
            // This is checked on every call, so a message whose end time has already passed hides
            // the window on the first tick.
            if(endTime<=0)
            {
                bUpdate = false;
                Hide();
            }
        }
    }
}
