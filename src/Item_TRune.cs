/*
 * Drives one rune slot in a list. SetData fills the icon, the name with its level and the property
 * lines from DataManager config, marks whether the main player has the rune on the totem, and
 * records the rune id. If the slot was set up as equippable, a click sends an equip request for
 * that id at the position held in UIMyTotem.CurSelectPos. SetData and Hide both reset curRuneID to
 * 0, and OnClick sends nothing while it is 0.
 */
using UnityEngine;

public class Item_TRune : MonoBehaviour {
    private bool bInit = false;

    private GameObject objIsEquip;

    private UISprite sprIcon;

    private UILabel labNameLv;

    private UILabel labPro;

    private int curShowType;

    private GameObject objHaveProTip;

    public int curRuneID;

    /// <summary>
    /// Gates OnClick. SetData and SetGuide set it.
    /// </summary>
    private bool ThisCanEquip = false;

     /// <summary>
     /// 真实角标，设置数据用，实际意义为携带符文所对应的角标
     /// </summary>
     public int RealIndex = -1;

    /// <summary>
    /// Marks the slot equippable and sets the id directly, without SetData, so a later OnClick
    /// sends an equip request for that id.
    /// </summary>
    public void SetGuide(int id)
    {
        ThisCanEquip = true;
        curRuneID = id;
    }
 
    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        objIsEquip = transform.FindChild("IsEquip").gameObject;
        sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        labNameLv = transform.FindChild("LabInfo").GetComponent<UILabel>();
        labPro = transform.FindChild("LabPro").GetComponent<UILabel>();
        objHaveProTip = transform.FindChild("ObjHaveProTip").gameObject;
    }

    /// <summary>
    /// The config lookup uses TotemRuneIndex while curRuneID takes TotemRuneID. With no config
    /// entry, curRuneID is still set, but the icon and labels keep their earlier content.
    /// </summary>
    private void setRuneBase(MyTotemRuneInfo runeInfo)
    {
        TotemRuneInfo rinfo = UnitySingleton<DataManager>.Instance.GetTotemRuneByIndex(runeInfo.TotemRuneIndex);
        curRuneID = runeInfo.TotemRuneID;
        if (rinfo != null)
        {
            sprIcon.spriteName = rinfo.iconName;
            labNameLv.text = rinfo.GetName();
            labNameLv.text += "LV." + runeInfo.TotemRuneLevel;
            RuneLevelInfo rli = rinfo.GetRuneLevelInfo(runeInfo.TotemRuneLevel);
            if (rli != null)
            {
                // Joins one formatted line per property with newlines, e.g. two properties give
                // "A\nB" with no trailing newline. An empty list leaves the label empty.
                string styr = string.Empty;
                for (int i = 0; i < rli.proList.Count; i++)
                {
                    if (!string.IsNullOrEmpty(styr))
                    {
                        styr += "\n";
                    }
                    styr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(rli.proList[i].Type, rli.proList[i].Value);
                }
                labPro.text = styr;
            }
        }
    }

    private void EquipRune()
    {
        MSGC2S_RUNE_EQUIP req = new MSGC2S_RUNE_EQUIP();
        req.id = curRuneID;
        // The position byte comes from UIMyTotem.CurSelectPos, so that value must already hold the
        // chosen totem slot when the request is built.
        req.pos = (byte)UIMyTotem.CurSelectPos;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
    }

    public void SetData(MyTotemRuneInfo runeInfo, int sType,int rIndex,bool canEquip)
    {
        InitComponent();
        this.RealIndex = rIndex;
        this.ThisCanEquip = canEquip;
        // Cleared before the null check so a slot hidden for null data keeps no earlier id for
        // OnClick to send.
        curRuneID = 0;
        if (runeInfo == null)
        {
            Hide();
            return;
        }
        setRuneBase(runeInfo);
        // The property tip is shown only when the rune cannot be equipped from this slot.
        objHaveProTip.SetActive(!canEquip);
        curShowType = sType;
        bool isEquip = UnitySingleton<PlayerManager>.Instance.MainPlayer.RuneIsEquipOnTotem(runeInfo.TotemRuneID);
        objIsEquip.SetActive(isEquip);
        gameObject.SetActive(true);
    }

    public void OnClick()
    {
        if (this.ThisCanEquip)
        {
            // Only a positive id is sent. 0 marks a slot with no rune.
            if (curRuneID > 0)
            {
                EquipRune();
            }
        }
    }

    public void RefreshData()
    {
        if (curRuneID != 0)
        {
            MyTotemRuneInfo mtinfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRuneByID(curRuneID);
        }
    }

    public void Hide()
    {
        curRuneID = 0;
        gameObject.SetActive(false);
    }
}
