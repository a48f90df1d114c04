/*
 * Arena match HUD that shows both fighters' name, level, score, class and rank icons and HP bars.
 * When the static bstartCountdown flag is set, FixedUpdate runs a five-step countdown. At its end
 * the main player's skills and movement are enabled and the begin message is sent. The HP bars and
 * the 300-second match clock then update every step. Show opens the arena bottom window and Hide
 * closes it, and bRefreshData makes SetData re-read both fighters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIArena_Top : UIWindow
{
    bool bInit = false;

    UILabel labTime;
    UILabel labName;
    UILabel labName1;
    UILabel labScore;
    UILabel labScore1;
    UILabel labLvl;
    UILabel labLvl1;
    TweenScale ts;

    UISprite sprOcc;
    UISprite sprOcc1;
    UISprite sprLvl;
    UISprite sprLvl1;
    UISprite sprHp;
    UISprite sprHp1;
    UISprite sprCountdown;

    float countdownTime = 5f;
    float gameTime = 0;
    /// <summary>
    /// Seconds until the next countdown step. It equals exactly 1f only before a step starts
    /// reducing it, which UpdateCountdown uses to detect the countdown's first frame.
    /// </summary>
    float updatetiem = 1f;
    float updatetime1 = 1f;
    bool bstartGame = false;

    /// <summary>
    /// Both flags are read in FixedUpdate, and this class only ever clears them.
    /// </summary>
    public static bool bstartCountdown;
    public static bool bRefreshData;

    /// <summary>
    /// Starts null, so UpdateHP searches for the opponent until it is found.
    /// </summary>
    Player other = null;

	public UIArena_Top(){}

    void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;
        labTime = transform.FindChild("LabelTime").GetComponent<UILabel>();
        ts = transform.FindChild("bg_Countdown").GetComponent<TweenScale>();
        sprCountdown = transform.FindChild("bg_Countdown").GetComponent<UISprite>();
        labName = transform.FindChild("Player/LabelName").GetComponent<UILabel>();
        labScore = transform.FindChild("Player/LabScore").GetComponent<UILabel>();
        labLvl = transform.FindChild("Player/LabLvl").GetComponent<UILabel>();
        sprOcc = transform.FindChild("Player/IconOcc").GetComponent<UISprite>();
        sprLvl = transform.FindChild("Player/IconLvl").GetComponent<UISprite>();
        sprHp = transform.FindChild("Player/hp").GetComponent<UISprite>();
        labName1 = transform.FindChild("Other/LabelName").GetComponent<UILabel>();
        labScore1 = transform.FindChild("Other/LabScore").GetComponent<UILabel>();
        labLvl1 = transform.FindChild("Other/LabLvl").GetComponent<UILabel>();
        sprOcc1 = transform.FindChild("Other/IconOcc").GetComponent<UISprite>();
        sprLvl1 = transform.FindChild("Other/IconLvl").GetComponent<UISprite>();
        sprHp1 = transform.FindChild("Other/hp").GetComponent<UISprite>();
    }

    /// <summary>
    /// Init must come before SetData, which writes to the cached widgets.
    /// </summary>
    public override void Show()
    {
        Init();
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIArena_Bottom);
        UnitySingleton<UIManager>.Instance.CloseAllCommon();
        SetData();
        base.Show();
    }

    public void SetData()
    {
        MSGS2C_NEWARENA_SUFFERINFO sufferInfo = UnitySingleton<DataManager>.Instance.arenaSufferInfo;
        Player MainPlayer = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        // The match clock restarts at 300 seconds, and both HP bars below start full.
        gameTime = 300;
        sprCountdown.spriteName = string.Empty;
        labTime.text = Helper.Instance.SetLastTimeShow((int)gameTime, 2);
        labName.text = MainPlayer.DisName;
        labLvl.text = Helper.SupremeLvDaiLv((uint)MainPlayer.byLevel);
        labScore.text = UnitySingleton<DataManager>.Instance.arenaRankInfo.score.ToString();
        sprHp.fillAmount = 1;
        sprOcc.spriteName = Occupation.GetIcon(MainPlayer.byOccupation);
        sprLvl.spriteName = UnitySingleton<DataManager>.Instance.GetArenaLevelIcon(UnitySingleton<DataManager>.Instance.arenaRankInfo.score, UnitySingleton<DataManager>.Instance.arenaRankInfo.rank);

        labName1.text = sufferInfo.name;
        labScore1.text = sufferInfo.score.ToString();
        labLvl1.text = Helper.SupremeLvDaiLv((uint)sufferInfo.lvl);
        sprHp1.fillAmount = 1;
        sprOcc1.spriteName = Occupation.GetIcon(sufferInfo.occ);
        sprLvl1.spriteName = UnitySingleton<DataManager>.Instance.GetArenaLevelIcon(sufferInfo.score, sufferInfo.rank);
        sufferInfo = null;
        MainPlayer = null;
    }

    public override void Hide()
    {
        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIArena_Bottom);
        base.Hide();
    }

    void UpdateHP()
    {
        // Until the opponent is found, each call scans every player and keeps the last one whose
        // ID differs from the main player's. The opponent's bar starts updating on the next call.
        if (other == null)
        {
            List<Player> list_Player = UnitySingleton<PlayerManager>.Instance.GetAllPlayer();
            for (int i = 0; i < list_Player.Count; i++)
            {
                if (list_Player[i].ID != UnitySingleton<PlayerManager>.Instance.MainPlayerID)
                {
                    other = list_Player[i];
                }
            }
        }
        else
        {
            sprHp1.fillAmount = other.curHpBarValue();
        }
        sprHp.fillAmount = UnitySingleton<PlayerManager>.Instance.MainPlayer.curHpBarValue();
    }

    void UpdateCountdown()
    {
        if (bstartCountdown)
        {
            // This is true only on the first countdown frame, when countdownTime is 5 and
            // updatetiem is untouched. After the first decrement countdownTime is 4, so the first
            // number and the sound coroutine start just once.
            if (countdownTime >= 5f && updatetiem == 1f)
            {
                ShowCountdownTime((int)countdownTime);
                StartCoroutine(PlaySound());
            }
            updatetiem -= Time.deltaTime;
            // Trace: 5 shows three_font, then each second 4 shows two_font, 3 one_font, 2
            // ready_font and 1 go_font. At 0 the match starts.
            if (updatetiem < 0.01f)
            {
                updatetiem = 1f;
                countdownTime--;
                if (countdownTime > 0)
                {
                    ShowCountdownTime((int)countdownTime);
                }
                else
                {
                    // Resetting countdownTime to 5 readies the next countdown. bstartGame lets
                    // FixedUpdate run the HP and clock updates, and the begin message goes out
                    // after skills and movement are enabled.
                    sprCountdown.spriteName = string.Empty;
                    bstartCountdown = false;
                    countdownTime = 5f;
                    bstartGame = true;
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.SetSkill();
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.SetMove();
                    UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NEWARENA_BEGIN>();
                }
            }
        }
    }

    void ShowCountdownTime(int time)
    {
        string spriteName = string.Empty;
        // Values outside 1 to 5 leave the sprite name blank.
        switch (time)
        {
            case 5:
                spriteName = "three_font";
                break;
            case 4:
                spriteName = "two_font";
                break;
            case 3:
                spriteName = "one_font";
                break;
            case 2:
                spriteName = "ready_font";
                break;
            case 1:
                spriteName = "go_font";
                break;
        }
        sprCountdown.spriteName = spriteName;
        sprCountdown.MakePixelPerfect();
        // Restarting the tween replays the scale animation for every number shown.
        ts.ResetToBeginning();
        ts.enabled = true;
    }

    IEnumerator PlaySound()
    {
        // The sound fires about 2.5 seconds after the first number, between the one_font and
        // ready_font steps.
        yield return new WaitForSeconds(2.5f);
        UnitySingleton<SoundManager>.Instance.PlaySoundForce(25);
    }

    void UpdateGameTime()
    {
        // The clock stops once it is below zero: from 0 it still ticks once to -1, then returns on
        // every later call.
        if (gameTime < 0)
        {
            return;
        }
        updatetime1 -= Time.deltaTime;
        if (updatetime1 < 0.01f)
        {
            updatetime1 = 1f;
            gameTime--;
            labTime.text = Helper.Instance.SetLastTimeShow((int)gameTime, 2);
        }
    }

    void FixedUpdate()
    {
        // The countdown runs first, so a match started in this step also gets its first HP and
        // clock update in the same step.
        UpdateCountdown();
        if (bstartGame)
        {
            UpdateHP();
            UpdateGameTime();
        }
        if (bRefreshData)
        {
            SetData();
            bRefreshData = false;
        }
    }
}
