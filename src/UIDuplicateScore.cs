/*
 * Dungeon score HUD. It counts down the remaining time once per second and shows the current grade
 * with a star icon. A slider and label show the time left until the next grade threshold,
 * alongside the wave countdown and remaining monster count. Network-side code hands data over
 * through the public static message fields and bHideAndClear, and FixedUpdate consumes and nulls
 * each one. Grade thresholds are elapsed-second values in scoreTimes, walked by _SetScoreTime,
 * which _SetTimeShow calls again whenever elapsed time reaches the current threshold. MoveUI
 * slides the panel out and back with a TweenPosition.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIDuplicateScore : UIWindow {
    private UILabel labTime;
    private UILabel labScroeTime;
    private UILabel labScroeTip;
    private UISprite sprStar;
    private UISlider sliSyTime;
    /// <summary>
    /// Reset to 0 by HideClear.
    /// </summary>
    public static int CurRoomID = 0;
    private int refreshTime = 0;
    private int totalTime = 0;
    /// <summary>
    /// Counts down one second of frame time between countdown ticks.
    /// </summary>
    private float UseTime = 1.0f;
    /// <summary>
    /// Elapsed-second thresholds, sorted ascending, one per grade step.
    /// </summary>
    private List<int> scoreTimes = new List<int>();
    string strBase = string.Empty;
    string strScoreBase = string.Empty;
    string strRTBase = string.Empty;
    private Transform sprBtnOut;
    /// <summary>
    /// Seconds left in the dungeon. SetUIData starts it from Global.LifeTime.
    /// </summary>
    private int syTime = 0;
    private bool bTimeGo = false;
    private bool bInit = false;
    /// <summary>
    /// Static hand-off slots. The next FixedUpdate of a live instance reads and nulls them.
    /// </summary>
    public static MSGS2C_MISC_DEVILLACEY_STATUEHP hpTongBu = null;
    public static MSGS2C_MISC_DEVILLACEY_COUNTDOWN downMsg = null;
    public static MSGS2C_MISC_DEVILLACEY_MONSTERNUM msYnumMsg = null;

    private UISlider sliHp;
    private UILabel labHpPro;
    private UILabel labSyGW;

    private int timeNext = 0;

    private bool nowIsOutUI = false;

    TweenPosition tp;

    uint RoomTipTime = 0;
    UILabel labRoomTime;
    bool bRoomTimeTipGo = false;
    private MSGS2C_MISC_DEVILLACEY_COUNTDOWN specialRoomInfoMsg = null;

    /// <summary>
    /// When set, the next FixedUpdate clears the static slots and the room id and hides the window.
    /// </summary>
    public static bool bHideAndClear = false;
    void InitComponent() {
        if (bInit) {
            return;
        }
        bInit = true;
        this.labTime = base.transform.FindChild("Lab_DuplicateTime").GetComponent<UILabel>();
        this.labScroeTime = base.transform.FindChild("Lab_ScoreTime").GetComponent<UILabel>();
        this.labScroeTip = base.transform.FindChild("Lab_Score").GetComponent<UILabel>();
        this.sprStar = base.transform.FindChild("SpriteStar").GetComponent<UISprite>();
        this.sliSyTime = base.transform.FindChild("SliderTime").GetComponent<UISlider>();
        this.strBase = UnitySingleton<DataManager>.Instance.GetString(101017);
        this.strScoreBase = UnitySingleton<DataManager>.Instance.GetString(100484);

        this.sprBtnOut = base.transform.FindChild("GoOutIn/Sprite");



        this.sliHp = base.transform.FindChild("SliderHp").GetComponent<UISlider>();
        this.labHpPro = base.transform.FindChild("LabHp").GetComponent<UILabel>();


        this.labRoomTime = base.transform.FindChild("Lab_CurBS").GetComponent<UILabel>();

        this.labSyGW = base.transform.FindChild("Lab_SYMonster").GetComponent<UILabel>();

        tp = GetComponent<TweenPosition>();
    }

    void HideClear() {
        hpTongBu = null;
        downMsg = null;
        msYnumMsg = null;
        CurRoomID = 0;
        Hide();
    }
    private void SetUIData() {
        InitComponent();
        scoreTimes.Clear();
        bTimeGo = false;
        scoreTimes.Sort(SortTime);
        syTime = Global.LifeTime;
        // With an empty scoreTimes, _SetScoreTime finds no threshold, returns 0 and the countdown
        // stays stopped.
        _SetScoreTime();
    }

    private void SetHpInfo(float curHP, float MaxHp) {
        // A zero maximum becomes 1 so the ratio is defined. The percentage rounds up: a ratio of
        // 0.421 shows 43%.
        if (MaxHp == 0) {
            MaxHp = 1;
        }
        sliHp.value = curHP / MaxHp;
        labHpPro.text = Mathf.CeilToInt(sliHp.value * 100) + "%";
    }

    void FixedUpdate() {
        // The clear path returns before any other message is handled.
        if (bHideAndClear) {
            bHideAndClear = false;
            HideClear();
            return;
        }

        if (hpTongBu != null) {
            hpTongBu = null;
        }

        if (downMsg != null) {
            SetEMoLaiXiData(downMsg);
            downMsg = null;
        }
        if (msYnumMsg != null) {
            SetMonsterN(msYnumMsg.monsternum);
            msYnumMsg = null;
        }

        if (bTimeGo) {
            UseTime -= Time.deltaTime;
            // Once per second, this drops syTime, redraws the time and ticks the wave countdown.
            if (UseTime <= 0.01f) {
                syTime -= 1;
                UseTime = 1.0f;
                _SetTimeShow();
                UpdateRoomTipTime();
            }
        }
    }

    /// <summary>
    /// This toggles between slid in and slid out. Going out tweens to x -310 and turns the arrow
    /// -180 degrees; coming back tweens to 0. The tween always starts from the current position.
    /// </summary>
    public void MoveUI() {
        tp.from = transform.localPosition;
        if (nowIsOutUI) {
            tp.to = new Vector3(0f, 0f, 0f);
            sprBtnOut.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        }
        else {
            tp.to = new Vector3(-310f, 0f, 0f);
            sprBtnOut.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -180f));
        }
        tp.ResetToBeginning();
        tp.enabled = true;
        nowIsOutUI = !nowIsOutUI;
    }

    public override void Show() {
        base.Show();
        nowIsOutUI = false;
        // Resets a previously slid-out panel to its in position on each show.
        transform.localPosition = Vector3.zero;
        SetUIData();
    }

    public override void Hide() {
        base.Hide();
    }

    /// <summary>
    /// Ascending comparer with the same ordering as ia.CompareTo(ib).
    /// </summary>
    private int SortTime(int ia, int ib) {
        if (ia == ib) {
            return 0;
        }
        return ia <= ib ? -1 : 1;
    }
    private void _SetTimeShow() {
        // syT is the elapsed seconds. Reaching refreshTime recomputes the grade instead of only
        // redrawing.
        int syT = totalTime - syTime;
        if (syT == refreshTime) {
            _SetScoreTime();
            return;
        }
        labTime.text = string.Format(strBase, MySingleton<Helper>.Instance.SetLastTimeShow(syTime));
        // The slider shows the part of the current grade window still left: refreshTime 120,
        // elapsed 90 and timeNext 60 give 0.5.
        sliSyTime.value = 1f * (refreshTime - syT) / timeNext;
        labScroeTime.text = string.Format(strScoreBase, MySingleton<Helper>.Instance.SetLastTimeShow(refreshTime - syT));
    }

    /// <summary>
    /// Returns the index of the grade window in effect, or EScore.D once no time is left.
    /// </summary>
    private int _SetScoreTime() {
        int syT = totalTime - syTime;
        if (syTime == 0) {
            bTimeGo = false;
            return (int)EScore.D;
        }
        for (int i = 0; i < scoreTimes.Count; i++) {
            // Picks the first threshold not yet passed, or the last one. With thresholds 60, 120
            // and 180 and elapsed time 70, i is 1, refreshTime is 120 and timeNext is 60. For the
            // last index, the window runs from that threshold to totalTime, and refreshTime
            // becomes totalTime.
            if (syT < scoreTimes[i] || i + 1 == scoreTimes.Count) {
                refreshTime = scoreTimes[i];
                if (i == 0) {
                    timeNext = refreshTime;
                }
                else if (i >= 1 && i + 1 < scoreTimes.Count) {
                    timeNext = refreshTime - scoreTimes[i - 1];
                }
                else if (i + 1 == scoreTimes.Count) {
                    timeNext = totalTime - refreshTime;
                    refreshTime = totalTime;
                }

                labScroeTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100483), GetLvlString(i + 1));
                // The label uses i + 1 through GetLvlString, while the icon steps down from
                // EScore.D by i.
                sprStar.spriteName = Helper.GetScoreIcon(EScore.D - i);
                labScroeTime.text = string.Empty;
                _SetTimeShow();
                bTimeGo = true;
                return i;
            }
        }
        return 0;
    }
    /// <summary>
    /// Maps the EScore values to letters. Any other value gives an empty string.
    /// </summary>
    private string GetLvlString(int lvl) {
        switch (lvl) {
            case (int)EScore.D:
                return "D";
            case (int)EScore.C:
                return "C";
            case (int)EScore.B:
                return "B";
            case (int)EScore.A:
                return "A";
            case (int)EScore.S:
                return "S";
        }
        return string.Empty;
    }

    void SetMonsterN(int mN) {
        labSyGW.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100479), mN);
    }

    public void SetEMoLaiXiData(MSGS2C_MISC_DEVILLACEY_COUNTDOWN coMsg) {
        specialRoomInfoMsg = coMsg;
        // A null message clears the wave label.
        if (specialRoomInfoMsg == null) {
            labRoomTime.text = string.Empty;
            return;
        }
        // The first format fills the wave id and wave count. String 100487 is appended, and the
        // result is formatted again with the seconds left.
        strRTBase = string.Format(UnitySingleton<DataManager>.Instance.GetString(100478), specialRoomInfoMsg.waveid, specialRoomInfoMsg.maxwave) + UnitySingleton<DataManager>.Instance.GetString(100487);
        // The difference is divided by 1000 into whole seconds: 4500 gives 4. A countdown starts
        // only when at least one full second remains.
        int leftT = (int)(coMsg.EndTime - Global.ServerTime) / 1000;
        if (leftT > 0) {
            RoomTipTime = (uint)leftT;
            labRoomTime.text = string.Format(strRTBase, RoomTipTime);
            bRoomTimeTipGo = true;
        }
        else {
            labRoomTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100478), specialRoomInfoMsg.waveid, specialRoomInfoMsg.maxwave);
            bRoomTimeTipGo = false;
        }
    }
    /// <summary>
    /// Runs once per second from FixedUpdate only while bTimeGo is set. At zero it falls back to
    /// the wave-only text.
    /// </summary>
    void UpdateRoomTipTime() {
        if (bRoomTimeTipGo) {
            RoomTipTime--;
            if (RoomTipTime == 0) {
                labRoomTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100478), specialRoomInfoMsg.waveid, specialRoomInfoMsg.maxwave);
                bRoomTimeTipGo = false;
            }
            else {
                labRoomTime.text = string.Format(strRTBase, RoomTipTime);
            }
        }
    }
}
