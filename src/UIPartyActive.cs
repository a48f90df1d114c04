/*
 * Drives the panel for one party activity. Show takes a server message, finds the matching
 * ApPartyInfo, sets each reward's claim state, and fills a wrap list of five recycled
 * Item_PartyActive rows. It also shows the side labels for the player's rank and value, a
 * countdown to the end day, and up to four go-way buttons. Static members hold each activity's
 * red-dot state, fed by server messages. They also hold flags that FixedUpdate and other UI read,
 * such as bCheckRank, which triggers a rank refresh on the next fixed step. The current activity
 * id is kept in partyActID while the panel is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPartyActive : MonoBehaviour
{
    #region param
    private UILabel labDes1;        //说明1
    private UILabel labDes2;        //右边数据1
    private UILabel labDes3;        //说明2
    private UILabel labDes4;        //右边数据2
    private UILabel labDes5;        //说明3
    private UILabel labCountDown;   //倒计时

    /// <summary>
    /// Init fills only the first four of these slots, and Show uses only indices 0 to 3.
    /// </summary>
    private GameObject[] Btn_Up = new GameObject[5];
    private GameObject _objLabTip;
    private GameObject btn_rankings;        //排行按钮
    /// <summary>
    /// The five recycled rows of the wrap list. Row names end in 1 to 5, and that number minus one
    /// is the index here.
    /// </summary>
    private Item_PartyActive[] item_PartyAc = new Item_PartyActive[5];

    private UIMyWrapContent uiWrap;
    private SpringPanel springP;
    private UIScrollView uiScrollViewSe;
    private UIPanel panelSe;

    private UIBeginRank uiBeginRank;

    private bool bInit;
    /// <summary>
    /// True once the server day is past the activity's EndDay. In that state reward claim flags
    /// come from the message, and no rank or countdown is shown.
    /// </summary>
    private bool bState;                    //活动是否准备中

    /// <summary>
    /// Points at the reward list of the current ApPartyInfo, not at a copy. Show writes RewardState
    /// into those same objects.
    /// </summary>
    private List<ApPartyReward> showList = new List<ApPartyReward>();
    private ApPartyInfo currInfo = new ApPartyInfo();

    private int CountDownTime = 0;
    private bool bTimeGo = false;
    private float useTime = 1f;

    /// <summary>
    /// Kept so the rankings button can query again with the same activity id.
    /// </summary>
    public MSGS2C_BEGINACT_INFO myMsg = new MSGS2C_BEGINACT_INFO(); //存一份msg以便再查询数据使用

    #endregion

    #region 静态公用数据类
    /// <summary>
    /// Maps an activity id to its red-dot state. It is static, so it is shared by every instance
    /// and lasts until ClearData.
    /// </summary>
    static Dictionary<int, int> ActiveRedTipList = new Dictionary<int, int>();//0:无红点 1:有红点 2：领取过
    static public bool bHaveReword = false;
    /// <summary>
    /// Set to true from outside; the next FixedUpdate of an active panel refreshes the rank view
    /// once and clears it again.
    /// </summary>
    static public bool bCheckRank = false;
    static public bool bHaveActive = false;
    /// <summary>
    /// Id of the activity on display. It is 0 while the panel is hidden.
    /// </summary>
    static public int partyActID = 0;
    /// <summary>
    /// Merges the message into the red-dot map: listed ids are inserted or overwritten, and ids not
    /// in the message keep their old state. A null message or data array changes nothing.
    /// </summary>
    static public void GetRedTipListByMSG(MSGS2C_BEGINACT_REDPOINT msg)
    {
        if(msg == null)
        {
            return;
        }
        if(msg.data == null)
        {
            return;
        }
        for (int i = 0; i < msg.data.Length;i++)
        {
            if (ActiveRedTipList.ContainsKey(msg.data[i].nInfoID))
            {
                ActiveRedTipList[msg.data[i].nInfoID] = msg.data[i].nState;
            }
            else 
            { 
                ActiveRedTipList.Add(msg.data[i].nInfoID, msg.data[i].nState); 
            }
        }
    }
    /// <summary>
    /// Inserts or overwrites one id's red-dot state.
    /// </summary>
    static public void UpdateRedTipList(int key,int value)
    {
        if (ActiveRedTipList.ContainsKey(key))
        {
            ActiveRedTipList[key] = value;
        }
        else 
        {
            ActiveRedTipList.Add(key, value);
        }
    }
    /// <summary>
    /// Ids never reported read as 0, the same as having no red dot.
    /// </summary>
    static public int GetRedTipByID(int id)
    {
        if (ActiveRedTipList == null)
        {
            return 0;
        }
        if(ActiveRedTipList.ContainsKey(id))
        {
            return ActiveRedTipList[id];
        }
        return 0;
   }
    static public void ClearData()
    {
        ActiveRedTipList.Clear();
    }
    //检查领取
    static public void CheckHaveReword()
    {
        bHaveReword = false;
        if (ActiveRedTipList == null)
        {
            return;
        }
        foreach (KeyValuePair<int, int> kvp in ActiveRedTipList)
        {
            if(kvp.Value == 1)
            {
                bHaveReword = true;
                return;
            }
        }
    }
    /// <summary>
    /// bHaveActive becomes true only when both the server day and the last end day are positive and
    /// the server day is at most one past the end day. For example, with an end day of 7, server
    /// days 1 to 8 count as active and day 9 does not.
    /// </summary>
    static public void CheckHaveActive()
    {
        bHaveActive = false;
        int serverday = UnitySingleton<DataManager>.Instance.nStartServerDay;
        if(serverday <= 0)
        {
            return;
        }
        int endday = UnitySingleton<DataManager>.Instance.GetLastApPartyEndTime();
        if(endday <= 0)
        {
            return;
        }
        //GetLastApPartyEndTime   负数为今天开启（负数倒数为领取时间）
        // 正数为最晚结束时间+1  需开启 < 正数
        if (serverday > endday + 1)
        {
            return;
        }
        bHaveActive = true;
    }
    #endregion

    #region 内置函数
    /// <summary>
    /// Looks up all child widgets once and connects the wrap list's item callback. Show calls it
    /// after saving the message, before any widget is used.
    /// </summary>
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        Transform desList = transform.FindChild("DesList");
        labDes1 = desList.transform.FindChild("labDes1").GetComponent<UILabel>();
        labDes2 = desList.transform.FindChild("labDes2").GetComponent<UILabel>();
        labDes3 = desList.transform.FindChild("labDes3").GetComponent<UILabel>();
        labDes4 = desList.transform.FindChild("labDes4").GetComponent<UILabel>();
        labDes5 = desList.transform.FindChild("labDes5").GetComponent<UILabel>();
        labCountDown = transform.FindChild("LabC").GetComponent<UILabel>();
        _objLabTip = transform.FindChild("_LabTip").gameObject;


        uiWrap = transform.FindChild("Panel_Achieve").GetComponent<UIMyWrapContent>();
        springP = transform.FindChild("Panel_Achieve").GetComponent<SpringPanel>();
        uiScrollViewSe = transform.FindChild("Panel_Achieve").GetComponent<UIScrollView>();
        panelSe = transform.FindChild("Panel_Achieve").GetComponent<UIPanel>();
        btn_rankings = transform.FindChild("Btn_rankings").gameObject;
        uiBeginRank = transform.FindChild("UIRank").GetComponent<UIBeginRank>();

        for (int i = 0; i < 5;i++ )
        {
            item_PartyAc[i] = transform.FindChild("Panel_Achieve/Item_Party" + (i + 1).ToString()).GetComponent<Item_PartyActive>();
        }

        for(int i = 0; i < 4;i++)
        {
            Btn_Up[i] = transform.FindChild("UpBtnList/BtnUp_" + (i + 1).ToString()).gameObject;
        }

        uiWrap.onInitializeItem = OnInitializeItem;
    }

    /// <summary>
    /// Called by the wrap list when a row is recycled. The slot number is parsed from the object
    /// name, so "Item_Party3" fills item_PartyAc[2]. realIndex runs from 0 down to minIndex, so its
    /// absolute value is the list index. For example, realIndex -6 shows showList[6], and an index
    /// past the list end hides the row.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("Item_Party"))
        {
            int slotNumber = 0;
            int.TryParse(go.name.Replace("Item_Party", string.Empty), out slotNumber);

            int i = Mathf.Abs(realIndex);
            if (i > showList.Count - 1)
            {
                item_PartyAc[slotNumber - 1].Hide();
                return;
            }
            item_PartyAc[slotNumber-1].SetData(showList[i],currInfo.id);
        }
    }
    #endregion

    #region show
    /// <summary>
    /// A null message is ignored. If there is no config for the message's id, the error is logged
    /// and the panel is hidden.
    /// </summary>
    public void Show(MSGS2C_BEGINACT_INFO msg)
    {
        if (null == msg)
            return;

        myMsg = msg;
        partyActID = msg.nInfoID;
        Init();
        ApPartyInfo info = UnitySingleton<DataManager>.Instance.GetApPartyInfoByID(msg.nInfoID);
        if (info == null)
        {
            Debug.LogError("未找到该开服派对活动："+msg.nInfoID);
            Hide();
            return;
        }
        currInfo = info;

        // True when the server day is past EndDay. For example, EndDay 7 is false on day 7 and
        // true on day 8.
        bState = (UnitySingleton<DataManager>.Instance.nStartServerDay <= info.EndDay ? false : true);
        //领取状态处理
        for (int i = 0; i < info.ApPartyReward.Count; i++)
        {
            if (bState)
            {
                info.ApPartyReward[i].RewardState = msg.GetnFlagBynItemID(info.ApPartyReward[i].id);
            }
            else
            {
                // While the activity is still within its days, every reward gets -1 instead of the
                // server flag.
                info.ApPartyReward[i].RewardState = -1;
            }
        }
        showList = info.ApPartyReward;
        // The wrap list scrolls across indices from 1 - Count up to 0, matching the negative
        // realIndex handled in OnInitializeItem.
        uiWrap.minIndex = 1 - showList.Count;
        // With more than five rewards, the five rows hold the first five and the wrap list
        // recycles them while scrolling. With five or fewer, extra rows are hidden.
        if (showList.Count > 5)
        {
            uiWrap.maxIndex = 0;
            uiWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < 5; i++)
            {
                item_PartyAc[i].SetData(showList[i],info.id);
                // Rows are stacked 155 units apart going down from the top, so row 3 sits at y =
                // -465.
                item_PartyAc[i].transform.localPosition = new Vector3(0, 0 - i * 155, 0);   //155         
            }
        }
        else
        {
            uiWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < 5; i++)
            {
                item_PartyAc[i].transform.localPosition = new Vector3(0, 0 - i * 155, 0);
                if (i >= showList.Count)
                {
                    item_PartyAc[i].Hide();
                }
                else
                {
                    item_PartyAc[i].SetData(showList[i], info.id);
                }
            }
        }

        // Stops any running spring motion and puts the list back at its starting scroll position
        // and clip offset before it is shown again.
        springP.enabled = false;
        uiScrollViewSe.ResetPosition();
        panelSe.transform.localPosition = new Vector3(100, 218, 0);
        panelSe.clipOffset = new Vector2(0f, 30f);

        //左侧信息列表数据刷新
        labDes1.text = UnitySingleton<DataManager>.Instance.GetString(info.RightDes1);
        labDes3.text = UnitySingleton<DataManager>.Instance.GetString(info.RightDes2);
        labDes5.text = UnitySingleton<DataManager>.Instance.GetString(info.RightDes3);

        if (bState)         //准备时 无排名
        {
            labDes2.text = UnitySingleton<DataManager>.Instance.GetString(531109);
            labDes4.text = UnitySingleton<DataManager>.Instance.GetString(531109);
            labCountDown.text = UnitySingleton<DataManager>.Instance.GetString(531110);
            labCountDown.text = MyColor.GetColor(labCountDown.text, EMyColor.Red);
            btn_rankings.SetActive(false);
            _objLabTip.SetActive(true);
            bTimeGo = false;
        }
        else
        {
            bTimeGo = false;
            btn_rankings.SetActive(info.bRanking == 1);
            _objLabTip.SetActive(info.bRanking != 1);
            // Must run before the countdown code below, because that code then overwrites
            // labCountDown in every case.
            ShowRightLab(info.id, msg.nRank, msg.nValue);
            // Seconds until the end of the activity's last day. Zero or less shows the ended text
            // in red and no countdown.
            CountDownTime = GetActiveTime(info.EndDay);
            if (CountDownTime <= 0)
            {
                labCountDown.text = UnitySingleton<DataManager>.Instance.GetString(531110);
                labCountDown.text = MyColor.GetColor(labCountDown.text, EMyColor.Red);
                bTimeGo = false;
            }
            else
            {
                labCountDown.text = Helper.GetTimeShowAll(CountDownTime);
                labCountDown.text = MyColor.GetColor(labCountDown.text, EMyColor.Green);
                // Restarts the one-second step so the first tick comes a full second after the
                // panel opens.
                useTime = 1f;
                bTimeGo = true;
            }
        }
        // Every go-way button is hidden first, so buttons from a previous activity do not stay
        // visible. Only the first four go-ways get a button, and the rest are ignored.
        for (int i = 0; i < 4;i++)
            Btn_Up[i].SetActive(false);
        for (int i = 0; i < info.ApPartyGoWay.Count; i++)
        {
            if (i < 4)
            {
                Btn_Up[i].transform.FindChild("bg").GetComponent<UISprite>().spriteName = info.ApPartyGoWay[i].spIcon;    //设置图标
                Btn_Up[i].transform.FindChild("Lab1").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(info.ApPartyGoWay[i].name);
                Btn_Up[i].SetActive(true);
            }
        }

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Adds whole days left to the seconds left until 23:59:59 of the current server time. For
    /// example, EndDay 7 on server day 5 at 22:30:00 gives 2 × 86400 + 59 + 60 × 29 + 3600 × 1 =
    /// 178199. An end day already past returns 0.
    /// </summary>
    private int GetActiveTime(int endDay)
    {
        int day = endDay - UnitySingleton<DataManager>.Instance.nStartServerDay;
        if (day < 0)
        {
            return 0;
        }
        System.DateTime nowDt = Helper.GetServerUTCTime();
        return day * 86400 + (59 - nowDt.Second + (60 * (59 - nowDt.Minute)) + (3600 * (23 - nowDt.Hour)));
    }

    /// <summary>
    /// Fills the two right-hand value labels for the activity id. Where a rank is used, rank 0
    /// shows a fixed string instead of a number, and labDes4 shows the player's own measure for
    /// that ranking. Unknown ids clear the labels.
    /// </summary>
    private void ShowRightLab(int id, int nRank, int nValue)
    {
        switch (id)
        {
            case 1://全服等级
                labDes2.text = nRank == 0 ? UnitySingleton<DataManager>.Instance.GetString(531113) : nRank.ToString();
                labDes4.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531114), UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel);
                break;
            case 2://家族等级
                // A player with no trade info or no family id gets the same string in both labels.
                if (UnitySingleton<TradeManager>.Instance.myTradeInfo == null || UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid == 0)
                {
                    labDes2.text = UnitySingleton<DataManager>.Instance.GetString(531111);
                    labDes4.text = UnitySingleton<DataManager>.Instance.GetString(531111);
                }
                else
                {
                    labDes2.text = UnitySingleton<TradeManager>.Instance.myTradeInfo.szFamilyName;
                    labDes4.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531114), UnitySingleton<TradeManager>.Instance.myTradeInfo.familylevel);
                }
                break;
            case 3://道骑
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(24, true))
                {
                    uint id1 = UnitySingleton<PlayerManager>.Instance.MainPlayer.myRideLevel;
                    RideLevelInfo rideInfo = UnitySingleton<DataManager>.Instance.GetRideLevelInfo(id1);
                    // If there is no ride level entry, the labels keep whatever they showed
                    // before.
                    if (rideInfo == null)
                    { return; }
                    labDes2.text = nRank == 0 ? UnitySingleton<DataManager>.Instance.GetString(531113) : nRank.ToString();
                    labDes4.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531115), rideInfo.Rank, rideInfo.SLevel);
                }
                else
                {
                    labDes2.text = UnitySingleton<DataManager>.Instance.GetString(531113);
                    labDes4.text = UnitySingleton<DataManager>.Instance.GetString(531112);
                }
                break;
            case 4://充值
                labDes2.text = nRank == 0 ? UnitySingleton<DataManager>.Instance.GetString(531113) : nRank.ToString();
                labDes4.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531116),
                UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("PayGem"));
                break;
            case 5://宝石
                labDes2.text = nRank == 0 ? UnitySingleton<DataManager>.Instance.GetString(531113) : nRank.ToString();
                int allJewelLevelAndNum = 0;
                int allJewelNum = 0;
                UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyEquipInlayInfo(out allJewelLevelAndNum, out allJewelNum);
                labDes4.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531114), allJewelLevelAndNum);
                break;
            case 6://战力排行
                labDes2.text = nRank == 0 ? UnitySingleton<DataManager>.Instance.GetString(531113) : nRank.ToString();
                labDes4.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.PowerValue.ToString();
                break;
            default:
                labDes2.text = string.Empty;
                labDes4.text = string.Empty;
                labCountDown.text = string.Empty;
                break;
        }
    }

    /// <summary>
    /// Clearing partyActID tells readers of the static that no party activity is on display.
    /// </summary>
    public void Hide()
    {
        currInfo = null;
        showList = null;
        partyActID = 0;
        this.gameObject.SetActive(false);
    }
    #endregion

    #region Unity
    /// <summary>
    /// Handles two things once per fixed step: a requested rank refresh, and the end countdown. The
    /// countdown takes fixedDeltaTime off useTime and removes one second once it drops to 0.01 or
    /// below. At zero it shows the ended text in red and stops.
    /// </summary>
    private void FixedUpdate()
    {
        if (bCheckRank)
        {
            bCheckRank = false;
            uiBeginRank.SetData();  
        }

        if (bTimeGo)
        {
            useTime = useTime - Time.fixedDeltaTime;
            if (useTime <= 0.01f)
            {
                CountDownTime--;
                useTime = 1f;
                labCountDown.text = Helper.GetTimeShowAll(CountDownTime);
                labCountDown.text = MyColor.GetColor(labCountDown.text, EMyColor.Green);
                if (CountDownTime <= 0)
                {
                    labCountDown.text = UnitySingleton<DataManager>.Instance.GetString(531110);
                    labCountDown.text = MyColor.GetColor(labCountDown.text, EMyColor.Red);
                    bTimeGo = false;
                }
            }
        }
    }
    #endregion

    #region 其他函数
    /// <summary>
    /// Button names are routed here. "BtnUp_N" opens go-way N of the current activity; N comes from
    /// the name, and 0 or a failed parse does nothing.
    /// </summary>
    public void _OnClick(string name)
    {
        //打开功能帮助
        if (name.StartsWith("BtnUp_"))
        {
            string[] sArray = name.Split(new char[] { '_' });//根据_分割
            int ids = 0;
            int.TryParse(sArray[1], out ids);
            if (0 != ids)
            {
                if(null != currInfo)
                {
                    ApPartyGoWay info = currInfo.GetApPartyGoWayByID(ids);
                    if (info.goInfo != null)
                    {
                        if (info.goInfo.GoWay(192, null))
                        {
                            // The reopen parameter is "1_" followed by the activity id, for
                            // example "1_3". It is stored after the window is closed so the panel
                            // can be brought back to the same activity.
                            string Param = "1_" + currInfo.id;
                            UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIBeginActive);
                            UIManager.SetUIReOpenData(Param);
                        }
                    }
                }
            }
        }
        //帮助按钮
        switch (name)
        {
            case "btnHelp":
                if (null != currInfo)
                {
                    UnitySingleton<UIManager>.Instance.ShowHelp(currInfo.HelpDesID, 100242, NGUIText.Alignment.Left);
                }
                break;
            // Sends a query for the stored activity id with ucRank set to 1.
            case "Btn_rankings":            //使用myMsg 信息 重新发起查询
                {
                    MSGC2S_BEGINACT_QUERYINFO msgs2 = new MSGC2S_BEGINACT_QUERYINFO();
                    msgs2.nInfoID = myMsg.nInfoID;
                    msgs2.ucRank = 1;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgs2));
                }
                break;
        }
    }
    #endregion
}
