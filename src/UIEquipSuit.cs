/*
 * Shows a suit-crafting panel for one equipment item at a time: the item, the suit tier being
 * viewed, what that tier costs and the suit's bonus rows, and sends the craft request. Other code
 * selects an item by setting the static WantShowGoods and reports a finished craft by setting
 * ShowMakeEnd to the item's ID; FixedUpdate polls both, so the panel updates on the next physics
 * step. ShowSuitDetail decides whether the tier can be crafted, fills the costs through
 * SetSuitCostData, which also records short materials, and the bonus rows through SetSuitProInfo.
 * TryMake then reads canMake, NotEnoughStuffList and CurShowEquipID set there.
 */
using UnityEngine;
using System.Collections.Generic;

#pragma warning disable 0168
public class UIEquipSuit : MonoBehaviour
{
    public static Goods WantShowGoods = null;
    public static uint ShowMakeEnd = 0;

    bool bInit = false;

    #region UI组件
    Item_Good itemCurEquip;
    UILabel labSuitName;
    UILabel labEquipName;
    UITable uTab;
    GameObject objSuccess;
    /// <summary>
    /// ShowSuitDetail skips an item whose ID equals this, so it is reset to 0 whenever a redraw
    /// must be forced.
    /// </summary>
    uint CurShowEquipID = 0; //当前显示的装备查看
    ParticleSystem makeEffect;

    int NowSuitID = 0;//UI显示的套装属性编号
    /// <summary>
    /// Static and shared through CurSuitUIType; Show sets it and Hide puts it back to 1.
    /// </summary>
    static int CurShowSuitType = 1;//当前显示的套装类型
    public static int CurSuitUIType { get { return CurShowSuitType; } }

    GameObject objMakeBtn;
    GameObject objMakeFinish;
    UILabel objMakeSuccessTip;
    Item_Good[] itemCost = new Item_Good[3];
    Item_SuitPro[] itemPro = new Item_SuitPro[3];
    Transform tranTogCheck;
    #endregion

    /// <summary>
    /// IDs of cost materials the player holds too few of, in slot order; TryMake shows a tip for
    /// the first one instead of sending.
    /// </summary>
    List<int> NotEnoughStuffList = new List<int>();
    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        itemCurEquip = transform.FindChild("Item_GoodSuit").GetComponent<Item_Good>();
        uTab = transform.FindChild("ProInfo/Tabel").GetComponent<UITable>();
        objSuccess = transform.FindChild("ObjSucess").gameObject;
        makeEffect = transform.FindChild("make_effect").GetComponent<ParticleSystem>();
        labSuitName = transform.FindChild("ProInfo/LabSuitName").GetComponent<UILabel>();
        labEquipName = transform.FindChild("Lab_GoodsName").GetComponent<UILabel>();

        objMakeBtn = transform.FindChild("Btn_Make").gameObject;
        objMakeFinish = transform.FindChild("Btn_MakeEnd").gameObject;
        objMakeSuccessTip = transform.FindChild("ObjSucessTip").GetComponent<UILabel>();

