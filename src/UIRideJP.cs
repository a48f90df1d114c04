/*
 * Lists soul entries in a five-slot recycled scroll list, taking one of two source lists by the
 * type given to Show (1 for the ride list, any other value for the second). InitComponent finds
 * the slots once, Show loads the list and lays it out from the top, and the wrap callback refills
 * slots as the list scrolls. Outside code sets the static CurRefreshSoulID, which FixedUpdate
 * polls to make the slots refresh by ID.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 坐骑精魄界面
/// </summary>
public class UIRideJP : MonoBehaviour
{
    const int MaxItemNum = 5;
    
    bool bInit = false;


    /// <summary>
    /// Pending soul ID to refresh; 0 means none, and FixedUpdate resets it after use.
    /// </summary>
    public static uint CurRefreshSoulID = 0;

    List<RideGenieSoul> showList = new List<RideGenieSoul>();
    
    Item_RideJP[] items = new Item_RideJP[MaxItemNum];
    
    
    /// <summary>
    /// Kind passed to Show and handed to every slot along with its data.
    /// </summary>
    int uiSType = 0;

    UIScrollView panelView;
    UIPanel uiPanel;

    UIMyWrapContent myWrap;
    SpringPanel springP;

    /// <summary>
    /// Runs once; the slots must be named Item_RideJP_1 to 5 under the scroll view.
    /// </summary>
    void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        panelView = transform.FindChild("UIPanel_JP").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        uiPanel = panelView.GetComponent<UIPanel>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        springP = panelView.GetComponent<SpringPanel>();

        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = panelView.transform.FindChild("Item_RideJP_" + (i + 1).ToString()).GetComponent<Item_RideJP>();
        }
    }
        /// <summary>
        /// 设置显示
        /// </summary>
    public void Show(int showType)
    {
        InitComponent();

        showList = null;
        uiSType = showType;//坐骑1 幻兽2

        if (uiSType == 1)
        {
            showList = UnitySingleton<DataManager>.Instance.GetRildeSoulList();
        }
        else
        {
            showList = UnitySingleton<DataManager>.Instance.GetGenieSoulList();
        }

        ShowUIListData(0);
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }


    /// <summary>
    /// Sets the wrap range from the list size alone, so 8 entries give minIndex -7 and maxIndex 0;
    /// showItemPos shifts which entries fill the slots but not this range. With five or fewer
    /// entries the unused slots are hidden.
    /// </summary>
    void ShowUIListData(int showItemPos)
    {
        myWrap.maxIndex = 0;
        myWrap.minIndex = 1 - showList.Count;
        if (showList.Count > MaxItemNum)
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].transform.localPosition = new Vector3(0f, -myWrap.itemSize * i, 0f);
                if ((i + showItemPos) < showList.Count)
                    items[i].SetData(showList[i + showItemPos], uiSType);
            }
            panelView.ResetPosition();
        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0f, -myWrap.itemSize * i, 0f);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i],uiSType);
                }
            }
            panelView.ResetPosition();
        }

        // Puts the panel back at its resting place with no clip offset and stops the spring
        // motion.
        uiPanel.transform.localPosition = new Vector3(2, 94, 0);
        uiPanel.clipOffset = Vector2.zero;
        springP.enabled = false;
    }


    /// <summary>
    /// Active only with six or more entries. realIndex maps to the list with no offset, so
    /// realIndex -6 shows entry 6 in the slot named by the object's suffix, and a positive index
    /// hides the slot.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (showList.Count < MaxItemNum + 1 || !bInit)
            return;

        if (go.name.StartsWith("Item_RideJP_"))
        {
            int ItemPos = 0;
            int.TryParse(go.name.Replace("Item_RideJP_", string.Empty), out ItemPos);
            int MovePos = realIndex;
            if (MovePos > 0)
            {
                items[ItemPos - 1].gameObject.SetActive(false);
                return;
            }
            int listIndex = Mathf.Abs(MovePos);
            // An index past the list end leaves the slot's old data.
            if (showList.Count > listIndex)
                items[ItemPos - 1].SetData(showList[listIndex],uiSType);
        }
    }
    void FixedUpdate()
    {
        // Every slot is asked to refresh, since the item decides by ID whether it holds that
        // entry. This waits until InitComponent has filled items.
        if (CurRefreshSoulID > 0 && bInit)
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].RefreshByID(CurRefreshSoulID);
            }
            CurRefreshSoulID = 0;
        }
        
    }
}
