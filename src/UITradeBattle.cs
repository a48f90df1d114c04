/*
 * Main trade war window. It shows the holding family, the occupation count, owner and daily reward
 * slots, a 3D model of the city owner and red-tip markers. Show works out the red tips; SetUIData
 * then fills labels and rewards, asks once for the world level, rebuilds the owner model and shows
 * the tips. Replies arrive through the static WolrdLv and bRefreshRewardState, which FixedUpdate
 * applies. When the world level arrives, FixedUpdate fills the end-of-holding rewards and, if one
 * was requested earlier, opens the successive reward panel. The daily claim is sent as a type 0
 * MSGC2S_NEWFVF_REWARD.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITradeBattle : UIWindow
{
    /// <summary>
    /// Static flag that FixedUpdate reads to redraw the red tips and the reward panel, then clears.
    /// </summary>
    public static bool bRefreshRewardState;

    /// <summary>
    /// Static world level inbox; FixedUpdate copies any value above zero into myWorldLV and resets
    /// it to zero.
    /// </summary>
    public static int WolrdLv;

    private int myWorldLV;

    private UILabel labOwnerTradeName;

    private UILabel labWinCount;

    private Item_Good[] GoodOwners = new Item_Good[2];

    private Item_Good[] itemDailyGoods = new Item_Good[3];

    private UILabel labOwenName;

    private static bool HaveDailyTip;

    private static bool HaveAllotTip;

    private GameObject objAllotRedTip;

    private GameObject objDailyRedTip;

    private UITradeBattleReward uiBR;

    private bool bInit;

    private bool wantSHowReward;

    /// <summary>
    /// True once a world level has arrived. After that, SetUIData skips the request and
    /// ShowSuccessiveReward opens the panel at once.
    /// </summary>
    private bool bSetWorldLv;

    private GameObject objEndUI;

    private UILabel labEndBuff;

    private Item_Good[] itemEnds = new Item_Good[3];

    private Transform tranModle;

    private Player pCityOwner;

    /// <summary>
    /// True when either the daily tip or the allotment tip is pending, as of the last CheckRedTip
    /// call.
    /// </summary>
    public static bool HaveRedTip
    {
        get
        {
            return UITradeBattle.HaveDailyTip || UITradeBattle.HaveAllotTip;
        }
    }

    public static void CheckRedTip()
    {
        // Both tips start false, so a player with no family (id 0), or in a family other than the
        // holder, gets none.
        UITradeBattle.HaveDailyTip = false;
        UITradeBattle.HaveAllotTip = false;
        uint familyid = UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid;
        if (familyid == 0u)
        {
            return;
        }
        if (familyid == UnitySingleton<TradeManager>.Instance.TradeWarOwnerFamilyID)
        {
            // The allotment tip needs an unallotted reward, an occupation count above 1 and a main
            // trade job value of 3.
            UITradeBattle.HaveAllotTip = (UnitySingleton<TradeManager>.Instance.myTradeInfo != null && UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid == UnitySingleton<TradeManager>.Instance.TradeWarOwnerFamilyID && !UnitySingleton<TradeManager>.Instance.TradeWarRewardIsAllot && UnitySingleton<TradeManager>.Instance.TradeWarOccupyCount > 1u && UnitySingleton<TradeManager>.Instance.GetMianTradeJob() == 3);
            // A zero FVFDailyRwd value on the main player marks the daily reward as not yet
            // claimed.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("FVFDailyRwd") == 0)
            {
                UITradeBattle.HaveDailyTip = true;
            }
        }
    }

    private void InitComponent()
    {
        if (this.bInit)
        {
            return;
        }
        this.bInit = true;
        Transform transform = base.transform.FindChild("ObjTInfo");
        this.objAllotRedTip = transform.FindChild("Btn_LXINfo/RedTip").gameObject;
        this.labOwnerTradeName = transform.FindChild("Label_OccTradeName").GetComponent<UILabel>();
        this.labWinCount = transform.FindChild("Label_OccTime").GetComponent<UILabel>();
        // Children ItemMyGoods1 and 2 become owner reward slots, and ItemMyGoods3 to 5 become
        // daily reward slots.
        for (int i = 0; i < 5; i++)
        {
            if (i < 2)
            {
                this.GoodOwners[i] = transform.FindChild("ItemMyGoods" + (i + 1)).GetComponent<Item_Good>();
            }
            else
            {
                this.itemDailyGoods[i - 2] = transform.FindChild("ItemMyGoods" + (i + 1)).GetComponent<Item_Good>();
            }
        }
        this.labOwenName = base.transform.FindChild("Lab_OwnerName").GetComponent<UILabel>();
        this.tranModle = base.transform.FindChild("ModelPos/MPos");
        this.uiBR = base.transform.FindChild("UILSReward").GetComponent<UITradeBattleReward>();
        this.objDailyRedTip = base.transform.FindChild("Btn_GetWarReward/RedTip").gameObject;
        this.objEndUI = base.transform.FindChild("ObjLSXInfo").gameObject;
        this.labEndBuff = this.objEndUI.transform.FindChild("Lab_Buff").GetComponent<UILabel>();
        for (int j = 0; j < 3; j++)
        {
            this.itemEnds[j] = this.objEndUI.transform.FindChild("ItemMyGoods" + (j + 1)).GetComponent<Item_Good>();
        }
    }

    public override void Show()
    {
        base.Show();
        this.InitComponent();
        UITradeBattle.CheckRedTip();
        this.SetUIData();
    }

    private void SetUIData()
    {
        this.labOwnerTradeName.text = ((UnitySingleton<TradeManager>.Instance.TradeWarOwnerFamilyID != 0u) ? UnitySingleton<TradeManager>.Instance.TradeWarOwnerFamilyName : UnitySingleton<DataManager>.Instance.GetString(102110));
        this.labWinCount.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502090), UnitySingleton<TradeManager>.Instance.TradeWarOccupyCount);
        this.labOwenName.text = UnitySingleton<DataManager>.Instance.GetString(102110);
        int ownerFilled = 0;
        int dailyFilled = 0;
        // Type 1 rewards fill the two owner slots and type 2 rewards fill the three daily slots,
        // both in list order, and only the first five entries are checked. For example, types
        // 1,1,1,2,2 fill both owner slots and two daily slots, and the third type 1 is dropped.
        List<TradeBattleReward> tradeBattleDailyReward = UnitySingleton<TradeManager>.Instance.GetTradeBattleDailyReward();
        for (int i = 0; i < 5; i++)
        {
            if (tradeBattleDailyReward.Count <= i)
            {
                break;
            }
            if (tradeBattleDailyReward[i].type == 1 && ownerFilled < 2)
            {
                this.GoodOwners[ownerFilled++].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(tradeBattleDailyReward[i].goodIndex), tradeBattleDailyReward[i].goodNum, false);
            }
            if (tradeBattleDailyReward[i].type == 2 && dailyFilled < 3)
            {
                this.itemDailyGoods[dailyFilled++].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(tradeBattleDailyReward[i].goodIndex), tradeBattleDailyReward[i].goodNum, false);
            }
        }
        for (int j = ownerFilled; j < 2; j++)
        {
            this.GoodOwners[j].ShowEmpty(null);
        }
        for (int k = dailyFilled; k < 3; k++)
        {
            this.itemDailyGoods[k].ShowEmpty(null);
        }
        // The world level is requested only until the first reply, which FixedUpdate handles.
        if (!this.bSetWorldLv)
        {
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_WORLDLEVEL>();
        }
        this.ShowOwnerModel();
        this.SetRewradData();
    }

    private void SetRewradData()
    {
        this.objDailyRedTip.SetActive(UITradeBattle.HaveDailyTip);
        this.objAllotRedTip.SetActive(UITradeBattle.HaveAllotTip);
    }

    public void TryGetDailyReward()
    {
        // A claim is sent only when the player is in the holding family and FVFDailyRwd is still
        // zero. Every other case shows a system tip, except a player with no family, who gets
        // nothing.
        bool canClaim = false;
        uint familyid = UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid;
        if (familyid == 0u)
        {
            return;
        }
        if (familyid == UnitySingleton<TradeManager>.Instance.TradeWarOwnerFamilyID)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("FVFDailyRwd") == 0)
            {
                canClaim = true;
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501662));
            }
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501663));
        }
        if (canClaim)
        {
            MSGC2S_NEWFVF_REWARD mSGC2S_NEWFVF_REWARD = new MSGC2S_NEWFVF_REWARD();
            // Reward type 0 with a zero target claims the daily reward; the allotment list sends
            // type 1 with a member id.
            mSGC2S_NEWFVF_REWARD.nRewardType = 0;
            mSGC2S_NEWFVF_REWARD.nTargetID = 0u;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mSGC2S_NEWFVF_REWARD));
        }
    }

    public void GoTradeUI()
    {
        // In these three server scene types, opening the trade screen is refused with a tip.
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170024));
            return;
        }
        // wanShowUI is set before Open so the trade screen opens on the TWar view.
        UIMyTrade.wanShowUI = TradeUIType.TWar;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITrade);
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void ShowSuccessiveReward()
    {
        // Without a world level, the request is sent and wantSHowReward is set. When the level
        // arrives, FixedUpdate calls this method again, and it then takes the Show branch.
        this.wantSHowReward = !this.bSetWorldLv;
        if (this.bSetWorldLv)
        {
            this.uiBR.Show(this.myWorldLV);
        }
        else
        {
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_WORLDLEVEL>();
        }
    }

    private void SetEndUIData(int worldLv)
    {
        int ownerCount = (int)UnitySingleton<TradeManager>.Instance.TradeWarOccupyCount;
        int wLv = worldLv;
        // The buff text and the rewards both depend on the current occupation count. Only type 2
        // entries fill the three end slots, in list order, and the rest are emptied below.
        this.labEndBuff.text = UnitySingleton<TradeManager>.Instance.GetBattleLSBuffString(ownerCount);
        List<TradeBattleReward> killOwenrRewardInfo = UnitySingleton<TradeManager>.Instance.GetKillOwenrRewardInfo(ownerCount, wLv);
        int filledCount = 0;
        for (int i = 0; i < killOwenrRewardInfo.Count; i++)
        {
            if (killOwenrRewardInfo[i].type == 2)
            {
                if (filledCount >= 3)
                {
                    break;
                }
                this.itemEnds[filledCount].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(killOwenrRewardInfo[i].goodIndex), killOwenrRewardInfo[i].goodNum, false);
                filledCount++;
            }
        }
        for (int j = filledCount; j < 3; j++)
        {
            this.itemEnds[j].ShowEmpty(null);
        }
    }

    public void ShowEndUI()
    {
        this.objEndUI.SetActive(true);
    }

    public void HIdeEndUI()
    {
        this.objEndUI.SetActive(false);
    }

    private void ShowOwnerModel()
    {
        // The previous model is destroyed first, so repeated calls leave only one owner model.
        this.ClearModel();
        // A null owner blob means there is no city owner, and the name label shows the default
        // string instead.
        byte[] tradeWarCityOwner = UnitySingleton<TradeManager>.Instance.GetTradeWarCityOwner();
        if (tradeWarCityOwner != null)
        {
            this.CreateCityOwner();
            LZW.Instance.Init();
            LZW.Instance.SetEncoderData(tradeWarCityOwner, (uint)tradeWarCityOwner.Length);
            // The decoder writes into a fixed buffer of this size. Parsing below is bounded by the
            // end offset read from the stream and by the buffer length, not by decodedLen.
            int bufferSize = 524288;
            byte[] buffer = new byte[bufferSize];
            int decodedLen = 0;
            LZW.Instance.lzw_decode(buffer, (uint)bufferSize, out decodedLen);
            uint offset = 0u;
            // The decoded stream starts with a 4-byte word and then a 4-byte end offset. After
            // that come records, each a 4-byte id, a 4-byte length and the payload.
            uint headerWord = BitConverter.ToUInt32(buffer, (int)offset);
            offset += 4u;
            uint endOffset = BitConverter.ToUInt32(buffer, (int)offset);
            offset += 4u;
            uint recordLen = 0u;
            uint recordId = 0u;
            while (offset < (ulong)endOffset)
            {
                // Parsing stops when a record header would run past the buffer.
                if (offset + 8uL > (ulong)buffer.Length)
                {
                    break;
                }
                recordId = BitConverter.ToUInt32(buffer, (int)offset);
                offset += 4u;
                recordLen = BitConverter.ToUInt32(buffer, (int)offset);
                offset += 4u;
                // Record id 1000 ends parsing before its length is applied.
                if (recordId == 1000u)
                {
                    break;
                }
                // A length that reaches past the buffer ends parsing instead of copying out of
                // range. With offset 520000 and length 8000, 8000 > 524288 - 520000 = 4288, so the
                // loop stops.
                if (recordLen > (ulong)buffer.Length - offset)
                {
                    break;
                }
                byte[] payload = new byte[(ulong)recordLen];
                Array.Copy(buffer, (long)((ulong)offset), payload, 0L, (long)((ulong)recordLen));
                // Only the base property and equipment snapshot records are applied; other ids are
                // skipped by their length.
                switch ((ECBINARYDATAWITHCLIENT)recordId)
                {
                    case ECBINARYDATAWITHCLIENT.ECB_BASEPROPERTY:
                        this.pCityOwner.SetBaseInfo(payload);
                        break;
                    case ECBINARYDATAWITHCLIENT.ECB_EQUIPMENTSNAPSHOT:
                        this.pCityOwner.DeserializeEquipQuick(payload);
                        break;
                }
                offset += recordLen;
            }
            // ID is set again before CreateModel, to the same value CreateCityOwner gave it and
            // used in the object name.
            this.pCityOwner.ID = 7778u;
            this.pCityOwner.CreateModel();
            this.labOwenName.text = UnitySingleton<DataManager>.Instance.GetPlayerNameWithKnigt(this.pCityOwner.DisName, this.pCityOwner.KnightID);
        }
        else
        {
            this.labOwenName.text = UnitySingleton<DataManager>.Instance.GetString(102110);
        }
    }

    public void CreateCityOwner()
    {
        // The model host is a pooled empty object on the Player layer, parented under the model
        // position with unit scale and zero offset.
        GameObject @object = UnitySingleton<PoolManager>.Instance.GetPool("empobj").GetObject();
        uint ownerPlayerId = 7778u;
        @object.name = "U_" + ownerPlayerId;
        @object.layer = LayerMask.NameToLayer("Player");
        this.pCityOwner = @object.AddComponent<Player>();
        this.pCityOwner.SetSpecialType(ModelSpecialType.Type_UIRole);
        this.pCityOwner.ID = ownerPlayerId;
        this.pCityOwner.Type = ObjectType.NTYPE_PLAYER;
        this.pCityOwner.NeedHead = false;
        this.pCityOwner.isStatue = false;
        this.pCityOwner.transform.parent = this.tranModle;
        this.pCityOwner.gameObject.SetActive(true);
        this.pCityOwner.transform.localScale = Vector3.one;
        this.pCityOwner.transform.localPosition = Vector3.zero;
        this.tranModle.localRotation = Quaternion.identity;
        SZUIRenderQueueToWidget sZUIRenderQueueToWidget = this.pCityOwner.gameObject.AddComponent<SZUIRenderQueueToWidget>();
        sZUIRenderQueueToWidget.renderoffset = 1;
        sZUIRenderQueueToWidget.CHangeWIthNew();
    }

    private void ClearModel()
    {
        if (this.pCityOwner != null)
        {
            UnityEngine.Object.DestroyObject(this.pCityOwner.gameObject);
            this.pCityOwner = null;
        }
    }

    private void FixedUpdate()
    {
        if (!this.bInit)
        {
            return;
        }
        // The flag is cleared after the redraw, so each request redraws once.
        if (UITradeBattle.bRefreshRewardState)
        {
            this.SetRewradData();
            this.uiBR.RefreshItem();
            UITradeBattle.bRefreshRewardState = false;
        }
        // A positive world level is used once: it is stored, marked as known and used to fill the
        // end rewards. If ShowSuccessiveReward was waiting, the reward panel then opens.
        if (UITradeBattle.WolrdLv > 0)
        {
            this.myWorldLV = UITradeBattle.WolrdLv;
            UITradeBattle.WolrdLv = 0;
            this.bSetWorldLv = true;
            this.SetEndUIData(this.myWorldLV);
            if (this.wantSHowReward)
            {
                this.ShowSuccessiveReward();
            }
        }
    }
}
