/*
 * Runs the rune decomposition panel: it lists the player's runes four per row in a scroll view
 * that recycles four row objects, lets the player pick runes, previews the essence gain and sends
 * the decompose request. Picked IDs live in the static DecomposeList, read and changed by cells
 * through the static methods and changed in bulk by the filter toggles through ShaiXuan. Changes
 * raise static flags that FixedUpdate polls to redraw check marks and the preview, or to run the
 * effect timer that clears the selection and rebuilds the list. FixedUpdate does nothing until
 * Show has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITotemDecompose : MonoBehaviour
{
    private const int MaxItemNum = 4;
 
    /// <summary>
    /// Set from outside the panel; the next FixedUpdate clears it and starts the decompose effect.
    /// </summary>
    public static bool refreshDecompose = false;
    private bool bInit;
    private UILabel labCurElite;
    private UILabel labEliteAdd;
    private UILabel labSpirit;
    /// <summary>
    /// Raised by AddRuneInList and DelRuneUpList, so several clicks within one tick cause a single
    /// recount.
    /// </summary>
    private static bool RefreshElite;
    

    /// <summary>
    /// Rows needed for DecomposeShowList at four per row, rounded up.
    /// </summary>
    private int MaxItemLine;
    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    private SpringPanel springP;
    private ParticleSystem DecomEffect;
    private bool bETimeG = false;
    private UIToggle[] myShaixuan = new UIToggle[4];
    private List<MyTotemRuneInfo> DecomposeShowList = new List<MyTotemRuneInfo>();
    private Item_Totem_Decompose[] items = new Item_Totem_Decompose[MaxItemNum];//一共4个Item
    private int OneLineCount = 4;//一行显示4个
    private float updateET = 0.4f;
    /// <summary>
    /// Static, so the selection is shared with every cell and outlives Hide; Show clears it.
    /// </summary>
    private static List<int> DecomposeList = new List<int>();
    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labSpirit = transform.FindChild("Lab_spirit").GetComponent<UILabel>();
        labCurElite = transform.FindChild("Lab_EliteNum").GetComponent<UILabel>();
        labEliteAdd = transform.FindChild("Lab_EliteAddNum").GetComponent<UILabel>();
        DecomEffect = transform.FindChild("Effect_medal").GetComponent<ParticleSystem>();

        panelView = transform.FindChild("PanelList").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        springP = panelView.GetComponent<SpringPanel>();

        for (int i = 0; i < 4; ++i)
        {
            myShaixuan[i] = transform.FindChild("Choice/ChoiceD"+(i+1)).GetComponent<UIToggle>();
            items[i] = panelView.transform.FindChild("Item_OneRuneLine_"+(i+1)).GetComponent<Item_Totem_Decompose>();
        }
    }
    public void Show()
    {
        gameObject.SetActive(true);
        InitComponent();
        DecomposeList.Clear();
        // Only the first two filters start on, so opening the panel preselects the
        // auto-decomposable runes they cover.
        myShaixuan[0].value = true;
        myShaixuan[1].value = true;
        myShaixuan[2].value = false;
        myShaixuan[3].value = false;
        SetUIData();
    }
    private void SetUIData()
    {
        DecomposeShowList = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerRuneUpList(-1);
        // Higher RuneQuality sorts first; List.Sort is not stable, so runes of equal quality have
        // no fixed order.
        DecomposeShowList.Sort(SortList);
        // All four filters are applied to the just-cleared selection, in toggle order.
        ShaiXuan("ChoiceD1");
        ShaiXuan("ChoiceD2");
        ShaiXuan("ChoiceD3");
        ShaiXuan("ChoiceD4");
        // Example: 9 runes give 9 / 4 = 2 with a remainder, so 3 rows; 8 runes give 2.
        MaxItemLine = DecomposeShowList.Count % OneLineCount != 0 ? DecomposeShowList.Count / OneLineCount + 1 : DecomposeShowList.Count / OneLineCount;
        labCurElite.text = GameCurrency.GetCurrency(EMoneyList.EML_RUNESS).ToString();
        ShowUIListData();
    }
    private int SortList(MyTotemRuneInfo mA, MyTotemRuneInfo mB)
    {
        if (mA.RuneQuality > mB.RuneQuality)
            return -1;
        else if (mA.RuneQuality == mB.RuneQuality)
            return 0;
        else return 1;
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }


    

    public static void AddRuneInList(int pID)
    {
        DecomposeList.Add(pID);
        RefreshElite = true;
    }
    public static bool RuneIsInList(int pID)
    {
        return DecomposeList.Contains(pID);
    }
    public static void DelRuneUpList(int pID)
    {
        DecomposeList.Remove(pID);
        RefreshElite = true;
    }

    public List<uint> GetNeedLockTotemList()
    {
        List<uint> cList = new List<uint>();
        for (int i = 0; i < DecomposeList.Count; i++)
        {
            MyTotemRuneInfo tInfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRuneByID(DecomposeList[i]);
            // Collects selected runes whose config index is marked 1 by
            // GetTotemRuneIsSafeLockIDByIndex; IDs no longer found on the player are skipped.
            if (tInfo != null && UnitySingleton<DataManager>.Instance.GetTotemRuneIsSafeLockIDByIndex(tInfo.TotemRuneIndex) == 1)
            {
                cList.Add((uint)DecomposeList[i]);
            }
        }
        if (cList != null)
            return cList;
        return null;
    }

    public void TrySendDeMsg()
    {
        List<uint> lockList = GetNeedLockTotemList();
        // With the player's SafeFlag at 1, picking any such rune opens the unlock window instead
        // of sending.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && lockList != null && lockList.Count > 0)
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
            return;
        }
        if (DecomposeList.Count <= 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501563));
            return;
        }
        MSGC2S_RUNE_DECOMPOSE pMsg = new MSGC2S_RUNE_DECOMPOSE();
        pMsg.num = DecomposeList.Count;
        pMsg.data = new int[DecomposeList.Count];
        // The list is sorted in place, so the shared selection also ends up in ascending ID order.
        DecomposeList.Sort();
        for (int i = 0; i < DecomposeList.Count; ++i)
        {
            pMsg.data[i] = DecomposeList[i];
        }
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(pMsg));
    }

    //分解筛选
    public void ShaiXuan(string toggleName)
    {
        int i = 0;
        // The number after ChoiceD must be 1 to 4 because it indexes the toggle array; the
        // argument passed to GetPlayerRuneUpList is then 1, 3, 4 or 5.
        int.TryParse(toggleName.Replace("ChoiceD", string.Empty), out i);
        bool bCheck = myShaixuan[i-1].value;
        if (i > 1)
            i = i +1;
        List<MyTotemRuneInfo> sList = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerRuneUpList(i);
        for (int j = 0; j < sList.Count; ++j)
        {
            // Runes not marked for auto decomposition are never touched by filters.
            if (!sList[j].bAutoDecompose)
                continue;
            if (bCheck && DecomposeList.Contains(sList[j].TotemRuneID))
                continue;
            if (bCheck)
                DecomposeList.Add(sList[j].TotemRuneID);
            // Unchecking removes matching runes except those with TotemRuneType 1, which stay
            // selected.
            if (!bCheck && DecomposeList.Contains(sList[j].TotemRuneID) && sList[j].TotemRuneType != 1)
                DecomposeList.Remove(sList[j].TotemRuneID);
        }
        UpdateAllCheck();
        ChangeExp();
    }

    private void ChangeExp()
    {
        float fRate = UnitySingleton<DataManager>.Instance.GetRuneExpToExp();
        Player mP = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        float _E = 0f;
        for (int i = 0; i < DecomposeList.Count; ++i)
        {
            MyTotemRuneInfo tInfo = mP.GetRuneByID(DecomposeList[i]);
            if (tInfo != null)
            {
                // Each rune adds its base value plus its own exp times the rate; base 10, exp 25
                // and rate 0.5 give 22.5, rounded up to +23.
                _E += (UnitySingleton<DataManager>.Instance.GetTotemRuneBaseExp(tInfo.TotemRuneIndex) + tInfo.TotemRuneExp * fRate);
            }
        }
        int nAddE = Mathf.CeilToInt(_E);
        labEliteAdd.text = nAddE > 0 ? "+" + nAddE : string.Empty;
        labSpirit.text = GameCurrency.GetCurrency(EMoneyList.EML_RongJing).ToString();
    }

    private void ShowUIListData()
    {
        if (MaxItemLine > MaxItemNum)//排序的item数量大于物品数量才能滑动
        {
            myWrap.maxIndex = 0;
            // Lines below the top get negative wrap indexes: with 7 rows the range runs from 0 to
            // -6.
            myWrap.minIndex = -MaxItemLine + 1;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].gameObject.SetActive(true);
                SetItemData(i, i);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i);
            }
            panelView.ResetPosition();
        }
        else
        {
            myWrap.minIndex = -MaxItemLine + 1;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].transform.localPosition = new Vector3(0,-myWrap.itemSize*i);
                // Rows past the last line are hidden, e.g. rows 3 and 4 when there are 2 lines.
                if (i >= MaxItemLine)
                {
                    items[i].Hide();
                    continue;
                }
                SetItemData(i, i);
            }
            panelView.ResetPosition();
        }
    }

    private void UpdateAllCheck()
    {
        for (int l = 0; l < MaxItemNum; ++l)
        {
            items[l].UpdateCheck();
        }
    }

    private void SetItemData(int itemPos, int LinePos)
    {
        List<MyTotemRuneInfo> totemList = new List<MyTotemRuneInfo>();
        for (int i = 0; i < OneLineCount; ++i)
        {
            if ((OneLineCount * LinePos + i) >= DecomposeShowList.Count)
                break;
            totemList.Add(DecomposeShowList[OneLineCount * LinePos + i]);
        }

        items[itemPos].SetData(totemList);
    }


    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Fewer than five lines means no scrolling, matching the non-scrolling branch of
        // ShowUIListData.
        if (MaxItemLine < 5)
            return;

        if (!bInit)
            return;
        if (go.name.StartsWith("Item_OneRuneLine_"))
        {
            int toPos = 0;
            // The name suffix picks the row: Item_OneRuneLine_3 maps to items[2].
            int.TryParse(go.name.Replace("Item_OneRuneLine_",string.Empty),out toPos);
            if (realIndex > 0)
            {
                items[toPos-1].gameObject.SetActive(false);
            }
            else
            {
                realIndex = Mathf.Abs(realIndex);
                if (MaxItemLine > realIndex)
                {
                    SetItemData(toPos - 1, realIndex);
                }
            }
        }
    }

    public void ShowDecomposeEffect()
    {
        for (int i = 0; i < MaxItemNum; ++i)
        {
            items[i].ShowDecomposeEffect();
        }
        // Restarts the 0.4 second countdown that UpdateRefreshTime runs in fixed steps.
        updateET = 0.4f;
        bETimeG = true;
    }

    private void UpdateRefreshTime()
    {
        if (bETimeG)
        {
            updateET -= Time.fixedDeltaTime;
            // The small tolerance absorbs float rounding; with 0.02 second steps the countdown
            // ends on the 20th step.
            if (updateET <= 0.0001f)
            {
                // Clearing before SetUIData lets the current filter toggles reselect from the
                // rebuilt list.
                DecomposeList.Clear();
                DecomEffect.Play();
                SetUIData();
                bETimeG = false;
            }
        }
    }
    private void FixedUpdate()
    {
        if (!bInit)
            return;
        if (refreshDecompose)
        {
            refreshDecompose = false;
            ShowDecomposeEffect();
        }
        UpdateRefreshTime();

        if (RefreshElite)
        {
            RefreshElite = false;
            UpdateAllCheck();
            ChangeExp();
        }
    }
}
