/*
 * Scrolling list of choices for one hole of one piece of equipment. Show picks the mode from the
 * hole's current stone: with a stone (OperaType 1) the rows are an optional upgrade row followed
 * by the candidate stones; with none (OperaType 0) they are the candidate stones followed by a
 * shop row. TrueShowCount is the number of rows, but only five row objects exist: up to five rows
 * are laid out directly, and for more the UIMyWrapContent recycles the objects and calls
 * OnInitializeItem to fill each one for its new position. A row's inlay click closes the list
 * through the static bCloseMe, which FixedUpdate checks.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIInlayOpera : MonoBehaviour
{
    const int MaxItemNum = 5;
    /// <summary>
    /// Raised by a row after it sends an inlay request; FixedUpdate hides the panel and clears the
    /// flag.
    /// </summary>
    public static bool bCloseMe;
    int OperaType = 0;
    int CurStoneIndex = 0; // 原石头物品ID
    int curPos = 0;
    int InlayGID = 0;
    bool bInit = false;
    Item_InlayOpera[] items = new Item_InlayOpera[MaxItemNum];
    List<Goods> showList = new List<Goods>();
    GameObject objEDown;

    //item_stone 1 可升级 0 可镶嵌
    InlayUpInfo iui;
    /// <summary>
    /// UpTipIndex is declared but not read or written anywhere in this class.
    /// </summary>
    int UpTipIndex;

    /// <summary>
    /// Total logical rows: showList.Count, plus one for the upgrade row in mode 1 when upgrade info
    /// exists, or plus one for the shop row in mode 0.
    /// </summary>
    int TrueShowCount = 0;
    UIPanel panelView;
    UIMyWrapContent myWrap;
    SpringPanel springP;

    public void Show(int curGID, int GoodID, int cPos, int stoneType)
    {
        InitComponent();

        CurStoneIndex = GoodID;
        InlayGID = curGID;
        iui = null;
        // Upgrade info is looked up only for an inlaid stone; a stone without an upgrade entry
        // leaves iui null and the list has no upgrade row.
        if (GoodID > 0)
        {
            iui = UnitySingleton<DataManager>.Instance.GetInlayUpInfo(GoodID);
        }
        OperaType = GoodID <= 0 ? 0 : 1;
        showList = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetInlayStone(stoneType, GoodID);
        if (OperaType == 1)
        {
            // Example: mode 1 with upgrade info and four candidates gives 5 rows; mode 0 with two
            // candidates gives 3 rows, the last being the shop entry.
            TrueShowCount = iui == null ? showList.Count : showList.Count + 1;
        }
        else
        {
            TrueShowCount = showList.Count + 1;
        }              
        curPos = cPos;
        // The take-down button is offered only when the hole already has a stone.
        objEDown.SetActive(GoodID > 0);
        ShowUIListData();

        this.gameObject.SetActive(true);
    }
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        objEDown = transform.FindChild("Btn_GetDown").gameObject;
        panelView = transform.FindChild("Panel_O").GetComponent<UIPanel>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        // The wrap content is initialized and given its callback once, before any Show lays out
        // rows.
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        springP = panelView.GetComponent<SpringPanel>();
        for (int i = 0; i < MaxItemNum; ++i)
        {
            items[i] = panelView.transform.FindChild("Item_Stone" + (i + 1)).GetComponent<Item_InlayOpera>();
        }
    }

    public void Hide()
    {
        OperaType = 0;
        curPos = 0;
        InlayGID = 0;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// When the player's SafeFlag int data is 1, the unlock window opens instead and nothing is
    /// sent.
    /// </summary>
    public void TakeStoneDown()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag")==1)
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
            return;
        }
        MSGC2S_EXTIRSTONE msg = new MSGC2S_EXTIRSTONE();
        msg.nEquipID = (uint)InlayGID;
        msg.nHolePos = (byte)curPos;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        // Hide runs after the message is built because it zeroes InlayGID and curPos.
        Hide();
    }

	void ShowUIListData()
	{       
        // Above five rows the wrap content scrolls across indices 0 down to 1 - TrueShowCount,
        // e.g. 7 rows give 0 to -6, and the five objects first show rows 0 to 4.
        if (TrueShowCount > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - TrueShowCount;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].gameObject.SetActive(true);
                if (OperaType == 1)
                {
                    // Without upgrade info row i is showList[i]; with it, row 0 is the upgrade row
                    // and row i is showList[i - 1].
                    if (iui == null)
                    {
                        items[i].SetData(0, curPos, InlayGID, showList[i]);  
                    }
                    else
                    {
                        if (i == 0)
                        {
                            items[i].SetStoneUpInfo(curPos, InlayGID, iui);
                        }
                        else
                        {
                            items[i].SetData(0, curPos, InlayGID, showList[i - 1]);  
                        }
                    }
                }
                else
                {
                    // In mode 0 the last logical row is the shop entry; with more than five rows
                    // it lies beyond the first five and is reached only through OnInitializeItem.
                    if (i == (TrueShowCount - 1))
                    {
                        items[i].SetData(1, curPos, InlayGID, null);
                    }
                    else
                    {
                        items[i].SetData(0, curPos, InlayGID, showList[i]);  
                    }
                }
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
        }
        else
        {
            // With five rows or fewer, objects beyond TrueShowCount are hidden; for 3 rows,
            // objects 3 and 4 are hidden.
            myWrap.minIndex = 1 - TrueShowCount;    
            for(int i = 0; i < MaxItemNum; ++i)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i >= TrueShowCount)
                {
                    items[i].Hide();
                    continue;                    
                }

                if (OperaType == 1)
                {
                    if (iui == null)
                    {
                        items[i].SetData(0, curPos, InlayGID, showList[i]);
                    }
                    else
                    {
                        if (i == 0)
                        {
                            items[i].SetStoneUpInfo(curPos, InlayGID, iui);
                        }
                        else
                        {
                            items[i].SetData(0, curPos, InlayGID, showList[i - 1]);
                        }
                    }
                }
                else
                {
                    if (i == TrueShowCount - 1)
                    {
                        items[i].SetData(1, curPos, InlayGID, null);
                    }
                    else
                    {
                        items[i].SetData(0, curPos, InlayGID, showList[i]);
                    }
                }                
            }
        }
        // Stops any spring motion and puts the panel and its clip offset back at the starting
        // position, so each Show starts at the first row.
        springP.enabled = false;
        panelView.transform.localPosition = new Vector3(0, 82);
        panelView.clipOffset = Vector2.zero;        
	}

	/// <summary>
	/// Called by the wrap content when it reuses an object; it is ignored unless there are at least
	/// six rows and the components are ready.
	/// </summary>
	void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (TrueShowCount < (MaxItemNum + 1) || !bInit)
        {
            return;
        }         
		if (go.name.StartsWith("Item_Stone"))
        {
            int itemIndex = 0;
            // The object's name suffix gives its slot: Item_Stone3 maps to items[2].
            int.TryParse(go.name.Replace("Item_Stone", string.Empty), out itemIndex);

            // Wrap indices run from 0 downward; a positive one lies before the first row, so that
            // object is hidden.
            if (realIndex>0)
            {
                items[itemIndex-1].gameObject.SetActive(false);
                return;
            }
            // realIndex -5 becomes row 5, which in mode 1 with upgrade info is showList[4];
            // indices at or past TrueShowCount leave the object untouched.
            int ShowIndex = Mathf.Abs(realIndex);
            if (TrueShowCount > ShowIndex)
            {
                if (OperaType == 1)
                {
                    if (iui == null)
                    {
                        items[itemIndex - 1].SetData(0, curPos, InlayGID, showList[ShowIndex]);
                    }
                    else
                    {
                        if (ShowIndex == 0)
                        {
                            items[itemIndex - 1].SetStoneUpInfo(curPos, InlayGID, iui);
                        }
                        else
                        {
                            items[itemIndex - 1].SetData(0, curPos, InlayGID, showList[ShowIndex - 1]);
                        }
                    }
                }
                else
                {
                    if (ShowIndex == (TrueShowCount - 1))
                    {
                        items[itemIndex - 1].SetData(1, curPos, InlayGID, null);
                    }
                    else
                    {
                        items[itemIndex - 1].SetData(0, curPos, InlayGID, showList[ShowIndex]);
                    }
                }                 
			}
		}
    }
        
    void FixedUpdate()
    {
        if (bCloseMe)
        {
            Hide();            
            bCloseMe = false;
        }
    }
}
