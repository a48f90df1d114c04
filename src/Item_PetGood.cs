/*
 * Shows one pet equipment slot. It finds its icon, quality sprite and strength label on first use.
 * It then either draws an empty placeholder or fills the slot from the equipment table entry for a
 * given index. It records the equipment ID that GetEquipID later returns, and IsEmpty reports
 * which state the slot was last put in.
 */
using UnityEngine;

public class Item_PetGood : MonoBehaviour
{
    UISprite sprIcon;
    UISprite sprQuan;
    UILabel labStrength;
    private uint gID = 0;
    private bool bInit = false;
    public bool IsEmpty = false;

    public uint GetEquipID()
    {
        return gID;
    }
    /// <summary>
    /// Finds the three children once; both setters call it first, so a slot can be filled without
    /// any separate setup call.
    /// </summary>
    void InitCompent()
    {
        if (bInit) return;
        bInit = true;
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
        labStrength = transform.FindChild("Lab_Strength").GetComponent<UILabel>();
    }
    public void SetEmpty()
    {
        InitCompent();
        sprIcon.spriteName = "jiahao_icon";
        sprQuan.enabled = false;
        labStrength.text = string.Empty;
        IsEmpty = true;
    }
    public void SetData(uint goodID, int strenLV, int goodIndex)
    {
        InitCompent();
        // When the index has no table entry, the slot is blanked and gID is reset to 0, so
        // GetEquipID then reports no equipment.
        if (UnitySingleton<DataManager>.Instance.GameHaveThisPetGood(goodIndex))
        {
            IsEmpty = false;
            gID = goodID;
            // A strength level of 0 shows no text; a level of 3 shows "+3".
            labStrength.text = strenLV == 0 ? string.Empty : "+" + strenLV.ToString();
            sprIcon.enabled = true;
            sprIcon.spriteName = UnitySingleton<DataManager>.Instance.GetPetGood(goodIndex).IconName;
            Helper.SetGoodQualityName(sprQuan, UnitySingleton<DataManager>.Instance.GetPetGood(goodIndex).quality);
        }
        else
        {
            IsEmpty = true;
            gID = 0;
            labStrength.text = string.Empty;
            sprIcon.enabled = false;
            sprQuan.enabled = false;
        }
    }
}
