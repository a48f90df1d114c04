/*
 * Shows a scrollable chooser of goods in five reused rows; the list must be set beforehand through
 * the static SetShowlist. Show stores the chooser type, binds widgets once and lays the list out
 * from the first entry. With more than five goods a wrap content recycles the rows and
 * OnInitializeItem maps each row to a list index. Hide clears the type and the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWingOpera : MonoBehaviour
{
    /// <summary>
    /// Number of row objects; longer lists switch on wrapping.
    /// </summary>
    private const int MaxItemNum = 5;
    private bool bInit = false;
    private Item_WingOpera[] items = new Item_WingOpera[MaxItemNum];

    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    private UIPanel uiPanel;
    private SpringPanel springP;

    private int curMoveNum;

    static List<Goods> showList = new List<Goods>();
    public static int itemPos = 0;
    public static int curShowType;//1合成 2淬炼
    /// <summary>
    /// Chooser types (UIWingSystem.ShowOperate), handed back to UIWingSystem.GoodOperate: 1 puts a
    /// wing into the make tab, 2 an equipment item, 3 equips and shows refining.
    /// </summary>
    public static class opType
    {
        public const int WingMake_Material = 1;
        public const int WingMake_Up = 2;
        public const int WingRefine = 3;
    }
    /// <summary>
    /// Must run before Show, because ShowUIListData reads showList.Count and Hide sets the list to
    /// null.
    /// </summary>
    public static void SetShowlist(List<Goods> gs, int pos = 0)
    {
        showList = gs;
        itemPos = pos;
    }

    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        panelView = transform.FindChild("Pan").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        uiPanel = panelView.GetComponent<UIPanel>();
        springP = panelView.GetComponent<SpringPanel>();
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = panelView.transform.FindChild("Item_CEquip" + (i + 1)).GetComponent<Item_WingOpera>();
        }
        curMoveNum = 0;
    }

    public void Show(int sType)
    {
        curShowType = sType;
        InitComponent();
        gameObject.SetActive(true);
        ShowUIListData(0);
    }

    public void Hide()
    {
        curShowType = 0;
        showList = null;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The wrap index range runs from -(Count - 1) to 0, shifted by showItemPos: 8 goods at
    /// position 0 give -7 to 0. Rows are placed itemSize apart, and in the short case rows past the
    /// list are hidden. The panel is then moved to y = 74 with zero clip offset and its spring
    /// disabled.
    /// </summary>
    private void ShowUIListData(int showItemPos)
    {
        curMoveNum = showItemPos;
        myWrap.minIndex = -showList.Count + 1 + showItemPos;
        myWrap.maxIndex = 0 + showItemPos;
        if (showList.Count > MaxItemNum)
        {
            myWrap.enabled = true;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i + showItemPos < showList.Count)
                {
                    items[i].ShowGoods(showList[i + showItemPos]);
                }
            }
            panelView.ResetPosition();
        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].ShowGoods(showList[i]);
                }
            }
            panelView.ResetPosition();
        }

        uiPanel.transform.localPosition = new Vector3(0, 74, 0);
        uiPanel.clipOffset = Vector2.zero;

        springP.enabled = false;
    }

    /// <summary>
    /// Ignored unless the list needs wrapping and init has run. The row is found from the number
    /// after Item_CEquip, so Item_CEquip3 is items[2]. realIndex counts down from 0: with
    /// curMoveNum 0, realIndex -6 shows showList[6], and a positive offset hides the row.
    /// </summary>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (showList.Count < MaxItemNum + 1 || !bInit)
            return;
        if (go.name.StartsWith("Item_CEquip"))
        {
            int iNum = 0;
            int.TryParse(go.name.Replace("Item_CEquip", string.Empty), out iNum);
            int idealNum = realIndex - curMoveNum;
            if (idealNum > 0)
            {
                items[iNum - 1].gameObject.SetActive(false);
            }
            else
            {
                int getNum = Mathf.Abs(idealNum);
                if (showList.Count > getNum)
                    items[iNum - 1].ShowGoods(showList[getNum]);
            }
        }
    }
}
