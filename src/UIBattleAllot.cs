/*
 * Lists the player's trade members in a recycled six-row scroll list, so that one member can be
 * chosen to receive the war reward. Show loads the member list and clears the selection. Row
 * clicks arrive through the static WantCheckID, which FixedUpdate copies into CurCheckPlayerID
 * before re-marking every row. TrySendAllot sends the chosen id as a type 1 reward request and
 * closes the list. With more than six members, the wrap content calls OnInitializeItem to refill
 * rows as they scroll.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIBattleAllot : MonoBehaviour
{
    private const int MaxItemNum = 6;

    private List<TradeMemberInfo> showList = new List<TradeMemberInfo>();

    private bool bInit;

    private UIScrollView panelView;

    private UIMyWrapContent myWrap;

    private UIPanel uiPanel;

    private SpringPanel springP;

    private Item_TradeBAllot[] items = new Item_TradeBAllot[MaxItemNum];

    private int curMoveNum;

    /// <summary>
    /// Zero means no member is selected, and TrySendAllot does nothing until a row is picked.
    /// </summary>
    private uint CurCheckPlayerID;

    /// <summary>
    /// Static inbox written by row clicks and set back to zero once FixedUpdate applies it.
    /// </summary>
    public static uint WantCheckID;

    private void InitComponent()
    {
        if (this.bInit)
        {
            return;
        }
        this.bInit = true;
        this.panelView = base.transform.FindChild("UIPanelT").GetComponent<UIScrollView>();
        this.myWrap = this.panelView.GetComponent<UIMyWrapContent>();
        this.myWrap.InitThis();
        this.myWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnInitializeItem);
        this.uiPanel = this.panelView.GetComponent<UIPanel>();
        this.springP = this.uiPanel.GetComponent<SpringPanel>();
        for (int i = 0; i < MaxItemNum; i++)
        {
            this.items[i] = this.panelView.transform.FindChild("Item_T_" + (i + 1)).GetComponent<Item_TradeBAllot>();
        }
    }

    public void Show()
    {
        this.InitComponent();
        base.gameObject.SetActive(true);
        this.showList = UnitySingleton<TradeManager>.Instance.myMembers;
        this.CurCheckPlayerID = 0u;
        this.ShowUIListData(0);
    }

    public void Hide()
    {
        this.CurCheckPlayerID = 0u;
        base.gameObject.SetActive(false);
    }

    public void TrySendAllot()
    {
        if (this.CurCheckPlayerID > 0u)
        {
            MSGC2S_NEWFVF_REWARD mSGC2S_NEWFVF_REWARD = new MSGC2S_NEWFVF_REWARD();
            mSGC2S_NEWFVF_REWARD.nRewardType = 1;
            mSGC2S_NEWFVF_REWARD.nTargetID = this.CurCheckPlayerID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mSGC2S_NEWFVF_REWARD));
            this.Hide();
        }
    }

    private void CheckAllItem()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            this.items[i].CheckMe(this.CurCheckPlayerID);
        }
    }

    private void ShowUIListData(int showItemPos)
    {
        this.curMoveNum = showItemPos;
        // The wrap index range runs from 1 - Count + showItemPos up to showItemPos, so realIndex
        // counts down from the top row. With 10 members and showItemPos 0 the range is -9..0, and
        // a row at realIndex -3 shows list entry 3.
        this.myWrap.minIndex = 1 - this.showList.Count + showItemPos;
        this.myWrap.maxIndex = 0 + showItemPos;
        // Past six members, all six rows stay active as a recycled window. Otherwise each row maps
        // straight to one member, and rows beyond the count are hidden.
        if (this.showList.Count > MaxItemNum)
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                this.items[i].gameObject.SetActive(true);
                this.items[i].transform.localPosition = new Vector3(0f, (float)(-(float)this.myWrap.itemSize * i), 0f);
                if (i + showItemPos < this.showList.Count)
                {
                    this.items[i].SetData(this.showList[i + showItemPos], this.CurCheckPlayerID);
                }
            }
            this.panelView.ResetPosition();
        }
        else
        {
            for (int j = 0; j < MaxItemNum; j++)
            {
                this.items[j].transform.localPosition = new Vector3(0f, (float)(-(float)this.myWrap.itemSize * j), 0f);
                if (j >= this.showList.Count)
                {
                    this.items[j].Hide();
                }
                else
                {
                    this.items[j].SetData(this.showList[j], this.CurCheckPlayerID);
                }
            }
            this.panelView.ResetPosition();
        }
        // After ResetPosition the panel is put back at a fixed start position with zero clip
        // offset and the spring turned off, so the list opens at the top without animating.
        this.uiPanel.transform.localPosition = new Vector3(1f, 140f, 0f);
        this.uiPanel.clipOffset = Vector2.zero;
        this.springP.enabled = false;
    }

    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Below seven members no rows are recycled, so the layout set by ShowUIListData is left
        // untouched.
        if (this.showList.Count < 7 || !this.bInit)
        {
            return;
        }
        if (go.name.StartsWith("Item_T_"))
        {
            int rowNumber = 0;
            // The row number comes from the object name suffix, so Item_T_3 maps to items[2]; rows
            // must keep that naming.
            int.TryParse(go.name.Replace("Item_T_", string.Empty), out rowNumber);
            // A positive offset lies above the first member and hides the row; otherwise its
            // magnitude is the list index.
            int offset = realIndex - this.curMoveNum;
            if (offset > 0)
            {
                this.items[rowNumber - 1].gameObject.SetActive(false);
            }
            else
            {
                int listIndex = Mathf.Abs(offset);
                if (this.showList.Count > listIndex)
                {
                    this.items[rowNumber - 1].SetData(this.showList[listIndex], this.CurCheckPlayerID);
                }
            }
        }
    }

    private void FixedUpdate()
    {
        if (!this.bInit)
        {
            return;
        }
        if (UIBattleAllot.WantCheckID > 0u)
        {
            this.CurCheckPlayerID = UIBattleAllot.WantCheckID;
            this.CheckAllItem();
            UIBattleAllot.WantCheckID = 0u;
        }
    }
}
