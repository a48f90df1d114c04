/*
 * Shows the end-of-room summary held in the static ShowDataMsg, then leaves the room after a
 * countdown. SetData caches the child objects once, hides every reward row, and turns on only the
 * rows whose values are above zero. When an elder unlock id is present, a model is requested from
 * PoolManager by name and attached in OnModelLoadEnd; ClearModel hands it back on the next
 * SetData. FixedUpdate steps the button countdown about once a second, and reaching zero sends the
 * same leave request as the public SendLevelRoom.
 */
using UnityEngine;

public class UINoCardResult : UIWindow
{
    /// <summary>
    /// Set by other code before Show; SetData reads every field from it, and Show hides the window
    /// when it is null.
    /// </summary>
    public static MSGS2C_ROOMSTATISINFO ShowDataMsg;

    UILabel labBtn;
    /// <summary>
    /// Seconds left on the leave button; SetData resets it to 15, and the room is left when
    /// _UpdateClickTime brings it to 0.
    /// </summary>
    int ClickTime = 15;
    bool bTimeGo = false;
    float useTime = 1f;
    uint OutTime;

    /// <summary>
    /// Set on the first InitComponet so the child lookups run once; FixedUpdate also waits on it
    /// because the countdown writes to labBtn.
    /// </summary>
    bool bInit = false;
    GameObject win, lose, ObjFuben, Elder, reward, score, Rtime, Rmonster, Rexp, Rpjexp, Rgold, Rmap, RjingHua, Daoju, RMoling,ZJHB, Newrecord;
    Transform tranModel;
    UILabel Lab_Name;
    UIGrid rewardGrid;
    UISprite spr_Score;
    string strBase = string.Empty;
    /// <summary>
    /// Six fixed slots filled from the children Item_Goods1 to Item_Goods6 under Daoju; slot i
    /// shows entry i of ShowDataMsg.data.
    /// </summary>
    Item_Good[] goodsList = new Item_Good[6];

