/*
 * Keeps the main player's cross-server battlefield state in static fields that network message
 * handlers overwrite and UI code reads. Update methods copy server replies into counters, the
 * season reward map, the honour list and the top-three tables, and each returns early on a null
 * message. Send methods build client requests and pass them to the game connection. Some handlers
 * also raise static refresh flags on UI classes, or hide windows and lock the player, so what they
 * do depends on which windows exist. ClearData puts every field back to its initial value and
 * hides the battlefield top bar.
 */
using System.Collections.Generic;
using UnityEngine;

//主角在跨服战场中的属性数据
public class MyKFBattleFieldInfo
{
    //--------------
    public static int CurrKFIntegral = 0;
    //--------------
    public static int CurrKFHonour = 0;
    //--------------
    public static int CurrRankInfo = 0;
    //--------------
    public static int CurrRankAllNum = 0;
    //--------------
    public static int CurrRankWinNum = 0;
    //--------------
    public static int CurrRankWinLSNum = 0;
    //--------
    public static int CurrRankMatchState = 0;
    //--------
    public static int CurrMatchNum = 0;
    //--------------------
    private static Dictionary<int, byte[]> TopThreeInfo = new Dictionary<int, byte[]>();
    /// <summary>
    /// Both top-three maps are keyed by place 1 to 3 and are rebuilt together by
    /// UpdateTopThreeInfo; a place without player data maps to null in TopThreeInfo.
    /// </summary>
    private static Dictionary<int, int> TopThreeDan = new Dictionary<int, int>();
    //--------------------
    private static Dictionary<int, int> SeasonRewardState = new Dictionary<int, int>();
    //-------------------
    public static List<int> HonourList = new List<int>();
    //------------------
    public static MSGS2C_MSERVERARENA_MATCHRESULT CurrMatchInfo = new MSGS2C_MSERVERARENA_MATCHRESULT();
    //---------
    public static MSGS2C_MSERVERARENA_SUFFERINFO ArenaSufferInfo = new MSGS2C_MSERVERARENA_SUFFERINFO();
    //---------
    public static MSGS2C_MSERVERARENA_TOTALRESULT CurrResult = new MSGS2C_MSERVERARENA_TOTALRESULT();
    //-------
    public static MSGS2C_MSERVERARENA_ROUNDRESULT CurrRound = new MSGS2C_MSERVERARENA_ROUNDRESULT();
    //------
    public static MSGS2C_MSERVERARENA_WORLDTOP100_LIST CurrTopMsg = new MSGS2C_MSERVERARENA_WORLDTOP100_LIST();
    //--------------------
    public static int CurrSeason
    {
        get
        {
            int SID = 0;
            System.DateTime time = Helper.GetServerUTCTime();
            // The lookup key is year * 100 + month of the server's UTC clock, so the month always
            // fills the last two digits; if the season table has no entry for that key the
            // property returns 0.
            SID = time.Year * 100 + time.Month;
            KFSeasonList CurrSeasonData = UnitySingleton<DataManager>.Instance.GetKFSeasonInfoByDay(SID);
            if (CurrSeasonData != null)
                return CurrSeasonData.SeasonID;
            return 0;
        }
    }
    //----------------------------
    public static void ClearData()
    {
        CurrKFIntegral = 0;
        CurrKFHonour = 0;
        CurrRankInfo = 0;
        CurrRankAllNum = 0;
        CurrRankWinNum = 0;
        CurrRankWinLSNum = 0;
        CurrRankMatchState = 0;
        CurrMatchNum = 0;
        TopThreeInfo.Clear();
        TopThreeDan.Clear();
        SeasonRewardState.Clear();
        HonourList.Clear();
        // Message objects are replaced rather than edited, so every field of them goes back to its
        // default value.
        CurrMatchInfo = new MSGS2C_MSERVERARENA_MATCHRESULT();
        ArenaSufferInfo = new MSGS2C_MSERVERARENA_SUFFERINFO();
        CurrResult = new MSGS2C_MSERVERARENA_TOTALRESULT();
        CurrRound = new MSGS2C_MSERVERARENA_ROUNDRESULT();
        CurrTopMsg = new MSGS2C_MSERVERARENA_WORLDTOP100_LIST();

        UIKfZcQuest.ClearData();

        // The null check means the top bar is hidden only when that window already exists.
        if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIKfBattleField_Top) != null)
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIKfBattleField_Top).GetComponent<UIKfBattleField_Top>().Hide();
        }
    }
    //发送查询排行榜请求
    public static void SendTopMSg(int season)
    {
        // Only the season id is filled in; passing CurrSeason asks for the running season, which
        // is 0 when the table has no match.
        MSGC2S_MSERVERARENA_WORLDTOP100_LIST msg = new MSGC2S_MSERVERARENA_WORLDTOP100_LIST();
        msg.seasonid = season;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }
    //-------------------
    //更新赛季奖励信息
    public static void UpdateRewardInfo(MSGS2C_MSERVERARENA_ALLSEASONSTATE msg)
    {
        if (msg == null)
        {
            return;
        }
        if (msg.data == null)
        {
            return;
        }
        // The map is rebuilt from the full list on every call; Dictionary.Add throws if one
        // message repeats a season id, so each id must appear once.
        SeasonRewardState.Clear();
        for (int itemIndex = 0; itemIndex < msg.data.Length; itemIndex++)
        {   //-1表示不可领取，0为可领取，1为已领取
            SeasonRewardState.Add(msg.data[itemIndex].seasonid, msg.data[itemIndex].isget);

        }
    }
    //获取某赛季奖励领取状态
    public static int GetSeasonRewardInfo(int sID)
    {
        if (SeasonRewardState.ContainsKey(sID))
        {
            return SeasonRewardState[sID];
        }
        // -1 for an unknown season is the same code as not claimable, so a season the server never
        // reported reads as not claimable.
        return -1;
    }
    //更新某赛季领取为已领取
    public static void UpdateSeasonRewardInfo(MSGS2C_MSERVERARENA_WORLDTOP100_REWARD msg)
    {
        if (msg == null)
        {
            return;
        }
        // The season is marked claimed (1) whether or not UpdateRewardInfo listed it before.
        if (SeasonRewardState.ContainsKey(msg.seasonid))
        {
            SeasonRewardState[msg.seasonid] = 1;
        }
        else
        {
            SeasonRewardState.Add(msg.seasonid, 1);
        }
        // The red-tip refresh flags are raised only while the UIKFBattleField window exists;
        // otherwise they keep their values.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIKFBattleField))
        {
            UIKfzcSystem.bRefurbishRedTip = true;
            UIKfbf_MRT.bRedTip = true;
        }
    }
    //--------------------
    //更新荣誉列表
    public static void UpdateHonourList(MSGS2C_MSERVERARENA_HONORREWARD_LIST msg)
    {
        if (msg == null)
        {
            return;
        }
        if (msg.data == null)
        {
            return;
        }
        // The list is replaced wholesale with the server's ids; AddHonourList later appends single
        // ids without checking for duplicates.
        HonourList.Clear();
        for (int itemIndex = 0; itemIndex < msg.data.Length; itemIndex++)
        {
            HonourList.Add(msg.data[itemIndex]);
        }
    }
    //增加一个荣誉列表
    public static void AddHonourList(MSGS2C_MSERVERARENA_GETHONORREWARD msg)
    {
        if (msg == null)
        {
            return;
        }
        HonourList.Add(msg.honortargetid);
        // The reward panel is only flagged here and redraws the list on its own.
        UIKfbf_JL.refresh = true;
    }
    //更新荣誉值
    public static void UpdateHonourValue(MSGS2C_MSERVERARENA_HONORSCORE msg)
    {
        if (msg == null)
        {
            return;
        }
        CurrKFIntegral = msg.score;
        CurrKFHonour = msg.honor;
    }
    //更新战斗信息
    public static void UpdateFightInfo(MSGS2C_MSERVERARENA_WININFO msg)
    {
        if (msg == null)
        {
            return;
        }
        // All three counters are overwritten, not added to: total matches, wins and consecutive
        // wins exactly as sent.
        CurrRankAllNum = msg.paramcount;
        CurrRankWinNum = msg.wincount;
        CurrRankWinLSNum = msg.conwincount;
    }
    //-----------------------------
    public static void UpdateTopThreeInfo(KFZCTOP3PlayerInfo info)
    {
        if (info == null)
        {
            return;
        }
        // Clearing first means each call leaves exactly keys 1, 2 and 3 in both maps, with nothing
        // kept from an earlier call.
        TopThreeInfo.Clear();
        TopThreeDan.Clear();
        TopThreeDan.Add(1, info.ScoreDan1);
        if (info.data1Length > 0)
        {
            TopThreeInfo.Add(1, info.data1);
        }
        else
        {
            // A zero data length stores null instead of the array, so GetTopThreeInfo returns null
            // both for an empty place and for a place never set.
            TopThreeInfo.Add(1, null);
        }
        TopThreeDan.Add(2, info.ScoreDan2);
        if (info.data2Length > 0)
        {
            TopThreeInfo.Add(2, info.data2);
        }
        else
        {
            TopThreeInfo.Add(2, null);
        }
        TopThreeDan.Add(3, info.ScoreDan3);
        if (info.data3Length > 0)
        {
            TopThreeInfo.Add(3, info.data3);
        }
        else
        {
            TopThreeInfo.Add(3, null);
        }
    }
    //----------------
    public static byte[] GetTopThreeInfo(int num)
    {
        if (TopThreeInfo.ContainsKey(num))
        {
            return TopThreeInfo[num];
        }
        return null;
    }
    //-----------------
    public static int GetTopThreeDan(int num)
    {
        if (TopThreeDan.ContainsKey(num))
        {
            return TopThreeDan[num];
        }
        // Returns 0 when no top-three data has arrived yet.
        return 0;
    }
    //---------------------------
    public static void SendCancelMatch()
    {
        // A cancel request goes out only while the match state is 1; in any other state the call
        // does nothing.
        if (CurrRankMatchState == 1)
        {
            MSGC2S_MSERVERARENA_CANCELMATCH msg = new MSGC2S_MSERVERARENA_CANCELMATCH();
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
    }
    //------------------
    public static void UpdataCurrMatchNum(MSGS2C_MSERVERARENA_FIGHTCTRL info)
    {
        if (info == null)
        {
            return;
        }
        // The round-result window is closed before the new round starts counting down.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIKfBattleFRound))
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIKfBattleFRound).GetComponent<UIKfBattleFRound>().Hide();
        }

        CurrMatchNum = info.round;
        UIKfBattleField_Top.gameTime = info.remaintime;


        // Round 0 gets a 5-second countdown and later rounds 2 seconds: info.round 0 sets
        // countdownTime to 5f, info.round 3 sets it to 2f.
        if (info.round == 0)
        {
            UIKfBattleField_Top.countdownTime = 5f;
        }
        else
        {
            UIKfBattleField_Top.countdownTime = 2f;
        }
        Debug.LogError("收到的消息时间：" + UIKfBattleField_Top.countdownTime);


        // Movement and skills are locked and the countdown started only when the top bar exists;
        // without it the round number and times are still stored, but nothing starts.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIKfBattleField_Top))
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetBanMove();
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetBanSkill();
            UIKfBattleField_Top.bstartCountdown = true;
        }
    }
}
