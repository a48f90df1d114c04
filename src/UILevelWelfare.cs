/*
 * Handles a level-reward list. Item_LevelWelfare draws one row, showing its reward level,
 * remaining quantity, claim button and up to six goods, and sends the claim request.
 * UILevelWelfare asks the server for the list on Show and then polls static fields in FixedUpdate.
 * When the query reply arrives, it lays out up to six pooled rows directly, or hands longer lists
 * to a wrapping scroll view. When a claim result arrives, it updates the matching row.
 * CheckHaveReward computes the red-dot flag from the same static list.
 */
using UnityEngine;

/// <summary>
/// 等级福利
/// </summary>
public class Item_LevelWelfare : MonoBehaviour
{
    private Item_Good[] items = new Item_Good[6];

    /// <summary>
    /// Binds the widgets lazily, then derives the row state from the entry. nAmountLimit -1 means
    /// unlimited and clears the limit label, and nState 2 means already claimed. For example, a
    /// level-40 entry viewed by a level-35 player has canGet false, so the button shows the gray
    /// sprite and the alternate label.
    /// </summary>
    public void SetData(LevelWelfareReward reward)
    {
        InitComponent();
        labLv.text = string.Format(DataManager.Instance.GetString(102015), reward.nLevel);
        rLevel = reward.nLevel;
        var hasLeft = (reward.nAmountLimit == -1 || reward.nAmountLimit > 0);
        // The button shows only if the entry is unclaimed and has stock left. The sold-out mark
        // shows for state 1 with no stock.
        objBtn.SetActive(reward.nState == 2 ? false : hasLeft);
        objIsGet.SetActive(reward.nState == 2);
        objNoNum.SetActive(reward.nState == 1 && !hasLeft);
        labLimitNum.text = reward.nAmountLimit != -1 ? string.Format(DataManager.Instance.GetString(500161), reward.nAmountLimit) : string.Empty;
        canGet = reward.nState == 2 ? false : (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < reward.nLevel) ? false : true;
        labBtnTip.text = canGet ? UnitySingleton<DataManager>.Instance.GetString(100223) : UnitySingleton<DataManager>.Instance.GetString(102016);
        Helper.SetBtnSprite(sprBtn, canGet ? EBTN_TYPE.BLUE : EBTN_TYPE.GRAY);

        // Six reward slots. An ID of 0 or less leaves the slot shown empty.
        for (int i = 0; i < 6; i++)
        {
            if (reward.nRwdID[i] > 0)
            {
                items[i].SetData( UnitySingleton<GoodsManager>.Instance.GetGoods(reward.nRwdID[i]), reward.nRwdCount[i], false);
            }
            else
            {
                items[i].ShowEmpty(null);
            }
        }
    }

    /// <summary>
    /// Broadcast to every row; only the row for level sLv changes, and it hides its button and
    /// blocks further claims.
    /// </summary>
    public void RewardIsGet(int sLv, int limitNum, int state)
    {
        if (sLv == rLevel)
        {
            objBtn.SetActive(false);
            objIsGet.SetActive(state == 2);
            objNoNum.SetActive(state == 1 && limitNum == 0);
            labLimitNum.text = limitNum != -1 ? string.Format(DataManager.Instance.GetString(500161), limitNum) : string.Empty;
            canGet = false;
        }
    }

    public void GetTheReward()
    {
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER ||
            SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND ||
            SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(170024));
        }
        // The request is sent only while canGet holds. Otherwise the not-claimable tip is shown.
        if (canGet)
        {
            MSGC2S_MC_LEVEL_REWARD msgC2S = new MSGC2S_MC_LEVEL_REWARD();
            msgC2S.nLevel = rLevel;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgC2S));
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(102017));
        }
    }

    private bool bInit = false;
    private UILabel labLv;
    private UILabel labLimitNum;
    private GameObject objBtn;
    private UILabel labBtnTip;
    private GameObject objIsGet;
    private GameObject objNoNum;
    private UISprite sprBtn;
    private int rLevel;
    private bool canGet;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labLv = transform.FindChild("Label_Lv").GetComponent<UILabel>();
        labLimitNum = transform.FindChild("Label_LimitNum").GetComponent<UILabel>();
        objBtn = transform.FindChild("btn_Get").gameObject;
        labBtnTip = objBtn.transform.FindChild("Lab").GetComponent<UILabel>();
        sprBtn = objBtn.transform.FindChild("Background").GetComponent<UISprite>();
        objNoNum = transform.FindChild("sprNoNum").gameObject;
        objIsGet = transform.FindChild("sprIsGet").gameObject;
        for (int i = 0; i < 6; i++)
        {
            items[i] = transform.FindChild("Item_Goods" + (i + 1)).GetComponent<Item_Good>();
        }
    }
}

/// <summary>
/// 等级福利
/// </summary>
public class UILevelWelfare : MonoBehaviour
{
    /// <summary>
    /// Latest query reply. bGetWelfareMsg tells FixedUpdate to redraw from it.
    /// </summary>
    public static MSGS2C_MC_LEVEL_QUERY LevelWelfareMsg;
    /// <summary>
    /// Level whose claim reply is pending. Any value above 0 triggers a row update on the next
    /// FixedUpdate.
    /// </summary>
    public static int rewardGetLevel;
    public static bool bGetWelfareMsg;
    /// <summary>
    /// Item奖励
    /// </summary>
    private UIScrollView panelView;
    private UIMyWrapContent myWrap;

    private Item_LevelWelfare[] Items = new Item_LevelWelfare[6];
    private bool bInit = false;
    private bool bRefreshData;


