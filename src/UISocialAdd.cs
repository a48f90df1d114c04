/*
 * Lists friend candidates in a recycled scroll of nine rows and sends friend requests to one row
 * or to all of them. The candidates are either the server's recommend list or a single search hit.
 * Opening the panel requests recommendations. Replies are stored outside this class, which calls
 * SetUpdateList, and Update then rebuilds the list. During a rebuild the wrap calls
 * OnInitializeItem for each row.
 */
using UnityEngine;
using System.Collections.Generic;
public class UISocialAdd : MonoBehaviour 
{
    /// <summary>
    /// Seven rows are visible, and two extra rows are pooled for scrolling (MaxPageNum+2).
    /// </summary>
    const int MaxPageNum = 7;
    UIMyWrapContent uiWrap;
    UIMyPanel uiP;
    UIInput inputSearch;
    GameObject objEndSearch;
    List<UISocialAddItem> items = new List<UISocialAddItem>();
    bool bInit;

    UISocialAddItem item;
    /// <summary>
    /// Last search reply; it counts as one entry only when its charid is positive.
    /// </summary>
    public static MSGS2C_NRELATION_FRIENDS_SEARCH mySerchResult;
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        objEndSearch = transform.FindChild("btnEndSearch").gameObject;
        objEndSearch.SetActive(false);
        inputSearch = transform.FindChild("InputSearch").GetComponent<UIInput>();
        uiWrap = transform.FindChild("RoleList/Wrap").GetComponent<UIMyWrapContent>();
        uiP = UIMyPanel.Create(transform.FindChild("RoleList").GetComponent<UIPanel>());
        // Base setup runs before the callback is assigned.
        uiWrap.InitThis();
        uiWrap.onInitializeItem = OnInitializeItem;
        items.Clear();
        for (int i = 0; i < MaxPageNum+2; i++)
        {
            items.Add(uiWrap.transform.FindChild("ItemRole" + i).GetComponent<UISocialAddItem>());
            items[i].Hide();
        }
    }
    public void OnInitializeItem(GameObject  go, int wrapIndex, int realIndex )
    {
        int maxNum = 0;
        if (isSearch)
        {
            if (mySerchResult != null)
            {
                maxNum = mySerchResult.serchData.charid > 0 ? 1 : 0;
            }
        }
        else
        {
            maxNum =DataManager.Instance.friendrecommendList.Count;
        }
        // Wrap indexes run 0, -1, -2, and so on, so index becomes maxNum-1+realIndex. With maxNum
        // 3, realIndex 0 shows entry 2, -2 shows entry 0, and -3 gives -1, so that row is hidden.
        int index = -realIndex;
        index = (maxNum - 1 - index);
        item = null;
        item = go.GetComponent<UISocialAddItem>();
        if (index >=0 && index< maxNum)
        {
            item.SetData(index, isSearch);
        }
        else 
        {
            item.Hide();
        }
    }
    public void SetShow(bool bshow)
    {
        if (bshow)
        {
            InitComponent();
            SendGetRecommend();
        }
        this.gameObject.SetActive(bshow);
    }
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "btnDoAll":
                SendAll();
                break;
            case "btnDoSearch":
                OnSearch();
                break;
            case "btnEndSearch":
            case "btnDoOther":
                SendGetRecommend();
                break;
        }
    }
    void SendAll()
    {
        bool bSend = false;
        for (int i = 0; i < items.Count;i++ )
        {
            if (items[i]._TrySendRequest())
            {
                bSend = true;
            }
        }
        if (!bSend)
        {
            UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(169008));
        }
    }
    void OnSearch()
    {
        InitComponent();
        // The input is checked in order for length over 20, then empty, special characters and
        // filtered words. Each failure shows its own message and sends nothing.
        if (inputSearch.value.Length > 20)
        {
            UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100172);
            return;
        }
        if (string.IsNullOrEmpty(inputSearch.value))
        {
            UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100173);
            return;
        }

        string words = string.Empty;
        if (Helper.Instance.CheckStrSpecial(inputSearch.value))
        {
            UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100174);
            return;
        }
        if (Helper.Instance.CheckWords(inputSearch.value, out words))
        {
            UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100175);
            return;
        }

        MSGC2S_NRELATION_FRIENDS_SEARCH Quest = new MSGC2S_NRELATION_FRIENDS_SEARCH();
        Quest.name = inputSearch.value;
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(Quest));
    }
    void SendGetRecommend()
    {
        MSGC2S_NRELATION_FRIENDS_RECOMMENDREQ Quest = new MSGC2S_NRELATION_FRIENDS_RECOMMENDREQ();
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(Quest));
    }
    /// <summary>
    /// Set from outside through SetUpdateList and consumed once by Update.
    /// </summary>
    static bool up_lists = false;
    static bool isSearch = false;
    public static void SetUpdateList(bool bSearch)
    {
        up_lists = true;
        isSearch = bSearch;
    }
    void Update()
    {
        if (up_lists)
        {
            up_lists = false;
            UpList();
        }
    }
    void UpList()
    {
        InitComponent();
        objEndSearch.SetActive(isSearch);
        // Leaving search mode also clears the search box.
        if (!isSearch)
        {
            inputSearch.value = string.Empty;
        }
        uiP.ResetPosition();
        // Search mode has at most one entry, the search hit.
        int maxNum = isSearch ? (mySerchResult != null && mySerchResult.serchData.charid > 0 ? 1 : 0) : DataManager.Instance.friendrecommendList.Count;
        // Wrap indexes run negative, so -(n-1) through 0 covers n entries; minIndex comes from
        // the search result in search mode and from the recommend list otherwise.
        uiWrap.minIndex = -(maxNum-1);
        uiWrap.MyUpdate();
    }
}
