/*
 * Main city-war window. It shows the current phase with a second-by-second countdown, the
 * occupying family, the occupation count, the reward item, five official job slots, the token bid
 * ranking and a 3D model of the city owner. Show caches widgets once, fills every panel through
 * SetUIData and then works out the phase in CheckActiveState. FixedUpdate polls the public static
 * flags, clears each one and runs the matching refresh; the same loop drives the countdown and
 * re-checks the phase when it reaches zero. The owner model is a pooled object that ShowOwnerModel
 * rebuilds and Hide destroys.
 */
using System;
using UnityEngine;

public class UITradeCityWar : UIWindow
{
    /// <summary>
    /// Number of official job slots, filled by job types 1 to 5.
    /// </summary>
    private const int TradeJobCount = 5;

    /// <summary>
    /// Polled and cleared in FixedUpdate; when set, the camp chooser is hidden.
    /// </summary>
    public static bool bCloseCampUI;
    /// <summary>
    /// When set, FixedUpdate redraws the bid ranking and, in state 0, the token labels.
    /// </summary>
    public static bool refreshBidRank;
    public static bool refreshOffical;
    public static bool refreshAll;

    /// <summary>
    /// Set by InitComponent; FixedUpdate does nothing until it is true, so flags set earlier wait
    /// for the first Show.
    /// </summary>
    private bool bInit;

    #region define
    private UILabel labState;
    private UILabel labSTime;
    private GameObject btnJoin;
    private GameObject objNotOpen;

    private UILabel labTradeName;
    private UILabel labOccTime;

    private Item_TWarJob[] itemJobs = new Item_TWarJob[TradeJobCount];

    private Item_Good itemReward;
    private UILabel labRewardName;
    private UITradeWarAppoint uiTWA;
    private UITradeWarCamp uiTWC;

    private UILabel labBidListName;
    private UILabel labBidListScroe;

    private UILabel labTokenNum;
    private UILabel labTokenBuff;
    #endregion

    int curActiveState = 0;//0/待机	1/准备	2/开战
    /// <summary>
    /// Seconds left in the current phase, shown in labSTime and counted down once per elapsed
    /// second in FixedUpdate.
    /// </summary>
    int activeStateTime = 0;
    /// <summary>
    /// Time left until the next countdown step; reset to 1 on every step and on every phase check.
    /// </summary>
    float useTime = 1;
    bool bTimeGo = false;

    Transform tranModle;

    /// <summary>
    /// Caches every widget under fixed child paths once. Jobs/Item_Job1 to Item_Job5 land at index
    /// 0 to 4, and the reward slot is initialized here before SetUIData binds goods to it.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labState = transform.FindChild("Label_State").GetComponent<UILabel>();
        labSTime = transform.FindChild("Label_STime").GetComponent<UILabel>();

        labTradeName = transform.FindChild("ObjTInfo/Label_OccTradeName").GetComponent<UILabel>();
        labOccTime = transform.FindChild("ObjTInfo/Label_OccTime").GetComponent<UILabel>();
        labRewardName = transform.FindChild("ObjTInfo/Label_RName").GetComponent<UILabel>();

        for (int ix = 0; ix < TradeJobCount; ++ix)
        {
            itemJobs[ix] = transform.FindChild("Jobs/Item_Job" + (ix + 1)).GetComponent<Item_TWarJob>();
        }

        uiTWA = transform.FindChild("UIAppointOfficer").GetComponent<UITradeWarAppoint>();

        labBidListName = transform.FindChild("TokenRank/Ranks/LabName").GetComponent<UILabel>();
        labBidListScroe = transform.FindChild("TokenRank/Ranks/LabNum").GetComponent<UILabel>();
        uiTWC = transform.FindChild("UIChooseCamp").GetComponent<UITradeWarCamp>();

        itemReward = transform.FindChild("ObjTInfo/Item_Reward").GetComponent<Item_Good>();
        itemReward.Init(GoodsPosType.OtherDefault, true);

        objNotOpen = transform.FindChild("ObjNotOpen").gameObject;
        labTokenNum = objNotOpen.transform.FindChild("Label_TokenNum").GetComponent<UILabel>();
        labTokenBuff = objNotOpen.transform.FindChild("Label_Buff").GetComponent<UILabel>();

        btnJoin = transform.FindChild("Btn_JoinWar").gameObject;

