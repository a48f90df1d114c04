/*
 * Fills and sizes the tip for one good. SetThisData looks up the child widgets once, then writes
 * from the given GoodsData the name, level, equip mark, property lines, score and decompose value.
 * It then restarts the object and flags the table for relayout. SetSize sets the bottom height and
 * the middle height from the measured table, shows a scroll indicator when the content is taller
 * than the panel view, and resets scrolling before the base sizing runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIGoodsTipFuShi : UIGoodsTipBase
{
    private UILabel labPos;
    private UILabel labLv;
    private GameObject objIsEquip;
    private UIPanel uiPanel;
    private SpringPanel sp;
    private UITable uTable;
    private UILabel labBaseProp;
    private GameObject objExcePro;
    private UILabel labExcePro;
    private UILabel labFjNum;

    /// <summary>
    /// Guards InitComponent so the FindChild lookups and itemGood.Init run only once, while
    /// SetThisData can still call it on every fill.
    /// </summary>
    private bool bInit = false;
    protected override void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        base.InitComponent();
        labName = tranTop.FindChild("Lab_Name").GetComponent<UILabel>();
        itemGood = tranTop.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        itemGood.Init(GoodsPosType.OtherDefault, false);
        objIsEquip = tranTop.FindChild("IsEquip").gameObject;

        labLv = tranTop.FindChild("Lab_Lv").GetComponent<UILabel>();
        labPos = tranTop.FindChild("Lab_Pos").GetComponent<UILabel>();

        uiPanel = tranMid.FindChild("Panel").GetComponent<UIPanel>();
        uTable = uiPanel.transform.FindChild("Tabel").GetComponent<UITable>();
        labBaseProp = uTable.transform.FindChild("Item_BasePro/LabPro").GetComponent<UILabel>();
        objExcePro = uTable.transform.FindChild("Item_ExcePro").gameObject;
        labExcePro = objExcePro.transform.FindChild("LabPro").GetComponent<UILabel>();
        labFjNum = uTable.transform.FindChild("Item_FJNum/LabNum").GetComponent<UILabel>();

        sp = uiPanel.GetComponent<SpringPanel>();

        sprProcess = tranMid.FindChild("ProgressB/Foreground").GetComponent<UISprite>();
    }

    /// <summary>
    /// Left empty, because all content for this tip is written by SetThisData.
    /// </summary>
    protected override void SetAllData()
    {

    }

    public void SetThisData(GoodsData gd)
    {
        InitComponent();
        if (null == gd)
            return;

        // A rune level of 0 or below gives the plain name and an empty level label. Level 3
        // appends a colour-tagged " + 3" to the name and formats string 100061 with 3.
        labName.text = gd.YsRuneLv <= 0 ? gd.GetName(true) : string.Format("{0} + [96ff00]{1}[-]", gd.GetName(true), gd.YsRuneLv);
        labLv.text = gd.YsRuneLv <= 0 ? string.Empty : string.Format(UnitySingleton<DataManager>.Instance.GetString(100061), gd.YsRuneLv);
        // The equip mark shows when the main player maps this rune ID to a nonzero skill ID.
        objIsEquip.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetYsSkillIDbyRuneID(gd.YsRuneID) != 0);
        itemGood.SetData(gd);

        string str = string.Empty;
        string strExc = string.Empty;
        // Every addition property adds to the score. Its formatted text goes to the base label for
        // types 7180–7199, to the extra label for types 7101–7177, and to neither label otherwise.
        // Lines are joined by newlines with no leading one.
        List<PropertyBase> listAddProp = new List<PropertyBase>();
        listAddProp.AddRange(gd.additionIndex.Values);
        float score = 0;
        for (int i = 0; i < listAddProp.Count; i++)
        {
            score += UnitySingleton<DataManager>.Instance.GetPropertyScore(listAddProp[i].Type, listAddProp[i].Value);
            string strDesc = UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(listAddProp[i].Type, listAddProp[i].Value);
            if (listAddProp[i].Type > 7179 && listAddProp[i].Type < 7200)
            {
                if (!string.IsNullOrEmpty(str))
                    str += "\n" + strDesc;
                else
                    str += strDesc;
            }
            else if (listAddProp[i].Type > 7100 && listAddProp[i].Type < 7178)
            {
                if (!string.IsNullOrEmpty(strExc))
                    strExc += "\n" + strDesc;
                else
                    strExc += strDesc;
            }
        }
        labBaseProp.text = str;
        // With no lines in the extra range, the extra row is hidden, so the table lays out without
        // it.
        if (string.IsNullOrEmpty(strExc))
        {
            objExcePro.SetActive(false);
        }
        else
        {
            labExcePro.text = strExc;
            objExcePro.SetActive(true);
        }
        // The summed score is truncated to an int before formatting, so 152.8 shows as 152.
        labPos.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532920), (int)score);

        // 分解值
        YsSkillRuneInfoUpGrade item = new YsSkillRuneInfoUpGrade();
        // Quality 3 and above reads the upgrade table one quality lower, so quality 4 uses entry 3
        // while qualities 2 and 3 both use entry 2. The decompose value at the rune level is
        // shown, or 0 when no entry is found.
        if(gd.Quality >= 3)
            item = UnitySingleton<DataManager>.Instance.GetYsSkillRuneUpInfoByQuailty(gd.Quality - 1);
        else
            item = UnitySingleton<DataManager>.Instance.GetYsSkillRuneUpInfoByQuailty(gd.Quality);
        labFjNum.text = item != null ? item.GetUpInfoByLv(gd.YsRuneLv).Decompose.ToString() : 0.ToString();

        // Toggling the object off and on re-runs its enable callbacks, and repositionNow asks the
        // UITable to lay out its rows again with the new label text.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
        uTable.repositionNow = true;
    }


    /// <summary>
    /// Resets scrolling to the top with a zero clip offset and a fixed panel position. The
    /// SpringPanel is disabled so a running spring cannot pull the panel away again.
    /// </summary>
    private void InitStartPos()
    {
        uiPanel.clipOffset = new Vector2(0, 0);
        uiPanel.transform.localPosition = new Vector3(0, -163, 0);
        sp.enabled = false;
    }

    protected override void SetSize()
    {
        NGUITools.UpdateWidgetCollider(uTable.gameObject);
        // The bottom height is 10 plus the decompose label's printed height when that label is
        // enabled, so 24 px of text gives 34. Otherwise it is just 10.
        SetBottomSize(!labFjNum.enabled ? 10 : 10 + (int)labFjNum.printedSize.y);

        // The table is laid out and pinned in place before it is measured, so the bounds reflect
        // the current rows.
        uTable.Reposition();
        uTable.transform.localPosition = new Vector3(0, 185);

        Bounds valueBounds = NGUIMath.CalculateRelativeWidgetBounds(uTable.transform);
        SetMidSize((int)valueBounds.size.y);

        // When the content is taller than the panel's view, the scroll indicator is shown and
        // sized from the new mid_size.
        if (valueBounds.size.y > uiPanel.GetViewSize().y)
        {
            sprProcess.SetDimensions(mid_size, 6);
            sprProcess.gameObject.SetActive(true);
        }
        else
        {
            sprProcess.gameObject.SetActive(false);
        }

        InitStartPos();
        base.SetSize();
    }
}
