/*
 * Prayer window for the guild statue. It shows the statue's level, buff and score progress, three
 * offering items and the prayer count, and pops up a timed speech bubble. Show requests fresh
 * prayer info from the server and immediately draws what the trade manager already holds. The
 * static flags drive later redraws: bOpen redraws and shows an opening line, and bRefresh redraws
 * and shows a prayer line. FixedUpdate handles each flag once and also counts down the bubble's
 * display time.
 */
using UnityEngine;

public class UITradeSacrifice : UIWindow {

    public static bool bRefresh = false;

    public static bool bOpen = false;

    private Item_TradeSacrifice[] items = new Item_TradeSacrifice[3];

    private bool bInit = false;

    UILabel labName = null;

    UILabel labBuff = null;

    UISlider sliExp = null;

    UILabel labExp = null;

    UILabel labBuyInfo = null;

    GameObject objTalk = null;

    UILabel labTalk = null;

    /// <summary>
    /// Seconds the bubble stays visible. Each new line resets it to 5, which restarts the
    /// countdown.
    /// </summary>
    float showTalkTime = 5f;

    bool timeGo = false;

    /// <summary>
    /// Picks a random opening line; Random.Range with int bounds returns 0 to Count-1. An empty
    /// list returns before the bubble is touched, so the bubble's visibility, text and countdown
    /// stay as they were.
    /// </summary>
    void OpenUITalk()
    {
        if (UnitySingleton<TradeManager>.Instance.tradeConfig.pray.openTalk.Count == 0)
        {
            return;
        }
        showTalkTime = 5f;
        timeGo = true;
        objTalk.SetActive(true);
        int idex = UnityEngine.Random.Range(0, UnitySingleton<TradeManager>.Instance.tradeConfig.pray.openTalk.Count);
        labTalk.text = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<TradeManager>.Instance.tradeConfig.pray.openTalk[idex].lanID);
    }

    /// <summary>
    /// Works like OpenUITalk, but draws from the prayTalk list.
    /// </summary>
    void DrinkTalk()
    {
        if (UnitySingleton<TradeManager>.Instance.tradeConfig.pray.prayTalk.Count == 0)
        {
            return;
        }
        showTalkTime = 5f;
        timeGo = true;
        objTalk.SetActive(true);
        int idex = UnityEngine.Random.Range(0, UnitySingleton<TradeManager>.Instance.tradeConfig.pray.prayTalk.Count);
        labTalk.text = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<TradeManager>.Instance.tradeConfig.pray.prayTalk[idex].lanID);
    }

    private void InitComponent()
    {
        if (bInit == true)
            return;

        bInit = true;
        labName = gameObject.transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labBuff = gameObject.transform.FindChild("Lab_Buff").GetComponent<UILabel>();
        labExp = gameObject.transform.FindChild("Lab_Exp").GetComponent<UILabel>();
        sliExp = gameObject.transform.FindChild("ProgressExp").GetComponent<UISlider>();
        objTalk = gameObject.transform.FindChild("DiaoXiangTalk").gameObject;
        labTalk = objTalk.transform.FindChild("Lab_Talk").GetComponent<UILabel>();
        for (int i = 0; i < 3; i++)
        {
            items[i] = gameObject.transform.FindChild("Item_Drink"+ (i + 1).ToString()).GetComponent<Item_TradeSacrifice>();
        }
        labBuyInfo = gameObject.transform.FindChild("Lab_BuyNum").GetComponent<UILabel>();
    }

    private void SetData()
    {
        MyTradeSacrificeInfo mtsi = UnitySingleton<TradeManager>.Instance.myTradePayInfo;
        if (mtsi != null)
        {
            labName.text = UnitySingleton<DataManager>.Instance.GetString(100237) + 
                "LV." + mtsi.scoleLevell.ToString();
            labBuff.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100238),
                (mtsi.buffAdd / 100).ToString());
            // A maxscole of 0 or less is treated as the top level: the full-level text and a full
            // slider.
            if (mtsi.maxscole > 0)
            {
                // Progress is measured within the current level. Score 150 with startScore 100 and
                // maxscole 300 gives 50/200 and a slider value of 0.25. Multiplying by 1f first
                // forces floating-point division.
                sliExp.value = 1f * (mtsi.scole - mtsi.startScore) / (mtsi.maxscole - mtsi.startScore);
                if (mtsi.scole < mtsi.maxscole)
                {
                    labExp.text = (mtsi.scole - mtsi.startScore).ToString() + "/" + (mtsi.maxscole - mtsi.startScore).ToString();
                }
            }
            else
            {
                //已满级
                labExp.text = UnitySingleton<DataManager>.Instance.GetString(150517);
                sliExp.value = 1.0f;
            }
        }
        for (int i = 0; i < 3; i++)
        {
            // Fills exactly three items from the first three entries of myPrayGL.
            items[i].SetData(UnitySingleton<TradeManager>.Instance.tradeConfig.pray.myPrayGL[i]);
        }
        int maxVipCount = UnitySingleton<TradeManager>.Instance.GetPrayVipCount();
        // Chooses between two format strings depending on whether prayers remain. Both are filled
        // with used/max.
        if (UnitySingleton<TradeManager>.Instance.HavePrayBunNum())
        {
            labBuyInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(101112),
                UnitySingleton<TradeManager>.Instance.GetPrayUseCount() + "/" + UnitySingleton<TradeManager>.Instance.GetPrayMaxCount());
        }
        else
        {
            labBuyInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(101114),
                UnitySingleton<TradeManager>.Instance.GetPrayUseCount() + "/" + UnitySingleton<TradeManager>.Instance.GetPrayMaxCount());
        }
        // A VIP line is appended only when the VIP prayer count is positive. It shows the current
        // VIP level and that count.
        if (maxVipCount > 0)
        {
            labBuyInfo.text += string.Format(UnitySingleton<DataManager>.Instance.GetString(101113),
                    MyVip.vipLV,
                    UnitySingleton<TradeManager>.Instance.GetPrayVipCount());
        }
    }

    private void SendRequest()
    {
        MSGC2S_FAMILY_QUESTPRAYINFO myPayInfo = new MSGC2S_FAMILY_QUESTPRAYINFO();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(myPayInfo));
    }

    /// <summary>
    /// The server reply is not awaited. SetData draws the cached data now, and later redraws happen
    /// when a static flag is raised.
    /// </summary>
    public override void Show()
    {
        base.Show();
        InitComponent();
        SendRequest();
        SetData();
    }

    void FixedUpdate()
    {
        // Each flag is handled once per raise. When both are set in one frame, the prayer line is
        // replaced by the opening line.
        if (bRefresh == true)
        {
            bRefresh = false;
            SetData();
            DrinkTalk();
        }

        if (bOpen)
        {
            SetData();
            bOpen = false;
            OpenUITalk();
        }

        if (timeGo)
        {
            showTalkTime -= Time.deltaTime;
            // Uses a small tolerance, so the bubble hides once 0.01 seconds or less remain.
            if (showTalkTime <= 0.01f)
            {
                objTalk.SetActive(false);
                timeGo = false;
            }
        }
    }

    /// <summary>
    /// Only btnClose is handled; other button names are ignored.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        { 
            case "btnClose":
                Hide();
                break;
        }
    }

    public void ShowHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(100611, 100242);
    }

    public override void Hide()
    {
        base.Hide();
    }
}
