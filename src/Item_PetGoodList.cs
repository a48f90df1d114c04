/*
 * Drives one row of a pet equipment list. SetData matches the server equipment record against the
 * equipment table, then fills the name and an embedded Item_PetGood slot. It also remembers the
 * equipment ID and the sale price for the current level, and starts with the button bar hidden.
 * Button clicks act on that remembered ID. Equip sends a request for the pet currently shown in
 * UIPet. Sale asks for confirmation and sends the request only on OK. Strength passes the ID to
 * UIPetDetailInfo through static fields.
 */
using UnityEngine;

public class Item_PetGoodList : MonoBehaviour
{
    UILabel labName;
    UILabel labFPower;
    Item_PetGood itemGood;
    GameObject objEquip;
    GameObject objButtons;
    public uint GetEquipID()
    {
        return EquipID;
    }
    private bool bInit = false;
    void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labFPower = transform.FindChild("Lab_FPower").GetComponent<UILabel>();
        itemGood = transform.FindChild("Item_PetEquip").GetComponent<Item_PetGood>();
        objEquip = transform.FindChild("Buttons/Btn_Equip").gameObject;
        objButtons = transform.FindChild("Buttons").gameObject;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// ShowBtn and HideBtn use objButtons, which is only assigned once SetData has run
    /// InitComponent.
    /// </summary>
    public void ShowBtn()
    {
        objButtons.SetActive(true);
    }

    public void HideBtn()
    {
        objButtons.SetActive(false);
    }

    private uint EquipID = 0;
    int sellgold = 0;
    public void SetData(PetEquipSever pES)
    {
        InitComponent();
        HideBtn();
        EquipID = pES.eID;
        gameObject.SetActive(true);
        // If the index has no table entry, the row stays active with the new EquipID but keeps its
        // earlier labels and sale price.
        PetEquipInfo pEI = UnitySingleton<DataManager>.Instance.GetPetGood((int)pES.eIndex);
        if (pEI == null) return;
        PetEquipLv pELv = pEI.GetEquipLv((int)pES.upLevel);
        // A missing level entry gives a sale price of 0.
        sellgold = pELv != null ? pELv.sellgold : 0;
        itemGood.SetData(pES.eID, (int)pES.upLevel, (int)pES.eIndex);
        labName.text = UnitySingleton<DataManager>.Instance.GetString(pEI.NameIndex);
        labFPower.text = string.Empty;
    }
    /// <summary>
    /// Callback for the sale confirmation. Only the OK button sends the sale request, and it uses
    /// EquipID as it is when the dialog closes.
    /// </summary>
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            MSGC2S_EQUIPSELLNEWPET mes = new MSGC2S_EQUIPSELLNEWPET();
            mes.nEquipID = EquipID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mes));
        }
    }
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Equip":
                MSGC2S_EQUIPNEWPET mess = new MSGC2S_EQUIPNEWPET();
                mess.nEquipID = EquipID;
                mess.nPetID = UIPet.CurShowPet.ID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mess));
                break;
            case "Btn_Sale":
                // The confirmation text is formatted with the row's name and the price stored by
                // the last SetData.
                string str = string.Format(UnitySingleton<DataManager>.Instance.GetString(100122), labName.text, sellgold.ToString());
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, str,
                    MessageDisposType.SALE_PETEQUIP, OnMessageEvent, null);

                break;
            case "Btn_Strength":
                // Only sets static fields on UIPetDetailInfo; nothing here opens a view directly.
                UIPetDetailInfo.WantStrengthEquipID = EquipID;
                UIPetDetailInfo.bOpenEquipStren = true;
                break;
            default: break;
        }
    }
}
