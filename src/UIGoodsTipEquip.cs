/*
 * Fills the equipment tooltip and sizes its scrollable middle section to the content.
 * InitComponent finds every widget under the three sections. SetAllData fills them either from the
 * runtime item, when one exists, or from the static record alone, and adds wing, description and
 * trade-value parts. GetLimitStr builds the level and attribute requirement text. As it does so,
 * it records the error type and the per-attribute shortfall in ProNeed and totalNeedProPoint.
 * ShowEquipTip and OnMessageEvent later read these to show a dialog and send a point-assignment
 * request. SetSize measures the table and sets the top, middle and bottom heights before the base
 * SetPos lays them out.
 */
using UnityEngine;

public class UIGoodsTipEquip : UIGoodsTipBase
{
    private UILabel labScroe = null;
    private UILabel labNeed = null;
    private GameObject objIsEquip = null;
    private UIPanel uiPanel = null;
    private SpringPanel sp = null;
    private UITable uTable = null;

    //装备模块
    protected Item_GBP itemGBP = null;
    protected Item_GJBP itemGJBP = null;
    protected Item_GLP itemGLP = null;
    protected Item_GIP itemGIP = null;
    protected Item_GXLP itemGXLP = null;
    protected Item_GJLP itemGJLP = null;
    protected Item_GQLP itemSuitP = null;
    protected Item_GUP itemGUP = null; //翅膀升级信息
    protected Item_GZJP itemGZJP = null;
    protected Item_GWYJP itemGWYJP = null; 
    protected Itme_GWCQP itemGWCQP = null;
    private UILabel labOcc = null;
    private UILabel labPos = null;
    private UILabel labBottemDesc = null;
    private UILabel labPeiShiType = null;

    private bool bInit = false;
    //判断装备是否可用 0可用 1等级/职业不符 2属性不符 3等级属性不符
    int EquipErrorType = 0;
    //红色的时候点击，显示加属性，属性加的数量   力量    智力   体质   敏捷
    int[] ProNeed = new int[4];
    /// <summary>
    /// Written only for attributes whose requirement is above zero. ShowEquipTip reads an entry
    /// only when the matching ProNeed entry is positive, which happens only in the call that wrote
    /// it.
    /// </summary>
    int[] equipNEed = new int[4];                        //装备所需属性最终值
    /// <summary>
    /// Sum of the ProNeed entries, which ShowEquipTip compares with the player's spare points.
    /// </summary>
    int totalNeedProPoint = 0;

    /// <summary>
    /// Uses its own flag, then calls the base first, because every lookup below starts from
    /// tranTop, tranMid or tranBottom, which the base assigns.
    /// </summary>
    protected override void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        base.InitComponent();
        labName = tranTop.FindChild("Lab_Name").GetComponent<UILabel>();
        itemGood = tranTop.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        itemGood.Init(GoodsPosType.OtherDefault);
        labNeed = tranTop.FindChild("Lab_BaseNeed").GetComponent<UILabel>();
        objIsEquip = tranTop.FindChild("IsEquip").gameObject;
        labScroe = tranTop.FindChild("Lab_Score").GetComponent<UILabel>();
        labLimit = tranTop.FindChild("Lab_LimitTime").GetComponent<UILabel>();

