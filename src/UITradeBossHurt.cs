/*
 * Shows a boss damage board: the top three damage entries, the local player's damage, and progress
 * toward the next stage reward. New data arrives through static fields. tradeBossScore holds a new
 * rank message, which FixedUpdate moves into tradeBS before rebuilding the list. tradeUpdateScore
 * holds a new own score, which FixedUpdate applies and then resets to 0. Each rebuild sorts
 * entries by score, highest first, and uses the top score as the fill scale for every bar. MoveUI
 * tweens the panel between x 0 and x -350.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITradeBossHurt : UIWindow
{
    /// <summary>
    /// Three fixed slots, filled from the first three entries of the sorted list.
    /// </summary>
    Item_BossHurt[] items = new Item_BossHurt[3];

    UILabel labMyHurt;
    UISprite sprMyHurt;
    bool bInit = false;
    bool bOutUI = false;
    UISprite sprBtn;
    TweenPosition tp;

    UISprite sprIcon;
    UILabel labGName;
    UISlider sliNext;
    GameObject objReward;

    int nowShowGoodIndex = 0;

    /// <summary>
    /// Pending rank message. ShowTradeBossHurt copies it into tradeBS and then sets it back to
    /// null.
    /// </summary>
    public static MSGS2C_FVE_ROOMPLAYERRANK tradeBossScore = null;

    /// <summary>
    /// Last applied rank message. Being static, it survives Show calls and is cleared only by
    /// ClearAllMsgData.
    /// </summary>
    static MSGS2C_FVE_ROOMPLAYERRANK tradeBS = null;

    /// <summary>
    /// Rebuilt from tradeBS by _SetTradeBossData and edited in place by UpdateMyTBossScore.
    /// </summary>
    public static List<MyTradeBossInfo> tradeBossScoreList = new List<MyTradeBossInfo>();

    /// <summary>
    /// Pending own score. 0 means there is nothing to apply, so a score of 0 is never pushed
    /// through this field.
    /// </summary>
    public static UInt32 tradeUpdateScore = 0;

    public override void Show()
    {

        base.Show();

        // Resetting this makes _UpdateMySS treat the next stage reward as new, so it reloads the
        // icon and name.
        nowShowGoodIndex = 0;

        InitComponent();

        _SetTradeBossData();
    }

    void ShowEmpty()
    {
        InitComponent();

        for (int i = 0; i < 3; i++)
        {
            items[i].ShowEmpty();
        }

        labMyHurt.text = "0";
        sprMyHurt.fillAmount = 0;
        sliNext.value = 0;

        nowShowGoodIndex = 0;
        objReward.SetActive(false);
    }

    /// <summary>
    /// Looks up child widgets once; later calls return at once. Show and ShowEmpty both call it
    /// before touching any widget.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        labMyHurt = transform.FindChild("Item_My/Label_Hurt").GetComponent<UILabel>();
        sprMyHurt = transform.FindChild("Item_My/SprHurt").GetComponent<UISprite>();

        for (int i = 0; i < 3; ++i)
        {
            items[i] = transform.FindChild("Item_BossHurt" + (i + 1)).GetComponent<Item_BossHurt>();
        }

        sprBtn = transform.FindChild("btn_Move").GetComponent<UISprite>();
        tp = GetComponent<TweenPosition>();

        sliNext = transform.FindChild("sliReward").GetComponent<UISlider>();
        objReward = transform.FindChild("ObjReward").gameObject;
        sprIcon = objReward.transform.FindChild("sprIcon").GetComponent<UISprite>();
        labGName = objReward.transform.FindChild("Label_GName").GetComponent<UILabel>();
    }

    public static void ClearAllMsgData()
    {
        tradeBS = null;
        tradeBossScore = null;
    }

    /// <summary>
    /// Orders by score, highest first. Equal scores return 0, and List.Sort is not stable, so tied
    /// entries may appear in any order.
    /// </summary>
    int _SortTBossScore(MyTradeBossInfo tbA, MyTradeBossInfo tbB)
    {
        if (tbA.rolescore > tbB.rolescore)
        {
            return -1;
        }
        else if (tbA.rolescore == tbB.rolescore)
        {
            return 0;
        }
        return 1;
    }

    void _SetTradeBossData()
    {
        tradeBossScoreList.Clear();

        if (tradeBS == null)
        {
            ShowEmpty();
            return;
        }

        int _maxHurt = 1;

        bool hasSelf = false;
        UInt32 myId = UnitySingleton<PlayerManager>.Instance.MainPlayerID;

        if (tradeBS.data != null)
        {
            for (int i = 0; i < tradeBS.data.Length; i++)
            {
                if (tradeBS.data[i].roleID == myId)
                {
                    hasSelf = true;
                }
                tradeBossScoreList.Add(tradeBS.data[i]);
            }
        }

        // When the local player is missing from the message data, a row built from selfscore is
        // added so the player still competes for the top three slots.
        if (!hasSelf)
        {
            MyTradeBossInfo tbSelf = new MyTradeBossInfo();
            tbSelf.roleID = myId;
            tbSelf.rank = 6;
            tbSelf.rolename = UnitySingleton<PlayerManager>.Instance.MainPlayer.DisName;
            tbSelf.rolescore = tradeBS.selfscore;
            tradeBossScoreList.Add(tbSelf);
        }

        tradeBossScoreList.Sort(_SortTBossScore);

        if (tradeBossScoreList.Count > 0)
        {
            // The highest score scales every bar. Example: a top score of 800 and an entry of 200
            // give a fill of 0.25.
            _maxHurt = (int)tradeBossScoreList[0].rolescore;
        }

        for (int i = 0; i < 3; i++)
        {
            if (i >= tradeBossScoreList.Count)
            {
                items[i].ShowEmpty();
                continue;
            }

            items[i].SetData(tradeBossScoreList[i], _maxHurt);
        }

        _UpdateMySS(tradeBS.selfscore, _maxHurt);
    }

    /// <summary>
    /// Acts only when a message is pending. Nulling it afterwards means each message is applied
    /// once.
    /// </summary>
    void ShowTradeBossHurt()
    {
        if (tradeBossScore != null)
        {
            tradeBS = tradeBossScore;
            _SetTradeBossData();
        }
        tradeBossScore = null;
    }

    /// <summary>
    /// Returns at once when no score is pending. The score is written into tradeBS so a later
    /// rebuild keeps it, and into the player's list row if one exists.
    /// </summary>
    void UpdateMyTBossScore()
    {
        if (tradeUpdateScore == 0)
        {
            return;
        }

        int _maxHurt = 1;

        if (tradeBS != null)
        {
            tradeBS.selfscore = tradeUpdateScore;
        }

        UInt32 myId = UnitySingleton<PlayerManager>.Instance.MainPlayerID;
        for (int i = 0; i < tradeBossScoreList.Count; i++)
        {
            if (tradeBossScoreList[i].roleID == myId)
            {
                tradeBossScoreList[i].rolescore = tradeUpdateScore;
                break;
            }
        }

        // A self row is added only when the list is completely empty. If the list has rows but
        // none for the player, the new score shows only in the player's own bar.
        if (tradeBossScoreList.Count == 0)
        {
            MyTradeBossInfo tbSelf = new MyTradeBossInfo();
            tbSelf.roleID = myId;
            tbSelf.rank = 1;
            tbSelf.rolename = UnitySingleton<PlayerManager>.Instance.MainPlayer.DisName;
            tbSelf.rolescore = tradeUpdateScore;
            tradeBossScoreList.Add(tbSelf);
        }

        tradeBossScoreList.Sort(_SortTBossScore);

        if (tradeBossScoreList.Count > 0)
        {
            _maxHurt = (int)tradeBossScoreList[0].rolescore;
        }

        for (int i = 0; i < 3; i++)
        {
            if (i >= tradeBossScoreList.Count)
            {
                items[i].ShowEmpty();
                continue;
            }
            items[i].SetData(tradeBossScoreList[i], _maxHurt);
        }

        _UpdateMySS(tradeUpdateScore, _maxHurt);

        // Cleared last so the same score is not applied again on the next tick.
        tradeUpdateScore = 0;
    }

    /// <summary>
    /// Sets the player's label and fill against maxScore, then asks TradeManager for the next stage
    /// reward at this score. The reward icon and name reload only when goodIndex changes. The
    /// slider shows myS over that stage's Score; for example, 300 of 500 gives 0.6.
    /// </summary>
    void _UpdateMySS(UInt32 myS, int maxScore)
    {
        labMyHurt.text = myS.ToString();
        sprMyHurt.fillAmount = 1f * myS / maxScore;

        TradeBossStageReward tbs = UnitySingleton<TradeManager>.Instance.GetMyNextStageInfo(myS);
        if (tbs != null)
        {
            if (nowShowGoodIndex != tbs.goodIndex)
            {
                sprIcon.spriteName = tbs.SprIcon;
                labGName.text = UnitySingleton<DataManager>.Instance.GetString(tbs.RewardName);
                nowShowGoodIndex = tbs.goodIndex;
                objReward.SetActive(true);
            }

            sliNext.value = 1f * myS / tbs.Score;
        }


    }

    /// <summary>
    /// Polls both pending inputs every physics step. The rank message is applied before the
    /// own-score update, so the update lands on the fresh list.
    /// </summary>
    void FixedUpdate()
    {
        ShowTradeBossHurt();
        UpdateMyTBossScore();
    }

    /// <summary>
    /// When MyScriptController.startScript is set, this only deactivates the object and skips
    /// base.Hide.
    /// </summary>
    public override void Hide()
    {
        if (MyScriptController.startScript)
        {
            gameObject.SetActive(false);
        }
        else
        {
            base.Hide();
        }
    }

    /// <summary>
    /// nowShowGoodIndex is 0 until a reward has been shown, and no tip opens in that case.
    /// </summary>
    public void ShowGR()
    {
        if (nowShowGoodIndex > 0)
        {
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(UnitySingleton<GoodsManager>.Instance.GetGoods(nowShowGoodIndex), GoodsPosType.OtherDefault);
        }
    }

    /// <summary>
    /// Toggles the panel. From shown, it tweens from the current x to -350 and flips the button;
    /// from hidden, it tweens back to 0. Each tween starts at the current x, so toggling mid-tween
    /// does not jump.
    /// </summary>
    public void MoveUI()
    {

        if (bOutUI)
        {
            tp.from = new Vector3(transform.localPosition.x, 0, 0);
            tp.to = new Vector3(0, 0, 0);
            tp.ResetToBeginning();
            tp.enabled = true;
            sprBtn.flip = UIBasicSprite.Flip.Nothing;
            bOutUI = false;
        }
        else
        {
            bOutUI = true;
            sprBtn.flip = UIBasicSprite.Flip.Horizontally;
            tp.from = new Vector3(transform.localPosition.x, 0, 0);
            tp.to = new Vector3(-350, 0, 0);
            tp.ResetToBeginning();
            tp.enabled = true;
        }
    }

}
