/*
 * Drives a goods tooltip window: it shows one of six detail panels for an item, lays out a column
 * of action buttons that depends on where the tip was opened, and turns button clicks into server
 * messages, confirmation dialogs or hand-offs to other windows. InitUI must run first, because it
 * binds every panel and button that later calls touch. A caller opens the tip with ShowTip or one
 * of the Show...Good methods, which store the item (gs, gd, moling or rune fields) and the entry
 * type in curEnterType. SetUIPos and SetBtnState then place panels and buttons from that shared
 * state. _OnClick reads the same fields, and confirmation dialogs call back into OnMessageEvent,
 * OnEvnetSend or OnMessageNeedGoodsEvent, which finish the action.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 只负责物品描述信息显示
/// </summary>
public class UIGoodsTips : UIWindow
{
    /// <summary>
    /// The six panels share the UIGoodsTipBase interface; each Show path fills one of them and
    /// hides some of the rest.
    /// </summary>
    UIGoodsTipBase tipEquip;
    /// <summary>
    /// Shows the item the player currently wears beside tipEquip; SetUIPos checks whether this
    /// panel is active to choose the two-column layout.
    /// </summary>
    UIGoodsTipBase tipEquipCompare;
    UIGoodsTipBase tipNormal;
    UIGoodsTipBase tipMoling;
    UIGoodsTipBase tipTherion;
    UIGoodsTipBase tipYsFuShi;

    /// <summary>
    /// gs is the concrete item instance and is null when the tip was opened from GoodsData alone,
    /// because ShowTip(GoodsData) clears it; gd is the item's static data. Most click handlers and
    /// button rules read both, so a Show path must set them before SetBtnState or _OnClick run.
    /// </summary>
    Goods gs;
    GoodsData gd;
    /// <summary>
    /// Records where the tip was opened; it selects the button set in SetBtnState and the action of
    /// several clicks, such as equip versus unequip and which container Put and Out talk to.
    /// </summary>
    public GoodsPosType curEnterType = GoodsPosType.OtherDefault;

    /// <summary>
    /// Quantity passed to the direct-use path of UseGoods.
    /// </summary>
    int curUseNum = 1;

    /// <summary>
    /// Set by InitUI; Hide checks it so that hiding before initialisation does not touch panels
    /// that are still unbound.
    /// </summary>
    bool bInit = false;
    /// <summary>
    /// Extra argument stored by ShowTip; the exchange click (case 14) unboxes it as uint, so in
    /// that entry it must hold a boxed uint or the cast throws.
    /// </summary>
    object add_data;

    /// <summary>
    /// Moling state set by ShowMolingGood: myMolID 0 means no owned instance, molIsLevelMax hides
    /// the upgrade button, and myMolInfo feeds the moling buttons and the split and return actions.
    /// </summary>
    bool molingIsEquip;
    int myMolID;
    bool molIsLevelMax;
    MolDInfo myMolInfo;

    /// <summary>
    /// Filled by ShowMoyingGood, which writes its id into myMolID as well, so the moling click
    /// handlers act on that id after a moying tip.
    /// </summary>
    bool moyingIsEquip;
    int myMoyID;
    bool moyIsLevelMax;
    MolDInfo myMoyInfo;

    /// <summary>
    /// Rune data stored by ShowYsFuShiGood and read by every rune button handler (cases 28 to 31).
    /// </summary>
    GoodsData CurrYsFsGD;

    /// <summary>
    /// Skill id and slot captured by SendYsZC when its confirmation opens, so YsRuneZC can send
    /// them after the user confirms; YsRuneZC resets both to 0.
    /// </summary>
    UInt32 type1skillid = 0;
    int type1position = 0;
    /// <summary>
    /// Binds child objects by path; each FindChild result is dereferenced at once, so a renamed or
    /// missing child throws here. Every panel gets Init(this) so it can call back into this window,
    /// and bInit is set first so Hide works afterwards.
    /// </summary>
    public override void InitUI()
    {
        base.InitUI();
        bInit = true;
        tipNormal = transform.FindChild("objNormal").GetComponent<UIGoodsTipBase>();
        tipEquip = transform.FindChild("objEquip").GetComponent<UIGoodsTipBase>();
        tipEquipCompare = transform.FindChild("ObjCompare").GetComponent<UIGoodsTipBase>();
        tipMoling = transform.FindChild("objMolling").GetComponent<UIGoodsTipBase>();
        tipTherion = transform.FindChild("objTherion").GetComponent<UIGoodsTipBase>();
        tipYsFuShi = transform.FindChild("objFuShi").GetComponent<UIGoodsTipBase>();

        tipNormal.Init(this);
        tipEquip.Init(this);
        tipEquipCompare.Init(this);
        tipMoling.Init(this);
        tipTherion.Init(this);
        tipYsFuShi.Init(this);

        // Every action button lives under this one container; moving tranAllBtn in SetUIPos moves
        // the whole column, while GetButtonPos places each button inside it.
        tranAllBtn = transform.FindChild("Bottons");

        btnEquip = tranAllBtn.FindChild("Btn_Equip").gameObject;

        labBtnEquip = tranAllBtn.FindChild("Btn_Equip/LabT").GetComponent<UILabel>();

        btnPM = tranAllBtn.FindChild("Btn_PM").gameObject;
        btnSale = tranAllBtn.FindChild("Btn_Sale").gameObject;
        btnUse = tranAllBtn.FindChild("Btn_Use").gameObject;
        btnMake = tranAllBtn.FindChild("Btn_DZ").gameObject;

        btnPut = tranAllBtn.FindChild("Btn_Put").gameObject;
        btnOut = tranAllBtn.FindChild("Btn_Out").gameObject;
        btnDecompose = tranAllBtn.FindChild("Btn_Decompose").gameObject;
        btnEnchant = tranAllBtn.FindChild("Btn_Enchant").gameObject;

        btnCompose = tranAllBtn.FindChild("Btn_Compose").gameObject;

        btnForging = tranAllBtn.FindChild("Btn_Forging").gameObject;
        btnHC = tranAllBtn.FindChild("Btn_HC").gameObject;
        btnXQ = tranAllBtn.FindChild("Btn_XQ").gameObject;
        btnReBuy = tranAllBtn.FindChild("Btn_XF").gameObject;
        btnJX = tranAllBtn.FindChild("Btn_JX").gameObject;
        btnDH = tranAllBtn.FindChild("Btn_DH").gameObject;
        
        btnCF = tranAllBtn.FindChild("Btn_CF").gameObject;

        btnJS = tranAllBtn.FindChild("Btn_JS").gameObject;

        btnMolEQ = tranAllBtn.FindChild("Btn_MolEquip").gameObject;
        btnMolUnEQ = tranAllBtn.FindChild("Btn_MolUnEquip").gameObject;
        btnMolUp = tranAllBtn.FindChild("Btn_MolUp").gameObject;
        btnMolMake = tranAllBtn.FindChild("Btn_MolMake").gameObject;
        btnMolFJ = tranAllBtn.FindChild("Btn_MolFJ").gameObject;
        btnMolCF = tranAllBtn.FindChild("Btn_MolCF").gameObject;
        labMolMake = btnMolMake.transform.FindChild("LabBtn").GetComponent<UILabel>();

        btnPSput = tranAllBtn.FindChild("Btn_PSput").gameObject;
        btnPSout = tranAllBtn.FindChild("Btn_PSout").gameObject;
        btnPSadd = tranAllBtn.FindChild("Btn_PSadd").gameObject;
        btnPSstepUp = tranAllBtn.FindChild("Btn_PSstepUp").gameObject;

        btnUnrealColor = tranAllBtn.Find("Btn_HCFJ").gameObject;

        btnYsFs_XQ = tranAllBtn.FindChild("Btn_YsFs_XQ").gameObject;
        btnYsFs_ZC = tranAllBtn.FindChild("Btn_YsFs_ZC").gameObject;
        btnYsFs_FJ = tranAllBtn.FindChild("Btn_YsFs_FJ").gameObject;
        btnYsFs_QH = tranAllBtn.FindChild("Btn_YsFs_QH").gameObject;
    }

    /// <summary>
    /// Tells each panel to hide only once InitUI has bound them, then deactivates the window before
    /// the base Hide.
    /// </summary>
    public override void Hide()
    {
        if (bInit)
        {
            tipEquip.Hide();
            tipNormal.Hide();
            tipMoling.Hide();
            tipEquipCompare.Hide();
            tipTherion.Hide();
            tipYsFuShi.Hide();
        }
        gameObject.SetActive(false);
        base.Hide();
    }

    //Button触发事件
    #region Button触发事件
    static Dictionary<string, int> tu;
    /// <summary>
    /// Maps the clicked button's name to a case number through the static table tu and runs that
    /// action; null and unknown names do nothing. Many cases first apply a lock rule: when the main
    /// player's "SafeFlag" int is 1 and the item's isSafeLcok is 1, the unlock window opens instead
    /// of the action. Most actions end with Hide, but early returns (feature not open, missing
    /// data) leave the tip open.
    /// </summary>
    public void _OnClick(string btnName)
    {
        if (btnName != null)
        {
            // tu is static and built lazily on the first click, so all instances share one table
            // of 32 entries with ids 0 to 31; Dictionary.Add throws if a name is added twice.
            if (tu == null)
            {
                tu = new Dictionary<string, int>(32);
                tu.Add("CloseTip", 0);
                tu.Add("Btn_Sale", 1);
                tu.Add("Btn_PM", 2);
                tu.Add("Btn_XF", 3);
                tu.Add("Btn_Equip", 4);
                tu.Add("Btn_Use", 5);
                tu.Add("Btn_CF", 6);
                tu.Add("Btn_DZ", 7);
                tu.Add("Btn_Out", 8);
                tu.Add("Btn_Put", 9);
                tu.Add("Btn_Decompose", 10);
                tu.Add("Btn_Quick", 11);
                tu.Add("Btn_HC", 12);
                tu.Add("Btn_JX", 13);
                tu.Add("Btn_DH", 14);
                tu.Add("Btn_JS", 15);
                tu.Add("Btn_XQ", 16);
                tu.Add("Btn_MolEquip", 17);
                tu.Add("Btn_MolUnEquip", 18);
                tu.Add("Btn_MolUp", 19);
                tu.Add("Btn_MolMake", 20);
                tu.Add("Btn_MolFJ", 21);
                tu.Add("Btn_MolCF", 22);
                tu.Add("Btn_PSput", 23);
                tu.Add("Btn_PSout", 24);
                tu.Add("Btn_PSadd", 25);
                tu.Add("Btn_PSstepUp", 26);
                tu.Add("Btn_HCFJ", 27);
                tu.Add("Btn_YsFs_XQ", 28);
                tu.Add("Btn_YsFs_FJ", 29);
                tu.Add("Btn_YsFs_QH", 30);
                tu.Add("Btn_YsFs_ZC", 31);
            }
            int nTmp;
            if (tu.TryGetValue(btnName, out nTmp))
            {
                switch (nTmp)
                {
                    //关闭界面
                    case 0:
                        Hide();
                        break;
                    //售出
                    case 1:
                        // Sale goes through WantSaleGood, which asks for confirmation; the sale
                        // message itself is only sent from OnMessageEvent.
                        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && gd.isSafeLcok == 1)
                        {
                            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                        }
                        else
                        {
                            WantSaleGood();
                        }
                        break;
                    //拍卖
                    case 2:
                        // The feature check runs before the lock check, and its early return
                        // leaves the tip open.
                        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionOpenID.auction, true))
                        {
                            return;
                        }
                        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && gd.isSafeLcok == 1)
                        {
                            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                        }
                        else
                        {
                            // Asks the server for the personal auction count, then hands the item
                            // to the auction window through static fields (sellGoods and the
                            // shortcut flags) before opening it.
                            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_PERSONALAUCTIONCOUNT>();
                            UIAuctionSell.sellGoods = gs;
                            UIAuctionSell.bShortcut = true;
                            UIAuction.shortcutSell = true;
                            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIAuction);
                            Hide();
                        }
                        break;
                    case 3:
                        // Rebuy uses RebuyGIndex and falls back to GoodIndex when it is 0; for
                        // example RebuyGIndex 0 with GoodIndex 12 opens rebuy for index 12.
                        UIRebuyGood.OpenRebuy(gs.ID, gd.RebuyGIndex == 0 ? gd.GoodIndex : gd.RebuyGIndex);
                        Hide();
                        break;
                    //装备
                    case 4:
                        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && gd.isSafeLcok == 1)
                        {
                            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                        }
                        else
                        {
                            // From the equipment screen the same button unequips; elsewhere it
                            // equips unless EquipErrType returns 3, in which case the equip panel
                            // shows its own tip instead. The window closes in all of these
                            // branches.
                            if (curEnterType != GoodsPosType.EquipUI)
                            {
                                if (((UIGoodsTipEquip)tipEquip).EquipErrType() != 3)
                                {
                                    SendEquip();
                                }
                                else
                                {
                                    ((UIGoodsTipEquip)tipEquip).ShowEquipTip();
                                }
                            }
                            else
                            {
                                SendEquipDown();
                            }
                            Hide();
                        }
                        break;
                    //使用
                    case 5:
                        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && gd.isSafeLcok == 1)
                        {
                            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                        }
                        else
                        {
                            UseGoods();
                        }
                        break;
                    //批量拣选
                    case 6:
                        // Opens a batch decompose dialog that covers the whole stack amount.
                        UnitySingleton<UIManager>.Instance.ShowBatch((int)BatchType.decompose, gs.ID, gd.GoodIndex, gs.Amount);
                        Hide();
                        break;
                    //打造
                    case 7:
                        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && gd.isSafeLcok == 1)
                        {
                            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                        }
                        else
                        {
                            // Wings go to the wing window and anything else to the upgrade page of
                            // the equipment UI, each behind its own feature check; when the check
                            // fails the tip stays open.
                            if (gd != null && gd.EquipPos == EQUIP_POS.EPOS_WINGS)
                            {
                                if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionOpenID.wingsystem, true))
                                {
                                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIWIngSystem);
                                    Hide();
                                }
                            }
                            else if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionOpenID.equip_improve, true))
                            {
                                UnitySingleton<UIManager>.Instance.ShowEquipmentUI(EquipUIType.Upgrade);
                                Hide();
                            }
                        }
                        break;
                    //取出
                    case 8:
                        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && gd.isSafeLcok == 1)
                        {
                            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                        }
                        else
                        {
                            // The Out action depends on the entry type: the decompose list, the
                            // depot (server message) or the drawing-compose window (static id plus
                            // a refresh flag). Other entry types only close the tip.
                            if (curEnterType == GoodsPosType.Decompose)
                            {
                                UIDecompose.OutEquip(gs.ID);
                            }
                            else if (curEnterType == GoodsPosType.Depot)
                            {
                                // Requests the whole stack (gs.Amount) with the automatic
                                // placement flag set to 1 and slot index 0.
                                MSGC2S_DEPOT_OUT sMsg = new MSGC2S_DEPOT_OUT();
                                sMsg.nGoodID = gs.ID;
                                sMsg.ucAutoFind = 1;
                                sMsg.nBackPackPosIndex= 0;
                                sMsg.bNum= gs.Amount;
                                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sMsg));
                            }
                            else if (curEnterType == GoodsPosType.DrawingCompose_)
                            {
                                UIDrawingCompose.outID = gs.ID;
                                UIDrawingCompose.bRefreshOut = true;
                            }
                            Hide();
                        }
                        break;
                    //放入
                    case 9:
                        // Put mirrors Out: the decompose list, a depot message for the full
                        // amount, or the equipment list through a static id; this case has no lock
                        // check.
                        if (curEnterType == GoodsPosType.Packet_Decompose)
                        {
                            UIDecompose.PutEquip(gs);
                        }
                        else if (curEnterType == GoodsPosType.Packet_Depot)
                        {
                            MSGC2S_DEPOT_IN sMsg = new MSGC2S_DEPOT_IN();
                            sMsg.nGoodID = gs.ID;
                            sMsg.ucAutoFind = 1;
                            sMsg.nDepotPosIndex = 0;
                            sMsg.nNum = gs.Amount;
                            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sMsg));
                        }
                        else if (curEnterType == GoodsPosType.DuanZao)
                        {
                            UIEquipmentList.WantPutInGoodID = gs.ID;
                        }
                        Hide();
                        break;
                    //分解
                    case 10:
                        // Quality is tested before upgrade level, so an orange-or-better item that
                        // is also upgraded gets the first confirmation. Both confirmations route
                        // OK to OnEvnetSend, which sends the decompose; an item that meets neither
                        // test is decomposed at once.
                        if (gd.Quality >= (int)GOODS_QUALITY.GQ_ORANGE)
                        {
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(
                                MessageTipType.MessageCanel,
                                150332,
                                MessageDisposType.Decompose,
                                OnEvnetSend,
                                null);
                        }
                        else if (gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) > 0)
                        {
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(
                                MessageTipType.MessageCanel,
                                150603,
                                MessageDisposType.Decompose,
                                OnEvnetSend,
                                null);
                        }
                        else
                        {
                            UIDecompose.DecomposeMsg(gs.ID);
                            Hide();
                        }
                        break;
                    //设置为快捷方式
                    case 11:
                        if (gd != null)
                        {
                            // Registers the item's GoodIndex through SendSetKey with 6 as the
                            // first argument; a null gd leaves the tip open.
                            PlayerManager.SendSetKey(6,(uint)gd.GoodIndex);
                            Hide();
                        }
                        break;
                    //消耗炼金
                    case 12:
                        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && gd.isSafeLcok == 1)
                        {
                            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                        }
                        else
                        {
                            if (gd != null)
                            {
                                UIHeCheng.Open(gd.GoodIndex);
                                Hide();
                            }
                        }
                        break;
                    //求购
                    case 13:
                        if (gs != null)
                        {
                            UITradeDepot.AskJX(gs.ID);
                            Hide();
                        }
                        break;
                    //兑换
                    case 14:
                        // Without an extra argument from ShowTip nothing happens and the tip stays
                        // open.
                        if (add_data != null)
                        {
                            UITradeDepot.AskDH((uint)add_data);
                            Hide();
                        }
                        break;
                    //拍卖
                    case 15:
                        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && gd.isSafeLcok == 1)
                        {
                            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                        }
                        else
                        {
                            // After the lock check a null gs returns without closing the tip.
                            if (gs == null)
                            {
                                return;
                            }
                            // Places the item into the auction sell window through its static
                            // sellGoods field; bRefreshPut is the flag that window is given
                            // alongside it.
                            UIAuctionSell.sellGoods = gs;
                            UIAuctionSell.bRefreshPut = true;
                            Hide();
                        }
                        break;
                    //镶嵌
                    case 16:
                        if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionOpenID.equip_mass, true))
                        {
                            UnitySingleton<UIManager>.Instance.ShowEquipmentUI(EquipUIType.Inlay);
                            Hide();
                        }
                        break;
                    //魔灵装备
                    case 17:
                        // Equip and unequip share OnMolingEquip; the bool selects which status is
                        // sent.
                        OnMolingEquip(true);
                        break;
                    //魔灵卸载
                    case 18:
                        OnMolingEquip(false);
                        break;
                    //魔灵升级
                    case 19:
                        ShowMolingUp();
                        break;
                    //魔灵制造
                    case 20:
                        // Hands the make id of the shown moling to UIMol through a static field.
                        UIMol.WantShowMakeID = myMolInfo.UseForMakeID;
                        Hide();
                        break;
                    //魔灵返还
                    case 21:
                        // Uses the moling's own isSafteLock for the lock rule rather than gd's
                        // flag.
                        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && myMolInfo.isSafteLock == 1)
                        {
                            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                        }
                        else
                        {
                            OnMolingFJ();
                        }
                        break;
                    //魔灵拆分
                    case 22:
                        OnMolingCF();
                        break;
                    //配饰装备
                    case 23:
                        SendPeiShiEquip();
                        break;
                    //配饰卸载
                    case 24:
                        SendPeiShiEquipOut();
                        break;
                    //配饰增加
                    case 25:
                        // Ornament add and step-up each set a static goods id on their window
                        // before opening it.
                        UIPeiShiAdd.CurrWantAddGoodsID = gs.ID;
                        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIPeiShiAdd);
                        Hide();
                        break;
                    //配饰升阶
                    case 26:
                        UIPeiShiStepUp.CurrWantStepUpGoodsID = gs.ID;
                        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIPeiShiStepUp);
                        Hide();
                        break;

                    //幻彩分解
                    case 27:
                        // Passes the id and entry type to the colour-decompose window before
                        // opening it.
                        UIUnrealColor.SetData(gs.ID, curEnterType);
                        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIHuanCai);
                        Hide();
                        break;
                    //元素符文镶嵌
                    case 28:
                        // The rune actions all use CurrYsFsGD; the Send methods below decide when
                        // the tip closes.
                        SendYsXQ();
                        break;
                    //元素符文返还
                    case 29:
                        SendYsFJ();
                        break;
                    //元素符文强化
                    case 30:
                        SendYsQH();
                        break;
                    //元素符文转储
                    case 31:
                        SendYsZC();
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Builds a confirmation for splitting a moling. Names and costs are joined into one
    /// '_'-separated string, split back into an array and used as format arguments, so each token's
    /// position is its placeholder index. Missing moling info or make data just closes the tip.
    /// </summary>
    void OnMolingCF()
    {
        if (myMolInfo == null)
        {
            Hide();
            return;
        }
        MolMakeInfo sMakeInfo = UnitySingleton<DataManager>.Instance.GetMolMakeInfoByID(myMolInfo.ComListID);
        if (sMakeInfo == null)
        {
            Hide();
            return;
        }
        // Example: one needed moling gives tokens [own name, needed name, shihun, zhiyuan, fj,
        // rage], i.e. {0} to {5}; two needed moling shift the costs to {3} to {6}, which is why
        // the format string is chosen by needMoling.Count.
        string strMol = string.Empty;
        strMol += myMolInfo.GetNameWithQuality() + "_";
        for (int pos = 0; pos < sMakeInfo.needMoling.Count; pos++)
        {
            strMol += UnitySingleton<DataManager>.Instance.GetMyMolNameByID(sMakeInfo.needMoling[pos].MolIndex) + "_";
        }

        uint nFJ = 0;
        uint nShiHun = 0;
        uint nActGift = 0;
        uint nRageGift = 0;
        // Only the shihun, zhiyuan and rage cost types are read and other types are ignored; if a
        // type repeats, the later entry wins, and a type that is absent stays 0.
        for (int pos = 0; pos < sMakeInfo.needCurrency.Count; pos++)
        {
            if (sMakeInfo.needCurrency[pos].CostType == CurrencyType.shihun)
            {
                nShiHun = (uint)sMakeInfo.needCurrency[pos].CostValue;
            }
            if (sMakeInfo.needCurrency[pos].CostType == CurrencyType.zhiyuan)
            {
                nActGift = (uint)sMakeInfo.needCurrency[pos].CostValue;
            }
            if (sMakeInfo.needCurrency[pos].CostType == CurrencyType.rage)
            {
                nRageGift = (uint)sMakeInfo.needCurrency[pos].CostValue;
            }
        }

        // The fj value is the return experience for the moling's current level, which is looked up
        // from the player by myMolID.
        nFJ = (uint)myMolInfo.GetLevelFJExp(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMolLevelByID(myMolID));

        strMol += nShiHun + "_" + nActGift + "_" + nFJ + "_" + nRageGift;
        string strContent = string.Empty;
        if (sMakeInfo.needMoling.Count == 1)
        {
            // The string[] from Split binds directly as the params object[] of string.Format, one
            // token per placeholder.
            strContent = string.Format(UnitySingleton<DataManager>.Instance.GetString(503123), strMol.Split('_'));
        }
        else
        {
            strContent = string.Format(UnitySingleton<DataManager>.Instance.GetString(503105), strMol.Split('_'));
        }
        // OK on this dialog reaches _SendMoLingCF through OnMessageEvent.
        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, strContent, MessageDisposType.MolingCF, OnMessageEvent, null);
    }
    /// <summary>
    /// Hands myMolID to the moling info window through a static field, then closes.
    /// </summary>
    void ShowMolingUp()
    {
        UIMolInfo.ShowMolUpID = myMolID;
        Hide();
    }

    /// <summary>
    /// Orange-or-better moling that are not of the Mon type need confirmation, routed through
    /// OnMessageEvent; all others are returned at once.
    /// </summary>
    void OnMolingFJ()
    {
        if (myMolInfo.Quality >= (int)GOODS_QUALITY.GQ_ORANGE && myMolInfo.MolingType != (int)MolingType.Mon)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(
              MessageTipType.MessageCanel,
              503104,
              MessageDisposType.MolingFJ,
              OnMessageEvent,
              null);
        }
        else
        {
            _SendMoLingFJ();
        }
    }
    /// <summary>
    /// Sends a one-element decompose list holding myMolID, then closes the tip.
    /// </summary>
    void _SendMoLingFJ()
    {
        MSGC2S_MOLING_DECOMPOSE sMsg = new MSGC2S_MOLING_DECOMPOSE();
        sMsg.num = 1;
        sMsg.nOtherID = new int[1];
        sMsg.nOtherID[0] = myMolID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sMsg));
        Hide();
    }
    /// <summary>
    /// Sends the split for myMolID; reached only after the confirmation built by OnMolingCF.
    /// </summary>
    void _SendMoLingCF()
    {
        MSGC2S_MOLING_SPLIT sMsg = new MSGC2S_MOLING_SPLIT();
        sMsg.nID = myMolID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sMsg));
        Hide();
    }
    /// <summary>
    /// Sends equip or unequip for myMolID with the matching molingStatus value, then closes.
    /// </summary>
    void OnMolingEquip(bool isEquip)
    {
        MSGC2S_MOLING_EQUIP sMsg = new MSGC2S_MOLING_EQUIP();
        sMsg.nID = myMolID;
        sMsg.nType = isEquip ? (int)molingStatus.Equiped : (int)molingStatus.Unequiped;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sMsg));
        Hide();
    }
    /// <summary>
    /// Sends an inherit request from quickInheritID into the shown item with the upgrade, inlay and
    /// polish flags all 1; only the suit flag varies, taken from bSuit.
    /// </summary>
    void SendInheritWithSuit(bool bSuit)
    {
        MSGC2S_INHERIT_GOODS sMsg = new MSGC2S_INHERIT_GOODS();
        sMsg.srcgoodsid = quickInheritID;
        sMsg.dstgoodsid = gs.ID;
        sMsg.isupgrade = 1;
        sMsg.isinlay = 1;
        sMsg.ispolish = 1;
        sMsg.issuit = (byte)( bSuit? 1:0);
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sMsg));
    }
    /// <summary>
    /// Picks a use path from the item's OrgName and stack. Three fixed names need the hppool
    /// feature (failing returns without closing), hide the role window if it exists and open the HP
    /// pool window; one fixed name opens the experience VIP window; batch-capable stacks above 1
    /// open a batch use dialog; anything else is used directly with curUseNum. Every path except
    /// the feature-gate return closes the tip.
    /// </summary>
    void UseGoods()
    {
        if (gs.OrgName.Equals("初级血池药水") || gs.OrgName.Equals("中级血池药水") || gs.OrgName.Equals("高级血池药水"))
        {
            if (!UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionOpenID.hppool, true))
            {
                return;
            }

            if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIRoleMain) != null)
            {
                UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIRoleMain).GetComponent<UIRoleMainCtrl>().Hide();
            }
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIHPPool);
        }
        else if (gs.OrgName.Equals("体验VIP卡"))
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIExperienceVip);
        }
        else if (gd.Batch == 1 && gs.Amount > 1)
        {
            UnitySingleton<UIManager>.Instance.ShowBatch((int)BatchType.use, gs.ID, gd.GoodIndex, gs.Amount);
        }
        else
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.UseGoods(gs, curUseNum, false);
        }

        Hide();
    }
    void _changeSalePrice()
    {

    }

    public void _OnInputChange(string text)
    {

    }

    /// <summary>
    /// The slot comes from DataManager.equipPos rather than from the item data, so that value must
    /// describe the slot being unequipped when this runs.
    /// </summary>
    void SendEquipDown()
    {
        MSGC2S_UNEQUIP sMsg = new MSGC2S_UNEQUIP();
        sMsg.nGoodID = gs.ID;
        sMsg.nPos = (uint)UnitySingleton<DataManager>.Instance.equipPos;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sMsg));
    }

    /// <summary>
    /// Sells the whole stack (gs.Amount) and closes; it is reached only after the sale
    /// confirmation.
    /// </summary>
    void SendSale()
    {
        MSGC2S_SHOPSELL sMsg = new MSGC2S_SHOPSELL();
        sMsg.nGoodsID = gs.ID;
        sMsg.nGoodsNum = (uint)gs.Amount;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sMsg));
        Hide();
    }
    /// <summary>
    /// Formats the sale confirmation from string 100168 with the amount and gd.GetName(true); a
    /// null gs or gd returns silently.
    /// </summary>
    void WantSaleGood()
    {
        if (gs == null || gd == null)
        {
            return;
        }

        string strContent = string.Format(UnitySingleton<DataManager>.Instance.GetString(100168), gs.Amount, gd.GetName(true));

        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, strContent, MessageDisposType.SaleGood, OnMessageEvent, null);
    }

    /// <summary>
    /// Callback for the confirmations opened in this window; each case acts only on OK, except
    /// InheritSuitWarn, which sends on either button and uses the choice as the suit flag.
    /// </summary>
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        switch (messageType)
        {
            case MessageDisposType.MolingFJ:
                if (Event == EBtnType.OK)
                {
                    _SendMoLingFJ();
                }
                break;
            case MessageDisposType.MolingCF:
                if (Event == EBtnType.OK)
                {
                    _SendMoLingCF();
                }
                break;
            //继承消耗的装备未强化
            case MessageDisposType.InheritSuitWarn:
                SendInheritWithSuit(Event == EBtnType.OK);
                break;
            case MessageDisposType.SaleGood:
                if (Event == EBtnType.OK)
                {
                    SendSale();
                }
                break;
        }
    }
    #endregion    
    /// <summary>
    /// Equips gs from its backpack slot PackegPos; the click handler, not this method, closes the
    /// tip.
    /// </summary>
    void SendEquip()
    {
        MSGC2S_EQUIP sMsg = new MSGC2S_EQUIP();
        sMsg.nGoodID = gs.ID;
        sMsg.nBackPackPosIndex = gs.PackegPos;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sMsg));
    }

    /// <summary>
    /// A CondRoomCanUP of 0 shows system string 532134 and keeps the window open; otherwise the
    /// equip is sent only when the ornament is not already worn, and the tip closes either way.
    /// </summary>
    void SendPeiShiEquip()
    {
        if (gs == null || gd == null)
        {
            return;
        }
        if (gd.CondRoomCanUP == 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532134));
            return;
        }
        if (!UnitySingleton<PlayerManager>.Instance.MainPlayer.BInPeiShiEquip(gs.ID))
        {
            MSGC2S_ORNAMENT_EQUIP sMsg = new MSGC2S_ORNAMENT_EQUIP();
            sMsg.nGoodID = gs.ID;
            sMsg.nBackPackPosIndex = (uint)gs.PackegPos;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sMsg));
        }
        Hide();
    }

    /// <summary>
    /// Sends the unequip only when the ornament is worn, using gd.OrnamentPos as the slot, and
    /// closes either way; null data returns without closing.
    /// </summary>
    void SendPeiShiEquipOut()
    {
        if (gs == null || gd == null)
        {
            return;
        }
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.BInPeiShiEquip(gs.ID))
        {
            MSGC2S_ORNAMENT_UNEQUIP sMsg = new MSGC2S_ORNAMENT_UNEQUIP();
            sMsg.nGoodID = gs.ID;
            sMsg.nPos = (uint)(int)(gd.OrnamentPos);
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sMsg));
        }
        Hide();
    }

    /// <summary>
    /// Shows static item data with no instance, so gs is cleared and instance-only buttons stay
    /// hidden later. Therion, moling and moying types go to their own panels and return early;
    /// equipment and ornaments use the equip panel, compared against what the player wears in the
    /// same slot; everything else uses the normal panel. A null argument returns before any field
    /// changes.
    /// </summary>
    public void ShowTip(GoodsData gdata, GoodsPosType itemType, object adddata = null)
    {
        if (gdata == null)
        {
            return;
        }
        add_data = adddata;
        gd = gdata;
        curEnterType = itemType;
        gs = null;

        if (gd.Type == GOODS_TYPE.GT_Therion)
        {
            ShowTherionGood(gd, itemType);
            return;
        }
        else if (gd.Type == GOODS_TYPE.GT_MOLING)
        {
            // Passes level 1 and id 0, so the moling is shown as an unowned level-1 item and
            // counts as not equipped.
            ShowMolingGood(gdata.GoodIndex, 1, 0, itemType);
            return;
        }
        else if (gd.Type == GOODS_TYPE.GT_MOYING)
        {
            ShowMoyingGood(gdata.GoodIndex, 1, 0, itemType);
            return;
        }
        else if(gd.Type == GOODS_TYPE.GT_EQUIPMENT || gd.Type==GOODS_TYPE.GT_ORNAMENT)
        {
            tipEquip.SetData(gd, null, true);
            tipNormal.Hide();
            Goods equipment = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment(gd.EquipPos);

            // The comparison is suppressed while UIHeCheng is open with SubType 403.
            bool canHide = UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UIHeCheng) && UIHeCheng.SubType == 403;
            if (equipment != null && !canHide)
            {
                int goodpower = gd.GetGoodsFightPower(0);
                int curpower = equipment.GetGoodsFightPower();

                tipEquipCompare.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(equipment.OrgName), equipment, false);
                // With a comparison the equip panel moves 170 to the right to make room; SetUIPos
                // later repositions both panels.
                tipEquip.transform.localPosition = new Vector3(170f,0f,0f);
            }
            else
            {
                tipEquip.transform.localPosition = new Vector3(0f, 0f, 0f);
                tipEquipCompare.Hide();
            }
        }
        else
        {
            tipNormal.SetData(gd, null, true);
            tipEquip.Hide();
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows a concrete item and resolves its static data by OrgName. If that lookup fails it
    /// returns after gs, curEnterType and add_data were already replaced, without activating the
    /// window. Equipment is compared only when the item itself is not worn and the worn item in
    /// that slot has a different id.
    /// </summary>
    public void ShowTip(Goods Good, GoodsPosType itemType, object adddata = null)
    {
        if (Good == null)
        {
            return;
        }
        add_data = adddata;
        curEnterType = itemType;
        gs = Good;
        gd = UnitySingleton<GoodsManager>.Instance.GetGoods(Good.OrgName);
        if (gd == null)
        {
            return;
        }
        if (gd.Type == GOODS_TYPE.GT_EQUIPMENT || gd.Type == GOODS_TYPE.GT_ORNAMENT)
        {
            tipEquip.SetData(gd, Good, true);
            tipNormal.Hide();
            tipEquip.transform.localPosition = new Vector3(0f, 0f, 0f);
            tipEquipCompare.Hide();
            if (!UnitySingleton<PlayerManager>.Instance.MainPlayer.BInEquip(gs.ID))
            {
                Goods equipment = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment(gd.EquipPos);
                if (equipment != null && equipment.ID != gs.ID)
                {
                    int goodpower = gs.GetGoodsFightPower();
                    int curpower = equipment.GetGoodsFightPower();

                    tipEquipCompare.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(equipment.OrgName), equipment, false);
                    tipEquip.transform.localPosition = new Vector3(170f, 0f, 0f);
                }
            }
        }
        else
        {
            tipNormal.SetData(gd, Good, true);
            tipEquip.Hide();
            tipEquipCompare.Hide();
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Fills the moling panel from the player's moling info at molingIndex and records the id, the
    /// level-max flag and the equip state that SetMolButtonShow reads; a molID of 0 counts as not
    /// equipped without asking the player.
    /// </summary>
    public void ShowMolingGood(int molingIndex, int molingLv, int molID, GoodsPosType itemType)
    {
        tipEquip.Hide();
        tipNormal.Hide();
        curEnterType = itemType;
        myMolInfo = UnitySingleton<DataManager>.Instance.GetMyMolInfoByID(molingIndex);
        (tipMoling as UIGoodsTipMoling).SetMolingData(myMolInfo, molingLv, molID);

        tipMoling.SetMoling();
        tipMoling.transform.localPosition = Vector3.zero;
        myMolID = molID;

        molIsLevelMax = myMolInfo.MolIsEquipMax(molingLv);

        if (molID == 0)
        {
            molingIsEquip = false;
        }
        else
        {
            molingIsEquip = UnitySingleton<PlayerManager>.Instance.MainPlayer.MolingIsEquipOnMol(molID);
        }

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Fills the therion panel from gdata and activates the window; this method leaves gd and gs as
    /// they were.
    /// </summary>
    public void ShowTherionGood(GoodsData gdata,GoodsPosType itemType)
    {
        tipEquip.Hide();
        tipNormal.Hide();
        curEnterType = itemType;
        (tipTherion as UIGoodsTipTherion).SetTherionData(gdata);

        tipTherion.SetMoling();
        tipTherion.transform.localPosition = Vector3.zero;

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Stores the looked-up info in myMoyInfo and the id in myMolID, sets moyIsLevelMax and
    /// molingIsEquip (molID 0 gives false), then activates the window.
    /// </summary>
    public void ShowMoyingGood(int moyingIndex, int moyingLv, int moyID, GoodsPosType itemType)
    {
        tipEquip.Hide();
        tipNormal.Hide();

        curEnterType = itemType;
        myMoyInfo = UnitySingleton<DataManager>.Instance.GetMyMolInfoByID(moyingIndex);

        myMolID = moyID;
        moyIsLevelMax = myMoyInfo.MolIsEquipMax(moyingLv);

        if (moyID == 0)
        {
            molingIsEquip = false;
        }
        else
        {
            molingIsEquip = UnitySingleton<PlayerManager>.Instance.MainPlayer.MolingIsEquipOnMol(moyID);
        }


        gameObject.SetActive(true);
    }

    /// <summary>
    /// Parent of every button below; the buttons are bound in InitUI and switched on and placed by
    /// the Set...Show methods.
    /// </summary>
    Transform tranAllBtn;
    GameObject btnPM;
    GameObject btnSale;
    GameObject btnUse;
    GameObject btnEquip;
    GameObject btnMake;
    GameObject btnHC;
    GameObject btnXQ;
    GameObject btnEnchant;
    GameObject btnReBuy;
    GameObject btnCF;
    GameObject btnJX;
    GameObject btnDH;
    GameObject btnJS;
    GameObject btnCompose;
    GameObject btnForging;
    UILabel labBtnEquip;

    GameObject btnPut;
    GameObject btnOut;
    GameObject btnDecompose;

    GameObject btnMolEQ;
    GameObject btnMolUnEQ;
    GameObject btnMolUp;
    GameObject btnMolMake;
    GameObject btnMolFJ;
    GameObject btnMolCF;
    UILabel labMolMake;

    GameObject btnPSput;
    GameObject btnPSout;
    GameObject btnPSadd;
    GameObject btnPSstepUp;
   

    //幻彩分解
    GameObject btnUnrealColor;

    GameObject btnYsFs_XQ;
    GameObject btnYsFs_ZC;
    GameObject btnYsFs_FJ;
    GameObject btnYsFs_QH;

    /// <summary>
    /// btnoffset is the vertical shift that GetButtonPos adds to every button; SetBtnState(int)
    /// sets it to the caller's value plus UIoffset, which SetUIPos computes.
    /// </summary>
    int btnoffset = 0;
    int UIoffset = 0;

    /// <summary>
    /// Source item id read by SendInheritWithSuit.
    /// </summary>
    uint quickInheritID;

    /// <summary>
    /// The parameter gd hides the field gd, so the field keeps its previous value; the rune data is
    /// kept only in CurrYsFsGD, which the rune buttons read.
    /// </summary>
    public void ShowYsFuShiGood(GoodsData gd, GoodsPosType itemType)
    {
        tipEquip.Hide();
        tipNormal.Hide();
        curEnterType = itemType;

        CurrYsFsGD = gd;
        (tipYsFuShi as UIGoodsTipFuShi).SetThisData(gd);

        tipYsFuShi.SetMoling();
        tipYsFuShi.transform.localPosition = Vector3.zero;

        gameObject.SetActive(true);
    }
    /// <summary>
    /// Switches on rune buttons by entry type (UIYsSkillFJ switches none on) and stacks the active
    /// ones in the fixed order XQ, ZC, FJ, QH; for UIYsSkillBBLittle, XQ takes slot 0 and QH slot
    /// 1. It relies on HideAllBtn having cleared them, which SetBtnState does first.
    /// </summary>
    void SetYsFuShiButtonShow()
    {
        int nPos = 0;
        if(curEnterType == GoodsPosType.UIYsSkillBB)
        {
            btnYsFs_QH.SetActive(true);
        }
        else if(curEnterType == GoodsPosType.UIYsSkillBBPlayer)
        {
            btnYsFs_QH.SetActive(true);
            btnYsFs_ZC.SetActive(true);
            btnYsFs_FJ.SetActive(true);
        }
        else if(curEnterType == GoodsPosType.UIYsSkillBBLittle)
        {
            btnYsFs_XQ.SetActive(true);
            btnYsFs_QH.SetActive(true);
        }

        if (btnYsFs_XQ.activeSelf)
        {
            btnYsFs_XQ.transform.localPosition = GetButtonPos(nPos);
            nPos++;
        }
        if (btnYsFs_ZC.activeSelf)
        {
            btnYsFs_ZC.transform.localPosition = GetButtonPos(nPos);
            nPos++;
        }
        if (btnYsFs_FJ.activeSelf)
        {
            btnYsFs_FJ.transform.localPosition = GetButtonPos(nPos);
            nPos++;
        }
        if (btnYsFs_QH.activeSelf)
        {
            btnYsFs_QH.transform.localPosition = GetButtonPos(nPos);
            nPos++;
        }
    }

    /// <summary>
    /// Targets the skill and slot currently held in UIYsSkill's static fields; it returns without
    /// closing when that skill's ID is 0 or no rune is stored.
    /// </summary>
    void SendYsXQ()
    {
        MSGC2S_ELESKILL_INLAY sMsg = new MSGC2S_ELESKILL_INLAY();
        sMsg.position = UIYsSkill.ShowCurrSkillPos;
        PlayerYsSkillInfo currSkill = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetmyYsSkillInfoByID(UIYsSkill.CurrCheckSkillID);
        if (currSkill.ID == 0)
        {
            return;
        }
        sMsg.skillid = currSkill.ID;
        if (CurrYsFsGD == null)
        {
            return;
        }
        sMsg.runeid = CurrYsFsGD.YsRuneID;
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_ELESKILL_INLAY>(sMsg);
        Hide();
    }
    /// <summary>
    /// Fills skillid and nPos from the rune id through GetYsSkillIDAndPosbyRuneID, sends a
    /// one-element return list for that rune and closes.
    /// </summary>
    void SendYsFJ()
    {
        MSGC2S_ELESKILL_DECOMPOSE sMsg = new MSGC2S_ELESKILL_DECOMPOSE();
        UInt32 skillid = 0;
        int nPos = 0;
        UnitySingleton<PlayerManager>.Instance.MainPlayer.GetYsSkillIDAndPosbyRuneID(CurrYsFsGD.YsRuneID, ref skillid, ref nPos);
        sMsg.skillid = skillid;
        sMsg.position = nPos;
        sMsg.num = 1;
        sMsg.runeid = new uint[1];
        sMsg.runeid[0] = CurrYsFsGD.YsRuneID;
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_ELESKILL_DECOMPOSE>(sMsg);
        Hide();
    }
    /// <summary>
    /// Acts only while UISkill exists: it passes the rune to UIYsFuShi_Add through a static field
    /// and sets UIYsSkill's flag; otherwise nothing happens and the tip stays open.
    /// </summary>
    void SendYsQH()
    {
        if(UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UISkill))
        {
            UIYsFuShi_Add.ThisGD = CurrYsFsGD;
            UIYsSkill.bSetCheckQHadd = true;
            Hide();
        }
    }
    /// <summary>
    /// Captures the rune's skill and slot into type1skillid and type1position, looks up the upgrade
    /// row by quality and opens a needs-goods dialog listing removeCost units of goodsIndex. The
    /// tip closes at once; the removal is sent later by YsRuneZC from the dialog callback, which
    /// still reads this instance's fields.
    /// </summary>
    void SendYsZC()
    {
        UnitySingleton<PlayerManager>.Instance.MainPlayer.GetYsSkillIDAndPosbyRuneID(CurrYsFsGD.YsRuneID, ref type1skillid, ref type1position);

        YsSkillRuneInfoUpGrade itemsInfo = new YsSkillRuneInfoUpGrade();
        // Quality 3 or more looks up the row one below (quality 4 reads row 3), lower qualities
        // use their own value (2 reads row 2); the new instance above is replaced in both
        // branches.
        if(CurrYsFsGD.Quality >= 3)
        {
            itemsInfo = UnitySingleton<DataManager>.Instance.GetYsSkillRuneUpInfoByQuailty(CurrYsFsGD.Quality - 1);
        }
        else
        {
            itemsInfo = UnitySingleton<DataManager>.Instance.GetYsSkillRuneUpInfoByQuailty(CurrYsFsGD.Quality);
        }

        List<TNGGoodsInfo> _needMol = new List<TNGGoodsInfo>();
        TNGGoodsInfo Info = new TNGGoodsInfo();
        Info.GoodsIndex = itemsInfo.goodsIndex;
        Info.GoodsNum = (uint)itemsInfo.removeCost;
        _needMol.Add(Info);
        UnitySingleton<UIManager>.Instance.ShowMyMessageNeedGoodsTip(UnitySingleton<DataManager>.Instance.GetString(532925), _needMol, MessageNeedGoodsType.YUSKILLRUNEZC, OnMessageNeedGoodsEvent);
        Hide();
    }
    /// <summary>
    /// 对话框按钮回调
    /// </summary>
    /// <param name="messageType"></param>
    /// <param name="Event"></param>
    void OnMessageNeedGoodsEvent(MessageNeedGoodsType messageType, EBtnType Event)
    {
        switch (messageType)
        {
            case MessageNeedGoodsType.YUSKILLRUNEZC:
                if (Event == EBtnType.OK)
                {
                    YsRuneZC();
                }
                break;
        }
    }
    /// <summary>
    /// Sends the remove for the captured skill and slot, then clears both to 0 so a later callback
    /// cannot reuse them.
    /// </summary>
    void YsRuneZC()
    {
        MSGC2S_ELESKILL_REMOVE sMsg = new MSGC2S_ELESKILL_REMOVE();
        sMsg.skillid = type1skillid;
        sMsg.position = type1position;
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_ELESKILL_REMOVE>(sMsg);
        type1skillid = 0;
        type1position = 0;
    }

    /// <summary>
    /// Button layout for equipment and general items: sets visibility from the flags and item
    /// state, then stacks the visible buttons upward through GetButtonPos in a fixed order: Sale,
    /// btnUnrealColor, PM, CF, HC, Use, XQ, Equip, ReBuy, DZ, Enchant, Compose, Forging. Example:
    /// with only Sale, Use and Equip visible, Sale takes slot 0, Use 1 and Equip 2.
    /// </summary>
    void SetButtonShow(bool bShowEquip, bool bShowUse, bool bShowDZ, bool bShowHC, bool bShowPM, bool bShowSale, bool bShowEnchant,
        bool bShowQuick, bool bShowForging, bool bShowReBuy, bool bCanCF, bool bShowUCDecompose)
    {
        int btnOffset = 0;
        btnPM.SetActive(bShowPM);
        // Equip and ReBuy both need gs and split on GoodsIsEffective, so at most one of them
        // shows.
        btnEquip.SetActive(bShowEquip && gs != null && gs.GoodsIsEffective);
        btnReBuy.SetActive(bShowReBuy && gs != null && !gs.GoodsIsEffective);
        btnUse.SetActive(bShowUse);
        btnCF.SetActive(bCanCF);
        btnMake.SetActive(bShowDZ);
        btnHC.SetActive(bShowHC);
        btnEnchant.SetActive(bShowEnchant);
        btnCompose.SetActive(bShowEnchant);
        btnForging.SetActive(bShowForging);

        // The colour-decompose button also needs DataManager.CanSplit to accept gd.split.
        btnUnrealColor.SetActive(bShowUCDecompose && UnitySingleton<DataManager>.Instance.CanSplit(gd.split));

        if (gs != null)
        {
            // Sale is hidden for an item the player is wearing.
            btnSale.SetActive(bShowSale && !UnitySingleton<PlayerManager>.Instance.MainPlayer.BInEquip(gs.ID));
        }
        else
        {
            btnSale.SetActive(bShowSale);
        }

        if (!gd.CanBeSale)
        {
            HideSale();
        }

        if (btnSale.activeSelf)
        {
            btnSale.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (btnUnrealColor.activeSelf)
        {
            btnUnrealColor.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (btnPM.activeSelf)
        {
            btnPM.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (btnCF.activeSelf)
        {
            btnCF.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        // HC, Use, DZ, Enchant, Compose and Forging are placed by their flags rather than by
        // activeSelf; each flag matches its SetActive call above, so the result is the same.
        if (bShowHC)
        {
            btnHC.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (bShowUse)
        {
            btnUse.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        // XQ's visibility comes from gd.AuxType == 1, not from a parameter; its slot is taken
        // before SetActive but by the same test.
        if (gd.AuxType == 1)
        {
            btnXQ.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }
        btnXQ.SetActive(gd.AuxType == 1);

        if (btnEquip.activeSelf)
        {
            btnEquip.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (btnReBuy.activeSelf)
        {
            btnReBuy.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }
        
        if (bShowDZ)
        {
            btnMake.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (bShowEnchant)
        {
            btnEnchant.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        // Enchant and Compose share bShowEnchant and take two consecutive slots.
        if (bShowEnchant)
        {
            btnCompose.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (bShowForging)
        {
            btnForging.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }
    }
    /// <summary>
    /// 魔灵Button显示
    /// </summary>
    /// <param name="IsEquip"></param>
    /// <param name="bShowMake"></param>
    /// <param name="bShowUp"></param>
    void SetMolButtonShow(bool IsEquip, bool bShowMake, bool bShowUp,bool showFJ,bool showCF)
    {
        int btnOffset = 0;

        // Equip is hidden for the Mon type and when already equipped, upgrade is hidden at level
        // max, and FJ is hidden while equipped; the make label shows string 503121 when MakeType
        // is 0 and 503122 otherwise.
        btnMolEQ.SetActive(!IsEquip && (myMolInfo.MolingType != (int)MolingType.Mon));
        btnMolUnEQ.SetActive(IsEquip);
        btnMolMake.SetActive(bShowMake);
        btnMolUp.SetActive(bShowUp && !molIsLevelMax);
        labMolMake.text = myMolInfo.MakeType == 0 ? UnitySingleton<DataManager>.Instance.GetString(503121) : UnitySingleton<DataManager>.Instance.GetString(503122);

        btnMolFJ.SetActive(showFJ && !IsEquip);
        btnMolCF.SetActive(showCF);

        if (btnMolEQ.activeSelf)
        {
            btnMolEQ.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (btnMolUnEQ.activeSelf)
        {
            btnMolUnEQ.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (btnMolUp.activeSelf)
        {
            btnMolUp.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (btnMolMake.activeSelf)
        {
            btnMolMake.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (btnMolFJ.activeSelf)
        {
            btnMolFJ.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (btnMolCF.activeSelf)
        {
            btnMolCF.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }
    }

    /// <summary>
    /// Ornament button layout: put and out depend on whether the ornament is worn and are both
    /// hidden without gs; visible buttons stack in the order PM, Sale, put, out, add, step-up.
    /// </summary>
    void SetPeiShiButtonShow(bool bPm, bool bShowSale)
    {
        int btnOffset = 0;
        btnPM.SetActive(bPm);
        if (gs != null)
        {
            btnSale.SetActive(bShowSale && !UnitySingleton<PlayerManager>.Instance.MainPlayer.BInPeiShiEquip(gs.ID));

            btnPSput.SetActive(!UnitySingleton<PlayerManager>.Instance.MainPlayer.BInPeiShiEquip(gs.ID));
            btnPSout.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.BInPeiShiEquip(gs.ID));
        }
        else
        {
            btnSale.SetActive(bShowSale);
            btnPSput.SetActive(false);
            btnPSout.SetActive(false);
        }

        if(gd != null && gs != null)
        {
            // Add and step-up split on the upgrade level: below GetPeiShiMaxNum(1) add is offered
            // (when StepLv is at most GetPeiShiMaxNum(2)), at or above it step-up is offered (when
            // StepLv differs from that value). With a level cap of 10, level 7 shows add and level
            // 10 shows step-up.
            btnPSadd.SetActive(gd.OrnamentCanAdd == 1 && gd.StepLv <= UnitySingleton<DataManager>.Instance.GetPeiShiMaxNum(2) && gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) < UnitySingleton<DataManager>.Instance.GetPeiShiMaxNum(1));
            btnPSstepUp.SetActive(gd.OrnamentCanAdd == 1 && gd.StepLv != UnitySingleton<DataManager>.Instance.GetPeiShiMaxNum(2) && 
                !(gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) < UnitySingleton<DataManager>.Instance.GetPeiShiMaxNum(1)));
        }
        else
        {
            btnPSadd.SetActive(false);
            btnPSstepUp.SetActive(false);
        }

        if (btnPM.activeSelf)
        {
            btnPM.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (btnSale.activeSelf)
        {
            btnSale.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (btnPSput.activeSelf)
        {
            btnPSput.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (btnPSout.activeSelf)
        {
            btnPSout.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (btnPSadd.activeSelf)
        {
            btnPSadd.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (btnPSstepUp.activeSelf)
        {
            btnPSstepUp.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }
    }

    /// <summary>
    /// Public entry for the button layout. btnoffset combines the caller's shift with UIoffset from
    /// the last SetUIPos, so SetUIPos should run first for the compare layout to apply. Moling and
    /// rune entry types do not read gd; all others read gd.Type and gd.CanBeUse, so gd must be set.
    /// </summary>
    public void SetBtnState(int btnoffset)
    {
        this.btnoffset = btnoffset + UIoffset;
        if (curEnterType == GoodsPosType.UIMoling || curEnterType == GoodsPosType.UIMolingDefault)
        {
            SetBtnState(false, false, null);
        }
        else if (curEnterType == GoodsPosType.UIYsSkillBB || curEnterType == GoodsPosType.UIYsSkillFJ || curEnterType == GoodsPosType.UIYsSkillBBLittle || curEnterType == GoodsPosType.UIYsSkillBBPlayer)
        {
            SetBtnState(false, false, null);
        }
        else
        {
            SetBtnState(gd.Type == GOODS_TYPE.GT_EQUIPMENT, gd.CanBeUse, gd);
        }
    }

    /// <summary>
    /// Resets to the single-panel layout with the buttons at x 232, y 170. When the comparison
    /// panel is active, it goes left to -240, the equip panel to 170 and the buttons to 402, and
    /// the shorter panel is centred vertically. Example: compare 300 and equip 200 give equip y 50
    /// and UIoffset 50; equip 300 and compare 200 give compare y 50 and UIoffset 0. Integer
    /// division drops halves, so 301 against 200 also gives 50.
    /// </summary>
    public void SetUIPos()
    {
        tipEquip.transform.localPosition = new Vector3(0f, 0f, 0f);
        UIoffset = 0;

        tranAllBtn.localPosition = new Vector3(232f, 170, 0f);
        if (tipEquipCompare.gameObject.activeSelf)
        {
            int nCompareSize = tipEquipCompare.ItemSize;
            int nEquipSize = tipEquip.ItemSize;
            tipEquipCompare.transform.localPosition = new Vector3(-240f, 0f, 0f);
            tipEquip.transform.localPosition = new Vector3(170f, 0f, 0f);

            tranAllBtn.localPosition = new Vector3(402f, 170, 0f);
            if (nCompareSize > nEquipSize)
            {
                tipEquip.transform.localPosition = new Vector3(170f, (nCompareSize - nEquipSize) / 2, 0f);
                UIoffset = (nCompareSize - nEquipSize) / 2;
            }
            else if (nCompareSize < nEquipSize)
            {
                tipEquipCompare.transform.localPosition = new Vector3(-240f, (nEquipSize - nCompareSize) / 2, 0f);
            }
        }
    }

    /// <summary>
    /// Slot 0 is the lowest and each slot is 60 higher: y = -350 + 60 * sNum + btnoffset, so slot 2
    /// with btnoffset 50 gives -180.
    /// </summary>
    Vector3 GetButtonPos(int sNum)
    {
        return new Vector3(0, -350 + 60 * sNum + btnoffset, 0);
    }

    void HideSale()
    {

    }

    /// <summary>
    /// Deactivates every action button so each layout starts from none; Set...Show methods that do
    /// not call it rely on SetBtnState having done so.
    /// </summary>
    void HideAllBtn()
    {
        btnEquip.SetActive(false);
        btnSale.SetActive(false);
        btnUnrealColor.SetActive(false);
        btnUse.SetActive(false);
        btnMake.SetActive(false);
        btnHC.SetActive(false);
        btnXQ.SetActive(false);
        btnPut.SetActive(false);
        btnOut.SetActive(false);

        btnMolEQ.SetActive(false);
        btnMolUnEQ.SetActive(false);
        btnMolMake.SetActive(false);
        btnMolUp.SetActive(false);
        btnMolFJ.SetActive(false);
        btnMolCF.SetActive(false);

        btnDecompose.SetActive(false);
        btnEnchant.SetActive(false);
        btnCompose.SetActive(false);
        btnReBuy.SetActive(false);
        btnForging.SetActive(false);
        btnJX.SetActive(false);
        btnDH.SetActive(false);
        btnCF.SetActive(false);
        btnPM.SetActive(false);

        btnJS.SetActive(false);

        btnPSput.SetActive(false);
        btnPSout.SetActive(false);
        btnPSadd.SetActive(false);
        btnPSstepUp.SetActive(false);

        btnYsFs_XQ.SetActive(false);
        btnYsFs_FJ.SetActive(false);
        btnYsFs_QH.SetActive(false);
        btnYsFs_ZC.SetActive(false);
    }
    /// <summary>
    /// Relabels btnOut with string 150466 and stacks Out, then Put; used by the Packet_Depot,
    /// Depot, DuanZao and DrawingCompose_ entries.
    /// </summary>
    void SetDepotBtnShow(bool bShowOut, bool bShowPut)
    {
        int btnOffset = 0;
       
        btnOut.transform.FindChild("_Lab").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(150466);
        btnOut.SetActive(bShowOut);
        btnPut.SetActive(bShowPut);
        if (bShowOut)
        {
            btnOut.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (bShowPut)
        {
            btnPut.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }
    }

    /// <summary>
    /// Same Out and Put layout with btnOut's label from string 150329, plus the decompose button in
    /// the last slot.
    /// </summary>
    void SetDecomposeBtnShow(bool bShowOut, bool bShowPut, bool bShowDecompose)
    {
        HideAllBtn();
        int btnOffset = 0;
        btnOut.transform.FindChild("_Lab").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(150329);
        btnOut.SetActive(bShowOut);
        btnPut.SetActive(bShowPut);
        btnDecompose.SetActive(bShowDecompose);

        if (bShowOut)
        {
            btnOut.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (bShowPut)
        {
            btnPut.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }

        if (bShowDecompose)
        {
            btnDecompose.transform.localPosition = GetButtonPos(btnOffset);
            btnOffset++;
        }
    }

    /// <summary>
    /// Shows only btnJS, at slot 0.
    /// </summary>
    void SetAuctionBtnShow()
    {
        HideAllBtn();
        btnJS.SetActive(true);

        int btnOffset = 0;
        btnJS.transform.localPosition = GetButtonPos(btnOffset);
        btnOffset++;
    }

    /// <summary>
    /// Callback for the decompose confirmations from case 10, which sends the decompose on OK;
    /// QuickInherit only closes the tip on OK.
    /// </summary>
    public void OnEvnetSend(MessageDisposType mType, bool bCheck, EBtnType Event)
    {
        switch (mType)
        {
            case MessageDisposType.Decompose:
                if (Event == EBtnType.OK)
                {
                    UIDecompose.DecomposeMsg(gs.ID);
                    Hide();
                }
                break;
            case MessageDisposType.QuickInherit:
                if (Event == EBtnType.OK)
                {
                    Hide();
                }
                break;
        }
    }
    
    /// <summary>
    /// Clears all buttons and then picks a layout by curEnterType; ChatShow, Forging,
    /// UIMolingDefault and OtherDefault show none. EquipUI and Packet differ in the equip label
    /// (string 100080 versus 100079) and in several flags.
    /// </summary>
    void SetBtnState(bool bEquip, bool canUse, GoodsData gData)
    {
        HideAllBtn();
        switch (curEnterType)
        {
            case GoodsPosType.EquipUI:
                labBtnEquip.text = UnitySingleton<DataManager>.Instance.GetString(100080);
                // This local is passed in the HC position of SetButtonShow, the fourth argument;
                // the enchant position gets false here and gd.SchemeType != 0 in the Packet case.
                bool bShowEnchant = DataManager.CanHeCheng(gd.GoodIndex) &&
                    gd.GoodIndex != 540002 && gd.GoodIndex != 9300485;
                SetButtonShow(bEquip, canUse, gd.EquipPos != EQUIP_POS.EPOS_FLY, bShowEnchant, false, gd.CanBeSale, false,
                    gd.CanSetQuick, gd.ManuType == 1, gd.XFCost > 0, false, false);
                break;
            case GoodsPosType.UIPeiShiPackage:
                HideAllBtn();
                SetPeiShiButtonShow(gs != null && gs.GetAuctionState() == 1 && gd.Type == GOODS_TYPE.GT_ORNAMENT && gd.RecPrice > 0, gd.CanBeSale);
                break;
            case GoodsPosType.UIPeiShiEquUI:
                HideAllBtn();
                SetPeiShiButtonShow(false, gd.CanBeSale);
                break;
            case GoodsPosType.Packet:
                labBtnEquip.text = UnitySingleton<DataManager>.Instance.GetString(100079);
                bShowEnchant = DataManager.CanHeCheng(gd.GoodIndex) &&
                    gd.GoodIndex != 540002 && gd.GoodIndex != 9300485;
                // Packet flags: PM needs an instance in auction state 1, an equipment or material
                // type and a RecPrice above 0; CF needs a stack above 1; colour decompose needs
                // platinum quality; DZ is off.
                SetButtonShow(bEquip, canUse, false, bShowEnchant, gs != null && gs.GetAuctionState() == 1 && (gd.Type == GOODS_TYPE.GT_EQUIPMENT ||
                    gd.Type == GOODS_TYPE.GT_MATERIAL) && gd.RecPrice > 0, gd.CanBeSale, gd.SchemeType != 0,
                    gd.CanSetQuick, gd.ManuType == 1, gd.XFCost > 0, gs != null && gs.Amount > 1, gd.Quality == (int)GOODS_QUALITY.GQ_PLATINUM);
                break;
            case GoodsPosType.UIMoling:
                HideAllBtn();
                // Upgrade is offered only for an equipped moling, since molingIsEquip is passed as
                // bShowUp; FJType selects the return button (BuYiShi) or the split button
                // (JianZhuang).
                SetMolButtonShow(molingIsEquip, myMolInfo.UseForMakeID > 0, molingIsEquip, myMolInfo.FJType == (int)FJType.BuYiShi, myMolInfo.FJType == (int)FJType.JianZhuang);
                break;
            case GoodsPosType.ChatShow:
                break;
            case GoodsPosType.Auction:
                SetAuctionBtnShow();
                break;
            case GoodsPosType.Packet_Decompose:
                SetDecomposeBtnShow(false, true, true);
                break;
            case GoodsPosType.Decompose:
                SetDecomposeBtnShow(true, false, false);
                break;
            case GoodsPosType.Packet_Depot:
                SetDepotBtnShow(false, true);
                break;
            case GoodsPosType.Depot:
                SetDepotBtnShow(true, false);
                break;
            case GoodsPosType.DuanZao:
                SetDepotBtnShow(false, true);
                break;
            case GoodsPosType.DrawingCompose_:
                SetDepotBtnShow(true, false);
                break;
            case GoodsPosType.UITradeDonor:
                ShowTradeDonor();
                break;
            case GoodsPosType.UITradeExchang:
                ShowTradeExchange();
                break;
            case GoodsPosType.Forging:
                break;
            case GoodsPosType.UIMolingDefault:
                break;
            case GoodsPosType.OtherDefault:
                break;
            case GoodsPosType.UIYsSkillBB:
            case GoodsPosType.UIYsSkillFJ:
            case GoodsPosType.UIYsSkillBBLittle:
            case GoodsPosType.UIYsSkillBBPlayer:
                SetYsFuShiButtonShow();
                break;
        }
    }

    /// <summary>
    /// Each trade layout shows a single button at slot 0.
    /// </summary>
    void ShowTradeDonor()
    {
        btnJX.SetActive(true);
        btnJX.transform.localPosition = GetButtonPos(0);
    }

    void ShowTradeExchange()
    {
        btnDH.SetActive(true);
        btnDH.transform.localPosition = GetButtonPos(0);
    }
}
