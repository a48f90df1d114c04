/*
 * Drives the character equipment panel: it fills thirteen equipment slots, the name, level, VIP
 * and combat power labels, and a preview clone of the main player placed under a mount transform.
 * Show looks up the child widgets, then SetEquipData reads the main player and rebuilds the clone.
 * Other code changes the public static fields, and FixedUpdate checks them each physics step, so a
 * single changed slot updates only that slot and its model part while bRefreshUI redraws the whole
 * panel. The clone is destroyed on every rebuild and on Hide, so at most one preview exists per
 * panel.
 */
using UnityEngine;
using System.Text;

public class UIRoleEquip : MonoBehaviour
{
    /// <summary>
    /// One entry per equipment position, where position N is stored at index N - 1.
    /// </summary>
    private Item_Good[] itemEquip = new Item_Good[13];
    private bool bInit = false;

    public static bool bRefreshPowerValue = false;
    public static bool bRefreshUI = false;
    public static EQUIP_POS EquipPosChange = EQUIP_POS.EPOS_UNKNOW;
    private Transform tranModelPos = null;
    private Player pMainModel = null;
    private UILabel labFP = null;
    private GameObject objShowFashion = null;    //显示时装
    private UILabel labName;
    private UISprite sprVip;
    private UILabel labLvOcc;
    private UISprite iconLv;
    /// <summary>
    /// Looks up child widgets by fixed hierarchy paths and gives each slot item its 1-based
    /// position, so the scene must contain every named child.
    /// </summary>
    private void InitComponent()
    {
        if (bInit)
        { return; }

        labFP = transform.FindChild("Label_FP").GetComponent<UILabel>();
        tranModelPos = transform.FindChild("ModelPos/MPos");
        for (int i = 0; i < 13; i++)
        {
            itemEquip[i] = transform.FindChild("Items/Item_Eq" + (i + 1).ToString()).GetComponent<Item_Good>();
            itemEquip[i].Init(GoodsPosType.EquipUI, i + 1);
        }

        objShowFashion = transform.FindChild("ToggleFashion/Checkmark").gameObject;

        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labLvOcc = transform.FindChild("LabLvOcc").GetComponent<UILabel>();
        sprVip = transform.FindChild("sprVip").GetComponent<UISprite>();
        iconLv = transform.FindChild("LabIcon").GetComponent<UISprite>();
    }

    public void Show()
    {
        InitComponent();
        // The old clone is destroyed before SetEquipData builds a new one through ShowMainModel.
        ClearModel();
        SetEquipData();
        gameObject.SetActive(true);
    }
    public void Hide()
    {
        ClearModel();
        gameObject.SetActive(false);
    }
    private void SetEquipData()
    {
        Player me = PlayerManager.Instance.MainPlayer;
        labName.text = me.DisName;
        // Levels up to 370 show "Lv." plus the number and hide the level icon. Higher levels show
        // the Helper.SupremeLvNum value instead and set the level sprite.
        if (me.byLevel <= 370)
        {
            labLvOcc.text = "Lv." + me.byLevel.ToString() + "  " + Occupation.GetOccName(me.byOccupation, me.OccStage);
            iconLv.spriteName = string.Empty;
        }
        else
        {
            labLvOcc.text = new StringBuilder(Helper.SupremeLvNum(me.byLevel).ToString()).Append("  ")
                .Append(Occupation.GetOccName(me.byOccupation, me.OccStage)).ToString();
            iconLv.spriteName = "4zhuan_zhizun";
            // Puts the icon left of the centred level label: half its printed width plus a 7-unit
            // gap. For a width of 100, x = -33.2 - 57 = -90.2.
            iconLv.transform.localPosition = new Vector3(-33.2f - (labLvOcc.printedSize.x / 2 + 7), 224,0);
        }
        if (MyVip.vipLV > 0)
        {
            sprVip.enabled = true;
            // Builds the sprite name from the VIP level padded to two digits, so level 5 gives
            // "V05".
            sprVip.spriteName = new StringBuilder("V").Append(MyVip.vipLV.ToString("D2")).ToString();
            // Puts the VIP sprite to the right of the centred name. For a width of 80, x = -33.2 +
            // 47 = 13.8.
            sprVip.transform.localPosition = new Vector3(-33.2f + (labName.printedSize.x / 2 + 7), 255, 0);
        }
        else
        {
            sprVip.enabled = false;
        }
        // The fashion checkmark shows while hot key 7 is 0, which is the same test
        // RefreshFashionShow uses.
        objShowFashion.SetActive(me.HotKey[7] == 0);

        // Starts at the weapon position and runs through 13, so each value maps to array slot epos
        // - 1.
        for (EQUIP_POS epos = EQUIP_POS.EPOS_WEAPON; (int)epos <= 13; epos++)
        {
            if (me.HaveEquipByPos(epos))
            {
                itemEquip[(int)epos - 1].SetData(me.GetEquipment(epos));
            }
            else
            {
                itemEquip[(int)epos - 1].ShowEmpty();
            }
        }

        labFP.text = me.PowerValue.ToString();

        ShowMainModel();
        me = null;
    }

