/*
 * Counts down an own-boss fight and shows which score grade the elapsed time still earns. Show
 * looks up widgets once, loads the format strings and the boss data, and derives elapsed seconds
 * from server time and the stored start time. It then draws through SetScore. FixedUpdate adds one
 * to the elapsed seconds about once a second and redraws. SetScore hides the window once the total
 * time is used up.
 */
using UnityEngine;
using System;

public class UIOwnBossScore :UIWindow
{
    private bool bInit = false;
    private UILabel labSTime;
    private UILabel labScore;
    private UISprite sprScore;
    private string strTotal;
    private string strStage;
    private string strScore;
    private TradeOwnBoss curBoss =null;
    /// <summary>
    /// Second thresholds parsed from the boss's comma-separated score field. Entry i - 1 belongs to
    /// grade i.
    /// </summary>
    private string[] lvl;
    /// <summary>
    /// Elapsed seconds, computed once in InitData and then advanced locally by FixedUpdate.
    /// </summary>
    private int useTime;
    private int totalTime;
    /// <summary>
    /// Time left until the next one-second tick.
    /// </summary>
    private float updatetime = 1f;

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labSTime = transform.FindChild("Lab_ScoreTime").GetComponent<UILabel>();
        labScore = transform.FindChild("Lab_Score").GetComponent<UILabel>();
        sprScore =  transform.FindChild("SpriteStar").GetComponent<UISprite>();
    }

    public override void Show()
    {
        Init();
        base.Show();
        InitData();
        SetScore();
    }

    private void InitData()
    {
        strTotal = UnitySingleton<DataManager>.Instance.GetString(150744);
        strStage = UnitySingleton<DataManager>.Instance.GetString(100484);
        strScore = UnitySingleton<DataManager>.Instance.GetString(100483);

        curBoss = UnitySingleton<TradeManager>.Instance.GetOwnBossInfo();

        if (curBoss == null)
        {
            // With no boss data, the window hides and returns before the thresholds and times are
            // set.
            Hide();
            return;
        }
        lvl = curBoss.score.Split(',');
        totalTime = curBoss.totaltime;
        // Global.ServerTime is divided by 1000 to bring it to the same unit as ownBossSTime before
        // subtracting.
        useTime =(int)( (Global.ServerTime /1000) -UnitySingleton<TradeManager>.Instance.ownBossSTime);
        
    }

    void SetScore()
    {
        int allleftTime =totalTime-useTime;
        int nS = 0;
        int nSec = 0;
        // The window hides once the time left reaches 0 or below.
        if (allleftTime <= 0)
        {
            Hide();
            return;
        }

        // Scans the thresholds from last to first and keeps the highest grade whose threshold is
        // still above the elapsed time. With "300,200,100" and 150 seconds used, grade 3
        // (threshold 100) fails and grade 2 (threshold 200) passes. That shows "C" with 50 seconds
        // left. If none passes, the grade stays 0 and the grade text is empty.
        for (int i = lvl.Length; i > 0; i--)
        {
            if (useTime < int.Parse(lvl[i - 1]))
            {
                nS = i;
                nSec = int.Parse(lvl[i - 1]);
                break;
            }
        }
        labSTime.text = string.Format(strStage, MySingleton<Helper>.Instance.SetLastTimeShow(nSec-useTime));
        labScore.text = string.Format(strScore, GetLvlString(nS));
        sprScore.spriteName = Helper.GetScoreIcon((EScore)nS);
    }

    /// <summary>
    /// Maps grades 1 to 5 onto "D" through "S"; any other value yields an empty string.
    /// </summary>
    string GetLvlString(int lvl)
    {
        switch (lvl)
        {
            case 1: return "D";
            case 2: return "C";
            case 3: return "B";
            case 4: return "A";
            case 5: return "S";
        }
        return string.Empty;
    }

    void FixedUpdate()
    {
        // Ticks when the countdown drops below 0.01, then reloads it to one second, so the elapsed
        // seconds rise by one per tick.
        updatetime -= Time.deltaTime;
        if (updatetime < 0.01f)
        {
            updatetime = 1f;
            useTime++;
            SetScore();
        }
    }
}