        uiPanel = tranMid.FindChild("Panel").GetComponent<UIPanel>();
        uTable = uiPanel.transform.FindChild("Tabel").GetComponent<UITable>();
        itemGBP = uTable.transform.FindChild("Item_GBaseP").GetComponent<Item_GBP>();
        itemGJBP = uTable.transform.FindChild("Item_GJueBanP").GetComponent<Item_GJBP>();
        itemGLP = uTable.transform.FindChild("Item_GLegendP").GetComponent<Item_GLP>();
        itemGIP = uTable.transform.FindChild("Item_GIP").GetComponent<Item_GIP>();
        itemGUP = uTable.transform.FindChild("Item_GUP").GetComponent<Item_GUP>();
        itemGXLP = uTable.transform.FindChild("Item_GXiLianP").GetComponent<Item_GXLP>();
        itemGJLP = uTable.transform.FindChild("Item_GJingLianP").GetComponent<Item_GJLP>();
        itemGZJP = uTable.transform.FindChild("Item_GZhuanJingP").GetComponent<Item_GZJP>();
        itemGWCQP = uTable.transform.FindChild("Item_GWCQP").GetComponent<Itme_GWCQP>();
        itemGWYJP = uTable.transform.FindChild("Item_GWYJP").GetComponent<Item_GWYJP>();
        itemSuitP = uTable.transform.FindChild("Item_GSP").GetComponent<Item_GQLP>();
        sp = uiPanel.GetComponent<SpringPanel>();
        // The scroll bar that SetSize shows, and stretches to the middle height, when the table is
        // taller than the panel view.
        sprProcess = tranMid.FindChild("ProgressB/Foreground").GetComponent<UISprite>();
        labOcc = tranBottom.FindChild("Lab_Occ").GetComponent<UILabel>();
        labPos = tranBottom.FindChild("Lab_Pos").GetComponent<UILabel>();
        labBottemDesc = tranBottom.FindChild("Lab_Desc").GetComponent<UILabel>();
        labPeiShiType = tranBottom.FindChild("Lab_PeiShiType").GetComponent<UILabel>();
    }

    protected override void SetAllData()
    {
        base.SetAllData();

        isRealGood = (gs != null);

        // Reset before the occupation check and GetLimitStr, which only raise it from zero.
        EquipErrorType = 0;


        //装备
        if (gd.Type == GOODS_TYPE.GT_ORNAMENT)  //配饰
        {
            // Ornaments hide the occupation caption, say whether they can be added, and use the
            // requirement label only for CondRoomCanDes when CondRoomCanUP is 0.
            tranBottom.FindChild("_Lab").gameObject.SetActive(false);
            labPeiShiType.text = gd.OrnamentCanAdd == 1 ? UnitySingleton<DataManager>.Instance.GetString(532106) : UnitySingleton<DataManager>.Instance.GetString(532107);
            labOcc.text = string.Empty;
            labNeed.text = string.Empty;
            labNeed.text = gd.CondRoomCanUP == 0 ? gd.CondRoomCanDes : string.Empty;
        }
        else
        {
            labOcc.text = Occupation.GetOccName(gd.OccLimit, gd.OccStagelimit);
            tranBottom.FindChild("_Lab").gameObject.SetActive(true);
            labPeiShiType.text = string.Empty; 
            // Fails when the player's occupation stage is below the limit, or when the item names
            // an occupation (OccLimit not 0) other than the player's.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage < gd.OccStagelimit
                || (gd.OccLimit != 0 && gd.OccLimit != UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation))
            {
                EquipErrorType = 1;
                //职业/转职期数不符
                labOcc.color = Color.red;
            }
            else
            {
                labOcc.color = Color.white;
            }

            // Besides returning the text, this call updates EquipErrorType, ProNeed, equipNEed and
            // totalNeedProPoint.
            labNeed.text = GetLimitStr(gd);
        }



        labPos.text = gd.Type != GOODS_TYPE.GT_ORNAMENT
            ? gd.GetGoodsPosName() + string.Format(UnitySingleton<DataManager>.Instance.GetString(101422), gd.StepLv)
            : gd.GetGoodsPeiShiPosName()+ string.Format(UnitySingleton<DataManager>.Instance.GetString(101422), gd.StepLv);

        if (isRealGood)  //有实际装备（神炉指引，商城装备无实际装备）
        {
            labScroe.text = gd.Type != GOODS_TYPE.GT_ORNAMENT
                ? string.Format(UnitySingleton<DataManager>.Instance.GetString(501100), gs.BaseScore, gs.TotalScore) 
                : string.Format(UnitySingleton<DataManager>.Instance.GetString(532133), gs.TotalScore);
            // With a real item the score line takes the upper spot, so the requirement label sits
            // lower than the 134 used in the static branch.
            labNeed.transform.localPosition = new Vector3(-58, 82, 0);   //调整位置


            int LevelAdd = gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL);
            int quality = gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_QUALITY);
            if (quality > 0)
            {
                labName.text = gd.GetNameWithColor(quality);
            }

            if (LevelAdd > 0)
            {
                if (gd.Type == GOODS_TYPE.GT_ORNAMENT)
                {
                    // An ornament upgrade level at or above GetPeiShiMaxNum(1) is shown as +max
                    // instead of its number.
                    labName.text += LevelAdd < UnitySingleton<DataManager>.Instance.GetPeiShiMaxNum(1) ? " [96ff00]+" + LevelAdd + "[-]" : " [96ff00]+max[-]";
                }
                else
                {
                    labName.text = labName.text + " [96ff00]+" + LevelAdd + "[-]";
                }
            }

            objIsEquip.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.BInEquip(gs.ID));
            // The runtime branch feeds each section the item's own rolled data, such as legend
            // properties, inlays, refinement and suit id.
            itemGBP.SetData(gs, gd.addInfo, gd.MaxUpgradeLevel > 0, gd.BaseDescID);
            itemGJBP.SetData(gs.JueBanProList);
            //神装 宝石孔
            if (gd.Type == GOODS_TYPE.GT_ORNAMENT) //配饰
            {
                itemGLP.ShowLegendPro(gs.LegendProList, 1);
            }
            else
            {
                itemGLP.ShowLegendPro(gs.LegendProList, 0);
            }
            

            if (gd.Type == GOODS_TYPE.GT_ORNAMENT) //配饰
            {
                // Ornaments pass empty inlay data in both branches, so the inlay section gets
                // nothing to show.
                itemGIP.SetData(false, null, 0, 0, 0);
            }
            else
            {
                itemGIP.SetData(gd.bCanInlay, gs, (int)gd.EquipPos, gd.StepLv, gd.StarLv);
            }
        
            itemGXLP.SetData(gs);
            itemGJLP.SetData(gs);
            itemGZJP.SetData(gs, gd.addInfo);
            itemSuitP.SetData(gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_SUITID));
        }
        else
        {
            objIsEquip.SetActive(false);
            labNeed.transform.localPosition = new Vector3(-58, 134, 0);  //调整位置
            labScroe.text = "";

            // Without a runtime item, each section gets null or template values derived from
            // quality, equip position and step level.
            itemGBP.SetData(null, gd.addInfo, gd.MaxUpgradeLevel > 0, gd.BaseDescID);
            itemGJBP.SetData(gd.IsAngelArms, gd.Quality, (int)gd.EquipPos, gd.StepLv);
            if (gd.Type == GOODS_TYPE.GT_ORNAMENT)
            {
                itemGLP.ShowLegendPro(gd.Quality, (int)gd.EquipPos, gd.StepLv, 0, 1, (int)(gd.OrnamentPos), gd.StepLv);
            }
            else
            {
                itemGLP.ShowLegendPro(gd.Quality, (int)gd.EquipPos, gd.StepLv, 0, 0);
            }

     
            if (gd.Type == GOODS_TYPE.GT_ORNAMENT) //配饰
            {
                itemGIP.SetData(false, null, 0, 0, 0);
            }
            else
            {
                itemGIP.SetData(gd.bCanInlay, null, (int)gd.EquipPos, gd.StepLv, gd.StarLv);
            }

            itemGXLP.SetData(gd);
            itemGJLP.SetData(gs, false);
            itemGZJP.SetData(null, gd.addInfo);
            itemSuitP.SetData(gd.GetAddValue(EGOODS_ADDON_PRO.EGAP_SUITID));
        }


        //隐藏可能不显示的控件
        itemGUP.Hide();
        itemGWCQP.Hide();
        itemGWYJP.Hide();

        //设置翅膀部分
        if (gd.EquipPos == EQUIP_POS.EPOS_WINGS)   //翅膀
        {
            itemGBP.ShowWingInfo(gs, gd);
            if (isRealGood && UnitySingleton<PlayerManager>.Instance.MainPlayer.BInEquip(gs.ID))
            {
                itemGUP.ShowInfo();
            }

            // An empty wing refine table logs an error and returns here, so the description, trade
            // value, collider update and reactivation below are skipped for this item.
            if (UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList.Count == 0)
            {
                Debug.LogError("策划没有配对翅膀精炼表");
                return;
            }
            // Each wing section is shown once the step level reaches the wingLimit of the matching
            // entry in the refine table.
            if (gd.StepLv >= UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[0].wingLimit || 
                gd.StepLv >= UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[1].wingLimit)
            {
                itemGWCQP.SetData();
            }

            if (gd.StepLv >= UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[2].wingLimit)
            {
                itemGWYJP.SetData();
            }
        }

        //Dest 显示
        labBottemDesc.enabled = gd.DescID > 0;
        if (gd.DescID > 0)
        {
            labBottemDesc.text = gd.DescString;
        }
        else
        {
            labBottemDesc.text = string.Empty;
        }

        //交易管理 固定值显示
        if (uigtips.curEnterType == GoodsPosType.UITradeDonor || uigtips.curEnterType == GoodsPosType.UITradeExchang)
        {
            if (gs != null && gs.CanDonor)
            {
                labBottemDesc.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(510609), gs.DonorValue);
                labBottemDesc.enabled = true;
            }
        }

        // Runs after the description text is final, so the label's collider matches its new size.
        NGUITools.UpdateWidgetCollider(labBottemDesc.gameObject);

        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    private void InitStartPos(int NowSizeY)
    {
        // Makes the clip height equal to NowSizeY while keeping the top edge at 208. With 150 the
        // center is 133 and the height is 150. With 250 the offset is 100, so the center is 83 and
        // the height is 250, and 83 + 125 = 208.
        int DefaultClipOffset_Y = NowSizeY - default_mid_size;
        uiPanel.baseClipRegion = new Vector4(0, 133 - DefaultClipOffset_Y / 2, 388, default_mid_size + DefaultClipOffset_Y);
        uiPanel.clipOffset = new Vector2(0, -4);
        // Resetting the panel position and clip offset, and disabling the SpringPanel, stops any
        // spring motion in progress and puts the content back in its starting position.
        uiPanel.transform.localPosition = new Vector3(0, -180, 0);
        sp.enabled = false;
    }

    /// <summary>
    /// Builds the requirement text: a level line first, then one line per attribute with a
    /// requirement above zero, joined by newlines. Unmet requirements are red. Example: a strength
    /// limit of 100 against a player value of 80 sets ProNeed[0] to 20, adds 20 to the total and
    /// appends the 500071 shortfall text.
    /// </summary>
    protected string GetLimitStr(GoodsData gd)
    {
        string LimitStr = string.Empty;
        string ProNoEnoughFormat = UnitySingleton<DataManager>.Instance.GetString(500071);
        Player alcontext = UnitySingleton<PlayerManager>.Instance.MainPlayer;

        if (gd.LevelLimit > 0)
        {
            if (alcontext.byLevel < gd.LevelLimit)
            {
                // The level check runs before any attribute check, so the code is 0 or 1 here, and
                // an occupation error of 1 is kept.
                EquipErrorType = (EquipErrorType != 1) ? 2 : 1;
                LimitStr = MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(501101), Helper.SupremeLvOtherNum((uint)gd.LevelLimit)), EMyColor.Red);
            }
            else
            {
                LimitStr = string.Format(UnitySingleton<DataManager>.Instance.GetString(501101), Helper.SupremeLvOtherNum((uint)gd.LevelLimit));
            }
        }


        for (int i = 0; i < 4; i++)
        {
            ProNeed[i] = 0;
        }

        totalNeedProPoint = 0;

        if (gd.StrenLimit > 0)
        {
            equipNEed[0] = gd.StrenLimit;
            if (!string.IsNullOrEmpty(LimitStr))
            {
                LimitStr += '\n';
            }
            if (alcontext.GetPlayerFightProperty(FightShapePropType.FSPT_STRENGTH) < (ulong)gd.StrenLimit)
            {
                // Takes 3 only when no occupation or level error has been recorded.
                EquipErrorType = EquipErrorType == 0 ? 3 : EquipErrorType;
                ProNeed[0] = gd.StrenLimit - (int)alcontext.GetPlayerFightProperty(FightShapePropType.FSPT_STRENGTH);
                totalNeedProPoint += ProNeed[0];
                LimitStr += MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(501102), 
                    gd.StrenLimit + string.Format(ProNoEnoughFormat, ProNeed[0])), EMyColor.Red);
            }
            else
            {
                LimitStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(501102), gd.StrenLimit);
            }
        }
        if (gd.IntellLimit > 0)
        {
            equipNEed[1] = gd.IntellLimit;
            if (!string.IsNullOrEmpty(LimitStr))
            {
                LimitStr += '\n';
            }
            if (alcontext.GetPlayerFightProperty(FightShapePropType.FSPT_INTELLIGENCE) < (ulong)gd.IntellLimit)
            {
                EquipErrorType = EquipErrorType == 0 ? 3 : EquipErrorType;

                ProNeed[1] = gd.IntellLimit - (int)alcontext.GetPlayerFightProperty(FightShapePropType.FSPT_INTELLIGENCE);
                totalNeedProPoint += ProNeed[1];
                LimitStr += MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(501103), gd.IntellLimit) + string.Format(ProNoEnoughFormat, ProNeed[1]), EMyColor.Red);
            }
            else
            {
                LimitStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(501103), gd.IntellLimit);
            }
        }
        if (gd.PhyLimit > 0)
        {
            equipNEed[2] = gd.PhyLimit;
            if (!string.IsNullOrEmpty(LimitStr))
            {
                LimitStr += '\n';
            }
            if (alcontext.GetPlayerFightProperty(FightShapePropType.FSPT_PHYSICAL) < (ulong)gd.PhyLimit)
            {
                EquipErrorType = EquipErrorType == 0 ? 3 : EquipErrorType;

                ProNeed[2] = gd.PhyLimit - (int)alcontext.GetPlayerFightProperty(FightShapePropType.FSPT_PHYSICAL);
                totalNeedProPoint += ProNeed[2];
                LimitStr += MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(501105), gd.PhyLimit) + string.Format(ProNoEnoughFormat, ProNeed[2]), EMyColor.Red);
            }
            else
            {
                LimitStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(501105), gd.PhyLimit);
            }
        }
        if (gd.AgileLimit > 0)
        {
            equipNEed[3] = gd.AgileLimit;
            if (!string.IsNullOrEmpty(LimitStr))
            {
                LimitStr += '\n';
            }
            if (alcontext.GetPlayerFightProperty(FightShapePropType.FSPT_AGILE) < (ulong)gd.AgileLimit)
            {
                EquipErrorType = EquipErrorType == 0 ? 3 : EquipErrorType;
                ProNeed[3] = gd.AgileLimit - (int)alcontext.GetPlayerFightProperty(FightShapePropType.FSPT_AGILE);
                totalNeedProPoint += ProNeed[3];
                LimitStr += MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(501104), gd.AgileLimit) + string.Format(ProNoEnoughFormat, ProNeed[3]), EMyColor.Red);
            }
            else
            {
                LimitStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(501104), gd.AgileLimit);
            }
        }

        alcontext = null;

        return LimitStr;
    }

    /// <summary>
    /// Reflects the most recent SetAllData call, so it is only meaningful after data has been set.
    /// </summary>
    public int EquipErrType()
    {
        return EquipErrorType;
    }

    public void ShowEquipTip()
    {
        // If the shortfall exceeds the spare points, an OK-only message lists the required values,
        // the missing amounts in red, and the number of levels needed. Otherwise a confirm dialog
        // offers to spend the points.
        if (totalNeedProPoint > UnitySingleton<PlayerManager>.Instance.MainPlayer.SurplusPropPoint)
        {
            string NeedText = string.Empty;
            string falseinfo = string.Empty;
            int yongqiprice = (int)(totalNeedProPoint - UnitySingleton<PlayerManager>.Instance.MainPlayer.SurplusPropPoint);
            if (ProNeed[0] > 0)
            {
                NeedText += UnitySingleton<DataManager>.Instance.GetString(98930) + equipNEed[0];
                falseinfo += UnitySingleton<DataManager>.Instance.GetString(98930) + ProNeed[0];
            }
            if (ProNeed[1] > 0)
            {
                if (!string.IsNullOrEmpty(NeedText))
                {
                    NeedText += '，';
                    falseinfo += '，';
                }

                NeedText += UnitySingleton<DataManager>.Instance.GetString(98933) + equipNEed[1];
                falseinfo += UnitySingleton<DataManager>.Instance.GetString(98933) + ProNeed[1];
            }
            if (ProNeed[2] > 0)
            {
                if (!string.IsNullOrEmpty(NeedText))
                {
                    NeedText += '，';
                    falseinfo += '，';
                }

                NeedText += UnitySingleton<DataManager>.Instance.GetString(98932) + equipNEed[2];
                falseinfo += UnitySingleton<DataManager>.Instance.GetString(98932) + ProNeed[2];
            }
            if (ProNeed[3] > 0)
            {
                if (!string.IsNullOrEmpty(NeedText))
                {
                    NeedText += '，';
                    falseinfo += '，';
                }

                NeedText += UnitySingleton<DataManager>.Instance.GetString(98931) + equipNEed[3];
                falseinfo += UnitySingleton<DataManager>.Instance.GetString(98931) + ProNeed[3];
            }



            // Levels needed is the point deficit divided by points per level, rounded up. Example:
            // a total need of 23 with 10 spare gives 13, and at 5 per level 13 / 5 = 2 remainder
            // 3, so 3.
            int PointPlus = UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage < 2 ? 5 : 6;
            int RelivePlus = yongqiprice / PointPlus;
            if ((yongqiprice % PointPlus) > 0)
            {
                RelivePlus++;
            }
            falseinfo = "[ff0000]" + falseinfo + "[-]";
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK,
                string.Format(UnitySingleton<DataManager>.Instance.GetString(500029), NeedText, falseinfo, RelivePlus),
                MessageDisposType.NULL, null, null);
        }
        else
        {
            string falseinfo = string.Empty;
            if (ProNeed[0] > 0)
            {
                falseinfo = UnitySingleton<DataManager>.Instance.GetString(98930) + ProNeed[0];
            }
            if (ProNeed[1] > 0)
            {
                if (!string.IsNullOrEmpty(falseinfo))
                {
                    falseinfo += '，';
                }

                falseinfo += UnitySingleton<DataManager>.Instance.GetString(98933) + ProNeed[1];
            }
            if (ProNeed[2] > 0)
            {
                if (!string.IsNullOrEmpty(falseinfo))
                {
                    falseinfo += '，';
                }

                falseinfo += UnitySingleton<DataManager>.Instance.GetString(98932) + ProNeed[2];
            }
            if (ProNeed[3] > 0)
            {
                if (!string.IsNullOrEmpty(falseinfo))
                {
                    falseinfo += '，';
                }

                falseinfo += UnitySingleton<DataManager>.Instance.GetString(98931) + ProNeed[3];
            }
            // Uses EquipAddPoint with OnMessageEvent as the callback, so confirming sends the
            // assignment request.
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel,
                string.Format(UnitySingleton<DataManager>.Instance.GetString(500030), falseinfo),
                MessageDisposType.EquipAddPoint, OnMessageEvent, null);
        }
    }
    /// <summary>
    /// Acts only when the EquipAddPoint dialog is confirmed with OK.
    /// </summary>
    public void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (messageType == MessageDisposType.EquipAddPoint && Event == EBtnType.OK)
        {
            MSGC2S_PROPERTY_ASSIGNPOINT asspoint = new MSGC2S_PROPERTY_ASSIGNPOINT();
            int typenum = 0;

            // The first pass counts the positive shortfalls to size the array. The second fills it
            // in attribute order, with nProp as the index plus 1. Example: ProNeed {20,0,5,0}
            // gives num 2 with entries (1,20) and (3,5).
            for (int i = 0; i < 4; i++)
            {
                if (ProNeed[i] > 0)
                {
                    typenum++;
                }
            }

            asspoint.num = (uint)typenum;
            asspoint.mInfo = new MsgAddPiointInfo[asspoint.num];
            int now = 0;
            for (int i = 0; i < 4; i++)
            {
                if (ProNeed[i] > 0)
                {
                    MsgAddPiointInfo MsgInfo = new MsgAddPiointInfo();
                    MsgInfo.nProp = (uint)i + 1;
                    MsgInfo.nPoint = (uint)ProNeed[i];
                    asspoint.mInfo[now] = MsgInfo;
                    now++;
                }
            }
            // The equipment id is attached only when there is a runtime item; otherwise the field
            // keeps the message's default.
            if (gs != null)
            {
                asspoint.EquipID = gs.ID;
            }

            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(asspoint));
        }
    }

    protected override void SetSize()
    {
        //调整tip
        NGUITools.UpdateWidgetCollider(itemGIP.gameObject);
        NGUITools.UpdateWidgetCollider(itemSuitP.gameObject);

        // A visible time-limit label makes the top section 30 taller, and a visible description
        // adds its printed height to the bottom section.
        SetTopSize(labLimit.enabled ? default_top_size + 30: default_top_size);
        SetBottomSize(labBottemDesc.enabled ? default_bottom_size + (int)(labBottemDesc.printedSize.y) : default_bottom_size);
        // The table is repositioned so the bounds reflect the current layout of its visible
        // children.
        uTable.Reposition();
        Bounds bds = NGUIMath.CalculateRelativeWidgetBounds(uTable.transform);

        // Height left for the middle section. Example: a top of 215 and a bottom of 85 leave 380.
        // A 500-tall table then passes 370, which SetMidSize pads back to 380, so the total lands
        // on 680.
        float MaxMidSize = MaxSize - top_size - bottom_size;

        //动态tip大小
        if (MaxMidSize < 410 && bds.size.y > MaxMidSize)
        {
            SetMidSize((int)(MaxMidSize - 10));
        }
        else
        {
            // Otherwise the measured height is used; SetMidSize still adds 10 and caps it at 410.
            SetMidSize((int)(bds.size.y));
        }


        //滚动条
        if (bds.size.y > uiPanel.GetViewSize().y)
        {
            sprProcess.SetDimensions(mid_size, 6);
            sprProcess.gameObject.SetActive(true);
        }
        else
        {
            sprProcess.gameObject.SetActive(false);
        }

        // Content shorter than the default still gets a clip region of the default middle height.
        if (bds.size.y < default_mid_size)
        {
            InitStartPos(default_mid_size);
        }
        else
        {
            InitStartPos(mid_size);
        }

        // Laid out again after the clip region has changed, then pinned at y 205, before the base
        // SetSize positions the three sections.
        uTable.Reposition();

        uTable.transform.localPosition = new Vector3(0, 205);

        base.SetSize();
    }
}
