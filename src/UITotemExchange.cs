/*
 * Runs the exchange panel: it takes the exchange list from DataManager, shows it two entries per
 * row in a scroll view that recycles six row objects, and shows the sigil balance. Scrolling is
 * used only when there are more than six rows. Other code sets the public static bRefreshMe flag;
 * FixedUpdate clears it, has every row recolor its prices and rewrites the balance.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITotemExchange : MonoBehaviour {

    private const int MaxItemNum = 6;

     private bool bInit;
    private UILabel labMyCurrency;

    #region 数据
    //方便外界刷新
    public static bool bRefreshMe = false;
    private int MaxItemLine;
    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    private SpringPanel springP;
    private List<TotemExchange> exchangeShowList = new List<TotemExchange>();
    private Item_TotemEX[] items = new Item_TotemEX[MaxItemNum];//一共6个
    private int OneLineCount = 2;//一行显示2个
    #endregion
    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labMyCurrency = transform.FindChild("Label_LPN").GetComponent<UILabel>();
        panelView = transform.FindChild("PanelList").GetComponent<UIScrollView>();

        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;

        springP = myWrap.GetComponent<SpringPanel>();

        for (int i = 0; i < MaxItemNum; ++i)
        {
            items[i] = myWrap.transform.FindChild("Item_Totem_EX"+(i+1)).GetComponent<Item_TotemEX>();
        }
    }
    public void Show()
    {
        InitComponent();
        gameObject.SetActive(true);

        exchangeShowList = UnitySingleton<DataManager>.Instance.GetTotemExchangeList();
        // Rows are the entry count over two, rounded up: 5 entries give 3 rows.
        MaxItemLine = exchangeShowList.Count % OneLineCount != 0 ? exchangeShowList.Count / OneLineCount + 1 : exchangeShowList.Count / OneLineCount;
        labMyCurrency.text = GameCurrency.GetCurrency(EMoneyList.EML_SIGIL).ToString();
        ShowUIListData();
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void ShowUIListData()
    {
        if (MaxItemLine > MaxItemNum)//排序的item数量大于物品数量才能滑动
        {
            myWrap.maxIndex = 0;
            // Lines below the top get negative wrap indexes; 9 rows give a range from 0 to -8.
            myWrap.minIndex = -MaxItemLine + 1;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].gameObject.SetActive(true);
                SetItemData(i, i);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i);
            }
            panelView.ResetPosition();
        }
        else
        {
            myWrap.minIndex = -MaxItemLine + 1;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].transform.localPosition = new Vector3(0,-myWrap.itemSize*i);
                // Unneeded rows are hidden, e.g. rows 4 to 6 when there are 3.
                if (i >= MaxItemLine)
                {
                    items[i].Hide();
                    continue;
                }
                SetItemData(i, i);
            }
            panelView.ResetPosition();
        }
    }

    private void SetItemData(int itemPos, int LinePos)
    {
        List<TotemExchange> totemList = new List<TotemExchange>();
        for (int i = 0; i < 4; ++i)//神卡系统太小,暂定最大兑换4个
        {
            if ((OneLineCount * LinePos + i) >= exchangeShowList.Count)
                break;
            totemList.Add(exchangeShowList[OneLineCount * LinePos + i]);
        }

        items[itemPos].SetData(totemList);
    }


    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Six rows or fewer means no scrolling, matching the non-scrolling branch of
        // ShowUIListData.
        if (MaxItemLine < 7)
            return;
        if (!bInit)
            return;
        if (go.name.StartsWith("Item_Totem_EX"))
        {
            int toPos = 0;
            // The name suffix picks the row: Item_Totem_EX4 maps to items[3].
            int.TryParse(go.name.Replace("Item_Totem_EX", string.Empty), out toPos);
            if (realIndex > 0)
            {//向上拖动,此时隐藏不能再被用的后面的行
                items[toPos-1].gameObject.SetActive(false);
            }
            else
            {//实际是拖到上层范围
                // A negative index -n becomes line n, filled only when that line exists.
                realIndex = Mathf.Abs(realIndex);
                if (MaxItemLine > realIndex)
                {
                    SetItemData(toPos - 1, realIndex);
                }
            }
        }
    }

    private void FixedUpdate()
    {
        if (bRefreshMe)
        {
            // Cleared first, so one external set causes exactly one refresh.
            bRefreshMe = false;
            for (int i = 0; i < MaxItemNum; ++i)
                items[i].RefreshMe();
            labMyCurrency.text = GameCurrency.GetCurrency(EMoneyList.EML_SIGIL).ToString();
        }
            
    }
}
