/*
 * Drives the ancient treasure window. It shows four treasure spots and the player's current spot,
 * progress toward a final reward, and a free or paid refresh of the spots. Show caches child
 * objects, fills them from the main player's data and may play a reveal animation. Refresh and
 * reward requests go through confirm dialogs whose OK path sends a network message. FixedUpdate
 * polls three static fields, so other code can ask the open window to redraw, rebuild or mark a
 * spot; each request is cleared once handled.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIAncientTreasures : UIWindow
{
    /// <summary>
    /// Keys into the local online settings. Storing 1 under either key makes later refreshes skip
    /// the matching confirmation dialog.
    /// </summary>
    const string R_F_T = "RefreshTreasure";//刷新道具确认
    const string R_F_L = "RefreshTreasureLevelS";//刷新等级道具确认

    /// <summary>
    /// One entry per treasure spot; a spot with pos p is drawn by entry p - 1.
    /// </summary>
    private Item_AncientTreasure[] itemQuest = new Item_AncientTreasure[4];
    private UILabel labRewardTip;
    private Item_Good itemReward;
    private GameObject objTip;
    private GameObject objGet;
    private GameObject objGetButtom;

    /// <summary>
    /// When true, the next FixedUpdate redraws only the reward progress and then clears this flag.
    /// </summary>
    public static bool bRefreshReward = false;
    /// <summary>
    /// When true, the next FixedUpdate rebuilds the whole window, replays the reveal animation and
    /// then clears this flag.
    /// </summary>
    public static bool bRefreshUI = false;

    /// <summary>
    /// Spot value to pass to every item's SetDoing; -1 means nothing is pending.
    /// </summary>
    public static int doingPos = -1;

    private ParticleSystem refreshEffect;
    private int RewardState = 0;//0,未完成 1，可领取 2，已领取

    private bool bInit = false;
    /// <summary>
    /// Caches the child widgets once. It must run before SetUIData, RefreshReward or the animation
    /// touch these fields, which is why Show calls it first.
    /// </summary>
    void InitComponent()
    {
        if (bInit == true)
        {
            return;
        }
        bInit = true;

        labRewardTip = transform.FindChild("LabLastReward").GetComponent<UILabel>();
        itemReward = transform.FindChild("Item_LReward").GetComponent<Item_Good>();
        objTip = transform.FindChild("ObjTip").gameObject;
        objGet = transform.FindChild("IsGet").gameObject;
        refreshEffect = transform.FindChild("effect").GetComponent<ParticleSystem>();
        objGetButtom = transform.FindChild("Btn_GetBZ").gameObject;

        for (int i = 0; i < 4; i++)
        {
            itemQuest[i] = transform.FindChild("Item_ATreasures" + (i+1).ToString()).GetComponent<Item_AncientTreasure>();
        }
        objCost = transform.FindChild("objCost").gameObject;
        labCost = objCost.transform.FindChild("LabCost").GetComponent<UILabel>();
        labRefreshBtn = transform.FindChild("Btn_RefreshBZ/LabT").GetComponent<UILabel>();
    }

    /// <summary>
    /// refreshCost and refreshCTYpe describe the next paid refresh and feed the confirm dialog and
    /// the coupon check. nowHaveFreeCount is the number of free refreshes left; it may be zero or
    /// less once the free ones are used up.
    /// </summary>
    private int refreshCost = 0;
    private int nowHaveFreeCount = 0;
    private int refreshCTYpe = 1;

    private GameObject objCost;
    private UILabel labCost;
    private UILabel labRefreshBtn;

    /// <summary>
    /// Rebuilds the whole window from the main player; with no player it hides the window instead.
    /// </summary>
    void SetUIData()
    {
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (player == null)
        {
            Hide();
            return;
        }
        //当前移动到那个位置了
        int curPos = player.GetCurTreasuresPos();
        //获得当前信息
        List<MyAncientTreasuresInfo> myTreasure = player.GetMyTreasures();
        //获取需要寻找的数量
        int total = UnitySingleton<DataManager>.Instance.GetTreasuresCount();
        
        int ishave = player.GetIntData("TreasureCount");

        labRewardTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(107052), (ishave.ToString() +"/"+ total.ToString()));
        itemReward.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(UnitySingleton<DataManager>.Instance.GetTreasuresOtherReward()), 1, false);

        // Claimed (state 2) takes priority over progress. Otherwise, finding at least the required
        // count makes the reward claimable: with 4 required and 4 found, the state is 1, the claim
        // button shows and the tip hides.
        RewardState = player.GetIntData("TreasureRewardState") == 1 ? 2 : (ishave >= total ? 1 : 0);
       
        objTip.SetActive(RewardState != 1);
        objGet.SetActive(RewardState == 2);
        objGetButtom.SetActive(RewardState == 1);

        // Expects at least four treasure entries whose pos runs from 1 to 4. The spot matching
        // curPos is drawn as the current one.
        for (int i = 0; i < 4; i++)
        {
            itemQuest[myTreasure[i].pos - 1].SetData(myTreasure[i].quality, myTreasure[i].pos, myTreasure[i].pos == curPos);
        }
        // Free refreshes left are the table's free count minus the refreshes already used; for
        // example, 3 free and 1 used leaves 2.
        nowHaveFreeCount = UnitySingleton<DataManager>.Instance.GetTreasuresFreeCount() - player.GetIntData("TreasureRefCount");
        if (nowHaveFreeCount > 0)
        {
            refreshCost = 0;
            labRefreshBtn.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(107067), nowHaveFreeCount);
            labCost.text = string.Empty;
            objCost.SetActive(false);
        }
        else
        {
            // Once the free refreshes are used up, the cost row for the next refresh number is
            // looked up, so 3 free and 3 used looks up refresh 4. A cost of zero hides the cost
            // row and uses a different button text.
            int refresh = player.GetIntData("TreasureRefCount") + 1;
            TreasuresReInfo one = UnitySingleton<DataManager>.Instance.GeTreasuresReInfo(refresh);
            refreshCost = one.cost;
            refreshCTYpe = one.type;
            labCost.text = refreshCost.ToString();
            objCost.SetActive(refreshCost>0);

            labRefreshBtn.text = refreshCost <= 0 ? UnitySingleton<DataManager>.Instance.GetString(107065) : UnitySingleton<DataManager>.Instance.GetString(107054);
        }

        player = null;
    }

    /// <summary>
    /// The MainPlayer check is repeated here because SetUIData may already have hidden the window
    /// when no player exists.
    /// </summary>
    public override void Show()
    {
        base.Show();
        InitComponent();
        SetUIData();
        //如果刷新过，则播放刷新动画
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null && UnitySingleton<PlayerManager>.Instance.MainPlayer.GetCurTreasuresPos() == 0)
        {
            ShowRefresh();
        }
    }

    public void ShowHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(107060, 100242, NGUIText.Alignment.Left);
    }

    /// <summary>
    /// 刷新任务的状态
    /// </summary>
    void RefreshQuestState()
    {
        // Applies a pending spot to all four items, then resets it to -1, so each value is applied
        // once.
        if (doingPos > -1)
        {
            for (int i = 0; i < 4; i++)
            {
                itemQuest[i].SetDoing(doingPos);
            }
            doingPos = -1;
        }
    }
    /// <summary>
    /// Redraws only the reward state and progress text, using the same state rule as SetUIData,
    /// without touching the spots or the refresh cost.
    /// </summary>
    void RefreshReward()
    {
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (player == null)
        {
            return;
        }
        //需要总数
        int total = UnitySingleton<DataManager>.Instance.GetTreasuresCount();
        //已找到
        int ishave = player.GetIntData("TreasureCount");

        RewardState = player.GetIntData("TreasureRewardState") == 1 ? 2 : (ishave >= total ? 1 : 0);

        objTip.SetActive(RewardState != 1);
        objGet.SetActive(RewardState == 2);
        objGetButtom.SetActive(RewardState == 1);

        labRewardTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(107052), (player.GetIntData("TreasureCount").ToString() +"/"+ total.ToString()));

        player = null;
    }

    
    /// <summary>
    /// Returns true as soon as any of the four items reports true from its own CheckTreasuresLevel.
    /// </summary>
    bool CheckTreasuresLevel()
    {
        for(int i=0;i<4;i++)
        {
            if(itemQuest[i].CheckTreasuresLevel())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// An extra warning shows first when an item's check is true and the R_F_L setting is below
    /// zero. Pressing OK on that warning continues into _RefreshQuset through OnMessageEvent.
    /// </summary>
    public void RefreshQuset()
    {
        if (CheckTreasuresLevel() && LocalSetting.GetOnlineSetting(R_F_L) < 0)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, 107063, MessageDisposType.RefreshTreasuresQuestLevelS, OnMessageEvent);
        }
        else
        {
            _RefreshQuset();
        }
    }
    /// <summary>
    /// When R_F_T is above zero, the dialog is skipped. Otherwise the dialog text depends on the
    /// case: a free refresh is left, the paid refresh costs nothing, or it costs refreshCost of
    /// currency refreshCTYpe.
    /// </summary>
    private void _RefreshQuset()
    {
        //不再提示
        if (LocalSetting.GetOnlineSetting(R_F_T) > 0)
        {
            _SendRefreshMsg();
        }
        else
        {
            if (nowHaveFreeCount > 0)
            {
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(107068), nowHaveFreeCount), MessageDisposType.RefreshTreasuresQuest, OnMessageEvent);
            }
            else if (refreshCost == 0)
            {
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 107064, MessageDisposType.RefreshTreasuresQuest, OnMessageEvent);
            }
            else
            {
                string number = refreshCost.ToString() + GameCurrency.GetCurrencyName(refreshCTYpe);
                string str = UnitySingleton<DataManager>.Instance.GetString(92225);

                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, string.Format(str, number), MessageDisposType.RefreshTreasuresQuest, OnMessageEvent);
            }
        }
    }

    /// <summary>
    /// Sends the final reward claim message; RewardState is not checked before sending.
    /// </summary>
    public void GetReward()
    {
        MSGC2S_TREASURE_GETREWARD msg = new MSGC2S_TREASURE_GETREWARD();

        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// Only the OK button acts. A ticked box stores 1 under the matching key, which the checks in
    /// RefreshQuset and _RefreshQuset compare against, so that prompt is skipped later.
    /// </summary>
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.RefreshTreasuresQuestLevelS:
                    _RefreshQuset();

                    if(bCheck)
                    {
                        LocalSetting.SetOnlineSetting(R_F_L,1);
                    }
                    break;
                case MessageDisposType.RefreshTreasuresQuest:
                    {
                        _SendRefreshMsg();
                        if (bCheck)
                        {
                            LocalSetting.SetOnlineSetting(R_F_T, 1);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Passes the refresh cost to TryGoodsTip_Coupon with _SendTheRefreshMsg as the callback, so
    /// the refresh message is sent from that callback rather than here.
    /// </summary>
    void _SendRefreshMsg()
    {
        UnitySingleton<UIManager>.Instance.TryGoodsTip_Coupon(refreshCost, 100575, KeyType.RefreshAncientTreasure, _SendTheRefreshMsg);
    }
    void _SendTheRefreshMsg()
    {
        MSGC2S_TREASURE_REFRESH msg = new MSGC2S_TREASURE_REFRESH();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg)); 
    }

    public override void Hide()
    {
        base.Hide();
    }

    int eRefreshNum = 0;
    private bool ShowRefreshEffect = false;

    /// <summary>
    /// Hides all four spots, starts the particle effect and shows spot 0; UpdateRefreshEffect then
    /// reveals the other three one at a time.
    /// </summary>
    void ShowRefresh()
    {
        for (int i = 0; i < 4; i++)
        {
            itemQuest[i].gameObject.SetActive(false);
        }
        eRefreshNum = 0;
        ShowRefreshEffect = true;
        refreshEffect.Play();

        itemQuest[0].gameObject.SetActive(true);
        effectTime = 0.1f;
    }

    float effectTime = 0.1f;

    /// <summary>
    /// Counts effectTime down by the fixed step. With a 0.02 s step, about five steps pass before
    /// the next spot appears. The run stops after spot 3, so the last spot shows about 0.3 s after
    /// spot 0.
    /// </summary>
    void UpdateRefreshEffect()
    {
        if (ShowRefreshEffect)
        {
            effectTime -= Time.fixedDeltaTime;
            if (effectTime <= 0.01f)
            {
                effectTime = 0.1f;
                eRefreshNum++;
                itemQuest[eRefreshNum].gameObject.SetActive(true);

                if (eRefreshNum == 3)
                {
                    ShowRefreshEffect = false;
                }
            }
        }
    }

    /// <summary>
    /// Each fixed step first applies any pending spot, then handles a full rebuild with a restarted
    /// animation, then a reward redraw, and finally advances the animation.
    /// </summary>
    void FixedUpdate()
    {
        RefreshQuestState();

        if (UIAncientTreasures.bRefreshUI)
        {
            SetUIData();
            ShowRefresh();
            UIAncientTreasures.bRefreshUI = false;
        }

        if (UIAncientTreasures.bRefreshReward)
        {
            RefreshReward();
            UIAncientTreasures.bRefreshReward = false;
        }

        UpdateRefreshEffect();

    }
}