    /// <summary>
    /// Refreshes one slot and keeps the goods ID from before and after the refresh, so
    /// CheckChangeModel can swap only that part of the clone instead of rebuilding it.
    /// </summary>
    private void ChangeEquip(EQUIP_POS EPos)
    {
        int pos = (int)EPos;
        Player player = PlayerManager.Instance.MainPlayer;
        int nPreID = itemEquip[pos - 1].GetGoodsID();
        if (player.HaveEquipByPos(EPos))
        {
            itemEquip[pos - 1].SetData(player.GetEquipment(EPos));
        }
        else
        {
            itemEquip[pos - 1].ShowEmpty();
        }
        int nCurID = itemEquip[pos - 1].GetGoodsID();

        pMainModel.EquipQuick = player.GetCurEquip();

        // Asks the package window to redraw its current view, because an equipment change affects
        // it too.
        UI_Package.bRefreshCurShow = true;

        CheckChangeModel(nPreID, nCurID, EPos, player.byGender);
        player = null;
    }

    /// <summary>
    /// Turns goods IDs into model IDs. A weapon uses its weapon model and other positions use the
    /// gender-specific model. An ID of 0 or less, meaning an empty slot, stays model 0.
    /// </summary>
    private void CheckChangeModel(int preID, int curID, EQUIP_POS epos, byte sex)
    {
        int nCurModelID = 0;
        int nPreModelID = 0;
        if (curID > 0)
        {
            nCurModelID = (epos == EQUIP_POS.EPOS_WEAPON ? GoodsManager.Instance.GetWeaponModelID(curID) : GoodsManager.Instance.GetModelIDBySex(curID, sex));
        }
        if (preID > 0)
        {
            nPreModelID = (epos == EQUIP_POS.EPOS_WEAPON ? GoodsManager.Instance.GetWeaponModelID(preID) : GoodsManager.Instance.GetModelIDBySex(preID, sex));
        }

        if (pMainModel != null)
        {
            pMainModel.SetModelChange(nPreModelID, nCurModelID, epos);
        }
    }

    //装备模型重载
    private void ShowMainModel()
    {
        ClearModel();
        // The global create type is set before the clone is created, so the clone is built as a
        // normal-use model.
        Global.MainCreateType = CreateType.NormalUse;
        pMainModel = PlayerManager.Instance.CreateMainPlayerClone(777, RoleState.STATE_PEACE, false, ModelSpecialType.Type_UIRole);
        OnModelCraeteEnd();
    }
    private void ClearModel()
    {
        if (pMainModel != null)
        {
            GameObject.DestroyObject(pMainModel.gameObject);
            pMainModel = null;
        }
    }

    /// <summary>
    /// Puts the clone under the mount with unit scale and zero offset and resets the mount
    /// rotation. It then adds a render-queue component with offset 1.
    /// </summary>
    private void OnModelCraeteEnd()
    {
        pMainModel.transform.parent = tranModelPos;
        pMainModel.gameObject.SetActive(true);
        pMainModel.name = "UI_001";
        pMainModel.transform.localScale = Vector3.one;
        pMainModel.transform.localPosition = Vector3.zero;
        tranModelPos.localRotation = Quaternion.identity;
        SZUIRenderQueueToWidget szq = pMainModel.gameObject.AddComponent<SZUIRenderQueueToWidget>();
        szq.renderoffset = 1;
        szq.CHangeWIthNew();
    }

    /// <summary>
    /// Sends the inverted value of hot key 7 to the server without changing local state: 1 becomes
    /// 0, and any other value becomes 1. The display changes later, when refreshFashion is raised.
    /// </summary>
    public void ChangeMyFashionShow()
    {
        uint now = PlayerManager.Instance.MainPlayer.HotKey[7];
        byte bhotkey = 7;
        uint val = now == 1 ? 0 : (uint)1;
        PlayerManager.SendSetKey(bhotkey, val);
    }
    public static bool refreshFashion = false;
    void RefreshFashionShow()
    {
        // Copies hot key 7 onto the clone so it redraws with the same fashion setting, including
        // its weapon part.
        objShowFashion.SetActive(PlayerManager.Instance.MainPlayer.HotKey[7] == 0);

        if (pMainModel != null)
        {
            pMainModel.HotKey[7] = PlayerManager.Instance.MainPlayer.HotKey[7];
            pMainModel.SetUpdateModel();
            pMainModel.SetModelShowUpdate(EQUIP_POS.EPOS_WEAPON);
        }
    }

    /// <summary>
    /// Flags are cleared before their work runs. The slot change is handled before the full
    /// refresh, so if both are pending, SetEquipData overwrites the whole panel last.
    /// </summary>
    void FixedUpdate()
    {
        if (bRefreshPowerValue)
        {
            bRefreshPowerValue = false;
            labFP.text = PlayerManager.Instance.MainPlayer.PowerValue.ToString();
        }

        if (refreshFashion)
        {
            refreshFashion = false;
            RefreshFashionShow();
        }

        // Any pending position above zero is handled once and then reset to EPOS_UNKNOW.
        if (EquipPosChange > 0)
        {
            ChangeEquip(EquipPosChange);
            EquipPosChange = EQUIP_POS.EPOS_UNKNOW;
        }

        if (bRefreshUI)
        {
            bRefreshUI = false;
            SetEquipData();
        }
    }

    /// <summary>
    /// Maps button names to activation windows. Names that are not listed are ignored.
    /// </summary>
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "btnUpgrade":
                {
                    UIActivate.Open(EActivateType.Upgrade);
                    break;
                }
            case "btnStar":
                {
                    UIActivate.Open(EActivateType.Star);
                    break;
                }
            case "btnStone":
                {
                    UIActivate.Open(EActivateType.Stone);
                    break;
                }
            case "btnEnchant":
                {
                    UIActivate.Open(EActivateType.Enchant);
                    break;
                }
            case "btnPolish":
                {
                    UIActivate.Open(EActivateType.Polish);
                    break;
                }
        }
    }
}
