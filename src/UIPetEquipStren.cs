/*
 * Runs the pet equipment strengthening panel. SetData finds the equipment by ID in the main
 * player's inventory and in the equipment table, and compares the current and next level entries.
 * It fills the name, levels, cost and fight-power change, and decides whether an upgrade is
 * allowed and, if not, why. The upgrade buttons request one or five levels, then block clicks
 * until FixedUpdate has counted down a short cooldown. Setting the static UpdateThis flag makes
 * the next FixedUpdate reload the panel for the same equipment, with the max-level view allowed.
 */
using UnityEngine;

public class UIPetEquipStren : MonoBehaviour
{
    public static bool UpdateThis = false;
    bool bInit;
    const int ColumNum = 5;
    UILabel labName;
    UILabel lab_Desc;
    UISprite sprIcon;
    UISprite sprQuan;
    UILabel labLv;
    UILabel labNextLv;
    UILabel labCost;
    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime gives the fixed timestep. After SendUp, ClickTime counts
    /// down. Once it reaches 0.01 or less, it resets to 0.2 and clicks are allowed again.
    /// </summary>
    void FixedUpdate()
    {
        if (UpdateThis)
        {
            UpdateThis = false;
            SetData(curEquipID,true);
        }
        if (!canClick)
        {
            ClickTime -= Time.deltaTime;
            if (ClickTime <= 0.01f)
            {
                ClickTime = 0.2f;
                canClick = true;
            }
        }
    }
    void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("SprQuan").GetComponent<UISprite>();
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        lab_Desc = transform.FindChild("Lab_Desc").GetComponent<UILabel>();
        labLv = transform.FindChild("Lab_Lv").GetComponent<UILabel>();
        labNextLv = transform.FindChild("Lab_NextLv").GetComponent<UILabel>();
        labCost = transform.FindChild("Lab_Cost").GetComponent<UILabel>();
        // Fills itemStren from children named Item_Affect1 to Item_Affect5, so all five must
        // exist.
        for (int i = 0; i < ColumNum; i++)
        {
            itemStren[i] = transform.FindChild("Item_Affect" + (i + 1).ToString()).GetComponent<Item_PetQuipStren>();
        }
    }
    bool canClick = true;
    Item_PetQuipStren[] itemStren = new Item_PetQuipStren[ColumNum];
    float ClickTime = 0.2f;
    uint curEquipID = 0;
    bool canUp = false;
    int errorType = 0;
    /// <summary>
    /// Returns false without showing or changing the panel when the equipment, its table entry or
    /// its current level entry is missing. It also returns false at the top level unless showMax is
    /// true.
    /// </summary>
    public bool SetData(uint euipID,bool showMax = false)
    {
        InitComponent();
        errorType = 0;
        PetEquipSever PES = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPetEquipByID(euipID);
        if (PES == null) return false;
        PetEquipInfo PetGood = UnitySingleton<DataManager>.Instance.GetPetGood((int)PES.eIndex);
        if (PetGood == null) return false;
        uint CurLv = PES.upLevel;
        uint NextLv = CurLv + 1;
        PetEquipLv CurPet = PetGood.GetEquipLv((int)CurLv);
        if (CurPet == null) return false;
        PetEquipLv NextGood = PetGood.GetEquipLv((int)NextLv);
        bool isMaxLv = false;
        // No next-level entry means the top level. A normal call shows a tip and fails. A refresh
        // with showMax true shows the current level's data on both sides.
        if (NextGood == null)
        {
            if (!showMax)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE.ENOTICE_SYSBASE, UnitySingleton<DataManager>.Instance.GetString(150047));
                return false;
            }
            else
            {///show max lv data
                isMaxLv = true;
                NextGood = CurPet;
            }
        }
        else
        {
            // Equipment may not go above the player's level. At player level 20, equipment at
            // level 20 counts as maxed even though a level-21 entry exists.
            if (CurLv >= UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel)
            {
                isMaxLv = true;
            }
        }
        // Stored only after all checks pass, so a failed call leaves the previous equipment in
        // place for refreshes and upgrades.
        curEquipID = euipID;
        
        labName.text = UnitySingleton<DataManager>.Instance.GetString(PetGood.NameIndex);
        lab_Desc.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100107),labName.text);
        sprIcon.spriteName = PetGood.IconName;
        Helper.SetGoodQualityName(sprQuan, PetGood.quality);
        labLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100108), CurLv);
        labNextLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100109), NextLv);
        // At max level the cost reads 0 and canUp is false whatever the gold. Otherwise canUp
        // needs gold of at least the next level's uplevelgold.
        labCost.text = isMaxLv?"0": NextGood.uplevelgold.ToString();
        canUp = GameCurrency.Gold >= NextGood.uplevelgold && !isMaxLv;
        // errorType 1 means not enough gold and 2 means maxed; ShowTip picks its message from this
        // value.
        if (!canUp)
        {
            if (!isMaxLv)
            {
                errorType = 1;
            }
            else
            {
                errorType = 2;
            }
        }
        // Only the first of the five effect rows is filled, with current and next fight power. In
        // the showMax case both values come from the same entry.
        itemStren[0].SetData(150000, CurPet.GetFightPower(), NextGood.GetFightPower());
        gameObject.SetActive(true);
    
        return true;
    }
    void SendUp(uint upCount)
    {
        // canClick stays false until the countdown in FixedUpdate sets it back.
        canClick = false;
        MSGC2S_EQUIPUPGRADENEWPET mes = new MSGC2S_EQUIPUPGRADENEWPET();
        mes.nEquipID = curEquipID;
        mes.upCount = upCount;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mes));
    }
    public void Hide()
    {
        canClick = true;
        canUp = false;
        curEquipID = 0;
        // This ClickTime is used by the next SendUp, which makes that first cooldown about one
        // second before the countdown falls back to 0.2.
        ClickTime = 1.0f;
        gameObject.SetActive(false);

    }
    void ShowTip()
    {
        // During the cooldown a blocked click shows nothing.
        if (!canClick)
        {
            return;
        }
        if (errorType == 1)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170001));
        }
        else if (errorType == 2)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100120));
        }
    }
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_UpEquip":
                // Both buttons share the same gate; the level count goes to the server unchanged.
                if (canClick && canUp)
                {
                    SendUp(1);
                }
                else
                {
                    ShowTip();
                }
                break;
            case "Btn_UpEquip5":
                if (canClick && canUp)
                {
                    SendUp(5);
                }
                else
                {
                    ShowTip();
                }
                break;
        }
    }
}
