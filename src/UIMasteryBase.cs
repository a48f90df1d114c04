/*
 * Two row components of the mastery window. Item_zjSX shows one mastery property for an equipment
 * type and level: it grays and locks the property while the level's class is below the property's
 * required class, shows a state text when the player's MiracleIslandMumber value is below the
 * property's limit, and plays a particle effect when the level index matches the property's effect
 * id. Item_zjZB shows one piece of equipment with its upgrade and mastery levels, a selection mark
 * and a red dot. Clicking an Item_zjZB records its equipment id and type in UIMastery's static
 * wantShowEquipID and wantShowItemID.
 */
using UnityEngine;

public class Item_zjSX : MonoBehaviour
{
    bool bInit = false;
    UILabel labName;
    UILabel labPro;
    GameObject objLock;
    UILabel labState;
    ParticleSystem objEf;
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labName = transform.FindChild("Lab_n").GetComponent<UILabel>();
        labPro = transform.FindChild("Lab_s").GetComponent<UILabel>();
        objLock = transform.FindChild("obj_Lock").gameObject;
        labState = objLock.transform.FindChild("Lab_state").GetComponent<UILabel>();
        objEf = transform.FindChild("shantiao").GetComponent<ParticleSystem>();
    }

    public void SetData(ZhuanJingSP info, int lv, int type)
    {
        Init();

        // The state text appears only when ndLan is positive and ndLimit exceeds the player's
        // MiracleIslandMumber int data.
        if (info.ndLan > 0 && info.ndLimit > UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MiracleIslandMumber"))
        {
            labState.text = UnitySingleton<DataManager>.Instance.GetString(info.ndLan);
        }
        else
        {
            labState.text = string.Empty;
        }

        ZhuanJingType zjt = UnitySingleton<DataManager>.Instance.GetOneZJTypeByType(type);
        ZhuanJingLevel zjl = zjt.GetZJLvInfoBylv(lv);

        // A property counts as reached when the level's class is at least info.zjCs; below that it
        // is gray and the lock overlay is shown.
        if (zjl.zjClass < info.zjCs)
        {
            labPro.text = string.Format(MyColor.SetColor(UnitySingleton<DataManager>.Instance.GetString(info.ProLan), EMyColor.GRAY));
        }
        else
        {
            labPro.text = string.Format(MyColor.SetColor(UnitySingleton<DataManager>.Instance.GetString(info.ProLan), EMyColor.Green));
        }

        labName.text = UnitySingleton<DataManager>.Instance.GetString(info.lvLan);
        objLock.SetActive(zjl.zjClass < info.zjCs);

        // The effect object is active only while the row's local y lies from -385 to 0 inclusive:
        // y = -100 keeps it, y = 10 or y = -400 hides it.
        if (transform.localPosition.y > 0 || transform.localPosition.y < -385)
        {
            objEf.gameObject.SetActive(false);
        }
        else
        {
            objEf.gameObject.SetActive(true);
        }

        // The effect is played only on the row whose effect id equals the current level's index.
        if (zjl.index == info.effID)
        {
            objEf.Play();            
        }
        gameObject.SetActive(true);
    }

    #region function called
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    #endregion
}

public class Item_zjZB : MonoBehaviour
{
    bool bInit = false;
    Item_Good curEquip;
    UILabel curName;
    UILabel labLv;
    GameObject checkThis;
    GameObject objRed;
    Goods gds;
    int curGoodID;
    int equipPos;
    void Init()
    {
        if (bInit)
        {            
            return;
        }
        bInit = true;
        curEquip = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        curName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labLv = transform.FindChild("Lab_lv").GetComponent<UILabel>();
        checkThis = transform.FindChild("Select").gameObject;
        objRed = transform.FindChild("spr_Red").gameObject;
    }

    public void SetData(Goods good, bool isShowRed)
    {
        Init();
        // The template is looked up by GoodIndex; if none exists the row returns before being
        // activated.
        GoodsData egd = new GoodsData();
        gds = good;
        curGoodID = (int)good.ID;
        egd = UnitySingleton<GoodsManager>.Instance.GetGoods(good.GoodIndex);
        if (egd == null)
        {
            return;
        }
        equipPos = egd.EquipType;
        curEquip.SetData(good);
        curName.text = egd.GetName(true);
        // A positive upgrade level is appended to the name, e.g. level 3 gives "Name +3".
        int r = good.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL);
        if (r > 0)
        {
            curName.text += " +" + r;
        }

        // The equipment type selects the mastery table; without a table or a level entry the row
        // returns before the level label, the red dot and activation.
        ZhuanJingType zjType = UnitySingleton<DataManager>.Instance.GetOneZJTypeByType(equipPos);

        if (zjType == null)
        {
            return;
        }

        int curLv = good.GetAddValue(EGOODS_ADDON_PRO.EGAP_SPEC_LEVEL);
        ZhuanJingLevel curZjl = zjType.GetZJLvInfoBylv(curLv);

        if (curZjl == null)
        {
            return;
        }
        // The level label is the cLanID text formatted with the 900267 text, which is itself
        // formatted with the level number.
        labLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(curZjl.cLanID), string.Format(UnitySingleton<DataManager>.Instance.GetString(900267), curZjl.lv));
        // The selection mark is on only when this row's equipment id equals UIMastery.curEquipID.
        SetCheck(UIMastery.curEquipID);

        objRed.SetActive(isShowRed);
        gameObject.SetActive(true);
    }

    public void OnClick()
    {
        // A click on the already selected equipment, or on a row whose goods had no id, records
        // nothing.
        if (curGoodID > 0)
        {
            if (curGoodID == UIMastery.curEquipID)
            {
                return;
            }
            UIMastery.wantShowEquipID = curGoodID;
            UIMastery.wantShowItemID = equipPos;            
        }
    }

    /// <summary>
    /// Does nothing before Init has run, so rows not yet set up ignore selection changes.
    /// </summary>
    public void SetCheck(int ID)
    {
        if (bInit)
        {
            checkThis.SetActive(curGoodID == ID);
        }
    }

    public void SetRedShow()
    {
        // Matches entries by Goods reference and takes the red-dot flag from every match in
        // UIMastery.showList.
        for (int i = 0; i < UIMastery.showList.Count; ++i)
        {
            if (UIMastery.showList[i].good == gds)
            {
                objRed.SetActive(UIMastery.showList[i].redtip);
            }
        }
    }

    public void SetInfo(Goods good, bool isShowRed)
    {
        // Updates only the row already holding this Goods instance, matched by reference. A row
        // not yet set up is skipped.
        if (!bInit || good != gds)
        {
            return;
        }

        ZhuanJingType zjType = UnitySingleton<DataManager>.Instance.GetOneZJTypeByType(equipPos);

        if (zjType == null)
        {
            return;
        }
        int curLv = good.GetAddValue(EGOODS_ADDON_PRO.EGAP_SPEC_LEVEL);
        ZhuanJingLevel curZjl = zjType.GetZJLvInfoBylv(curLv);
        if (curZjl == null)
        {
            return;
        }
        labLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(curZjl.cLanID), string.Format(UnitySingleton<DataManager>.Instance.GetString(900267), curZjl.lv));

        // In addition, the red dot needs the level's barrier to be no higher than the player's
        // MiracleIslandMumber int data.
        objRed.SetActive(isShowRed && !(curZjl.barrier > UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MiracleIslandMumber")));
    }

    #region function called
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    #endregion
}
