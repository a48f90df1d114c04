/*
 * Shows one scheduled activity as a list row: its name, how many times the player has done it
 * against the cap, a state line, a start or end countdown, and a go button. SetData fills the row
 * and can request a server variable named by the activity's DeathScript; SetActiveEnd later marks
 * the row finished when it gets that same name. Both call _CheckTheTime, which sets SYTime and the
 * labels from server time and either starts the countdown or hides the row. FixedUpdate then
 * counts SYTime down once a second until it drops below zero.
 */
using UnityEngine;

public class Item_ActiveYuGao : MonoBehaviour
{
    bool bInit = false;
    private UILabel labName;
    private UILabel labDoNum;
    private UILabel labState;

    private ActiveInfo activeInfo;
    //剩余时间倒计时
    private UILabel labStateTime;
    private string strTimeTip = string.Empty;
    private bool bTimeGo = false;
    private UILabel labBtn;
    private UISprite sprBtn;
    /// <summary>
    /// Seconds left on the countdown: time until the start before the activity opens, time until
    /// the end while it runs.
    /// </summary>
    private int SYTime;
    /// <summary>
    /// Carries the part of a second used by FixedUpdate. It is reset to 1 whenever the time is
    /// re-checked, so a fresh countdown does not tick early.
    /// </summary>
    private float calculateTime = 1.0f;

