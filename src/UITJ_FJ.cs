/*
 * Shows the PokedexFJInfo list from the data manager's configuration, two entries to a row, in a
 * scroll list that reuses four row slots. Show rebuilds the list, works out the row count and lays
 * out the slots; when there are more rows than slots, OnInitializeItem refills each reused slot as
 * the wrap content reports it. Other code sets the static flag bRefreshFengJieData, and
 * FixedUpdate then refreshes every slot and shows a tip once.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITJ_FJ : MonoBehaviour
{
    private const int MaxItemNum = 4;

    private bool bInit = false;

    private int MaxItemLine;

    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    private UIPanel cardPanel;
    private SpringPanel springCard;

    public static bool bRefreshFengJieData = false;

    List<PokedexInfo> poList = new List<PokedexInfo>();

    List<PokedexFJInfo> liList = new List<PokedexFJInfo>();

    private Item_TJFJList[] item_TJFJList = new Item_TJFJList[MaxItemNum];

    private int OneLineCount = 2;
    
    void Init()
    {
        if (bInit) { return; }
        bInit = true;

        panelView = transform.FindChild("Panel").GetComponent<UIScrollView>();
        cardPanel = panelView.GetComponent<UIPanel>();
        springCard = panelView.GetComponent<SpringPanel>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;

        for (int i = 0; i < MaxItemNum; i++)
        {
            item_TJFJList[i] = myWrap.transform.FindChild(string.Concat("Item_TJFJList_", i + 1)).GetComponent<Item_TJFJList>();
        }
    }

    public void Show()
    {
        Init();

        SetMyUIData();

        gameObject.SetActive(true);
    }

    #region 初始化购买列表
    void ShowUIListData()
    {
        // Recycling is needed only when rows outnumber the four slots: 9 entries make 5 rows and
        // use it, while 7 entries make 4 rows and fit.
        if (MaxItemLine > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - MaxItemLine;


            for (int i = 0; i < MaxItemNum; i++)
            {
                item_TJFJList[i].gameObject.SetActive(true);
                SetItemData(i, i);
                item_TJFJList[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }

            panelView.ResetPosition();
        }
        else
        {
            myWrap.minIndex = 1 - MaxItemLine;

            for (int i = 0; i < MaxItemNum; i++)
            {
                item_TJFJList[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                // Slots past the last row are hidden; for example, 3 entries make 2 rows, so slots
                // 3 and 4 are hidden.
                if (i >= MaxItemLine)
                {
                    item_TJFJList[i].Hide();
                    continue;
                }
                else
                {
                    SetItemData(i, i);
                }
            }

            panelView.ResetPosition();
        }

        // The spring is stopped and the panel put back, so a rebuilt list starts from the same
        // scroll place.
        springCard.enabled = false;
        cardPanel.transform.localPosition = new Vector3(-278, 270, 0);
        cardPanel.clipOffset = Vector2.zero;
    }

    void SetItemData(int itemPos, int LinePos)
    {
        // Row LinePos takes entries 2 * LinePos and 2 * LinePos + 1 where they exist, so an odd
        // count leaves one entry in the last row.
        List<PokedexFJInfo> po = new List<PokedexFJInfo>();
        for (int i = 0; i < OneLineCount; i++)
        {
            if (OneLineCount * LinePos + i < liList.Count)
            {
                po.Add(liList[OneLineCount * LinePos + i]);
            }
        }

        item_TJFJList[itemPos].SetData(po);
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Nothing is done when all rows fit, because ShowUIListData has already filled every slot.
        if (MaxItemLine <= MaxItemNum || !bInit) { return; }

        if (go.name.StartsWith("Item_TJFJList_"))
        {
            int slotNumber = 0;
            // The slot comes from the name's suffix, so Item_TJFJList_3 maps to array position 2.
            int.TryParse(go.name.Replace("Item_TJFJList_", string.Empty), out slotNumber);
            // Positive indices lie above the first row, so that slot is hidden.
            if (realIndex > 0)
            {
                item_TJFJList[slotNumber - 1].gameObject.SetActive(false);
                return;
            }
            else
            {
                int index = Mathf.Abs(realIndex);
                if (MaxItemLine > index)
                {
                    SetItemData(slotNumber - 1, index);
                }
            }
        }
    }
    #endregion

    void FixedUpdate()
    {
        if (bRefreshFengJieData)
        {
            // The flag is cleared first, so each request gives one refresh and one tip.
            bRefreshFengJieData = false;
            for (int i = 0; i < MaxItemNum; i++)
            {
                item_TJFJList[i].RefreshData();
            }
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532716));
        }
    }
    
    public void Hide()
    {
        Init();
        gameObject.SetActive(false);
    }
    
    void SetMyUIData()
    {
        CheckShowGoodsList();//货品筛选器
        //计算行数
        MaxItemLine = liList.Count % OneLineCount == 0 ? liList.Count / OneLineCount : liList.Count / OneLineCount + 1;
        ShowUIListData();//显示更新滚动列表
    }

    void CheckShowGoodsList()
    {
        liList.Clear();
        List<PokedexFJInfo> myIdList = UnitySingleton<DataManager>.Instance.tuJianConfig.PokedexFJInfo;
        for (int i = 0; i < myIdList.Count; i++)
        {
            liList.Add(myIdList[i]);
        }
        // An empty list hides the view.
        if (liList.Count <= 0)
        {
            Hide();
            return;
        }
    }
}