    /// <summary>
    /// Looks up children by fixed paths; a missing child makes FindChild return null and the
    /// following member access throw on the first Show.
    /// </summary>
    void InitComponet()
    {
        if (bInit)
            return;
        bInit = true;

        strBase = UnitySingleton<DataManager>.Instance.GetString(100481);

        labBtn = transform.FindChild("btn_Level/Label").GetComponent<UILabel>();
        win = transform.FindChild("win").gameObject;
        lose = transform.FindChild("lose").gameObject;
        ObjFuben = transform.FindChild("ObjFuben").gameObject;
        Lab_Name = transform.FindChild("Lab_Name").GetComponent<UILabel>();

        reward = ObjFuben.transform.FindChild("reward").gameObject;
        rewardGrid = reward.transform.GetComponent<UIGrid>();
        score = ObjFuben.transform.FindChild("score").gameObject;
        spr_Score = score.transform.FindChild("spr_Score").GetComponent<UISprite>();
        Elder = ObjFuben.transform.FindChild("Elder").gameObject;
        tranModel = Elder.transform.FindChild("TranModel/ModelPos");

        Rtime = reward.transform.FindChild("Time").gameObject;
        Rmonster = reward.transform.FindChild("Monster").gameObject;
        Rexp = reward.transform.FindChild("Exp").gameObject;
        Rpjexp = reward.transform.FindChild("PingJiExp").gameObject;
        Rgold = reward.transform.FindChild("Gold").gameObject;
        Rmap = reward.transform.FindChild("Map").gameObject;
        RjingHua = reward.transform.FindChild("JingHua").gameObject;
        Daoju = reward.transform.FindChild("Daoju").gameObject;
        RMoling = reward.transform.FindChild("Moling").gameObject;
        ZJHB = reward.transform.FindChild("zjhuobi").gameObject;
        Newrecord = ObjFuben.transform.FindChild("Newrecord").gameObject;

        for (int i = 0; i < 6; i++)
        {
            goodsList[i] = Daoju.transform.FindChild("Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
        }
    }

    /// <summary>
    /// Each time the useTime accumulator falls to about zero it is refilled to 1 and one countdown
    /// step runs, so the label changes once per second of game time.
    /// </summary>
    void FixedUpdate()
    {
        if (bTimeGo && bInit)
        {
            useTime -= Time.deltaTime;
            if (useTime <= 0.01f)
            {
                useTime = 1f;
                _UpdateClickTime();
            }
        }
    }

    /// <summary>
    /// Decrements first, then relabels: from 15, the call in SetData shows 14 at once, later ticks
    /// show 13 down to 1, and the tick that reaches 0 leaves the room about 14 seconds after Show.
    /// At 0 or below it returns early, so later ticks do nothing.
    /// </summary>
    void _UpdateClickTime()
    {
        if (ClickTime <= 0)
            return;
        ClickTime--;
        // The base text is rebuilt on every tick so the counter suffix is replaced, not appended
        // again.
        labBtn.text = UnitySingleton<DataManager>.Instance.GetString(92166);
        if (ClickTime == 0)
        {
            SendLevelRoom();
        }
        else
        {
            labBtn.text += "(" + ClickTime.ToString() + ")";
        }
    }

    void SetData()
    {
        InitComponet();
        // Clears old rows and the old elder model before new data is shown; ClearModel runs here
        // while curElderModleName still names the old model's pool.
        HideAllReward();
        Lab_Name.text = UnitySingleton<DataManager>.Instance.GetRoomNameByRoomIndex(ShowDataMsg.nRoomIndex);
        // ucRet 1 shows win and 0 shows lose; any other value shows neither.
        win.SetActive(ShowDataMsg.ucRet == 1);
        lose.SetActive(ShowDataMsg.ucRet == 0);
        // The reward panel appears on a win, or after a loss when PJ experience was still gained;
        // the block below uses the same condition.
        ObjFuben.gameObject.SetActive(ShowDataMsg.ucRet == 1||ShowDataMsg.nRewardPlayerPJExp>0);
        Newrecord.gameObject.SetActive(false);
        // With no PJ experience the lose art sits alone at (0, -150); otherwise it moves to (-377,
        // -32), beside the reward panel.
        lose.transform.localPosition = ShowDataMsg.nRewardPlayerPJExp <= 0 ? new Vector3(0, -150f, 0) : new Vector3(-377f, -32f, 0);
        if (ShowDataMsg.ucRet == 1 || ShowDataMsg.nRewardPlayerPJExp>0)
        {
            if (ShowDataMsg.nElderidunlock > 0)
            {
                ElderInfo eldinfo = UnitySingleton<DataManager>.Instance.GetElderByEID(ShowDataMsg.nElderidunlock);
                Elder.transform.FindChild("Lab_EldName").GetComponent<UILabel>().text = 
                    string.Format(UnitySingleton<DataManager>.Instance.GetString(531067), UnitySingleton<DataManager>.Instance.GetString(eldinfo.ElderNameIndex));
                curshowModleID = eldinfo.ModelID;
                // The name is stored before the pool request so OnModelLoadEnd can compare it with
                // the loaded pool's name and drop a stale load.
                curElderModleName = UnitySingleton<DataManager>.Instance.GetModelName(eldinfo.ModelID);
                UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(curElderModleName, AssetType.Model, OnModelLoadEnd);
                Elder.SetActive(true);
            }
            if (ShowDataMsg.ucStageid > 0)
            {
                GetSprName(ShowDataMsg.ucStageid);
            }
            if (ShowDataMsg.nCrossTime > 0)
            {
                Rtime.transform.FindChild("LabDes").GetComponent<UILabel>().text = MySingleton<Helper>.Instance.SetLastTimeShow((int)(ShowDataMsg.nCrossTime), 2);
                Rtime.SetActive(true);
            }
            if (ShowDataMsg.nKillMonsterCount > 0)
            {
                Rmonster.transform.FindChild("LabDes").GetComponent<UILabel>().text = Helper.GetNumShowString((ulong)ShowDataMsg.nKillMonsterCount);
                Rmonster.SetActive(true);
            }
            if (ShowDataMsg.nRewardPlayerExp > 0)
            {
                Rexp.transform.FindChild("LabDes").GetComponent<UILabel>().text = Helper.GetNumShowString((ulong)ShowDataMsg.nRewardPlayerExp);
                Rexp.SetActive(true);
            }
            if (ShowDataMsg.nRewardPlayerPJExp > 0)
            {
                Rpjexp.transform.FindChild("LabDes").GetComponent<UILabel>().text = Helper.GetNumShowString((ulong)ShowDataMsg.nRewardPlayerPJExp);
                Rpjexp.SetActive(true);
            }
            if (ShowDataMsg.nRewardPlayerGold > 0)
            {
                Rgold.transform.FindChild("LabDes").GetComponent<UILabel>().text = Helper.GetNumShowString(ShowDataMsg.nRewardPlayerGold);
                Rgold.SetActive(true);
            }

            if (ShowDataMsg.nMapidunlock>0)
            {
                Rmap.transform.FindChild("LabDes").GetComponent<UILabel>().text =
                    UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<SceneManager>.Instance.GetMapName((int)ShowDataMsg.nMapidunlock));
                Rmap.SetActive(true);
            }
            if (ShowDataMsg.nRewardPlayerSoul > 0)
            {
                RMoling.transform.FindChild("LabDes").GetComponent<UILabel>().text = Helper.GetNumShowString(ShowDataMsg.nRewardPlayerSoul);
                RMoling.SetActive(true);
            }
            if (ShowDataMsg.nspecgold > 0)
            {
                ZJHB.transform.FindChild("LabDes").GetComponent<UILabel>().text = Helper.GetNumShowString(ShowDataMsg.nspecgold);
                ZJHB.SetActive(true);
            }
            if (ShowDataMsg.num > 0)
            {
                // Slots fill in order from 0 and each is activated only when used, since
                // HideAllReward turned all six off.
                for (int i = 0; i < ShowDataMsg.num; i++)
                {
                    goodsList[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(ShowDataMsg.data[i].nRewardGoodIndex), ShowDataMsg.data[i].nRewardGoodCount);
                    goodsList[i].gameObject.SetActive(true);
                }
                Daoju.SetActive(true);
            }

            //检测是否是新纪录
            if (ShowDataMsg.ucRet == 1 && ShowDataMsg.nRewardPlayerExp > ShowDataMsg.nHighPlayerExp)
            {
                Newrecord.gameObject.SetActive(true);
            }
        }
        // Asks the UIGrid to lay out its children again because the set of active rows has just
        // changed.
        rewardGrid.repositionNow = true;

        // Restarts from 15 and runs one step at once, so the button shows its counter without
        // waiting a second.
        ClickTime = 15;
        _UpdateClickTime();
        bTimeGo = true;
    }


