/*
 * Drives the alchemy window. SetData reads the hire counter and the gold-room counter from player
 * data, then fills the cost and remaining-count labels and the canHire and canGoKuangdong flags.
 * SetDayNum shows progress toward the daily target and whether its reward can be claimed. Other
 * code signals changes through the static fields daytargetvalue, refeshDay and HireGoblin, which
 * FixedUpdate consumes once and then resets. Show sends the day-value request, fills the panel and
 * starts the speech bubble, whose timers UpdateTalk runs on every fixed step. Purchases check the
 * player's currency first and send their network message only through the coupon tip callback.
 */
using UnityEngine;

public class UIAlchemy : UIWindow {

	private int _DayValue = 0;
	/// <summary>
	/// A value of -1 means nothing is pending. Any value of 0 or more is copied into _DayValue,
	/// shown, and reset to -1 on the next FixedUpdate.
	/// </summary>
	public static int daytargetvalue = -1;
	public static bool refeshDay = false;
	public static bool HireGoblin = false;

	void FixedUpdate ()
	{
		if(daytargetvalue>-1)
		{
			_DayValue = daytargetvalue;
			SetDayNum();
			daytargetvalue = -1;
		}
		if(refeshDay)
		{
			RefreshAllData();
			refeshDay = false;
		}
		if(HireGoblin)
		{
			ShowHireEffect();
			HireGoblin = false;
		}
		UpdateTalk();
	}

	void ShowHireEffect()
	{
		//先关再开矿车——必须加才会再播，不知道为什么之前不用这么做
		objKuangChe.SetActive(false);
		objKuangChe.SetActive(true);
		RefreshAllData();
		ShowTalk(true);
	}

	void UpdateTalk()
	{
		if(nowIsTalk)
		{
			// While the bubble is shown, talkTime counts down from 5 seconds and then hides it.
			// Otherwise autoTalktime counts down from 10 seconds and shows a random opening line.
			// A new line therefore appears about 15 seconds after the previous one.
			talkTime-=Time.deltaTime;
			if(talkTime<=0.01f)
			{
				objTalk.SetActive(false);
				nowIsTalk = false;
			}
		}
		else
		{
			autoTalktime-=Time.deltaTime;
			if(autoTalktime<=0.01f)
			{
				ShowTalk(false);
			}
		}
	}
	void ShowTalk(bool isHireTalk)
	{
		int TalkID = 0;
		int TalkIndex = 0;
		if(isHireTalk)
		{
			// A hire picks from prayTalk and any other call picks from openTalk. The integer
			// Random.Range excludes its upper bound, so the index stays inside the list.
			TalkIndex = Random.Range(0,UnitySingleton<DataManager>.Instance.alchemyConfig.prayTalk.Count);
			TalkID = UnitySingleton<DataManager>.Instance.alchemyConfig.prayTalk[TalkIndex].lanID;
		}
		else
		{
			TalkIndex = Random.Range(0,UnitySingleton<DataManager>.Instance.alchemyConfig.openTalk.Count);
			TalkID = UnitySingleton<DataManager>.Instance.alchemyConfig.openTalk[TalkIndex].lanID;
		}
		labTalk.text = UnitySingleton<DataManager>.Instance.GetString(TalkID);
		objTalk.SetActive(true);
		talkTime = 5f;
		autoTalktime = 10f;
		nowIsTalk = true;
	}

	public override void Hide ()
	{
		base.Hide ();
	}

