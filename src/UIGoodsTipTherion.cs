/*
 * Fills a goods tip panel for one item and checks the main player's level and four attribute
 * values against that item's limits. SetTherionData fills the name, icon, base and legend property
 * rows and the bottom text. SetSize then measures the table and fits the scrolling panel's clip
 * region to it. GetLimitStr builds the requirement text and, as it goes, records the error code
 * and each attribute's shortfall in shared fields. ShowEquipTip and OnMessageEvent read those
 * fields, so they reflect the most recent GetLimitStr call. Confirming the add-point prompt sends
 * the shortfalls to the server.
 */
using UnityEngine;

public class UIGoodsTipTherion : UIGoodsTipBase
{
    /// <summary>
    /// Scrolling panel that holds the property table; InitStartPos rewrites its clip region on
    /// every SetSize.
    /// </summary>
    private UIPanel uiPanel;
    /// <summary>
    /// Spring component on the same panel; it is disabled whenever the panel is reset to its start
    /// position.
    /// </summary>
    private SpringPanel sp;

    private UITable uTable;
    protected Item_GBP itemGBP;
    protected Item_GLP itemGLP;
    private UILabel labBottemDesc;

    //是否初始化
    private bool bInit = false;

    //装备属性消耗错误类型   0正常没问题   2等级不足   3属性点不够
    int EquipErrorType = 0;

    //需要各个属性点
    int[] ProNeed = new int[4] { 0, 0, 0, 0 };
    //需要总属性点
    int totalNeedProPoint = 0;

    /// <summary>
    /// Each attribute's required value, indexed like ProNeed. An entry is written only when that
    /// limit is positive and is not cleared between calls, but ShowEquipTip reads it only where
    /// ProNeed is positive, and that always follows a fresh write.
    /// </summary>
    int[] equipNEed = new int[4] { 0, 0, 0, 0 };

    #region 基础数据
    // 组件初始化
    protected override void InitComponent()
    {
        // The guard makes repeated calls cheap, so SetTherionData can call this every time without
        // finding the children again.
        if (bInit)
        {
            return;
        }
        bInit = true;

        base.InitComponent();

		labName=tranTop.FindChild("Lab_Name").GetComponent<UILabel>();
		itemGood=tranTop.FindChild("ItemMyGoods").GetComponent<Item_Good>();
		itemGood.Init (GoodsPosType.OtherDefault);
        uiPanel = tranMid.FindChild("Panel").GetComponent<UIPanel>();

        uTable = uiPanel.transform.FindChild("Tabel").GetComponent<UITable>();
		itemGBP=uTable.transform.FindChild("Item_GBaseP").GetComponent<Item_GBP>();
		itemGLP=uTable.transform.FindChild("Item_GLegendP").GetComponent<Item_GLP>();

        sp = uiPanel.GetComponent<SpringPanel>();

		sprProcess=tranMid.FindChild("ProgressB/Foreground").GetComponent<UISprite>();
        labBottemDesc = tranBottom.FindChild("Lab_Desc").GetComponent<UILabel>();
    }

    // 最基础数据信息 最第一刷新
    protected override void SetAllData()
    {
    }

