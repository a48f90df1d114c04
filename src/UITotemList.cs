/*
 * Shows the player's runes in a scroll panel built from six pooled item views. ShowRuneList
 * records the list type and rebuilds and sorts showList for type 1. ShowUIData then either hands
 * longer lists to UIMyWrapContent, which recycles the views through OnInitializeItem, or lays out
 * short lists statically. Other code asks for refreshes through the static flags bRefreshRuneData
 * and bRefreshRuneCount, which FixedUpdate handles along with the up and down arrow hints.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITotemList : MonoBehaviour {

    /// <summary>
    /// Number of pooled item views. InitComponent expects children named Item_Totem1 to Item_Totem6
    /// under the wrap content.
    /// </summary>
    private const int MaxItemNum = 6;
    private bool bInit = false;

    public static bool bRefreshRuneData = false;
    public static bool bRefreshRuneCount = false;

    private Item_TRune[] Items = new Item_TRune[MaxItemNum];
    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    private SpringPanel springP;

    List<MyTotemRuneInfo> showList = new List<MyTotemRuneInfo>();

    /// <summary>
    /// Property types that block equipping into the slot selected in UIMyTotem. A rune that carries
    /// any of them tests false in TotemIsCanEquipN.
    /// </summary>
    List<int> NowCannotEquipProList = new List<int>();
    private UILabel labHave;
    private UILabel labEquip;
    /// <summary>
    /// 0 means nothing is shown. Hide resets it, so the next ShowRuneList call rebuilds whatever
    /// type it is given.
    /// </summary>
    int curShowListType = 0;


    /// <summary>
    /// Set by ShowUIData for long lists so that the next FixedUpdate forces the wrap content to
    /// reposition its items.
    /// </summary>
    private bool bRefreshData = false;
    private UILabel labTypeTip;
    private GameObject objUp;
    private GameObject objDown;
    private GameObject btnGLottery;
    private GameObject btnBackM;

    void InitComponent() 
    {
        if (bInit) 
        {
            return;
        }
        bInit = true;

        panelView = transform.FindChild("Panel_Totem").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.onInitializeItem = OnInitializeItem;
        myWrap.InitThis();
        springP = myWrap.GetComponent<SpringPanel>();

        for (int i = 0; i < MaxItemNum; ++i) 
        {
            Items[i] = myWrap.transform.FindChild("Item_Totem" + (i + 1)).GetComponent<Item_TRune>();
        }

        objUp = transform.FindChild("SpriteUp").gameObject;
        objDown = transform.FindChild("SpriteDown").gameObject;
        labHave = transform.FindChild("Label_Have").GetComponent<UILabel>();
        labEquip = transform.FindChild("Label_EquipN").GetComponent<UILabel>();
        labTypeTip = transform.FindChild("LabTip").GetComponent<UILabel>();
        btnGLottery = transform.FindChild("Btn_GoLotter").gameObject;
        btnBackM = transform.FindChild("Btn_BackMI").gameObject;
    }

    /// <summary>
    /// Skips the rebuild when the same type is requested again, unless forceShow is true. Only type
    /// 1 refreshes showList; other types reuse whatever list was built before.
    /// </summary>
    public void ShowRuneList(int type, bool forceShow = false)
    {
        if (curShowListType == type && !forceShow)
        {
            return;
        }

        InitComponent();
        gameObject.SetActive(true);

        curShowListType = type;
        btnGLottery.SetActive(type == 1);
        // The back button appears only for type 1 while a slot is selected in UIMyTotem.
        btnBackM.SetActive(type == 1 && UIMyTotem.CurSelectRuneID > 0);
        // Type 4 swaps the tip text, and in _SetOtherData and ShowUIData it also skips the count
        // labels and scrolling.
        int msgID = curShowListType == 4 ? 501551 : 501550;
        labTypeTip.text = UnitySingleton<DataManager>.Instance.GetString(msgID);

        _SetOtherData();

        switch (curShowListType)
        {
            case 1:
                NowCannotEquipProList.Clear();
                NowCannotEquipProList = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRuneCanNotEquipType(UIMyTotem.CurSelectRuneID);
                showList = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerRuneList(NowCannotEquipProList);
                showList.Sort(_SortInAll);
                break;
            default:
                break;
        }

        ShowUIData();
    }

    /// <summary>
    /// Writes the owned-over-capacity and equipped counts; 12 owned with space 50 shows the
    /// formatted owned text followed by "/50". Type 4 leaves both labels as they were.
    /// </summary>
    void _SetOtherData() 
    {
        if (curShowListType != 4)
        {
            labHave.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(103015),
                UnitySingleton<PlayerManager>.Instance.MainPlayer.curHaveRuneNum()) + "/" + UnitySingleton<PlayerManager>.Instance.MainPlayer.m_CurTotemRuneSpace;
            labEquip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(103016),
                UnitySingleton<PlayerManager>.Instance.MainPlayer.curUseRuneNum());
        }
    }

    int _SortForUp(MyTotemRuneInfo mtA, MyTotemRuneInfo mtB)
    {
        if (mtA.TotemRuneIndex == OtherSetting.ExpRuneIndex && mtB.TotemRuneIndex != OtherSetting.ExpRuneIndex)
        {
            return -1;
        }
        else if (mtB.TotemRuneIndex == OtherSetting.ExpRuneIndex && mtA.TotemRuneIndex != OtherSetting.ExpRuneIndex)
        {
            return 1;
        }

        if (mtA.RuneQuality > mtB.RuneQuality)
        {
            return -1;
        }
        else if (mtB.RuneQuality > mtA.RuneQuality)
        {
            return 1;
        }
        else if (mtA.TotemRuneLevel > mtB.TotemRuneLevel)
        {
            return -1;
        }
        else if (mtA.TotemRuneLevel < mtB.TotemRuneLevel)
        {
            return 1;
        }
        else if (mtA.TotemRuneExp > mtB.TotemRuneExp)
        {
            return -1;
        }
        else if (mtA.TotemRuneExp < mtB.TotemRuneExp)
        {
            return 1;
        }
        else if (mtA.TotemRuneIndex < mtB.TotemRuneIndex)
        {
            return -1;
        }
        else if (mtA.TotemRuneIndex > mtB.TotemRuneIndex)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Returns false as soon as any property type is in NowCannotEquipProList; an empty list
    /// passes.
    /// </summary>
    private bool TotemIsCanEquipN(List<int> pList)
    {
        for (int i = 0; i < pList.Count; ++i)
        {
            if (NowCannotEquipProList.Contains(pList[i]))
            {
                return false;
            }
        }

        return true;
    }


    /// <summary>
    /// Comparison for List.Sort. Runes are first split into two groups by TotemIsCanEquipN. After
    /// that, equipped runes come first, then higher RuneQuality, higher TotemRuneLevel and lower
    /// TotemRuneIndex. Ties return 0, and List.Sort does not keep their original order.
    /// </summary>
    int _SortInAll(MyTotemRuneInfo mtA, MyTotemRuneInfo mtB)
    {
        bool bCanEquipA = TotemIsCanEquipN(mtA.RuneProTypeList);
        bool bCanEquipB = TotemIsCanEquipN(mtB.RuneProTypeList);
        if (bCanEquipA && !bCanEquipB)
        {
            return 1;
        }
        else if (!bCanEquipA && bCanEquipB)
        {
            return -1;
        }

        if (mtA.IsEquip && !mtB.IsEquip)
        {
            return -1;
        }
        else if (!mtA.IsEquip && mtB.IsEquip)
        {
            return 1;
        }
        else if (mtA.RuneQuality > mtB.RuneQuality)
        {
            return -1;
        }
        else if (mtB.RuneQuality > mtA.RuneQuality)
        {
            return 1;
        }
        else if (mtA.TotemRuneLevel > mtB.TotemRuneLevel)
        {
            return -1;
        }
        else if (mtA.TotemRuneLevel < mtB.TotemRuneLevel)
        {
            return 1;
        }
        else if (mtA.TotemRuneIndex < mtB.TotemRuneIndex)
        {
            return -1;
        }
        else if (mtA.TotemRuneIndex > mtB.TotemRuneIndex)
        {
            return 1;
        }

        return 0;
    }

    public void Hide() 
    {
        curShowListType = 0;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Does nothing before the first ShowRuneList, since the pooled fields are still null. Each
    /// pending flag is handled once and then cleared.
    /// </summary>
    void FixedUpdate()
    {
        if (!bInit)
        {
            return;
        }

        if (bRefreshData)
        {
            myWrap.WrapContentForce();
            bRefreshData = false;
        }
        if (bRefreshRuneData)
        {
            UpdateRunedata();
            bRefreshRuneData = false;
        }
        if (bRefreshRuneCount)
        {
            _SetOtherData();
            bRefreshRuneCount = false;
        }

        // The arrow check runs only on every 30th frame.
        if (Time.frameCount % 30 == 0)
        {
			OnDragNotification ();
        }
    }

    /// <summary>
    /// Applies only when minIndex is -5, which ShowUIData sets when showList holds exactly six
    /// runes. The arrows then follow the panel's local y against fixed bounds.
    /// </summary>
    void OnDragNotification()
    {
		if (myWrap != null && myWrap.minIndex == -5)
        {
			if (!objUp.activeSelf && panelView.transform.localPosition.y > 173f)
            {
				objUp.SetActive(true);
			}
            else if (objUp.activeSelf)
            {
				if (panelView.transform.localPosition.y <= 177f)
                {
					objUp.SetActive (false);
				}
			}
            
            if (objDown.activeSelf && panelView.transform.localPosition.y >= 264f)
            {
				objDown.SetActive(false);
			}
            else if (!objDown.activeSelf)
            {
				if (panelView.transform.localPosition.y < 271f)
                {
					objDown.SetActive(true);
				}
			}
		}
    }

    void UpdateRunedata()
    {
        for(int i = 0; i < MaxItemNum; ++ i)
        {
            Items[i].RefreshData();
        }
        _SetOtherData();
    }

    /// <summary>
    /// More than six runes, outside type 4, turn wrapping on, with realIndex running from 0 down to
    /// minIndex = 1 - Count; 10 runes give -9. Items start stacked at -itemSize * i. Otherwise
    /// wrapping is off, each view at or past showList.Count is hidden, and the rest get their rune
    /// directly.
    /// </summary>
    void ShowUIData()
    {
        if (curShowListType != 4 && showList.Count > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showList.Count;
            myWrap.enabled = true;

            objDown.SetActive(true);
            objUp.SetActive(false);

            for (int i = 0; i < MaxItemNum; ++i)
            {
                Items[i].gameObject.SetActive(true);
                Items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i);
                Items[i].SetData(showList[i], curShowListType, i, TotemIsCanEquipN(showList[i].RuneProTypeList));
            }
            panelView.ResetPosition();
            // Deferred so that the next FixedUpdate calls WrapContentForce after this layout.
            bRefreshData = true;
        }
        else
        {
            myWrap.minIndex = 1 - showList.Count;
            objDown.SetActive(false);
            objUp.SetActive(false);
            myWrap.enabled = false;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                Items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i);
                if (i >= showList.Count)
                {
                    Items[i].Hide();
                    continue;
                }

                Items[i].SetData(showList[i], curShowListType, i, TotemIsCanEquipN(showList[i].RuneProTypeList));
            }
            panelView.ResetPosition();
        }
    }

    /// <summary>
    /// Wrap-content callback for a recycled view. It is ignored for lists of six or fewer, where
    /// wrapping is off.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (showList.Count < (MaxItemNum + 1))
        {
            return;
        }
        if (!bInit)
        {
            return;
        }

        if (go.name.StartsWith("Item_Totem"))
        {
            int itemIdx = 0;
            // The view's slot comes from its name suffix: Item_Totem3 parses to 3 and maps to
            // Items[2].
            int.TryParse(go.name.Replace("Item_Totem", string.Empty), out itemIdx);

            // Positive real indexes lie above the first rune, so the view is hidden.
            if (realIndex > 0)
            {
                Items[itemIdx - 1].gameObject.SetActive(false);
                return;
            }

            // curIndex is read from the view before SetData below is called. The up arrow hides
            // when the view now takes index 0 and shows when curIndex was 0, and the down arrow
            // works the same way with minIndex.
            int curIndex = Items[itemIdx - 1].RealIndex;
            if (realIndex == 0)
            {
                objUp.SetActive(false);
            }
            else if (curIndex == 0)
            {
                objUp.SetActive(true);
            }

            if (realIndex == myWrap.minIndex)
            {
                objDown.SetActive(false);
            }
            else if (curIndex == myWrap.minIndex)
            {
                objDown.SetActive(true);
            }

            // Real indexes are zero or negative here, so the list position is the absolute value;
            // realIndex -7 reads showList[7].
            int realPos = Mathf.Abs(realIndex);
            if (showList.Count > realPos)
            {
                Items[itemIdx - 1].SetData(showList[realPos], curShowListType, realIndex,
                    TotemIsCanEquipN(showList[realPos].RuneProTypeList));
            }
        }
        
    }

    /// <summary>
    /// Sets UILottery's static tab request and records UITotem with UILottery through
    /// UIManager.SetUIReOpenData before opening the lottery window.
    /// </summary>
    public void GoToLottery()
    {
		UILottery.wantShowType = LotteryType.TOTEM_LOTTERY;

        UIManager.SetUIReOpenData(UI_ID_NAME.UITotem, UI_ID_NAME.UILottery);
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UILottery);
    }
}
