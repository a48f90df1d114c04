/*
 * Runs a gold-island status panel with three parts: a play count coloured against its maximum,
 * three player values that count up when they grow, and a countdown with a slider. Show calls
 * Init, then UpdateData, whose first call only records the baseline values, then SetData and
 * UpdateTime. FixedUpdate ticks the countdown about once a second and calls UpdateData whenever
 * the static bRefresh flag is set. While bGo is on, FixedUpdate also drives ShowChange, which
 * animates from the baseline to the new values over about one second and then stores them as the
 * new baseline.
 */
using UnityEngine;

public class UIGoldIsland : UIWindow
{
    bool bInit;
    UILabel labExp;
    UILabel labGold;
    UILabel labLiLian;
    UILabel labExp_;
    UILabel labGold_;
    UILabel labLiLian_;
    UILabel labCount;
    UILabel labVip;
    UILabel labTime;
    UISlider sliTime;
    Transform sprBtnOut;
    GameObject btnVIP;
    bool nowIsOutUI;
    TweenPosition tp;
    /// <summary>
    /// Remaining seconds, seeded from Global.LifeTime in Show and lowered by one per tick in
    /// FixedUpdate.
    /// </summary>
    float roomTime;
    /// <summary>
    /// Animation progress running from 1 down to 0; ShowChange shows the fraction 1 - goTime of
    /// each gain.
    /// </summary>
    float goTime = 1f;
    /// <summary>
    /// Countdown to the next one-second timer tick.
    /// </summary>
    float updatetime = 1f;
    /// <summary>
    /// False until UpdateData has captured the first baseline values.
    /// </summary>
    bool InitData;
    bool bGo;
    /// <summary>
    /// Baseline values shown before an increase; they are replaced only when an animation finishes.
    /// </summary>
    int preExp;
    int preGold;
    int preLiLian;
    /// <summary>
    /// Gains over the baseline that are still being animated; zero means nothing is pending for
    /// that value.
    /// </summary>
    int addExp;
    int addGold;
    int addLiLian;
    /// <summary>
    /// Public static flag; when it is set, the next FixedUpdate clears it and rereads the player
    /// values.
    /// </summary>
    static public bool bRefresh;
    void Init()
    {
        // Child lookups run once; later Show calls reuse the cached components.
        if (bInit)
        {
            return;
        }
        bInit = true;
        labExp = transform.FindChild("Lab_Exp").GetComponent<UILabel>();
        labGold = transform.FindChild("Lab_Gold").GetComponent<UILabel>();
        labLiLian = transform.FindChild("Lab_LiLian").GetComponent<UILabel>();
        labExp_ = transform.FindChild("Lab_Exp_").GetComponent<UILabel>();
        labGold_ = transform.FindChild("Lab_Gold_").GetComponent<UILabel>();
        labLiLian_ = transform.FindChild("Lab_LiLian_").GetComponent<UILabel>();
        labCount = transform.FindChild("Lab_Count").GetComponent<UILabel>();
        labVip = transform.FindChild("Lab_VIP").GetComponent<UILabel>();
        labTime = transform.FindChild("Lab_Time").GetComponent<UILabel>();
        sprBtnOut = transform.FindChild("Btn_Scale/Sprite");
        btnVIP = transform.FindChild("Btn_VIP").gameObject;
        sliTime = transform.FindChild("SliderTime").GetComponent<UISlider>();
        tp = GetComponent<TweenPosition>();
    }
    public override void Show()
    {
        Init();
        roomTime = Global.LifeTime;
        if (MyVip.VipRealLV == 0)
        {
            labVip.text = UnitySingleton<DataManager>.Instance.GetString(150686);
        }
        else
        {
            labVip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150687), MyVip.vipLV);
        }
        // When function 18 is unavailable, the VIP button is hidden and the label is cleared,
        // overriding the text set above.
        if (!DataManager.AppConfig.FunctionCanUse(18))
        {
            btnVIP.SetActive(false);
            labVip.text = string.Empty;
        }
        UpdateData();
        SetData();
        UpdateTime();
        base.Show();
    }
    void UpdateData()
    {
        GoldIslandConfig goldIslandInfo = UnitySingleton<DataManager>.Instance.miscConfig.goldIslandInfo;
        if (goldIslandInfo == null)
        {
            return;
        }
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        int count = player.GetIntData(goldIslandInfo.scriptCount);
        int maxCount = 0;
        maxCount = goldIslandInfo.MaxCount;
            string str = count + "/" + maxCount;
        // Red once the count reaches or exceeds the maximum, e.g. 3/3; green below it, e.g. 2/3.
        labCount.text = count >= maxCount ? MyColor.GetColor(str, EMyColor.Red) : MyColor.GetColor(str, EMyColor.Green);
        // The first call only records the baseline and starts no animation.
        if (!InitData)
        {
            preExp = player.GetIntData(goldIslandInfo.scriptExp);
            preGold = player.GetIntData(goldIslandInfo.scriptGold);
            preLiLian = player.GetIntData(goldIslandInfo.scriptLiLian);
            InitData = true;
            return;
        }
        // Deltas are measured from the baseline, so a second refresh during an animation yields
        // the total gain since the last finished animation.
        if (preExp != player.GetIntData(goldIslandInfo.scriptExp))
        {
            addExp = player.GetIntData(goldIslandInfo.scriptExp) - preExp;
        }
        if (preGold != player.GetIntData(goldIslandInfo.scriptGold))
        {
            addGold = player.GetIntData(goldIslandInfo.scriptGold) - preGold;
        }
        if (preLiLian != player.GetIntData(goldIslandInfo.scriptLiLian))
        {
            addLiLian = player.GetIntData(goldIslandInfo.scriptLiLian) - preLiLian;
        }
        goldIslandInfo = null;
        player = null;
        if (addExp != 0)
        {
            labExp_.text = "+" + addExp;
        }
        if (addGold != 0)
        {
            labGold_.text = "+" + addGold;
        }
        if (addLiLian != 0)
        {
            labLiLian_.text = "+" + addLiLian;
        }
        // The animation restarts even when no value changed; in that case ShowChange simply ends
        // it on completion.
        goTime = 1f;
        bGo = true;
    }
    void ShowChange(bool end)
    {
        if (!end)
        {
            if (addExp != 0)
            {
                // E.g. preExp 100, addExp 50 and goTime 0.4 show 100 + (int)(50 * 0.6) = 130.
                labExp.text = (preExp + (int)(addExp * (1 - goTime))).ToString();
            }
            if (addGold != 0)
            {
                labGold.text = (preGold + (int)(addGold * (1 - goTime))).ToString();
            }
            if (addLiLian != 0)
            {
                labLiLian.text = (preLiLian + (int)(addLiLian * (1 - goTime))).ToString();
            }
        }
        else
        {
            if (addExp != 0)
            {
                // At the end the current player value is reread rather than computed, so it
                // becomes the new baseline, and the gain label is cleared.
                preExp = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<DataManager>.Instance.miscConfig.goldIslandInfo.scriptExp);
                labExp.text = preExp.ToString();
                labExp_.text = string.Empty;
                addExp = 0;
            }
            if (addGold != 0)
            {
                preGold = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<DataManager>.Instance.miscConfig.goldIslandInfo.scriptGold);
                labGold.text = preGold.ToString();
                labGold_.text = string.Empty;
                addGold = 0;
            }
            if (addLiLian != 0)
            {
                preLiLian = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<DataManager>.Instance.miscConfig.goldIslandInfo.scriptLiLian);
                labLiLian.text = preLiLian.ToString();
                labLiLian_.text = string.Empty;
                addLiLian = 0;
            }
            bGo = false;
        }
    }
    void SetData()
    {
        labGold.text = preGold.ToString();
        labExp.text = preExp.ToString();
        labLiLian.text = preLiLian.ToString();
        labGold_.text = string.Empty;
        labExp_.text = string.Empty;
        labLiLian_.text = string.Empty;
    }
    void UpdateTime()
    {
        // Fraction of time left, e.g. 300 of 600 seconds gives 0.5.
        sliTime.value = (roomTime / UnitySingleton<DataManager>.Instance.miscConfig.goldIslandInfo.totalTime);
        labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow((int)roomTime, 2);
    }
    void MoveUI()
    {
        // Starting from the current position lets a click mid-slide reverse from wherever the
        // panel is.
        tp.from = transform.localPosition;
        if (nowIsOutUI)
        {
            tp.to = new Vector3(0, 0, 0);
            sprBtnOut.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        else
        {
            // Slides the panel 350 units left and turns the button sprite by 180 degrees.
            tp.to = new Vector3(-350, 0, 0);
            sprBtnOut.localRotation = Quaternion.Euler(new Vector3(0, 0, -180));
        }
        
        // Rewinding before enabling makes the tween play again from the new from position.
        tp.ResetToBeginning();
        tp.enabled = true;
        nowIsOutUI = !nowIsOutUI;
    }
    public void _OnClick(string name)
    {
        // Unknown button names are ignored.
        switch (name)
        {
            case "Btn_Scale":
                MoveUI();
                break;
            case "Btn_VIP":
                // wantOpenUI is set before Open, so the value is already in place when the
                // recharge window opens.
                UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.VIP;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRechargeSystem);
                break;
            case "Btn_Help":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIGoldIslandHelp);
                break;
        }
    }
	void FixedUpdate ()
    {
        updatetime -= Time.deltaTime;
        if (updatetime < 0.01f)
        {
            updatetime = 1f;
            --roomTime;
            UpdateTime();
        }
        if (bRefresh)
        {
            bRefresh = false;
            UpdateData();
        }
        if (bGo)
        {
            goTime -= Time.fixedDeltaTime;
            // Passes end = true once progress drops under 0.01, which finalises the values and
            // stops the animation.
            ShowChange(goTime < 0.01f);
        }
	}
}
