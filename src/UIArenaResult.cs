/*
 * Shows the outcome of an arena fight from DataManager.arenaResult: a win or lose marker, the
 * score change and experience, with a bonus part when winPerAdd is positive. Children are cached
 * in InitUI, and Show runs SetData after the base show. Hiding while in the new-arena scene also
 * asks the server to leave the room and hides the arena top window if it is open.
 */
using UnityEngine;

public class UIArenaResult : UIWindow
{
	private bool bInit = false;
	private UILabel labScore;
	private UILabel labExp;
	private UILabel labWin;
	private GameObject labLose;
	private GameObject win;
	private GameObject lose;
	
	private void Init()
	{
		if (bInit)
			return;
		bInit = true;
		labScore = transform.FindChild("labScore").GetComponent<UILabel>();
		labExp = transform.FindChild("labExp").GetComponent<UILabel>();
				
		labWin = transform.FindChild("labWin").GetComponent<UILabel>();
		labLose = transform.FindChild("labLose").gameObject;
		win = transform.FindChild("win").gameObject;
		lose = transform.FindChild("lose").gameObject;
    }

	/// <summary>
	/// Child references are cached here so they are ready before Show calls SetData.
	/// </summary>
	public override void InitUI()
	{
		Init();
		base.InitUI();
	}
	
	public override void Show ()
	{
		base.Show ();
		SetData();
	}
	
	private void SetData()
	{
		MSGS2C_NEWARENA_WARRESULT info = UnitySingleton<DataManager>.Instance.arenaResult;
		
		// A win value of 1 or 2 picks the marker; any other value leaves both hidden, and the
		// branch below treats it like a loss.
		win.SetActive(info.win == 1);
		lose.SetActive(info.win == 2);
		
		if (info.win == 1) {
			labWin.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(510624),info.winCount,info.winPerAdd);
			labLose.SetActive(false);
			
			// winPerAdd acts as a percentage. For example, scorechange 20 with winPerAdd 50 shows
			// a bonus of (int)(20 * 50 * 0.01) = 10, and the experience bonus is worked out the
			// same way.
			if (info.winPerAdd > 0) {
				labScore.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(510626),info.scorechange,(int)(info.scorechange * info.winPerAdd * 0.01f));
			    labExp.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(510626),Helper.GetNumShowString(info.rewardexp, 2),Helper.GetNumShowString((ulong)(info.rewardexp * (uint)info.winPerAdd * 0.01f), 2));
			}else {
				labScore.text = info.scorechange.ToString();
				labExp.text = Helper.GetNumShowString(info.rewardexp, 2);
			}

		}else {
			labWin.text = string.Empty;
			labLose.SetActive(true);
			labScore.text = info.scorechange.ToString();
			labExp.text = Helper.GetNumShowString(info.rewardexp, 2);
		}
	}
	
	
	public override void Hide ()
	{
		// The room is left only in the new-arena scene type; elsewhere the window simply closes.
		if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NEWARENA) {
			UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAVECOPYROOM> ();
		
			if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIArena_Top) != null) {
				UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIArena_Top).GetComponent<UIArena_Top>().Hide();
			}
		}
		base.Hide ();
	}
}
