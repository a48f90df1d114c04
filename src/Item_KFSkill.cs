/*
 * Drives a skill button whose cooldown state is static and so shared by every instance: bCoolDown,
 * useTime and bRefrshNum are public, and nothing in this file sets bCoolDown to false or sets
 * useTime, so a cooldown starts only when other code does so. While bCoolDown is false,
 * FixedUpdate counts useTime down, draws the remaining fraction on a fill sprite and the integer
 * part plus one on a label, and sets bCoolDown back to true once useTime reaches 0.01 or below.
 * Show reads the sprite and cooldown length from TradeManager and calls ShowConst to price the
 * skill. SendUseSkill checks the cooldown, the attack flag, a usable index and the player's
 * currency before _SendMSG sends the request.
 */
using UnityEngine;


public class Item_KFSkill : MonoBehaviour 
{
    bool bInit;
    UISprite skillSlider;
    ParticleSystem objCDEffect;
    GameObject Take;
    UILabel labCost;
    int cost = 0;
    UISprite bgIcon;

    /// <summary>
    /// Only the first active instance whose FixedUpdate sees this flag calls ShowConst, because it
    /// clears the flag at once.
    /// </summary>
    public static bool bRefrshNum = false;
    /// <summary>
    /// True means ready; while false, SendUseSkill shows a tip and sends nothing.
    /// </summary>
    public static bool bCoolDown = false; 
    /// <summary>
    /// Remaining seconds, reduced by Time.deltaTime on each FixedUpdate while the cooldown runs.
    /// </summary>
    public static float useTime = 0;
    /// <summary>
    /// Full cooldown length, used as the divisor for the fill; it stays 1 until Show reads the
    /// configured CoolTime.
    /// </summary>
    float CoolDownTime = 1;
    int nowShowCDTime = 0;
    UILabel labCDTime;

    void Init()
    {
        if (bInit) return;
        bInit = true;
        skillSlider = transform.FindChild("Foreground").GetComponent<UISprite>();
        objCDEffect = transform.FindChild("CD_effect").GetComponent<ParticleSystem>();
        Take = transform.FindChild("Take").gameObject;
        labCost = Take.transform.FindChild("Lab").GetComponent<UILabel>();
        labCDTime = transform.FindChild("Lab_CD").GetComponent<UILabel>();

        bgIcon = transform.FindChild("bg2").GetComponent<UISprite>();

        skillSlider.fillAmount = 0;
        // Because bCoolDown is static, the first Init of any instance ends a cooldown that is
        // running for all of them.
        bCoolDown = true;
        labCDTime.text = string.Empty;
        nowShowCDTime = 0;
    }

    public void Show()
    {
        Init();

        // Any nonzero attack flag selects the first sprite; only 0 selects the second.
        bgIcon.spriteName = UnitySingleton<TradeManager>.Instance.MyKFZAttackFlag != 0 ? "Skill_00075" : "Skill_00082";
        
        CoolDownTime = 1.0f * UnitySingleton<TradeManager>.Instance.tradeLeague.TradeLeaSkillInfo.CoolTime;

        ShowConst();

        gameObject.SetActive(true);
    }
    
    public void ShowConst()
    {
        Init();

        cost = UnitySingleton<TradeManager>.Instance.GetLeaSkillCostByNum();

        // Hides the cost display when the cost is 0 or negative.
        Take.SetActive((cost > 0)); ;

        // Red only when the cost exceeds both balances: with cost 50, 30 coupons and 60 gems it
        // stays white, because either currency is enough.
        labCost.text = (long)(ulong)GameCurrency.Coupons < cost && (long)(ulong)GameCurrency.Gem < cost ? MyColor.GetColor(cost.ToString(), EMyColor.Red) : MyColor.GetColor(cost.ToString(), EMyColor.White);
    }

    void UpdateCool()
    {
        if (!bInit)
            Init();

        useTime -= Time.deltaTime;

        if (skillSlider == null)
        {
            return;
        }

        // With CoolDownTime 10 and useTime 4 the fill is 0.4; a length of 0.01 or less shows a
        // full bar instead of dividing by a near-zero value.
        skillSlider.fillAmount = CoolDownTime <= 0.01f ? 1 : useTime / CoolDownTime;

        // The label is rewritten only when the shown number changes: useTime 3.7 shows 4, and it
        // switches to 3 once useTime drops below 3.
        if (nowShowCDTime != (int)useTime+1)
        {
            nowShowCDTime = (int)useTime + 1;
            labCDTime.text = nowShowCDTime.ToString();
        }

        // Once bCoolDown is true, FixedUpdate stops calling UpdateCool, so this reset and the
        // effect run once per cooldown.
        if (useTime <= 0.01f)
        {
            skillSlider.fillAmount = 0;
            bCoolDown = true;
            labCDTime.text = string.Empty;
            nowShowCDTime = 0;
            objCDEffect.Play(true);
        }
    }

    void FixedUpdate()
    {
        if (!bCoolDown)
            UpdateCool();
        if (bRefrshNum)
        {
            bRefrshNum = false;
            ShowConst();
        }
    }

    public void SendUseSkill()
    {
        if (!bCoolDown)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532417));
            return;
        }

        // With attack flag 1, index 0 is sent; otherwise the value from GetKFQuestCanUse is sent,
        // and a 0 from it shows a tip instead. A positive cost also needs Coupons or Gem to reach
        // the cost, else the gem shortage tip is shown.
        int myATKFlag = UnitySingleton<TradeManager>.Instance.MyKFZAttackFlag;
        int gemNum = UnitySingleton<TradeManager>.Instance.GetKFQuestCanUse();
        if (cost > 0)
        {
            if (myATKFlag == 1)
            {
                if ((long)(ulong)GameCurrency.Coupons >= cost || (long)(ulong)GameCurrency.Gem >= cost)
                {
                    _SendMSG(0);
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM));
                }
            }
            else
            {
                if (gemNum == 0)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532416));
                }
                else
                {
                    if ((long)(ulong)GameCurrency.Coupons >= cost || (long)(ulong)GameCurrency.Gem >= cost)
                    {
                        _SendMSG(gemNum);
                    }
                    else
                    {
                        UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM));
                    }
                }
            }
        }
        else
        {
            if (myATKFlag == 1)
            {
                _SendMSG(0);
            }
            else
            {
                if (gemNum == 0)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532416));
                }
                else
                {
                    _SendMSG(gemNum);
                }
            }
        }
    }

    void _SendMSG(int index)
    {
        MSGC2S_LEAGUE_WAR_MOVE_USE_SKILL msg = new MSGC2S_LEAGUE_WAR_MOVE_USE_SKILL();
        // The index is carried in the nNPCID field.
        msg.nNPCID = (uint)index;
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAGUE_WAR_MOVE_USE_SKILL>(msg);
    }

    
    public void Hide()
    {
        Init();

        // Resetting the shared flag here means hiding any instance ends the cooldown for every
        // instance.
        skillSlider.fillAmount = 0;
        bCoolDown = true;
        labCDTime.text = string.Empty;
        nowShowCDTime = 0;
        
        gameObject.SetActive(false);
    }


}