        tranModle = transform.FindChild("ModelPos");
    }

    /// <summary>
    /// Here base.Show runs first and the data is filled afterward; SetUIData needs the cached
    /// widgets, so InitComponent must come before it.
    /// </summary>
    public override void Show()
    {
        base.Show();
        InitComponent();
        SetUIData();
        CheckActiveState();
    }

    /// <summary>
    /// Picks the phase from ServerTime divided by 1000. Before TradeWarTime1 is state 0,
    /// TradeWarTime1 through TradeWarTime2 inclusive is state 1, and anything later is state 2,
    /// which ends at TradeWarTime2 plus GetTradeWarLastTime. The countdown is the distance to the
    /// phase end, so TradeWarTime1 500 with now at 380 gives 120.
    /// </summary>
    void CheckActiveState()
    {
        uint nowTime = (uint)(Global.ServerTime / 1000ul);
        useTime = 1;
        bTimeGo = true;
        if (nowTime < UnitySingleton<TradeManager>.Instance.TradeWarTime1)
        {
            curActiveState = 0;
            activeStateTime = (int)(UnitySingleton<TradeManager>.Instance.TradeWarTime1 - nowTime);
            // The token count and buff labels are filled only in state 0, since they sit under
            // objNotOpen, which is shown only then.
            labTokenNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(102118), UnitySingleton<TradeManager>.Instance.MyTradeWarTokenNum);
            labTokenBuff.text = UnitySingleton<DataManager>.Instance.GetTradeWarTokenBuffString(UnitySingleton<TradeManager>.Instance.MyTradeWarTokenNum);
            labState.text = UnitySingleton<DataManager>.Instance.GetString(102119);
        }
        else if (nowTime >= UnitySingleton<TradeManager>.Instance.TradeWarTime1 && nowTime <= UnitySingleton<TradeManager>.Instance.TradeWarTime2)
        {
            curActiveState = 1;
            activeStateTime = (int)(UnitySingleton<TradeManager>.Instance.TradeWarTime2 - nowTime);
            labState.text = UnitySingleton<DataManager>.Instance.GetString(102120);
        }
        else
        {
            curActiveState = 2;
            labState.text = UnitySingleton<DataManager>.Instance.GetString(102121);
            // Once the war has run past its last time this goes negative: TradeWarTime2 1000, last
            // time 600 and now 1700 give -100, which is clamped to 0 below.
            activeStateTime = (int)(UnitySingleton<TradeManager>.Instance.TradeWarTime2 + UnitySingleton<DataManager>.Instance.GetTradeWarLastTime() - nowTime);
        }

        if(activeStateTime < 0)
        {
            activeStateTime = 0;
        }
        labSTime.text = MySingleton<Helper>.Instance.SetLastTimeShow(activeStateTime);

        // The not-open panel and the join button are exclusive: state 0 shows the panel, states 1
        // and 2 show the button.
        objNotOpen.SetActive(curActiveState == 0);
        btnJoin.SetActive(curActiveState != 0);
    }

    public void ShowBattleHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(102136, 100242, NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Refills everything except the phase: officials, owner family name, occupation count, reward,
    /// bid ranking and owner model. An empty owner name falls back to string 102110.
    /// </summary>
    void SetUIData()
    {
        _SetOffical();

        labTradeName.text = UnitySingleton<TradeManager>.Instance.TradeWarOwnerFamilyName == string.Empty ? UnitySingleton<DataManager>.Instance.GetString(102110) : UnitySingleton<TradeManager>.Instance.TradeWarOwnerFamilyName;

        labOccTime.text = UnitySingleton<TradeManager>.Instance.TradeWarOccupyCount.ToString();

        GoodsData rewardGoodsData = UnitySingleton<GoodsManager>.Instance.GetGoods((int)UnitySingleton<DataManager>.Instance.miscConfig.TradeWarInfo.RewardIndex);
        // When the configured reward index finds no goods, the slot shows empty and the name is
        // cleared, so stale values do not remain.
        if (rewardGoodsData != null)
        {
            itemReward.SetData(rewardGoodsData, 1L, false);
            labRewardName.text = rewardGoodsData.GetName(true);
        }
        else
        {
            itemReward.ShowEmpty(null);

            labRewardName.text = string.Empty;
        }

        _SetBidRank();

        ShowOwnerModel();
    }

    /// <summary>
    /// Hides the appointment sub-panel and reloads each job slot, passing job type ix to slot ix -
    /// 1, so type 1 lands in Item_Job1.
    /// </summary>
    void _SetOffical()
    {
        uiTWA.Hide();
        for(int ix = 1; ix <= TradeJobCount; ++ix)
        {
            itemJobs[ix - 1].SetData(UnitySingleton<TradeManager>.Instance.GetOffcialInfoByType((uint)ix), ix);
        }
    }

    /// <summary>
    /// Builds two newline-joined columns, names and token counts, from TradeWarBidList, skipping
    /// entries whose family ID is 0. The separator is added before the skip check. A skipped entry
    /// after the first shown one therefore leaves an empty row in both columns, while skipped
    /// entries before it leave none. For example, A, 0, C gives the names "A", "" and "C".
    /// </summary>
    void _SetBidRank()
    {
        string nameStr = string.Empty;
        string scoreStr = string.Empty;
        for (int ix = 0; ix < UnitySingleton<TradeManager>.Instance.TradeWarBidList.Count; ++ix)
        {
            if (!string.IsNullOrEmpty(nameStr))
                nameStr += "\n";

            if (!string.IsNullOrEmpty(scoreStr))
                scoreStr += "\n";

            if(UnitySingleton<TradeManager>.Instance.TradeWarBidList[ix].nFamilyID == 0)
                continue;

            scoreStr += UnitySingleton<TradeManager>.Instance.TradeWarBidList[ix].nTokenNum.ToString();
            nameStr += UnitySingleton<TradeManager>.Instance.TradeWarBidList[ix].szFamilyName.ToString();
        }
        labBidListName.text = nameStr;
        labBidListScroe.text = scoreStr;
    }

    /// <summary>
    /// With no camp selected, a main trade job of 3 opens the camp chooser and any other job shows
    /// tip 102142. Once a camp is chosen, the method sends the enter-quest-map request instead.
    /// </summary>
    public void QuestToGetToken()
    {
        if (UnitySingleton<TradeManager>.Instance.TradeWarSelectCamp == 0)
        {
            if (UnitySingleton<TradeManager>.Instance.GetMianTradeJob() == 3)
            {
                uiTWC.Show();
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(102142));
            }
        }
        else
        {
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NEWFVF_ENTERQUESTMAP>();
        }
    }

    /// <summary>
    /// The window closes only when GoWay reports true.
    /// </summary>
    public void GemToGetToken()
    {
        if(UnitySingleton<DataManager>.Instance.GetTradeWarTokenGem().GoWay(0, null))
        {
            Hide();
        }
    }

    /// <summary>
    /// The owner model is destroyed before the window hides, so each Show builds a new one.
    /// </summary>
    public override void Hide()
    {
        ClearModel();
        base.Hide();
    }

    /// <summary>
    /// Rebuilds the owner model from the owner bytes. They are LZW-decoded into a 512 KiB buffer
    /// laid out as two uint headers followed by records, each a uint id, a uint size and that many
    /// bytes. The second header is compared against the running offset, so it marks where the
    /// records end. Base-property and equipment-snapshot records are applied, other ids are
    /// skipped, and id 1000 stops reading. With no bytes, the previous model is still cleared and
    /// no new one is made.
    /// </summary>
    void ShowOwnerModel()
    {
        ClearModel();
        byte[] bytes = UnitySingleton<TradeManager>.Instance.GetTradeWarCityOwner();
        if (bytes != null)
        {
            CreateCityOwner();

            LZW.Instance.Init();
            LZW.Instance.SetEncoderData(bytes, (uint)bytes.Length);
            int maxsize = 512 * 1024;
            byte[] sendbuf = new byte[maxsize];
            int sendsize = 0;
            LZW.Instance.lzw_decode(sendbuf, (uint)maxsize, out sendsize);
            uint offset = 0;

            uint packCount = System.BitConverter.ToUInt32(sendbuf, (int)offset); offset += sizeof(uint);

            uint sizternum = System.BitConverter.ToUInt32(sendbuf, (int)offset); offset += sizeof(uint);

            uint rid = 0, rsize = 0;
            // The first record starts at offset 8. If its size is 40, its id is at 8, its size at
            // 12 and its data at 16 to 55, and the loop step moves the offset to 56.
            for (; offset < sizternum; offset += rsize)
            {
                rid = System.BitConverter.ToUInt32(sendbuf, (int)offset); offset += 4;
                rsize = System.BitConverter.ToUInt32(sendbuf, (int)offset); offset += 4;
                if (rid == 1000)
                {
                    break;
                }

                ECBINARYDATAWITHCLIENT type = (ECBINARYDATAWITHCLIENT)rid;
                byte[] data = new byte[rsize];
                Array.Copy(sendbuf, offset, data, 0L, rsize);

                switch (type)
                {
                    case ECBINARYDATAWITHCLIENT.ECB_BASEPROPERTY:
                        pCityOwner.SetBaseInfo(data);
                        break;
                    case ECBINARYDATAWITHCLIENT.ECB_EQUIPMENTSNAPSHOT:
                        pCityOwner.DeserializeEquipQuick(data);
                        break;
                    default:
                        break;
                }
            }

            // The ID is set again before CreateModel, with the same value CreateCityOwner
            // assigned.
            pCityOwner.ID = 7778;
            pCityOwner.CreateModel();
        }
    }

    Player pCityOwner = null;
    /// <summary>
    /// Takes an empty object from the "empobj" pool, adds a Player on the Player layer marked as a
    /// UI role with no head, and parents it at ModelPos with unit scale and zero offset. ModelPos
    /// itself is reset to no rotation, and a render-queue component with offset 1 is added and
    /// applied.
    /// </summary>
    public void CreateCityOwner()
    {
        GameObject go = UnitySingleton<PoolManager>.Instance.GetPool("empobj").GetObject();
        uint mid = 7778;
        go.name = "U_" + mid;
        go.layer = LayerMask.NameToLayer("Player");
        pCityOwner = go.AddComponent<Player>();
        pCityOwner.SetSpecialType(ModelSpecialType.Type_UIRole);
        pCityOwner.ID = mid;
        pCityOwner.Type = ObjectType.NTYPE_PLAYER;
        pCityOwner.NeedHead = false;
        pCityOwner.isStatue = false;
        pCityOwner.transform.parent = tranModle;
        pCityOwner.gameObject.SetActive(true);

        pCityOwner.transform.localScale = Vector3.one;
        pCityOwner.transform.localPosition = Vector3.zero;
        tranModle.localRotation = Quaternion.identity;
        SZUIRenderQueueToWidget renderQueue = pCityOwner.gameObject.AddComponent<SZUIRenderQueueToWidget>();
        renderQueue.renderoffset = 1;
        renderQueue.CHangeWIthNew();
    }

    /// <summary>
    /// Destroys the owner's GameObject and clears the field, so repeated calls from Hide and
    /// ShowOwnerModel do nothing once the model is gone.
    /// </summary>
    private void ClearModel()
    {
        if (pCityOwner != null)
        {
            DestroyObject(pCityOwner.gameObject);
            pCityOwner = null;
        }
    }

    /// <summary>
    /// Each static flag is cleared before its work runs, so one set triggers one refresh.
    /// refreshAll also re-runs CheckActiveState, which restarts the countdown from the current
    /// server time.
    /// </summary>
    void FixedUpdate()
    {
        if (!bInit)
            return;
        if (bCloseCampUI)
        {
            bCloseCampUI = false;
            uiTWC.Hide(false);
        }
        if(refreshOffical)
        {
            refreshOffical = false;
            _SetOffical();
        }
        if(refreshBidRank)
        {
            refreshBidRank = false;
            if(curActiveState == 0)
            {
                labTokenNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(102118), UnitySingleton<TradeManager>.Instance.MyTradeWarTokenNum);
                labTokenBuff.text = UnitySingleton<DataManager>.Instance.GetTradeWarTokenBuffString(UnitySingleton<TradeManager>.Instance.MyTradeWarTokenNum);
            }
            _SetBidRank();
        }
        if(refreshAll)
        {
            refreshAll = false;
            SetUIData();
            CheckActiveState();
        }
        if(bTimeGo)
        {
            // Time.deltaTime read inside FixedUpdate is the fixed step. When the timer runs out it
            // resets to 1 rather than carrying the remainder, and the label shows one second less;
            // at zero or below, the phase is checked again.
            useTime -= Time.deltaTime;
            if (useTime <= 0.01f)
            {
                useTime = 1;
                activeStateTime--;
                labSTime.text = MySingleton<Helper>.Instance.SetLastTimeShow(activeStateTime);
                if(activeStateTime <= 0)
                {
                    CheckActiveState();
                }
            }
        }
    }

    /// <summary>
    /// State 1 shows tip 100259, state 2 sends the battle-map entry request, and state 0 does
    /// nothing.
    /// </summary>
    public void EnterBattle()
    {
        if (curActiveState == 1)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100259));
        }
        else if (curActiveState == 2)
        {
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NEWFVF_ENTERBATTLEMAP>();
        }
    }

    /// <summary>
    /// The job number comes from the clicked item's name, so Item_Job3 gives 3. The city owner
    /// clicking job 1 is ignored, and any other job opens the appointment panel for it. Other
    /// players clicking a filled slot request that officer's info and register UITradeBattle with
    /// UIOtherInfo through SetUIReOpenData; empty slots, with player ID 0, do nothing.
    /// </summary>
    public void OnClickJob(string name)
    {
        int jobid = 0;
        int.TryParse(name.Replace("Item_Job", string.Empty), out jobid);

        if(UnitySingleton<TradeManager>.Instance.TradeWarCityOwnerPlayerID == UnitySingleton<PlayerManager>.Instance.MainPlayerID && jobid == 1)
        {
            return;
        }

        if (UnitySingleton<TradeManager>.Instance.TradeWarCityOwnerPlayerID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
        {
            uiTWA.Show(jobid);
        }
        else
        {
            uint pID = itemJobs[jobid - 1].GetPlayerID();
            if (pID != 0)
            {
                MSGC2S_PLAYER_INFO playerInfo = new MSGC2S_PLAYER_INFO();
                playerInfo.playerid = (int)pID;
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_PLAYER_INFO>(playerInfo);

                UIManager.SetUIReOpenData(UI_ID_NAME.UITradeBattle, UI_ID_NAME.UIOtherInfo, null);
            }
        }
    }
}
