/*
 * Drives the top bar of a PVP arena match: the kill target, each side's kill count, a five-step
 * start countdown and the remaining match time. Other code writes the static message fields and
 * raises bRefreshData, bRefreshNum or bstartCountdown, and FixedUpdate acts on these flags each
 * tick. SetData resets the kill labels and works out gameTime from the region state. State 1
 * starts the countdown, while state 2 skips it and enables skills and movement at once. When the
 * countdown ends, the same enabling happens, the begin message is sent and bstartGame turns on the
 * match timer.
 */
using UnityEngine;
using System.Collections;

public class UIArenaPVP_Top : UIWindow
{
	private bool bInit = false;
	private UILabel labTime;
	private UILabel labNum1;
	private UILabel labNum2;
	private UILabel labTarget;
	private TweenScale ts;
	private UISprite sprCountdown;
	
	private float gameTime;
	
	/// <summary>
	/// Static so that code outside the window can start the countdown; it is cleared here when the
	/// countdown ends or the fight is already running.
	/// </summary>
	public static bool bstartCountdown = false;
	private bool bstartGame = false;

	public static bool bRefreshNum = false;
	public static MSGS2C_PVP_KILLERCOUNT numInfo;
	public static bool bRefreshData = false;
	public static MSGS2C_PVP_REGIONSTATE msgInfo;
	
	/// <summary>
	/// Countdown steps left; it starts at 5 and is reset to 5, matching the five sprite steps in
	/// ShowCountdownTime.
	/// </summary>
	private float countdownTime = 5f;
	/// <summary>
	/// Separate per-second accumulators, one for the start countdown and one for the match timer.
	/// </summary>
	private float updatetiem = 1f;
	private float updatetime1 = 1f;
	
	private void Init()
	{
		if (bInit) {
			return;
		}
		bInit = true;
		labTime = transform.FindChild("LabelTime").GetComponent<UILabel>();
		labNum1 = transform.FindChild("LabNum1").GetComponent<UILabel>();
		labNum2 = transform.FindChild("LabNum2").GetComponent<UILabel>();
		labTarget = transform.FindChild("LabelTarget").GetComponent<UILabel>();
		ts = transform.FindChild("bg_Countdown").GetComponent<TweenScale>();
		sprCountdown = transform.FindChild("bg_Countdown").GetComponent<UISprite>();
	}

	public override void Show()
	{
		Init();
		// Other common windows are closed before the bar is filled and shown.
		UnitySingleton<UIManager>.Instance.CloseAllCommon(false);
		SetData();
		base.Show();
	}
	
	public void SetData()
	{
		if (msgInfo == null) {
			return;
		}
		
		Init ();
		labTarget.text = UnitySingleton<DataManager>.Instance.arenaPVPConfig.info.target.ToString();
		labNum1.text = "0";
		labNum2.text = "0";
		
		// Outside the fighting state the full configured duration is shown. During a fight, the
		// remaining time is the message time minus the server clock divided by 1000; for example,
		// time 5000 with ServerTime 4,880,000 gives 120.
		if (msgInfo.state != 2) {
			gameTime = UnitySingleton<DataManager>.Instance.arenaPVPConfig.info.lasttime;
		}else {
			gameTime = (int)(msgInfo.time - Global.ServerTime/1000);
		}
		
		//state,1 倒计时  2 战斗中
		switch (msgInfo.state) {
		case 0:
			
			break;
		case 1:
			bstartCountdown = true;
			break;
		case 2:
			sprCountdown.spriteName = string.Empty;
			bstartCountdown = false;
			bstartGame = true;
			UnitySingleton<PlayerManager>.Instance.MainPlayer.SetSkill ();
			UnitySingleton<PlayerManager>.Instance.MainPlayer.SetMove();
			break;
		case 3:
			
			break;
		}
                sprCountdown.spriteName = string.Empty;

        labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow((int)gameTime, 2);
	}
	