    /// <summary>
    /// True once the player has reached the cap or SetActiveEnd has matched this activity. It picks
    /// the grey button, red text and the finished-state strings.
    /// </summary>
    private bool IsDoMax = false;
    /// <summary>
    /// Looks up the child labels and the button sprite once. SetData calls it first, so the fields
    /// are ready before any other method uses them.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labStateTime = transform.FindChild("LabStateTime").GetComponent<UILabel>();
        labState = transform.FindChild("LabState").GetComponent<UILabel>();
        labDoNum = transform.FindChild("LabDoNum").GetComponent<UILabel>();
        labBtn = transform.FindChild("Btn_Go/LabBtnT").GetComponent<UILabel>();
        sprBtn = transform.FindChild("Btn_Go/bg").GetComponent<UISprite>();
    }

    public void SetData(ActiveInfo act)
    {
        InitComponent();
        // Cleared on every SetData because the row object is reused, and a finished state left
        // from earlier data would otherwise remain.
        IsDoMax = false;
        this.gameObject.SetActive(true);
        activeInfo = act;
        labName.text = UnitySingleton<DataManager>.Instance.GetString(act.NameIndex);
        if (act.MaxCount > 0)
        {
            // The done count is player int data keyed by act.Script. For example, 2 done with a
            // cap of 3 shows "2/3" with a yellow button, and 3 of 3 greys the button.
            int donum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(act.Script);
            int maxNum = UnitySingleton<ActiveManager>.Instance.GetActiveMaxCount(act.ID);
            labDoNum.text = donum.ToString() + "/" + maxNum.ToString();
            // Only exact equality counts as finished. A count above the cap leaves IsDoMax false.
            IsDoMax = donum == maxNum ? true : false;
            Helper.SetBtnSprite(sprBtn, IsDoMax ? EBTN_TYPE.BTN_GREY : EBTN_TYPE.BTN_YELLOW);
        }
        else
        {
            // An activity with no cap gets a green button and an empty count label.
            Helper.SetBtnSprite(sprBtn, EBTN_TYPE.BTN_GREEN);
            labDoNum.text = string.Empty;
        }
        // SetActiveEnd acts on a variable name equal to this DeathScript, so the request is sent
        // only when the activity has one.
        if (!string.IsNullOrEmpty(act.DeathScript))
        {
            //发送指令
            SendQuestCountry(act.DeathScript);
        } 
        // Stops any countdown from the previous data before the time check decides whether to
        // start a new one.
        bTimeGo = false;
        strTimeTip = string.Empty;
        _CheckTheTime(act.nextActiveTime, act.LastTime);
    }

    /// <summary>
    /// Sends the country-variable request with the given name. The clientparam value is passed
    /// through as it stands.
    /// </summary>
    void SendQuestCountry(string varName)
    {
        MSGC2S_COUNTRY_GETVAR Msg = new MSGC2S_COUNTRY_GETVAR();
        Msg.clientparam = 134;
        Msg.szVarName = varName;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(Msg));
    }
    /// <summary>
    /// Does nothing until SetData has stored an activity. If the name matches, the row switches to
    /// the finished look, and the time check rewrites the state and button text with the finished
    /// strings.
    /// </summary>
    public void SetActiveEnd(string strDeath)
    {
        if (activeInfo == null)
        {
            return;
        }

        if (activeInfo.DeathScript.Equals(strDeath))
        {
            IsDoMax = true;
            Helper.SetBtnSprite(sprBtn, EBTN_TYPE.BTN_GREY);
            _CheckTheTime(activeInfo.nextActiveTime, activeInfo.LastTime);
        }
    }

    /// <summary>
    /// Tells "not started" from "running" by how many seconds have passed since actTime, and sets
    /// SYTime, the colours, the button and the labels for that case. An activity that has already
    /// ended hides the row and leaves bTimeGo false.
    /// </summary>
    private void _CheckTheTime(System.DateTime actTime,int actLastTime)
    {
        calculateTime = 1.0f;   //倒计时 1 秒 重置
        //活动还没开始 活动未结束
        int _time = (int)(Helper.GetServerUTCTime() - actTime).TotalSeconds;
        if (_time < 0)//内容未开始 倒计时尾未开始
        {
            SYTime = Mathf.Abs(_time);
            labBtn.text =UnitySingleton<DataManager>.Instance.GetString(101425);
            strTimeTip = UnitySingleton<DataManager>.Instance.GetString(100235);
            Helper.SetBtnSprite(sprBtn, EBTN_TYPE.BTN_GREY);
            labStateTime.text = strTimeTip + MySingleton<Helper>.Instance.SetLastTimeShow(SYTime);
            labState.text = UnitySingleton<DataManager>.Instance.GetString(100524);
            SetLabColor(Color.white);
            bTimeGo = true;
        }
        else//处理结束没
        {
            // Remaining run time equals the length minus the elapsed time. For example,
            // actLastTime 3600 with 600 seconds elapsed leaves 3000, and -1 or less means it is
            // over.
            SYTime = actLastTime - Mathf.Abs(_time);    //显示的时间为开启时间 减 结束时间
            if (SYTime < 0)//活动已结束
            {
                // The row is only deactivated. SetData shows it again on the next call.
                Hide();
                return;
            }
            else//文字内容显示
            {
                strTimeTip = UnitySingleton<DataManager>.Instance.GetString(100234);
                labStateTime.text = strTimeTip + MySingleton<Helper>.Instance.SetLastTimeShow(SYTime);
                SetLabColor(!IsDoMax ? Color.green : Color.red);
                Helper.SetBtnSprite(sprBtn, IsDoMax ? EBTN_TYPE.BTN_GREY : EBTN_TYPE.BTN_YELLOW);
                //偷个懒 不写动态了 目前只有一个文字
                labState.text = IsDoMax ? UnitySingleton<DataManager>.Instance.GetString(activeInfo.ActiveEndStr) : UnitySingleton<DataManager>.Instance.GetString(100525);
                labBtn.text = !IsDoMax ? UnitySingleton<DataManager>.Instance.GetString(100224) : UnitySingleton<DataManager>.Instance.GetString(101424);              
                bTimeGo = true;
            }
        }
    }

    void SetLabColor(Color color)
    {
        labState.color = color;
        labName.color = color;
        labStateTime.color = color;
        labDoNum.color = color;
    }
    /// <summary>
    /// Takes one second off SYTime each time about a second has built up. When SYTime falls below
    /// zero the ticker stops. The labels keep their last state until SetData or SetActiveEnd runs
    /// again.
    /// </summary>
    void FixedUpdate()
    {
        if (bTimeGo)//倒计时走
        {
            calculateTime -= Time.deltaTime;
            if (calculateTime <= 0.01f)
            {
                SYTime--;
                if (SYTime < 0)
                {
                    bTimeGo = false;
                    return;
                }
                labStateTime.text = strTimeTip + MySingleton<Helper>.Instance.SetLastTimeShow(SYTime);
                calculateTime = 1.0f;
            }
        }
    }

    /// <summary>
    /// Runs the activity's go action and, if it returns true, sets the static CloseMe flag on
    /// UIActiveYuGao.
    /// </summary>
    public void GoWay()
    {
        if (activeInfo != null)
        {
            if (null != activeInfo.goWay)
            {
                if (activeInfo.goWay.GoWay(0, null))
                {
                    UIActiveYuGao.CloseMe = true;
                }
            }
            
        }
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