    /// <summary>
    /// 是否有领取的红点
    /// </summary>
    public static bool HaveRedTip = false;

    /// <summary>
    /// Raises the red dot if function 79 is open and some entry is unclaimed, not at zero stock,
    /// and at or below the player's level.
    /// </summary>
    public static void CheckHaveReward()
    {
        HaveRedTip = false;
        if (UnitySingleton<DataManager>.Instance.FunctionCanUse(79, false) == false)
            return;
        if(LevelWelfareMsg==null || LevelWelfareMsg.showList.Count==0)
            return;
        int mlv = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        for(int i=0;i<LevelWelfareMsg.showList.Count;i++)
        {
            if(LevelWelfareMsg.showList[i].nState == 2)
                continue;
            if (LevelWelfareMsg.showList[i].nAmountLimit == 0)
                continue;
            if (mlv >= LevelWelfareMsg.showList[i].nLevel)
            {
                HaveRedTip = true;
                return;
            }
        }
    }

    /// <summary>
    /// 初始化组件
    /// </summary>
    void InitComoponent()
    {
        if (bInit)
            return;
        bInit = true;
        panelView = transform.FindChild("PanelReward").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        // The wrap content calls OnInitializeItem whenever it reassigns a pooled row.
        myWrap.onInitializeItem = OnInitializeItem;
        for (int i = 0; i < 6; i++)
        {
            Items[i] = myWrap.transform.FindChild("item_LevelReward" + (i + 1)).GetComponent<Item_LevelWelfare>();
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        InitComoponent();
        // Only the query is sent here; drawing waits for the reply flag checked in FixedUpdate.
        MSGC2S_MC_LEVEL_QUERY msgC2S = new MSGC2S_MC_LEVEL_QUERY();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgC2S));
    }

    /// <summary>
    /// 获取该等级剩余数量信息
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    private LevelWelfareReward GetRewardLastNum(int lv)
    {
        for (int i = 0; i < LevelWelfareMsg.showList.Count; i++)
        {
            if (LevelWelfareMsg.showList[i].nLevel == lv)
            {
                return LevelWelfareMsg.showList[i];
            }
        }
        return null;
    }

    void FixedUpdate()
    {
        // Set by ShowUIData in the previous step, so the forced wrap runs one FixedUpdate after
        // the rows are repositioned.
        if (bRefreshData)
        {
            myWrap.WrapContentForce();
            bRefreshData = false;
        }
        if (bGetWelfareMsg)
        {
            if (LevelWelfareMsg != null)
            {
                ShowUIData();
            }
            bGetWelfareMsg = false;
            UIWelfare.ReSetRedTipShow = true;
        }
        if (rewardGetLevel > 0)
        {
            LevelWelfareReward msg = GetRewardLastNum(rewardGetLevel);
            // Cleared before the lookup is used, so a level missing from the list is not retried.
            rewardGetLevel = 0;
            if (msg != null)
            {
                RewardIsGet(msg.nLevel, msg.nAmountLimit, msg.nState);
            }
            UIWelfare.ReSetRedTipShow = true;
        }
    }

    private void RewardIsGet(int level, int limitNum, int state)
    {
        for (int i = 0; i < 6; i++)
        {
            Items[i].RewardIsGet(level, limitNum, state);
        }
    }

    /// <summary>
    /// 显示 数据信息
    /// </summary>
    private void ShowUIData()
    {
        // Indexes run from -(count-1) up to 0. With 10 entries, minIndex is -9, and
        // OnInitializeItem maps realIndex -3 to showList[3].
        myWrap.minIndex = -LevelWelfareMsg.showList.Count + 1;
        myWrap.maxIndex = 0;
        // More than six entries need the wrapping pool. Six or fewer are filled directly, and the
        // unused rows are hidden.
        if (LevelWelfareMsg.showList.Count > 6)
        {
            for (int i = 0; i < 6; i++)
            {
                Items[i].gameObject.SetActive(true);
                // Rows are stacked 128 units apart, starting at y = 0.
                Items[i].transform.localPosition = new Vector3(0, -128 * i, 0);
            }
            panelView.ResetPosition();
            myWrap.enabled = true;
            bRefreshData = true;
        }
        else
        {
            for (int i = 0; i < 6; i++)
            {
                if (i >= LevelWelfareMsg.showList.Count)
                {
                    Items[i].gameObject.SetActive(false);
                    continue;
                }
                Items[i].gameObject.SetActive(true);
                Items[i].SetData(LevelWelfareMsg.showList[i]);
                Items[i].transform.localPosition = new Vector3(0, -128 * i, 0);
            }
        }
        panelView.transform.localPosition = new Vector3(0, 254, 0);
    }

    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Lists shorter than seven fit the six-row pool, so wrapping is switched off instead.
        if (LevelWelfareMsg == null || LevelWelfareMsg.showList.Count == 0 || LevelWelfareMsg.showList.Count < 7)
        {
            myWrap.enabled = false;
            return;
        }
        if (go.name.StartsWith("item_LevelReward"))
        {
            int index = 0;
            // The row number comes from the name suffix: "item_LevelReward3" yields 3, which is
            // Items[2].
            int.TryParse(go.name.Replace("item_LevelReward", string.Empty), out index);
            // Positive indexes fall outside the 0 to -(count-1) range and are hidden.
            if (realIndex > 0)
            {
                Items[index - 1].gameObject.SetActive(false);
                return;
            }
            Items[index - 1].SetData(LevelWelfareMsg.showList[Mathf.Abs(realIndex)]);
        }
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