        tranTogCheck = transform.FindChild("Tog/Check");
        // The tier 3 and tier 4 tabs are shown only when FunctionCanUse allows them, and this runs
        // only on the first initialisation.
        transform.FindChild("Tog/Btn_Suit_3").gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(113, false));
        transform.FindChild("Tog/Btn_Suit_4").gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(114, false));
        // Three cost slots and three bonus rows are found by names suffixed 1 to 3.
        for (int i = 0; i < 3; i++)
        {
            itemCost[i] = transform.FindChild("Item_Cost" + (i + 1)).GetComponent<Item_Good>();
            itemPro[i] = uTab.transform.FindChild("Item_Pro" + (i + 1)).GetComponent<Item_SuitPro>();
        }
    }

    private void ShowEmpty()
    {
        InitComponent();

        labSuitName.text = string.Empty;
        labEquipName.text = string.Empty;
        itemCurEquip.ShowEmpty();
        objMakeBtn.SetActive(false);
        objMakeFinish.SetActive(false);
        objMakeSuccessTip.gameObject.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            itemCost[i].ShowEmpty();
            itemPro[i].Hide();
        }
    }
    #region 处理点击的套装属性切化;1一阶套化,2二阶套化
    /// <summary>
    /// Clears the panel, forgets the displayed item so the next selection is drawn even if it is
    /// the same one, and moves the tab marker 160 units per tier: tier 1 at x 0, tier 3 at x 320.
    /// </summary>
    public void Show(int SuitType = 1)
    {
        InitComponent();
        ShowEmpty();

        CurShowEquipID = 0;
        CurShowSuitType = SuitType;

        tranTogCheck.localPosition = new Vector3((CurShowSuitType - 1) * 160, 0);

        gameObject.SetActive(true);
    }

    bool canMake = false;
    void ShowSuitDetail(Goods gs, bool showSuccessTip = false)
    {
        // suitid below is the suit the item already has; the tip text names tier one or two when
        // it matches SuitID1 or SuitID2, and is shown only after a craft and only when the item
        // meets that tier's quality, star and step gates and the viewed tier matches.
        if (CurShowEquipID == gs.ID)
            return;
        NotEnoughStuffList.Clear();

        CurShowEquipID = gs.ID;
        objSuccess.SetActive(showSuccessTip);
        objMakeSuccessTip.gameObject.SetActive(false);
        canMake = false;//该选项是否能够套化

        ShowEmpty();

        if (gs == null)
            return;

        GoodsData g0 = UnitySingleton<GoodsManager>.Instance.GetGoods(gs.OrgName);
        if (g0 == null)
        {
            return;
        }
        int suitid = gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_SUITID);//套装编号
        if (suitid > 0 && suitid == g0.SuitID1)
        {
            objMakeSuccessTip.text = UnitySingleton<DataManager>.Instance.GetString(501764); //"提示：该装备已经制作一阶套装属性";
        }
        else
            if (suitid > 0 && suitid == g0.SuitID2)
            {
                objMakeSuccessTip.text = UnitySingleton<DataManager>.Instance.GetString(501776); //"提示：该装备已经制作二阶套装属性";
            }

        if (showSuccessTip)
        {
            if (suitid > 0 && suitid == g0.SuitID1)
                objMakeSuccessTip.gameObject.SetActive(g0.Quality >= 5 && g0.StarLv >= 2 && CurShowSuitType == 1);
            else
                if (suitid > 0 && suitid == g0.SuitID2)
                {
                    objMakeSuccessTip.gameObject.SetActive(g0.Quality >= 6 && g0.StarLv >= 3 && g0.StepLv >= 11 && CurShowSuitType == 2);
                }
                else
                    if (suitid > 0 && suitid == g0.SuitID3)
                    {
						objMakeSuccessTip.gameObject.SetActive(g0.Quality >= 7 && g0.StepLv >= 11 && CurShowSuitType == 3);
                    }
        }
		labEquipName.text = suitid > 0 ? g0.GetSuitShowNameWithID(suitid) + g0.GetName(true) : g0.GetName(true);
        itemCurEquip.SetData(gs, 1L, false);

        // 套装第一阶
        if ((CurShowSuitType == 1 && (g0.Quality < 5 || g0.StarLv < 1))
            // 套装第二阶
            || (CurShowSuitType == 2 && (g0.Quality < 5 || g0.StarLv < 1))
            // 套装第三阶
            || CurShowSuitType == 3 && (g0.Quality < 6 || g0.StarLv < 3 || g0.StepLv < 11)
            // 套装第四阶
            || CurShowSuitType == 4 && (g0.Quality < 7 || g0.StepLv < 11))
        {
            // The item is below the viewed tier's gate, so neither button shows and no costs or
            // bonus rows are filled. Tiers 1 and 2 need quality 5 and star 1, tier 3 quality 6,
            // star 3 and step 11, tier 4 quality 7 and step 11.
            objMakeBtn.SetActive(false);
            objMakeFinish.SetActive(false);
            return;
        }

        // Each tier can be crafted only from the previous tier's suit: tier 1 from no suit, tier 2
        // from SuitID1 and so on. An item carrying SuitID1 viewed at tier 2 gets canMake true;
        // viewed at tier 1 it shows the finished button instead.
        NowSuitID = g0.GetSuitIDBySuitType(CurShowSuitType);
        switch (CurShowSuitType)
        {
            case 1:
                canMake = (suitid == 0);
                break;
            case 2:
                canMake = (suitid == g0.SuitID1);
                break;
            case 3:
                canMake = (suitid == g0.SuitID2);
                break;
            case 4:
                canMake = (suitid == g0.SuitID3);
                break;
        }

        if (!canMake)
        {
            for (int i = 0; i < 3; i++)
            {
                itemCost[i].ShowEmpty();
            }
        }
        else
        {
            SetSuitCostData((int)g0.EquipPos, g0.StepLv);
        }
        objMakeBtn.SetActive(canMake);
        objMakeFinish.SetActive(!canMake);

        // Bonus rows are filled whether or not the tier can be crafted.
        SetSuitProInfo();
    }

    /// <summary>
    /// Titles the suit with the pieces the player owns out of the maximum, such as name(2/4), and
    /// fills up to three bonus rows from the suit's list, hiding the rest; an unknown suit leaves
    /// what ShowEmpty set.
    /// </summary>
    private void SetSuitProInfo()
    {
        SuitInfo si = UnitySingleton<DataManager>.Instance.GetSuitInfoByID(NowSuitID);
        if (si == null)
            return;

        int count = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameSuitCount(NowSuitID);
        labSuitName.text = UnitySingleton<DataManager>.Instance.GetString(si.NameIndex) + "(" + count + "/" + si.MaxSuitCount + ")";
        for (int i = 0; i < 3; i++)
        {
            if (i < si.scil.Count)
            {
                itemPro[i].SetData(si.scil[i], count);
            }
            else
                itemPro[i].Hide();
        }
        uTab.repositionNow = true;
    }

    /// <summary>
    /// Looks up the materials for this tier and equipment slot, the amounts for the step level and
    /// the material IDs for the player's occupation; if any lookup fails the cost slots stay empty.
    /// Slot 1 is filled for every tier, slots 2 and 3 from tier 2 up, each only when amount and ID
    /// are both positive. Needing 5 with 3 held shows both numbers and adds that ID to
    /// NotEnoughStuffList.
    /// </summary>
    private void SetSuitCostData(int pos, int stepLV)
    {
        SuitPosCostStuff spcs = UnitySingleton<DataManager>.Instance.GetSuitPosStuff(CurShowSuitType, pos);
        if (spcs == null)
            return;
        SuitStepCost ssc = UnitySingleton<DataManager>.Instance.GetSuitCost(CurShowSuitType, spcs.BaseIndex, stepLV);
        SuitOccCost occ = spcs.GetOccSuitStuff(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation);
        if (ssc == null || occ == null)
            return;

        if (ssc.StuffCount1 > 0 && occ.StuffID1 > 0)
        {
            uint count1 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(occ.StuffID1);
            itemCost[0].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(occ.StuffID1));
            itemCost[0].SetNumShow(ssc.StuffCount1, (int)count1);
            if (count1 < ssc.StuffCount1)
                NotEnoughStuffList.Add(occ.StuffID1);
        }

        if (CurShowSuitType >= 2)
        {
            if (ssc.StuffCount2 > 0 && occ.StuffID2 > 0)
            {
                uint count2 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(occ.StuffID2);
                itemCost[1].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(occ.StuffID2));
                itemCost[1].SetNumShow(ssc.StuffCount2, (int)count2);
                if (count2 < ssc.StuffCount2)
                    NotEnoughStuffList.Add(occ.StuffID2);
            }
            if (ssc.StuffCount3 > 0 && occ.StuffID3 > 0)
            {
                uint count3 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(occ.StuffID3);
                itemCost[2].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(occ.StuffID3));
                itemCost[2].SetNumShow(ssc.StuffCount3, (int)count3);
                if (count3 < ssc.StuffCount3)
                    NotEnoughStuffList.Add(occ.StuffID3);
            }
        }
    }

    /// <summary>
    /// Sends nothing unless the last ShowSuitDetail allowed crafting; with a material short it
    /// opens the tip for the first one. The request carries the displayed item's ID and the tier as
    /// a byte.
    /// </summary>
    public void TryMake()
    {
        if (!canMake)
            return;
        if (NotEnoughStuffList.Count > 0)
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(NotEnoughStuffList[0]);
            return;
        }

        MSGC2S_SUIT_RECAST msg = new MSGC2S_SUIT_RECAST();
        msg.nGoodID = CurShowEquipID;
        msg.nType = (byte)CurShowSuitType;

        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public void Hide()
    {
        // Resets the shared tier so CurSuitUIType reads 1 while the panel is closed.
        CurShowSuitType = 1;
        gameObject.SetActive(false);
    }
    public void ShowHelp()
    {
        //"套化属性说明文字：<br/>①铸造/迭代装备后，可获得装备自身的属性；<br/>②铸造/迭代装备后，套化——每件装备可以附加出\r\n一个套装属性，说明如下：<br/>A、首次套化将提升首个属性；<br/>B、第二次套化不能提升首个属性，会增加第二个属性；<br/>C、第三次套化不能提升前置属性，会增加第三\r\n个属性；<br/>D、都要满足装备升级要求，装备越高等级对应的三个属性值越高。
        UnitySingleton<UIManager>.Instance.ShowHelp(UnitySingleton<DataManager>.Instance.GetString(501758), 100242, NGUIText.Alignment.Left);
    }

    #endregion

    /// <summary>
    /// A selection is drawn and then cleared. A finished craft is handled only when it concerns the
    /// displayed item: the ID is cleared first so ShowSuitDetail does not skip that item, the
    /// effect plays and the item is redrawn from the player's equipment with the success tip.
    /// ShowMakeEnd is cleared either way.
    /// </summary>
    void FixedUpdate()
    {
        if (WantShowGoods != null)
        {
            ShowSuitDetail(WantShowGoods);
            WantShowGoods = null;
        }

        if (ShowMakeEnd > 0)
        {
            if (CurShowEquipID == ShowMakeEnd)
            {
                //data clear     
                CurShowEquipID = 0;

                //effect
                makeEffect.Play();
                ShowSuitDetail(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipmentByID(ShowMakeEnd), true);
            }
            ShowMakeEnd = 0;
        }
    }
}
