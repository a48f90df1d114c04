/*
 * Runs the trade dice panel. Show finds the child widgets once, then rebuilds the view from
 * integer values stored on the main player: either the ready-to-roll state or a result that has
 * not been claimed yet. Button clicks send the roll, reroll, reward and rank requests as network
 * messages. Replies arrive through three public static fields that FixedUpdate polls and clears,
 * so each reply is applied once. A roll reply plays a 1.3-second effect in a coroutine before it
 * shows the reward, the dice faces and the reroll cost. Item_TradeDiceRule fills one row of the
 * nine-row rule list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//规则面板
public class Item_TradeDiceRule : MonoBehaviour
{
    /// <summary>
    /// Fills one rule row from a rule record. A null record hides the row instead, so a rule id
    /// with no data leaves no blank row in the grid.
    /// </summary>
    public void SetData(TradeDiceRule rInfo)
    {
        if (rInfo == null)
        {
            gameObject.SetActive(false);
            return;
        }
        else gameObject.SetActive(true);

        transform.FindChild("Label_Role").GetComponent<UILabel>().text =
            UnitySingleton<DataManager>.Instance.GetString(rInfo.titleID);
        transform.FindChild("Label_Reward1").GetComponent<UILabel>().text = rInfo.gold.ToString();
        transform.FindChild("Label_Reward2").GetComponent<UILabel>().text = rInfo.score.ToString();
        transform.FindChild("Label_RuleR").GetComponent<UILabel>().text =
            UnitySingleton<DataManager>.Instance.GetString(rInfo.textID);
        
    }
    
}

public class UITradeDice : UIWindow
{
    /// <summary>
    /// Roll reply. While it is non-null, FixedUpdate starts the result animation and then sets it
    /// back to null.
    /// </summary>
    public static MSGS2C_FAMILY_DICE diceResultmsg = null;
    /// <summary>
    /// Score reply. In FixedUpdate, type 1 refreshes only the score; any other type also resets the
    /// panel to the ready state through DiceResultGet.
    /// </summary>
    public static MSG_LOGIC2C_FAMILYDICE_SCOREINFO diceSore = null;
    /// <summary>
    /// Setting this to true asks for one stage refresh on the next FixedUpdate, which then clears
    /// it.
    /// </summary>
    public static bool StageRewardGet = false;

    private GameObject objShaiZi;
    private GameObject objBaseInfo;
    private GameObject objResult;
    private GameObject objWave;

    private UILabel labLasttime;
    private UILabel labNowScore;
    private UILabel labNeed;
    private UILabel labWave;
    private UILabel labGolds;
    private UILabel labScore;
    private UILabel labReDiceCost;

    private UISlider sliStage;
    /// <summary>
    /// Rows for rule ids 1 to 9. tranRuleCheck is moved down this grid in steps of 64 units to mark
    /// the rolled rule.
    /// </summary>
    private Item_TradeDiceRule[] diceRule = new Item_TradeDiceRule[9];


    private Item_TDiceStage[] stages = new Item_TDiceStage[4];

    /// <summary>
    /// Three alternative dice layouts. ShowDiceResult shows one of them at random, and TranP1,
    /// TranP2 and TranP3 hold the five dice transforms of layouts 0, 1 and 2.
    /// </summary>
    private GameObject[] PointPos = new GameObject[3]; 
    private Transform[] TranP1 = new Transform[5];
    private Transform[] TranP2 = new Transform[5];
    private Transform[] TranP3 = new Transform[5];
    private Transform tranRuleCheck;

    private int nowMyLuckPoint = 0;
    private int FirstDiceGem = 0;
    /// <summary>
    /// True only while rolls for the day remain. The Btn_Wave click checks it.
    /// </summary>
    private bool canBeDice = false;
    /// <summary>
    /// False when the server gives a negative reroll cost, which turns rerolling off.
    /// </summary>
    private bool canBeReDiced = false;
    private int reWaveGem = 0;
    private bool bInit = false;
    /// <summary>
    /// True during the 1.3-second roll animation, so both roll buttons do nothing while it plays.
    /// </summary>
    private bool nowIsDice = false;
    private GameObject objEffectKeep;
    private ParticleSystem effectDice;
    private UILabel labResultNL;
    private TweenScale ResultTween;

    void InitComponent()
    {
        // Show calls this on every opening. The flag makes sure the child lookups and rule rows
        // are done only the first time.
        if (bInit)
            return;
        bInit = true;
        objShaiZi = transform.FindChild("UI_shanzi").gameObject;
        objBaseInfo = transform.FindChild("ObjBaseInfo").gameObject;
        objResult = transform.FindChild("UIResult").gameObject;
        objWave = transform.FindChild("ObjWave").gameObject;

        labLasttime = objWave.transform.FindChild("LabDiceTime").GetComponent<UILabel>();
        labNowScore = objBaseInfo.transform.FindChild("Label_NowScore").GetComponent<UILabel>();
        labNeed = objWave.transform.FindChild("Btn_Wave/labNeed").GetComponent<UILabel>();
        labWave = objWave.transform.FindChild("Btn_Wave/LabDes").GetComponent<UILabel>();
        labGolds = objResult.transform.FindChild("Label_Gold").GetComponent<UILabel>();
        labScore = objResult.transform.FindChild("Label_Score").GetComponent<UILabel>();
        labReDiceCost = objResult.transform.FindChild("Label_Gem").GetComponent<UILabel>();
        ResultTween = objResult.transform.FindChild("resultSR").GetComponent<TweenScale>();
        labResultNL = ResultTween.transform.FindChild("name").GetComponent<UILabel>();

        sliStage = objBaseInfo.transform.FindChild("ProgressWeek").GetComponent<UISlider>();
        objEffectKeep = transform.FindChild("effect_Keep").gameObject;
        effectDice = transform.FindChild("effect_TouChu").GetComponent<ParticleSystem>();

        PointPos[0] = objShaiZi.transform.FindChild("shaizhong/group01").gameObject;
        PointPos[1] = objShaiZi.transform.FindChild("shaizhong/group02").gameObject;
        PointPos[2] = objShaiZi.transform.FindChild("shaizhong/group03").gameObject;
        int i = 0;
        for(i=0;i<5;i++)
        {
            // For i from 0 to 4, this builds the child paths shanzi01/Box01 to shanzi05/Box01 in
            // each layout.
            TranP1[i]=PointPos[0].transform.FindChild("shanzi0" + (i+1).ToString() + "/Box01");
            TranP2[i]=PointPos[1].transform.FindChild("shanzi0" + (i+1).ToString() + "/Box01");
            TranP3[i]=PointPos[2].transform.FindChild("shanzi0" + (i+1).ToString() + "/Box01");
        }

        int j = 0;
        for (j= 0; j < 4; j++)
        {
            stages[j] = objBaseInfo.transform.FindChild("Item_Stage" + (j + 1).ToString()).GetComponent<Item_TDiceStage>();
        }

        int z = 0;
        for(z=0;z<9;z++)
        {
            diceRule[z] = transform.FindChild("UIRule/RoleItems/Grid/Item_DiceRule" + (z + 1).ToString()).GetComponent<Item_TradeDiceRule>();
            // Rule ids start at 1, so row index z takes rule z + 1.
            diceRule[z].SetData(UnitySingleton<TradeManager>.Instance.GetDiceRule(z + 1));
        }

        tranRuleCheck = transform.FindChild("UIRule/RoleItems/Grid/spr_check");
    }
    /// <summary>
    /// Takes the rolls left and shows the used/max count and the gem cost of the next roll. For
    /// example, with a daily max of 5 and 2 rolls left, the label reads 3/5 and the cost is
    /// GetFirstDiceGem(4), the fourth roll of the day.
    /// </summary>
    void ShowSyLabel(int syN)
    {
        int maxWaveN = UnitySingleton<TradeManager>.Instance.GetDiceDayMax();
        FirstDiceGem = UnitySingleton<TradeManager>.Instance.GetFirstDiceGem(maxWaveN - syN + 1);
        string inStr = (maxWaveN - syN).ToString() + "/" + maxWaveN.ToString();
        labWave.text = UnitySingleton<DataManager>.Instance.GetString(101005);
        // With no rolls left, the button text changes and the count is drawn in red.
        if (syN <= 0)
        {
            labWave.text = UnitySingleton<DataManager>.Instance.GetString(190092);
            inStr = MyColor.SetColor(inStr, EMyColor.Red);
        }
        labLasttime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(101018), inStr);
        labNeed.text = FirstDiceGem.ToString();
    }
    void ShowMyData()
    {
        int Day_lastnumber = 0;
        // Rolls left today, found as the daily max minus the rolls used, which are stored on the
        // player.
        Day_lastnumber = UnitySingleton<TradeManager>.Instance.GetDiceDayMax() - UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("family_dice_normal");
        nowMyLuckPoint = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("DiceLuckValue");
        labNowScore.text = nowMyLuckPoint.ToString();
        canBeDice = Day_lastnumber > 0;
        ShowSyLabel(Day_lastnumber);
        int nRandNumber = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("family_dice_randnum");
        objBaseInfo.SetActive(true);
        ShowStageInfo();
        // A non-zero stored random number is a result that has not been claimed, so the panel
        // reopens on the result view instead of the ready state.
        if (nRandNumber > 0)
        {
            objWave.SetActive(false);
            objResult.SetActive(true);
            int bet = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("family_dice_replay");
            // The cost of the next reroll is indexed by the number of rerolls already made plus
            // one.
            int reWaveGo = UnitySingleton<TradeManager>.Instance.GetDiceGem(bet+1);
            int nowRuleN = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("family_dice_reward");
            TradeDiceRule rInfo = UnitySingleton<TradeManager>.Instance.GetDiceRule(nowRuleN);
            if (rInfo != null)
            {
                labGolds.text = rInfo.gold.ToString();
                labScore.text = rInfo.score.ToString();
                labResultNL.text = UnitySingleton<DataManager>.Instance.GetString(rInfo.titleID);
            }
            else
            {
                labGolds.text = "0";
                labScore.text = "0";
            }
            objEffectKeep.SetActive(false);
            effectDice.gameObject.SetActive(true);
            tranRuleCheck.gameObject.SetActive(true);
            // Moves the check mark to the rolled rule's row. For example, rule 3 gives y = (3 - 1)
            // * -64 = -128.
            tranRuleCheck.transform.localPosition = new Vector3(0, (nowRuleN - 1) * -64, 0);

            labReDiceCost.text = string.Empty;

            canBeReDiced = reWaveGo >= 0;
            reWaveGem = reWaveGo;
            labReDiceCost.text = reWaveGo.ToString();

            ShowDiceResult(nRandNumber);
        }
        else
        {
            objEffectKeep.SetActive(true);
            effectDice.gameObject.SetActive(false);
            tranRuleCheck.gameObject.SetActive(false);
            objWave.SetActive(true);
            objResult.SetActive(false);
        }
    }
    /// <summary>
    /// Feeds the four stage items with the current luck score and sets the progress bar against the
    /// highest stage threshold.
    /// </summary>
    void ShowStageInfo()
    {
        int maxProgress = 0;
        for (int i = 0; i < 4; i++)
        {
           TradeDiceScoreReward sRw = UnitySingleton<TradeManager>.Instance.GetDiceTradeInfo(i+1);
           if (maxProgress < sRw.tradeScore)
               maxProgress = sRw.tradeScore;
           stages[i].SetData(sRw,nowMyLuckPoint);
        }
        // If every threshold is 0, the divisor becomes 1 so the slider value stays finite.
        if (maxProgress == 0)
            maxProgress = 1;

        // For example, a score of 150 with a highest threshold of 600 fills the bar to 0.25.
        sliStage.value = 1.0f * nowMyLuckPoint / maxProgress;
        
    }
    public override void Show()
    {
        base.Show();
        InitComponent();
        nowMyLuckPoint = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("DiceLuckValue");
        ShowMyData();
        
    }
    void ShowResult()
    {
        // StartCoroutine runs _ShowResult up to its first yield at once. The coroutine therefore
        // copies diceResultmsg into a local before FixedUpdate clears the static field.
        StartCoroutine(_ShowResult());
        
    }
    IEnumerator _ShowResult()
    {
        // Unity's overloaded equality reports a destroyed component as null. This check, and the
        // one after the wait, stop the coroutine if the window is gone.
        if (this == null)
            yield break;

        _ClearDesk();
        tranRuleCheck.gameObject.SetActive(false);
        nowIsDice = true;
        objResult.SetActive(false);
        MSGS2C_FAMILY_DICE diceR = UITradeDice.diceResultmsg;
        objEffectKeep.SetActive(false);
        effectDice.gameObject.SetActive(true);
        effectDice.Play();
        

        //骰子动作
        
        yield return new WaitForSeconds(1.3f);
        // The window can be destroyed during the 1.3-second wait, so it is checked again before
        // any widget is touched.
        if (this == null)
            yield break;
        //（骰子运动完成）
        TradeDiceRule rInfo = UnitySingleton<TradeManager>.Instance.GetDiceRule(diceR.nRewardType);
        if (rInfo != null)
        {

            labGolds.text = rInfo.gold.ToString();
            labScore.text = rInfo.score.ToString();
        }
        else
        {
            labGolds.text = "0";
            labScore.text = "0";
        }
        nowIsDice = false;

        if (rInfo != null)
            labResultNL.text = UnitySingleton<DataManager>.Instance.GetString(rInfo.titleID);
        // Rewinds the scale tween and enables it, so the result pop plays again on every roll.
        ResultTween.ResetToBeginning();
        ResultTween.enabled = true;
        ShowDiceResult(diceR.nRandNumber);
    
        tranRuleCheck.gameObject.SetActive(true);
        tranRuleCheck.transform.localPosition = new Vector3(0, (diceR.nRewardType - 1) * -64, 0);
        //重新计算已投次数
        int Day_lastnumber2 = UnitySingleton<TradeManager>.Instance.GetDiceDayMax() - UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("family_dice_normal");
        ShowSyLabel(Day_lastnumber2);
        objWave.SetActive(false);
        objResult.SetActive(true);
        labReDiceCost.text = string.Empty;
        // The same rule as the restore path: a negative replay cost disables the reroll button.
        canBeReDiced = diceR.nReplayGem >= 0;
        reWaveGem = diceR.nReplayGem;
        labReDiceCost.text=diceR.nReplayGem.ToString();
        diceResultmsg = null;
    }
    private void _ClearDesk()
    {
        for (int i = 0; i < 3; i++)
            PointPos[i].SetActive(false);
    }
    /// <summary>
    /// Shows the five dice faces encoded as decimal digits, starting with the lowest digit. For
    /// example, 35214 gives the faces 4, 1, 2, 5 and 3 for dice 0 to 4.
    /// </summary>
    private void ShowDiceResult(int diceResult)
    {
        // A value of 0 falls back to the random number stored on the player.
        if (diceResult == 0)
            diceResult = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("family_dice_randnum");

        int[] dicePoint = new int[5];

        int i=0;
        for (i = 0; i < 3; i++)
            PointPos[i].SetActive(false);
        // The integer Random.Range excludes its upper bound, so this picks layout 0, 1 or 2.
        int dd = Random.Range(0, 3);
        PointPos[dd].SetActive(true);
        for (int j = 0; j < 5; j++)
        {
            dicePoint[j] = diceResult % 10;
            diceResult /= 10;

           if(dd==0)
           {
               TranP1[j].localRotation = Quaternion.identity;
               // Rotate is relative, so the rotation is reset first. Without that, each new face
               // would be added onto the previous one.
               TranP1[j].Rotate(GetDiceR(dicePoint[j]));
           }
           else if(dd==1)
           {
               TranP2[j].localRotation = Quaternion.identity;
               TranP2[j].Rotate(GetDiceR(dicePoint[j]));
           }
           else
           {
               TranP3[j].localRotation = Quaternion.identity;
               TranP3[j].Rotate(GetDiceR(dicePoint[j]));
           }
        }
    }
    /// <summary>
    /// Returns the Euler rotation that shows the given face. Values outside 1 to 6, such as a 0
    /// digit, get the same zero rotation as face 1.
    /// </summary>
    private Vector3 GetDiceR(int point)
    {
        switch (point)
        {
            case 1:
                return Vector3.zero;
            case 2:
                return new Vector3(0, 0, 90);
            case 3:
                return new Vector3(0,0,270);
            case 4:
                return new Vector3(0, 0, 180);
            case 5:
                return new Vector3(90, 0, 0);
            case 6:
                return new Vector3(270, 0, 0);
        }
        return Vector3.zero;
    }
    /// <summary>
    /// Reads the static score reply. The caller must check that diceSore is non-null first.
    /// </summary>
    private void _ShowScore()
    {
        labNowScore.text = diceSore.selfscore.ToString();
        nowMyLuckPoint = diceSore.selfscore;
    }

    /// <summary>
    /// 面板更新分数信息
    /// </summary>
    public void DiceResultGet()
    {
        // Puts the panel back in the ready state after a score reply. It refreshes the score, the
        // rolls left and the stages, clears the dice and shows the roll button again.
        tranRuleCheck.gameObject.SetActive(false);
        int Day_lastnumber = UnitySingleton<TradeManager>.Instance.GetDiceDayMax() - UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("family_dice_normal");
        _ShowScore();
        ShowSyLabel(Day_lastnumber);
        //骰子次数够达到开始状态
        if (Day_lastnumber <= 0)
        {
            canBeDice = false;
        }
        else
        {
            canBeDice = true;
        }
        _ClearDesk();
        ShowStageInfo();
        objWave.SetActive(true);
        objResult.SetActive(false);
        objEffectKeep.SetActive(true);
        effectDice.gameObject.SetActive(false);
    }
    private void SendWave(uint type)
    {
        if (type == 0)
        {
            // Blocks the roll only when the cost is more than both the coupon balance and the gem
            // balance. Otherwise the coupon tip dialog takes over and calls the send method as its
            // callback.
            if (FirstDiceGem > GameCurrency.Coupons && FirstDiceGem > GameCurrency.Gem)
            {
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0, null);
                return; 
            }
            UnitySingleton<UIManager>.Instance.TryGoodsTip_Coupon(FirstDiceGem, 100575, KeyType.familyDice, new VoidHandler(_SendFamilyMsg));
        }
        else
        {
            // The same balance check for a reroll, using the reroll cost from the last result.
            if (reWaveGem > GameCurrency.Gem && reWaveGem > GameCurrency.Coupons)
            {
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0, null);
                return;
            }
            UnitySingleton<UIManager>.Instance.TryGoodsTip_Coupon(reWaveGem, 100575, KeyType.TradeSacrifice, new VoidHandler(_SendReWaveMsg));
        }
    }
    private void _SendFamilyMsg()
    {
        MSGC2S_FAMILY_DICE msg = new MSGC2S_FAMILY_DICE();
        // nType 0 asks for a normal roll; _SendReWaveMsg sends 1 for a reroll.
        msg.nType = 0;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }
    private void _SendReWaveMsg()
    {
        
        MSGC2S_FAMILY_DICE msg = new MSGC2S_FAMILY_DICE();
        msg.nType = 1;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }
    /// <summary>
    /// Applies the static replies on the main thread during physics steps. Each field is cleared
    /// once it is handled.
    /// </summary>
    void FixedUpdate()
    {
        if (diceResultmsg != null)
        {
            ShowResult();
            diceResultmsg = null;
        }
        if (diceSore != null)
        {
            // Type 1 changes only the score label and the cached score, and leaves the rest of the
            // panel as it is.
            if (diceSore.type == 1)
                _ShowScore();
            else
                DiceResultGet();
            diceSore = null;
        }
        if (StageRewardGet)
        {
            ShowStageInfo();
            StageRewardGet = false;
        }
    }
    public override void Hide()
    {
        base.Hide();
    }
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Rank":
                {
                    MSGC2S_FAMILY_DICE_GETSCORERANKINFO msg = new MSGC2S_FAMILY_DICE_GETSCORERANKINFO();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                }
                break;
            case "Btn_BackNormal":
                objBaseInfo.SetActive(true);
                objShaiZi.SetActive(true);
                objWave.SetActive(true);
                objEffectKeep.SetActive(true);
                break;
            case "Btn_CloseDice":
                Hide();
                break;
            case "Btn_Wave":
                // Ignored while the animation plays or when no rolls are left today.
                if (canBeDice && !nowIsDice)
                    SendWave(0);
                break;
            case "Btn_ReWave":
                // During the animation a reroll click does nothing. When rerolling is disabled,
                // the click shows the not-enough-gems tip instead.
                if (canBeReDiced && !nowIsDice)
                    SendWave(1);
                else if (!canBeReDiced)
                {
                    UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0, null);
                }
                break;
            case "Btn_Get":
                {
                    MSGC2S_FAMILY_DICE_REWARD msg = new MSGC2S_FAMILY_DICE_REWARD();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                }
                break;
            case "Btn_Help":
                UnitySingleton<UIManager>.Instance.ShowHelp(95058, 100242, NGUIText.Alignment.Left);
                break;
       }
    }
}
