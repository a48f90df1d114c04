/*
 * Drives a floor-selection window. It works out the player's next floor from stored progress,
 * shows the floors in that floor's group in a three-slot scrolling strip, and fills a detail area
 * for the selected floor. Show binds the children once, positions the strip on the current floor
 * and then fills the details. Centering a different slot changes curItem and refills both the
 * details and the slot highlights. Entering sends a join message for the selected floor after
 * checking daily entries and progress. A static flag lets other code request a detail refresh on
 * the next fixed step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIFKSY : UIWindow
{
    /// <summary>
    /// Number of slot objects in the strip. Lists longer than this scroll by recycling the same
    /// three slots.
    /// </summary>
    const int MaxItemNum = 3;

    bool bInit = false;

    UILabel labNum;
    UILabel labLv;
    UILabel labS;
    UILabel labName;
    UILabel labCurLv;
    UILabel labValue1;
    UILabel labValue2;

    GameObject sprBoss;
    UIFKSweep uisweep;
    GameObject objpa;

    Item_Good[] goods = new Item_Good[2];

    /// <summary>
    /// Free daily entries, added to the bought count to give the daily cap.
    /// </summary>
    int baseCount = 2;

    /// <summary>
    /// 1-based position of the selected floor in showList, so its entry is at index curItem-1.
    /// </summary>
    int curItem = 0;

    List<FlySkyOneInfo> showList = new List<FlySkyOneInfo>();

    FlySkyOneInfo fsoInfo = null;

    List<Item_gk> items = new List<Item_gk>(MaxItemNum);

    UICenterOnChild ucoc;

    /// <summary>
    /// Set by other code to ask FixedUpdate to refill the details once.
    /// </summary>
    public static bool IsRefrshUI = false;

    bool IsCanRefresh = false;

    UIScrollView panelView;

    UIMyWrapContent myWrap;
    /// <summary>
    /// Offset of the first visible slot in showList, added to wrap indices when slots are recycled.
    /// </summary>
    private int MoveNum;

    void InitComponent()
    {
        if (bInit)
            return;

        bInit = true;

        labNum = transform.FindChild("Lab_num").GetComponent<UILabel>();

        labLv = transform.FindChild("Lab_lv").GetComponent<UILabel>();
        labS = transform.FindChild("Lab_State").GetComponent<UILabel>();
        labName = transform.FindChild("Panel_Two/Lab_name").GetComponent<UILabel>();
        labCurLv = transform.FindChild("Panel_Two/Lab_curLv").GetComponent<UILabel>();
        sprBoss = transform.FindChild("Panel_Two/spr_Boss").gameObject;



        for (int i = 0; i < 2; i++)
        {
            goods[i] = transform.FindChild("GoodsList/Item_Goods"+ (i + 1)).GetComponent<Item_Good>();
        }

        labValue1 = transform.FindChild("Lab_value1").GetComponent<UILabel>();
        labValue2 = transform.FindChild("Lab_value2").GetComponent<UILabel>();

        uisweep = transform.FindChild("UIFKSweep").GetComponent<UIFKSweep>();

        panelView =  transform.FindChild("Panel").GetComponent<UIScrollView>();

        ucoc = panelView.GetComponent<UICenterOnChild>();

        myWrap = panelView.GetComponent<UIMyWrapContent>();

        myWrap.InitThis();

        // Slots recycled by the wrap component are refilled through OnInitializeItem.
        myWrap.onInitializeItem = OnInitializeItem;

        for (int i = 0; i < MaxItemNum; i++)
        {
            // Slots are found by the names Item_gk1 to Item_gk3, and OnInitializeItem depends on
            // this naming to map a slot back to its index.
            items.Add(panelView.transform.FindChild("Item_gk" + (i + 1)).GetComponent<Item_gk>());
        }

        objpa = transform.FindChild("objPass").gameObject;

    }

    public override void Show()
    {
        InitComponent();

        // The next floor is stored progress plus one, clamped to the maximum level. For example,
        // stored 4 gives 5, and stored 9 with a maximum of 5 also gives 5.
        int curMaxValue = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MiracleIslandMumber") + 1;

        if(curMaxValue >= UnitySingleton<DataManager>.Instance.zhuanjingConfig.fsmInfo.maxLv)
        {
            curMaxValue = UnitySingleton<DataManager>.Instance.zhuanjingConfig.fsmInfo.maxLv;
        }

        int ftype = UnitySingleton<DataManager>.Instance.zhuanjingConfig.fsmInfo.GetFSCurTypeByLv(curMaxValue);

        showList = UnitySingleton<DataManager>.Instance.zhuanjingConfig.fsmInfo.GetFSNewInfoListByType(ftype);

        // If that group has no list, the window does not open.
        if (showList == null)
            return;


        curItem = UnitySingleton<DataManager>.Instance.zhuanjingConfig.fsmInfo.GetFSCurIDByLv(curMaxValue);

        // The strip starts with the current floor in the first slot.
        ShowUIListData(curItem-1);

        SetBaseData(curItem);

        ucoc.onCenter = CenterCallBack;

        base.Show();
    }

    /// <summary>
    /// Recomputes the group list from progress, then fills the details from showList[curItem-1]. It
    /// reads curItem rather than ID, so callers must set curItem first; ID is written into curItem
    /// at the end.
    /// </summary>
    void SetBaseData(int ID)
    {
        int curMaxValue = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MiracleIslandMumber") + 1;

        if (curMaxValue >= UnitySingleton<DataManager>.Instance.zhuanjingConfig.fsmInfo.maxLv)
        {
            curMaxValue = UnitySingleton<DataManager>.Instance.zhuanjingConfig.fsmInfo.maxLv;
        }

        int ftype = UnitySingleton<DataManager>.Instance.zhuanjingConfig.fsmInfo.GetFSCurTypeByLv(curMaxValue);

        showList = UnitySingleton<DataManager>.Instance.zhuanjingConfig.fsmInfo.GetFSNewInfoListByType(ftype);

        if (showList == null)
            return;

        fsoInfo = showList[curItem-1];

        labLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900320), fsoInfo.showLv);

        string lanDes = string.Empty;

        for (int i = 0; i < fsoInfo.lanList.Count;i++)
        {
            string curLanStr = string.Empty;

            if (fsoInfo.lanList[i].lanID > 0)
                curLanStr = UnitySingleton<DataManager>.Instance.GetString(fsoInfo.lanList[i].lanID);

            // Each non-empty description line is followed by a newline, and entries with a
            // non-positive ID add nothing.
            if(!string.IsNullOrEmpty(curLanStr))
                curLanStr += '\n';

            lanDes += curLanStr;
        }

        labS.text = lanDes;

        sprBoss.SetActive(fsoInfo.isBoss == 1);

        labCurLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900321), fsoInfo.showLv);
        labName.text = UnitySingleton<DataManager>.Instance.GetString(fsoInfo.nameLanId);

        GoodsData redpackData = UnitySingleton<GoodsManager>.Instance.GetGoods(fsoInfo.hbGoodId);
        GoodsData StoreData = UnitySingleton<GoodsManager>.Instance.GetGoods(fsoInfo.expGoodId);

        goods[0].SetData(redpackData, 0);
        goods[1].SetData(StoreData, 0);

        labValue1.text = Helper.GetNumShowString((ulong)fsoInfo.hbValue);
        labValue2.text = Helper.GetNumShowString(fsoInfo.expValue);

        int dayNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("day_entercount_room_4202");

        int enterDayNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("buycount_4202");

        // Shown as entries used over free plus bought entries. For example, 1 entered and 1 bought
        // shows 1/3.
        labNum.text = (dayNum).ToString() + "/" + (baseCount + enterDayNum).ToString();


        // The passed mark shows when stored progress is at or beyond this floor's id.
        objpa.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MiracleIslandMumber") >= fsoInfo.id);

        curItem = ID;
    }


    void ShowUIListData(int showItemPos)
    {
        MoveNum = showItemPos;
        // The index range is relative to the first visible slot. For example, 10 entries with
        // showItemPos 4 give a range of -4 to 5.
        myWrap.minIndex = -showItemPos;
        myWrap.maxIndex = showList.Count - 1 - showItemPos;

        // Long lists show the three entries starting at showItemPos and hide slots past the end.
        // Short lists always show from the first entry and hide unused slots.
        if (showList.Count > MaxItemNum)
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].transform.localPosition = new Vector3(myWrap.itemSize * i, 0, 0);

                if (i + showItemPos < showList.Count)
                {
                    items[i].SetData(showList[i + showItemPos],curItem);
                }
                else
                {
                    items[i].Hide();
                }
            }
        }
        else
        {
            for (int i = 0; i < MaxItemNum;i++)
            {
                items[i].transform.localPosition = new Vector3(myWrap.itemSize * i, 0, 0);

                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i],curItem);
                }
            }
        }

        //刷新位置
        panelView.transform.localPosition = new Vector3(-245, 20, 0);
    }
    
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Does nothing when the list fits in the three slots, or before the children are bound.
        if (showList.Count < MaxItemNum + 1 || !bInit)
            return;
        
        if (go.name.StartsWith("Item_gk"))
        {
            int listIdx = 0;

            // The slot index comes from the object name suffix, so Item_gk2 parses to 2 and fills
            // items[1].
            int.TryParse(go.name.Replace("Item_gk", string.Empty), out listIdx);

            // Wrap index plus offset gives the list index, taken as an absolute value. For
            // example, realIndex -1 with MoveNum 4 gives 3. Indices past the end of the list leave
            // the slot unchanged.
            int listRealIdx = realIndex + MoveNum;

            int showIdx = Mathf.Abs(listRealIdx);

            if (showList.Count > showIdx)
            {
                items[listIdx -1].SetData(showList[showIdx],curItem);
            }
        }
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Sweep": //快速飞天
                uisweep.ShowUI();
                break;
            case "Btn_OnlyEnter": //進入飞天
                _SendMsg();
                break;
        }
    }

    public void SetFloorDataByDrag(Item_gk itemInfo)
    {
        if(itemInfo.GetFloor() > 0)
        {
            IsCanRefresh = true;
        }
    }

    public void ShowHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(11101404, 100242, NGUIText.Alignment.Left);
    }

    void _SendMsg()
    {
        // Entry is refused once today's entries reach free plus bought. For example, 3 entries
        // with 1 bought and 2 free is refused.
        if(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("day_entercount_room_4202") >= UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("buycount_4202") + baseCount)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900330));
            return;
        }

        // Floors beyond the next unlocked one, which is stored progress plus one, cannot be
        // entered.
        if (fsoInfo.id > UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MiracleIslandMumber") + 1)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,UnitySingleton<DataManager>.Instance.GetString(900331));
            return;
        }

        MSGC2S_FUBEN_JOIN msg = new MSGC2S_FUBEN_JOIN();
        msg.number = fsoInfo.id;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public override void Hide()
    {
        IsCanRefresh = false;
        base.Hide();
    }

    /// <summary>
    /// Highlights the slot whose floor equals curItem and clears the effect on every other slot.
    /// </summary>
    void RefresjAllItem()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            if(items[i].GetFloor() == curItem)
            {
                items[i].SetEffect();
            }
            else
            {
                items[i].SetEffectFalse();
            }
        }
    }


    void CenterCallBack(GameObject obj)
    {
        int floor = obj.GetComponent<Item_gk>().GetFloor();

        // Acts only when a different floor is centered. curItem is set before SetBaseData because
        // that method reads it.
        if (floor != curItem)
        {
            curItem = floor;
            SetBaseData(floor);

            RefresjAllItem();
        }
    }

    void FixedUpdate()
    {
        // The flag is cleared before the refresh, so one request causes exactly one refill.
        if (IsRefrshUI)
        {
            IsRefrshUI = false;

            SetBaseData(curItem);
        }
    }
}
