/*
 * Runs an eight-slot crystal dial draw. SetData loads the tier for the player's next draw and
 * fills the slots. TrySendGet checks gems and sends the request, asking for confirmation unless
 * the player has opted out. The server's answer arrives through the static RewardMsg, which
 * FixedUpdate picks up once: CheckRewards plans how far the highlight must travel, MoveReward
 * steps it at slowing intervals, and ShowFinalResult shows the next-draw button and the new gem
 * total after a short pause. Show and Hide clear RewardMsg, and Hide also clears the spin state.
 */
using UnityEngine;
using System;

public  class UICrystalDial : MonoBehaviour {

	const string Key_C = "Key_CrystalDial_Get";
	bool bInit = false;
	/// <summary>
	/// InitComponent looks these up once as Item_Crystal1 to Item_Crystal8, and MoveReward steps
	/// through them in index order.
	/// </summary>
	Item_CrystalDial[] items = new Item_CrystalDial[8];

	GameObject objCos, objEnd;
	GameObject btnGet, objGeting, btnSHowNext;
	UILabel labCost, labMyGem;
	int costNum;

	Transform tranCheck;
	/// <summary>
	/// Pause, in seconds, between the highlight stopping and the next-draw button appearing; it is
	/// reset to 0.5 at each stop.
	/// </summary>
	float showFinalTime = 0.5f;
	UILabel labResult;
	int rewardNum;

	/// <summary>
	/// moveTime is the current gap between highlight steps and grows during the slowdown; useTime
	/// counts down to the next step.
	/// </summary>
	float moveTime = 0.1f;
	float useTime = 0.2f;
	ParticleSystem ps;
	/// <summary>
	/// FixedUpdate reads and clears this; rindex is a 1-based slot number, since CheckRewards reads
	/// items[rindex - 1].
	/// </summary>
	public static MSGS2C_MISC_CRYSTALDIAL_RESULT RewardMsg;

	/// <summary>
	/// needMoveNum is the number of highlight steps still to run, so any value above zero means a
	/// spin is in progress; nowShowPos is the slot index under the highlight.
	/// </summary>
	int needMoveNum = 0;
	int nowShowPos = 0;
	bool ShowFinalR = false;
	/// <summary>
	/// Drawn per spin as 1 to 4, since Random.Range with ints excludes the upper bound; it shifts
	/// how many final steps are slowed.
	/// </summary>
	int subSpeedNum = 0;
	void InitComponent()
	{
		if (bInit)
		{
			return;
		}
		bInit = true;
		objCos = transform.FindChild("ObjCost").gameObject;
		objEnd = transform.FindChild("ObjNot").gameObject;
		labMyGem = transform.FindChild("LabMyGemNum").GetComponent<UILabel>();
		
		tranCheck = transform.FindChild("Items/tranCheck");

		btnSHowNext = objCos.transform.FindChild("Btn_ShowNext").gameObject;
		btnGet = objCos.transform.FindChild("Btn_StartGet").gameObject;
		objGeting = objCos.transform.FindChild("Btn_Geting").gameObject;

		labResult = btnSHowNext.transform.FindChild("LabResult").GetComponent<UILabel>();
		labCost = btnGet.transform.FindChild("LabCost").GetComponent<UILabel>();


		ps = tranCheck.transform.FindChild("shansuo").GetComponent<ParticleSystem>();

		for (int i = 0; i < 8; ++i)
		{
			items[i] = transform.FindChild("Items/Item_Crystal"+(i+1).ToString()).GetComponent<Item_CrystalDial>();
		}
	}

