/*
 * Shows a step-up window that compares a PeiShi goods item in the player's bag with the template
 * it becomes at the next step, and lists the material the step needs. Callers set
 * CurrWantStepUpGoodsID before Show. GetGoods resolves that ID into currGs and currGd, and Show
 * hides the window and stops if any lookup fails. ShowCurrGs must run before ShowUpGs, because it
 * fills lgdAddType, which limits the next-step legend column. ShowUpGoods sets enough, which the
 * up button reads before it sends the step request to the server.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPeiShiStepUp : UIWindow
{
    // static
    public static uint CurrWantStepUpGoodsID;

    /// <summary>
    /// Lowest attribute type listed as a normal attribute. Types above EGAP_UPGRADE_LEVEL are
    /// skipped as well.
    /// </summary>
    const int ADDON_PRO_BASE = 2000;

    // component
    bool bInit = false;
    Item_Good Befor_Goods;
    UILabel Befor_LabName;
    UILabel Befor_LabScore;
    UILabel Befor_LabStep;
    UILabel Befor_LabBefoNom;
    UILabel Befor_LabBefoSpe;
    Item_Good After_Goods;
    UILabel After_LabName;
    UILabel After_LabScore;
    UILabel After_LabStep;
    UILabel After_LabBefoNom;
    UILabel After_LabBefoSpe;
    Item_Good upGoods;
    UILabel labUpGoodsNum;

    Goods currGs;
    GoodsData currGd;
    /// <summary>
    /// Legend types in the order they appear in the before column. Each ShowCurrGs rebuilds the
    /// list and ShowUpGs reads it.
    /// </summary>
    List<int> lgdAddType = new List<int>();
    // var
    int enough = -1;
    public static void ClearData()
    {
        CurrWantStepUpGoodsID = 0;
    }
    void Init()
    {
        if (bInit)
            return;
        bInit = true;

        Transform tranBefor = transform.FindChild("BeforInfo");
        Transform tranAfter = transform.FindChild("AfterInfo");

        Befor_Goods = tranBefor.FindChild("Goods").GetComponent<Item_Good>();
        Befor_Goods.Init(GoodsPosType.OtherDefault, false);
        After_Goods = tranAfter.FindChild("Goods").GetComponent<Item_Good>();
        After_Goods.Init(GoodsPosType.OtherDefault, false);

        Befor_LabName = tranBefor.FindChild("Lab_Name").GetComponent<UILabel>();
        Befor_LabScore = tranBefor.FindChild("Lab_Score").GetComponent<UILabel>();
        Befor_LabStep = tranBefor.FindChild("Lab_Step").GetComponent<UILabel>();
        Befor_LabBefoNom = tranBefor.FindChild("Lab_BefoNom").GetComponent<UILabel>();
        Befor_LabBefoSpe = tranBefor.FindChild("Lab_BefoSpe").GetComponent<UILabel>();
        After_LabName = tranAfter.FindChild("Lab_Name").GetComponent<UILabel>();
        After_LabScore = tranAfter.FindChild("Lab_Score").GetComponent<UILabel>();
        After_LabStep = tranAfter.FindChild("Lab_Step").GetComponent<UILabel>();
        After_LabBefoNom = tranAfter.FindChild("Lab_BefoNom").GetComponent<UILabel>();
        After_LabBefoSpe = tranAfter.FindChild("Lab_BefoSpe").GetComponent<UILabel>();

        upGoods = transform.FindChild("NeedGoods").GetComponent<Item_Good>();

        labUpGoodsNum = transform.FindChild("Lab_UpGoodsNum").GetComponent<UILabel>();
    }
    public override void Show()
    {
        Init();

        // Returns before base.Show when GetGoods fails, so an invalid target never becomes
        // visible.
        if (!GetGoods())
            return;

        ShowCurrGs();

        ShowUpGs();

        ShowUpGoods();

        base.Show();
    }

    bool GetGoods()
    {
        // The ID is a uint, so this test only catches zero.
        if (CurrWantStepUpGoodsID <= 0)
        {// 没有目标物品
            Hide();
            return false;
        }
        currGs = PlayerManager.GetMainPlayerGoods(CurrWantStepUpGoodsID);
        if (null == currGs)
        {// 物品信息错误
            Hide();
            return false;
        }
        currGd = UnitySingleton<GoodsManager>.Instance.GetGoods(currGs.GoodIndex);
        if (currGd == null)
        {
            Hide();
            return false;
        }
        return true;
    }
    void ShowCurrGs()
    {
        Befor_Goods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(currGs.GoodIndex), 0);

        // The before column reads quality from the item instance, not from its template.
        int quality = currGs.GetAddValue(EGOODS_ADDON_PRO.EGAP_QUALITY);

        Befor_LabName.text = UnitySingleton<GoodsManager>.Instance.GetGoods(currGs.GoodIndex).GetNameWithColor(quality);
        Befor_LabScore.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532108), currGd.BaseScore);
        Befor_LabStep.text = currGd.GetGoodsPeiShiPosName() + string.Format(UnitySingleton<DataManager>.Instance.GetString(101422), currGd.StepLv);

        string strNom = string.Empty;
        List<PropertyBase> nomAttr = currGd.addInfo;

        for (int i = 0; i < nomAttr.Count; i++)
        {
            // Keeps types from ADDON_PRO_BASE up to EGAP_UPGRADE_LEVEL inclusive; the next test
            // then drops speed and smash.
            if (nomAttr[i].Type > (int)EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL ||
                nomAttr[i].Type < ADDON_PRO_BASE)
            {   // 无关属性
                continue;
            }
            if (nomAttr[i].Type == (int)EGOODS_ADDON_PRO.EGAP_SPEEDMONENT ||
                nomAttr[i].Type == (int)EGOODS_ADDON_PRO.EGAP_SMASH)
            {
                continue;
            }
            string tempStr = string.Empty;
            int currEnp = currGs.GetAddValue((EGOODS_ADDON_PRO)nomAttr[i].Type);
            // The shown value is the template value plus what this item carries for the same type;
            // for example, 50 base plus 12 gives 62.
            tempStr = UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(nomAttr[i].Type, nomAttr[i].Value + currEnp);
            // Types with no format string are left out. The newline goes in only between entries,
            // so the text has no leading or trailing break.
            if (string.IsNullOrEmpty(tempStr))
            {
                continue;
            }
            if (!string.IsNullOrEmpty(strNom))
            {
                strNom += "\n";
            }
            strNom += tempStr;
        }
        Befor_LabBefoNom.text = strNom;


        string strSpe = string.Empty;
        lgdAddType.Clear();
        List<PropertyBase> speAttr = currGs.LegendProList;

        for (int i = 0; i < speAttr.Count; ++i)
        {
            // Only entries 0 to 2 are considered; later legend entries are skipped even when their
            // type is in range.
            if (i > 2)
                continue;
            if (speAttr[i].Type < (int)EGOODS_ADDON_PRO.EGAP_LEGEND_CONST ||
                speAttr[i].Type > (int)EGOODS_ADDON_PRO.EGAP_SETLEGEND3)
            {
                continue;
            }
            if (!string.IsNullOrEmpty(strSpe))
            {
                strSpe += "\n";
            }
            // Recorded in display order, so the after column lists the matching next-step legends
            // in the same order.
            lgdAddType.Add(speAttr[i].Type);
            // Stored values are divided by 10 for display, so 125 shows as 12.5.
            strSpe += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(speAttr[i].Type, speAttr[i].Value / 10f);
        }
        Befor_LabBefoSpe.text = strSpe;
    }

    void ShowUpGs()
    {
        // StepUpTarget is the goods index of the next step's template.
        GoodsData nextGd = UnitySingleton<GoodsManager>.Instance.GetGoods(currGd.StepUpTarget);
        if (nextGd == null)
        {
            // On failure, the after column keeps whatever an earlier Show put there.
            Debug.LogError("升阶信息错误，找不到下一阶配饰道具");
            return;
        }
        After_Goods.SetData(nextGd, 0);
        // Uses template quality, because the next-step item does not exist yet.
        int quality = nextGd.Quality;

        After_LabName.text = nextGd.GetNameWithColor(quality);
        After_LabScore.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532108), nextGd.BaseScore);
        After_LabStep.text = nextGd.GetGoodsPeiShiPosName() + string.Format(UnitySingleton<DataManager>.Instance.GetString(101422), nextGd.StepLv);

        List<PropertyBase> propertyList = new List<PropertyBase>();
        propertyList = nextGd.addInfo;
        string stringAttribute = string.Empty;
        for (int i = 0; i < propertyList.Count; i++)
        {
            if (propertyList[i].Type > (int)EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL ||
               propertyList[i].Type < ADDON_PRO_BASE)
            {
                continue;
            }
            if (propertyList[i].Type == (int)EGOODS_ADDON_PRO.EGAP_SPEEDMONENT ||
               propertyList[i].Type == (int)EGOODS_ADDON_PRO.EGAP_SMASH)
            {
                continue;
            }
            string stringProUnit = string.Empty;
            // ATK is formatted from both Value and Value2, and every other type from Value alone.
            // These are template values with no instance bonus added.
            if(propertyList[i].Type == (int)(EGOODS_ADDON_PRO.EGAP_ATK))
            {
                stringProUnit = UnitySingleton<DataManager>.Instance.GetATKAddtionProString(":",propertyList[i].Value,propertyList[i].Value2);
            }
            else
            {
                stringProUnit = UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(propertyList[i].Type, propertyList[i].Value);
            }
            if (string.IsNullOrEmpty(stringProUnit))
            {
                continue;
            }
            if (!string.IsNullOrEmpty(stringAttribute))
            {
                stringAttribute += "\n";
            }
            stringAttribute += stringProUnit;
        }
        After_LabBefoNom.text = stringAttribute;

        

        // Next-step legends come from the target template's quality, ornament type and step level.
        List<PropertyBase> tempPropertyList = UnitySingleton<DataManager>.Instance.GetPeiShiLegendPropertyList(nextGd.Quality, nextGd.OrnamentType, nextGd.StepLv);
        Dictionary<int, string> nextLegendList = new Dictionary<int, string>();

        for (int i = 0; i < tempPropertyList.Count; i++)
        {
            if (tempPropertyList[i].Type < (int)EGOODS_ADDON_PRO.EGAP_LEGEND_CONST ||
                tempPropertyList[i].Type > (int)EGOODS_ADDON_PRO.EGAP_SETLEGEND3)
            {
                continue;
            }
            // Dictionary.Add throws on a repeated key, so the list must hold each legend type only
            // once.
            nextLegendList.Add(tempPropertyList[i].Type,UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(tempPropertyList[i].Type,tempPropertyList[i].Value/10f));
        }

        string stringLegend = string.Empty;
        // 显示后面的
        for (int i = 0;i < lgdAddType.Count;i++)
        {
            if (!nextLegendList.ContainsKey(lgdAddType[i]))
            {
                continue;
            }
            if (!string.IsNullOrEmpty(stringLegend))
            {
                stringLegend += "\n";
            }
            stringLegend += nextLegendList[lgdAddType[i]];
        }
        After_LabBefoSpe.text = stringLegend;
    }
    void ShowUpGoods()
    {
        // Reset first, so every early return below leaves the up button inert.
        enough = -1;
        PeiSRankUp prup = UnitySingleton<DataManager>.Instance.GetPeiSRankUpInfoByID(currGd.StepLv);
        if (prup == null)
        {
            upGoods.gameObject.SetActive(false);
            labUpGoodsNum.text =string.Empty;
            return;
        }
        // A goods index of 0 means the step needs no material, and enough stays -1 in that case
        // too.
        if (prup.GoodsIndex == 0)
        {
            upGoods.gameObject.SetActive(false);
            labUpGoodsNum.text = string.Empty;
            return;
        }
        upGoods.gameObject.SetActive(true);
        upGoods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(prup.GoodsIndex), 0);
        uint havNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(prup.GoodsIndex);
        // When 5 are needed and 3 are held, enough stores the material index and the label reads a
        // red 3/5. With 5 or more held, it stores 0 and the count turns green.
        enough = (havNum < prup.GoodsCount) ? prup.GoodsIndex : 0;
        string stringNeedNum = (havNum < prup.GoodsCount) ? MyColor.SetColor(havNum.ToString(), EMyColor.Red) : MyColor.SetColor(havNum.ToString(), EMyColor.Green);
        labUpGoodsNum.text = stringNeedNum + "/" + prup.GoodsCount;
    }

    public override void Hide()
    {
        // Binds components even when Hide comes before any Show.
        Init();

        // With the target cleared, a later Show without a new ID hides the window again.
        CurrWantStepUpGoodsID = 0;
        base.Hide();
    }
    public void _OnClick(string btnName)
    {
        MSGC2S_ORNAMENT_STEP msg;

        switch (btnName)
        {
            case "Btn_Up":
                {
                    // Covers both an unresolved requirement and a step with no material.
                    if (enough == -1)
                    {   // 还没找到
                        return;
                    }
                    if (enough == 0)
                    {
                        msg = new MSGC2S_ORNAMENT_STEP();
                        if (null == currGs)
                        {
                            return;
                        }
                        // The request carries only the ID of the item being stepped up.
                        msg.nMainGoodsID = currGs.ID;
                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                    }
                    else
                    {
                        // For a shortfall, the tip is given the missing material's goods index.
                        UnitySingleton<UIManager>.Instance.ShowNoGoodTip(enough, 0);
                    }
                }
                break;
            case "Btn_Close":
                {
                    Hide();
                }
                break;
        }
    }

    void FixedUpdate()
    {
    }
}
