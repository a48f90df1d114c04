/*
 * Shows a one-line banner at the top in two modes. SetData(str) shows fixed text that hides itself
 * after three one-second steps. SetData(str, lastTime) treats str as a format string and rewrites
 * it each second with the count left. FixedUpdate drives both modes through a one-second counter.
 * In countdown mode, the ThousandTowerWait special type acts when its count runs out: it replaces
 * the text with a fixed string, sends a begin-fight message and stays visible one more second.
 */
using UnityEngine;

public class UI_TopTip : UIWindow
{
    private UILabel labTip;
    private bool bInit;

    private float TimeShow;
    private string showLab = string.Empty;
    private int DisTime = 3;
    private float useTime = 1;
    private int tipType = -1;
    private TopTipSpecialType specialType;

    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labTip = transform.FindChild("Top_Label").GetComponent<UILabel>();
    }

    public void SetData(string str)
    {
        InitComponent();
        gameObject.SetActive(true);
        useTime = 1;
        DisTime = 3;
        tipType = 0;
        labTip.text = str;
    }

    public void SetData(string str, int lastTime, TopTipSpecialType type)
    {
        // specialType is set after the call, because that overload resets it to NULL.
        SetData(str, lastTime);
        specialType = type;
    }

    public void SetData(string str, int lastTime)
    {
        InitComponent();
        gameObject.SetActive(true);
        showLab = str;
        specialType = TopTipSpecialType.NULL;
        tipType = 1;
        DisTime = lastTime;
        labTip.text = string.Format(showLab, DisTime);
    }

    public override void Hide()
    {
        base.Hide();
        gameObject.SetActive(false);
    }

    //更新当前的时间
    private void UpdateTipDis()
    {
        // Example: DisTime 3 goes 2, 1, then 0, and the banner hides after about three seconds.
        DisTime--;
        if (DisTime < 1) //时间差不多等于0
        {
            gameObject.SetActive(false);
        }
    }

    //更新当前的时间
    private void UpdateTimeTip()
    {
        // Example: lastTime 5 shows 5, then 4 down to 1. At 0 the default case hides the banner,
        // and the text is still written with 0.
        DisTime--;
        if (DisTime < 1) //时间差不多等于0
        {
            switch (specialType)
            {
                case TopTipSpecialType.ThousandTowerWait:
                    {
                        // Puts DisTime back to 1 and clears the special type, so the next step
                        // takes it to 0 and the default case hides the banner.
                        DisTime++;
                        specialType = TopTipSpecialType.NULL;
                        labTip.text = DataManager.Instance.GetString(100337);
                        MSGC2S_THOUSAND_BEGINFIGHT Msg = new MSGC2S_THOUSAND_BEGINFIGHT();
                        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(Msg));
                    }
                    return;
                default:
                    gameObject.SetActive(false);
                    break;
            }
        }
        labTip.text = string.Format(showLab, DisTime);
    }

    /// <summary>
    /// Runs only while the object is active, so hiding the banner also stops its countdown.
    /// </summary>
    private void FixedUpdate()
    {
        //更新当前的时间
        useTime -= Time.deltaTime;
        if (useTime <= 0.01f) //时间差不多等于0
        {
            useTime = 1;

            switch (tipType)
            {
                case 0: //停顿消失
                    UpdateTipDis();
                    break;
                case 1:
                    UpdateTimeTip();
                    break;
                default:
                    break;
            }
        }
    }
}
