/*
 * Equipment inlay window: one equipment icon and six hole slots, plus a stone operation list and
 * an upgrade panel that it shows and hides. Static fields act as a mailbox: rows and other windows
 * set wantShowGood, bShowOperaList with OperaPos and curShowGoodIndex, or bShowInlayUp, and
 * FixedUpdate consumes them in that order each step. SetData must run before the operation list
 * can open, because the list needs the equipment id and stone type it stores.
 */
using UnityEngine;
public class UIInlay : MonoBehaviour
{
    const int MaxInalyNum = 6;
    Item_Good itemEquip;
    /// <summary>
    /// Slot i holds the child named Item_InlayStone(i+1), which displays hole position i+1.
    /// </summary>
    Item_InlayStone[] itemhole = new Item_InlayStone[MaxInalyNum];

    UIInlayOpera inlayOpera;
    UIInlayUp inlayUp;

    public static Goods wantShowGood;    
    public static int curShowGoodIndex;
    public static bool bShowOperaList = false;
    public static bool bShowInlayUp = false;
    public static int OperaPos = 0;
    bool bInit = false;

    int CurInlayGoodID = 0;
    int curEquipStoneType = 0;
    #region function called
    public void Show()
    {
        ShowEmpty();
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    #endregion

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        for (int i = 0; i < MaxInalyNum; ++i)
        {
            itemhole[i] = this.transform.FindChild("Equip/StoneList/Item_InlayStone" + (i+1)).GetComponent<Item_InlayStone>();
        }
        itemEquip = this.transform.FindChild("Equip/Item_Equipment").GetComponent<Item_Good>();
        inlayUp = this.transform.FindChild("UIStoneUp").GetComponent<UIInlayUp>();
        inlayOpera = this.transform.FindChild("OperaPanel").GetComponent<UIInlayOpera>();
    }

    void ShowEmpty()
    {
        InitComponent();

        itemEquip.ShowEmpty(null);
        for (int i = 0; i < MaxInalyNum; ++i)
        {
            itemhole[i].ShowEmpty();
        }
    }

    /// <summary>
    /// Reloads the shown equipment from the main player by its stored id, so the slots reflect the
    /// latest stone data.
    /// </summary>
    public void RefreshCurGood()
    {
        if (CurInlayGoodID > 0)
        {
            SetData(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipmentByID((uint)CurInlayGoodID));
        }
    }

    public void SetData(Goods gs)
    {
        InitComponent();

        itemEquip.SetData(gs, 1);
        inlayOpera.Hide();
        // The equipment template gives the stone type for its position, passed later to the
        // operation list to filter candidate stones.
        GoodsData goodData = UnitySingleton<GoodsManager>.Instance.GetGoods(gs.OrgName);
        InlayEInfo egInfo = UnitySingleton<DataManager>.Instance.GetInlayStoneInfoByEquipPos((int)goodData.EquipPos);
        curEquipStoneType = egInfo.StoneType;
        CurInlayGoodID = (int)gs.ID;
        for (int i = 0; i < MaxInalyNum; ++i)
        {
            // For each hole position 1 to 6, the stone id is read from the goods' addition value
            // whose property id the configuration assigns to that position; 0 means an empty hole.
            itemhole[i].SetData(UnitySingleton<DataManager>.Instance.GetInlayHoleByPos((i + 1)), goodData.StepLv, (int)goodData.EquipPos, gs.GetAddValue((EGOODS_ADDON_PRO)UnitySingleton<DataManager>.Instance.GetInalyGoodServerValueByPos((i + 1))),goodData.StarLv);
        }
    }

    void FixedUpdate()
    {
        if (wantShowGood != null)
        {
            SetData(wantShowGood);
            wantShowGood = null;
        }
       
        // The request is cleared even when no equipment is loaded; the early return then also
        // skips the inlay-up check until the next step.
        if (bShowOperaList)
        {
            bShowOperaList = false;
            if (CurInlayGoodID <= 0)
            {
                return;
            }
            inlayOpera.Show(CurInlayGoodID, curShowGoodIndex, OperaPos, curEquipStoneType);
            // Reset after use so the next click on an empty hole opens the list in inlay mode at
            // the right position.
            curShowGoodIndex = 0;
            OperaPos = 0;
        }

        if (bShowInlayUp)
        {
            bShowInlayUp = false;
            // The operation list is hidden before the upgrade panel is shown, so the two never
            // appear together.
            inlayOpera.Hide();
            inlayUp.Show();
        }
    }
}
