/*
 * Runs the main mol panel. It shows seven equip slots, three currency counters, and a scrolling
 * list of unequipped mols sorted five to a row. It also owns the decompose and upgrade child
 * panels and a popup listing total properties. Static members let other code work on it without a
 * reference. The red-tip checks store whether upgrading, equipping or decomposing is possible, and
 * the flags ShowMolUpID, bRefreshUI, bShowFCEffect and ShowCFEffect are set elsewhere and handled
 * on the next FixedUpdate once InitComponent has run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIMolInfo : MonoBehaviour
{
    /// <summary>
    /// Sets both the number of equip slots (positions 1 to 7) and the number of pooled list rows.
    /// </summary>
    private const int MaxItemNum = 7;

    private bool bInit;

    private static bool HaveUpTip;
    private static bool HaveEquipTip;
    private static bool HaveDecTip;

    /// <summary>
    /// True when any of the three stored checks found something. The flags change only when
    /// CheckRedTip or the single checks are called, and stay false while there is no main player.
    /// </summary>
    public static bool HaveRedTip
    {
        get
        {
            return HaveUpTip || HaveEquipTip || HaveDecTip;
        }
    }

    public static bool bRefreshUI;

    public static void CheckRedTip()
    {
        CheckRedUpTip();
        CheckEquipRed();
        CheckDecRed();
    }

    public static void CheckRedUpTip()
    {
        // Cleared first so a missing player or an empty slot leaves the tip off rather than stale.
        HaveUpTip = false;

        if (PlayerManager.Instance.MainPlayer == null)
            return;

        // Slot positions are 1-based; an empty slot, or missing table or level data, is skipped.
        for (int i = 1; i <= MaxItemNum; ++i)
        {
            MyMolServerInfo molInfo = PlayerManager.Instance.MainPlayer.GetMyMolByPos(i);

            if (molInfo == null)
                continue;

            MolDInfo mdInfo = DataManager.Instance.GetMyMolInfoByID(molInfo.MolIndex);

            if (mdInfo == null)
                continue;

            MolLevelInfo mvInfo = mdInfo.GetLevelInfo(molInfo.MolLevel);

            if (mvInfo == null)
                continue;

            // A level whose NextExp is 0 never raises the upgrade tip.
            if (mvInfo.NextExp == 0)
                continue;

            uint upHave = GameCurrency.GetCurrency(EMoneyList.EML_MOLING1);

            // One affordable upgrade is enough: with NextExp 500 and 600 moling currency the tip
            // turns on and the loop stops.
            if (upHave >= mvInfo.NextExp)
            {
                HaveUpTip = true;
                return;
            }
        }
    }

    public static void CheckEquipRed()
    {
        HaveEquipTip = false;

        if (PlayerManager.Instance.MainPlayer == null)
            return;

        HaveEquipTip = PlayerManager.Instance.MainPlayer.GetHavePosToEquip();
    }

    public static void CheckDecRed()
    {
        HaveDecTip = false;

        if (PlayerManager.Instance.MainPlayer == null)
            return;

        // Uses the same list that the one-key decompose panel fills itself from.
        HaveDecTip = PlayerManager.Instance.MainPlayer.GetMolOneKeyFJList().Count>0;
    }

    /// <summary>
    /// A positive value requests opening the upgrade panel for that mol; FixedUpdate consumes it
    /// and resets it to 0.
    /// </summary>
    public static int ShowMolUpID;

    public static bool bShowFCEffect;

    /// <summary>
    /// 1 requests effect A, any other positive value effect B, and 0 means none.
    /// </summary>
    public static int ShowCFEffect;

    private UIMolDecompose uiMolD;

    private int curUpMolID;

    private UIMolUp uiMU;

    private Item_MolInfo[] itemMolPos = new Item_MolInfo[MaxItemNum];
    /// <summary>
    /// Three currency counters, bound in InitComponent to the three ShengWu money types.
    /// </summary>
    private ItemPricedUI[] itemPrice = new ItemPricedUI[3];

    private List<MyMolServerInfo> molShowList = new List<MyMolServerInfo>();

    private Item_MolList[] items = new Item_MolList[MaxItemNum];

    private int MaxItemLine;

    /// <summary>
    /// Mols per list row, matching the five each pooled row is set up for.
    /// </summary>
    private int OneLineCount = 5;

    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    private UIPanel uiPanel;
    private SpringPanel springP;

    private GameObject decomposeRedTip;

    private GameObject objTotalPro;
    private UILabel labPro;

    private UIPanel uiPanelT;
    private SpringPanel spT;

    private ParticleSystem parDecEffect;
    private ParticleSystem parCFEffectA;
    private ParticleSystem parCFEffectB;

    private void InitComponent()
    {
        if (bInit)
            return;
        
        bInit = true;

        for (int i = 0; i < 3; ++i)
        {
            itemPrice[i] = transform.FindChild("ItemPrice/Item_Currency" + (i + 1)).GetComponent<ItemPricedUI>();
        }

        itemPrice[0].SetData((int)EMoneyList.EML_ShengWu1);
        itemPrice[1].SetData((int)EMoneyList.EML_ShengWu2);
        itemPrice[2].SetData((int)EMoneyList.EML_ShengWu3);

        for (int i = 0; i < MaxItemNum; ++i)
        {
            itemMolPos[i] = transform.FindChild("ItemMols/Item_Mol_" + (i + 1)).GetComponent<Item_MolInfo>();
        }

        uiMolD = transform.FindChild("UIMolOneKeyFJ").GetComponent<UIMolDecompose>();

        uiMU = transform.FindChild("UI_MolUp").GetComponent<UIMolUp>();

        panelView = transform.FindChild("UIMyGoodsPanel").GetComponent<UIScrollView>();

        uiPanel = panelView.GetComponent<UIPanel>();
        springP = panelView.GetComponent<SpringPanel>();

        myWrap = panelView.GetComponent<UIMyWrapContent>();

        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;

        // Each of the seven pooled rows is told it holds five mols.
        for (int i = 0; i < MaxItemNum; ++i)
        {
            items[i] = myWrap.transform.FindChild("Item_Mols_" + (i + 1)).GetComponent<Item_MolList>();
            items[i].InitMaxNum(5, GoodsPosType.UIMoling);
        }

        objTotalPro = transform.FindChild("ObjMolTotalPro").gameObject;
        uiPanelT = objTotalPro.transform.FindChild("Panel").GetComponent<UIPanel>();
        spT = uiPanelT.GetComponent<SpringPanel>();
        labPro = uiPanelT.transform.FindChild("LabPro").GetComponent<UILabel>();

        decomposeRedTip = transform.FindChild("Btn_Decompose/RedTip").gameObject;

        parDecEffect = transform.FindChild("Fx_FengJie").GetComponent<ParticleSystem>();
        parCFEffectA = transform.FindChild("Fx_chaiFengA").GetComponent<ParticleSystem>();
        parCFEffectB = transform.FindChild("Fx_chaiFengB").GetComponent<ParticleSystem>();
    }

    void RefreshItemPrice()
    {
        for (int i = 0; i < 3; ++i)
        {
            itemPrice[i].Refresh();
        }
    }

    public void Show()
    {
        InitComponent();

        gameObject.SetActive(true);

        // Pending effect requests are discarded on opening so an effect queued while the panel was
        // hidden does not play.
        bShowFCEffect = false;
        ShowCFEffect = 0;
        parDecEffect.gameObject.SetActive(false);
        parCFEffectA.gameObject.SetActive(false);
        parCFEffectB.gameObject.SetActive(false);

        SetMyUIData();

    }

    /// <summary>
    /// The order is: equippable mols first, then those whose MolingType is not 1, then higher
    /// quality, MolEquipType, MolingType and level. Two equippable, non-type-1 mols of quality 5 at
    /// level 1 and quality 4 at level 10 are ordered quality 5 first.
    /// </summary>
    int SortMyMol(MyMolServerInfo mmsA, MyMolServerInfo mmsB)
    {
        if (mmsA.CanEquipType > 0 && mmsB.CanEquipType == 0)
            return -1;

        if (mmsA.CanEquipType == 0 && mmsB.CanEquipType > 0)
            return 1;

        if (mmsA.MolingType == 1 && mmsB.MolingType != 1)
            return 1;

        if (mmsA.MolingType != 1 && mmsB.MolingType == 1)
            return -1;

        if (mmsA.MolQuality > mmsB.MolQuality)
            return -1;
        else if (mmsA.MolQuality < mmsB.MolQuality)
            return 1;

        if (mmsA.MolEquipType > mmsB.MolEquipType)
            return -1;
        else if (mmsA.MolEquipType < mmsB.MolEquipType)
            return 1;

        if (mmsA.MolingType > mmsB.MolingType)
            return -1;
        else if (mmsA.MolingType < mmsB.MolingType)
            return 1;

        if (mmsA.MolLevel > mmsB.MolLevel)
            return -1;
        else if (mmsA.MolLevel < mmsB.MolLevel)
            return 1;

        return 0;

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void SetMyUIData()
    {
        SetPosItem();

        // The list is fetched again and re-sorted on every refresh, replacing the previous one.
        molShowList = PlayerManager.Instance.MainPlayer.GetAllMolWithoutEquip();
        molShowList.Sort(SortMyMol);

        // Rounds up to whole rows of five and keeps at least 7: 36 mols give 8 rows and use
        // recycling, while 35 give exactly 7 and are laid out without it.
        MaxItemLine = molShowList.Count % OneLineCount != 0 ? (molShowList.Count / OneLineCount + 1) : (molShowList.Count / OneLineCount);

        if (MaxItemLine < MaxItemNum)
            MaxItemLine = MaxItemNum;

        RefreshItemPrice();

        ShowUIListData();

        // Lights the decompose button's tip from the live decompose list, independently of the
        // static HaveDecTip.
        decomposeRedTip.SetActive(PlayerManager.Instance.MainPlayer.GetMolOneKeyFJList().Count>0);
    }

    void SetPosItem()
    {
        for (int i = 0; i < MaxItemNum; ++i)
        {
            itemMolPos[i].SetData(i + 1);
        }
    }

    public void ShowOneKeyDe()
    {
        uiMolD.Show();
    }

    public void ShowTotalPro()
    {
        SetTotalPro();
        objTotalPro.SetActive(true);
    }

    void SetTotalPro()
    {
        List<PropertyBase> lists = PlayerManager.Instance.MainPlayer.GetMyMolTotalProperty();

        string proView = string.Empty;

        for (int i = 0; i < lists.Count; ++i)
        {
            // Separators go only between entries, so an empty property list gives an empty label.
            if (!string.IsNullOrEmpty(proView))
                proView += "\n";

            proView += DataManager.Instance.GetAddtionProFomatString(lists[i].Type,lists[i].Value);
        }

        labPro.text = proView;

        // The spring is turned off and the popup's panel moved back to its origin, so the list
        // opens at the top each time.
        spT.enabled = false;

        uiPanelT.transform.localPosition = Vector3.zero;
        uiPanelT.clipOffset = Vector3.zero;
    }

    public void CloseTotalPro()
    {
        objTotalPro.SetActive(false);
    }

    void ShowUIListData()
    {
        myWrap.maxIndex = 0;
        myWrap.minIndex = 1 - MaxItemLine;

        // With up to seven rows each pooled widget shows its own line; beyond that the wrap
        // content recycles widgets while scrolling.
        if (MaxItemLine > MaxItemNum)
        {
            myWrap.enabled = true;

            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].gameObject.SetActive(true);

                SetItemData(i, i);

                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
        }
        else
        {
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);

                if (i >= MaxItemLine)
                {
                    items[i].Hide();
                }
                else
                {
                    SetItemData(i, i);
                }
            }
        }

        // The spring is stopped before the panel is moved and the clip reset, so the list starts
        // again from its top.
        springP.enabled = false;
        uiPanel.transform.localPosition = new Vector3(173, 244, 0);
        uiPanel.clipOffset = Vector2.zero;
        panelView.ResetPosition();
    }

    void SetItemData(int itemPos, int LinePos)
    {
        List<MyMolServerInfo> itemShowData = new List<MyMolServerInfo>();

        for (int i = 0; i < OneLineCount; ++i)
        {
            if (OneLineCount * LinePos + i < molShowList.Count)
            {
                itemShowData.Add(molShowList[OneLineCount * LinePos + i]);
            }
        }

        items[itemPos].SetData(itemShowData, false);
    }

    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Recycling applies only when rows outnumber the seven pooled widgets; "Item_Mols_4" is
        // mapped to items[3] below.
        if (MaxItemLine < (MaxItemNum + 1) || !bInit)
            return;

        if (go.name.StartsWith("Item_Mols_"))
        {
            int id = 0;
            int.TryParse(go.name.Replace("Item_Mols_", string.Empty), out id);

            if (realIndex > 0)
            {
                items[id - 1].gameObject.SetActive(false);
            }
            else
            {
                int setItemPos = Mathf.Abs(realIndex);

                if (MaxItemLine > setItemPos)
                    SetItemData(id - 1, setItemPos);
            }
        }

    }

    public void ShowMolHelp()
    {
        UIManager.Instance.ShowHelp(99757, 100242);
    }

    private void FixedUpdate()
    {
        if (!bInit)
            return;

        // Rebuilds both the list and the upgrade panel, so data changed elsewhere shows up here on
        // the next tick.
        if(bRefreshUI)
        {
            bRefreshUI = false;

            SetMyUIData();

            uiMU.RefreshUI();
        }

        if(ShowMolUpID > 0)
        {
            // The requested id is kept in curUpMolID and the static is cleared, so the panel opens
            // once per request.
            curUpMolID = ShowMolUpID;
            ShowMolUpID = 0;

            uiMU.Show(curUpMolID);
        }

        if(bShowFCEffect)
        {
            bShowFCEffect = false;

            // Turning the effect object off and on again restarts it, even if it is still playing.
            parDecEffect.gameObject.SetActive(false);
            parDecEffect.gameObject.SetActive(true);
        }

        if(ShowCFEffect > 0)
        {
            if (ShowCFEffect == 1)
            {
                parCFEffectA.gameObject.SetActive(false);
                parCFEffectA.gameObject.SetActive(true);
            }
            else
            {
                parCFEffectB.gameObject.SetActive(false);
                parCFEffectB.gameObject.SetActive(true);
            }

            ShowCFEffect = 0;
        }
    }
}
