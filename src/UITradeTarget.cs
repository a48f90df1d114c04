/*
 * Builds the daily vitality tab: a scrolling list of tasks, each an Item_TradeTarget showing
 * progress toward its goal and a button that jumps to where the task is done, and up to four
 * Item_TradeVitalityReward icons along a progress bar for the stage rewards. UITradeTarget.Show
 * takes the task list from the trade manager's vitalityConfig, fills the seven reused rows through
 * UIMyWrapContent and then sets up the bar and reward icons. Once the static bRefreshData is set,
 * FixedUpdate redraws row progress and stage rewards on each fixed step. Clicking a reward icon
 * sends a claim when its stage state is NoReward, or shows the goods tip when it is hidden or
 * job-limited.
 */
using UnityEngine;
using System.Collections.Generic;

//Vitality
public class Item_TradeTarget : MonoBehaviour
{
     UILabel labName;
     UILabel labTarget;
     UILabel labNum;
     UILabel labVilitaNum;
     GameObject objIsOver;
     GoWayInfo goWay;
    bool binit;
    /// <summary>
    /// Key into the trade manager's day-active records; 0 means the row shows no progress.
    /// </summary>
    int ThisVitalityIndex;
    int maxDoNum;
    GameObject objGo;

    private void InitComponent()
    {
        if (binit)
            return;
        binit = true;
        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        labTarget = transform.FindChild("Label_Target").GetComponent<UILabel>();
        labNum = transform.FindChild("Label_JoinTime").GetComponent<UILabel>();
        objIsOver = transform.FindChild("IsOver").gameObject;
        objGo = transform.FindChild("Btn_Go").gameObject;
        labVilitaNum = transform.FindChild("Label_HYNum").GetComponent<UILabel>();
    }

    public void SetData(VitalityInfo vInfo)
    {
        InitComponent();   
        labName.text = UnitySingleton<DataManager>.Instance.GetString(vInfo.TextID);   
        labTarget.text = UnitySingleton<DataManager>.Instance.GetString(vInfo.StringID);
        labVilitaNum.text = vInfo.Point.ToString();
        ThisVitalityIndex = vInfo.ScriptEnum;
        maxDoNum = vInfo.FinalValue;
        ShowVitalityPro();

        goWay = vInfo.goInfo;

    }

    /// <summary>
    /// A row without jump info does nothing.
    /// </summary>
    public void GoWay()
    {
        //如果已经跳转则关闭UI
        if (goWay != null&& goWay.GoWay(0,null))
        {
            UnitySingleton<UIManager>.Instance.CloseWindowByID(UI_ID_NAME.UITrade,false);
        }
    }

   public void ShowVitalityPro()
    {
        if (ThisVitalityIndex == 0)
            return;
        MyDayActiveInfo myInfo = UnitySingleton<TradeManager>.Instance.GetMyDayActiveInfo(ThisVitalityIndex);
        // Without a record the labels keep what they showed before.
        if (myInfo == null)
            return;
        // With curval 2 and FinalValue 3 this reads "2/3"; a completed task turns red and shows
        // the done mark, only a task in progress shows the go button, and other states hide both.
        labNum.text = myInfo.curval.ToString() + "/" + maxDoNum.ToString();
        labNum.color = myInfo.state == (int)TradeManager.EDayActiveState.Complete ?Color.red: Color.white;
        objIsOver.SetActive(myInfo.state == (int)TradeManager.EDayActiveState.Complete);
        objGo.SetActive(myInfo.state == (int)TradeManager.EDayActiveState.Going);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

//vitalityReward
public class Item_TradeVitalityReward: MonoBehaviour
{
    GoodsData gD;
    /// <summary>
    /// -1 means unset or hidden; otherwise it holds the stage state from the trade manager, which
    /// decides what a click does.
    /// </summary>
    int state = -1;
    int stageIndex;
    bool NotShowEffect;

    public void Hide()
    {
        state = -1;
        gameObject.SetActive(false);
    }

    void OnClick()
    {
        // A hidden or job-limited icon only shows the goods tip; a NoReward stage sends a claim
        // for its index; any other state ignores the click.
        if(state == -1 || NotShowEffect)
        {
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(gD, GoodsPosType.OtherDefault, null);
        }
        else if(state == (int)TradeManager.EStageState.NoReward)
        {
            MSGC2S_FAMILY_VITALITYREWARD mReward = new MSGC2S_FAMILY_VITALITYREWARD();
            mReward.nScriptIdx = stageIndex;
            mReward.nType = (int)TradeManager.EMSG_GethyjlType.EM_GethyjlType_NoGet;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mReward));
        }
    }

    public void SetData(VitalityStageInfo vsi)
    {
        state = -1;
        stageIndex = vsi.Index;
        // A stage with no goods index or unknown goods is hidden, leaving state -1.
        if(vsi.areward.GoodIndex==0)
        {
            Hide();
            return;
        }
        gD = UnitySingleton<GoodsManager>.Instance.GetGoods(vsi.areward.GoodIndex);
        if (gD == null)
        {
            Hide();
            return;
        }
        int gvitality = UnitySingleton<TradeManager>.Instance.CurGameVitality;
        // A job limit keeps both the claimed label and the can-get mark hidden.
        NotShowEffect = vsi.JobLimit > 0;
        // Icons sit along the bar at the stage's PosX on a fixed row at y -300.
        this.transform.localPosition = new Vector3(vsi.PosX, -300, 0);
        gameObject.SetActive(true);
        transform.FindChild("sprIcon").GetComponent<UISprite>().spriteName =gD.IconName;
        state = UnitySingleton<TradeManager>.Instance.GetVitalityStageState(vsi.Index);
        // With Goal 60 and vitality 75 the can-get mark shows unless the stage is already
        // collected.
        bool bCanGet = state != (int)TradeManager.EStageState.GetComplete && gvitality >= vsi.Goal && !NotShowEffect;
        transform.FindChild("Lab_Need").GetComponent<UILabel>().text = vsi.Goal.ToString();
        transform.FindChild("_lab").gameObject.SetActive(state == (int)TradeManager.EStageState.GetComplete && !NotShowEffect);
        transform.FindChild("sprCanGet").gameObject.SetActive(bCanGet);
    }
}

