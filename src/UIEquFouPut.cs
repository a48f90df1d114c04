/*
 * The scrolling pick list of goods for a foundry slot, built from five pooled rows that
 * UIMyWrapContent recycles as the list scrolls. Callers fill the static showList and set itemPos,
 * then call ShowData. ShowData sets the wrap range, fills or hides the rows, and resets the scroll
 * position. OnInitializeItem refills each recycled row for its index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIEquFouPut : MonoBehaviour
{
    private bool bInit = false;
    private const int MAXFC = 5;

    private Item_EquFoC[] item_EquFoC = new Item_EquFoC[MAXFC];

    private UIMyWrapContent uiWrap;
    private SpringPanel springP;
    private UIScrollView uiScrollViewSe;
    private UIPanel panelSe;

    /// <summary>
    /// Static, and filled by callers before ShowData.
    /// </summary>
    public static List<Goods> showList = new List<Goods>();
    private void Init()
    {
        if (bInit)
            return;

        bInit = true;

        uiWrap = transform.FindChild("Pan").GetComponent<UIMyWrapContent>();
        springP = transform.FindChild("Pan").GetComponent<SpringPanel>();
        uiScrollViewSe = transform.FindChild("Pan").GetComponent<UIScrollView>();
        panelSe = transform.FindChild("Pan").GetComponent<UIPanel>();

        for (int i = 0; i < MAXFC; i++)
        {
            item_EquFoC[i] = transform.FindChild("Pan/Item_EquFoC" + (i + 1)).GetComponent<Item_EquFoC>();
        }

        uiWrap.onInitializeItem = OnInitializeItem;
    }

    /// <summary>
    /// Slot position that Item_EquFoC.OnClick passes to UIEquFoundry.
    /// </summary>
    public static int itemPos = 0;
    public void ShowData()
    {
        Init();

        // Wrap indices run from 0 down to negatives: for 8 goods the range is -7..0.
        uiWrap.minIndex = 1 - showList.Count;
        if (showList.Count > MAXFC)
        {
            uiWrap.maxIndex = 0;
            uiWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MAXFC; i++)
            {
                item_EquFoC[i].SetData(showList[i]);
                // Rows are stacked 100 units apart downward from 0.
                item_EquFoC[i].transform.localPosition = new Vector3(0, 0 - i * 100, 0);
            }
        }
        else
        {
            uiWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MAXFC; i++)
            {
                item_EquFoC[i].transform.localPosition = new Vector3(0, 0 - i * 100, 0);
                if (i >= showList.Count)
                {
                    item_EquFoC[i].Hide();
                }
                else
                {
                    item_EquFoC[i].SetData(showList[i]);
                }
            }
        }

        // Stops any running spring and returns the panel to its start, so a new list opens at the
        // top.
        springP.enabled = false;
        uiScrollViewSe.ResetPosition();

        panelSe.transform.localPosition = new Vector3(0, 74, 0);
        panelSe.clipOffset = new Vector2(0, 0);

        gameObject.SetActive(true);

    }

    /// <summary>
    /// The row number comes from the GameObject name suffix: Item_EquFoC3 gives index 2. realIndex
    /// is negated into showList, and indices beyond the end hide the row.
    /// </summary>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("Item_EquFoC"))
        {
            int idx = 0;
            int.TryParse(go.name.Replace("Item_EquFoC", string.Empty), out idx);

            int realIndex2 = Mathf.Abs(realIndex);  //realIndex为负值,先取绝对值
            if (realIndex2 > showList.Count - 1)
            {
                item_EquFoC[idx - 1].Hide();
                return;
            }
            item_EquFoC[idx - 1].SetData(showList[realIndex2]);
        }

    }

    public UIEquFouPut()
    {

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

}
