/*
 * Shows a scrollable ranking list for either recharge (type 1) or cost (type 2). Show sends the
 * matching request and clears the list. FixedUpdate then picks up any reply stored in the static
 * rechargeRank or costRank field, copies its entries into showList, updates the player's own value
 * label, nulls the field and redraws. Only six item views exist. When more entries arrive, the
 * wrap content recycles the views through OnInitializeItem, which maps non-positive wrap indices
 * to list positions.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// class of rank
/// </summary>
public class UIRARank : MonoBehaviour {
    const int MaxItemNum = 6;
    /// <summary>
    /// A non-null value here is handled and reset to null by the next FixedUpdate, even when it
    /// belongs to the other show type.
    /// </summary>
    public static MSGS2C_MC_RECHARGERANK_ROLELIST rechargeRank = null;
    public static MSGS2C_MC_COSTRANK_ROLELIST costRank = null;
    UILabel labTitle;
    UILabel labTip;
    UILabel labMyNum;

    int curShowType = 0;// 1.充值 2.消费
    /// <summary>
    /// Lets InitComponent run its lookups only once; OnInitializeItem also ignores callbacks until
    /// this is set.
    /// </summary>
    bool bInit = false;
    UIScrollView panelView;
    UIPanel uiPanel;
    UIMyWrapContent myWrap;
    SpringPanel springP;

    List<MyRECRankI> showList = new List<MyRECRankI>();
    /// <summary>
    /// Fixed pool of views found by the child names Item_Rank1 to Item_Rank6; the numeric suffix
    /// later maps a recycled view back to its slot.
    /// </summary>
    Item_RARank[] items = new Item_RARank[MaxItemNum];

    void InitComponent() {
        if(bInit) {
            return;
        }
        bInit = true;
        labTitle = transform.FindChild("LabTitle").GetComponent<UILabel>();
        labTip = transform.FindChild("LabRankTip").GetComponent<UILabel>();
        labMyNum = transform.FindChild("LabMyNum").GetComponent<UILabel>();
        panelView = transform.FindChild("Panel").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        springP = panelView.GetComponent<SpringPanel>();
        uiPanel = transform.GetComponent<UIPanel>();
        for (int i = 0; i < MaxItemNum; i++) {
            items[i] = panelView.transform.FindChild("Item_Rank" + (i + 1)).GetComponent<Item_RARank>();
        }
        // The wrap is initialised before the callback is attached, so any items it sets up during
        // InitThis do not reach OnInitializeItem.
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
    }

    public void Show(int sType) {
        this.gameObject.SetActive(true);
        InitComponent();
        curShowType = sType;
        if (curShowType == 1) {
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MC_RECHARGERANK_QUESTRANK>();
        } else if (curShowType == 2) {
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MC_COSTRANK_QUESTRANK>();
        }
        
        // Any type other than 1 gets the cost title and tip.
        labTitle.text = curShowType != 1 ?
            UnitySingleton<DataManager>.Instance.GetString(502217) : UnitySingleton<DataManager>.Instance.GetString(502216);
        labTip.text = curShowType != 1 ?
            UnitySingleton<DataManager>.Instance.GetString(502219) : UnitySingleton<DataManager>.Instance.GetString(502218);
        // Resets the label and empties the list so rows from the previously shown type are hidden
        // until the new reply arrives.
        labMyNum.text = "0";
        showList.Clear();
        ShowUIListData();
    }
    public void Hide() {
        this.gameObject.SetActive(false);
    }

    void ShowUIListData() {
        // With more entries than views, minIndex = 1 - count; for example 10 entries gives -9, so
        // realIndex runs from 0 down to -9, covering showList[0] to showList[9].
        if (showList.Count > MaxItemNum) {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++) {
                items[i].gameObject.SetActive(true);
                items[i].SetData(showList[i]);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
            panelView.ResetPosition();
        } else {
            // When the list fits, the panel is snapped back to a fixed position with zero clip
            // offset and its spring is disabled, so it cannot keep scrolling.
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++) {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i >= showList.Count) {
                    items[i].Hide();
                } else {
                    items[i].SetData(showList[i]);
                }
            }
            uiPanel.transform.localPosition = new Vector3(0, 110, 0);
            uiPanel.clipOffset = Vector2.zero;
            springP.enabled = false;
            panelView.ResetPosition();
        }
    }
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex) {
        // Recycling only matters when the list exceeds the six views.
        if (showList.Count < MaxItemNum + 1 || !bInit) {
            return;
        }
        if (go.name.StartsWith("Item_Rank")) {
            int index_ = 0;
            // The name suffix gives the slot, so Item_Rank3 updates items[2].
            int.TryParse(go.name.Replace("Item_Rank", string.Empty), out index_);
            
            // A positive realIndex lies above the first entry, so that view is hidden. Otherwise
            // the negated index is the list position.
            if (realIndex > 0) {
                items[index_ - 1].gameObject.SetActive(false);
                return;
            }
            int realIndex_ = Mathf.Abs(realIndex);
            if (showList.Count > realIndex_) {
                items[index_ - 1].SetData(showList[realIndex_]);
            }
        }
    }

    void DisposRechargeRank() {
        // A recharge reply that arrives while cost is shown is dropped. The own-value label is set
        // even when the reply has no entries.
        if (curShowType == 2) {
            rechargeRank = null;
            return;
        }
        labMyNum.text = rechargeRank.selfGem.ToString();
        if (rechargeRank.data == null) {
            rechargeRank = null;
            return;
        }
        showList.Clear();
        for (int i = 0; i < rechargeRank.data.Length; i++) {
            showList.Add(rechargeRank.data[i]);
        }
        rechargeRank = null;
        ShowUIListData();
    }

    void DisposCostRank() {
        if (curShowType == 1) {
            costRank = null;
            return;
        }
        labMyNum.text = costRank.selfGem.ToString();
        if (costRank.data == null) {
            costRank = null;
            return;
        }
        showList.Clear();
        for (int i = 0; i < costRank.data.Length; i++) {
            showList.Add(costRank.data[i]);
        }
        costRank = null;
        ShowUIListData();
    }

    /// <summary>
    /// Polls the static reply fields on each physics step, so the replies are applied on the main
    /// thread.
    /// </summary>
    public void FixedUpdate() {
        if (rechargeRank != null) {
            DisposRechargeRank();
        }
        if (costRank != null) {
            DisposCostRank();
        }
    }
}