	public override void Hide ()
	{
		UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIArena_Bottom);
		base.Hide ();
	}
	
	#region 倒计时
	
	/// <summary>
	/// The first sprite and the sound start only when countdownTime is 5 and the accumulator is
	/// still exactly 1. After each whole second the value drops: 4, 3, 2 and 1 show their sprites,
	/// and reaching 0 resets the countdown to 5 and starts the game.
	/// </summary>
	private void UpdateCountdown()
	{
		if (bstartCountdown) {
			if (countdownTime >= 5 && updatetiem == 1f) {
				ShowCountdownTime((int)countdownTime);
                StartCoroutine(PlaySound());
			}
			
			updatetiem -= Time.deltaTime;
			// A second is treated as finished once the accumulator falls below a small threshold
			// rather than exactly zero.
			if (updatetiem < 0.01f) {
				updatetiem = 1f;
				countdownTime -- ;
				if (countdownTime > 0) {
					ShowCountdownTime((int)countdownTime);
				}else {
                    sprCountdown.spriteName = string.Empty;
					bstartCountdown = false;
					countdownTime = 5;
					bstartGame = true;
					UnitySingleton<PlayerManager>.Instance.MainPlayer.SetSkill ();
					UnitySingleton<PlayerManager>.Instance.MainPlayer.SetMove();
					// Sent once per countdown, because bstartCountdown is cleared in the same
					// step.
					UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NEWARENA_BEGIN> ();
				}
			}
		}
	}
	
	/// <summary>
	/// Maps a step from 5 down to 1 to its sprite and restarts the scale tween so each step
	/// animates in; any other value clears the sprite.
	/// </summary>
	private void ShowCountdownTime(int time)
	{
		string sprName = string.Empty;
		
		switch (time) {
		case 5:		sprName = "three_font";break;
		case 4:		sprName = "two_font";break;
		case 3:		sprName = "one_font";break;
		case 2:		sprName = "ready_font";break;
		case 1:		sprName = "go_font";break;
		default:break;
		}
		sprCountdown.spriteName = sprName;
		sprCountdown.MakePixelPerfect ();
		ts.ResetToBeginning ();
		ts.enabled = true;
	}
    /// <summary>
    /// Plays the sound with the given id 2.5 seconds after it is started on the first countdown
    /// frame.
    /// </summary>
    IEnumerator PlaySound()
    {
        yield return new WaitForSeconds(2.5f);
        UnitySingleton<SoundManager>.Instance.PlaySoundForce(25, false);
    }
	#endregion
	
	//游戏倒计时
	private void UpdateGameTime()
	{
		// A negative gameTime, which happens when the message time is already past, stops the
		// timer; at exactly 0 the label is left unchanged.
		if (gameTime < 0) {
			return;
		}
		updatetime1 -= Time.deltaTime;
		if (updatetime1 < 0.01f) {

			if (gameTime > 0) {
				updatetime1 = 1f;
				gameTime--;
				labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow((int)gameTime, 2);
			}
		}
	}
	
	private void UpdateNum()
	{
		if (numInfo == null) {
			return;
		}
		
		// Counts are swapped when needed so that labNum1 always shows the main player's team.
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer.CrystalTeam == 1) {
			labNum1.text = numInfo.totalkills1.ToString();
			labNum2.text = numInfo.totalkills2.ToString();
		}else {
			labNum1.text = numInfo.totalkills2.ToString();
			labNum2.text = numInfo.totalkills1.ToString();
		}
	}
	
	private void FixedUpdate()
	{
		UpdateCountdown();
		if (bstartGame) {
			UpdateGameTime();
		}
		
		// Each flag is cleared after it is handled, so several raises between ticks cause only one
		// refresh.
		if (bRefreshData) {
			SetData();
			bRefreshData = false;
		}
		if (bRefreshNum) {
			UpdateNum();
			bRefreshNum = false;
		}
	}
}
