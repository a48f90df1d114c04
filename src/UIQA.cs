/*
 * Runs the question-and-answer window. The static SetData, SetAnswerResult and TryOver only store
 * their input and raise a flag. Update then applies each pending flag to the widgets, and because
 * the stored messages are static, Show applies them again when the window opens. A question shows
 * up to four answer rows, the running count of right answers, the rewards and the VIP cost; a
 * result places a tick or cross on the chosen row. A player int stored under KEY selects between
 * the question view o1 and the finished view o2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIQA : UIWindow {
	bool bInit = false;

	UILabel labAccuracy;UILabel labQuestion;UILabel labQuestionIndex;UILabel labTime;UILabel labGold;UILabel labExp;UILabel labVip;
	GameObject objResult;UISprite spResult;UISprite spCheck;TweenScale tsResult;

	List<ItemAnswer> itemAnswers;

	Item_Good goods1;Item_Good goods2;
	GameObject objD;GameObject objGet;
	
	GameObject o1;GameObject o2;


	/// <summary>
	/// Finds the widgets once, hides the result marker and shows the question view; goods1 and
	/// goods2 always show the two fixed reward items.
	/// </summary>
	public void Init(){
		if (bInit)
			return;
		bInit = true;

		labVip = transform.FindChild("o1/labvip").GetComponent<UILabel>();
		labQuestionIndex = transform.FindChild("o1/labQnum").GetComponent<UILabel>();
		labQuestion = transform.FindChild("o1/labQ").GetComponent<UILabel>();
		labTime = transform.FindChild("labTime").GetComponent<UILabel>();
		labAccuracy = transform.FindChild("labAccuracy").GetComponent<UILabel>();
		labGold = transform.FindChild("labGold").GetComponent<UILabel>();
		labExp = transform.FindChild("labExp").GetComponent<UILabel>();
		objResult = transform.FindChild("result").gameObject;
		spResult = transform.FindChild("result/result").GetComponent<UISprite>();
		spCheck = transform.FindChild("result/check").GetComponent<UISprite>();
		tsResult = transform.FindChild("result/result").GetComponent<TweenScale>();
		objResult.SetActive(false);
		itemAnswers = new List<ItemAnswer>();
		// The rows are the children o1/A0 to o1/A3, kept in index order so row i shows answer i.
		for(int i = 0;i < 4;i ++){
			ItemAnswer it = transform.FindChild("o1/A" + i).GetComponent<ItemAnswer>();
			itemAnswers.Add(it);
		}

		goods1 = transform.FindChild("Goods1").GetComponent<Item_Good>();
		goods2 = transform.FindChild("o1/Goods2").GetComponent<Item_Good>();

		objD = transform.FindChild("o1/labD").gameObject;
		objGet = transform.FindChild("get").gameObject;

		o1 = transform.FindChild("o1").gameObject;o2 = transform.FindChild("o2").gameObject;
		o1.SetActive(true);o2.SetActive(false);

		goods1.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(GoodsID1),0);
		goods2.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(GoodsID2),0);
	}

	const int GoodsID1 = 35039;
	const int GoodsID2 = 35040;
	public const string KEY = "AskAndAnswer";

	/// <summary>
	/// Each pending flag is cleared and its work runs on the next frame the window updates.
	/// </summary>
	void Update(){
		if (uSetData) {
			uSetData = false;
			SetData();
		}
		if (uSetAnswerResult) {
			uSetAnswerResult = false;
			SetAnswerResult();
		}

		if(uSetTime){
			uSetTime = false;
			SetTime();
		}

		if (bTryOver) {
			bTryOver = false;
			StartCoroutine(_TryOver());
		}
	}

	/// <summary>
	/// The latest question and the latest result, shared by every instance and kept between
	/// openings.
	/// </summary>
	static MSGS2C_ASKANSWERINFO info;
	static MSGS2C_ASKANSWERRESULT aa;
	static bool uSetData = false;
	/// <summary>
	/// Decodes the message in place and clears the stored result, so a new question hides the
	/// previous tick or cross.
	/// </summary>
	public static void SetData(MSGS2C_ASKANSWERINFO _info){
		info = _info;
		info.DoDecoding();
		SetAnswerResult(null);
		uSetData = true;
	}
	static bool uSetAnswerResult = false;
	public static void SetAnswerResult(MSGS2C_ASKANSWERRESULT _aa){
		aa = _aa;
		uSetAnswerResult = true;
	}
	/// <summary>
	/// Raised from outside to refresh the countdown label on the next Update.
	/// </summary>
	public static bool uSetTime = false;


	void SetData(){
		Init ();

		if (info != null) {
			labQuestion.text = info.question;
			labVip.text = info.vipcost.ToString();
			labQuestionIndex.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(160501),info.asknum);

			labGold.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(160507),info.gold);
			labExp.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(160506),info.exp);
			labAccuracy.text = string.Format("{0}/{1}",info.rightnum,info.asknum);

			// The get marker appears once 10 or more answers are right.
			objGet.SetActive((info.rightnum >= 10));

			// Answers past the four rows are ignored, and rows past the answer count keep their
			// earlier text.
			for(int i = 0;i < info.answers.Count;i ++){
				if(i < itemAnswers.Count){
					itemAnswers[i].SetData(i,info.answers[i]);
				}
			}

			objD.SetActive((info.flag > 0));
		}
	}
	void SetTime(){
		labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow(UIQABtn.LastTime);
	}
	void SetAnswerResult(){
		// The marker is moved onto the row whose answer id equals chooseindex and reset to that
		// row's origin. If no row matches, it stays where it was but is still shown. A result of 1
		// gives a green tick; any other value gives a red cross.
		if (aa != null && info != null){
			objResult.SetActive(true);
			for(int i = 0;i < info.answers.Count;i ++){
				if(i < itemAnswers.Count && info.answers[i].id == aa.chooseindex){
					objResult.transform.parent = itemAnswers[i].transform;
					objResult.transform.localPosition = Vector3.zero;
					if(aa.result == 1){
						spResult.spriteName = "duigou";
						spCheck.color = new Color32(150,255,0,200);
					}else{
						spResult.spriteName = "duicha";
						spCheck.color = new Color32(255,0,0,200);
					}
					tsResult.ResetToBeginning();
					tsResult.PlayForward();
					break;
				}
			}
			// Changing the parent keeps the world scale, so the local scale is reset to one
			// afterwards.
			objResult.transform.localScale = Vector3.one;

			// The totals come from the result, while the question count comes from the last
			// question.
			labAccuracy.text = string.Format("{0}/{1}",aa.rightnum,info.asknum);
			labGold.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(160507),aa.totalgold);
			labExp.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(160506),aa.totalexp);

			objGet.SetActive((aa.rightnum >= 10));
		}else{
			objResult.SetActive(false);
		}
	}
	public override void Show(){
		Init();
		base.Show();

		// A stored value of 0 shows the question view; any other value shows the finished view.
		int iqa = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(KEY);
		o1.SetActive(iqa == 0);o2.SetActive(iqa != 0);

		SetData ();
		SetTime ();
		SetAnswerResult ();
	}
	public void _OnClose(){
		Hide ();
	}
	public void _OnAnswer(string strid){
		if (info != null) {
			// strid is the answer id bound to the row's button; text that does not parse sends 0.
			int id = 0;int.TryParse (strid, out id);
			MSGC2S_ASKANSWERCHOOSE ma = new MSGC2S_ASKANSWERCHOOSE ();
			ma.chooseindex = id;
			ma.cid = info.cid;
			ma.bVIPCheck = 0;
			UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_ASKANSWERCHOOSE>(ma);
		}
	}

	public void _OnAnswerVip(){
		if (info != null) {
            // When coupons are short, the coupon tip is shown and may call TryAnswerVip later
            // through the delegate; otherwise the answer is sent at once.
            if (info.vipcost > GameCurrency.Coupons)
            {
                UnitySingleton<UIManager>.Instance.TryGoodsTip_Coupon(info.vipcost, 160104, KeyType.QA_VIP, delegate () { TryAnswerVip(); });
            }
            else
            {
                TryAnswerVip();
            }
		}
	}
	void TryAnswerVip(){
		MSGC2S_ASKANSWERCHOOSE ma = new MSGC2S_ASKANSWERCHOOSE ();
		// A VIP answer sends chooseindex 0 with bVIPCheck 1.
		ma.chooseindex = 0;
		ma.cid = info.cid;
		ma.bVIPCheck = 1;
		UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_ASKANSWERCHOOSE>(ma);
	}

	static bool NeedOpen = true;
	public static bool TryOpen(){
		// With NeedOpen true and a player present, it opens only while KEY is 0; with no player it
		// returns NeedOpen.
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null && NeedOpen)
			return UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData (KEY) == 0;
		return NeedOpen;
	}


	public static int askIndex = 0;
	/// <summary>
	/// Stores whether the reply may open the window, then asks for the current question and counts
	/// the request in askIndex.
	/// </summary>
	public static void AskData(bool needOpen){
		NeedOpen = needOpen;
		UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_QUESTASKANSWER>();
		askIndex ++;
	}
	public static void AskData(){
		AskData (true);
	}

	static bool bTryOver = false;
	public static void TryOver(){
		bTryOver = true;
	}
	/// <summary>
	/// Waits two seconds, then switches from the question view to the finished view.
	/// </summary>
	IEnumerator _TryOver(){
		yield return new WaitForSeconds(2.0f);
		o1.SetActive(false);o2.SetActive(true);
	}

}
