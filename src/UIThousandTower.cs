/*
 * Lets the player browse the tower's floors. Show caches references once. SetData then reads the
 * player's current and highest cleared floor and the floor count, scrolls a pool of eight tower
 * items so the current floor is in view, shows that floor's tips and rewards and highlights it.
 * Clicking an item changes the selected floor and its details. Scrolling recycles items through
 * OnInitializeItem, which clears and reapplies the selection on each reused item. Once, shortly
 * after init, FixThePos lays out the scroll position again.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 千重楼
/// </summary>
public class UIThousandTower : UIWindow 
{
    UILabel labFloor;
    UILabel labNTip;
    UILabel labCTip;
    GameObject btnFight;

    Item_Good[] CurRewards = new Item_Good[4];
    Item_Good[] NextRewards = new Item_Good[4];

    bool bInit = false;

    int MaxItemNum = 7;
    /// <summary>
    /// Eight slots (MaxItemNum + 1), matching the children Item_Tower1 to Item_Tower8 under wrap.
    /// </summary>
    Item_ThousandTower[] itemTowers = new Item_ThousandTower[8];
    UIScrollView panelWrap;
    UIMyWrapContent wrapC;

    UILabel labSpecialTip;

    UIGrid gridCur;
    UIGrid gridNext;

    /// <summary>
    /// Countdown in seconds before FixThePos lays out the tower again.
    /// </summary>
    float fixedPosTime = 0.1f;
    public override void Show()
    {
        base.Show();
        InitComponent();
        SetData();
    }

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labFloor = transform.FindChild("LabFloor").GetComponent<UILabel>();
        labNTip = transform.FindChild("LabNextTip").GetComponent<UILabel>();
        labCTip = transform.FindChild("LabShowLayTip").GetComponent<UILabel>();
        btnFight = transform.FindChild("Btn_ContinueDekaron").gameObject;

        gridCur = transform.FindChild("GridCur").GetComponent<UIGrid>();
        gridNext = transform.FindChild("GridNext").GetComponent<UIGrid>();

        for (int i = 0; i < 4; i++)
        {
            CurRewards[i] = gridCur.transform.FindChild("Item_Goods" + (i + 1)).GetComponent<Item_Good>();
            NextRewards[i] = gridNext.transform.FindChild("Item_Goods" + (i + 1)).GetComponent<Item_Good>();
        }

        panelWrap = transform.FindChild("PanelTower").GetComponent<UIScrollView>();
        wrapC = panelWrap.transform.FindChild("wrap").GetComponent<UIMyWrapContent>();
        for (int i = 0; i < MaxItemNum + 1; i++)
        {
            itemTowers[i] = wrapC.transform.FindChild("Item_Tower" + (i + 1)).GetComponent<Item_ThousandTower>();
        }
        wrapC.InitThis();
        wrapC.onInitializeItem = OnInitializeItem;

        objThisIsPassed = transform.FindChild("sprIsPass").gameObject;

        labSpecialTip = transform.FindChild("LabLayerTip").GetComponent<UILabel>();
    }

    void SetData()
    {
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        curFight = player.m_ThousandCurLayer;
        maxPassFloor = player.m_ThousandOverLayer;
        // The floor count is the number of entries in the tower config.
        maxFloor = UnitySingleton<DataManager>.Instance.thousandConfig.towerInfo.Count;
        labFloor.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500128), curFight);
        // SetThousandTowerShow runs before SetCurSelect, so the items first get the previous
        // curSelect (0 on the first Show). SetCurSelect then corrects the highlight on every slot.
        SetThousandTowerShow(curFight);
        SetFloorData(curFight);
        SetCurSelect(curFight);
    }

    void SetThousandTowerShow(int towerPos)
    {
        TMovP = 0;
        // TMovP is the floor index of the lowest slot. For floors up to 6 it stays 0. Above that,
        // the current floor lands in the seventh slot, capped at maxFloor - 8. With 100 floors,
        // floor 20 gives 14, and floor 99 gives 93, which is capped to 92.
        int maxScrollP = maxFloor - (MaxItemNum + 1);
        if (towerPos > (MaxItemNum - 1))
        {
            TMovP = towerPos - (MaxItemNum - 1);
            if (TMovP > maxScrollP)
            {
                TMovP = maxScrollP;
            }
        }
        wrapC.minIndex = 0;
        wrapC.maxIndex = maxFloor + 1;
        int height = wrapC.itemSize;
        for (int i = 0; i < MaxItemNum + 1; i++)
        {
            itemTowers[i].SetData(TMovP + i, maxPassFloor, curSelect, maxFloor);
            // Slots stack upward by one itemSize per floor index, so higher floors sit higher in
            // the panel.
            itemTowers[i].transform.localPosition = new Vector3(0, (TMovP + i) * wrapC.itemSize);

        }
        panelWrap.ResetPosition();
    }

    public void SetFloorDataByClick(Item_ThousandTower tower)
    {  
        // Items reporting floor 0 or less ignore the click. CancelCurSelect must run while
        // curSelect still holds the old floor, because it finds the item to clear by that value.
        if (tower.GetFloor() > 0)
        {
            CancelCurSelect();
            curSelect = tower.GetFloor();
            SetFloorData(tower.GetFloor());
            tower.SetSelect(true);
        }
    }

    public void SetCurSelect(int floor)
    {
        curSelect = floor;
        for (int i = 0; i < MaxItemNum + 1; i++)
        {
            if (itemTowers[i].GetFloor() == curSelect)
            {
                itemTowers[i].SetSelect(true);
            }
            else
            {
                itemTowers[i].SetSelect(false);
            }
        }
    }

    void CancelCurSelect()
    {
        for (int i = 0; i < MaxItemNum + 1; i++)
        {
            // Only the first item showing the selected floor is cleared.
            if (itemTowers[i].GetFloor() == curSelect)
            {
                itemTowers[i].SetSelect(false);
                break;
            }
        }
    }

    void SetFloorData(int floor)
    {
        // The challenge button appears only for the next unbeaten floor: with 12 floors cleared,
        // only on floor 13.
        btnFight.SetActive((maxPassFloor + 1) == floor);
        ThousandTowerInfo info = UnitySingleton<DataManager>.Instance.GetThousandFloorInfo(floor);
        if (info != null)
        {
            // The next-stage tip text depends on whether the next stage is a boss.
            int nextTip = info.NSIsBoss != 0 ? 500047 : 500046;
            objThisIsPassed.SetActive(maxPassFloor >= floor);

            labCTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500129), floor);
            labNTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(nextTip), info.NSchedule);
            labSpecialTip.text = UnitySingleton<DataManager>.Instance.GetString(info.LabTipIndex);
            // Current-stage rewards are requested with 0 and next-stage rewards with 1. Each grid
            // shows up to four, hides the rest and is then repositioned.
            List<TowerReward> curRewards = UnitySingleton<DataManager>.Instance.GetThousandRewardByFloor(info.Schedule, 0);
            List<TowerReward> nextRewards = UnitySingleton<DataManager>.Instance.GetThousandRewardByFloor(info.NSchedule, 1);
            for (int i = 0; i < 4; i++)
            {
                if (i < curRewards.Count)
                {
                    CurRewards[i].gameObject.SetActive(true);
                    CurRewards[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(curRewards[i].ID), curRewards[i].Count);
                }
                else
                {
                    CurRewards[i].gameObject.SetActive(false);
                }

                if (i < nextRewards.Count)
                {
                    NextRewards[i].gameObject.SetActive(true);
                    NextRewards[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(nextRewards[i].ID), nextRewards[i].Count);
                }
                else
                {
                    NextRewards[i].gameObject.SetActive(false);
                }
            }
            gridCur.repositionNow = true;
            gridNext.repositionNow = true;
        }
        else
        {
            if (LOG.LogError) Debug.LogError("Can't Find this Floor : " + floor);
        }
    }

    private int TMovP;

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Callbacks that arrive before InitComponent has filled itemTowers are ignored.
        if (!bInit)
            return;
        if (go.name.StartsWith("Item_Tower"))
        {
            int _tmpindex = 0;
            int.TryParse(go.name.Replace("Item_Tower", string.Empty), out _tmpindex);
            // A recycled item that still shows the selected floor is cleared first. It then gets
            // its new floor (realIndex) together with the current selection.
            if (itemTowers[_tmpindex - 1].GetFloor() == curSelect)
            {
                itemTowers[_tmpindex - 1].SetSelect(false);
            }
            itemTowers[_tmpindex - 1].SetData(realIndex, maxPassFloor, curSelect, maxFloor);
        }
    }

    private void FixThePos()
    {
        if (posIsFixed)
            return;
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so this counts down over a few
        // fixed steps. When the timer drops to 0.01 or below, the layout is reapplied once.
        // posIsFixed is reset nowhere in this class.
        fixedPosTime -= Time.deltaTime;
        if (fixedPosTime <= 0.01f)
        {
            SetThousandTowerShow(curFight);
            posIsFixed = true;
        }
    }

    void FixedUpdate()
    {
        if (!bInit)
            return;
        FixThePos();
    }

    int maxFloor;
    int curFight;
    int maxPassFloor;
    bool posIsFixed = false;
    GameObject objThisIsPassed;

    int curSelect;

    public void _OnClick(string name)
    {
        switch (name)
        {
            //挑战
            case "Btn_ContinueDekaron":
                {
                    // Sends a request to enter the tower. The window stays open.
                    MSGC2S_THOUSAND_ENTER msg = new MSGC2S_THOUSAND_ENTER();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                }
                break;
            case "Btn_CloseUI":
                Hide();
                break;
            case "Btn_Rule":
                UnitySingleton<UIManager>.Instance.ShowHelp(100393, 100242);
                break;
            default:
                break;
        }


    }
}