    // 设置数据显示
    public void SetTherionData(GoodsData gdata)
    {
        InitComponent();
        // Clears the error code before GetLimitStr runs again. GetLimitStr itself never resets it,
        // so without this a stale code would carry over from the previous item.
        EquipErrorType = 0;

        labName.text = gdata.GetName();
        itemGood.SetData(gdata);
        itemGBP.SetData(null, gdata.addInfo, gdata.MaxUpgradeLevel > 0, gdata.BaseDescID, 1);
        itemGLP.ShowLegendPro(gdata.Quality, (int)gdata.EquipPos, gdata.StepLv, 1, 0, 0, 0);
        // The description is shown only for a positive DescID. The trade check below can override
        // both the text and the visibility.
        labBottemDesc.enabled = gdata.DescID > 0;
        if (gdata.DescID > 0)
        {
            labBottemDesc.text = gdata.DescString;
        }
        else
        {
            labBottemDesc.text = string.Empty;
        }

        // In the two trade entry types, a donatable item replaces the description with its donor
        // value and is forced visible, even when DescID is 0.
        if (uigtips.curEnterType == GoodsPosType.UITradeDonor || uigtips.curEnterType == GoodsPosType.UITradeExchang)
        {
            if (gs != null && gs.CanDonor)
            {
                labBottemDesc.text = string.Format(DataManager.Instance.GetString(510609), gs.DonorValue);
                labBottemDesc.enabled = true;
            }
        }

        NGUITools.UpdateWidgetCollider(labBottemDesc.gameObject, true);

        // Turning the object off and on again fires Unity's OnDisable and OnEnable handlers, so
        // enable-time logic runs for the new data even if the panel was already showing.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    // 初始化开始位置
    void InitStartPos(int NowSizeY)
    {
        // The clip height always ends up equal to NowSizeY, and its centre moves down by half the
        // extra height. For example, 250 gives dis 100, centre 83 and height 250, while 150 gives
        // centre 133 and height 150. An odd dis loses half a pixel to integer division.
        int dis = NowSizeY - 150;
        uiPanel.baseClipRegion = new Vector4(0, 133 - dis / 2, 388, 150 + dis);
        uiPanel.clipOffset = new Vector2(0, -4);
        uiPanel.transform.localPosition = new Vector3(0, -180, 0);
        // Disabling the SpringPanel stops any running spring animation from pulling the panel away
        // from the position just set.
        sp.enabled = false;
    }
	protected string GetLimitStr(GoodsData gd)
	{
		string str=string.Empty;
		string strAddpoint=DataManager.Instance.GetString(500071);
		Player mp=PlayerManager.Instance.MainPlayer;
		if (gd.LevelLimit>0)
		{
            if (mp.byLevel < gd.LevelLimit)
            {
                // If the code is already 1 it stays 1; any other value becomes 2, so a level
                // shortfall outranks an attribute shortfall.
                EquipErrorType = EquipErrorType != 1 ? 2 : 1;
                str = MyColor.SetColor(string.Format(DataManager.Instance.GetString(501101), Helper.SupremeLvOtherNum((uint)gd.LevelLimit)), EMyColor.Red);
            }
            else
            {
                str = string.Format(DataManager.Instance.GetString(501101), Helper.SupremeLvOtherNum((uint)gd.LevelLimit));
            }
		}

		// The shortfalls are rebuilt from zero on each call, so an attribute with no limit or no
		// deficit ends at 0.
		for(int i=0;i<4;i++)
		{
            ProNeed[i] = 0;
        }

		totalNeedProPoint=0;
		if (gd.StrenLimit>0)
		{
			equipNEed[0]=gd.StrenLimit;
			if (!string.IsNullOrEmpty(str))
			{
				str+="\n";
			}
            if (mp.GetPlayerFightProperty(FightShapePropType.FSPT_STRENGTH) < (ulong)gd.StrenLimit)
			{
                // Code 3 is set only while no error is recorded yet, so an earlier level error (2)
                // is kept.
                EquipErrorType = EquipErrorType != 0 ? EquipErrorType : 3;
                // The shortfall is the limit minus the current value. For example, a limit of 50
                // with strength 38 gives 12, which is added to the total.
                ProNeed[0] = gd.StrenLimit - (int)mp.GetPlayerFightProperty(FightShapePropType.FSPT_STRENGTH);
                totalNeedProPoint += ProNeed[0]; str +=
                    MyColor.SetColor(string.Format(DataManager.Instance.GetString(501102),
                    gd.StrenLimit + string.Format(strAddpoint, ProNeed[0])), EMyColor.Red);
			}
			else
			{
				str+=string.Format(DataManager.Instance.GetString(501102),gd.StrenLimit);
			}
		}
		
		if (gd.IntellLimit>0)
		{
			equipNEed[1]=gd.IntellLimit;
			if (!string.IsNullOrEmpty(str))
			{
				str+="\n";
			}
            if (mp.GetPlayerFightProperty(FightShapePropType.FSPT_INTELLIGENCE) < (ulong)gd.IntellLimit)
			{
                EquipErrorType = EquipErrorType != 0 ? EquipErrorType : 3;
                ProNeed[1] = gd.IntellLimit - (int)mp.GetPlayerFightProperty(FightShapePropType.FSPT_INTELLIGENCE);
                totalNeedProPoint += ProNeed[1];
				str+=MyColor.SetColor(string.Format(DataManager.Instance.GetString(501103),gd.IntellLimit)+string.Format(strAddpoint,ProNeed[1]),EMyColor.Red);
			}
			else
			{
				str+=string.Format(DataManager.Instance.GetString(501103),gd.IntellLimit);
			}
		}
		
		if (gd.PhyLimit>0)
		{
			equipNEed[2]=gd.PhyLimit;
			if (!string.IsNullOrEmpty(str))
			{
				str+="\n";
			}
            if (mp.GetPlayerFightProperty(FightShapePropType.FSPT_PHYSICAL) < (ulong)gd.PhyLimit)
			{
                EquipErrorType = EquipErrorType != 0 ? EquipErrorType : 3;
                ProNeed[2] = gd.PhyLimit - (int)mp.GetPlayerFightProperty(FightShapePropType.FSPT_PHYSICAL);
                totalNeedProPoint += ProNeed[2];
				str+=MyColor.SetColor(string.Format(DataManager.Instance.GetString(501105),gd.PhyLimit)+string.Format(strAddpoint,ProNeed[2]),EMyColor.Red);
			}
			else
			{
				str+=string.Format(DataManager.Instance.GetString(501105),gd.PhyLimit);
			}
		}
		
		if (gd.AgileLimit>0)
		{
			equipNEed[3]=gd.AgileLimit;
			if (!string.IsNullOrEmpty(str))
			{
				str+="\n";
			}
            if (mp.GetPlayerFightProperty(FightShapePropType.FSPT_AGILE) < (ulong)gd.AgileLimit)
			{
                EquipErrorType = EquipErrorType != 0 ? EquipErrorType : 3;
                ProNeed[3] = gd.AgileLimit - (int)mp.GetPlayerFightProperty(FightShapePropType.FSPT_AGILE);
                totalNeedProPoint += ProNeed[3];
				str+=MyColor.SetColor(string.Format(DataManager.Instance.GetString(501104),gd.AgileLimit)+string.Format(strAddpoint,ProNeed[3]),EMyColor.Red);
			}
			else
			{
				str+=string.Format(DataManager.Instance.GetString(501104),gd.AgileLimit);
			}
		}
        mp = null;
		return str;
	}

    public int EquipErrType()
    {
        return EquipErrorType;
    }

    public void ShowEquipTip()
    {
        // Branches on whether the player's unspent points can cover every shortfall.
        if (totalNeedProPoint > PlayerManager.Instance.MainPlayer.SurplusPropPoint)
        {
            string pro = string.Empty;
            string equpProntInfo = string.Empty;
            // The points still missing after all unspent points are used; this branch ensures the
            // value is positive.
            int lessPorpPoint = (int)(totalNeedProPoint - PlayerManager.Instance.MainPlayer.SurplusPropPoint);

            if (ProNeed[0] > 0)
            {
				equpProntInfo += DataManager.Instance.GetString(98930)+equipNEed[0];
				pro += DataManager.Instance.GetString(98930) + ProNeed[0];
            }
            if (ProNeed[1] > 0)
            {
                if (!string.IsNullOrEmpty(equpProntInfo))
                {
                    // Each list uses a full-width comma between entries; the two lists stay in
                    // step because both gain an entry under the same condition.
                    equpProntInfo += "，";
                    pro += "，";
                }
                equpProntInfo += DataManager.Instance.GetString(98933) + equipNEed[1];
                pro += DataManager.Instance.GetString(98933) + ProNeed[1];
            }
            if (ProNeed[2] > 0)
            {
                if (!string.IsNullOrEmpty(equpProntInfo))
                {
                    equpProntInfo += "，";
                    pro += "，";
                }
                equpProntInfo += DataManager.Instance.GetString(98932) + equipNEed[2];
                pro += DataManager.Instance.GetString(98932) + ProNeed[2];
            }
            if (ProNeed[3] > 0)
            {
                if (!string.IsNullOrEmpty(equpProntInfo))
                {
                    equpProntInfo += "，";
                    pro += "，";
                }
                equpProntInfo += DataManager.Instance.GetString(98931) + equipNEed[3];
                pro += DataManager.Instance.GetString(98931) + ProNeed[3];
            }

            // Works out how many levels are needed with ceiling division, at 5 points per level
            // below OccStage 2 and 6 after that. For example, 13 missing points at 5 per level
            // gives 13/5 = 2 with remainder 3, so 3 levels.
            int oneLvAddPointNum =  PlayerManager.Instance.MainPlayer.OccStage<2?5:6;
            int needLv = lessPorpPoint / oneLvAddPointNum;
            if (lessPorpPoint % oneLvAddPointNum > 0)
            {
                needLv++;
            }

            // NGUI colour markup that turns the shortfall list red.
            pro = "[ff0000]" + pro + "[-]";
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK,
                string.Format(DataManager.Instance.GetString(500029),equpProntInfo, pro,needLv), MessageDisposType.NULL);
        }
        else
        {
            // Enough unspent points exist, so the prompt lists only the shortfalls and offers to
            // assign them. Its answer comes back through OnMessageEvent.
            string pro = string.Empty;
            if (ProNeed[0] > 0) { pro = DataManager.Instance.GetString(98930) + ProNeed[0]; }
            if (ProNeed[1] > 0) 
            {
                if (!string.IsNullOrEmpty(pro)) { pro += "，"; }
                pro += DataManager.Instance.GetString(98933) + ProNeed[1];
            }
            if (ProNeed[2] > 0) 
            {
                if (!string.IsNullOrEmpty(pro)) { pro += "，"; }
                pro += DataManager.Instance.GetString(98932) + ProNeed[2];
            }
            if (ProNeed[3] > 0) 
            {
                if (!string.IsNullOrEmpty(pro)) { pro += "，"; }
                pro += DataManager.Instance.GetString(98931) + ProNeed[3];
            }
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel,
                string.Format(DataManager.Instance.GetString(500030), pro), MessageDisposType.EquipAddPoint, OnMessageEvent);
        }
    }

    public void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (messageType == MessageDisposType.EquipAddPoint)
        {
            if (Event == EBtnType.OK)
            {
                MSGC2S_PROPERTY_ASSIGNPOINT msg = new MSGC2S_PROPERTY_ASSIGNPOINT();
                int needNum = 0;
                int i = 0;
                // First pass counts the attributes that need points, so the array can be sized
                // exactly.
                for (i = 0; i < 4; i++)
                {
                    if (ProNeed[i] > 0)
                    {
                        needNum++;
                    }
                }
                msg.num = (uint)needNum;
                msg.mInfo = new MsgAddPiointInfo[msg.num];
                int order = 0;
                for (i = 0; i < 4; i++)
                {
                    if (ProNeed[i] > 0)
                    {
                        MsgAddPiointInfo addInfo = new MsgAddPiointInfo();
                        // Property ids start at 1, in ProNeed order: strength 1, intelligence 2,
                        // physical 3, agile 4. For example, ProNeed {12,0,5,0} sends num 2 with
                        // entries (1,12) and (3,5).
                        addInfo.nProp = (uint)(i + 1);
                        addInfo.nPoint =(uint) ProNeed[i];
                        msg.mInfo[order] = addInfo;
                        order++;
                    }
                }

                // The equipment id is filled only when item data is present; otherwise the message
                // is sent without it.
                if (gs != null)
                {
                    msg.EquipID = gs.ID;
                }
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            }
        }
    }

    protected override void SetSize()
    {
        // The bottom area is 85 high, plus the printed height of the description when it is shown.
        SetBottomSize(labBottemDesc.enabled ? 85 + (int)labBottemDesc.printedSize.y : 85);
        // Lays out the rows first so the measured bounds match the current content.
        uTable.Reposition();
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(uTable.transform);
        SetMidSize((int)b.size.y);
        // The sprite under ProgressB is shown only when the content is taller than the panel's
        // visible area; its size comes from mid_size.
        if (b.size.y > uiPanel.GetViewSize().y)
        {
            sprProcess.SetDimensions(mid_size, 6);
            sprProcess.gameObject.SetActive(true);
        }
        else
        {
            sprProcess.gameObject.SetActive(false);
        }

        // Content shorter than 150 still gets a 150-high clip region; taller content gets the mid
        // size just set.
        if (b.size.y < 150)
			InitStartPos(150);
        else
        InitStartPos(mid_size);

        uTable.Reposition();
        // Lays out the table again after the clip change and pins it at a fixed local offset
        // before the base sizing runs.
        uTable.transform.localPosition = new Vector3(0, 205);
        base.SetSize();
    }
    #endregion

}
