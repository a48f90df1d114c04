/*
 * Runs the one-key decompose panel for mols. Show pulls the decomposable mols from the main player
 * and filters them by the chosen quality. It lays them out six to a row on a pool of recycled row
 * widgets, then totals the decompose experience. The static NotDecomposeID list and refreshFJExp
 * flag let other code exclude single mols: the next FixedUpdate recomputes the total, and
 * SendFJMsg sends only the shown mols that are not excluded. InitComponent must run before any
 * widget field is used, so Show calls it first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class UIMolDecompose : MonoBehaviour
{
    /// <summary>
    /// Number of pooled row widgets; the list scrolls more rows than this by recycling them through
    /// the wrap content.
    /// </summary>
    private const int MaxItemNum = 5;

    /// <summary>
    /// Quality ceiling for the list; it is not reset in Show, so the last choice carries over to
    /// the next opening.
    /// </summary>
    private int ChoiseQuaity = 3;

    private GameObject objAutoFJ;
    private bool bAutoFJ;

    private UILabel labFJInfo;

    private bool bInit;

    private UILabel labChoiceQ;
    private UISprite sprCQ;
    private bool isShowFilterQ;
    private GameObject objFilterQ;

    public static bool refreshFJExp = false;

    /// <summary>
    /// Static so exclusions can be added without a panel reference; SetFJList empties it each time
    /// the panel is opened.
    /// </summary>
    public static List<int> NotDecomposeID = new List<int>();

    private List<MyMolServerInfo> molShowList = new List<MyMolServerInfo>();
    private List<MyMolServerInfo> CanFJMolList = new List<MyMolServerInfo>();

    private Item_MolList[] items = new Item_MolList[MaxItemNum];

    private int MaxItemLine;
    
    private int OneLineCount = 6;

    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    private UIPanel uiPanel;
    private SpringPanel springP;

    /// <summary>
    /// Guarded by bInit so the child lookups and the wrap setup happen once, however often Show is
    /// called.
    /// </summary>
    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        objAutoFJ = transform.FindChild("BtnAutoFJ/Checkmark").gameObject;

        labFJInfo = transform.FindChild("LabFJ").GetComponent<UILabel>();

        labChoiceQ = transform.FindChild("ItemChoseQuality/LabQuality").GetComponent<UILabel>();

        sprCQ = transform.FindChild("ItemChoseQuality/sprFZ").GetComponent<UISprite>();

        objFilterQ = transform.FindChild("ObjOperaQ").gameObject;

        InitChache();
    }

    public void Show()
    {
        InitComponent();

        // The panel is activated only when the player has something to decompose; otherwise a tip
        // is shown and it stays hidden, skipping the label and checkmark setup.
        if (SetFJList())
            gameObject.SetActive(true);
        else
        {
            UIManager.Instance.ShowTip(TIPS_TYPE.ENOTICE_SYSBASE, DataManager.Instance.GetString(503120));

            return;
        }

        SetQualityFilterTip();
        ShowAutoFJState();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void ShowAutoFJState()
    {
        // The checkmark mirrors the player's one-key decompose hotkey, where 1 means on and any
        // other value means off.
        bAutoFJ = PlayerManager.Instance.MainPlayer.HotKey[(int)EHotKey.EHK_ONEKEY_DECOMPOSE] == 1;

        objAutoFJ.SetActive(bAutoFJ);
    }

    public void showFJHelp()
    {
        UIManager.Instance.ShowHelp(503111, 100242);
    }

    bool SetFJList()
    {
        CanFJMolList.Clear();

        // Exclusions from an earlier opening are dropped so every listed mol starts out selected
        // for decomposing.
        NotDecomposeID.Clear();

        CanFJMolList = PlayerManager.Instance.MainPlayer.GetMolOneKeyFJList();

        if (CanFJMolList.Count == 0)
            return false;

        FilterShow();
        
        return true;
    }

    void FilterShow()
    {
        molShowList.Clear();

        for (int i = 0; i < CanFJMolList.Count; ++i)
        {
            // A mol is listed when its quality is at or below the chosen ceiling, or when its
            // MolingType is 1 whatever its quality.
            if (CanFJMolList[i].MolQuality > ChoiseQuaity && CanFJMolList[i].MolingType != 1)
                continue;

            molShowList.Add(CanFJMolList[i]);
        }

        // Rounds up to whole rows of six: 13 mols give 13 / 6 + 1 = 3 rows, while 12 give exactly
        // 2.
        MaxItemLine = molShowList.Count % OneLineCount != 0 ? (molShowList.Count / OneLineCount + 1) : (molShowList.Count / OneLineCount);

        // The row count is raised to at least 7; 3 rows become 7, and the extra rows simply stay
        // empty.
        if (MaxItemLine < 7)
            MaxItemLine = 7;

        ShowUIListData();

        CalaMolFJExp();
    }

    /// <summary>
    /// Sums each listed, non-excluded mol's experience from the data tables by index and level,
    /// then formats it with the player's current moling currency.
    /// </summary>
    private void CalaMolFJExp()
    {
        int exp = 0;

        for (int i = 0; i < molShowList.Count; ++i)
        {
            if (NotDecomposeID.Contains(molShowList[i].molID))
                continue;

            exp += DataManager.Instance.GetMyMolFJExpByIndexLv(molShowList[i].MolIndex, molShowList[i].MolLevel);
        }

        labFJInfo.text = String.Format(DataManager.Instance.GetString(503119), GameCurrency.GetCurrency(EMoneyList.EML_MOLING1),exp);
    }

    /// <summary>
    /// Adds a mol only once, then raises the flag so FixedUpdate recalculates the experience label
    /// on the next tick.
    /// </summary>
    public static void SetMolingNotDecompose(int molID)
    {
        if (!NotDecomposeID.Contains(molID))
            NotDecomposeID.Add(molID);

        refreshFJExp = true;
    }

    public void SendFJMsg()
    {
        MSGC2S_MOLING_DECOMPOSE pkg = new MSGC2S_MOLING_DECOMPOSE();

        List<int> idList = new List<int>();

        // Only mols in the filtered list are sent, so changing the quality filter changes what
        // gets decomposed.
        for (int i = 0; i < molShowList.Count; ++i)
        {
            if (!NotDecomposeID.Contains(molShowList[i].molID))
                idList.Add(molShowList[i].molID);
        }

        // With every listed mol excluded, nothing is sent and the panel stays open.
        if (idList.Count == 0)
        {
            UIManager.Instance.ShowTip(TIPS_TYPE.ENOTICE_SYSBASE, DataManager.Instance.GetString(503120));

            return;
        }

        pkg.num = idList.Count;

        pkg.nOtherID = new int[idList.Count];

        for (int i = 0; i < idList.Count; ++i)
        {
            pkg.nOtherID[i] = idList[i];
        }

        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(pkg));

        // The panel closes right after the request is sent, without waiting for a reply.
        Hide();

    }

    void SetFilterQShow(bool bShow)
    {
        // Returns early when the popup is already in the asked state, so the toggle below always
        // inverts it.
        if (bShow == isShowFilterQ)
            return;

        isShowFilterQ = !isShowFilterQ;

        objFilterQ.SetActive(isShowFilterQ);

        // The arrow sprite is mirrored while the quality popup is open.
        sprCQ.flip = isShowFilterQ ? UIBasicSprite.Flip.Horizontally : UIBasicSprite.Flip.Nothing;
    }

    void SetQualityFilterTip()
    {
        int id = 0;

        // Qualities 3, 4 and 5 have their own text; any other value looks up id 0.
        switch(ChoiseQuaity)
        {
            case 3:
                id = 503109;
                break;
            case 4:
                id = 503110;
                break;
            case 5:
                id = 501510;
                break;
        }

        labChoiceQ.text = DataManager.Instance.GetString(id);

    }

    public void SetAuto()
    {
        bAutoFJ = !bAutoFJ;

        objAutoFJ.SetActive(bAutoFJ);

        // Sends the new hotkey value, 1 for on and 0 for off, so the setting follows the player
        // rather than this panel.
        PlayerManager.SendSetKey((int)EHotKey.EHK_ONEKEY_DECOMPOSE, bAutoFJ ? 1u : 0u);
    }


    public void _OnClick(string btnName)
    {
        if (btnName.StartsWith("Btn_Q"))
        {
            int quality = -1;

            // The button name carries the quality, so "Btn_Q4" gives 4; a suffix that is not a
            // number makes TryParse write 0.
            int.TryParse(btnName.Replace("Btn_Q", string.Empty), out quality);

            ChoiseQuaity = quality;

            SetQualityFilterTip();

            SetFilterQShow(false);

            FilterShow();
        }

        // Quality button names never equal "ItemChoseQuality", so at most one of the two branches
        // acts per click.
        switch (btnName)
        {
            case "ItemChoseQuality":
                SetFilterQShow( !isShowFilterQ );
                break;
        }
    }

    void InitChache()
    {
        panelView = transform.FindChild("UIMyGoodsPanel").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        // The wrap content calls OnInitializeItem whenever it moves a row to a new slot while
        // scrolling.
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;

        uiPanel = myWrap.GetComponent<UIPanel>();
        springP = myWrap.GetComponent<SpringPanel>();

        for (int i = 0; i < MaxItemNum; ++i)
        {
            items[i] = myWrap.transform.FindChild("Item_Mols_" + (i + 1)).GetComponent<Item_MolList>();
            // Each pooled row holds six mols, matching OneLineCount.
            items[i].InitMaxNum(6, GoodsPosType.UIMolOneKey);
        }
    }

    void ShowUIListData()
    {
        myWrap.maxIndex = 0;
        myWrap.minIndex = 1 - MaxItemLine;

        if (MaxItemLine > MaxItemNum)
        {
            myWrap.enabled = true;

            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].gameObject.SetActive(true);

                SetItemData(i, i);

                // Rows are stacked downward one itemSize apart, starting at the panel origin.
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

        // The clip offset, panel position and spring are reset so that every refresh starts the
        // list scrolled to the top.
        uiPanel.clipOffset = Vector2.zero;
        uiPanel.transform.localPosition = new Vector3(1, 154, 0);
        springP.enabled = false;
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

        items[itemPos].SetData(itemShowData, true);
    }


    private void FixedUpdate()
    {
        if (!bInit)
            return;

        // The flag is cleared before recalculating, so a request raised during the calculation is
        // handled on the next tick.
        if (refreshFJExp)
        {
            refreshFJExp = false;

            CalaMolFJExp();
        }
    }

    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Recycling is needed only when there are more rows than pooled widgets, and the widgets
        // must already exist.
        if (MaxItemLine < (MaxItemNum + 1) || !bInit)
            return;

        if (go.name.StartsWith("Item_Mols_"))
        {
            int id = 0;
            // The widget's name suffix gives its pool slot: "Item_Mols_3" maps to items[2].
            int.TryParse(go.name.Replace("Item_Mols_", string.Empty), out id);

            // Positive indices fall above the first row, so the widget there is hidden.
            if (realIndex > 0)
            {
                items[id - 1].gameObject.SetActive(false);
            }
            else
            {
                // Non-positive indices map to line numbers by their magnitude; lines past the last
                // one are left unchanged.
                int setId = Mathf.Abs(realIndex);

                if (MaxItemLine > setId)
                    SetItemData(id - 1, setId);
            }
        }

    }
}