public class UITradeTarget : MonoBehaviour
{
    /// <summary>
    /// Number of row objects, Item_TradeTarget_1 to Item_TradeTarget_7, reused for the task list.
    /// </summary>
    private const int MaxItemNum = 7;
    /// <summary>
    /// Static and set by ShowUIListData; while true, FixedUpdate keeps redrawing progress.
    /// </summary>
    public  static bool bRefreshData;
    bool bInit;

    UISlider sliReward;
    UILabel labCurPoint;

    UIScrollView panelView;
    UIMyWrapContent myWrap;
    SpringPanel springP;

    List<VitalityInfo> showList;    
    Item_TradeVitalityReward[] rewards = new Item_TradeVitalityReward[] { null, null, null, null };
    Item_TradeTarget[] items = new Item_TradeTarget[MaxItemNum];

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labCurPoint = transform.FindChild("Lab_CurActive").GetComponent<UILabel>();
        sliReward = transform.FindChild("ProgressDegree").GetComponent<UISlider>();
        panelView = transform.FindChild("PanelAcitve").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        springP = panelView.GetComponent<SpringPanel>();
        for(int i = 0; i<MaxItemNum ;i++)
        {
            items[i] = panelView.transform.FindChild("Item_TradeTarget_" + (i + 1)).GetComponent<Item_TradeTarget>();
        }

        for (int i = 0; i < 4; i++)
        {
            rewards[i] = transform.FindChild("DegreeReward" + (i + 1)).GetComponent<Item_TradeVitalityReward>();
        }
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
    }

    public void Show()
    {
        InitComponent();
        gameObject.SetActive(true);
        showList = UnitySingleton<TradeManager>.Instance.vitalityConfig;       
        _ShowMyUID();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }



    void _ShowMyUID()
    {
        ShowUIListData();
        ShowStageInfo();
    }

    void ShowStageInfo()
    {
        // Multiplying by 1f forces float division: 45 of 100 gives 0.45 rather than 0.
        sliReward.value = 1f * UnitySingleton<TradeManager>.Instance.CurGameVitality / UnitySingleton<TradeManager>.Instance.CurGameMaxVitality;
        labCurPoint.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100437), UnitySingleton<TradeManager>.Instance.CurGameVitality);
        // Each reward icon is set up from the stage in its place, or hidden when there is none.
        for (int i = 0; i < 4; i++)
        {
            if (i < UnitySingleton<TradeManager>.Instance.vitalityStage.Count)
                rewards[i].SetData(UnitySingleton<TradeManager>.Instance.vitalityStage[i]);
            else
                rewards[i].Hide();
        }
    }

    void ShowUIListData()
    {
        // With more tasks than rows the wrap indexes downward: 12 tasks give 0 to -11, and the
        // first seven fill the rows.
        if (showList.Count > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {                
                items[i].SetData(showList[i]);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
            panelView.ResetPosition();
            // Only a scrolling list turns on the per-step refresh.
            bRefreshData = true;
        }
        else
        {
            myWrap.minIndex = 1- showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {                
               
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);  

                // With seven or fewer tasks the extra rows are hidden.
                if(i>= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i]);
                }
            }
            panelView.ResetPosition();
            
        }

        
    }

    //更新任务项
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Recycling only matters with more than seven tasks, and only after the rows are looked
        // up.
        if (showList.Count < MaxItemNum + 1 || !bInit)
            return;

        if(go.name.StartsWith("Item_TradeTarget_"))
        {
            int objId = 0;
            // The row number comes from the name suffix, so "Item_TradeTarget_4" is items[3].
            int.TryParse(go.name.Replace("Item_TradeTarget_", string.Empty), out objId);

            // Positive indexes lie above the first task and hide the row; otherwise -9 maps to
            // showList[9].
            if(realIndex > 0)
            {
                items[objId - 1].gameObject.SetActive(false);
            }
            else
            {
                int trueDataPos = Mathf.Abs(realIndex);
                if (showList.Count > trueDataPos)
                    items[objId - 1].SetData(showList[trueDataPos]);
            }
        }
        
    }

    void RefreshAllItem()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            // Only progress is redrawn; names, targets and points stay as SetData left them.
            items[i].ShowVitalityPro();
        }
    }

    static bool _haveRewrdCanGet;
    public  static bool HaveRewardCanGet
    {
        get
        {
            return _haveRewrdCanGet;
        }
        set
        {
            bool bRefresh = _haveRewrdCanGet != value;
            _haveRewrdCanGet = value;

        }
    }
    /// <summary>
    ///  看看活跃度中是否有奖励可以领取
    /// </summary>
    public static void CheckHaveDayVitalityReward()
    {
        HaveRewardCanGet = false;
    }


    public static bool RefreshRedTip;

    void FixedUpdate()
    {
        if (!bInit)
            return;

        // bRefreshData is not cleared here, so once set, row progress and stage rewards are
        // redrawn on each fixed step.
        if(bRefreshData)
        {
            RefreshAllItem();
            ShowStageInfo();
        }
    }
}