    void HideAllReward()
    {
        Rtime.SetActive(false);
        Rmonster.SetActive(false);
        Rexp.SetActive(false);
        Rgold.SetActive(false);
        ZJHB.SetActive(false);
        Rmap.SetActive(false);
        RjingHua.SetActive(false);
        Daoju.SetActive(false);
        RMoling.SetActive(false);
        Elder.SetActive(false);
        score.SetActive(false);
        Rpjexp.SetActive(false);
        ClearModel();
        for (int i = 0; i < 6; i++)
        {
            goodsList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Maps stages 1 to 5 onto the sprites ending in d, c, b, a and s; any other value keeps the
    /// previous sprite name but still turns the score display on.
    /// </summary>
    void GetSprName(int RoomStage)
    {       
        switch (RoomStage)
        {
            case 1:
                spr_Score.spriteName = "jiesuan_d";
                break;
            case 2:
                spr_Score.spriteName = "jiesuan_c";
                break;
            case 3:
                spr_Score.spriteName = "jiesuan_b";
                break;
            case 4:
                spr_Score.spriteName = "jiesuan_a";
                break;
            case 5:
                spr_Score.spriteName = "jiesuan_s";
                break;
        }
        spr_Score.gameObject.SetActive(true);
        score.SetActive(true);
    }

    public void SendLevelRoom()
    {
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAVECOPYROOM>();
        Hide();
    }
    public override void Show()
    {
        base.Show();
        // base.Show runs first, so a missing message opens the window and immediately hides it.
        if (ShowDataMsg == null)
        {
            this.Hide();
            return;
        }
        SetData();
    }

    public override void Hide()
    {
        base.Hide();
    }



    #region 模型
    /// <summary>
    /// Pool callback for the elder model. It returns without attaching when the pool is null, when
    /// this window was destroyed (Unity's overloaded == makes a destroyed object equal null), or
    /// when a newer SetData asked for a different model name.
    /// </summary>
    public void OnModelLoadEnd(Pool modelPool)
    {
        if (modelPool == null)
        {
            if (LOG.LogError) Debug.LogError("创建模型错误：" + curElderModleName);
            return;
        }
        if (this == null)
        {   
            return;
        }
        if (curElderModleName != modelPool.name)
        {
            if (LOG.LogError) Debug.LogError("当前显示的模型过时了");
            return;
        }
        objModel = modelPool.GetObject();       //申请模型
        SetModel();
    }

    /// <summary>
    /// Returns the model to the pool named by curElderModleName, or destroys it when no name is
    /// set, then forgets it; with no model it only resets curshowModleID.
    /// </summary>
    void ClearModel()
    {
        curshowModleID = 0;
        if (objModel != null)
        {
            if (string.IsNullOrEmpty(curElderModleName))
            {
                GameObject.DestroyObject(objModel);
            }
            else
            {
                UnitySingleton<PoolManager>.Instance.BackPool(curElderModleName, objModel);
            }
            objModel = null;
        }
    }

    int curshowModleID;
    GameObject objModel;

    /// <summary>
    /// Parents the pooled model under tranModel at height posY with uniform scale fScale; the 75,
    /// 135 degree tilt goes on the parent so the model's own rotation stays at identity.
    /// </summary>
    private void SetModel()
    {
        objModel.gameObject.SetActive(true);

        objModel.transform.parent = tranModel;
        objModel.transform.localPosition = new Vector3(0, posY, 0);
        objModel.transform.localScale = Vector3.one * fScale;
        tranModel.transform.localRotation = Quaternion.Euler(75, 135, 0);
        objModel.transform.localRotation = Quaternion.identity;

        SZUIRenderQueueToWidget rq = objModel.AddComponent<SZUIRenderQueueToWidget>();
        rq.renderoffset = 8;
        rq.CHangeWIthNew();
    }

    float posY = 0f;
    float fScale = 1f;
    string curElderModleName = string.Empty;
    #endregion

}
