/*
 * Lists seal-exchange entries from DataManager's config in a recycled scroll of five item widgets.
 * Entries are filtered by stage or by the player's best equipment, and affordable entries sort
 * first. Show caches the widgets once, then InitParam resets the filters and runs
 * CheckShowGoodsList, which rebuilds showList and calls ShowGoods to lay out the widgets and reset
 * the scroll. While scrolling, UIMyWrapContent calls OnInitializeItem to bind a widget to its
 * entry. _OnClick changes the filters and rebuilds, and Hide sets UI_Room.bCanEx so the room
 * window refreshes its red tip.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISealExchange : UIWindow
{
    /// <summary>
    /// Only five widgets exist; longer lists are shown by the wrap content reusing them.
    /// </summary>
    const int MaxItemNum = 5;
    UIMyWrapContent uiWrapSe;
    UIScrollView uiScrollViewSe;
    UIPanel panelSe;
    SpringPanel springP;
    GameObject objOperaS;
    UIToggle check;
    UILabel labLevel;
    UISprite sprCQ;

    Item_SealExch[] item_SealExch = new Item_SealExch[MaxItemNum];
    List<SealExchangeInfo> showList = new List<SealExchangeInfo>();
    List<SealExchangeInfo> selectGoodsList = new List<SealExchangeInfo>();

    bool bInit = false;

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        uiWrapSe = transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
        uiScrollViewSe = transform.FindChild("Panel").GetComponent<UIScrollView>();
        panelSe = transform.FindChild("Panel").GetComponent<UIPanel>();
        springP = uiScrollViewSe.GetComponent<SpringPanel>();
        labLevel = transform.FindChild("ItemChoseStage/LabDes").GetComponent<UILabel>();
        sprCQ = transform.FindChild("ItemChoseStage/sprFZ").GetComponent<UISprite>();
        objOperaS = transform.FindChild("ObjOperaS").gameObject;
        check = transform.FindChild("BtnShowBest").GetComponent<UIToggle>();
        // Widgets Item_SealExch1 to Item_SealExch5 are stored at index 0 to 4, and
        // OnInitializeItem depends on this numbering.
        for (int i = 0; i < MaxItemNum; i++)
        {
            item_SealExch[i] = transform.FindChild("Panel/Item_SealExch" + (i + 1).ToString()).GetComponent<Item_SealExch>();
        }
        uiWrapSe.InitThis();
        // The callback reads showList when it runs, so rebinding always reflects the latest filter
        // result.
        uiWrapSe.onInitializeItem = OnInitializeItem;
    }

    public override void Show()
    {
        // The entries are read from the config again on each Show, before Init and filtering.
        selectGoodsList = UnitySingleton<DataManager>.Instance.SealChangeConfig.SealExchangeInfoList;
        Init();
        InitParam();
        base.Show();
    }

    public override void Hide()
    {        
        // Clears both filters; InitParam on the next Show also resets them.
        showBest = 0;
        checkLevel = 0;

        // UI_Room.FixedUpdate picks this up and re-evaluates its seal-exchange red tip.
        UI_Room.bCanEx = true;
        base.Hide();
    }
    void FixedUpdate()
    {
        // The flag is consumed once per set and redraws the current showList without refiltering
        // it.
        if (refresh)
        {
            refresh = false;
            ShowGoods();
        }
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)   //显示内容复用,realIndex: 负
    {
        if (go.name.StartsWith("Item_SealExch"))
        {   //根据物体名命名assetindex
            int parity = 0;
            // The numeric suffix of the widget name picks the slot, e.g. Item_SealExch3 gives
            // parity 3 and slot 2.
            int.TryParse(go.name.Replace("Item_SealExch", string.Empty), out parity);

            // realIndex runs from 0 down to minIndex, so its absolute value is the position in
            // showList.
            int reviseIndex = Mathf.Abs(realIndex);  //修正后索引 从0开始 

            // With 3 entries and realIndex -4, reviseIndex 4 is past index 2, so that widget is
            // hidden.
            if (reviseIndex > showList.Count - 1)
            { //遍历结束,隐藏多余obj
                item_SealExch[parity - 1].Hide();
            }
            else
            {
                item_SealExch[parity - 1].SetData(showList[reviseIndex]);
            }
        }
    }

    #region 显示数据
    /// <summary>
    /// showBest is 1 when only best-equipment entries are listed; checkLevel is the selected stage,
    /// where 0 means no stage filter.
    /// </summary>
    int showBest = 0, checkLevel = 0;
    void ShowGoods()
    {
        // The wrap content scrolls from maxIndex 0 down to minIndex. For example, 8 entries give
        // minIndex -7, so realIndex covers 0 to -7, which maps to list positions 0 to 7.
        uiWrapSe.minIndex = 1 - showList.Count;
        if (showList.Count > MaxItemNum)
        {
            uiWrapSe.maxIndex = 0;
            uiWrapSe.minIndex = 1 - showList.Count;
            // The first five entries are bound directly, 125 units apart vertically; the rest are
            // bound through OnInitializeItem while scrolling.
            for (int i = 0; i < MaxItemNum; i++)
            {
                item_SealExch[i].gameObject.SetActive(true);
                item_SealExch[i].SetData(showList[i]);
                item_SealExch[i].transform.localPosition = new Vector3(0, 0 - i * 125, 0);
            }

        }
        else
        {
            uiWrapSe.minIndex = 1 - showList.Count;
            // All five slots are repositioned; slots past the end of the list are hidden.
            for (int i = 0; i < MaxItemNum; i++)
            {
                item_SealExch[i].transform.localPosition = new Vector3(0, 0 - i * 125, 0);
                if (i >= showList.Count)
                {
                    item_SealExch[i].Hide();
                }
                else
                {
                    item_SealExch[i].SetData(showList[i]);
                }
            }
        }
        // The spring is stopped and the scroll view reset so a rebuilt list starts at the top,
        // with the panel at y 160 and zero clip offset.
        springP.enabled = false;
        uiScrollViewSe.ResetPosition();
        panelSe.transform.localPosition = new Vector3(0, 160f, 0);
        panelSe.clipOffset = Vector2.zero;
    }
    void InitParam()
    {
        CheckLevel(0);
        showBest = 0;
        sprCQ.flip = UIBasicSprite.Flip.Nothing;
        objOperaS.SetActive(false);

        check.value = false;
        CheckShowGoodsList();
    }

    void CheckShowGoodsList()
    {
        // listRidOnPlayer gets one value for each slot from 1 to 8 except 5, seven in all, which
        // matches the j < 7 loop below.
        showList.Clear();
        List<int> listRidOnPlayer = new List<int>();
        for (int i = 1; i < 9; i++)
        {
            if (i == 5)
            {
                continue;
            }
            listRidOnPlayer.Add(UnitySingleton<DataManager>.Instance.GetBestEquiStage(i));
        }

        for (int i = 0; i < selectGoodsList.Count; i++)
        {
            SealExchangeInfo info = selectGoodsList[i];
            // Best-only mode ignores checkLevel and keeps entries whose q_id equals one of the
            // seven best-stage values.
            if (showBest == 1)
            {
                for (int j = 0; j < 7; j++)
                {
                    if (info.q_id == listRidOnPlayer[j])
                    {
                        showList.Add(selectGoodsList[i]);
                    }
                }
            }
            else
            {
                // checkLevel 0 keeps every entry; any other value keeps only that stage, e.g.
                // checkLevel 3 keeps stage 3 entries.
                if (checkLevel == 0 || info.stage == checkLevel)
                {
                    showList.Add(selectGoodsList[i]);
                }
            }            
        }
        showList.Sort(new System.Comparison<SealExchangeInfo>(CompareSe)); //是否有可兑换的  stage qid 排序
        ShowGoods();
    }

    /// <summary>
    /// Entries with bChangeEnough 1 come first, ordered by stage from high to low. The others
    /// follow by stage from low to high. Equal stages order by ascending q_id.
    /// </summary>
    int CompareSe(SealExchangeInfo a, SealExchangeInfo b)
    {
        if (a.bChangeEnough == 1 && b.bChangeEnough == 0)
        {
            return -1;
        }
        else if (a.bChangeEnough == 0 && b.bChangeEnough == 1)
        {
            return 1;
        }
        else if (a.bChangeEnough == 1 && b.bChangeEnough == 1)
        {
            if (a.stage > b.stage)
            {
                return -1;
            }
            else if (a.stage == b.stage && a.q_id < b.q_id)
            {
                return -1;
            }
            return 1;
        }
        else
        {
            if (a.stage < b.stage)
            {
                return -1;
            }
            else if (a.stage == b.stage && a.q_id < b.q_id)
            {
                return -1;
            }
            return 1;
        }
    }

    /// <summary>
    /// Stores the stage filter and updates its label. 0 uses string 531210, and 1 to 13 format
    /// string 531217 with the stage number. Other values still set checkLevel but leave the label
    /// unchanged.
    /// </summary>
    void CheckLevel(int lvl)
    {
        checkLevel = lvl;
        switch (lvl)
        {
            case 1:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 1);
                break;
            case 2:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 2);
                break;
            case 3:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 3);
                break;
            case 4:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 4);
                break;
            case 5:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 5);
                break;
            case 6:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 6);
                break;
            case 7:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 7);
                break;
            case 8:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 8);
                break;
            case 9:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 9);
                break;
            case 10:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 10);
                break;
            case 11:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 11);
                break;
            case 12:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 12);
                break;
            case 13:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 13);
                break;
            case 0:
                labLevel.text = UnitySingleton<DataManager>.Instance.GetString(531210);
                break;
        }
    }
    #endregion

    #region 点击事件

    /// <summary>
    /// Static request for FixedUpdate to redraw the current list.
    /// </summary>
    public static bool refresh = false;

    public void _OnClick(string name)
    {
        if (name.StartsWith("Btn_S"))
        {
            // Stage buttons carry the stage in their name, e.g. Btn_S7 selects stage 7; a
            // non-numeric suffix makes int.Parse throw.
            int level = int.Parse(name.Replace("Btn_S", string.Empty));
            sprCQ.flip = UIBasicSprite.Flip.Nothing;
            objOperaS.SetActive(false);
            CheckLevel(level);
            // In best-only mode the stage is stored and labelled, but the list is not rebuilt,
            // because that mode ignores checkLevel.
            if (showBest == 0)
            {
                CheckShowGoodsList();
            }
        }
        switch (name)
        {
            case "ItemChoseStage":
                // Opening the stage chooser flips the arrow sprite and shows the options; the
                // Sprite case closes them and restores the arrow.
                sprCQ.flip = UIBasicSprite.Flip.Horizontally;
                objOperaS.SetActive(true);
                break;
            case "Sprite":
                sprCQ.flip = UIBasicSprite.Flip.Nothing;
                objOperaS.SetActive(false);
                break;
            case "BtnShowBest":
                // Toggles best-only mode, keeps the checkbox in step, then rebuilds the list.
                if (showBest == 0)
                {
                    showBest = 1;
                    check.value = true;
                }
                else
                {
                    showBest = 0;
                    check.value = false;
                }
                CheckShowGoodsList();
                break;
        }
    }
    #endregion
}
