/*
 * Entry button for the question-and-answer activity. Show looks up activity 13 and stores its
 * start time and duration in statics. It shows the button only when a player exists, the activity
 * state is 4, the level limit is met, the scene is none of the listed types and KEY is still 0.
 * LastTime returns the seconds remaining, which both this label and UIQA display. Static flags let
 * other code refresh the label or hide the button on the next Update.
 */
using UnityEngine;

public class UIQABtn : MonoBehaviour {
	public static bool updateTime = false;
	UILabel labTime;
	void Start(){
		labTime = transform.FindChild ("lab").GetComponent<UILabel> ();
	}
	ActiveInfo ai;
	static bool bTryHide = false;
	void Update(){
		if (updateTime) {
			updateTime = false;
			labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow(LastTime);
		}
		if (bTryHide) {
			bTryHide = false;
			gameObject.SetActive(false);
		}
	}
	
	public void Hide(){
		gameObject.SetActive(false);
	}

	
	static System.DateTime startTime;static int lastTime;static int timesec = 0;
	public static int LastTime{
		get{
			// Seconds since startTime; once positive they are subtracted from lastTime, and the
			// result is clamped at 0. Example: lastTime 600 with 150 s elapsed gives 450. Before
			// startTime the difference is not positive, so the result is 0.
			timesec = (int)(Helper.GetServerUTCTime() - startTime).TotalSeconds;
			if(timesec > 0){
				timesec = lastTime - timesec;
			}
			if(timesec <= 0){
				timesec = 0;
			}
			return timesec;
		}
	}

	//是否Show的条件
	public void Show(){
		ai = UnitySingleton<ActiveManager>.Instance.GetActiveByID(13);
		if (ai == null)
			return;

		startTime = ai.nextActiveTime;lastTime = ai.LastTime;
		timesec = (int)(Helper.GetServerUTCTime() - startTime).TotalSeconds;

		if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null) {
			if(ai.ActiveState == 4
			   && UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= ai.LevelLimit
			   && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_NEWARENA
			   && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_CRYSTALMARK
			   && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_TANKBATTLE
			   && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_PVP
			   && SceneManager.CurServerSceneType != ServerSceneType.ROOM_USAGE_TRADEWAR
			   && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_MSERVERARENA
			   && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND
				&& UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData (UIQA.KEY) == 0
			   ){
				// Clears a pending hide so an earlier TryHide does not undo this show.
				bTryHide = false;
				gameObject.SetActive(true);
			}else{
				gameObject.SetActive(false);
			}
		}else{
			gameObject.SetActive(false);
		}
	}
	
	public void _OnClick(){
		UnitySingleton<UIManager>.Instance.Open (UI_ID_NAME.UIQA);
	}

	public static void TryHide(){
		bTryHide = true;
	}
}
