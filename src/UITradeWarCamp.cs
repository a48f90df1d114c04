/*
 * Runs a camp-choice panel with a ten-second countdown. Show resets the timer and the choice, and
 * puts a buff text on the red or blue label according to TradeManager's camp info. SelectRed and
 * SelectBlue record the choice and move the highlight frame under the chosen button. SendMySelect
 * needs a choice to have been made. Hide sends whatever is currently chosen, and FixedUpdate calls
 * Hide when the countdown reaches zero. So an unanswered panel still sends a selection, with value
 * 0.
 */
using UnityEngine;

/// <summary>
/// 运送对抗阵营选择
/// </summary>
public class UITradeWarCamp : MonoBehaviour 
{
    private UILabel                 labBuffRed;                  // 红槽描述
    private UILabel                 labBuffBlue;                 // 蓝槽描述
    private UILabel                 labTime;                     // 倒计时描述
    private Transform               tranCheck;                   // 选择框
    private Transform               tranBlue;                    // 蓝色按钮
    private Transform               tranRed;                     // 红色按钮


    private int curSelect = 1;          // 当前选择 1 red 2 blue
    private int AutoTime = 10;          // 倒计时
    /// <summary>
    /// Counts down from one second; each time it falls to about zero, one second is taken from
    /// AutoTime.
    /// </summary>
    private float useTime = 1f;         // 参考时间
    private bool bTimeGo;               // 读秒
    private bool bInit;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        labBuffBlue       = transform.FindChild("LabBuff_B").GetComponent<UILabel>();
        labBuffRed        = transform.FindChild("LabBuff_R").GetComponent<UILabel>();
        labTime           = transform.FindChild("LabAutoTime").GetComponent<UILabel>();
        tranBlue          = transform.FindChild("Btn_Blue");
        tranRed           = transform.FindChild("Btn_Red");
        tranCheck         = transform.FindChild("TranSelect");
    }

    public void Show()
    {
        InitComponent();
        AutoTime = 10;
        useTime = 1f;
        gameObject.SetActive(true);
        // 0 means no choice yet, so the initializer value 1 matters only before the first Show.
        curSelect = 0;
        labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100527), AutoTime);
        tranCheck.gameObject.SetActive(false);
        // Both labels start with text 150459. nGainCamp 1 then puts the buff on red, and 2 puts it
        // on blue; any other value leaves both labels unchanged.
        labBuffBlue.text = labBuffRed.text = UnitySingleton<DataManager>.Instance.GetString(150459);
        if(UnitySingleton<TradeManager>.Instance.tradeWarCampInfo != null)
        {
            string buff = UnitySingleton<DataManager>.Instance.GetTradeWarCampBuff(UnitySingleton<TradeManager>.Instance.tradeWarCampInfo.buffType);
            if(UnitySingleton<TradeManager>.Instance.tradeWarCampInfo.nGainCamp == 1)
            {
                labBuffRed.text = buff;
            }
            else if(UnitySingleton<TradeManager>.Instance.tradeWarCampInfo.nGainCamp == 2)
            {
                labBuffBlue.text = buff;
            }
        }
        bTimeGo = true;
    }

    public void SelectRed()
    {
        curSelect = 1;
        tranCheck.gameObject.SetActive(true);
        // Re-parenting and then zeroing the local position centres the frame on the chosen button.
        tranCheck.parent = tranRed;
        tranCheck.localPosition = Vector3.zero;
    }

    public void SelectBlue()
    {
        curSelect = 2;
        tranCheck.gameObject.SetActive(true);
        tranCheck.parent = tranBlue;
        tranCheck.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Refuses 0 with a tip and returns. Unlike Hide, this method never closes the panel.
    /// </summary>
    public void SendMySelect()
    {
        if(curSelect == 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(102111));
            return;
        }
        _sendSelect((byte)curSelect);
    }

    /// <summary>
    /// By default Hide sends the current selection, where 0 is what the code comment calls a random pick; pass false
    /// when closing must not send anything.
    /// </summary>
    public void Hide(bool NeedAutoSelect = true)
    {
        if(NeedAutoSelect)
        {
            // 还没有选择随机
            _sendSelect((byte)curSelect);
        }
        gameObject.SetActive(false);
    }

    void _sendSelect(byte selectType)
    {
        MSGC2S_NEWFVF_SELECTCAMP msg = new MSGC2S_NEWFVF_SELECTCAMP();
        msg.ucSelectCamp = selectType;
        // Serialized with MySerializer and sent directly on the game connection.
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg)) ;
    }

    /// <summary>
    /// Example: starting from 10, the label shows 9, 8 and so on once per second. When it reaches
    /// 0, Hide runs with its default and sends the current choice.
    /// </summary>
    void FixedUpdate()
    {
        if (bTimeGo)
        {
            useTime -= Time.deltaTime;
            if (useTime <= 0.01f)
            {
                AutoTime--;
                useTime = 1f;
                labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100527), AutoTime);
                if (AutoTime <= 0) // 读到 0s 自动选择
                {
                    Hide();
                }
            }
        }
    }
}
