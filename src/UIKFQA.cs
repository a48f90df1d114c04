/*
 * Runs the cross-server quiz window. Static S2C handlers store incoming questions and answer
 * support counts in static fields and raise flags, and FixedUpdate on the open window consumes
 * those flags to redraw the question, the percentages, the check mark and the gold label. While a
 * question is active, QuestionState turns the server end time into a countdown that moves
 * answering through three phases (unlimited changes, one more change, then locked) and recolours
 * the timer. Clicking an A_n button sends the chosen index to the server. NeedClear switches the
 * window to its ended state until the next question arrives.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIKFQA : UIWindow
{
    #region Define
    /// <summary>
    /// Hex colour for the timer when the configuration gives no select colour (0).
    /// </summary>
    private const string DefaultTimeColor = "96FF00FF";
    #endregion //Define

    #region Variable
    private bool _bInit = false;

    //Ui相关
    private UILabel _labTime;               //时间
    private UILabel _labQCount;             //题目总数
    private UILabel _labQDesc;              //题目
    private UILabel _labGold;               //金币
    private UIKFQA_Answer[] _answer;                  //答案,只有4个选项
    private BoxCollider[] _answerCollider;  //答案的碰撞盒子
    private UIButtonScale[] _answerScale;
    private Transform _checkMark;

    private uint _lastTime = 0;             //剩余时间
    //活动配置
    private int _totalquestcount;           //题目总数
    private float _ackTime;                 //变灰前的回答时间      roundtime 除了变红时间，就是变灰前时间(本轮题目倒计时详见NetMessage)
    private float _statTime;                //变灰时间（变灰两秒） showpage_time(下一轮题目倒计时详见NetMessage)
    private int _ackColor;                  //最后几秒颜色变化
    private int _statColor;                 //统计几秒的颜色变化
    private int _tipInterval;               //最后几秒提示间隔时间
    private float _tipIntervalTimer;        //最后几秒倒计时时间
    /// <summary>
    /// These two are static because the static QuestionTimeCheck reads them; they are filled only
    /// when Show loads the configuration.
    /// </summary>
    private static uint _durationTime;      //活动持续时间
    private static uint _oneAnswerTime;     //一题持续时间
    #endregion //Variable

    #region Property
    private static KfqyActivityState _activeState = KfqyActivityState.Inactive;     //活动状态
    public static bool NeedClear = false;                           //是否需要清除ui

    private static string _currentTimeColor = DefaultTimeColor;     //目前的颜色
    /// <summary>
    /// Colour id from the configuration for the timer at the start of a question; 0 keeps
    /// DefaultTimeColor.
    /// </summary>
    private static int _selectColor = 0;

    private static KfqyAnswerState _canChangeAnswer = KfqyAnswerState.Unlimited;    //选择答案的状态
    /// <summary>
    /// -1 means no answer has been chosen for the current question; otherwise it holds a zero-based
    /// button index.
    /// </summary>
    private static int _selectedIndex = -1;     //所选择的答案

    //题目相关
    private static int _questionIndex = 0;          //题目号
    private static uint _questionEndTime = 0;       //题目变灰结束时间
    private static bool _refreshQuestionDetail = false;  //刷新题目内容
    /// <summary>
    /// Index 0 holds the question text id and indexes 1 to 4 hold the text ids of answers A to D,
    /// all resolved through DataManager.GetString.
    /// </summary>
    private static readonly int[] Question = new int[5];     //题目Id 答案1 2 3 4 文本ID
    private static bool _firstGetQuestion = true;   //第一次获取题目
    
    //题目支持度相关
    private static bool _refreshSupportRate = false;    //刷新题目支持度
    /// <summary>
    /// Entries stay null until the first support message with a non-zero total arrives;
    /// SetSupportColor colours nothing while any entry is null.
    /// </summary>
    private static readonly SupportRate[] Support = new SupportRate[4]; //题目的支持度
    /// <summary>
    /// Question number the support figures belong to; percentages are shown only when it equals
    /// _questionIndex, so figures for an earlier question are ignored.
    /// </summary>
    private static int _supportQuestionIndex = 0;

    public static bool RefreshGoldCount = false;        //刷新金币数
    public static bool AnswerSelectSuccess = false;     //答案选择成功
    #endregion //Property

    //---------------------------接口---------------------------

    private void Init()
    {
        // Runs once per window instance; Show calls it before anything touches the labels.
        if (_bInit) return;
        _bInit = true;
        _labTime = transform.Find("Frame/labTime").GetComponent<UILabel>();
        _labQCount = transform.Find("Frame/labQCount").GetComponent<UILabel>();
        _labQDesc = transform.Find("Frame/labQDesc").GetComponent<UILabel>();
        _labGold = transform.Find("Frame/labGold").GetComponent<UILabel>();

        var tran = transform.Find("AnswerBtnList");
        _answer = new UIKFQA_Answer[tran.childCount];
        _answerCollider = new BoxCollider[_answer.Length];
        _answerScale = new UIButtonScale[_answer.Length];
        for (int i = 0; i < _answer.Length; i++)
        {
            // Buttons are found by the names A_0, A_1 and so on, one per child of AnswerBtnList,
            // so the child count and the names must match.
            _answer[i] = tran.Find("A_" + i).GetComponent<UIKFQA_Answer>();
            _answer[i].gameObject.SetActive(false);
            _answerCollider[i] = _answer[i].GetComponent<BoxCollider>();
            _answerScale[i] = _answer[i].GetComponent<UIButtonScale>();
        }

        _checkMark = transform.Find("Frame/CheckMark");
        _checkMark.gameObject.SetActive(false);
    }

    public override void Show()
    {
        Init();
        RefreshGoldCount = true;    //刷新金钱数

        // Without config entry 1 the method returns before base.Show, so the window stays hidden.
        if (!KFQY_QA_Setting()) return;  //拿到配置表配置

        // When the window is reopened during a question, the question is redrawn on the next
        // FixedUpdate and the check mark comes back if an answer was already chosen.
        if (_activeState == KfqyActivityState.Active && _questionIndex != 0)
        {
            _refreshQuestionDetail = true;
            if (_selectedIndex != -1)
            {
                AnswerSelectSuccess = true;
            }
        }
        else
        {
            _labQDesc.text = UnitySingleton<DataManager>.Instance.GetString(540087);
        }

        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    //------------------------响应组建处理---------------------
    public void _OnClick(string btnName)
    {
        // Answer buttons are named A_ plus their index and are routed before the switch.
        if (btnName.StartsWith("A_"))
        {
            AnswerSelect(btnName);
            return;
        }

        switch (btnName)
        {
            case "Btn_Close":
                Hide();
                break;
            case "ObjHelp":
                UnitySingleton<UIManager>.Instance.ShowHelp(540084, 100242);
                break;
        }
    }
    //------------------------------帧函数-----------------------
    private void FixedUpdate()
    {
        // While NeedClear is true, OnActiveEnd runs on every tick and nothing else in the tick
        // does; QuestionTimeCheck clears the flag when the next question arrives.
        if (NeedClear)      //活动结束
        {
            OnActiveEnd();
            return;
        }

        if (_refreshSupportRate)         //支持度更新
        {
            _refreshSupportRate = false;
            AnswerSupportRateRefresh();
        }

        if (_refreshQuestionDetail)      //更新题目内容
        {
            // The check mark is hidden before redrawing because a new question starts with no
            // answer selected.
            _checkMark.gameObject.SetActive(false);
            ShowQuestion();
            _refreshQuestionDetail = false;
        }

        if (_activeState == KfqyActivityState.Active) //倒计时
        {
            QuestionState();
        }

        if (AnswerSelectSuccess)     //答案选择成功
        {
            AnswerSelectSuccess = false;
            // The bounds check covers an index parsed from a button name that has no matching
            // answer slot.
            if (_selectedIndex >= 0 && _selectedIndex < _answer.Length && _answer[_selectedIndex] != null)
            {
                _checkMark.position = _answer[_selectedIndex].transform.position;
                _checkMark.gameObject.SetActive(true);
            }
        }

        if (RefreshGoldCount)
        {
            RefreshGoldCount = false;

            // Shows 0 gold until the player's own info has arrived.
            ulong _num = UnitySingleton<NetManager>.Instance.kfqy_SelfInfo == null ? 0 : UnitySingleton<NetManager>.Instance.kfqy_SelfInfo.selfgold;
            _labGold.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(540083), Helper.GetNumShowString(_num));  //你的金币数
        }
    }
    //---------------------------内部处理---------------------
    private bool KFQY_QA_Setting()  //初始化配置表配置
    {
        bool IsOK = false;

        var config = UnitySingleton<DataManager>.Instance.KFQY_GetActiveConfigByID(1);
        if (config != null)
        {
            _totalquestcount = config.totalQuestionCount;
            // _ackTime adds statTime because both count back from the question end: ackTime 10 and
            // statTime 2 give 12, so one more change is allowed from 12 down to 3 seconds left and
            // answers are locked from 2 to 0.
            _ackTime = config.ackTime + config.statTime;
            _statTime = config.statTime;
            _selectColor = config.selectColor;
            _ackColor = config.ackColor;
            _statColor = config.statColor;
            _tipInterval = config.tipInterval;
            // Starting the timer at the full interval makes the first tip appear on the first tick
            // inside the warning window.
            _tipIntervalTimer = _tipInterval;
            _durationTime = config.durationTime;
            _oneAnswerTime = config.oneAnswerTime;
            IsOK = true;
        }

        return IsOK;
    }

    private void QuestionState()        //答题倒计时
    {
        // The end time is compared before subtracting because both values are unsigned; a past end
        // time gives 0 instead of wrapping around.
        _lastTime = _questionEndTime <= Global.ServerTimeForSecond ? 0 : _questionEndTime - Global.ServerTimeForSecond;

        _labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(540092),
            Helper.SetColor(Helper.TimeToString((int)_lastTime), _currentTimeColor));

        // The tightest window is checked first; above _ackTime nothing changes and the colour set
        // by QuestionUiInit stays.
        if (_lastTime <= _statTime)
        {
            _canChangeAnswer = KfqyAnswerState.CantChange;
            if (_statColor != 0)
            {
                _currentTimeColor = MyColor.GetColor((EMyColor)_statColor);
            }
        }
        else if (_lastTime <= _ackTime)
        {
            // Only Unlimited is downgraded, so an answer that has already used its one change
            // (CantChange) is not reopened.
            if (_canChangeAnswer == KfqyAnswerState.Unlimited)
            {
                _canChangeAnswer = KfqyAnswerState.OnlyOnceTime;
            }
            if (_ackColor != 0)
            {
                _currentTimeColor = MyColor.GetColor((EMyColor)_ackColor);
            }
        }

        if (_lastTime > _statTime && _lastTime <= _ackTime)
        {
            // Tips repeat every _tipInterval seconds, counted with Time.deltaTime, and only inside
            // the one-change window.
            _tipIntervalTimer += Time.deltaTime;
            if (_tipIntervalTimer >= _tipInterval)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(540099));
                _tipIntervalTimer = 0;
            }
        }

        // At zero the question ends: the state becomes End so the countdown stops, and pending
        // redraws and the selection are dropped; the answer buttons stay visible until
        // ShowQuestion or OnActiveEnd runs.
        if (_lastTime == 0)
        {
            _activeState = KfqyActivityState.End;
            _selectedIndex = -1;    //清除所选择答案
            _refreshSupportRate = false;
            _refreshQuestionDetail = false;
            AnswerSelectSuccess = false;
        }
    }

    private void OnActiveEnd()          //清除活动
    {
        _refreshSupportRate = false;
        _refreshQuestionDetail = false;
        _labTime.text = string.Empty;   //剩余时间
        _labQCount.text = string.Empty;   //题目总数
        // Shows the same idle text that Show and ShowQuestion use outside an active question.
        _labQDesc.text = UnitySingleton<DataManager>.Instance.GetString(540087);
        for (int i = 0; i < _answer.Length; i++)
        {
            _answer[i].gameObject.SetActive(false);
        }
        _checkMark.gameObject.SetActive(false);
    }

    /// <summary>
    /// 清除所有数据
    /// </summary>
    public static void DataClear()
    {
        // Only flags and states are reset; the question number, end time and support figures keep
        // their values until the next messages overwrite them.
        _refreshSupportRate = false;
        _refreshQuestionDetail = false;
        _firstGetQuestion = true;
        _activeState = KfqyActivityState.Inactive;
        _canChangeAnswer = KfqyAnswerState.Unlimited;
    }

    /// <summary>
    /// 展示接收到的题目
    /// </summary>
    private void ShowQuestion()
    {
        // Answer letters start at character code 65, so buttons 0 to 3 are labelled A, B, C and D.
        int aCharNum = 65;  //A
        //题目总数
        _labQCount.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(540085), _questionIndex, _totalquestcount);
        //是否是进行状态
        if (_activeState == KfqyActivityState.Active)
        {
            _labQDesc.text = UnitySingleton<DataManager>.Instance.GetString(Question[0]);
            //答案
            for (int i = 0; i < _answer.Length && i + 1 < Question.Length; i++)
            {
                if (_answer[i] != null)
                {
                    _answer[i].SetData(string.Format("[ffdc96]{0}.[-] {1}", System.Convert.ToChar(aCharNum + i),
                        UnitySingleton<DataManager>.Instance.GetString(Question[i + 1])));
                }

                if (i < _answerCollider.Length && _answerCollider[i] != null)
                {
                    _answerCollider[i].enabled = true;
                }
            }

            // Support figures that arrived before the redraw are applied at once.
            AnswerSupportRateRefresh();
        }
        else
        {
            _labQDesc.text = UnitySingleton<DataManager>.Instance.GetString(540087);
        }

        for (int i = 0; i < _answer.Length; i++)
        {
            if (_answer[i] != null)
            {
                // Buttons are visible only in the Active state.
                _answer[i].gameObject.SetActive(_activeState == KfqyActivityState.Active);
            }
        }
    }

    /// <summary>
    /// 玩家做出回答
    /// </summary>
    /// <param name="btnName">按钮的名字，根据名字判断玩家选择的答案</param>
    private static void AnswerSelect(string btnName)
    {
        // In CantChange a click only shows a tip; OnlyOnceTime turns into CantChange before
        // sending, which allows exactly one more pick in the final window.
        switch (_canChangeAnswer)
        {
            case KfqyAnswerState.CantChange:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(540103));
                break;
            case KfqyAnswerState.OnlyOnceTime:
            case KfqyAnswerState.Unlimited:
                if (_canChangeAnswer == KfqyAnswerState.OnlyOnceTime)
                {
                    _canChangeAnswer = KfqyAnswerState.CantChange;
                }
                // Only the last character is parsed, so button names must end in a single digit:
                // A_2 gives index 2, which is sent to the server as 3.
                string dx = btnName[btnName.Length - 1].ToString();
                if (int.TryParse(dx, out _selectedIndex))
                {
                    C2S_SendAnswer();
                }
                break;
        }
    }

    /// <summary>
    /// 答案的支持度刷新
    /// </summary>
    private void AnswerSupportRateRefresh()
    {
        // Figures for any question other than the one on screen are skipped.
        if (_supportQuestionIndex != _questionIndex)
        {
            return;
        }
        SetSupportColor();
        for (int i = 0; i < _answer.Length; i++)
        {
            if (_answer[i] != null && Support[i] != null)
            {
                _answer[i].ShowSupportRate(Support[i].AnswerSupportRate, Support[i].Color);
            }
        }
    }

    private void SetSupportColor()
    {
        SupportRate[] _supports = new SupportRate[Support.Length];
        for (int i = 0; i < Support.Length; i++)
        {
            if (Support[i] == null) return; //如果数值为空就不需要排序
        }

        // CopyTo copies references, so colours set on the sorted copy change the shared Support
        // entries, while Support itself stays in answer order.
        Support.CopyTo(_supports, 0);

        //排序，冒泡
        for (int i = 0; i < _supports.Length; i++)
        {
            // Each pass compares position i with every later entry and swaps in any smaller one,
            // leaving the copy sorted by ascending rate.
            for (int j = i; j < _supports.Length - 1; j++)
            {
                if (_supports[i].AnswerSupportRate > _supports[j + 1].AnswerSupportRate)
                {
                    SupportRate temp = _supports[i];
                    _supports[i] = _supports[j + 1];
                    _supports[j + 1] = temp;
                }
            }
        }

        // Every answer tied for the lowest rate turns red: rates 30, 10, 10, 50 sort to 10, 10,
        // 30, 50 and both 10s turn red, while the others keep their current colour.
        _supports[0].Color = EMyColor.Red;
        for (int i = 1; i < _supports.Length; i++)
        {
            if (_supports[i].AnswerSupportRate != _supports[i - 1].AnswerSupportRate)
            {
                break;
            }
            _supports[i].Color = EMyColor.Red;
        }
    }
    //------------------------------------------发送请求-----------------------
    private static void C2S_SendAnswer()
    {
        // The server numbers answers from 1, so the zero-based index is shifted up by one.
        MSGC2S_MSERVERANSWER_SELECT msg = new MSGC2S_MSERVERANSWER_SELECT
        {
            select = _selectedIndex + 1
        };
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
    }

    //---------------------------------------接收请求-------------------------------------
    /// <summary>
    /// 获取题目
    /// </summary>
    /// <param name="msg"></param>
    public static void S2C_QuestionGet(MSGS2C_MSERVERANSWER_QUESTION msg)
    {
        // The sequence number is the question's one-based position in the quiz; it feeds both the
        // counter label and the remaining-time calculation.
        _questionIndex = msg.seq;
        _questionEndTime = msg.endtime;
        //题目信息
        Question[0] = msg.questionid;
        Question[1] = msg.answer1;
        Question[2] = msg.answer2;
        Question[3] = msg.answer3;
        Question[4] = msg.answer4;

        //题目UI初始化
        QuestionUiInit();

        //检测时间，用来提醒玩家时间
        if (_questionIndex % 1 == 0 || _firstGetQuestion)    //首次先提醒，之前都是提醒一轮，现在是提醒一题,要能被1整除，所以永远为true
        {
            _firstGetQuestion = false;
            QuestionTimeCheck();
        }
    }

    /// <summary>
    /// Resets per-question state and raises the redraw flag, which the window applies on its next
    /// FixedUpdate once it is open.
    /// </summary>
    private static void QuestionUiInit()
    {
        _activeState = KfqyActivityState.Active;                //活动开始
        _canChangeAnswer = KfqyAnswerState.Unlimited;           //选择答案的状态
        _refreshSupportRate = false;
        _refreshQuestionDetail = true;                          //刷新题目内容，不需要立刻刷新
        _selectedIndex = -1;                                    //清除所选择答案
        // _selectColor is loaded by Show; while it is 0 the default colour is used.
        _currentTimeColor = _selectColor == 0 ? DefaultTimeColor : MyColor.GetColor((EMyColor)_selectColor);       //时间颜色初始化
    }

    /// <summary>
    /// 当前题目时间和总时间的检测
    /// </summary>
    private static void QuestionTimeCheck()
    {
        NeedClear = false;
        uint checkTime = _questionEndTime <= Global.ServerTimeForSecond ? 0 : _questionEndTime - Global.ServerTimeForSecond;
        // Remaining quiz time is the total duration minus the questions already finished minus the
        // part of this one already used: duration 600, 20 seconds per question, question 3 and 15
        // seconds left give 600 - 40 - 5 = 555, all in unsigned arithmetic.
        uint otherTime = _durationTime - _oneAnswerTime * (uint)(_questionIndex - 1) - (_oneAnswerTime - checkTime);
        UITopRight_Btn.KFQY_QuestionTimer(otherTime);
    }
    /// <summary>
    /// 获取答案支持度
    /// </summary>
    /// <param name="msg"></param>
    public static void S2C_AnswerSupportRate(MSGS2C_MSERVERANSWER_SUPPORT msg)
    {
        float summary = msg.support1 + msg.support2 + msg.support3 + msg.support4;
        // A zero total leaves the previous figures untouched and avoids dividing by zero.
        if (summary != 0)
        {
            _supportQuestionIndex = msg.seq;
            // Each share is rounded on its own, so the total can miss 100: counts 1, 1, 1, 0 give
            // 33, 33, 33, 0.
            Support[0] = new SupportRate(0, msg.support1 == 0 ? 0 : Mathf.RoundToInt(msg.support1 / summary * 100));
            Support[1] = new SupportRate(1, msg.support2 == 0 ? 0 : Mathf.RoundToInt(msg.support2 / summary * 100));
            Support[2] = new SupportRate(2, msg.support3 == 0 ? 0 : Mathf.RoundToInt(msg.support3 / summary * 100));
            Support[3] = new SupportRate(3, msg.support4 == 0 ? 0 : Mathf.RoundToInt(msg.support4 / summary * 100));
            _refreshSupportRate = true;
        }
    }
}

/// <summary>
/// 提问的支持度百分比
/// </summary>
class SupportRate
{
    public int AnswerIndex = 0;
    public readonly int AnswerSupportRate = 0;
    /// <summary>
    /// Starts yellow; SetSupportColor turns the lowest-rated answers red.
    /// </summary>
    public EMyColor Color = EMyColor.YELLOW;

    public SupportRate(int index, int rate)
    {
        AnswerIndex = index;
        AnswerSupportRate = rate;
    }
}
