/*
 * Shows the queue of applications to join the player's family using eight recycled
 * Item_TradeCensor rows, and sends the family's answers to them. Show activates the panel and
 * either asks the server for the list through TradeManager.SendReQuestCensor or, if the list was
 * already requested, draws TradeManager.censors at once. RefreshDataShow redraws from the current
 * data. ShowUIListData places rows at multiples of the wrap's itemSize, and OnInitializeItem
 * refills them while scrolling once there are more than eight entries. The buttons send a recruit
 * message or a one-key answer.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITradeCensor : MonoBehaviour
{    
    private const int MaxItemNum = 8;
    private bool bInit;
    UIScrollView panelView;
    UIMyWrapContent myWrap;
    SpringPanel springP;
    public List<TradeCensorInfo> showList = new List<TradeCensorInfo>();
    /// <summary>
    /// Slots 0 to 7 hold the rows named ItemMember_1 to ItemMember_8 under the scroll view.
    /// </summary>
    Item_TradeCensor[] items = new Item_TradeCensor[MaxItemNum];

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        panelView = transform.FindChild("PanelCensor").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();

        myWrap.onInitializeItem = OnInitializeItem;
        for (int refer = 0; refer < MaxItemNum; refer++)
        {
            items[refer] = panelView.transform.FindChild("ItemMember_" + (refer + 1)).GetComponent<Item_TradeCensor>();
        }
        springP = panelView.GetComponent<SpringPanel>();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        InitComponent();
        // In the request branch nothing is drawn here, and the rows stay as they were until
        // RefreshDataShow is called.
        if (!TradeManager.isReQuestTradeCencerList)
        {
            TradeManager.SendReQuestCensor();
        }
        else
        {
            ShowUIListData();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void RefreshDataShow()
    {
        ShowUIListData();
    }

    void SendOneKeyMsg(byte mType) //一键 0 拒绝 1同意
    {
        // An empty queue sends nothing.
        if (UnitySingleton<TradeManager>.Instance.censors.Count <= 0)
        {
            return;
        }
        MSGC2S_FAMILY_APPLYANSWER req = new MSGC2S_FAMILY_APPLYANSWER();
        // Applicant ID 0 together with isAll 1 marks the one-key form. The answer field carries
        // mType unchanged.
        req.nApplyRoleID = 0;
        req.isAll = 1;
        req.answer = mType;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_MakeIn":
                MSGC2S_FAMILY_RECRUIT req = new MSGC2S_FAMILY_RECRUIT();
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
                break;
            case "Btn_OneKeyAdd":
                // The three one-key buttons pass answer values 1, 2 and 0 respectively.
                SendOneKeyMsg(1);
                break;
            case "Btn_OneKeyIgnore":
                SendOneKeyMsg(2);
                break;
            case "Btn_OneKeyRefuse":
                SendOneKeyMsg(0);
                break;
            default:
                break;
        }
    }

    void ShowUIListData()
    {
        showList = UnitySingleton<TradeManager>.Instance.censors;

        // With more than eight entries, the first eight fill every row and the wrap range lets the
        // rest scroll in. For example, 12 entries give minIndex -11.
        if (showList.Count > MaxItemNum)
        {
            myWrap.maxIndex = 0; // 向下为负数
            myWrap.minIndex = 1 - showList.Count;
            for (int refer = 0; refer < MaxItemNum; refer++)
            {
                items[refer].gameObject.SetActive(true);
                items[refer].SetData(showList[refer]);
                // Rows are spaced downward by itemSize. With an itemSize of 100, row 3 sits at y =
                // -300.
                int currzero = -myWrap.itemSize * refer;
                items[refer].transform.localPosition = new Vector3(0f, currzero, 0f);
            }
            panelView.ResetPosition();
        }
        else
        {
            // Rows beyond the entry count are hidden. For example, 3 entries fill rows 0 to 2 and
            // hide rows 3 to 7.
            myWrap.minIndex = 1 - showList.Count;
            for (int refer = 0; refer < MaxItemNum; refer++)
            {
                int currzero = -myWrap.itemSize * refer;
                items[refer].transform.localPosition = new Vector3(0f, currzero, 0f);
                if (refer >= showList.Count)
                {
                    items[refer].Hide();
                }
                else
                {
                    items[refer].SetData(showList[refer]);
                }
            }


            panelView.ResetPosition();
        }

    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Recycling is skipped for eight or fewer entries, because every entry already has a fixed
        // row. It is also skipped before the rows are bound.
        if (showList.Count < (MaxItemNum + 1) || !bInit)
        {
            return;
        }
        if (go.name.StartsWith("ItemMember_"))
        {
            int tabIndex = 0;
            int.TryParse(go.name.Replace("ItemMember_", string.Empty), out tabIndex);
            // Positive real indexes lie above the first entry and have no data, so those rows are
            // hidden. Index 0 and below map to showList at the absolute index.
            if (realIndex > 0)
            {
                items[tabIndex - 1].gameObject.SetActive(false);
                return;
            }
            int currindex = Mathf.Abs(realIndex);
            // An index past the end of the list leaves the row with its previous data.
            if (showList.Count > currindex)
            {
                items[tabIndex - 1].SetData(showList[currindex]);
            }
        }
    }
}
