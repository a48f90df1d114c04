/*
 * Shows one requirement of an elder command and whether the player meets it, using a tick or cross
 * sprite. SetData branches on the type: 13 and 14 check the weapon or armor upgrade level, and 15
 * checks GenieLevel. Types below 13 treat myValue as a goods index and compare it with the item
 * equipped in that good's slot. ClickEquip opens the goods tip only for types 3 to 12 with a
 * nonzero goods index.
 */
using UnityEngine;

public class Item_ElderPNR : MonoBehaviour {

    UILabel labDesc;
    UILabel labInfo;
    UISprite sprReach;
    bool bCanClick = false;
    uint goodsIndex = 0;

    bool bInit = false;

    void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        labDesc = transform.FindChild("LabDesc").GetComponent<UILabel>();
        labInfo = transform.FindChild("LabInfo").GetComponent<UILabel>();
        sprReach = transform.FindChild("sprReach").GetComponent<UISprite>();
    }

    public void SetData(ElderCommandInfo eci)
    {
        InitComponent();

        labDesc.text = UnitySingleton<DataManager>.Instance.GetString(eci.DescID);
        // Types 3 to 12 are clickable; types below 3 and from 13 upward are not.
        bCanClick = (eci.Type < 13 && eci.Type >=3) ? true : false;
        // Types above 15 match no case, leaving bReach false (a cross) and labInfo unchanged.
        if (eci.Type >= 13)
        {
            bool bReach = false;

            switch (eci.Type)
            {
                case 13:
                    bReach = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyWeaponEquipIsUpgradeLevel(eci.myValue);
                    labInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500138), eci.myValue);
                    break;
                case 14:
                    bReach = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyArmorEquipIsUpgradeLevel(eci.myValue);
                    labInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500138), eci.myValue);
                    break;
                case 15:
                    //altar
                    bReach = UnitySingleton<PlayerManager>.Instance.MainPlayer.GenieLevel >= eci.myValue;
                    labInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500139), eci.myValue);
                    break;
            }

            sprReach.spriteName = bReach ? "duigou" : "duicha";
        }
        else
        {
            // Stored for every type below 13, but ClickEquip also requires bCanClick.
            goodsIndex =(uint)eci.myValue;
            GoodsData good = UnitySingleton<GoodsManager>.Instance.GetGoods(eci.myValue);
            if (good != null)
            {
                labInfo.text = "[u]"+good.GetName(true) + "[/u]";
                Goods gs = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment(good.EquipPos);
                if (gs != null)
                {
                    GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(gs.OrgName);
                    // Reached only when the equipped item has both step level and quality at least
                    // those of the listed good. Step 3 quality 2 against a listed step 3 quality 3
                    // gives a cross.
                    bool bequal = gd.StepLv >= good.StepLv && gd.Quality >= good.Quality;
                    sprReach.spriteName = bequal ? "duigou" : "duicha";
                }
                else
                {
                    sprReach.spriteName =  "duicha";
                }

            }
        }
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ClickEquip()
    {
        if (bCanClick && goodsIndex > 0)
        {
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(UnitySingleton<GoodsManager>.Instance.GetGoods((int)goodsIndex), GoodsPosType.OtherDefault, null);
        }
    }
}