	void InitComponent()
	{
		if(bInit)
		{
			return;
		}
		labDayTarget = transform.FindChild("Lab_Target").GetComponent<UILabel>();
		labGold = transform.FindChild("Lab_Gold").GetComponent<UILabel>();
		labGem = transform.FindChild("Lab_Gem").GetComponent<UILabel>();
		labDoTime = transform.FindChild("Lab_DoSelf").GetComponent<UILabel>();
		labHire = transform.FindChild("Lab_HireTime").GetComponent<UILabel>();
		objBtnGet =transform.FindChild("btn_Get").gameObject;
		objTip = transform.FindChild("Label_Tip").gameObject;
		objKuangChe = transform.FindChild("kuangche").gameObject;
		objKuangDong = transform.FindChild("kuangdong").gameObject;
		objTalk = transform.FindChild("ObjTalk").gameObject;
		labTalk = objTalk.transform.FindChild("LabTalk").GetComponent<UILabel>();
		objRewardisget =transform.FindChild("ObjIsGet").gameObject;

		sprHireBg = transform.FindChild("btn_Hire").GetComponent<UISprite>();
		labGOBG = transform.FindChild("btn_DoSelf/Label").GetComponent<UILabel>();
		labGOBGEx = transform.FindChild("btn_DoSelf/labNum").GetComponent<UILabel>();
		sliDay = transform.FindChild("ProgressTarget").GetComponent<UISlider>();
	}

