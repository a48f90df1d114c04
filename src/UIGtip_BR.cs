/*
 * Runs a queue of prompts. The AddGTip_BR overloads append GoodsTip_BR entries to showList and
 * drop repeats by per-type rules. They then sort the list by type and call ShowGTip, which
 * displays the entry at index 0. The button calls UseGoods, which uses or equips the shown goods,
 * invokes the entry's callback and advances; GoShowNext, DelOneTip, CheckGoodIsDelete and
 * FixedUpdate's distance check also drop the head. For equipment, TryUse first checks attribute
 * requirements and may offer to spend spare points, with ProNeed and EquipID carrying that request
 * to OnMessageEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIGtip_BR : UIWindow
{
    #region System		
    bool bInit = false;
    UISprite btnBG;
    UILabel labBtnTip;
    UILabel labTip;
    UILabel labName;

    Item_Good itemGood;
    GameObject btnClose;
    UISprite sprHeadIcon;
    string strBaseTip = string.Empty;

    /// <summary>
    /// Count sent by UseMe for type 3. SetType1 sets it to the stack size of the shown goods; type
    /// 1 sends 1 regardless.
    /// </summary>
    private int curUseNum = 1;

    List<GoodsTip_BR> showList = new List<GoodsTip_BR>();
    Goods my_gs = null;
    GoodsData curGdata = null;
        
    int curType = 0;
    /// <summary>
    /// Set when the window was hidden while it had something to show, either for a script or by
    /// TemporarilyHide, so TryShow knows to bring it back. Hide clears it.
    /// </summary>
    bool NowIsTemporarilyHide = false;
    uint quickInheritID = 0;
    uint quickInheritID_ = 0;
    uint EquipID = 0;

    /// <summary>
    /// Player position captured when a type 1 tip is shown. A zero value turns off the distance
    /// check in FixedUpdate.
    /// </summary>
    Vector3 openPos = Vector3.zero;

    /// <summary>
    /// Missing points per attribute from the last TryUse, in the order strength, intelligence,
    /// physical, agile. OnMessageEvent turns the nonzero ones into the add-point request.
    /// </summary>
    ulong[] ProNeed = new ulong[4];

    /// <summary>
    /// Resolves the GoodsData to the player's own Goods through GoodIndex, then goes through the
    /// Goods overload, which ignores a null result.
    /// </summary>
    public void AddGTip_BR(int type, GoodsData goods, int amont = 0)
    {
        Goods goodss = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoodsbyIndex(goods.GoodIndex);         
        AddGTip_BR(type, goodss);
    }


    /// <summary>
    /// Type 1 and type 3 entries are unique per goods ID: a repeat only re-shows the window and
    /// adds nothing, and for type 1 only when the window is inactive. Type 2 keeps one entry per
    /// EquipType: a better new item replaces the queued one, otherwise the new one is dropped.
    /// </summary>
    public void AddGTip_BR(int type, Goods goods)
    {
        if (goods == null)
            return;
        GoodsTip_BR brTip = new GoodsTip_BR();
        brTip.type = type;
        brTip.goods = goods;
        brTip.EquipType = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName).EquipType;
        for (int i = 0; i < showList.Count; ++i)
        {
            if (type == 1 || type == 3)
            {
                if (showList[i].type == 1 && type == 1 && showList[i].goods.ID == goods.ID)
                {
                    if (!this.gameObject.activeSelf)
                        ShowGTip();
                    return;
                }
                else if (showList[i].type == 3 && type == 3 && showList[i].goods.ID == goods.ID)
                {
                    ShowGTip();
                    return;
                }
            }
			else if (type == 2 && showList[i].EquipType == brTip.EquipType)
            {
                if (UnitySingleton<GoodsManager>.Instance.IsBetter(goods, showList[i].goods))
                {
                    showList.RemoveAt(i);
                }
                else
                {
                    return;
                }
            }

        }
        // Sorting after each add keeps lower types in front. A new entry of a lower type therefore
        // takes index 0 and replaces what ShowGTip displays.
        showList.Add(brTip);
        showList.Sort(Compare);
        ShowGTip();
    }

    /// <summary>
    /// Adds icon and text prompts. Types 7 and 13 are unique by specialIndex, checked against every
    /// queued entry whatever its type. Every other type allows one queued entry per type, so a
    /// second add of the same type is ignored.
    /// </summary>
    public void AddGTip_BR(int type, string IconName, int nameIndex, int btnIndex, string tipIndex, int specialIndex, _OnClickBRTip onClickEvnet)
    {
        GoodsTip_BR brTip = new GoodsTip_BR();
        brTip.type = type;
        brTip.IconName = IconName;
        brTip.NameIndex = nameIndex;
        brTip.btnIndex = btnIndex;
        brTip.strTip = tipIndex;
        brTip.specialIndex = specialIndex;
        brTip.onClickEvnet = onClickEvnet;
        for (int i = 0; i < showList.Count; ++i)
        {
            if (type == 7)
            {
                if (showList[i].specialIndex == specialIndex)
                    return;
            }
            else if(type == 13)
            {
                if (showList[i].specialIndex == specialIndex)
                    return;
            }
            else if (type == showList[i].type)
                return;

        }
        showList.Add(brTip);
        showList.Sort(Compare);
        ShowGTip();
    }

    /// <summary>
    /// Adds a prebuilt entry; only type 7 is checked for a repeated specialIndex.
    /// </summary>
    public void AddGTip_BR(GoodsTip_BR br)
    {
        for (int i = 0; i < showList.Count; ++i)
        {
            if (br.type == 7 && showList[i].specialIndex == br.specialIndex)
                return;
        }
        showList.Add(br);
        showList.Sort(Compare);
        ShowGTip();
    }

    /// <summary>
    /// If the displayed entry has this type, the queue advances past it. Otherwise only the first
    /// queued entry of that type is removed, with no redraw. Type 0 is never treated as the
    /// displayed one.
    /// </summary>
    public void DelOneTip(int type)
    {
        if (curType > 0 && curType == type)
        {
            GoShowNext();
            return;
        }

        for (int i = 0; i < showList.Count; ++i)
        {
            if (showList[i].type == type)
            {
                showList.RemoveAt(i);
                return;
            }
        }
    }

    void InitComponent()
    {
        if (bInit)
            return;

        bInit = true;
        labBtnTip = this.transform.FindChild("Btn_Use/Label").GetComponent<UILabel>();
        btnBG = this.transform.FindChild("Btn_Use/bg").GetComponent<UISprite>();
        labName = this.transform.FindChild("LabeName").GetComponent<UILabel>();
        labTip = this.transform.FindChild("LabeTip").GetComponent<UILabel>();
        itemGood = this.transform.FindChild("Item_Goods").GetComponent<Item_Good>();
        sprHeadIcon = this.transform.FindChild("HeadIcon").GetComponent<UISprite>();
        btnClose = this.transform.FindChild("Btn_GoNext").gameObject;
    }
    /// <summary>
    /// Calls base.Show before the empty check, so an empty queue ends hidden. The head entry
    /// supplies its item from either a Goods object or a goodIndex with goodAmount. Its string ids
    /// then override the button text and the name, so NameIndex wins over the goods name.
    /// </summary>
    public void ShowGTip()
    {
        base.Show();
        if (showList.Count <= 0)
        {
            base.Hide();
            return;
        }

        InitComponent();
        sprHeadIcon.enabled = false;
        GoodsTip_BR tips = showList[0];
        if (tips == null)
        {
            GoShowNext();
            return;
        }

        curType = tips.type;
        btnBG.color = Color.white;
        my_gs = tips.goods;
        if (my_gs != null)
        {            
            curGdata = UnitySingleton<GoodsManager>.Instance.GetGoods(my_gs.OrgName);
            if (curGdata == null)
                return;
            labName.text = curGdata.GetName();
            itemGood.SetData(my_gs, my_gs.Amount);
        }
        else if (tips.goodIndex > 0)
        {
            curGdata = UnitySingleton<GoodsManager>.Instance.GetGoods(tips.goodIndex);
            if (curGdata == null)
                return;
            labName.text = curGdata.GetName();
            itemGood.SetData(curGdata, tips.goodAmount);
        }

        if (!string.IsNullOrEmpty(tips.IconName))
        {
            // Type 7 shows its icon in the separate head sprite and empties the item slot. Other
            // types draw the icon inside the item slot.
            if (curType != 7)
                itemGood.ShowEmpty(tips.IconName);
            else
            {
                sprHeadIcon.enabled = true;
                sprHeadIcon.spriteName = tips.IconName;
                itemGood.ShowEmpty(null);
            }
        }
        if (tips.btnIndex > 0)
            labBtnTip.text = UnitySingleton<DataManager>.Instance.GetString(tips.btnIndex);
        if (tips.NameIndex > 0)
            labName.text = UnitySingleton<DataManager>.Instance.GetString(tips.NameIndex);
        labTip.text = tips.strTip == null ? string.Empty : tips.strTip;
        // Types 11 and 14 hide the close button, and UseGoods may keep those entries queued after
        // a click.
        btnClose.SetActive(curType != 11 && curType != 14);


        bAutoEquip = false;
        if (curType == 1)
            openPos = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition();
        else
            openPos = Vector3.zero;
        switch (curType)
        {
            case 1:
            case 3:
                SetType1();
                break;
            case 2:
                SetEquipS();
                break;
        }        
        if (showList.Count > 0)
        {

            // While a script runs or the talk movie has not ended, the prompt is filled in but
            // hidden and flagged for TryShow.
            if (MyScriptController.startScript || !(UnitySingleton<UIManager>.Instance.talkMovie_showEnd))
            {
                NowIsTemporarilyHide = true;
                base.Hide();
                return;
            }

        }

    }
    /// <summary>
    /// Performs the action for the head entry, then passes that entry to its callback before
    /// removing it. Type 11 stays on screen, and type 14 stays while SSBagEquipList holds 84 or
    /// more items. Every other case removes the head and shows the next one, including type 2 when
    /// TryUse opened a dialog instead of equipping.
    /// </summary>
    public void UseGoods()
    {

        switch (curType)
        {
            case 1:
            case 3:
                UseMe();
                break;
            case 2:
                EquipMe();
                break;
        }
        if (showList.Count > 0)
        {
            if (showList[0].onClickEvnet != null)
                showList[0].onClickEvnet(showList[0]);
            if (curType == 11)
                return;
            if (curType == 14 && (UnitySingleton<PlayerManager>.Instance.MainPlayer.SSBagEquipList.Count >= 84))
                return;
            showList.RemoveAt(0);
        }
        ShowGTip();
    }

    /// <summary>
    /// Orders lower types ahead. List.Sort is not stable, so entries of
    /// equal type can change order.
    /// </summary>
    int Compare(GoodsTip_BR a, GoodsTip_BR b)
    {
        if (a.type < b.type)
            return -1;
        if (a.type > b.type)
            return 1;
        return 0;
    }


    public void OnEvnetSend(MessageDisposType mType, bool bCheck,EBtnType Event)
    {
        switch (mType)
        {
            case MessageDisposType.QuickInherit:
                break;
            default:
                break;
        }
    }

    public override void Hide()
    {
        showList.Clear();
        NowIsTemporarilyHide = false;
        base.Hide();
    }
    /// <summary>
    /// Records whether the window was visible, unless it is already flagged, so TryShow restores
    /// only a prompt that was on screen.
    /// </summary>
    public void TemporarilyHide()
    {
        if(!NowIsTemporarilyHide)
            NowIsTemporarilyHide = this.gameObject.activeSelf;
        base.Hide();
    }
    /// <summary>
    /// Uses the inherited Show rather than ShowGTip, so this method does not rebuild the labels.
    /// </summary>
    public void TryShow()
    {
        if (NowIsTemporarilyHide)
        {
            NowIsTemporarilyHide = false;
            Show();
        }
    }

    public void GoShowNext()
    {
        if (showList.Count > 0)
            showList.RemoveAt(0);
        ShowGTip();
    }

    /// <summary>
    /// If the displayed goods has this ID, the queue advances. Otherwise the scan removes entries
    /// whose goods is null or has this ID, stepping i back to check the shifted item. It stops at
    /// the first type 14 entry, leaving every later entry untouched.
    /// </summary>
    public void CheckGoodIsDelete(int gID)
    {
        if (my_gs != null && my_gs.ID == gID)
        {
            GoShowNext();
            return;
        }
        for (int i = 0; i < showList.Count; ++i)
        {
            if (showList[i].type == 14)
                return;
            if (showList[i].goods == null || showList[i].goods.ID == gID)
            {
                showList.RemoveAt(i);
                if (i == 0)
                    ShowGTip();
                --i;
            }
        }

    }

    #region Type1
    void UseMe()
    {
        if (my_gs == null)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150141);
            return;
        }

        // Goods with exactly this OrgName open the UIExperienceVip window instead of sending a use
        // message.
        if (my_gs.OrgName.Equals("体验VIP卡"))
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIExperienceVip);
        }
        else
        {
            MSGC2S_USEGOOD UseIt = new MSGC2S_USEGOOD();
            UseIt.ucGoodPos = (byte)my_gs.PackegPos;
            UseIt.nGoodID = my_gs.ID;
            UseIt.nContainerType = 1;
            // Example: a type 3 tip for a stack of 5 sends num 5, while type 1 sends 1 whatever
            // the stack size.
            UseIt.num = (curType != 1 ? curUseNum : 1);
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(UseIt));
        }
    }

    void SetType1()
    {
        strBaseTip = UnitySingleton<DataManager>.Instance.GetString(150139);
        labBtnTip.text = strBaseTip;
        curUseNum = (curType != 3 ? 1 : showList[0].goods.Amount);
    }
    #endregion
    #region Type2
    /// <summary>
    /// When TryUse returns true, a point dialog is open and no equip request is sent now. If the
    /// countdown set bAutoEquip, the button is grayed and relabeled after the request is sent.
    /// </summary>
    void EquipMe()
    {
        if (TryUse())
            return;

        MSGC2S_EQUIP UseIt = new MSGC2S_EQUIP();
        UseIt.nGoodID = my_gs.ID;
        UseIt.nBackPackPosIndex = (byte)my_gs.PackegPos;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(UseIt));
        if (bAutoEquip)
        {
            labBtnTip.text = UnitySingleton<DataManager>.Instance.GetString(104015);
            btnBG.color = Color.gray;
        }
    }

    /// <summary>
    /// Works out how many points the player lacks in each attribute that has a positive limit.
    /// Example: StrenLimit 50 and strength 30 give ProNeed[0] = 20; with every other limit met and
    /// SurplusPropPoint 25, the dialog opens and true is returned. The comparison is strict, so
    /// exactly 20 spare points returns false and the equip request is sent directly, as it is when
    /// nothing is missing.
    /// </summary>
    public bool TryUse()
    {
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;

        if (player == null || my_gs == null)
            return false;

        GoodsData myGData = UnitySingleton<GoodsManager>.Instance.GetGoods(my_gs.OrgName);
        EquipID = my_gs.ID;

        ProNeed[0] = 0;
        ProNeed[1] = 0;
        ProNeed[2] = 0;
        ProNeed[3] = 0;

        ulong mya = player.GetPlayerFightProperty(FightShapePropType.FSPT_STRENGTH);

        int a = Convert.ToInt32(myGData.StrenLimit);

        if (a > 0 && mya < (ulong)a)
            ProNeed[0] = (ulong)a - mya;

        mya = player.GetPlayerFightProperty(FightShapePropType.FSPT_INTELLIGENCE);

        a = Convert.ToInt32(myGData.IntellLimit);
        if (a > 0 && mya < (ulong)a)
            ProNeed[1] = (ulong)a - mya;

        mya = player.GetPlayerFightProperty(FightShapePropType.FSPT_PHYSICAL);

        a = Convert.ToInt32(myGData.PhyLimit);
        if (a > 0 && mya < (ulong)a)
            ProNeed[2] = (ulong)a - mya;

        mya = player.GetPlayerFightProperty(FightShapePropType.FSPT_AGILE);

        a = Convert.ToInt32(myGData.AgileLimit);
        if (a > 0 && mya < (ulong)a)
            ProNeed[3] = (ulong)a - mya;

        ulong needPropPoint = ProNeed[0] + ProNeed[1] + ProNeed[2] + ProNeed[3];
        if (needPropPoint > 0 && needPropPoint < player.SurplusPropPoint)
        {
            string needstring = string.Empty;

            // Each shortfall is appended as its label followed by the amount, joined by a
            // full-width comma.
            if (ProNeed[0] > 0)
                needstring = UnitySingleton<DataManager>.Instance.GetString(98930) + ProNeed[0];

            if (ProNeed[1] > 0)
            {
                if (!string.IsNullOrEmpty(needstring))
                    needstring += "，";
                needstring += UnitySingleton<DataManager>.Instance.GetString(98933) + ProNeed[1];
            }

            if (ProNeed[2] > 0)
            {
                if (!string.IsNullOrEmpty(needstring))
                    needstring += "，";
                needstring += UnitySingleton<DataManager>.Instance.GetString(98932) + ProNeed[2];
            }

            if (ProNeed[3] > 0)
            {
                if (!string.IsNullOrEmpty(needstring))
                    needstring += "，";
                needstring += UnitySingleton<DataManager>.Instance.GetString(98931) + ProNeed[3];
            }
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 
            string.Format(UnitySingleton<DataManager>.Instance.GetString(500030), needstring), 
            MessageDisposType.EquipAddPoint, OnMessageEvent);
            return true;
        }

        return false;
    }

    /// <summary>
    /// On OK, builds one entry per nonzero ProNeed, with nProp 1 to 4 following the array order.
    /// The request is sent with the EquipID saved by TryUse. Example: ProNeed {20,0,5,0} gives num
    /// 2 with entries (1,20) and (3,5).
    /// </summary>
    public void OnMessageEvent(MessageDisposType messageType, bool bCheck , EBtnType Event)
    {
        switch (messageType)
        {           
            case MessageDisposType.EquipAddPoint:					//戴装备自动加点
                if (Event == EBtnType.OK)
                {
                    MSGC2S_PROPERTY_ASSIGNPOINT msg = new MSGC2S_PROPERTY_ASSIGNPOINT();

                    int pSum = 0;
                    for (int i = 0; i < 4; ++i)
                    {
                        if (ProNeed[i] > 0)
                            ++pSum;
                    }
                    msg.num = (uint)pSum;

                    msg.mInfo = new MsgAddPiointInfo[msg.num];
                    int molo0 = 0;
                    for (int i = 0; i < 4; ++i)
                    {
                        if (ProNeed[i] > 0)
                        {
                            MsgAddPiointInfo info = new MsgAddPiointInfo();
                            info.nProp = (uint)(i + 1);
                            info.nPoint = (uint)ProNeed[i];
                            msg.mInfo[molo0] = info;
                            ++molo0;
                        }
                    }
                    msg.EquipID = EquipID;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Compares the BaseScore of the shown goods with the item equipped in the matching slot, using
    /// zero when that slot is empty. Example: equipped 120 and new 100 give -20, so the tip is
    /// skipped through GoShowNext.
    /// </summary>
    void SetEquipS()
    {
        strBaseTip = UnitySingleton<DataManager>.Instance.GetString(97101);

        int cur = 0;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment((EQUIP_POS)curGdata.EquipType) != null)
            cur = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment((EQUIP_POS)curGdata.EquipType).BaseScore;

        if (my_gs.BaseScore - cur <= 0)
            GoShowNext();
                
        labBtnTip.text = strBaseTip;
    }
    #endregion
    #region System Loop
    /// <summary>
    /// autoUseTime counts whole seconds down, useTi is the time left in the current second, and
    /// waitTime is the pause after an automatic use.
    /// </summary>
    int autoUseTime = 5;
    float useTi = 1f;
    float waitTime = 0.7f;
    bool bAutoUse = false;
    bool bAutoEquip = false;
	/// <summary>
	/// Advances the countdowns, then drops the head entry once the player is 3 or more units from
	/// openPos.
	/// </summary>
	void FixedUpdate ()
    {
        _UpdateAutoTime();
        if (!openPos.Equals(Vector3.zero) && Vector3.Distance(openPos, UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition()) >= 3f)
        {
            if (showList.Count > 0)
                showList.RemoveAt(0);
            ShowGTip();
        }
	}
    /// <summary>
    /// While bAutoUse is set, the button shows the base text with the seconds left: starting from 5
    /// it reads 4, 3, 2, 1, 0, and at 0 UseGoods runs with bAutoEquip set. ShowGTip clears
    /// bAutoEquip, so the 0.7 second wait only reaches GoShowNext if nothing re-shows the tip
    /// first.
    /// </summary>
    void _UpdateAutoTime()
    {
        if (bAutoUse)
        {
            useTi -= Time.deltaTime;
            if (useTi <= 0.01f)
            {
                useTi = 1f;
                autoUseTime--;//减少
                labBtnTip.text = strBaseTip + "(" + autoUseTime.ToString() + ")";
                if (autoUseTime < 1)
                {
                    bAutoUse = false;
                    waitTime = 0.7f;
                    bAutoEquip = true;
                    UseGoods();
                }
            }
        }

        if (bAutoEquip)
        {
            waitTime -= Time.deltaTime;
            if (waitTime < 0)
            {
                bAutoEquip = false;
                GoShowNext();
            }
        }
    }
    #endregion
    #endregion
}

/// <summary>
/// One queued prompt. type sets both its sort order and how ShowGTip and UseGoods treat it. goods,
/// or goodIndex with goodAmount, supplies an item, while IconName, NameIndex, btnIndex and strTip
/// describe text prompts.
/// </summary>
public class GoodsTip_BR
{
    public int type;
    public string IconName;
    public int NameIndex;
    public int btnIndex;
    public string strTip;
    public _OnClickBRTip onClickEvnet;
    public object objData;
    public int specialIndex;

    public Goods goods;
    public int goodIndex;
    public int goodAmount;
    /// <summary>
    /// Filled from GoodsData by the Goods overload and compared when deciding type 2 replacements.
    /// </summary>
    public int EquipType;
}

public class QuickBuyGoods
{
    public uint goodsIndex;
    public int num;
    public byte pos;
    public bool isHP;
    public int price = 1;
}
