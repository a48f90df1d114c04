/*
 * Runs the card-draw screen after a room: four face-down cards, a pick sequence with per-pick
 * costs and a closing countdown. Picks go to the server with a 1-based position, and each answer
 * arrives in the static openOneMsg, which FixedUpdate polls, shows once and clears. curStage moves
 * from 1 (first pick) to 2 (further picks) to 3 (all cards shown); when the countdown reaches 0,
 * stage 1 picks a card, stage 2 queries the server and stage 3 closes the window.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UIRoomResult : UIWindow
{
    public static MSGS2C_ROOMSTATISSELECT openOneMsg;

    /// <summary>
    /// Index 0 to 3 matches the children goods0 to goods3 and Item_Goods0 to Item_Goods3; server
    /// positions are one higher.
    /// </summary>
    GameObject[] chestList = new GameObject[4];
    Item_Good[] goodsList = new Item_Good[4];
    UILabel[] labName = new UILabel[4];

    bool bInit = false;
    bool TimeGo = false;
    UILabel labTime;
    GameObject effectScore;
    GameObject effectCard;
    GameObject tongguan;

    GameObject objCost;
    UILabel labTip;
    UILabel labCost;
    UISprite sprCost;
    GameObject objJump;
    GameObject ui;
    TweenScale ts;
    MoneyCost[] moneyCost;

    string strTimeBase = string.Empty;
    int curStage = 0;
    /// <summary>
    /// 1-based positions the player opened, used to skip repeats on click and in ShowAllReward.
    /// </summary>
    List<int> OpenPosList = new List<int>();
    uint[] stageTime = new uint[3];

    void Init()
    {
        if (bInit)
            return;

        bInit = true;
        ui = transform.FindChild("UI").gameObject;
        labTime = ui.transform.FindChild("Lab_shengyushijian").GetComponent<UILabel>();
        effectScore = ui.transform.FindChild("effect00").gameObject;
        effectCard = ui.transform.FindChild("effect01").gameObject;
        tongguan = transform.FindChild("spr_Tongguan").gameObject;
        ts = ui.transform.FindChild("spr_Score").GetComponent<TweenScale>();

        objCost = ui.transform.FindChild("ObjCost").gameObject;
        labTip = ui.transform.FindChild("Lab_CardTip").GetComponent<UILabel>();
        labCost = objCost.transform.FindChild("LabCost").GetComponent<UILabel>();
        sprCost = objCost.transform.FindChild("Sprite").GetComponent<UISprite>();

        for (int i = 0; i < 4; i++)
        {
            chestList[i] = transform.FindChild("UI/Unknown/goods" + i).gameObject;

            goodsList[i] = transform.FindChild("UI/Reward/Item_Goods" + i).GetComponent<Item_Good>();
            labName[i] = transform.FindChild("UI/Reward/Item_Goods" + i + "/Lab_Name").GetComponent<UILabel>();
        }
    }

    uint time = 10;

    /// <summary>
    /// Reveal animation: the effect moves onto the chest, which spins for 0.5 s, then the item
    /// replaces it and spins for 0.5 s, then stops and sets its check mark. The this == null test
    /// after each wait ends the coroutine if the window was destroyed meanwhile.
    /// </summary>
    IEnumerator GoodsEffect(int index, bool isCheck)
    {
        if (this == null)
            yield break;

        effectCard.transform.localPosition = chestList[index].transform.localPosition;

        effectCard.SetActive(true);
        chestList[index].GetComponent<Spin>().enabled = true;

        yield return new WaitForSeconds(0.5f);
        if (this == null)
            yield break;

        chestList[index].gameObject.SetActive(false);
        goodsList[index].gameObject.SetActive(true);
        goodsList[index].GetComponent<Spin>().enabled = true;

        yield return new WaitForSeconds(0.5f);

        if (this == null)
            yield break;

        chestList[index].gameObject.SetActive(false);
        goodsList[index].gameObject.SetActive(true);
        goodsList[index].GetComponent<Spin>().enabled = false;
        goodsList[index].transform.FindChild("check").gameObject.SetActive(isCheck);
    }

    public void ShowAllReward(MSGS2C_ROOMSTATISS_ALLGOODS msg)
    {
        if (curStage == 3)
        {
            return;
        }

        curStage = 3;
        time = stageTime[2];
        objCost.SetActive(false);
        strTimeBase = UnitySingleton<DataManager>.Instance.GetString(101706);
        labTime.text = string.Format(strTimeBase, time);

        for (int i = 0; i < msg.rewards.Length; i++)
        {
            // Cards the player opened are skipped; the rest show without the check mark, so the
            // mark stays on the player's own picks.
            if (!OpenPosList.Contains(msg.rewards[i].nPos))
            {
                _ShowOneCard(msg.rewards[i].nPos - 1, (int)msg.rewards[i].nGoodsIndex, msg.rewards[i].nNumber, false);
            }
        }
    }



    void SendOpenMsg(int pos)
    {
        MSGC2S_ROOMSTATISSELECT sendMsg = new MSGC2S_ROOMSTATISSELECT();
        sendMsg.nPos = pos;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendMsg));
    }

    /// <summary>
    /// count is the number of cards opened: at 4 the screen moves to stage 3; otherwise
    /// moneyCost[count] prices the next pick, so after the first pick moneyCost[1] is shown, and a
    /// zero price hides the cost.
    /// </summary>
    void ShowOneCard()
    {
        labTip.text = string.Empty;
        objCost.SetActive(true);
        _ShowOneCard(openOneMsg.ucPos - 1, (int)openOneMsg.nGoodsIndex, openOneMsg.nGoodsNumber, true);
        OpenPosList.Add(openOneMsg.ucPos);

        if (openOneMsg.count == 4)
        {
            curStage = 3;

            time = stageTime[2];
            objCost.SetActive(false);
            strTimeBase = UnitySingleton<DataManager>.Instance.GetString(101706);
            labTime.text = string.Format(strTimeBase, time);
        }
        else
        {
            if (moneyCost[openOneMsg.count].costValue > 0)
            {
                sprCost.spriteName = GameCurrency.GetCurrencyIcon(moneyCost[openOneMsg.count].costType);
                labCost.text = moneyCost[openOneMsg.count].costValue.ToString();
                labTip.text = string.Empty;
            }
            else
            {
                objCost.SetActive(false);
                labTime.text = UnitySingleton<DataManager>.Instance.GetString(101707);
            }

            // The first answer moves stage 1 to stage 2 and replaces the time label with the
            // stage-2 countdown.
            if (curStage == 1)
            {
                curStage = 2;
                time = stageTime[1];
                strTimeBase = UnitySingleton<DataManager>.Instance.GetString(101705);
                labTime.text = string.Format(strTimeBase, time);
            }
        }
    }

    void _ShowOneCard(int pos, int GoodID, uint goodNum, bool isCheck)
    {
        // The chest is turned on first so the animation starts from the face-down card; if the
        // goods lookup returns null, the slot keeps its old data but still animates.
        chestList[pos].gameObject.SetActive(true);
        GoodsData goodInfo = UnitySingleton<GoodsManager>.Instance.GetGoods(GoodID);
        if (goodInfo != null)
        {
            goodsList[pos].SetData(goodInfo, goodNum);
            labName[pos].text = goodInfo.GetName();
        }
        StartCoroutine(GoodsEffect(pos, isCheck));
    }

    float updatetime = 1f;

    void FixedUpdate()
    {
        if (!bInit)
            return;
        if (openOneMsg != null)
        {
            ShowOneCard();
            openOneMsg = null;
        }

        if (TimeGo)
        {
            updatetime -= Time.fixedDeltaTime;
            if (updatetime <= 0.01f)
            {
                updatetime = 1f;
                // time is unsigned, so it is decremented only above 0; at 0 the stage action below
                // repeats on each later tick until the stage changes.
                if (time > 0)
                {
                    time--;
                }
                labTime.text = string.Format(strTimeBase, time);
                if (time <= 0)
                {
                    //第一个阶段
                    if (curStage == 1)
                    {
                        // Random.Range with int arguments excludes the upper bound, so this picks
                        // position 1, 2 or 3.
                        SendOpenMsg(UnityEngine.Random.Range(1, 4));
                    }
                    //第二个阶段
                    else if (curStage == 2)
                    {
                        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_ROOMSTATISQUERY>();
                    }
                    else if (curStage == 3)
                    {
                        TimeGo = false;
                        this.Hide();
                    }
                }
            }
        }
    }

    string jumpKey = "roomJump_key";
    /// <summary>
    /// In stage 1 a card must still be picked: with the saved setting on it picks at random and
    /// closes, otherwise it asks for confirmation and returns with the window open. Other stages
    /// just close.
    /// </summary>
    public void JumpStageAll()
    {

        if (curStage == 1)
        {
            if (LocalSetting.GetOnlineSetting(jumpKey) > 0)
            {
                SendOpenMsg(UnityEngine.Random.Range(1, 4));
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, 150861, MessageDisposType.RoomJump, OnMessageEvent);
                return;
            }
        }
        this.Hide();
    }

    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.RoomJump:
                    {
                        SendOpenMsg(UnityEngine.Random.Range(1, 4));
                        Hide();
                        if (bCheck)
                        {
                            // Saved only when the checkbox was ticked, so later stage-1 calls pick
                            // at random without asking.
                            LocalSetting.SetOnlineSetting(jumpKey, 1);
                        }
                        break;
                    }
            }
        }
    }

    void ScoreEffect()
    {
        // Turning the effect off and on restarts it, and ResetToBeginning with enabled replays the
        // score tween from its start.
        effectScore.SetActive(false);
        effectScore.SetActive(true);
        effectCard.SetActive(false);
        ts.ResetToBeginning();
        ts.enabled = true;
        UnitySingleton<SoundManager>.Instance.PlaySoundForce(26, false);
        return;
    }

    public void _OnClick(string name)
    {
        if (name.StartsWith("goods"))
        {
            // goods2 gives index 2 and sends position 3, unless 3 is already in OpenPosList.
            int pos = int.Parse(name.Replace("goods", string.Empty));

            if (!OpenPosList.Contains(pos + 1))
            {
                SendOpenMsg(pos + 1);
            }

            return;
        }
    }

    public override void InitUI()
    {
        base.InitUI();
    }
}