	public void SendRequest()
	{
		MSGC2S_COUNTRY_GETVAR netMsg = new MSGC2S_COUNTRY_GETVAR();
		// This asks the server for the country variable named by the config's DayTargetScript,
		// using country id 0.
		netMsg.countryid = 0;
		netMsg.szVarName = UnitySingleton<DataManager>.Instance.alchemyConfig.DayTargetScript;
		netMsg.clientparam = 78;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(netMsg));
	}

	public override void Show ()
	{
		base.Show ();
		// SetDayNum is not called here. The day label changes only when daytargetvalue or
		// refeshDay is later set and FixedUpdate picks it up.
		SendRequest();
		SetData();
		ShowTalk(false);
	}

	public void SetDayNum()
	{
		labDayTarget.text = _DayValue.ToString()+"/"+UnitySingleton<DataManager>.Instance.alchemyConfig.DayReardTarget.ToString();
		// The reward is reachable once the day value reaches DayReardTarget. The 1f makes the
		// slider division floating point, so 30 of 50 gives 0.6 rather than 0.
		bool bGet = _DayValue>=UnitySingleton<DataManager>.Instance.alchemyConfig.DayReardTarget;
		sliDay.value= 1f*_DayValue/UnitySingleton<DataManager>.Instance.alchemyConfig.DayReardTarget;
		int receive = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("GetGemToGoldReward");
		// A nonzero receive value hides the claim button and the mine, whatever the progress. The
		// claimed marker shows only when the value is exactly 1.
		objBtnGet.SetActive(receive!=0?false:bGet);
		objKuangDong.SetActive(receive!=0?false:bGet);
		objRewardisget.SetActive(receive==1);
		objTip.SetActive(!bGet);
		// This method can only raise canGetReward. Nothing here clears it, whether for a claimed
		// reward or for a value that has dropped below the target.
		if(receive==0)
		{
			if(bGet)
			{
				canGetReward = true;
			}
		}
	}

	private void RefreshAllData()
	{
		SetData();
		SetDayNum();
	}

	public void GetServerReward()
	{
		if(canGetReward)
		{
			MSGC2S_MISC_GETSERVERGOLDREWARD sendMsg = new MSGC2S_MISC_GETSERVERGOLDREWARD();
			UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendMsg));
		}
	}

	/// <summary>
	/// When touchInfo is present its labels are still filled, but the remaining-hire text always
	/// shows 0 and canHire always ends false.
	/// </summary>
	void SetNoHire(AlchemyTouch touchInfo)
	{
		if(touchInfo!=null)
		{
			labGem.text = touchInfo.payGem.ToString();
			canHire = true;
			labGold.text = ((int)(UnitySingleton<DataManager>.Instance.GetAlchemyGoldValue()*touchInfo.Prop)).ToString();
		}
		labHire.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100333),0);
		canHire = false;
	}

	public void GoKuangDong()
	{
		if(canGoKuangdong)
		{
			// The missing-gem tip appears only when the cost exceeds both coupons and gems. For
			// example, a cost of 50 with 20 coupons and 60 gems goes to the coupon tip, which
			// calls _SendGoGRMsg.
			if(goGOBG>GameCurrency.Coupons && goGOBG> GameCurrency.Gem)
			{
				UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0);
			}
			else
			{
				UnitySingleton<UIManager>.Instance.TryGoodsTip_Coupon(goGOBG,100575,KeyType.GoGoldRoom,_SendGoGRMsg);
			}
		}
	}

	public void SendHireMsg()
	{
		if(canHire)
		{
			 if(hireCost>GameCurrency.Coupons && hireCost>GameCurrency.Gem)
			{
				UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0);
			}
			else
			{
				UnitySingleton<UIManager>.Instance.TryGoodsTip_Coupon(hireCost,100575,KeyType.HireSprite,_SendHireMsg);
			}
		}
	}

	void _SendHireMsg() 
	{
		MSGC2S_MISC_GEMTOGOLD mmsg = new MSGC2S_MISC_GEMTOGOLD();
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mmsg));
	}

	void _SendGoGRMsg()
	{
		MSGC2S_COPYROOM_BUYGOLDROOMCOUNT cmsg = new MSGC2S_COPYROOM_BUYGOLDROOMCOUNT();
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cmsg));
	}

	public void SetData()
	{
		InitComponent();
		Player Mainplayer = UnitySingleton<PlayerManager>.Instance.MainPlayer;
		int gd = Mainplayer.GetIntData(UnitySingleton<DataManager>.Instance.alchemyConfig.GoDuplicateScrip);
		int gh = Mainplayer.GetIntData(UnitySingleton<DataManager>.Instance.alchemyConfig.HireScript);
		// gh counts the hires already done, so the next hire's row is gh+1. Likewise the next
		// gold-room cost comes from row gd+1.
		AlchemyTouch touchInfo = UnitySingleton<DataManager>.Instance.GetalchemyTouchInfo(gh+1);
		hireCost = 0;
		goGOBG = UnitySingleton<DataManager>.Instance.GetGoldRoomConst(gd+1);
		// Remaining hires are MaxAlchemyNum minus gh. For example, a maximum of 10 with gh 3 shows
		// 7 and sets hireCost from that row.
		if(UnitySingleton<DataManager>.Instance.MaxAlchemyNum()-gh>0)//未到最大领取上限
		{
			if(touchInfo!=null)//有领取信息
			{
				labGem.text = touchInfo.payGem.ToString();
				canHire = true;
				hireCost = touchInfo.payGem;
				labGold.text = ((int)(UnitySingleton<DataManager>.Instance.GetAlchemyGoldValue()*touchInfo.Prop)).ToString();
				labHire.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100333),(UnitySingleton<DataManager>.Instance.MaxAlchemyNum()-gh).ToString());
			}
			else
			{
				SetNoHire(touchInfo);
			}
		}
		else
		{
			SetNoHire(touchInfo);
		}
		// The dungeon count shown is roomcount plus the stored counter. Entry is allowed only when
		// that sum is above zero, and the button text switches between two strings on that same
		// test.
		int tGoDN = UnitySingleton<DataManager>.Instance.alchemyConfig.roomcount + gd;
		labDoTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100333),tGoDN.ToString());
		canGoKuangdong = tGoDN>0;
		labGOBG.text = canGoKuangdong?UnitySingleton<DataManager>.Instance.GetString(150086):UnitySingleton<DataManager>.Instance.GetString(190092);
		labGOBGEx.text = goGOBG.ToString();
	}

	private UILabel labDayTarget;
	private UILabel labGold;
	private UILabel labGem;
	private UILabel labDoTime;
	private UILabel labHire;
	private UISlider sliDay;
	private GameObject objBtnGet;
	private GameObject objTip;
	private GameObject objRewardisget;
	private bool bInit = false;
	private bool canGoKuangdong = false;
	private bool canGetReward = false;
	private bool canHire = false;
	private int hireCost = 0;
	private int goGOBG = 0;
	private GameObject objKuangDong;
	private GameObject objKuangChe;
	private UISprite sprHireBg;
	private UILabel labGOBG;
	private UILabel labGOBGEx;
	private UISprite sprGoKD;
	private bool nowIsTalk = false;
	private GameObject objTalk;
	private UILabel labTalk;
	private float talkTime = 5f;
	private float autoTalktime = 10f;
}
