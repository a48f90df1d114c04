/*
 * Fills and sizes the tip for one level of the item described by a MolDInfo. SetMolingData finds
 * the child widgets once, reads the level info and writes the property list, decompose exp, level,
 * category text, name, icon, optional set text and equip mark. It then restarts the object and
 * requests a table relayout. SetSize takes the middle height from the table, toggles a scroll
 * indicator, hides the bottom section and resets scrolling before the base sizing runs.
 */
using UnityEngine;

public class UIGoodsTipMoYing : UIGoodsTipBase
{
    private UILabel labPos;
    private UILabel labLv;
    private UILabel labScore;
    private GameObject objIsEquip;
    private UIPanel uiPanel;
    private SpringPanel sp;
    private UITable uTable;

    private GameObject objFJ;
    private UILabel labProp;
    private UILabel labFJ;
    private UILabel labTao;

    /// <summary>
    /// Makes InitComponent a one-time setup. SetMolingData calls it first so the widgets exist
    /// before any of them are written.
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

        uiPanel = tranMid.FindChild("Panel").GetComponent<UIPanel>();
        uTable = uiPanel.transform.FindChild("Tabel").GetComponent<UITable>();
        objFJ = uTable.transform.FindChild("Item_DeExp").gameObject;
        labFJ = objFJ.transform.FindChild("LabExp").GetComponent<UILabel>();
        labProp = uTable.transform.FindChild("Item_MoyPro/LabPro").GetComponent<UILabel>();
        labTao = uTable.transform.FindChild("Item_MoyTao/LabTao").GetComponent<UILabel>();
        labLv = tranTop.FindChild("Lab_Lv").GetComponent<UILabel>();
        labPos = tranTop.FindChild("Lab_Pos").GetComponent<UILabel>();
        labScore = tranTop.FindChild("Lab_Score").GetComponent<UILabel>();

        sp = uiPanel.GetComponent<SpringPanel>();

        sprProcess = tranMid.FindChild("ProgressB/Foreground").GetComponent<UISprite>();
    }

    /// <summary>
    /// Left empty, since the content comes from SetMolingData.
    /// </summary>
    protected override void SetAllData()
    {

    }

    public void SetMolingData(MolDInfo molInfo, int level, int molID)
    {
        InitComponent();
        if (null == molInfo)
            return;
        // A null info, or a level with no entry, returns early and leaves the previous content on
        // screen.
        MolLevelInfo m = molInfo.GetLevelInfo(level);

        if (null == m)
            return;

        // The decompose-exp row is shown only when the level has zero or one property.
        objFJ.SetActive(m.propList.Count <= 1);
        labFJ.text = m.swallowExp.ToString();

        // With no properties the label starts as string 150352. Otherwise each property takes its
        // own line, joined by newlines with no leading one.
        string str = m.propList.Count == 0 ? UnitySingleton<DataManager>.Instance.GetString(150352) : string.Empty;

        for (int i = 0; i < m.propList.Count; i++)
        {
            if (!string.IsNullOrEmpty(str))
                str += "\n";
            str += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(m.propList[i].Type, m.propList[i].Value);
        }
        labLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(503100), level);
        // The category text is string 503101 when there are properties and MolEquipType is 0,
        // 503102 when there are properties and any other type, and 503103 when the level has no
        // properties.
        int textInfo = m.propList.Count != 0 ? molInfo.MolEquipType == 0 ? 503101 : 503102 : 503103;

        if (molInfo.Quality > 0)
        {
            // A positive quality is cast to EMyColor to colour the name, while 0 or below leaves
            // the name plain.
            labName.text = MyColor.GetColor(UnitySingleton<DataManager>.Instance.GetString(molInfo.TextNameIndex), (EMyColor)(molInfo.Quality));
        }
        else
        {
            labName.text = UnitySingleton<DataManager>.Instance.GetString(molInfo.TextNameIndex);
        }
        itemGood.ShowMyMolInfo(molInfo.Index, level, molID);
        labPos.text = UnitySingleton<DataManager>.Instance.GetString(textInfo);
        labProp.text = str;

        // The set-text row is active only for a positive LabDesc, and its string is looked up only
        // then.
        labTao.gameObject.SetActive(molInfo.LabDesc > 0);
        if(molInfo.LabDesc > 0)
        {
            labTao.text = UnitySingleton<DataManager>.Instance.GetString(molInfo.LabDesc);
        }

        // A molID of 0 or below never shows the equip mark and skips the player check.
        objIsEquip.SetActive(molID > 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer.MolingIsEquipOnMol(molID));

        // Restarting the object re-runs its enable callbacks, and the table is flagged to
        // reposition around the rows that changed.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
        uTable.repositionNow = true;
    }

    /// <summary>
    /// Returns the scroll view to its start: a zero clip offset, a fixed position, and the spring
    /// disabled so it cannot move the panel back.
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

        // The full table is measured, so the middle height follows all shown rows.
        Bounds valueBounds = NGUIMath.CalculateRelativeWidgetBounds(uTable.transform);
        Vector3 v = valueBounds.size;
        // Content of 150 or more gets 20 extra middle height, so 120 stays 120 while 180 becomes
        // 200.
        if (v.y < 150)
        {
            SetMidSize((int)valueBounds.size.y);
        }
        else
        {
            SetMidSize((int)valueBounds.size.y + 20);
        }
        // The scroll indicator appears only when the content exceeds the view height, and the view
        // height also sets its first dimension.
        if (valueBounds.size.y > uiPanel.GetViewSize().y)
        {
            sprProcess.SetDimensions((int)uiPanel.GetViewSize().y, 6);
            sprProcess.gameObject.SetActive(true);
        }
        else
        {
            sprProcess.gameObject.SetActive(false);
        }

        // The bottom section is hidden and given zero height, so the base sizing leaves no space
        // for it.
        tranBottom.gameObject.SetActive(false);
        SetBottomSize(0);
        InitStartPos();
        base.SetSize();
    }
}
