/*
 * Lays out the main player's goods list in rows of six, using a pool of four recycled row widgets.
 * It keeps a static list of selected good IDs with four running price totals, and sends that
 * selection to the server in one message. ShowUI must run first, because Init looks up every child
 * widget once and the later calls use them. Static methods let other code change the selection;
 * they only raise flags. FixedUpdate then refreshes labels, rebuilds the list or closes the panel
 * on the next physics tick while the panel is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISwFJ : MonoBehaviour
{
    /// <summary>
    /// Size of the row pool. Init also uses this count for the price labels.
    /// </summary>
    private const int MaxItemNum = 4;
    UILabel[] labPrices = new UILabel[4];
    /// <summary>
    /// Goods per row. SetItemData slices List in chunks of this size, and each row widget is
    /// initialised with it.
    /// </summary>
    int OneLineCount = 6;
    /// <summary>
    /// Guards Init so the child lookups and the wrap callback hookup happen only once per
    /// component.
    /// </summary>
    bool bInit = false;
    UIPanel uiPanel;
    UIScrollView uiSV;
    UIMyWrapContent uiWC;
    Item_swBags[] items = new Item_swBags[MaxItemNum];
    List<Goods> List = new List<Goods>();
    /// <summary>
    /// Number of rows to lay out: List.Count rounded up to whole rows, never below MaxItemNum.
    /// SetBaseData sets it.
    /// </summary>
    int MaxItemLine;
    /// <summary>
    /// Selected IDs, shared by all instances. The Contains checks in the add and delete methods
    /// keep each ID counted in the price totals at most once.
    /// </summary>
    public static List<uint> fjIDList = new List<uint>();
    /// <summary>
    /// Pending-work flags. FixedUpdate reads and resets them, so a caller that sets one defers the
    /// widget update to the next tick.
    /// </summary>
    static bool IsRefreshPrice = false;
    public static bool IsRefreshUI = false;
    public static bool IsCloseUI = false;
    /// <summary>
    /// Running sums of the four swHB fields over the selection, each weighted by the good's Amount.
    /// ClearPriceNum zeroes them.
    /// </summary>
    public static int price1 = 0;
    public static int price2 = 0;
    public static int price3 = 0;
    public static int price4 = 0;
    /// <summary>
    /// Resolves labels Price1..Price4, the panel's scroll view and wrap content, and rows
    /// Item_swBags1..4. The wrap content is initialised before OnInitializeItem is registered as
    /// its callback.
    /// </summary>
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        for (int i = 0; i < MaxItemNum; ++i)
        {
            labPrices[i] = transform.FindChild("Price" + (i + 1) + "/Lab_Value").GetComponent<UILabel>();
        }
        uiPanel = transform.FindChild("panel").GetComponent<UIPanel>();
        uiSV = uiPanel.transform.GetComponent<UIScrollView>();
        uiWC = uiPanel.transform.GetComponent<UIMyWrapContent>();
        for(int i = 0; i < MaxItemNum; ++i)
        {
            items[i] = uiPanel.transform.FindChild("Item_swBags" + (i + 1)).GetComponent<Item_swBags>();
            items[i].InitMaxNum(OneLineCount, GoodsPosType.UIShengWuFenJie);
        }
        uiWC.InitThis();
        uiWC.onInitializeItem = new UIMyWrapContent.OnInitializeItem(OnInitializeItem);
    }
    void ShowUIListData()
    {
        uiWC.maxIndex = 0;
        uiWC.minIndex = 1 - MaxItemLine;
        if (MaxItemLine > MaxItemNum)
        {
            uiWC.enabled = true;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].gameObject.SetActive(true);
                SetItemData(i, i);
                items[i].transform.localPosition = new Vector3(0, -uiWC.itemSize * i);
            }
        }
        else
        {
            for (int x = 0; x < MaxItemNum; ++x)
            {
                items[x].transform.localPosition = new Vector3(0, -uiWC.itemSize * x);
                if (x >= MaxItemLine)
                {
                    items[x].Hide();
                }
                else
                {
                    SetItemData(x, x);
                }
            }
        }
        uiSV.ResetPosition();
        uiPanel.transform.localPosition = new Vector3(-4, 135);
        uiPanel.clipOffset = Vector2.zero;
    }
    void SetItemData(int itemPos, int LinePos)
    {
        List<Goods> tempGoods = new List<Goods>();
        for (int i = 0; i < OneLineCount; ++i)
        {
            // The last row may get fewer goods or none. For LinePos 2 with 14 goods, only indices
            // 12 and 13 are taken.
            if (OneLineCount * LinePos + i < List.Count)
            {
                tempGoods.Add(List[OneLineCount * LinePos + i]);
            }
        }
        items[itemPos].SetData(tempGoods);
    }
    /// <summary>
    /// Recycling callback. The row name ends in its 1-based pool slot, so Item_swBags3 maps to
    /// items[2]. A positive realIndex lies above the first line, so its slot is hidden. A
    /// non-positive one maps to line |realIndex|.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // When the lines fit in the four rows there is nothing to recycle. Calls that arrive
        // before Init are also ignored.
        if (MaxItemLine < (MaxItemNum + 1) || !bInit)
        {
            return;
        }
        if (go.name.StartsWith("Item_swBags"))
        {
            int nPos = 0;
            int.TryParse(go.name.Replace("Item_swBags", string.Empty), out nPos);
            if (realIndex > 0)
            {
                // Slots moved above the first line have no data, so they are hidden.
                items[nPos - 1].gameObject.SetActive(false);
            }
            else
            {
                int nLine = Mathf.Abs(realIndex);
                // Lines at or past MaxItemLine keep their previous contents.
                if (MaxItemLine > nLine)
                {
                    SetItemData(nPos - 1, nLine);
                }
            }
        }
    }
    public void ShowUI()
    {
        Init();
        // List must be loaded before SetFirstFJList, which scans it for IDs to preselect.
        List = PlayerManager.Instance.MainPlayer.GetShengWuGoodsList();
        // Preselection adds to the current totals. Hide zeroes them, so reopening after Hide
        // starts from zero.
        SetFirstFJList();
        SetBaseData();
        this.gameObject.SetActive(true);
    }
    void SetBaseData()
    {
        List = PlayerManager.Instance.MainPlayer.GetShengWuGoodsList();
        // Ceiling division: 13 goods give 13/6 = 2 with remainder 1, so 3 lines. The clamp below
        // then raises that to 4.
        MaxItemLine = (List.Count % OneLineCount != 0) ? List.Count / OneLineCount + 1 : List.Count / OneLineCount;
        if (MaxItemLine < MaxItemNum)
        {
            MaxItemLine = MaxItemNum;
        }
        ShowUIListData();
    }
    /// <summary>
    /// Clears the selection and the totals before deactivating, so the next ShowUI rebuilds both.
    /// </summary>
    public void Hide()
    {
        fjIDList.Clear();
        ClearPriceNum();
        this.gameObject.SetActive(false);
    }
    void FixedUpdate()
    {
        if (IsRefreshPrice)
        {
            IsRefreshPrice = false;
            SetPriceNum();
        }
        if (IsRefreshUI)
        {
            IsRefreshUI = false;
            SetPriceNum();
            // SetBaseData reloads List from the player, so goods that are gone drop out of the
            // rows.
            SetBaseData();
            ShowUIListData();
        }
        if (IsCloseUI)
        {
            IsCloseUI = false;
            Hide();
        }
    }

    public void _SendMsg()
    {
        // An empty selection shows a tip and sends nothing. Otherwise the IDs are copied into the
        // message along with their count.
        if (fjIDList.Count == 0)
        {
            UIManager.Instance.ShowTip(TIPS_TYPE._System,DataManager.Instance.GetString(900276));
            return;
        }
        MSGC2S_SHENGWU_DECOMPOSE msg = new MSGC2S_SHENGWU_DECOMPOSE();
        msg.num = fjIDList.Count;
        msg.data = new uint[fjIDList.Count];
        for (int i = 0; i < fjIDList.Count; i++)
        {
            msg.data[i] = fjIDList[i];
        }
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }
    void SetPriceNum()
    {
        labPrices[0].text = price1.ToString();
        labPrices[1].text = price2.ToString();
        labPrices[2].text = price3.ToString();
        labPrices[3].text = price4.ToString();
    }
    /// <summary>
    /// Selects each listed good whose GoodIndex appears in DataManager's first list and adds its
    /// weighted prices. The ID list is cleared first, but the totals are not.
    /// </summary>
    public void SetFirstFJList()
    {
        fjIDList.Clear();
        for (int i = 0; i < List.Count; i++)
        {
            if (DataManager.Instance.GetFirstFJListByType().Contains(List[i].GoodIndex))
            {
                fjIDList.Add(List[i].ID);
                int n = List[i].Amount;
                SWDecGoods _s = DataManager.Instance.GetSWFJInfoByID(List[i].GoodIndex);
                price1 += _s.swHB1 * n;
                price2 += _s.swHB2 * n;
                price3 += _s.swHB3 * n;
                price4 += _s.swHB4 * n;
            }
        }
        IsRefreshPrice = true;
    }
    /// <summary>
    /// Looks up the good by ID. An ID that is already selected or unknown changes nothing. Example:
    /// Amount 3 with swHB1 5 adds 15 to price1.
    /// </summary>
    public static void SetAddFJList(uint id)
    {
        if (fjIDList.Contains(id))
        {
            return;
        }
        Goods temp = PlayerManager.GetMainPlayerGoods(id);
        if (temp == null)
        {
            return;
        }
        int n = temp.Amount;
        SWDecGoods _s = DataManager.Instance.GetSWFJInfoByID(temp.GoodIndex);
        price1 += _s.swHB1 * n;
        price2 += _s.swHB2 * n;
        price3 += _s.swHB3 * n;
        price4 += _s.swHB4 * n;
        fjIDList.Add(id);
        IsRefreshPrice = true;
    }
    /// <summary>
    /// Mirror of SetAddFJList: it subtracts the same weighted amounts, so the totals return to
    /// their prior values as long as Amount has not changed in between.
    /// </summary>
    public static void SetDeleteFJList(uint id)
    {
        if (!fjIDList.Contains(id))
        {
            return;
        }
        Goods temp = PlayerManager.GetMainPlayerGoods(id);
        if (temp == null)
        {
            return;
        }
        int n = temp.Amount;
        SWDecGoods _s = DataManager.Instance.GetSWFJInfoByID(temp.GoodIndex);
        price1 -= _s.swHB1 * n;
        price2 -= _s.swHB2 * n;
        price3 -= _s.swHB3 * n;
        price4 -= _s.swHB4 * n;
        fjIDList.Remove(id);
        IsRefreshPrice = true;
    }
    public static void ClearPriceNum()
    {
        price1 = 0;
        price2 = 0;
        price3 = 0;
        price4 = 0;
    }
}
