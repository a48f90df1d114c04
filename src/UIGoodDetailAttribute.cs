/*
 * Builds the attribute blocks of an item detail view. Each block fills one label from goods data
 * and shows its own GameObject only when it has text to show. Most blocks use a bInit guard before
 * looking up their child widgets. Text is built line by line with "\n" separators, and the format
 * strings come from DataManager by property type or by string id. After the text is set, several
 * blocks call NGUITools.UpdateWidgetCollider so the collider matches the new label size. Item_GIP
 * packs the open gem holes into six fixed slot widgets, and Item_GIP_BS draws each slot as locked,
 * empty or inlaid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 武器附魔文本
/// </summary>
public class Item_GAP : MonoBehaviour
{
    private UILabel lab_Process;
    private UILabel lab_GP;
    private UISlider sliZJ;

    private bool bInit = false;

    /// <summary>
    /// Looks up the child widgets; bInit makes any later call return at once.
    /// </summary>
    private void InitCompent()
    {
        if (bInit)
            return;

        bInit = true;

        lab_Process = transform.FindChild("LabProV").GetComponent<UILabel>();
        lab_GP = transform.FindChild("LabPro").GetComponent<UILabel>();
        sliZJ = transform.FindChild("ProgressAdd").GetComponent<UISlider>();
    }

    public void SetData(int appLV, int appMaxLv, int appID)
    {
        InitCompent();
        Hide();
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}

/// <summary>
/// 基础属性
/// </summary>
public class Item_GBP : MonoBehaviour
{
    private UILabel labpro_;
    private UILabel labpro;
    private bool bInit = false;

    private void InitCompent()
    {
        if (bInit)
            return;
        bInit = true;

        labpro_ = transform.FindChild("_Lab").GetComponent<UILabel>();
        labpro = transform.FindChild("LabPro").GetComponent<UILabel>();
    }

    /// <summary>
    /// Builds the text from table values only, ignoring any upgrade on an item instance. When
    /// therion is 1, only types 2720 to 2750 are kept. Otherwise, types 2000 to 2020 are kept,
    /// except 2006 and 2007. Entries whose formatted text is empty are dropped, so they leave no
    /// blank lines.
    /// </summary>
    private void SetDataByNoUpgrade(List<PropertyBase> addInfo, int specialDesc, int therion = 0)
    {
        string allStr = "";
        if (therion == 1) // 精灵只需要双攻属性
        {
            for (int i = 0; i < addInfo.Count; i++)
            {
                // Both bounds are inclusive: 2720 and 2750 are kept, while 2719 and 2751 are
                // skipped.
                if (addInfo[i].Type > 2750 || addInfo[i].Type < 2720)
                    continue;
                string valueStr = "";

                valueStr = UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(addInfo[i].Type, addInfo[i].Value);

                if (string.IsNullOrEmpty(valueStr))
                    continue;
                // The separator goes only between entries, so the text never starts with a newline
                // from this loop.
                if (!string.IsNullOrEmpty(allStr))
                    allStr += "\n";
                allStr += valueStr;
            }
            if (specialDesc > 0)
                allStr += "\n" + UnitySingleton<DataManager>.Instance.GetString(specialDesc);
        }
        else //非精灵
        {
            for (int i = 0; i < addInfo.Count; i++)
            {
                if (addInfo[i].Type > 2020 || addInfo[i].Type < 2000)
                    continue;
                if (addInfo[i].Type == 2006 || addInfo[i].Type == 2007)
                    continue;
                string valueStr = "";
                // Type 2001 is the attack entry. It is formatted as a pair from Value and Value2
                // instead of a single value.
                if (addInfo[i].Type == 2001)
                {
                    valueStr = UnitySingleton<DataManager>.Instance.GetATKAddtionProString(":", addInfo[i].Value, addInfo[i].Value2);
                }
                else
                {
                    valueStr = UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(addInfo[i].Type, addInfo[i].Value);
                }

                if (string.IsNullOrEmpty(valueStr))
                    continue;
                if (!string.IsNullOrEmpty(allStr))
                    allStr += "\n";
                allStr += valueStr;
            }
            if (specialDesc > 0)
                allStr += "\n" + UnitySingleton<DataManager>.Instance.GetString(specialDesc);
        }


        labpro.text = allStr;
        // An item with no matching entries hides the whole block. The collider is then resized to
        // fit the new text.
        gameObject.SetActive(!string.IsNullOrEmpty(allStr));

        NGUITools.UpdateWidgetCollider(gameObject, true);
    }

    /// <summary>
    /// Needs at least one of gs or gd. When only gs is given, the template is looked up by its
    /// OrgName. Speed always comes from the template. Without an instance, HP and raise rate are
    /// shown as initial and maximum ranges. With an instance, its current values are shown beside
    /// those ranges. Returns without touching the label when the template has no wing refine info.
    /// </summary>
    public void ShowWingInfo(Goods gs, GoodsData gd)
    {
        if (gs == null && gd == null)
            return;
        if (gd == null)
            gd = UnitySingleton<GoodsManager>.Instance.GetGoods(gs.OrgName);
        WingRefineInfo refInfo = UnitySingleton<DataManager>.Instance.GetWingRefineInfo(gd.GoodIndex);
        if (refInfo == null)
            return;
        string str = "";
        int speed = gd.GetAddValue(EGOODS_ADDON_PRO.EGAP_WING_SPEED);
        str += string.Format(UnitySingleton<DataManager>.Instance.GetString(501712), speed) + "\n";
        if (gs == null)
        {
            str += string.Format(UnitySingleton<DataManager>.Instance.GetString(501710), refInfo.InitHp, refInfo.MaxHP) + "\n";
            // Rates are stored in hundredths, so 1250 is shown as 12.5.
            str += string.Format(UnitySingleton<DataManager>.Instance.GetString(501711), refInfo.InitRaiseRate / 100f, refInfo.MaxRaiseRate / 100f) + "\n";
        }
        else
        {
            int curHp = gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_WING_HP);
            int curRate = gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_WING_RAISERATE);
            str += string.Format(UnitySingleton<DataManager>.Instance.GetString(501714), curHp, refInfo.InitHp, refInfo.MaxHP) + "\n";
            str += string.Format(UnitySingleton<DataManager>.Instance.GetString(501715), curRate / 100f, refInfo.InitRaiseRate / 100f, refInfo.MaxRaiseRate / 100f) + "\n";
        }
        str += UnitySingleton<DataManager>.Instance.GetString(501713);

        labpro.text = str;
        // The speed line always adds text, so once refine info is found the block is always shown.
        gameObject.SetActive(!string.IsNullOrEmpty(str));
        NGUITools.UpdateWidgetCollider(gameObject, true);
    }

    /// <summary>
    /// Falls back to the table-only text when no upgrade view is wanted, when there is no instance,
    /// or when the instance's OrgName has no GoodsData. Otherwise it keeps the same type filter.
    /// Ornaments show the table value plus the instance's own value. Other goods show the table
    /// value, with an extra suffix from string 501107 when the instance has a positive bonus.
    /// </summary>
    public void SetData(Goods gs, List<PropertyBase> addInfo, bool bShowUpgrade, int specialDesc, int therion = 0)
    {
        InitCompent();

        if (!bShowUpgrade || gs == null)
        {
            SetDataByNoUpgrade(addInfo, specialDesc, therion);
            return;
        }

        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(gs.OrgName);
        if (gd == null)
        {
            SetDataByNoUpgrade(addInfo, specialDesc, therion);
            return;
        }


        string allStr = "";
        for (int i = 0; i < addInfo.Count; i++)
        {
            if (addInfo[i].Type > 2020 || addInfo[i].Type < 2000)
                continue;
            if (addInfo[i].Type == 2006 || addInfo[i].Type == 2007)
                continue;
            string valueStr = "";

            if (gd.Type == GOODS_TYPE.GT_ORNAMENT)
            {
                int curValue = gs.GetAddValue((EGOODS_ADDON_PRO)addInfo[i].Type);
                // Example: a table Value of 100 and an instance value of 30 are formatted as 130.
                valueStr = UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(addInfo[i].Type, addInfo[i].Value + curValue);
            }
            else
            {
                if (2001 == addInfo[i].Type)
                {
                    valueStr = UnitySingleton<DataManager>.Instance.GetATKAddtionProString(":", addInfo[i].Value, addInfo[i].Value2);
                }
                else
                {
                    valueStr = UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(addInfo[i].Type, addInfo[i].Value);
                }
                EGOODS_ADDON_PRO addOnPro = (EGOODS_ADDON_PRO)addInfo[i].Type;
                // For the client attack entry, the bonus is read from EGAP_BASE_MIN_ATK instead of
                // from the entry's own type.
                if (addOnPro == EGOODS_ADDON_PRO.EGAP_BASE_ATK_ADD_CLIENT)
                {
                    addOnPro = EGOODS_ADDON_PRO.EGAP_BASE_MIN_ATK;
                }
                int value = gs.GetAddValue(addOnPro);
                // A zero or negative bonus adds no suffix, so unupgraded items show only the table
                // value.
                if (value > 0)
                {
                    valueStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(501107), value);
                }
            }

            if (string.IsNullOrEmpty(valueStr))
                continue;
            if (!string.IsNullOrEmpty(allStr))
                allStr += "\n";
            allStr += valueStr;
        }

        if (specialDesc > 0)
            allStr += "\n" + UnitySingleton<DataManager>.Instance.GetString(specialDesc);

        labpro.text = allStr;
        gameObject.SetActive(!string.IsNullOrEmpty(allStr));
        NGUITools.UpdateWidgetCollider(gameObject, true);
    }
}

/// <summary>
/// 附魔位置
/// </summary>
public class Item_GEP : MonoBehaviour
{
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Hidden when enchanting is not allowed or when DataManager returns no enchant strings.
    /// Otherwise the strings are joined on one line.
    /// </summary>
    public void SetData(Goods gd, bool canFuMo)
    {
        if (!canFuMo)
        {
            Hide();
            return;
        }

        List<string> tempStrList = new List<string>(UnitySingleton<DataManager>.Instance.GetEnchantStringList(gd, true, 0));
        if (tempStrList.Count == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        string str = string.Empty;
        for (int i = 0; i < tempStrList.Count; i++)
        {
            str += tempStrList[i];
            // A space goes only between strings, so ["A","B","C"] becomes "A B C" with no trailing
            // space.
            if (tempStrList.Count > 1 && i < tempStrList.Count - 1)
                str += " ";
        }
        transform.Find("LabPro").GetComponent<UILabel>().text = str;
        gameObject.SetActive(true);
    }
}

/// <summary>
/// 装备特殊属性
/// </summary>
public class Item_GFP : MonoBehaviour
{
    /// <summary>
    /// Collects the special addons the item has among types 750 to 769 and writes one line per
    /// addon. Every line, including the last, ends with "\n". Hidden when the item has none of
    /// these types.
    /// </summary>
    public void SetData(Goods gd, EQUIP_POS pos)
    {
        UILabel lab = transform.Find("LabPro").GetComponent<UILabel>();

        List<PropertyBase> addon = new List<PropertyBase>();
        // The upper bound is exclusive, so 20 addon types are checked.
        for (int i = 750; i < 770; i++)
        {
            PropertyBase pro = gd.GetAddon((EGOODS_ADDON_PRO)i);
            if (pro != null)
                addon.Add(pro);
        }
        if (addon.Count == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        string allStr = "";
        for (int i = 0; i < addon.Count; i++)
            allStr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(addon[i].Type, addon[i].Value) + "\n";
        lab.text = allStr;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 未鉴定
    /// </summary>
    public void UnKnown()
    {
        // Replaces any text SetData wrote and forces the block visible.
        transform.Find("LabPro").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(150482);
        gameObject.SetActive(true);
    }
}

/// <summary>
/// 装备宝石孔
/// </summary>
public class Item_GIP : MonoBehaviour
{
    /// <summary>
    /// Matches the six child slots named Item_GIP_B1 to Item_GIP_B6 under the Tabel child.
    /// </summary>
    const int MaxInlayNum = 6;

    bool bInit = false;
    private UITable tab;
    private Item_GIP_BS[] items = new Item_GIP_BS[MaxInlayNum];

    void InitComponent()
    {
        if (bInit)
            return;

        bInit = true;

        tab = transform.FindChild("Tabel").GetComponent<UITable>();
        for (int i = 0; i < MaxInlayNum; i++)
        {
            items[i] = tab.transform.FindChild("Item_GIP_B" + (i + 1).ToString()).GetComponent<Item_GIP_BS>();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Walks hole positions from 6 down to 1 and puts each open hole into the next free slot, so
    /// slots fill from index 0 in descending hole order. An openType 1 hole opens once stepLv
    /// reaches Value. An openType 2 hole is always listed, with Value passed as its VIP level. An
    /// openType 3 hole opens once starLv reaches Value and stepLv reaches StepLv. Slots left over
    /// are hidden.
    /// </summary>
    public void SetData(bool bShowInlay, Goods gs, int InlayEPos, int stepLv = 0, int starLv = 0)
    {
        if (!bShowInlay)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        InitComponent();

        int index = 0;

        InlayEInfo inlayEI = UnitySingleton<DataManager>.Instance.GetInlayStoneInfoByEquipPos(InlayEPos);
        // Every filled slot uses this one icon, chosen by the inlay equipment position.
        string iicon = inlayEI.smallIcon;

        for (int i = MaxInlayNum - 1; i >= 0; i--)
        {
            InlayHoleInfo info = UnitySingleton<DataManager>.Instance.GetInlayHoleByPos(i + 1);
            if (info == null)
                continue;
            // Example: with stepLv 5, an openType 1 hole with Value 3 takes a slot, while one with
            // Value 7 takes none.
            if (info.openType == 1 && info.Value <= stepLv)
            {
                // A null gs is a template preview, so gem id 0 is passed and the slot is drawn
                // empty.
                if (gs != null)
                    items[index].SetData(gs.GetAddValue((EGOODS_ADDON_PRO)info.ServerVID), false, 0, iicon);
                else
                    items[index].SetData(0, false, 0, iicon);
                index++;
            }
            else if (info.openType == 2)
            {
                if (gs != null)
                    items[index].SetData(gs.GetAddValue((EGOODS_ADDON_PRO)info.ServerVID), MyVip.GetVipCountByIndex(102) == 0, info.Value, iicon);
                else
                    items[index].SetData(0, MyVip.GetVipCountByIndex(102) == 0, info.Value, iicon);
                index++;
            }
            else if (info.openType == 3 && info.Value <= starLv)
            {
                if (info.StepLv > stepLv)
                {
                    // This hides by the packed index, not by the hole position i.
                    items[index].SetHide();
                }
                else
                {
                    if (gs != null)
                        items[index].SetData(gs.GetAddValue((EGOODS_ADDON_PRO)info.ServerVID), false, 0, iicon);
                    else
                        items[index].SetData(0, false, 0, iicon);
                    index++;
                }
            }
        }

        // Example: with four open holes, slots 4 and 5 are hidden.
        for (int i = index; i < MaxInlayNum; i++)
        {
            items[i].SetHide();
        }

        // Asks the table to lay out again, since slots were shown and hidden above.
        tab.repositionNow = true;
    }
}

/// <summary>
/// 镶嵌词条
/// </summary>
public class Item_GIP_BS : MonoBehaviour
{
    private UILabel labPro;
    private UILabel labName;
    private GameObject objLock;
    private UISprite sprVip;
    private UISprite sprIcon;
    bool bInit = false;

    void InitComponent()
    {
        if (bInit)
            return;

        labPro = transform.FindChild("LabPro").GetComponent<UILabel>();
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        objLock = transform.FindChild("sprLock").gameObject;
        sprVip = transform.FindChild("sprVip").GetComponent<UISprite>();
    }

    /// <summary>
    /// Draws one of three states. A locked slot with no gem shows the lock, a VIP sprite built from
    /// vipLv, and string 501115. A slot with a positive gem id shows the icon, the gem name and one
    /// line per addon of the gem. Any other slot is empty: it shows string 501115 with no icon and
    /// no property label.
    /// </summary>
    public void SetData(int gID, bool isLock, int vipLv, string strIcon)
    {
        gameObject.SetActive(true);
        InitComponent();

        if (isLock && gID == 0)
        {
            labPro.gameObject.SetActive(false);
            objLock.SetActive(true);
            sprVip.enabled = true;
            sprVip.spriteName = "V" + Helper.IntToString(vipLv, 2);
            labName.text = UnitySingleton<DataManager>.Instance.GetString(501115);
            sprIcon.enabled = false;
        }
        else
        {
            objLock.SetActive(false);
            sprVip.enabled = false;
            if (gID > 0)
            {
                GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(gID);
                if (gd == null)
                    return;
                sprIcon.spriteName = strIcon;
                sprIcon.enabled = true;
                string labStr = string.Empty;
                labName.text = gd.GetName(true);
                for (int i = 0; i < gd.addInfo.Count; i++)
                {
                    if (!string.IsNullOrEmpty(labStr))
                        labStr += "\n";
                    labStr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(gd.addInfo[i].Type, gd.addInfo[i].Value);
                }

                labPro.text = labStr;

                labPro.gameObject.SetActive(true);
            }
            else
            {
                labName.text = UnitySingleton<DataManager>.Instance.GetString(501115);
                labPro.gameObject.SetActive(false);
                sprIcon.enabled = false;
            }
        }
    }

    /// <summary>
    /// The local position is also reset, so a hidden slot does not keep an offset when it is shown
    /// again.
    /// </summary>
    public void SetHide()
    {
        gameObject.SetActive(false);
        transform.localPosition = Vector3.zero;
    }
}

/// <summary>
/// 军神带来的装备属性
/// </summary>
public class Item_GJBP : MonoBehaviour
{
    private UILabel labpro;
    private BoxCollider co;

    private bool bInit = false;

    private void InitCompent()
    {
        if (bInit)
            return;
        bInit = true;
        labpro = transform.FindChild("LabPro").GetComponent<UILabel>();
        co = GetComponent<BoxCollider>();
    }

    /// <summary>
    /// Writes one line per entry. The value is not taken from the entry but worked out from the
    /// main player's level for types 6301 and 6302, and is 0 for other types or when there is no
    /// main player. A type with a legend entry adds a second line with its MaxValue. Shown whenever
    /// the list is non-empty.
    /// </summary>
    public void SetData(List<PropertyBase> addInfo)
    {
        InitCompent();

        string allStr = "";
        bool bShow = false;
        for (int i = 0; i < addInfo.Count; i++)
        {
            bShow = true;
            if (!string.IsNullOrEmpty(allStr))
                allStr += "\n";
            int curE = 0;
            if (null != UnitySingleton<PlayerManager>.Instance.MainPlayer)
            {
                if (addInfo[i].Type == 6301)
                {
                    // Integer math, multiplying before dividing, capped at 131601. Example: level
                    // 350 gives 91601*350/700 = 45800, plus 40000 makes 85800. Level 700 reaches
                    // the cap exactly.
                    curE = 40000 + 91601 * UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel / 700 <= 131601 ? 40000 + 91601 * UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel / 700 : 131601;
                }
                else if (addInfo[i].Type == 6302)
                {
                    // Same form with a cap of 78960. Example: level 350 gives 26000 + 26480 =
                    // 52480.
                    curE = 26000 + 52960 * UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel / 700 <= 78960 ? 26000 + 52960 * UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel / 700 : 78960;
                }
            }
            allStr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(addInfo[i].Type, curE);

            //get is jueban

            JuebanProperty jueP = UnitySingleton<DataManager>.Instance.GetLegendJueInfoByType(addInfo[i].Type);
            if (jueP != null)
            {
                if (!string.IsNullOrEmpty(allStr))
                    allStr += "\n";
                allStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(jueP.DesLab), jueP.MaxValue);
            }
        }
        labpro.text = allStr;
        gameObject.SetActive(bShow);
        NGUITools.UpdateWidgetCollider(co, true);
    }

    /// <summary>
    /// Only when isAng is 1, lists the configured types 6300 to 6350 with "????" in place of a
    /// value, plus any legend line. For any other isAng the block is hidden and the label keeps its
    /// old text.
    /// </summary>
    public void SetData(int isAng, int ql, int epos, int stage)
    {
        List<PropertyBase> pList = UnitySingleton<DataManager>.Instance.GetJueBanInfoListByConfig(ql, epos, stage);

        string allStr = "";
        InitCompent();

        bool bShow = false;
        if (isAng == 1)
        {
            for (int i = 0; i < pList.Count; i++)
            {
                if (pList[i].Type < 6300 || pList[i].Type > 6350)
                    continue;
                if (!string.IsNullOrEmpty(allStr))
                    allStr += "\n";
                bShow = true;
                allStr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatWantString(pList[i].Type, "????");

                //get is jueban
                JuebanProperty jueP = UnitySingleton<DataManager>.Instance.GetLegendJueInfoByType(pList[i].Type);
                if (jueP != null)
                {
                    if (!string.IsNullOrEmpty(allStr))
                        allStr += "\n";
                    allStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(jueP.DesLab), jueP.MaxValue);
                }
            }
            labpro.text = allStr;
        }
        gameObject.SetActive(bShow);
        NGUITools.UpdateWidgetCollider(co, true);
    }
}

public class Item_GJLP : MonoBehaviour
{
    private UILabel labpro;
    private BoxCollider co;
    private bool bInit = false;

    void Init()
    {
        if (bInit)
            return;

        bInit = true;

        labpro = transform.FindChild("LabPro").GetComponent<UILabel>();
        co = GetComponent<BoxCollider>();
    }

    /// <summary>
    /// Expects a non-null gs when bShow is true. Refine config is looked up by the equipment type,
    /// and the block is hidden when there is none. Equipment and gem refine levels each add one
    /// rate line when above 0, using strings 900181 and 900182 for proType 1, or 900183 and 900184
    /// for proType 2.
    /// </summary>
    public void SetData(Goods gs, bool bShow = true)
    {
        if (!bShow)
        {
            Hide();
            return;
        }

        Init();

        bool bShowI = false;
        string allStr = "";
        RefineProInfo rpInfo = UnitySingleton<DataManager>.Instance.GetRefineDataByPos(gs.GetEquipType());
        if (rpInfo == null)
        {
            bShowI = false;
            gameObject.SetActive(bShowI);
            return;
        }

        int equipLV = gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_REFINE_LEVEL_EQUIP);
        int gemLV = gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_REFINE_LEVEL_GEM);
        // The last argument picks the refine track: 1 for equipment, 2 for gem.
        RefineLevelInfo eRLInfo = UnitySingleton<DataManager>.Instance.GetRefineLvInfoByLv(equipLV, rpInfo.pos, 1);
        RefineLevelInfo gRLInfo = UnitySingleton<DataManager>.Instance.GetRefineLvInfoByLv(gemLV, rpInfo.pos, 2);
        if (rpInfo.proType == 1)
        {
            if (equipLV > 0 && gemLV > 0)
            {
                // curRate is in tenths of a percent, so 125 is shown as 12.5%.
                allStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(900181), eRLInfo.curRate * 0.1f + "%");
                allStr += "\n";
                allStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(900182), gRLInfo.curRate * 0.1f + "%");
            }

            if (equipLV > 0 && gemLV <= 0)
            {
                allStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(900181), eRLInfo.curRate * 0.1f + "%");
            }

            if (equipLV <= 0 && gemLV > 0)
            {
                allStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(900182), gRLInfo.curRate * 0.1f + "%");
            }
        }

        if (rpInfo.proType == 2)
        {
            if (equipLV > 0 && gemLV > 0)
            {
                allStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(900183), eRLInfo.curRate * 0.1f + "%");
                allStr += "\n";
                allStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(900184), gRLInfo.curRate * 0.1f + "%");
            }
            if (equipLV > 0 && gemLV <= 0)
            {
                allStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(900183), eRLInfo.curRate * 0.1f + "%");
            }
            if (equipLV <= 0 && gemLV > 0)
            {
                allStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(900184), gRLInfo.curRate * 0.1f + "%");
            }
        }

        // Visibility depends only on the refine levels.
        if (equipLV > 0 || gemLV > 0)
            bShowI = true;
        labpro.text = allStr;
        gameObject.SetActive(bShowI);
        NGUITools.UpdateWidgetCollider(co, true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
