/*
 * Runs the main player's client-side automation and movement, and sends the matching requests to
 * the game server. Fixed-step updates pick up nearby drops, auto-sell, drink HP/MP potions and
 * offer quick potion buys, and mount a ride while moving. Manual touch input becomes move, turn
 * and stop messages, and auto-pathing walks a list of waypoints. Shared flags such as bMove,
 * canAutoSel, CanTipHP/CanTipMP and pickup_last_id carry state between calls. The remaining
 * methods handle the camera, show/hide, death, experience, the normal attack and portal routing
 * between map areas.
 */
using UnityEngine;
using System.Collections.Generic;


public partial class Player : Role
{
    #region 自动操作相关
  
    /// <summary>
    /// Sends at most one pickup request per call and returns right after sending. The bag-full tip
    /// is shown only when no request went out and some in-range item was blocked by the normal bag
    /// being full.
    /// </summary>
    private void TryPickUp()
    {
        bool PackegIsFull = false;

        List<DropGoods> AllDropGoodsDic = UnitySingleton<GoodsManager>.Instance.GetAllDropGoods();

        Vector2 vPlayerPos;
        // Only x and z of the local position are used, so distance is measured on the ground
        // plane; each drop's pos is compared as (x, z).
        Vector3 tempv3 = UnitySingleton<PlayerManager>.Instance.MainPlayer.transform.localPosition;

        vPlayerPos = new Vector2(tempv3.x, UnitySingleton<PlayerManager>.Instance.MainPlayer.transform.localPosition.z);

        for (var i = 0; i < AllDropGoodsDic.Count; ++i)
        {
            if (AllDropGoodsDic[i] == null)
                continue;

            if (AllDropGoodsDic[i].CanPickUp(this.ID))
            {

                GoodsData pGoodsData = AllDropGoodsDic[i].GetGoodsData();

                // These goods have their own package, so they are skipped only when that package
                // is full, whatever the state of the normal bag.
                if (pGoodsData.Type == GOODS_TYPE.GT_Therion && UnitySingleton<PlayerManager>.Instance.MainPlayer.SSPackageIsFull)
                {
                    continue;
                }

                if (Vector2.Distance(AllDropGoodsDic[i].pos, vPlayerPos) < pick_distance)
                {
                    // Currency and Therion goods never count against the normal bag, so they can
                    // still be picked up when it is full.
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer.PackegIsFull(PackageTYPE.P_Normal) && !AllDropGoodsDic[i].isCurrency && pGoodsData.Type != GOODS_TYPE.GT_Therion)
                    {
                        PackegIsFull = true;
                    }
                    else
                    {
                        // If the same item comes up on two calls in a row, the second call sends
                        // nothing and clears pickup_last_id. That lets the third call resend
                        // instead of flooding requests for an item the server hasn't removed yet.
                        if (pickup_last_id == AllDropGoodsDic[i].ItemID)
                        {
                            pickup_time = 0.8f;
                            pickup_last_id = 0;
                        }
                        else
                        {
                            pickup_last_id = AllDropGoodsDic[i].ItemID;
                            MSGC2S_PICKUP More = new MSGC2S_PICKUP();
                            More.num = 1;
                            More.nGoodIDArray = new int[1];
                            More.nGoodIDArray[0] = (int)pickup_last_id;
                            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(More));

                            // pickup_time is set to 0.8 after either a send or a skipped repeat.
                            pickup_time = 0.8f;
                            return;
                        }
                    }
                }
            }
        }

        if (PackegIsFull)
        {
            UnitySingleton<UIManager>.Instance.ShowPackageTips(PackageTYPE.P_Normal);
        }

        return;
    }

    /// <summary>
    /// Ticks in fixed-step time and runs its body about once per second. autoSellTime counts those
    /// ticks, so after _AutoSell closes canAutoSel, a retry happens five ticks later. Example: a
    /// sell at t=0 sets autoSellTime to 5, and at about t=5 canAutoSel reopens and
    /// TryAutoSellAndEat runs.
    /// </summary>
    void UpdateAutoSellEatGood()
    {
        if (!IsMain)
            return;

        sellFixTime -= Time.fixedDeltaTime;
        if (sellFixTime <= 0.001f)
        {
            // The timer is reset to 1 rather than carried over, so any leftover fraction of a step
            // is dropped.
            sellFixTime = 1;

            if (!canAutoSel)
            {
                autoSellTime--;
                if (autoSellTime <= 0)
                {
                    canAutoSel = true;
                    autoSellTime = 5;
                    TryAutoSellAndEat();
                }
            }



            if (canAutoEat)
            {
                autoEatTime--;
                if (autoEatTime <= 0)
                {
                    canAutoEat = true;
                    autoEatTime = 2;
                    TryAutoSellAndEat();
                }
            }
        }
    }

    /// <summary>
    /// Only the sell path is reached here, and only when canAutoSel is open and PackegNeedAutoSell
    /// reports a need.
    /// </summary>
    public void TryAutoSellAndEat()
    {
        if (PackegNeedAutoSell() && canAutoSel)
        {
            _AutoSell();
        }
    }

    /// <summary>
    /// Sends at most 54 goods IDs in one devour request. Example: 70 eligible goods give useCount
    /// 54, and the first 54 list entries are sent.
    /// </summary>
    void _AutoEat()
    {
        if (LocalSetting.SysSetting.AutoGenieEat && UnitySingleton<DataManager>.Instance.FunctionCanUse((int)openFun.OF_AUTOPET))
        {
            List<uint> goodsList = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerAutoGenieUpGoods();
            if (goodsList.Count > 0)
            {
                MSGC2S_PET_DEVOUR sendMsg = new MSGC2S_PET_DEVOUR();
                int useCount = goodsList.Count <= 54 ? goodsList.Count : 54;
                sendMsg.nGoodList = new uint[useCount];
                sendMsg.num = useCount;
                for (int ii = 0; ii < useCount; ++ii)
                {
                    sendMsg.nGoodList[ii] = goodsList[ii];
                }
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendMsg));

                autoEatTime = 2;
                canAutoEat = false;
            }
        }
    }
    /// <summary>
    /// Sends every auto-sell goods ID in one request, then closes canAutoSel and restarts the
    /// five-tick countdown in UpdateAutoSellEatGood.
    /// </summary>
    void _AutoSell()
    {
        if (LocalSetting.SysSetting.AutoSellGood)
        {
            List<uint> goodsList = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetAutoSellGoodsID();
            if (goodsList.Count > 0)
            {
                MSGC2S_SHOPMUTISELL sendMsg = new MSGC2S_SHOPMUTISELL();
                sendMsg.num = (uint)goodsList.Count;
                sendMsg.nGoodsID = new uint[goodsList.Count];
                for (int ii = 0; ii < goodsList.Count; ++ii)
                {
                    sendMsg.nGoodsID[ii] = goodsList[ii];
                }
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendMsg));

                canAutoSel = false;
                autoSellTime = 5;
            }
        }
    }

    /// <summary>
    /// The pickup radius grows to auto_pick_distance only while CanAutoPick is set by SetAutoPick.
    /// </summary>
    private float pick_distance
    {
        get
        {
            return CanAutoPick ? auto_pick_distance : base_pick_distance;
        }
    }

    /// <summary>
    /// CanAutoPick is first cleared, so it ends up true only when the fly slot holds goods whose
    /// data has AutoPick == 1 and the goods are effective.
    /// </summary>
    void SetAutoPick()
    {
        if (!isMain)
            return;

        CanAutoPick = false;

        if (PlayerEquipment.ContainsKey(EQUIP_POS.EPOS_FLY))
        {
            Goods pFlyGoods = PlayerEquipment[EQUIP_POS.EPOS_FLY];

            if (pFlyGoods != null)
            {
                GoodsData pGoodsData = UnitySingleton<GoodsManager>.Instance.GetGoods(pFlyGoods.GoodIndex);

                if (pGoodsData != null)
                {
                    if (pGoodsData.AutoPick == 1)
                    {
                        CanAutoPick = pFlyGoods.GoodsIsEffective;
                    }
                }
            }
        }
    }

    /// <summary>
    /// auto_hp_mp_time builds up fixed-step time, and the potion checks run once it passes 2.6
    /// seconds. The timer resets even in scene types where potions are not used.
    /// </summary>
    void UpdateAutoHP_MP()
    {
        if (!IsMain || specialType != ModelSpecialType.None)
            return;

        auto_hp_mp_time += Time.fixedDeltaTime;

        if (auto_hp_mp_time > 2.6f)
        {
            auto_hp_mp_time = 0f;

            //跨服玩家 不允许自动吃药
            if (SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_THOUSANDTOWERS
                && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_MSERVERARENA
            )
            {
                // HP is handled before MP. Both run on the same tick, so one tick can drink both
                // kinds of potion.
                TryUseHP();

                TryAutoUseMP();
            }
        }
    }

    /// <summary>
    /// Example: Hp 300 of maxHp 1000 gives 30 percent. With an AutoHP setting of 50 the list is
    /// tried. The maxHp &gt; 0 guard avoids dividing by zero.
    /// </summary>
    void TryUseHP()
    {
        bool bHasUseGoods = false;

        if (maxHp > 0)
        {
            float fPercent = (float)Hp * 100 / maxHp;//血量百分比

            if (fPercent < LocalSetting.SysSetting.AutoHP)
            {
                // Walks the list from its last entry to its first. It skips potions above the
                // player's level and stops at the first one TryUseGoods accepts.
                for (int ii = OtherSetting.AutoHPList.Count - 1; ii >= 0; --ii)
                {
                    GoodsData pData = UnitySingleton<GoodsManager>.Instance.GetGoods((int)OtherSetting.AutoHPList[ii].GoodsIndex);
                    if (OtherSetting.AutoHPList[ii].GoodsLevel > byLevel)
                        continue;

                    if (TryUseGoods(OtherSetting.AutoHPList[ii].GoodsName))
                    {
                        bHasUseGoods = true;
                        break;
                    }
                }

                // Falls back to offering a purchase only when nothing could be drunk and the HP
                // tip is allowed. QuickBuyHP_MP clears that flag so the offer is not repeated
                // every tick.
                if (!bHasUseGoods && LocalSetting.CanTipHP)//自动补充血药品
                {
                    QuickBuyHP_MP(true);
                }
            }
        }
    }

    /// <summary>
    /// Works the same way as TryUseHP, but uses wMp against MaxMP, the AutoMP setting, AutoMPList
    /// and the CanTipMP flag.
    /// </summary>
    void TryAutoUseMP()
    {
        bool bHasUseGoods = false;

        if (MaxMP > 0)
        {
            float fPercent = (float)wMp * 100 / MaxMP;//蓝量百分比

            if (fPercent < LocalSetting.SysSetting.AutoMP)
            {
                for (int ii = OtherSetting.AutoMPList.Count - 1; ii >= 0; --ii)
                {
                    if (OtherSetting.AutoMPList[ii].GoodsLevel > byLevel)
                        continue;

                    if (TryUseGoods(OtherSetting.AutoMPList[ii].GoodsName))
                    {
                        bHasUseGoods = true;
                        break;
                    }
                }

                if (!bHasUseGoods && LocalSetting.CanTipMP)//自动补充蓝药品
                {
                    QuickBuyHP_MP(false);
                }
            }
        }
    }

    /// <summary>
    /// Picks the first entry, scanning from the end of the list, that has a shop slot (ShopIDX &gt;
    /// 0) and a level the player meets. It then sizes the purchase from the player's gold and
    /// either shows a confirm tip or buys at once.
    /// </summary>
    void QuickBuyHP_MP(bool isHP)
    {
        QuickBuyGoods pQuickBuyGoods = new QuickBuyGoods();
        GoodsTip_BR pBrTip = new GoodsTip_BR();
        int  idx;
        if (isHP)
        {
            for (idx = OtherSetting.AutoHPList.Count - 1; idx >= 0; --idx)
            {
                if (OtherSetting.AutoHPList[idx].ShopIDX <= 0)
                    continue;

                if(byLevel >= OtherSetting.AutoHPList[idx].GoodsLevel)//表里是从高级物品往低级排到我只能用低级的
                {
                    pQuickBuyGoods.pos = OtherSetting.AutoHPList[idx].ShopIDX;
                    pQuickBuyGoods.goodsIndex = OtherSetting.AutoHPList[idx].GoodsIndex;
                    pQuickBuyGoods.price = OtherSetting.AutoHPList[idx].Cost;
                    break;
                }
            }
        }
        else
        {
            for (idx = OtherSetting.AutoMPList.Count - 1; idx >= 0; --idx)
            {
                if (OtherSetting.AutoMPList[idx].ShopIDX <= 0)
                    continue;

                if (byLevel >= OtherSetting.AutoMPList[idx].GoodsLevel)//表里是从高级物品往低级排到我只能用低级的
                {
                    pQuickBuyGoods.pos = OtherSetting.AutoMPList[idx].ShopIDX;
                    pQuickBuyGoods.goodsIndex = OtherSetting.AutoMPList[idx].GoodsIndex;
                    pQuickBuyGoods.price = OtherSetting.AutoMPList[idx].Cost;
                    break;
                }
            }
        }
        // If no entry set a positive price, nothing is offered. This also keeps the division below
        // from dividing by zero.
        if (pQuickBuyGoods.price <= 0)
        {
            return;
        }
        uint yinbi = GameCurrency.GetCurrency(EMoneyList.EML_GOLD);
        // Integer division gives the largest affordable count. Example: 10000 gold at price 30
        // gives 333, which the cap below cuts to 300.
        int buyCount = (int)(yinbi / pQuickBuyGoods.price);
        int yinbixiaohao = (int)((long)pQuickBuyGoods.price * buyCount);
        pQuickBuyGoods.isHP = isHP;
        if (buyCount <= 0)
        {
            pQuickBuyGoods = null;
            pBrTip = null;
            return;//配置了之后还是买不起
        }
        else
        {
            // The tip flag stays false until TryQuickBuy runs. While a confirm tip waits
            // unanswered, the potion checks make no new offers.
            if (isHP)
            {
                LocalSetting.CanTipHP = false;
            }
            else
            {
                LocalSetting.CanTipMP = false;
            }
        }
        // Purchases are capped at 300. The tip's button text index differs depending on whether
        // the cap was reached.
        if (buyCount >= 300)
        {
            buyCount = 300;
             pBrTip.btnIndex = 510511;
        }
        else
        {
            pBrTip.btnIndex = 100132;
        }
        pQuickBuyGoods.num = buyCount;
        pBrTip.objData = pQuickBuyGoods;
        // The same TryQuickBuy is used as the click callback of the queued tip and as the direct
        // call when AutoBuyDrug is on, so both paths end in the same purchase.
        pBrTip.onClickEvnet = TryQuickBuy;
        pBrTip.goodIndex  = (int)pQuickBuyGoods.goodsIndex;
        pBrTip.goodAmount = buyCount;
        pBrTip.NameIndex = isHP ? 510512 : 500072;
        if (!LocalSetting.SysSetting.AutoBuyDrug)
        {
            UnitySingleton<UIManager>.Instance.AddGTip_BR(pBrTip);           
        }
        else
        {
            TryQuickBuy(pBrTip);
        }

        pQuickBuyGoods = null;
        pBrTip = null;
    }

    /// <summary>
    /// Reads the QuickBuyGoods stored in objData, issues the shop purchase and reopens the matching
    /// HP or MP tip flag, so a later low-potion check can offer a purchase again.
    /// </summary>
    void TryQuickBuy(GoodsTip_BR br)
    {
        if (br != null)
        {
            QuickBuyGoods pQuickBuyGoods = (QuickBuyGoods)br.objData;
            if (pQuickBuyGoods != null)
            {
                UIMyOwnShop.Buy(999, pQuickBuyGoods.pos, pQuickBuyGoods.goodsIndex, pQuickBuyGoods.num, 0);

                if (pQuickBuyGoods.isHP)
                {
                    LocalSetting.CanTipHP = true;
                }
                else
                {
                    LocalSetting.CanTipMP = true;
                }
            }
        }
    }
    #endregion

    #region 移动
    /// <summary>
    /// bInit is set before base.Init runs. A fresh NavMeshPath is created for each Init.
    /// </summary>
    public void Init(uint id)
    {
        bInit = true;

        base.Init(id, ObjectType.NTYPE_PLAYER);

        path = new NavMeshPath();
    }


    /// <summary>
    /// Only the main player gets a camera controller. offsetRotationY is taken from the current map
    /// so that myCtrlMove can turn touch input into the map's frame.
    /// </summary>
    public void InitCameraController()
    {
        if (!isMain)
        {
            return;
        }

        cameraController = Helper.TryGetComponent<CameraController>(this.gameObject);

        cameraController.Init(this);

        offsetRotationY = SceneManager.CurMapRotationY;
    }

    public void  bEnableCameraControl(bool enable)
    {
        if (cameraController != null)
        {
            cameraController.enabled = enable;
        }
    }


    public void SetShake(float x1, float x2, float time, float delay, EShakeType sType)
    {
        if (cameraController != null)
        {
            cameraController.SetShake(x1, x2, time, delay,sType);
        }
    }

    public void SetCamera(CmdInfo cmd)
    {
        if (cameraController != null)
        {
            cameraController.SetCamera(cmd);
        }
    }

    #endregion
    #region 其他

    public void HideObj()
    {     
        this.gameObject.SetActive(false);
        SetFlySpriteTempShow(false);

    }

    /// <summary>
    /// Fly sprites are re-enabled before the object is activated, which is the reverse of the order
    /// in HideObj.
    /// </summary>
    public void ShowObj(bool playDefaultAction = false)
    {
        SetFlySpriteTempShow(true);
     
        this.gameObject.SetActive(true);
        if (playDefaultAction)
        { 
            PlayDefault(true); 
        }

    }

    /// <summary>
    /// The position is set before the object is shown, and the camera is set up before
    /// moveController syncs its position. The default pose and alive state are restored only when
    /// wHp is at least 1.
    /// </summary>
    public void ShowMain(float x, float z)
    {
        SetCurPos(x, z, true);

        SetActive(true);

        ShowObj();
        if (isMain)
        {
            ShowMyHead();
        }

        InitCameraController();

        if (moveController != null)
            moveController.SetPostion();

        if (wHp >= 1)
        {
            PlayDefault(true);
            SetIsAlive(true);
        }

        ReShowEffect();

        CheckWeapon();

    }

    /// <summary>
    /// Switches off auto-move and auto-fight and raises the UIBottomRight.bSetAutoFight flag.
    /// </summary>
    public void ClearAutoInfo()
    {
        bAutoMove = false;
        bAutoFight = false;
        UIBottomRight.bSetAutoFight = true;
    }

    public void ClearAnimation()
    {
        //普通攻击取消
        bSkillDo = false;
        bSkillMove = false;
        SkillAutoPlay = false;
        ClearAutoInfo();
    }

    public void DeletCamer()
    {
        CameraController pCameraController = this.GetComponent<CameraController>();

        if (pCameraController != null)
        {
            Object.Destroy(pCameraController);
        }
    }

    /// <summary>
    /// Clears skills and auto modes, deactivates the object and removes the camera controller.
    /// While NetManager reports a reconnect, the method returns before HideObj, so the game object
    /// stays active.
    /// </summary>
    public void OnChangeToLoadingScene()
    {
        ClearAnimation();

        SetActive(false);

        DeletCamer();

        this.SetPlayerMonsterModel();
        
        if (UnitySingleton<NetManager>.Instance.bReConnet)
        {
            return;
        }

        this.HideObj();
    }

    /// <summary>
    /// Removes the model or, failing that, the head UI, then runs the base death logic.
    /// </summary>
    public void Death()
    {
        if (IsModelState(ModelState.Normal))
        {
            UnitySingleton<PlayerManager>.Instance.DelModel();
        }
        else if (HasHeadUI)
        {
            UnitySingleton<PlayerManager>.Instance.DelHeadUI();
        }

        SetFlySpriteShow(false); 
        base.Death();

        ResValue();

        // The ShowInManager flag makes sure CurShowNum is decremented only once for this player.
        if (ShowInManager)
        {
            ShowInManager = false;
	        UnitySingleton<PlayerManager>.Instance.CurShowNum -= 1;
        }

        BackShadow();

        // While the model is still being created, destruction waits one second; otherwise the
        // object is destroyed right away.
        if (!IsModelState(ModelState.Creating))
        {
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            GameObject.Destroy(this.gameObject,1f);
        }
       
    }

    public void ResValue()
    {
    }

    /// <summary>
    /// Counts down two seconds of continuous manual or auto movement and then calls AutoRide. It
    /// does nothing when there is no ride model, when already mounted or auto-riding, or while
    /// fighting or on a building. SendStopMove resets the countdown, so each new movement waits the
    /// full two seconds.
    /// </summary>
    void UpdateAotoMovingRiding()
    {
        if (!isMain)
        {
            return;
        }

        if (!IsAlive)
        {
            return;
        }

        if (RState == RoleState.STATE_FIGHT || RState == RoleState.STATE_RIDEBUILDING)
        {
            return;
        }

        if (rideModelID == 0 || rideState == RideState.OnRide || this.bAutoRide)
        {
            return;
        }

        if (bMove || bAutoMove)
        {
            AutoMovingRideTime -= Time.fixedDeltaTime;

            if (AutoMovingRideTime <= Mathf.Epsilon)
            {
                AutoMovingRideTime = 2.0f;
                AutoRide();
            }
        }
    }

    /// <summary>
    /// Touch input is always read through MoveControl, even during auto-move, so a touch can cancel
    /// auto modes. The direction is zeroed while a skill that forbids movement is playing.
    /// </summary>
    void UpdateMove()
    {
        if (!isMain)
        {
            return;
        }

        if (!IsAlive)
        {
            return;
        }

        if (RState == RoleState.STATE_RIDEBUILDING)
        {
            return;
        }

        Vector3 dir = MoveControl();

        if (this.bSkillDo && !curSkillCanMove)
        {
            dir = Vector3.zero;
        }
        if (this.bAutoMove == true)
            myAutoMove();
        else dir = myCtrlMove(dir);
    }

    /// <summary>
    /// Rotates the touch direction by the map's Y offset and moves locally. The server gets a
    /// start-move message on the first moving frame, a turn message only when the heading changes,
    /// and a stop message when input ends.
    /// </summary>
    private Vector3 myCtrlMove(Vector3 dir)
    {
        Quaternion rotationY = Quaternion.Euler(0, offsetRotationY, 0);

        dir = rotationY * dir;


        if (dir.Equals(Vector3.zero) == false && !bUpdatePos)
        {
            moveController.MoveBy(dir);
            Vector3 normalDir = dir.normalized;

            if (UIBottom_new.bShowRBtnlist && !UIGuide.bShowGuide)
            {
                UIBottom_new.bRefreshRoleBtn = true;
            }
            // bMove marks that the server already knows about this movement. It is set here and
            // cleared by SendStopMove.
            if (!bMove)
            {
                if (bSkillDo && curSkillCanMove == false)
                    return dir;
                MSGC2S_C2LOGIC_SHAPEMOVE sendData = new MSGC2S_C2LOGIC_SHAPEMOVE();
                sendData.fStartX = this.transform.position.x;
                sendData.fStartZ = this.transform.position.z;
                // The heading is sent in radians computed from the normalized x/z direction. The
                // same value is used as the facing direction and kept in PlayerFaceDir for the
                // turn check below.
                sendData.fMoveDir = Helper.GetRadian(normalDir.normalized.x, normalDir.normalized.z);
                sendData.fFaceDir = sendData.fMoveDir;
                sendData.gametime = Global.ServerTime;
                sendData.nMoveType = 1;
                sendData.regionid = SceneManager.CurMapID;
                PlayerFaceDir = sendData.fMoveDir;
                bMove = true;

                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendData));

                if (sendData.fStartX < 0 || sendData.fStartZ < 0)
                {
                    if (LOG.LogError)
                        Debug.LogError("Start point is error!");
                }

            }


            else if (bMove || (bSkillDo && curSkillCanMove == true))
            {
                // Re-sends only when the heading differs by more than 0.1 radian (about 5.7
                // degrees), which limits traffic while the stick moves only a little.
                if (Mathf.Abs(PlayerFaceDir - Helper.GetRadian(normalDir.normalized.x, normalDir.normalized.z)) > 0.1f)
                {
                    MSGC2S_C2LOGIC_SHAPEMOVE sendData = new MSGC2S_C2LOGIC_SHAPEMOVE();
                    sendData.fStartX = this.transform.position.x;
                    sendData.fStartZ = this.transform.position.z;
                    sendData.fMoveDir = Helper.GetRadian(normalDir.normalized.x, normalDir.normalized.z);
                    sendData.fFaceDir = sendData.fMoveDir;
                    sendData.gametime = Global.ServerTime;
                    sendData.nMoveType = 1;
                    sendData.regionid = SceneManager.CurMapID;
                    PlayerFaceDir = sendData.fMoveDir;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendData));

                    if (sendData.fStartX < 0 || sendData.fStartZ < 0)
                    {
                        if (LOG.LogError)
                            Debug.LogError("Start point is error!");
                    }
                }
            }
        }
        else
        {
            moveController.StopMove();
            if (bMove)
            {
                SendStopMove();
            }
        }
        return dir;
    }

    /// <summary>
    /// Walks the waypoint list. The MOVESTEP message for a waypoint is sent once, when nextPoint
    /// first differs from tempPoint, and the index advances whenever MoveTo returns false.
    /// </summary>
    void myAutoMove()
    {
        if (!bAutoRide && !bSkillFindWay && !SkillAutoPlay  && !LimitState.GetMoveLimit())
        {
            if (!curAutoPoint.Equals(Vector3.zero))
            {
                if (tempPoint != nextPoint)
                {
                    tempPoint = nextPoint;
                    MSGC2S_MOVESTEP send = new MSGC2S_MOVESTEP();
                    send.cRun = 1;
                    send.fStartX = this.transform.position.x;
                    send.fStartZ = this.transform.position.z;
                    send.fDestX = curAutoPoint.x;
                    send.fDestZ = curAutoPoint.z;
                    send.regionid = SceneManager.CurMapID;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
                }

                // Example: while heading for waypoint 3, tempPoint equals nextPoint, so no message
                // is sent. When MoveTo returns false, nextPoint becomes 4 and NextPoint loads the
                // new curAutoPoint. The next call then sends one MOVESTEP for it.
                if (!moveController.MoveTo(curAutoPoint))
                {
                    nextPoint += 1;
                    NextPoint();

                    if (curAutoPoint.Equals(endPoint))
                    {
                        AtEndPoint();
                        bMoveByMsg = false;
                    }
                }
            }
            else
            {
                // A zero curAutoPoint is treated as having no target, and auto-move ends.
                StopAutoMove();
            }
        }
        else if (bAutoRide)
        {
            if (bMove)
            {
                SendStopMove();
            }
        }
        else if (!NeedMove(curAutoPoint))
        {
            nextPoint += 1;
            NextPoint();

            if (curAutoPoint.Equals(endPoint))
            {
                AtEndPoint();
            }
        }
    }

    /// <summary>
    /// The delayed pickup is started through Unity's name-based Invoke, so it depends on a method
    /// named EndMovePickGoods existing on this component.
    /// </summary>
    void AtEndPoint()
    {
        StopAutoMove();

        if (IsMain)
        {
            if (bAutoMovePickGoods)
            {
                Invoke("EndMovePickGoods", 0.3f);
            }
        }
    }

    /// <summary>
    /// Sends the same MOVESTEP message as myAutoMove, without touching the tempPoint/nextPoint
    /// bookkeeping.
    /// </summary>
    public void SendNextPos()
    {
        MSGC2S_MOVESTEP send = new MSGC2S_MOVESTEP();
        send.cRun = 1;
        send.fStartX = this.transform.position.x;
        send.fStartZ = this.transform.position.z;
        send.fDestX = curAutoPoint.x;
        send.fDestZ = curAutoPoint.z;
        send.regionid = SceneManager.CurMapID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
    }

    /// <summary>
    /// Only the main player reports stops. Clearing bMove makes the next manual move send a fresh
    /// start message.
    /// </summary>
    public void SendStopMove()
    {
        if (!isMain)
        {
            return;
        }

        MSGC2S_C2LOGIC_SHAPEMOVE_STOP sendData = new MSGC2S_C2LOGIC_SHAPEMOVE_STOP();
        sendData.fEndX = this.transform.position.x;
        sendData.fEndZ = this.transform.position.z;
        sendData.regionid = SceneManager.CurMapID;

        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendData));
        bMove = false;
        AutoMovingRideTime = 2.0f;
    }
    #endregion


    /// <summary>
    /// Builds a SkillInfo with nLastChargeTime set to 0 and registers it with DataManager.
    /// </summary>
    public void AddSkillInfo(int sID, int sLv, int sCD, int chargeCount)
    {
        SkillInfo pSkillInfo = new SkillInfo();
        pSkillInfo.SkillID = sID;
        pSkillInfo.SkillLv = sLv;
        pSkillInfo.SkillCoolDownTime = sCD;
        pSkillInfo.nChargeCount = chargeCount;
        pSkillInfo.nLastChargeTime = 0;

        UnitySingleton<DataManager>.Instance.AddSkillInfo(pSkillInfo);
    }



    /// <summary>
    /// player升级
    /// </summary>
    public void PlayerLvUp(MSGS2C_PLAYERLEVELUP upMsg)
    {
        // The max HP and MP come from the base values in the message. OldAttackValue is read after
        // ChangeLevel, so it holds PowerValue at the new level.
        qwExp = upMsg.unExp;
        MaxHP = upMsg.usBaseMaxHp;
        MaxMP = upMsg.usBaseMaxMp;
        ChangeLevel(upMsg.ucChangeLevel);
        OldAttackValue = PowerValue;
    }

    /// <summary>
    /// player加经验
    /// </summary>
    public void AddExp(MSGS2C_ADDPLAYEREXP aExp)
    {
        qwExp = aExp.unExp;
        UnitySingleton<UIManager>.Instance.UpdateExp();

        // Only experience from killing a monster is passed to AddAFightCaluExp.
        if (aExp.iskillmonster == 1)
        {
            this.AddAFightCaluExp(aExp.AddExp);
        }
    }

    /// <summary>
    /// RolelV maps a level to a total experience value, and the result is the difference between
    /// the next level and the current one. Example: RolelV[10]=5000 and RolelV[11]=7000 give 2000
    /// at level 10. It returns 0 when the next level is outside the table count.
    /// </summary>
    public ulong GetNextLvNeedExp()  //升到下一等级需要的经验
    {
        int nextLv = byLevel + 1;
        if (nextLv >= UnitySingleton<DataManager>.Instance.RolelV.Count)
        {
            nextLv = UnitySingleton<DataManager>.Instance.RolelV.Count;
            return 0;
        }
        if (!UnitySingleton<DataManager>.Instance.RolelV.ContainsKey(nextLv) && LOG.LogError)
            Debug.LogError("LV is Error ____ " + nextLv);

        return UnitySingleton<DataManager>.Instance.RolelV[nextLv] - UnitySingleton<DataManager>.Instance.RolelV[byLevel];
    }

    /// <summary>
    /// Uses the same table to get experience gained within the current level. Example: qwExp 5600
    /// at level 10 gives 600. Values at or below the level's base give 0.
    /// </summary>
    public ulong GetCurExp() //当前等级已经有的经验
    {
        if (qwExp > UnitySingleton<DataManager>.Instance.RolelV[byLevel])
        return qwExp - UnitySingleton<DataManager>.Instance.RolelV[byLevel];

        return 0;
    }
    /// <summary>
    /// player扣除经验
    /// </summary>
    public void DeductPlayerExp(MSGS2C_SETPLAYERLEVEL sExp)
    {
        qwExp = sExp.unExp;
        UnitySingleton<UIManager>.Instance.UpdateExp();
    }


    void UpdateSpecialType()
    {
        UpdateModelShow();
    }

    /// <summary>
    /// Only the first seven hotkey slots are searched. The result is the slot index, or -1 when the
    /// skill isn't bound.
    /// </summary>
    public int GetNowSkillInHotKey(int sID)
    {
        for (int i = 0; i < 7; ++i )
        {
            if (HotKey[i] == sID)
                return i;
        }

        return -1;
    }


    public void SetNormalAttackTime()
    {
        NomalAttck = pickup_time_one_interval;
    }

    /// <summary>
    /// Repeats the skill in hotkey slot 0 as the normal attack on the selected target. It stops the
    /// attack when the selection changes, and a skill the player asked for takes priority.
    /// </summary>
    private void UseNomalAttck()
    {
        if (!isMain)
            return;

        if (bAutoFight) return;

       
           
        if (!IsAlive)
            return;

        if (bSkillDo || !UnitySingleton<DataManager>.Instance.bNomalSkill)//  位置改变停止攻击
            return;
        if (null == UnitySingleton<UIManager>.Instance.SelectObject)
            return;

        // Targets are matched by transform name. Any mismatch clears both the remembered target
        // and the normal-attack flag.
        if (UnitySingleton<DataManager>.Instance.objNormalTarget != UnitySingleton<UIManager>.Instance.SelectObject.transform.name)
        {
            UnitySingleton<DataManager>.Instance.objNormalTarget = string.Empty;
            UnitySingleton<DataManager>.Instance.bNomalSkill = false;
            return;
        }


        int ssid = UnitySingleton<DataManager>.Instance.PlayerWantUse;
        if (ssid != 0)
        {
            if (UnitySingleton<DataManager>.Instance.GetMainPlayerSkill(ssid) != null)
                UseSkill(ssid, UnitySingleton<DataManager>.Instance.GetMainPlayerSkill(ssid).SkillLv);
            return;
        }

        int sid = (int)HotKey[0];
        // The attack range is the level-0 RangeMax of the hotkey-0 skill.
        nomalSkillRange = UnitySingleton<DataManager>.Instance.GetSkillByID(sid).skilllvSet.skill_lv[0].RangeMax;

        // The interval counts down in frame time, unlike the other timers here, which use
        // fixed-step time.
        NomalAttck -= Time.deltaTime;
        if (NomalAttck <= 0.0f)
        {
            NomalAttck = pickup_time_one_interval;
            if (UnitySingleton<UIManager>.Instance.SelectObject == null)
                return;

            if (UnitySingleton<UIManager>.Instance.SelectObject.Type == ObjectType.NTYPE_MONSTER)
            {
                MonsterBase pMonsterBase = UnitySingleton<DataManager>.Instance.GetMonster(UnitySingleton<UIManager>.Instance.SelectObject.OrgName);
                if(pMonsterBase == null)
                {
                    return;
                }
                // Monsters whose base data has CanBeAttacked == 1 are skipped, and only
                // m_MonsterType 0 and 2 are attacked.
                if(pMonsterBase.baseProperty.CanBeAttacked == 1)
                {
                    return;
                }
                if (((Monster)UnitySingleton<UIManager>.Instance.SelectObject).m_MonsterType == 0 || ((Monster)UnitySingleton<UIManager>.Instance.SelectObject).m_MonsterType == 2)
                {
                    if (Vector3.Distance(UnitySingleton<UIManager>.Instance.SelectObject.transform.localPosition, base.transform.localPosition) <= nomalSkillRange)
                    {
                        // A failed cast or an out-of-range target turns the normal attack off, so
                        // it does not retry on its own.
                        if (!UseSkill(sid, 1))
                        {
                            UnitySingleton<DataManager>.Instance.bNomalSkill = false;
                        }
                    }
                    else
                    {
                        UnitySingleton<DataManager>.Instance.bNomalSkill = false;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Returns the touch direction, or zero when movement is limited, the guide is showing, touch
    /// movement is disabled, the UI is locked, a position update is pending, or the player is dead.
    /// </summary>
    private Vector3 MoveControl()
    {
        if (LimitState.GetMoveLimit() || UnitySingleton<UIManager>.Instance.IsShowGuide
              || !UnitySingleton<DataManager>.Instance.CanTouchMove || UILock.IsLocked)
        {
            return Vector3.zero;
        }

        Vector3 dir = Vector3.zero;

        if (bUpdatePos || !IsAlive)
        {
            return Vector3.zero;
        }

        dir = UIManager.TouchDir;

        dir = UIManager.TouchDir;

        // Any touch input cancels auto-fight and auto-move, or only refreshes the auto-fight delay
        // when neither was on. It also clears the normal attack and pending skill and stops
        // pathfinding.
        if (!dir.Equals(Vector3.zero))
        {
            bCanAutoMove = false;
            if (bAutoMove || bAutoFight == true)
            {
                SetAutoFight(false, true);
                StopAutoMove();
            }
            else
            {
                SetAutoFightTempTime();
            }
            UnitySingleton<DataManager>.Instance.bNomalSkill = false;
            bSkillMove = false;
            CurWantSkillID = 0;
            curSkillAction = 0;
            if (IsFindWay)
            {
                StopFindWay();
            }
        }
        else bCanAutoMove = true;

        // Directions within 10 degrees of the last one return the old direction. Small jitter then
        // produces no heading change in myCtrlMove.
        if (Vector3.Angle(Olddir, dir) < 10f)
        {
            return Olddir;
        }
        Olddir = dir;
        return dir;
    }


    /// <summary>
    /// While the main player has a MainBuilding, the move target goes to the building instead.
    /// Otherwise the 2D map point is converted to a scene position through GetRealVec.
    /// </summary>
    public bool SetMoveEndPointV2(Vector2 v)
    {
        if (isMain)
        {
            if (UnitySingleton<BuildingManager>.Instance.MainBuilding != null)
            {
                return UnitySingleton<BuildingManager>.Instance.MainBuilding.SetMoveEndPoint(v);
            }
        }

        return SetMoveEndPoint(SceneManager.CurSceneInfo.GetRealVec(v.x, v.y), string.Empty);
    }

    /// <summary>
    /// Finds the areas containing the player and the end point, and stores them in
    /// SceneManager.curAreaID and targetAreaID. When rectangles overlap, the later area in the list
    /// wins. Scenes with fewer than two areas always count as one area.
    /// </summary>
    public bool SameArea(Vector2 playerpso,Vector2 endPoint)
    {
        List<AreaSetting> areaInfo = SceneManager.CurSceneInfo.areainfo;
        if (areaInfo == null)
            return true;
        if (areaInfo.Count < 2)
            return true;

        for (int i = 0; i < areaInfo.Count; i++)
        {
            Rect rectAreai = new Rect(areaInfo[i].AreaLeft, areaInfo[i].AreaTop, areaInfo[i].AreaWidth, areaInfo[i].AreaHeight);

            if (rectAreai.Contains(new Vector2(playerpso.x, playerpso.y)))
            {
                SceneManager.curAreaID = areaInfo[i].AreaID;
            }

            if (rectAreai.Contains(new Vector2(endPoint.x, endPoint.y)))
            {
                targetAreaID = areaInfo[i].AreaID;
            }
        }

        if (SceneManager.curAreaID == targetAreaID)
            return true;

        return false;
    }

    /// <summary>
    /// Each query starts with an empty visited set. The result is the area to head for next, or 0
    /// when the player is already there or no route is configured.
    /// </summary>
    public int NextArea(int tagetareaid)
    {
        return NextArea(tagetareaid, new HashSet<int>());
    }

    private int NextArea(int tagetareaid, HashSet<int> visited)
    {
        if (tagetareaid == SceneManager.curAreaID)
        {
            if (LOG.LogError) Debug.LogError("已在同一区域");
            return 0;
        }

        if (!UnitySingleton<DataManager>.Instance.MapAreaInfo.ContainsKey(SceneManager.CurMapID))
        {
            if (LOG.LogError) Debug.LogError("地图" + SceneManager.CurMapID + " 区域传送门配置错误");
            return 0;
        }

        if (UnitySingleton<DataManager>.Instance.GetMapAreaList(SceneManager.CurMapID, SceneManager.curAreaID) == null)
        {
            if (LOG.LogError) Debug.LogError("MapID:" + SceneManager.CurMapID + " AreaID:" + SceneManager.curAreaID + " 区域传送门配置错误");
            return 0;
        }

        foreach (AreaItem areaitem in UnitySingleton<DataManager>.Instance.GetMapAreaList(SceneManager.CurMapID, SceneManager.curAreaID))
        {
            // A portal from the current area straight into the target ends the search with the
            // target itself.
            if (areaitem.nextid == tagetareaid) return tagetareaid;
        }

        visited.Add(tagetareaid);
        foreach (int i in UnitySingleton<DataManager>.Instance.MapAreaInfo[SceneManager.CurMapID].Keys)
        {
            foreach (var item in UnitySingleton<DataManager>.Instance.GetMapAreaList(SceneManager.CurMapID, i))
            {
                // Recursion walks backwards: find an area i that has a portal into the target,
                // then route toward i instead. Areas already searched are skipped, so portal
                // cycles end the search instead of recursing forever.
                if (item.nextid == tagetareaid && !visited.Contains(i))
                {
                    int hop = NextArea(i, visited);
                    if (hop != 0) return hop;
                }
            }
        }
        // Reached when neither a direct portal nor any backward chain leads from the current area,
        // so the caller gets 0.
        if (LOG.LogError) Debug.LogError("not find this AreaID " + targetAreaID + " 的传送门");
        return 0;
    }
}
