/*
 * Shows one level of the item described by a MolDInfo in a tip. SetMolingData runs the one-time
 * widget lookup, then fills the level, properties, decompose exp, category, name, icon,
 * description row and equip mark, and restarts the object so its table repositions. SetSize
 * measures that table for the middle height, shows a scroll indicator for overflow, drops the
 * bottom section and resets the scroll position before deferring to the base.
 */
using UnityEngine;

public class UIGoodsTipMoling : UIGoodsTipBase
{
    private UILabel labPos;
    private UILabel labLv;
    private GameObject objIsEquip;
    private UIPanel uiPanel;
    private SpringPanel sp;
    private UITable uTable;

    private GameObject objFJ;
    private UILabel labProp;
    private UILabel labFJ;

    private UILabel labDesc;
    /// <summary>
    /// Set on the first InitComponent call so later calls skip the FindChild lookups.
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
        labProp = uTable.transform.FindChild("Item_MolPro/LabPro").GetComponent<UILabel>();
        labDesc = uTable.transform.FindChild("Item_Desc/Lab_Desc").GetComponent<UILabel>();
        labLv = tranTop.FindChild("Lab_Lv").GetComponent<UILabel>();
        labPos = tranTop.FindChild("Lab_Pos").GetComponent<UILabel>();

        sp = uiPanel.GetComponent<SpringPanel>();

        sprProcess = tranMid.FindChild("ProgressB/Foreground").GetComponent<UISprite>();
    }

    /// <summary>
    /// Intentionally blank here, because SetMolingData writes all fields directly.
    /// </summary>
    protected override void SetAllData()
    {

    }

    public void SetMolingData(MolDInfo molInfo, int level, int molID)
    {
        InitComponent();
        if (null == molInfo)
            return;
        // Both a null MolDInfo and a missing level entry leave the widgets untouched.
        MolLevelInfo m = molInfo.GetLevelInfo(level);

        if (null == m)
            return;

        // The decompose-exp row is visible for zero or one property and hidden for two or more.
        objFJ.SetActive(m.propList.Count <= 1);
        labFJ.text = m.swallowExp.ToString();

        // An empty property list yields string 150352 alone. For example, two properties yield
        // "A\nB".
        string str = m.propList.Count == 0 ? UnitySingleton<DataManager>.Instance.GetString(150352) : string.Empty;

        for (int i = 0; i < m.propList.Count; i++)
        {
            if (!string.IsNullOrEmpty(str))
                str += "\n";
            str += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(m.propList[i].Type, m.propList[i].Value);
        }
        labLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(503100), level);
        // Nested choice: properties with MolEquipType 0 give 503101, properties with any other
        // type give 503102, and no properties give 503103.
        int textInfo = m.propList.Count != 0 ? molInfo.MolEquipType == 0 ? 503101 : 503102 : 503103;

        if (molInfo.Quality > 0)
        {
            // Only a quality above 0 is mapped through EMyColor for a coloured name.
            labName.text = MyColor.GetColor(UnitySingleton<DataManager>.Instance.GetString(molInfo.TextNameIndex), (EMyColor)(molInfo.Quality));
        }
        else
        {
            labName.text = UnitySingleton<DataManager>.Instance.GetString(molInfo.TextNameIndex);
        }
        itemGood.ShowMyMolInfo(molInfo.Index, level, molID);
        labPos.text = UnitySingleton<DataManager>.Instance.GetString(textInfo);
        labProp.text = str;

        // The description row is hidden unless LabDesc is positive, in which case its string is
        // fetched and shown.
        labDesc.gameObject.SetActive(molInfo.LabDesc > 0);
        if(molInfo.LabDesc > 0)
        {
            labDesc.text = UnitySingleton<DataManager>.Instance.GetString(molInfo.LabDesc);
        }
        // The equip mark needs a positive molID and a positive answer from the main player's equip
        // check.
        objIsEquip.SetActive(molID > 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer.MolingIsEquipOnMol(molID));

        // The off/on toggle re-fires enable callbacks, and repositionNow has the UITable relayout
        // its rows.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
        uTable.repositionNow = true;
    }

    /// <summary>
    /// Puts the scroll panel back at its start offset and position, with the SpringPanel stopped so
    /// it cannot animate the panel elsewhere.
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

        // The middle height comes from the whole table.
        Bounds valueBounds = NGUIMath.CalculateRelativeWidgetBounds(uTable.transform);
        Vector3 v = valueBounds.size;
        // Below 150 px the measured height is used directly, and from 150 up it gains 20, so 160
        // becomes 180.
        if (v.y < 150)
        {
            SetMidSize((int)valueBounds.size.y);
        }
        else
        {
            SetMidSize((int)valueBounds.size.y + 20);
        }
        // When the content overflows the view height, the indicator is shown and takes the view
        // height as its first dimension.
        if (valueBounds.size.y > uiPanel.GetViewSize().y)
        {
            sprProcess.SetDimensions((int)uiPanel.GetViewSize().y, 6);
            sprProcess.gameObject.SetActive(true);
        }
        else
        {
            sprProcess.gameObject.SetActive(false);
        }

        // This tip has no bottom section, so it is hidden and sized 0.
        tranBottom.gameObject.SetActive(false);
        SetBottomSize(0);
        InitStartPos();
        base.SetSize();
    }
}
