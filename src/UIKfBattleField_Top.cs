/*
 * Drives the top bar of a cross-server arena fight. Show refuses to open outside the arena scene,
 * closes common windows and fills both fighter panels from MyKFBattleFieldInfo.ArenaSufferInfo.
 * The local player is shown in green and the opponent in red, and the two sides swap when the
 * direction is non-zero. Public static flags let code outside the class start the pre-round
 * countdown or ask for a data refresh, and FixedUpdate polls them each step. When the countdown
 * reaches zero, the main player's skills and movement are enabled and the HP and match-time
 * updates begin. Hide resets the shared statics.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIKfBattleField_Top : UIWindow
{
    bool bInit = false;

    //gameobject
    UILabel labTime;
    UILabel labName;
    UILabel labName1;
    UILabel labLvl;
    UILabel labLvl1;
    UISprite sprOcc;
    UISprite sprOcc1;

    UISprite sprHp;
    UISprite sprHp1;

    UISprite sprRound;
    UISprite sprRoundNum;

    TweenScale Roundts;
    TweenScale RoundNumts;

    UILabel labRound;

    GameObject ObjWait;
    UILabel labWait;

    //other
    public static float gameTime = 0f;

    /// <summary>
    /// Seconds in the pre-round countdown; Hide resets it to 5. While it is 5 or more,
    /// ShowCountdownTime runs every step.
    /// </summary>
    public static float countdownTime = 5;
    bool bstartGame = false;
    /// <summary>
    /// Set to true from outside to begin the countdown; cleared when the countdown reaches zero or
    /// on Hide.
    /// </summary>
    public static bool bstartCountdown = false;
    /// <summary>
    /// When true, the next FixedUpdate reruns Init and SetData and then clears it.
    /// </summary>
    public static bool bRefreshData = false;

    float useTime = 1;
    int WaitDownTime = 0;
    bool bStartWait = false;

    /// <summary>
    /// Per-second accumulators for the countdown and the match timer. They drain by Time.deltaTime,
    /// which inside FixedUpdate equals the fixed step.
    /// </summary>
    float updatetiem = 1;
    float updatetime1 = 1;
    /// <summary>
    /// Non-zero puts the opponent in the left panel and the local player in the right one.
    /// </summary>
    int playerDirection = 0;

    /// <summary>
    /// Opponent found by UpdateHP; Hide clears it, so the next fight looks it up again.
    /// </summary>
    Player other = null;

    //func
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labTime = transform.FindChild("LabelTime").GetComponent<UILabel>();

        labName = transform.FindChild("Player/LabelName").GetComponent<UILabel>();
        labLvl = transform.FindChild("Player/LabLvl").GetComponent<UILabel>();
        sprOcc = transform.FindChild("Player/IconOcc").GetComponent<UISprite>();
        sprHp = transform.FindChild("Player/hp").GetComponent<UISprite>();

        labName1 = transform.FindChild("Other/LabelName").GetComponent<UILabel>();
        labLvl1 = transform.FindChild("Other/LabLvl").GetComponent<UILabel>();
        sprOcc1 = transform.FindChild("Other/IconOcc").GetComponent<UISprite>();
        sprHp1 = transform.FindChild("Other/hp").GetComponent<UISprite>();

        ObjWait = transform.FindChild("ObjWait").gameObject;
        labWait = ObjWait.transform.FindChild("labWait").GetComponent<UILabel>();

        sprRound = transform.FindChild("bg_Round").GetComponent<UISprite>();
        sprRoundNum = transform.FindChild("bg_Time").GetComponent<UISprite>();

        Roundts = sprRound.transform.GetComponent<TweenScale>();
        RoundNumts = sprRoundNum.transform.GetComponent<TweenScale>();

        labRound = transform.FindChild("LabelRound").GetComponent<UILabel>();
    }

    public override void Show()
    {
        UIBottom_new.ShowChatBtn = 2;

        Init();

        // Outside the arena scene the window hides itself, which also resets the statics, and
        // base.Show is never reached.
        if(SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
        {
            Hide();
            return;
        }

        UnitySingleton<UIManager>.Instance.CloseAllCommon(false);

        SetData();

        base.Show();
    }

    public void SetData()
    {
        MSGS2C_MSERVERARENA_SUFFERINFO msg = MyKFBattleFieldInfo.ArenaSufferInfo;

        // An empty or null rolename leaves both panels untouched and does not start the waiting
        // counter.
        if (string.IsNullOrEmpty(msg.rolename))
        {
            return;
        }

        playerDirection = msg.direction;

        Player main = UnitySingleton<PlayerManager>.Instance.MainPlayer;

        labTime.text = gameTime == 0 ? string.Empty : MySingleton<Helper>.Instance.SetLastTimeShow((int)gameTime, 2);

        // With direction 0 the left panel shows the main player's name and level in green and the
        // right panel the opponent's in red; any other direction mirrors this.
        labName.text = playerDirection != 0 ? msg.rolename : main.DisName;
        labName.text = playerDirection != 0 ? MyColor.GetColor(labName.text, EMyColor.Red) : MyColor.GetColor(labName.text, EMyColor.Green);
        labLvl.text = playerDirection != 0 ? Helper.SupremeLvDaiLv(msg.level) : Helper.SupremeLvDaiLv((uint)main.byLevel);
        labLvl.text = playerDirection != 0 ? MyColor.GetColor(labLvl.text, EMyColor.Red) : MyColor.GetColor(labLvl.text, EMyColor.Green);
        // Both bars start full; UpdateHP overwrites them once the game starts.
        sprHp.fillAmount = 1;
        sprOcc.spriteName = playerDirection != 0 ? Occupation.GetIcon(msg.occ) : Occupation.GetIcon(main.byOccupation);

        labName1.text = playerDirection != 0 ? main.DisName : msg.rolename;
        labName1.text = playerDirection != 0 ? MyColor.GetColor(labName1.text, EMyColor.Green) : MyColor.GetColor(labName1.text, EMyColor.Red);

        labLvl1.text = playerDirection != 0 ? Helper.SupremeLvDaiLv((uint)main.byLevel) : Helper.SupremeLvDaiLv(msg.level);
        labLvl1.text = playerDirection != 0 ? MyColor.GetColor(labLvl1.text, EMyColor.Green) : MyColor.GetColor(labLvl1.text, EMyColor.Red);
        sprHp1.fillAmount = 1;
        sprOcc1.spriteName = playerDirection != 0 ? Occupation.GetIcon(main.byOccupation) : Occupation.GetIcon(msg.occ);

        sprRound.spriteName = string.Empty;
        sprRoundNum.spriteName = string.Empty;

        // Until the countdown begins, a waiting counter starts at 1 and goes up once per second in
        // FixedUpdate.
        if (!bstartCountdown)
        {
            WaitDownTime = 1;
            labWait.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532053), WaitDownTime);
            useTime = 1;
            bStartWait = true;
            ObjWait.SetActive(true);
        }
        else
        {
            ObjWait.SetActive(false);
        }

        msg = null;
        main = null;
    }

    public override void Hide()
    {
        // The public statics are reset too, so a later Show starts with no game time and a fresh
        // 5-second countdown.
        gameTime = 0;
        countdownTime = 5;
        bstartGame = false;
        bstartCountdown = false;
        bRefreshData = false;
        bStartWait = false;
        useTime = 1;
        WaitDownTime = 0;
        other = null;

        UIBottom_new.ShowChatBtn = 2;

        base.Hide();
    }

    void UpdateHP()
    { 
        // other starts as null, so the lookup branch runs until a second player is found;
        // until then the slot that shows the opponent keeps its current value.
        if(other == null)
        {
            // Keeps the last player in the list whose ID differs from the main player's.
            List<Player> list = UnitySingleton<PlayerManager>.Instance.GetAllPlayer();
            for (int i = 0; i < list.Count; i++ )
            {
                if(list[i].ID != UnitySingleton<PlayerManager>.Instance.MainPlayerID)
                {
                    other = list[i];
                }
            }
        }
        else
        {
            // The right bar shows the main player's health when direction is non-zero, otherwise
            // the opponent's.
            sprHp1.fillAmount = playerDirection != 0 ? UnitySingleton<PlayerManager>.Instance.MainPlayer.curHpBarValue() : other.curHpBarValue();
        }

        // The left bar follows the opponent when direction is non-zero and keeps its value until
        // one is found; otherwise it follows the main player.
        sprHp.fillAmount = playerDirection != 0 ? (other != null ? other.curHpBarValue() : sprHp.fillAmount) : UnitySingleton<PlayerManager>.Instance.MainPlayer.curHpBarValue();
    }

    void UpdateCountdown()
    {
        if (bstartCountdown)
        {
            // While the value is still 5, the round title is refreshed every step until the first
            // second passes.
            if (countdownTime >= 5)
            {
                ShowCountdownTime((int)countdownTime);
            }
            updatetiem -= Time.deltaTime;
            if (updatetiem < 0.01f)
            {
                updatetiem = 1;
                // Starting from 5, the ticks show 4, 3, 2 and 1, and the round sprites animate at
                // 2 and at 1. Reaching 0 clears the sprites and starts the game.
                countdownTime--;
                if (countdownTime > 0)
                {
                    ShowCountdownTime((int)countdownTime);
                }
                else
                {
                    sprRound.spriteName = string.Empty;
                    sprRoundNum.spriteName = string.Empty;
                    bstartCountdown = false;
                    bstartGame = true;
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.SetSkill();
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.SetMove();
                }
            }
        }
    }

    /// <summary>
    /// After 0.2 seconds, shows the match-number sprite for CurrMatchNum 1 to 3, or an empty one
    /// otherwise, and replays its scale tween.
    /// </summary>
    IEnumerator FlyWait()
    {
        yield return new WaitForSeconds(0.2f);
        string st = string.Empty;

        switch (MyKFBattleFieldInfo.CurrMatchNum)
        { 
            case 3:
                st = "three_font";
                break;
            case 2:
                st = "two_font";
                break;
            case 1:
                st = "one_font";
                break;
        }
        sprRoundNum.spriteName = st;
        sprRoundNum.MakePixelPerfect();
        RoundNumts.ResetToBeginning();
        RoundNumts.enabled = true;
    }

    void ShowCountdownTime(int time)
    {
        string st = string.Empty;

        // Any countdown display ends the waiting counter.
        ObjWait.SetActive(false);
        bStartWait = false;

        switch (MyKFBattleFieldInfo.CurrMatchNum)
        { 
            case 1:
                st = UnitySingleton<DataManager>.Instance.GetString(532039);
                break;
            case 2:
                st = UnitySingleton<DataManager>.Instance.GetString(532040);
                break;
            case 3:
                st = UnitySingleton<DataManager>.Instance.GetString(532041);
                break;
        }
        labRound.text = st;

        // Only the counts 2 and 1 replay the round sprite tween and schedule FlyWait.
        if(time <= 2)
        {
            sprRound.spriteName = "round_font";
            sprRound.MakePixelPerfect();
            Roundts.ResetToBeginning();
            Roundts.enabled = true;
            // Started on the App singleton rather than on this component, so the coroutine runs on
            // that object.
            UnitySingleton<App>.Instance.StartCoroutine(FlyWait());
        }
    }

    void UpdateGameTime()
    {
        // The timer stops once it is below zero, and it only moves while bstartGame is set.
        if(gameTime < 0)
        {
            return;
        }
         updatetime1 -= Time.deltaTime;
         if(updatetime1<0.01f)
         {
             updatetime1 = 1;
             gameTime--;
             labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow((int)gameTime, 2);
         }  
    }

    void FixedUpdate()
    {
        // The countdown runs first and may set bstartGame, so HP and game time can start in the
        // same step in which it ends.
        UpdateCountdown();

        if (bstartGame)
        {
            UpdateHP();
            UpdateGameTime();
        }

        if (bRefreshData)
        {
            UIBottom_new.ShowChatBtn = 2;
            Init();
            SetData();
            bRefreshData = false;
        }

        if(bStartWait)
        {
            useTime -= Time.fixedDeltaTime;
            if(useTime <= 0.01f)
            {
                WaitDownTime++;
                useTime = 1;
                labWait.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532053), WaitDownTime);
                // The waiting counter stops at 15 even if the countdown never starts. Starting
                // from 1, it hides after 14 ticks.
                if(WaitDownTime >= 15)
                {
                    ObjWait.SetActive(false);
                    bStartWait = false;
                }
            }
        }
    }

}
