/*
 * Lists pending cross-server union invitations in a scroll panel that recycles four Item_KFInvite
 * rows. ShowRank takes the ID list from TradeManager.AskKFInviteList, sets the wrap's index range
 * and places the rows 180 units apart. It then shows as many rows as there are IDs and resets the
 * scroll position. While scrolling, OnInitializeItem maps a row's numeric name suffix and its
 * absolute real index to an ID. The static bRefresh and bHide flags let other code request a
 * rebuild or a close, which the next FixedUpdate carries out.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIKFInvite : MonoBehaviour
{
    private const int MAXITEM = 4;
    private bool bInit;
    
    private UIMyWrapContent uiWrap;
    private SpringPanel springP;
    private UIScrollView uiScrollViewSe;
    private UIPanel panelSe;
    /// <summary>
    /// Slot i holds the row named Item_KFInvite with suffix i+1. OnInitializeItem uses the same
    /// suffix to pick the slot.
    /// </summary>
    Item_KFInvite[]  item_KFInvite = new Item_KFInvite[MAXITEM];
    /// <summary>
    /// After ShowRank this refers to the list object held by TradeManager.
    /// </summary>
    List<uint> showList = new List<uint>();
    public static bool bRefresh;
    /// <summary>
    /// Set by Item_KFInvite._YesTeam after accepting an invitation.
    /// </summary>
    public static bool bHide;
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
            item_KFInvite[refer] = transform.FindChild("Panel/Item_KFInvite" + (refer + 1)).GetComponent<Item_KFInvite>();
        }
        uiWrap.onInitializeItem = OnInitializeItem;
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("Item_KFInvite"))
        {
            int totIndex = 0;
            int.TryParse(go.name.Replace("Item_KFInvite", string.Empty), out totIndex);
            // Real indexes run downward as 0, -1, -2, so the absolute value is the list position.
            // For example, realIndex -5 shows showList[5], or hides the row when there are fewer
            // than six IDs.
            int currindex = Mathf.Abs(realIndex);
            if (currindex > showList.Count - 1)
            {
                item_KFInvite[totIndex - 1].Hide();
                return;
            }
            item_KFInvite[totIndex - 1].Show(showList[currindex]);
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
        showList = UnitySingleton<TradeManager>.Instance.AskKFInviteList;
        // minIndex 1 - Count lets real indexes reach -(Count - 1). With six IDs that is -5.
        uiWrap.minIndex = 1 - showList.Count;
        if (showList.Count > MAXITEM)
        {
            uiWrap.maxIndex = 0;
            uiWrap.minIndex = 1 - showList.Count;
            for (int refer = 0; refer < MAXITEM; refer++)
            {
                item_KFInvite[refer].Show(showList[refer]);
                // Row refer sits at y = -180 * refer, so the four rows span 0 to -540.
                item_KFInvite[refer].transform.localPosition = new Vector3(0, 0 - refer * 180, 0f);

            }       
        }
        else
        {
            uiWrap.minIndex = 1 - showList.Count;
            for (int refer = 0; refer < MAXITEM; refer++)
            {
                item_KFInvite[refer].transform.localPosition = new Vector3(0, 0 - refer * 180, 0f);

                if (refer >= showList.Count)
                {
                    item_KFInvite[refer].Hide();
                }
                else
                {
                    item_KFInvite[refer].Show(showList[refer]);
                }
            } 
        }
        // The spring is disabled first so a running scroll animation stops. The panel is then put
        // back at its start position with a zero clip offset.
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
        // Each flag is cleared before acting, so one request causes exactly one rebuild or hide.
        if (bRefresh)
        {
            bRefresh = false;
            ShowRank();
        }
        if (bHide)
        {
            bHide = false;
            Hide();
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