	public void Hide()
	{
		RewardMsg = null;
		// A spin still running when the panel closes has its reward reported in a tip, because the
		// animation that would show it is cut short.
		if (needMoveNum > 0)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,string.Format(UnitySingleton<DataManager>.Instance.GetString(101507),rewardNum));
		}
		rewardNum = 0;
		needMoveNum = 0;
		nowShowPos = 0;
		ShowFinalR = false;
		gameObject.SetActive(false);
	}

	public void Show()
	{
		RewardMsg = null;
		gameObject.SetActive(true);
		SetData();
	}

	public void TrySendGet()
	{
		if (GameCurrency.Gem < costNum)
		{
			UnitySingleton<UIManager>.Instance.TryGoodsTip_Gem(costNum);
		}
		else
		{
			// A positive stored setting means the player ticked the option in the confirmation
			// dialog, so the request goes out without asking again.
			if (LocalSetting.GetOnlineSetting(Key_C)>0)
			{
				SureSendMsg();
			}
			else
			{
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel,string.Format(UnitySingleton<DataManager>.Instance.GetString(101508),costNum),MessageDisposType.CrystalDial,OnMessageEvent);
			
			}



		}
	}

	void SureSendMsg()
	{
		MSGC2S_MISC_CRYSTALDIAL_QUEST sendM = new MSGC2S_MISC_CRYSTALDIAL_QUEST();
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendM));
	}

	/// <summary>
	/// Only the OK button sends the request; when bCheck is set the choice is saved under Key_C, so
	/// TrySendGet skips the dialog next time.
	/// </summary>
	void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
	{
		if (Event == EBtnType.OK)
		{
			SureSendMsg();
			if (bCheck)
			{
				LocalSetting.SetOnlineSetting(Key_C, 1);
			}
		}

	}

	void SetData()
	{
		InitComponent();

		// The stored counter holds draws already made, so the next draw uses counter plus one; a
		// null tier shows the end panel with the last tier's slots, for display only, and costNum
		// 0.
		int nowCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("CrystalDialCount") + 1;

		CrystalDialInfo curG = UnitySingleton<DataManager>.Instance.GetCrystalDialInfo(nowCount);

		labMyGem.text = GameCurrency.Gem.ToString();

		objGeting.SetActive(false);

		objCos.SetActive(curG!=null);
		objEnd.SetActive(curG==null);

		// The highlight rests on the last slot, so each spin's step count starts from a known
		// position.
		nowShowPos = 7;
		tranCheck.localPosition = items[7].transform.localPosition;

		if (curG != null)
		{
			labCost.text = curG.cost.ToString();
			btnGet.SetActive(true);
			costNum = curG.cost;
			btnSHowNext.SetActive(false);
			for (int i = 0; i < 8; ++i)
			{
				items[i].SetData(curG.cg[i]);
			}
		}
		else
		{
			curG = UnitySingleton<DataManager>.Instance.GetCrystalDialLastInfo();
			costNum = 0;
			if (curG != null)
			{
				for (int i = 0; i < 8; ++i)
				{
					items[i].SetData(curG.cg[i]);
				}
			}
		}

	}

	public void FixedUpdate()
	{
		if (!bInit)
		{
			return;
		}

		// Clearing the message right after use makes each server answer start exactly one spin.
		if (RewardMsg != null)
		{
			CheckRewards();
			RewardMsg = null;
		}

		MoveReward();

		ShowFinalResult();
	}

	public void ShowNoG()
	{
		UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,UnitySingleton<DataManager>.Instance.GetString(101506));
	}

	public void ShowNext()
	{
		btnSHowNext.SetActive(false);
		SetData();
	}

	public void CheckRewards()
	{

		// The step count covers three full laps plus whatever brings the highlight to slot rindex
		// - 1 from any start p, since p + rindex + 24 + 7 - p = rindex + 31, which is rindex - 1
		// mod 8. Example: p = 7 and rindex 3 give 27 steps, and (7 + 27) mod 8 = 2.
		int del = 7 - nowShowPos;

		subSpeedNum = UnityEngine.Random.Range(1, 5);

		btnGet.SetActive(false);
		objGeting.SetActive(true);

		needMoveNum = RewardMsg.rindex + 8*3 + del;

		moveTime = 0.1f;
		useTime = 0.1f;

		tranCheck.localPosition = items[nowShowPos].transform.localPosition;

		rewardNum = items[RewardMsg.rindex-1].rewardNum;
		labResult.text = rewardNum.ToString();
		// The label keeps the balance from before the reward until ShowFinalResult replaces it
		// with the current amount.
		labMyGem.text = RewardMsg.gembeforeadd.ToString();

		ps.Play();
	}

	void ShowFinalResult()
	{
		if (!ShowFinalR)
		{
			return;
		}

		// Time.deltaTime read inside FixedUpdate gives the fixed step, so this counts down in
		// seconds.
		showFinalTime -= Time.deltaTime;
		if (showFinalTime <= 0.01f)
		{
			ShowFinalR = false;
			btnSHowNext.SetActive(true);
			labMyGem.text = GameCurrency.Gem.ToString();

		}
	}
	 

	public void MoveReward()
	{
		if (needMoveNum <= 0)
		{
			return;
		}

		useTime -= Time.deltaTime;
		if (useTime <= 0.01f)
		{
			needMoveNum--;


			// Each step taken with fewer than 9 + subSpeedNum steps left adds 0.06 s to the gap.
			// Example: with subSpeedNum 2, the gap grows from 0.16 s after the step leaving 10 up
			// to 0.7 s before the last step.
			if (needMoveNum < (9 + subSpeedNum))
			{
				moveTime += 0.06f;
			}
 

			useTime = moveTime;
			nowShowPos++;
			if (nowShowPos > 7)
			{
				nowShowPos = 0;
			}
			tranCheck.localPosition = items[nowShowPos].transform.localPosition;
			ps.Play();

			// The last step ends the spin and starts the 0.5 s pause before ShowFinalResult
			// reveals the result.
			if (needMoveNum == 0)
			{
				objGeting.SetActive(false);
				showFinalTime = 0.5f;
				ShowFinalR = true;
				UnitySingleton<SoundManager>.Instance.PlaySoundForce(2034, false);
			}
			else
			{
				UnitySingleton<SoundManager>.Instance.PlaySoundForce(2033, false);
			}
		}
	}
}
