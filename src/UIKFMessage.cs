/*
 * Lists received cross-server messages in a scroll panel that recycles four Item_KFMessage rows.
 * ShowRank reads TradeManager.TradeMessageList and sets the wrap range from 0 down to 1 - Count.
 * It then lays out the rows 180 units apart and fills or hides them. As the player scrolls,
 * OnInitializeItem refills a recycled row from its absolute real index. Setting the static
 * bRefresh makes the next FixedUpdate rebuild the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIKFMessage : MonoBehaviour
{
    private const int MAXITEM = 4;
    private bool bInit;
    private UIMyWrapContent uiWrap;
    private SpringPanel springP;
    private UIScrollView uiScrollViewSe;
    private UIPanel panelSe;
    Item_KFMessage[] item_KFMessage = new Item_KFMessage[MAXITEM];
    List<TradeLeagueWarMessageInfo> showList = new List<TradeLeagueWarMessageInfo>();
    public static bool bRefresh;
    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        uiWrap = transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
        springP = transform.FindChild("Panel").GetComponent<SpringPanel>();
        uiScrollViewSe = transform.FindChild("Panel").GetComponent<UIScrollView>();
        panelSe = transform.FindChild("Panel").GetComponent<UIPanel>();
        for (int refer = 0; refer < MAXITEM; refer++)
        {
            // Rows are bound by the names Item_KFMessage1 to Item_KFMessage4, and OnInitializeItem
            // relies on the same suffix.
            item_KFMessage[refer] = transform.FindChild("Panel/Item_KFMessage" + (refer + 1)).GetComponent<Item_KFMessage>();
        }
        uiWrap.onInitializeItem = OnInitializeItem;
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("Item_KFMessage"))
        {
            int totIndex = 0;
            // The name suffix starts at 1, so totIndex - 1 is the slot. For example,
            // Item_KFMessage3 selects slot 2.
            int.TryParse(go.name.Replace("Item_KFMessage", string.Empty), out totIndex);
            int currindex = Mathf.Abs(realIndex);
            // Positions past the end hide the row. With 5 messages, realIndex -5 gives position 5,
            // which is beyond the last index 4.
            if (currindex > showList.Count - 1)
            {
                item_KFMessage[totIndex - 1].Hide();
                return;
            }
            item_KFMessage[totIndex - 1].Show(showList[currindex]);
        }
    }

    public void Show()
    {
        Init();
        ShowRank();
        gameObject.SetActive(true);
    }

    void ShowRank()
    {
        showList = UnitySingleton<TradeManager>.Instance.TradeMessageList;
        uiWrap.maxIndex = 0;
        // For 10 messages the scroll range runs from -9 to 0.
        uiWrap.minIndex = 1 - showList.Count;
        if (showList.Count > MAXITEM)
        {
            // With more messages than rows, the four rows take the first four messages. The rest
            // are brought in by OnInitializeItem while scrolling.
            for (int refer = 0; refer < MAXITEM; refer++)
            {
                item_KFMessage[refer].Show(showList[refer]);
                item_KFMessage[refer].transform.localPosition = new Vector3(0f, 0 - refer * 180, 0f);
            }               
        }
        else
        {
            for (int refer = 0; refer < MAXITEM; refer++)
            {
                item_KFMessage[refer].transform.localPosition = new Vector3(0f, 0 - refer * 180, 0f);
                if (refer >= showList.Count)
                {
                    item_KFMessage[refer].Hide();
                }
                else
                {
                    item_KFMessage[refer].Show(showList[refer]);
                }
            } 

        }
        // Spring motion is stopped first. The panel is then placed at its fixed start position
        // with zero clip offset, so the list starts from the top.
        springP.enabled = false;
        uiScrollViewSe.ResetPosition();
        panelSe.transform.localPosition = new Vector3(-57, 208, 0);
        panelSe.clipOffset = Vector2.zero;

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        // The flag is static, so any code can request a rebuild. It is cleared first, so each
        // request is handled once.
        if (bRefresh)
        {
            bRefresh = false;
            ShowRank();
        }
    }
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            default:
                break;
        }
    }


}
