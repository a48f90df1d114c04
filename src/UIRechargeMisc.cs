/*
 * Drives the rebate and level-fund reward panel of the recharge activity window. Rewards live in
 * the static rewardList, filled either by ShowLvFund from the level-fund config or by
 * SetRewardList from tier data. Show and FixedUpdate sort the list by state and need, then
 * ShowUIData lays it out over four pooled rows, and the wrap content recycles those rows when
 * there are more than four. Setting the public static bRefresh makes the next FixedUpdate rebuild
 * the fund list, mark rewardID as claimed, re-sort and redraw, then clear rewardID. ShowOther
 * fills the header for the four rebate kinds.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

public class UIRechargeMisc : MonoBehaviour
{
    bool bInit;
    #region 界面组件
    GameObject objLvFund; // 等级基金
    UILabel labTime_L;
    UILabel labNum_L;
    UILabel labGem_L;
    GameObject objBuy_L;
    GameObject objBtn_L;

    GameObject objOther; //特殊
    UILabel labGem_;
    UILabel labGem;
    UILabel labTip;
    UILabel labTip_R;
    UILabel labTime;
    Transform objGem;
    #endregion
    #region 滚动组件
    UIPanel panel;
    UIScrollView panelView;
    UIMyWrapContent myWrap;
    #endregion

    /// <summary>
    /// Four row objects are reused for any number of rewards; Init finds them by the names
    /// item_Reward1 to item_Reward4.
    /// </summary>
    const int maxItem = 4;
    Item_RechargeReward[] Items = new Item_RechargeReward[maxItem];

    /// <summary>
    /// Static, so the list keeps its contents between openings and can be read by other code; each
    /// refill clears it first.
    /// </summary>
    public static List<RARewardInfo> rewardList = new List<RARewardInfo>();

    /// <summary>
    /// Set from the fund config in ShowLvFund and compared with the player's gems on the buy click;
    /// it stays 0 if the config is missing.
    /// </summary>
    int lvFundCost = 0; // 领取等级基金所需宝石数

    public static List<int> LvFundGetList = new List<int>(); //等级基金领取列表
    public static List<int> RRebateList = new List<int>(); // 充值返利领取列表
    public static List<int> RDRebateList = new List<int>(); // 充值返利每日领取列表
    public static List<int> CRebateList = new List<int>(); // 消费返利领取列表
    public static List<int> CDRebateList = new List<int>(); // 消费返利每日领取列表
    /// <summary>
    /// Read by UpdateReward on the next refresh and reset to 0 afterwards, so only the reward just
    /// claimed is marked.
    /// </summary>
    public static int rewardID = 0; // 领奖后存储充值返利ID(只是放在static里方便刷新)

    public static bool bRefresh = false;
    void Init()
    {
        if (bInit) return;
        bInit = true;

        #region 初始化组件
        panelView = transform.FindChild("PanelReward").GetComponent<UIScrollView>();
        panel = transform.FindChild("PanelReward").GetComponent<UIPanel>();

        objLvFund = transform.FindChild("objLvFund").gameObject;
        labTime_L = objLvFund.transform.FindChild("Lab_Time").GetComponent<UILabel>();
        labNum_L = objLvFund.transform.FindChild("Lab_Num").GetComponent<UILabel>();
        labGem_L = objLvFund.transform.FindChild("Buy/Lab_Gem").GetComponent<UILabel>();
        objBtn_L = objLvFund.transform.FindChild("Buy").gameObject;
        objBuy_L = objLvFund.transform.FindChild("sprBuy").gameObject;

        objOther = transform.FindChild("objOther").gameObject;
        labGem_ = objOther.transform.FindChild("Lab_Gem_").GetComponent<UILabel>();
        labGem = objOther.transform.FindChild("Gem/Lab_Gem").GetComponent<UILabel>();
        labTip = objOther.transform.FindChild("LabTip").GetComponent<UILabel>();
        labTip_R = objOther.transform.FindChild("LabTip_R").GetComponent<UILabel>();
        labTime = objOther.transform.FindChild("Lab_Time").GetComponent<UILabel>();
        objGem = objOther.transform.FindChild("Gem");

        myWrap = panelView.GetComponent<UIMyWrapContent>();
        // Wired once here; the wrap content calls OnInitializeItem whenever it recycles a row
        // while scrolling.
        myWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(OnInitializeItem);

        for (int i = 0; i < maxItem; i++)
        {
            Items[i] = myWrap.transform.FindChild("item_Reward" + (i + 1).ToString()).GetComponent<Item_RechargeReward>();
        }
        #endregion
    }
    public void Show()
    {
        gameObject.SetActive(true);

        Init();

        if (UIRechargeActivity.openType == RechargeActiveType.lvFund)
        {
            ShowLvFund();
        }
        // Sorting happens before drawing. For lvFund the list was just rebuilt; otherwise it holds
        // whatever SetRewardList last put in.
        rewardList.Sort(Compare);
        ShowUIData();
    }
    void ShowLvFund()
    {
        objOther.SetActive(false);
        objLvFund.SetActive(true);

        LevelFundConfig lvInfo = UnitySingleton<DataManager>.Instance.miscConfig.LvFund;

        // Without a config the header is left unchanged and rewardList keeps its previous entries.
        if (lvInfo == null)
        {
            // 错误
            return;
        }

        lvFundCost = lvInfo.costgem;

        labNum_L.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150751), lvInfo.backGem);
        labGem_L.text = lvFundCost.ToString();

        string beginTime = lvInfo.begintime + " - ";
        beginTime += lvInfo.endtime;
        labTime_L.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150752), beginTime);

        // An empty claim list is treated as not bought, so the buy button shows instead of the
        // bought marker.
        if (LvFundGetList.Count == 0)
        {
            objBtn_L.SetActive(true);
            objBuy_L.SetActive(false);
        }
        else
        {
            objBtn_L.SetActive(false);
            objBuy_L.SetActive(true);
        }

        rewardList.Clear();
        for (int i = 0; i < lvInfo.lvList.Count; i++)
        {
            RARewardInfo RI = lvInfo.lvList[i];
            // For fund tiers the id is the required level, so it also serves as the sort key and
            // the level check.
            RI.needNum = RI.nID;
            // Before purchase each tier keeps whatever state its entry already holds. After
            // purchase, claimed ids get 1, reached levels get 3 and higher levels get 2. Example:
            // at player level 30, an unclaimed tier 25 gets 3 and tier 40 gets 2.
            if (LvFundGetList.Count > 0)
            {
                if (LvFundGetList.Contains(lvInfo.lvList[i].nID))
                {
                    RI.state = 1;
                }
                else
                {
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= RI.needNum)
                    {
                        RI.state = 3;
                    }
                    else
                    {
                        RI.state = 2;
                    }

                }
            }
            rewardList.Add(RI);
        }
    }
    void ShowOther(int gem, uint starTime, uint endTime)
    {
        Init();
        objOther.SetActive(true);
        objLvFund.SetActive(false);

        switch (UIRechargeActivity.openType)
        {
            case RechargeActiveType.RechargeRebate:
                labGem_.text = UnitySingleton<DataManager>.Instance.GetString(150757);// 累计领取宝石：
                labTip.text = UnitySingleton<DataManager>.Instance.GetString(150761);// 累计充值每满100宝石可领取奖励
                labTip_R.text = UnitySingleton<DataManager>.Instance.GetString(150765);
                break;
            case RechargeActiveType.RechargeRebate_Day:
                labGem_.text = UnitySingleton<DataManager>.Instance.GetString(150758);
                labTip.text = UnitySingleton<DataManager>.Instance.GetString(150762);
                labTip_R.text = UnitySingleton<DataManager>.Instance.GetString(150765);
                break;
            case RechargeActiveType.ConsumeRebate:
                labGem_.text = UnitySingleton<DataManager>.Instance.GetString(150759);
                labTip.text = UnitySingleton<DataManager>.Instance.GetString(150763);
                labTip_R.text = UnitySingleton<DataManager>.Instance.GetString(150766);
                break;
            case RechargeActiveType.ConsumeRebate_Day:
                labGem_.text = UnitySingleton<DataManager>.Instance.GetString(150760);
                labTip.text = UnitySingleton<DataManager>.Instance.GetString(150764);
                labTip_R.text = UnitySingleton<DataManager>.Instance.GetString(150766);
                break;
        }

        // Places the gem value 40 units past the end of the label, measured from a fixed left edge
        // at -520; a label 200 wide puts it at x = -280.
        objGem.localPosition = new Vector3(-520 + labGem_.width + 40, 0, 0);
        labGem.text = gem.ToString();

        // Both times go through Helper.GetUTCTime and are shown as "start - end" in year-month-day
        // hour:minute:second form.
        labTime.text = Helper.GetUTCTime(starTime).ToString("yyyy-MM-dd HH:mm:ss") + " - " + Helper.GetUTCTime(endTime).ToString("yyyy-MM-dd HH:mm:ss");
    }
    void ShowUIData()
    {
        // Indices run from -(Count-1) to 0, and OnInitializeItem turns them back into list
        // positions with Mathf.Abs; 7 rewards give minIndex -6.
        myWrap.minIndex = -rewardList.Count + 1;
        myWrap.maxIndex = 0;

        // With more than four rewards, all four rows are filled from the top and the wrap is
        // enabled to recycle them. Otherwise unused rows are hidden and the wrap's enabled flag is
        // left as it is; OnInitializeItem turns it off if it fires.
        if (rewardList.Count > maxItem)
        {
            for (int i = 0; i < maxItem; i++)
            {
                Items[i].gameObject.SetActive(true);
                Items[i].SetData(rewardList[i]);
                // Rows are spaced 160 units apart, so the fourth row sits at y = -480.
                Items[i].transform.localPosition = new Vector3(0, -160 * i, 0);
            }
            panelView.ResetPosition();
            myWrap.enabled = true;
        }
        else
        {
            for (int i = 0; i < maxItem; i++)
            {
                if (i >= rewardList.Count)
                {
                    Items[i].gameObject.SetActive(false);
                }
                else
                {
                    Items[i].gameObject.SetActive(true);
                    Items[i].SetData(rewardList[i]);
                    Items[i].transform.localPosition = new Vector3(0, -160 * i, 0);
                }
            }
        }

        // Puts the scroll view back at its fixed starting offset after each layout.
        panelView.transform.localPosition = new Vector3(0, 93, 0);
    }
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Lists of four or fewer fit without scrolling, so the wrap disables itself on its first
        // callback.
        if (rewardList == null || rewardList.Count == 0 || rewardList.Count <= maxItem)
        {
            myWrap.enabled = false;
            return;
        }

        if (go.name.StartsWith("item_Reward"))
        {
            int index = 0;
            // The row number comes from the object name, e.g. item_Reward3 gives 3, which maps to
            // Items[2].
            int.TryParse(go.name.Replace("item_Reward", string.Empty), out index);

            // Positive real indices lie above the first reward and have no entry, so that row is
            // hidden.
            if (realIndex > 0)
            {
                Items[index - 1].gameObject.SetActive(false);
                return;
            }
            // A real index of -5 shows rewardList[5].
            Items[index - 1].SetData(rewardList[Mathf.Abs(realIndex)]);
        }
    }
    void UpdateReward()
    {
        for (int i = 0; i < rewardList.Count; i++)
        {
            if (rewardList[i].nID == rewardID)
            {
                rewardList[i].state = 1;
            }
        }
    }
    /// <summary>
    /// Higher state sorts first, and within equal state the lower need comes first. Example: (state
    /// 3, need 20) comes before (3, 40), which comes before (2, 10).
    /// </summary>
    int Compare(RARewardInfo a, RARewardInfo b)
    {
        if (a.state > b.state)
        {
            return -1;
        }
        else if (a.state == b.state && a.needNum < b.needNum)
        {
            return -1;
        }
        return 1;
    }
    #region 触发事件
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "btn_Buy":
                {
                    // Checks the current gem balance before asking for confirmation; with too few
                    // gems, the missing-gem tip shows instead.
                    if(lvFundCost > GameCurrency.Gem)
                    {
                        UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM));
                    }
                    else
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(150754), lvFundCost), MessageDisposType.BuyLvFund, OnEvent);
                    }
                }
                break;
            case "btn_Recharge":
                UnitySingleton<UIManager>.Instance.OpenRecharge();
                break;
        }
    }
    void OnEvent(MessageDisposType mType, bool bCheck, EBtnType Event)
    {
        switch (mType)
        {
            case MessageDisposType.BuyLvFund:
                // Only the confirm button sends the purchase request.
                if (Event == EBtnType.OK)
                {
                    UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MC_LEVELFUND_PURCHASE>();
                }
                break;
        }
    }
    #endregion
    /// <summary>
    /// Polls the static flag each physics tick, so setting bRefresh anywhere triggers one rebuild
    /// and redraw on the next tick.
    /// </summary>
    void FixedUpdate()
    {
        if (bRefresh)
        {
            bRefresh = false;
            if (UIRechargeActivity.openType == RechargeActiveType.lvFund)
            {
                ShowLvFund();
            }
            UpdateReward();
            rewardList.Sort(Compare);
            ShowUIData();
            rewardID = 0; // 刷新后及时清零
        }
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void SetRewardList(AccumulateInfo[] data, int curValue)
    {
        rewardList.Clear();
        for (int i = 0; i < data.Length; i++)
        {
            RARewardInfo rew = new RARewardInfo();
            rew.nID = data[i].nID;
            rew.needNum = (int)data[i].nNeedRecharge;

            // A flag of 1 is copied as state 1 (claimed). Otherwise the state is 3 when the
            // current value reaches the requirement and 2 when it does not, the same codes
            // ShowLvFund uses; e.g. need 500 with current 300 gives 2.
            if (data[i].flag == 1)
            {
                rew.state = data[i].flag;
            }
            else
            {
                rew.state = curValue < data[i].nNeedRecharge ? 2 : 3;
            }

            // Reads the fields nGoodsIndex_1..6 and nGoodsCount_1..6 by reflection, so a tier
            // holds up to six goods; a missing pair is logged and skipped.
            for (int j = 1; j < 7; j++)
            {
                string varName = "nGoodsIndex_" + j;
                string varName2 = "nGoodsCount_" + j;

                FieldInfo item = data[i].GetType().GetField(varName);
                FieldInfo itemNum = data[i].GetType().GetField(varName2);

                if (item == null || itemNum == null)
                {
                    if (LOG.LogError) Debug.LogError("未找到的变量:" + varName);
                }
                else
                {
                    // Values pass through ToString and int.Parse, and slots with index 0 or a
                    // count of 0 or below are dropped.
                    int itemValue = int.Parse(item.GetValue(data[i]).ToString());
                    int itemNumValue = int.Parse(itemNum.GetValue(data[i]).ToString());
                    if (itemValue != 0 && itemNumValue > 0)
                    {
                        ArenaReward ar = new ArenaReward();
                        ar.index = itemValue;
                        ar.count = itemNumValue;
                        rew.goodsList.Add(ar);
                    }
                }
            }
            rewardList.Add(rew);
        }
    }
}
