/*
 * Drives one slot widget for a recast equipment position. SetData compares the slot's
 * RecastPosInfo.OpenLv with the main player's byLevel. It then shows a locked tip, an empty-slot
 * tip, or the equipped goods with its hole count. Initcomponent caches the child components once,
 * and every public entry calls it first, so the entries can run in any order. OnClick reuses the
 * lock result and level cached by SetData. RefreshMe redraws from the cached info and selected
 * position.
 */
using UnityEngine;

/// <summary>
/// Class to edit event of item
/// </summary>
public class Item_Refine : MonoBehaviour
{
    /// <summary>
    /// Guards Initcomponent so the child lookups and the Item_Good Init call run only once per
    /// widget.
    /// </summary>
    bool bInit = false;

    Item_Good itemEquip;
    GameObject objIslock;
    UILabel labTip1;
    UILabel labTip2;
    GameObject objCheck;

    /// <summary>
    /// CanShow and TipLevel hold the unlock result and the required level from the last SetData,
    /// for OnClick to use.
    /// </summary>
    bool CanShow;
    int TipLevel;
    int thisEquipPos = 0;
    RecastPosInfo rpi;
    public void SetCheck(int pos)
    {
        // SetCheck can be called before SetData, so it must resolve objCheck itself.
        Initcomponent();
        if (pos == thisEquipPos)
            objCheck.SetActive(true);
        else
            objCheck.SetActive(false);
    }

    private void Initcomponent()
    {
        if (bInit == true)
            return;

        bInit = true;

        itemEquip = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        itemEquip.Init(GoodsPosType.OtherDefault, true);
        objIslock = transform.FindChild("IsLock").gameObject;
        labTip1 = transform.FindChild("Lab_Tip").GetComponent<UILabel>();
        labTip2 = transform.FindChild("Lab_Tip2").GetComponent<UILabel>();
        objCheck = transform.FindChild("Select").gameObject;
    }
    /// <summary>
    /// The selected position passed to the last SetData, kept so RefreshMe can redraw with the same
    /// selection.
    /// </summary>
    int CPos;
    public void SetData(RecastPosInfo RecastPOS,int pos)
    {
        Initcomponent();
        gameObject.SetActive(true);

        rpi = RecastPOS;

        thisEquipPos = rpi.Pos;
        CPos = pos;

        // Runs after thisEquipPos is updated, so the highlight compares against the new slot. For
        // example, rpi.Pos 3 with pos 3 shows Select.
        SetCheck(CPos);

        TipLevel = rpi.OpenLv;
        // A level equal to OpenLv counts as unlocked. OpenLv 40 with byLevel 35 shows IsLock and
        // makes CanShow false.
        objIslock.SetActive((rpi.OpenLv > UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel));
        CanShow = rpi.OpenLv <= UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        if (rpi.OpenLv > UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel)
        {
            labTip1.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501900), UnitySingleton<DataManager>.Instance.GetEquipPosStringID(rpi.Pos));
            labTip2.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501901),rpi.OpenLv);
            itemEquip.gameObject.SetActive(false);
        }
        else
        {
            itemEquip.gameObject.SetActive(true);
            // The int slot position is cast to EQUIP_POS to read the goods worn there, which may
            // be null.
            Goods Equip = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment((EQUIP_POS)rpi.Pos);
            
            if (Equip == null)
            {
                labTip1.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501900), UnitySingleton<DataManager>.Instance.GetEquipPosStringID(rpi.Pos));
                labTip2.text = UnitySingleton<DataManager>.Instance.GetString(501902);
                itemEquip.ShowEmpty(null);
            }
            else
            {
                itemEquip.SetData(Equip, 1L, false);
                var data = UnitySingleton<GoodsManager>.Instance.GetGoods(Equip.GoodIndex);
                int HoleNum = Equip.GetAddValue(EGOODS_ADDON_PRO.EGAP_PLSH_HOLE);
                // When GoodsManager returns null, labTip1 is not written and keeps its previous
                // text.
                if (data != null)
                {
                    labTip1.text = data.GetName(true);
                }
                labTip2.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501903),HoleNum);
            }
        }
    }

    void OnClick()
    {
        if (CanShow == false)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.Instance.GetString(501910), TipLevel));
            return;
        }
        else
        {
            // The position is handed to UIRefine through its static WantShowPos field.
            UIRefine.WantShowPos = thisEquipPos;
        }
    }
    public void RefreshMe()
    {
        // rpi is null until the first SetData, so RefreshMe does nothing before then.
        if (rpi != null)
        {
            SetData(rpi, CPos);
        }
    }
    public void Hide()
    {
        // Clears the slot position along with hiding the widget.
        thisEquipPos = 0;
        gameObject.SetActive(false);
    }
}
