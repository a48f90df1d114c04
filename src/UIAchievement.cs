/*
 * The achievement window. ShowData rebuilds the first-level tabs from config every time the window
 * is shown, and each tab registers its sub buttons back here by name. Clicking a sub button
 * selects that category. Its queues are flattened into showList, sorted, and laid out on six
 * pooled Item_Achieve rows that a UIMyWrapContent recycles while scrolling. UpdateAchievement
 * re-renders after progress changes. Static helpers let other code refresh red dots without an
 * open window. InitUI must run before Show, because ShowData uses widgets cached in Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAchievement : UIWindow
{
    /// <summary>
    /// Only six row objects exist. Longer lists scroll by reusing them through OnInitializeItem.
    /// </summary>
    private const int MaxItemNum = 6;

    private bool bInit=false;

    private GameObject objFBtn;
    private GameObject Flash_red;
    /// <summary>
    /// Holds the last result of CheckRedTip.
    /// </summary>
    public static bool RetTip = false;
    private int curAchieveType = 0;
    private int curAttainType = 0;

    private Transform firstCheck;
    private Transform secondCheck;
    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    private UIPanel uiPanel;
    private SpringPanel springP;

    private GameObject objTotalInfo;
    /// <summary>
    /// Maps an achievement type to its tab for the static UpdateRed. It is cleared and refilled by
    /// ShowData, and the first tab of a type wins.
    /// </summary>
    public static Dictionary<int, Item_AchieveFBtn> fBtnList = new Dictionary<int, Item_AchieveFBtn>();
    /// <summary>
    /// Click throttle for FlashReceive. After a claim-all attempt, bCanClick stays false for about
    /// 2 seconds, counted down in FixedUpdate. ShowData resets it.
    /// </summary>
    private float ClickTime = 2f;
    private bool bCanClick = true;
    void FixedUpdate()
    {
        if (!bCanClick)
        {
            ClickTime -= Time.fixedDeltaTime;
            // The 0.01 margin absorbs float error. With a fixed step of 0.02, the unlock takes
            // about 100 steps.
            if (ClickTime <= 0.01f)
            {
                ClickTime = 2f;
                bCanClick = true;
            }
        }
    }
    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        objFBtn = transform.FindChild("Item_FirstBtn").gameObject;
        firstCheck = transform.FindChild("Checkmark_f");
        secondCheck = transform.FindChild("Checkmark_s");
        panelView = transform.FindChild("Panel_Achieve").GetComponent<UIScrollView>();
        uiPanel = panelView.GetComponent<UIPanel>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        // The wrap content is initialized before its item callback is attached.
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        springP = panelView.GetComponent<SpringPanel>();
        Flash_red = transform.FindChild("Btn_FlashReceive/Icon_red").gameObject;
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = myWrap.transform.FindChild("Item_Achievement" + (i + 1)).GetComponent<Item_Achieve>();
        }

        objTotalInfo = transform.FindChild("ObjTotalBase").gameObject;
        // Looks up seven bars named ItemAhceiveBar1 to ItemAhceiveBar7, matching the seven slots
        // in achievebars.
        for (int i = 0; i <= 6; i++)
        {
            achievebars[i] = objTotalInfo.transform.FindChild("ItemAhceiveBar" + (i + 1).ToString()).GetComponent<Item_AchieveBar>();
        }
    }


    private List<Item_AchieveFBtn> firstBtnList = new List<Item_AchieveFBtn>();
    private Dictionary<string, Transform> secondBtnList = new Dictionary<string, Transform>();
    private List<AchievementQueue> showList = new List<AchievementQueue>();
    private Item_Achieve[] items = new Item_Achieve[MaxItemNum];
    private Item_AchieveBar[] achievebars = new Item_AchieveBar[7];

    public override void Show()
    {
        ShowData();
        base.Show();
    }

    public void ShowData()
    {
        List<AchievementList> firstList = UnitySingleton<DataManager>.Instance.achieveConfig.achievementList;
        // The checkmarks may be children of a tab or sub button that is about to be destroyed.
        // They are moved back under the window first so they are not destroyed with it.
        firstCheck.parent = transform;
        secondCheck.parent = transform;
        for (int i = 0; i < firstBtnList.Count; i++)
        {
            GameObject.Destroy(firstBtnList[i].gameObject);
        }
        firstBtnList.Clear();
        secondBtnList.Clear();
        // The selection is reset so the auto-select below is not skipped by _OnClick's
        // same-selection check.
        curAchieveType = 0;
        curAttainType = 0;
        fBtnList.Clear();
        Transform parentF =transform.FindChild("Panel_btn/Tabel").transform;
        for (int i = 0; i < firstList.Count; i++)
        {
            // New tabs are created on every Show; the previous ones are destroyed first.
            Item_AchieveFBtn curBtn = GameObject.Instantiate(objFBtn).GetComponent<Item_AchieveFBtn>();
            curBtn.transform.parent = parentF;
            // Tabs are stacked 80 units apart from y 280, so the second tab sits at 200 and the
            // third at 120.
            curBtn.transform.localPosition = new Vector3(0, 280 - 80 * i, 0);
            curBtn.transform.localScale = Vector3.one;
            // SetData gives the tab the "Item_FirstBtn_<type>" name that _OnClickFirst parses.
            curBtn.transform.GetComponent<Item_AchieveFBtn>().SetData(firstList[i]);
            curBtn.gameObject.SetActive(true);
            if (!fBtnList.ContainsKey(firstList[i].type))
            {
                fBtnList.Add(firstList[i].type, curBtn);
            }
            firstBtnList.Add(curBtn);
        }

        // The first tab is selected automatically only when it has at least one sub category.
        if (firstList.Count > 0)
        {
            if (firstList[0].attainList.Count > 0)
            {
                _OnClickFirst(firstBtnList[0]);
            }
        }
        SetAchieveBarV();
        Flash_red.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveReward.Count>0);//1是开启红点，0是关闭
        bCanClick = true;
    }


    /// <summary>
    /// Does nothing when no tab of that type exists, for example before the window has been shown.
    /// </summary>
    public static void UpdateRed(int achieveType)
    {
        if (fBtnList.ContainsKey(achieveType))
        {
            fBtnList[achieveType].UpdateRed();
        }
    }

    /// <summary>
    /// Stores the result in RetTip and returns it. The result is true only when a player exists and
    /// has at least one pending reward.
    /// </summary>
    public static bool CheckRedTip()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            return RetTip = false;

            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveReward.Count> 0)
            return RetTip = true;
            return RetTip = false;
    }



    /// <summary>
    /// Moves the checkmark under the registered sub button. An unknown name leaves the checkmark
    /// where it was.
    /// </summary>
    private void CheckSecondBtn(string name)
    {
        if(secondBtnList.ContainsKey(name))
        {
            secondCheck.parent = secondBtnList[name];
            secondCheck.localPosition = Vector3.zero;
            secondCheck.localScale = Vector3.one;
        }
    }
    public void AddSecondBtn(string name, Transform tran)
    {
        if (!secondBtnList.ContainsKey(name))
        {
            secondBtnList.Add(name,tran);
        }
    }

    /// <summary>
    /// Opens the goods tip for one fixed goods id.
    /// </summary>
    public void ShowAhievePo()
    {
        UnitySingleton<UIManager>.Instance.ShowGoodsTip(UnitySingleton<GoodsManager>.Instance.GetGoods(34305));
    }

    /// <summary>
    /// 一键领取
    /// </summary>
    private void FlashReceive()
    {
        if (!bCanClick)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,UnitySingleton<DataManager>.Instance.GetString(100119));
            return;
        }

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveReward.Count > 0)
        {
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(new MSGC2S_MISC_ALLACHIEVEREWARD()));
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(190502));
        }
        bCanClick = false;
    }
    /// <summary>
    /// 获取要显示的列表
    /// </summary>
    /// <param name="info"></param>
    private void ShowList(List<AchieveList> info)
    {
        showList.Clear();
        for (int i = 0; i < info.Count; i++)
        {
            AchieveSplit(info[i]);
        }

        showList.Sort(Compare);
        ShowUIListData();
    }

    //比较顺序
    int Compare(AchievementQueue a,AchievementQueue b)
    {
        bool aHaveReward = UnitySingleton<PlayerManager>.Instance.MainPlayer.HaveAchieveReward(a.ScriptEnum,a.Idx);
        bool bHaveReward = UnitySingleton<PlayerManager>.Instance.MainPlayer.HaveAchieveReward(b.ScriptEnum,b.Idx);
        bool aHaveFinish = UnitySingleton<PlayerManager>.Instance.MainPlayer.HaveAchieveFinish(a.ScriptEnum, a.Idx);
        bool bHaveFinish = UnitySingleton<PlayerManager>.Instance.MainPlayer.HaveAchieveFinish(b.ScriptEnum, b.Idx);
        int aa = aHaveReward ? -1 : (aHaveFinish ? 1 : 0);
        int bb = bHaveReward ? -1 : (bHaveFinish ? 1 : 0);
        if (aa < bb)
        {
            return -1;
        }
        else if (aa == bb)
        {
            if (a.ScriptEnum < b.ScriptEnum)
            {
                return -1;
            } 
            else if (a.ScriptEnum == b.ScriptEnum && a.Idx < b.Idx)
            {
                return -1;
            }
            else if (a.ScriptEnum == b.ScriptEnum && a.Idx == b.Idx)
            {
                return 0;
            }
        }
        // Reached when a has the higher rank, or the same rank with a larger ScriptEnum or Idx.
        return 1;
    }
    /// <summary>
    /// 更新目标显示
    /// </summary>
    /// <param name="scripIndex"></param>
    public void UpdateAchievement(int scripIndex, int queueId = 0,bool bReach = false)
    {
        AchieveList list = UnitySingleton<DataManager>.Instance.GetAchieveList(scripIndex);
        if (list == null)
        {
            return;
        }
        if (list.AchieveSetType == curAchieveType && list.AttaintListType == curAttainType)
        {
            if (bReach)
            {
                ShowList(UnitySingleton<DataManager>.Instance.GetAchievement(curAchieveType, curAttainType));

            }
            else
            {
                for (int i = 0; i < MaxItemNum; i++)
                {
                    items[i].Refresh();
                }
            }
        }
        UpdateRed(list.AchieveSetType);
        Flash_red.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveReward.Count > 0);//1是开启红点，0是关闭
        SetAchieveBarV();
        list = null;
    }

    /// <summary>
    /// 拆当前列表
    /// </summary>
    /// <param name="info"></param>
    private void AchieveSplit(AchieveList info)
    {
        for (int i = 0; i < info.queue.Count; i++)
        {
            showList.Add(info.queue[i]);
        }
    }
    /// <summary>
    /// 显示新列表
    /// </summary>
    private void ShowUIListData()
    {
        // Wrap indices run from 1 - count up to 0, with realIndex 0 at the top and negative values
        // going down. For example, 10 entries give minIndex -9. When the list fits in six rows,
        // rows past the end are hidden.
        if (showList.Count > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].SetData(showList[i]);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
        }
        else
        {
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i]);
                }
            }
        }

        // Category 1 shows the total progress bars and uses a shorter clip region to make room for
        // them. Every other category hides the bars and uses a taller clip region.
        if (curAchieveType == 1)
        {
            uiPanel.transform.localPosition = new Vector3(100,14, 0);
            uiPanel.clipOffset = new Vector2(0, 30);
            uiPanel.baseClipRegion = new Vector4(0, -183, 1108, 440);
            objTotalInfo.SetActive(true);
        }
        else
        {
            uiPanel.transform.localPosition = new Vector3(100, 234, 0);
            uiPanel.clipOffset = new Vector2(0, 30);
            uiPanel.baseClipRegion = new Vector4(0, -293, 1108, 660);
            objTotalInfo.SetActive(false);
        }
        // The spring is stopped and the scroll reset so a newly selected list starts at the top.
        springP.enabled = false;
        panelView.ResetPosition();
    }
    /// <summary>
    /// 循环列表刷新数据回调
    /// </summary>
    /// <param name="go"></param>
    /// <param name="wrapIndex"></param>
    /// <param name="realIndex"></param>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (showList.Count < 7 || !bInit)
        {
            return;
        }
        if (go.name.StartsWith("Item_Achievement"))
        {
            int id = 0;
            int.TryParse(go.name.Replace("Item_Achievement", string.Empty), out id);
            if (realIndex > 0)
            {
                items[id - 1].gameObject.SetActive(false);
                return;
            }
            int showindex = Mathf.Abs(realIndex);
            if (showList.Count > showindex)
            {
                items[id - 1].SetData(showList[showindex]);
            }
        }
    }

    /// <summary>
    /// 点击一级按扭事件
    /// </summary>
    /// <param name="tranF"></param>
    public void _OnClickFirst(Item_AchieveFBtn tranF)
    {
        int a = int.Parse(tranF.name.Replace("Item_FirstBtn_", string.Empty));

        firstCheck.parent = tranF.transform;
        firstCheck.localPosition = Vector3.zero;
        for (int i = 0; i < firstBtnList.Count; i++)
        {
            firstBtnList[i].PlayTweenByType(a);
        }
        _OnClick(tranF.GetFirstBtnName());
    }
    /// <summary>
    /// 设置成就总成进度条
    /// </summary>
    private void SetAchieveBarV()
    {
        for (int i = 0; i <= 6; i++)
        {
            achievebars[i].RefreshValue();
        }
    }
    /// <summary>
    /// 按钮事件
    /// </summary>
    /// <param name="name">按钮名字</param>
    public void _OnClick(string name)
    {
        if (name.StartsWith("Item_SecondBtn_"))
        {
            string[] info = name.Split('_');
            if (info.Length < 4)
            {
                return;
            }
            int achieveType = int.Parse(info[2]);
            int attId = int.Parse(info[3]);
            if (curAchieveType == achieveType && curAttainType == attId)
            {
                return;
            }
            curAchieveType = achieveType;
            curAttainType = attId;
            CheckSecondBtn(name);
            ShowList(UnitySingleton<DataManager>.Instance.GetAchievement(curAchieveType, curAttainType));
        }

        switch (name)
        {
            case "Btn_CloseUI":

                Hide();
                break;
            case "Btn_FlashReceive":
                FlashReceive();
                break;
            default: break;
        }


    }
    /// <summary>
    /// Caches the widgets before the base setup, which ShowData depends on.
    /// </summary>
    public override void InitUI()
    {
        Init();
        base.InitUI();
    }
}
