/*
 * Fills and sizes the general goods tip. After the base fill, SetAllData writes the name, either
 * the item icon with its type name or an elder icon with a score, fashion occupation and star text
 * when they apply, the description, and a get-way button. SetSize picks the top height from the
 * limit label, sizes the middle from the description bounds, toggles a scroll indicator, hides the
 * bottom and resets scrolling. _OnClickGW swaps the close button for the link-way list, and the
 * next SetAllData swaps them back.
 */
using UnityEngine;

public class UIGoodsTipNormal : UIGoodsTipBase
{
    private UILabel labTypeName;
    private UILabel labDesc;
    private GameObject btnShowWayFrom;
    private UIPanel uiPanel;
    private SpringPanel sp;
    private GameObject btnCLose;
    private UIGoodsWay uiGW;
    private UILabel _labTopOcc;
    private UILabel labTopOcc;
    private UILabel labTopDesc;
    private GameObject elderGoods;
    private UISprite elderGoodsSpr;
    private UILabel elderGoodslab;

    /// <summary>
    /// Keeps InitComponent to a single run of the FindChild lookups.
    /// </summary>
    private bool bInit = false;
    protected override void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        base.InitComponent();
        labName = tranTop.FindChild("Lab_Name").GetComponent<UILabel>();
        labTypeName = tranTop.FindChild("Lab_TypeName").GetComponent<UILabel>();
        itemGood = tranTop.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        itemGood.Init(GoodsPosType.OtherDefault, false);
        btnCLose = tranTop.FindChild("btnClose").gameObject;
        labLimit = tranTop.FindChild("Lab_LimitTime").GetComponent<UILabel>();
        uiGW = tranTop.FindChild("ObjShowGetWay").GetComponent<UIGoodsWay>();
        _labTopOcc = tranTop.FindChild("_LabOcc").GetComponent<UILabel>();
        labTopOcc = tranTop.FindChild("LabOcc").GetComponent<UILabel>();
        labTopDesc = tranTop.FindChild("LabDesc").GetComponent<UILabel>();
        elderGoods = tranTop.FindChild("ElderGoods").gameObject;
        elderGoodsSpr = elderGoods.transform.FindChild("ElderIcon").GetComponent<UISprite>();
        elderGoodslab = elderGoods.transform.FindChild("Lab_ElderScore").GetComponent<UILabel>();

        uiPanel = tranMid.FindChild("Panel").GetComponent<UIPanel>();
        labDesc = uiPanel.transform.FindChild("Lab_Desc").GetComponent<UILabel>();
        sprProcess = tranMid.FindChild("ProgressB/Foreground").GetComponent<UISprite>();

        sp = uiPanel.GetComponent<SpringPanel>();

        btnShowWayFrom = tranBottom.FindChild("BtnSGo").gameObject;
    }

    protected override void SetAllData()
    {
        base.SetAllData();
        // Each fill restores the close button and hides any link list that _OnClickGW opened.
        btnCLose.SetActive(true);
        uiGW.HideLinkWay();
        labName.text = gd.GetName(true);


        // A nonzero ElderScore replaces the item icon with the elder icon and the score from
        // string 532014, and blanks the type name. The else branch reverses each of these, so a
        // reused tip keeps nothing from the previous mode.
        if (gd.ElderScore != 0)
        {
            labTypeName.text = string.Empty;
            itemGood.gameObject.SetActive(false);
            elderGoods.SetActive(true);
            elderGoodsSpr.spriteName = gd.IconName;
            elderGoodslab.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532014), gd.ElderScore);
        }
        else
        {
            itemGood.gameObject.SetActive(true);
            elderGoods.SetActive(false);
            labTypeName.text = gd.GetGoodsTypeName();
        }
        // The three fashion labels start hidden on every fill, and only the fashion branch below
        // turns them back on.
        _labTopOcc.enabled = false;
        labTopDesc.enabled = false;
        labTopOcc.enabled = false;

        string str = string.Empty;

        // Runs only when IsFashion is 1 and a main player exists. It shows the occupation limit
        // and, when the fashion entry is found, its exp line and star text.
        if(gd.IsFashion == 1 && UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            _labTopOcc.enabled = true;
            labTopOcc.enabled = true;
            labTopOcc.text = Occupation.GetOccName(gd.OccLimit, gd.OccStagelimit);
            uint fashionid = UnitySingleton<DataManager>.Instance.GetFashionIndex(gd.GoodIndex);
            FashionInfo fi = UnitySingleton<DataManager>.Instance.GetFashion(fashionid);
            if (fi != null)
            {
                labTopDesc.enabled = true;
                labTopDesc.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(160626), fi.Exp);
                // The star text is the owned star's description followed by the next star's.
                // Owning star 2 gives star 2 (true) then star 3 (false). A null lookup skips only
                // its own part.
                int starNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.fashionData.GetMyFashionStar(fashionid);
                FashionStar fs = fi.GetStar(starNum);
                if (fs != null)
                {
                    str = fs.GetDesc(true);
                }
                fs = null;
                fs = fi.GetStar(starNum + 1);
                if(fs != null)
                {
                    str += fs.GetDesc(false);
                }
            }
        }

        // Any star text is placed before the goods description.
        labDesc.text = str + gd.DescString;

        // The get-way list is split on the full-width comma '，', not the ASCII ','. The button
        // shows only when the list is non-empty and gs is null.
        if (!string.IsNullOrEmpty(gd.LinkListStr) && gs == null)
        {
            uiGW.SetData(gd.LinkListStr.Split('，'));
            btnShowWayFrom.SetActive(true);
        }
        else
        {
            btnShowWayFrom.SetActive(false);
        }

        // Rebuilds the description collider after its text changes, with the true argument taking
        // inactive widgets into account.
        NGUITools.UpdateWidgetCollider(labDesc.gameObject, true);
    }

    /// <summary>
    /// Resets the scroll panel to its start, at a lower offset of -188 for this layout, and stops
    /// the spring so it cannot move the panel off that position.
    /// </summary>
    private void InitStartPos()
    {
        uiPanel.transform.localPosition = new Vector3(0, -188, 0);
        uiPanel.clipOffset = Vector2.zero;
        sp.enabled = false;
    }

    protected override void SetSize()
    {
        // The top is 215 high when the limit-time label is enabled, else 185.
        SetTopSize(!labLimit.enabled ? 185 : 215);

        // Only the description label is measured. Heights under 150 are used as they are, and
        // taller ones get 20 more, so 200 becomes 220.
        Bounds valueBounds = NGUIMath.CalculateRelativeWidgetBounds(labDesc.transform);
        Vector3 v = valueBounds.size;
        if (v.y < 150)
        {
            SetMidSize((int)valueBounds.size.y);
        }
        else
        {
            SetMidSize((int)valueBounds.size.y + 20);
        }
        // The scroll indicator appears only when the description overflows the view, and takes the
        // view height as its first dimension.
        if (valueBounds.size.y > uiPanel.GetViewSize().y)
        {
            sprProcess.SetDimensions((int)uiPanel.GetViewSize().y, 6);
            sprProcess.gameObject.SetActive(true);
        }
        else
        {
            sprProcess.gameObject.SetActive(false);
        }
        
        // No bottom section is shown, so its height is zeroed before the base sizing.
        tranBottom.gameObject.SetActive(false);
        SetBottomSize(0);
        InitStartPos();
        base.SetSize();
    }

    /// <summary>
    /// Click handler that hides the close button while the link-way list is open.
    /// </summary>
    public void _OnClickGW()
    {
        btnCLose.SetActive(false);
        uiGW.ShowLinkWay();
    }
}
