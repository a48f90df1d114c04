/*
 * Fills one row of the power-up list from a StrongerMenu entry and an optional fight-power target,
 * and sends the player onward when the row's button is pressed. SetData looks up the child widgets
 * once and sets the name, icon and which buttons show. It then fills the texts either from the
 * entry's description or, for ListType 1, through a per-system routine chosen by StrongType. Each
 * routine reads the player's progress, walks the entry's ordered targets to pick one to show,
 * writes a colored current/required count into labTarget and sets myFightPower before the
 * fight-power lines are written. The routine's bool decides whether the finished marker or the go
 * button shows.
 */
using UnityEngine;

public class Item_BeStrong : MonoBehaviour
{
	private UILabel labName;
	private UILabel labTip_1;
	private UILabel labTip_2;
	private UILabel labTarget;
	private UISprite sprIcon;
	private GameObject btnGoStrong;
	private GameObject btnGoTarget;
	private GameObject objFinishi;

	/// <summary>
	/// Entry passed to the last SetData; the click handlers and all fill routines read it, so
	/// SetData has to run before any of them.
	/// </summary>
	private StrongerMenu myData;
	private StongTypeTarget myTarget;
	/// <summary>
	/// Target chosen by the last fill routine: the first one the player has not met, or the last
	/// one when all are met.
	/// </summary>
	private StrongerTarget showTargetInfo;
	/// <summary>
	/// Written by each fill routine, some through an out parameter, and read by SetFPData, so it
	/// must be set before that call.
	/// </summary>
	private int myFightPower;
	private bool bInit = false;
	/// <summary>
	/// Finds the child widgets by name once; the bInit guard lets SetData call it every time at no
	/// cost.
	/// </summary>
	private void InitComponent()
	{
		if (bInit)
			return;

		bInit = true;
		labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
		labTip_1 = transform.FindChild("Lab_Tip_1").GetComponent<UILabel>();
		labTip_2 = transform.FindChild("Lab_Tip_2").GetComponent<UILabel>();
		labTarget = transform.FindChild("Lab_Target").GetComponent<UILabel>();
		sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
		btnGoStrong = transform.FindChild("Btn_GoStrong").gameObject;
		btnGoTarget = transform.FindChild("Btn_GoToGet").gameObject;
		objFinishi = transform.FindChild("IsFinish").gameObject;
	}

	/// <summary>
	/// 赋值
	/// </summary>
	public void SetData(StrongerMenu sm, StongTypeTarget stt)
	{
		InitComponent();

		myData = sm;
		myTarget = stt;
		labName.text = UnitySingleton<DataManager>.Instance.GetString(myData.NameIndex);
		sprIcon.spriteName = myData.IconName;
		// ListType 2 rows show only the go-to-get button; the others show the go button and the
		// finished marker, which SetStrongerData then narrows.
		btnGoStrong.SetActive(sm.ListType != 2);
		objFinishi.SetActive(sm.ListType != 2);
		btnGoTarget.SetActive(sm.ListType == 2);
		// Only ListType 1 gets per-system progress; every other ListType, 2 included, shows just
		// the entry's description.
		if(myData.ListType == 1)
		{
			SetStrongerData();
		}
		else
		{
			SetMaterialData();
		}
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the description in labTip_1 and clears the target line; labTip_2 is hidden because no
	/// fight-power target applies here.
	/// </summary>
	private void SetMaterialData()
	{
		labTip_2.gameObject.SetActive(false);
		labTip_1.text = UnitySingleton<DataManager>.Instance.GetString(myData.DescID);
		labTarget.text = string.Empty;
	}

	/// <summary>
	/// 如果道具充足 则被按钮
	/// </summary>
	public void ShowGetMaterial()
	{
		// A positive NoGoodIndex shows a tip instead of navigating; otherwise the reopen data for
		// the go-way's UI is set before GoWay runs.
		if (myData.NoGoodIndex > 0)
		{
			UnitySingleton<UIManager>.Instance.ShowNoGoodTip(myData.NoGoodIndex, myData.NoGoodDesc, null);
		}
		else
		{
			UIManager.SetUIReOpenData(96, myData.goWay.UIID, null);
			myData.goWay.GoWay(0, null);
		}
	}

	public void GoToStrongWay()
	{
		// Does nothing when the entry has no go-way.
		if(myData.goWay != null)
		{
			UIManager.SetUIReOpenData(96, myData.goWay.UIID, null);
			myData.goWay.GoWay(0, null);
		}
	}

	/// <summary>
	/// 变强相关显示
	/// </summary>
	private void SetStrongerData()
	{
		bool show = false;

		// Below the entry's unlock level the row shows zero fight power and the not-open text,
		// hides both the go button and the finished marker, and skips the per-system check.
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < myData.Level)
		{
			labTip_1.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500098), 0);
			labTarget.text = UnitySingleton<DataManager>.Instance.GetString(myData.NotOpenIndex);
			labTip_2.gameObject.SetActive(false);
			btnGoStrong.SetActive(false);
			objFinishi.SetActive(false);
			return;
		}

		// A StrongType not listed here leaves show false, so the go button appears and the
		// finished marker is hidden.
		switch(myData.StrongType)
		{
		case 4://强化
			show = SetUpgradeData();
			break;
		case 6://符石
			show = SetRuneData();
			break;
		case 7://精灵
			show = SetGenieData();
			break;
		case 8:///坐骑
			show = SetRideData();
			break;
		case 9://勋章
			show = SetMedelData();
			break;
		case 10://宝石
			show = SetInlayData();
			break;
		case 11://洗练
			show = SetRecastData();
			break;
		case 12://符文
			show = SetEquipQualityData();
			break;
		case 13://骑士
			show = SetKnightData();
			break;
		case 15://套装
			show = SetSuitData();
			break;
		case 16://翅膀
			show = SetWingData();
			break;
		case 17://长老
			show = SetElderData();
			break;
		}
		btnGoStrong.SetActive(!show);
		objFinishi.SetActive(show);
	}

	/// <summary>
	/// labTip_2 appears only when a target exists. Below Min it shows the Min string, otherwise the
	/// Max string; e.g. with Min 5000 and Max 9000, fight power 4200 shows the 5000 line and 6000
	/// shows the 9000 line.
	/// </summary>
	private void SetFPData()
	{
		labTip_1.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500098), myFightPower);
		labTip_2.gameObject.SetActive(myTarget != null);
		if(myTarget != null)
		{
			if (myFightPower < myTarget.Min)
			{
				labTip_2.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500099), myTarget.Min);
			}
			else
			{
				labTip_2.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500100), myTarget.Max);
			}
		}
	}


	/// <summary>
	/// 设置 强化数据
	/// </summary>
	private bool SetUpgradeData()
	{
		//一定START
		int sumLv = 0;
		UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyEquipUpGradeInfo(out sumLv, out myFightPower);
		//一定END
		bool result = true;
		// Targets are checked in list order; the first one sumLv falls short of is shown and ends
		// the loop as unmet. If none falls short, the last target is shown and the result stays
		// true. E.g. sumLv 25 with Info_1 values 10, 20, 30 stops at 30 and shows a red (25/30).
		for (int i = 0; i < myData.targets.Count; i++)
		{
			if (sumLv < myData.targets[i].Info_1 )
			{
				showTargetInfo = myData.targets[i];
				result = false;
				break;
			}
			else if(i == myData.targets.Count-1)
			{
				showTargetInfo = myData.targets[i];
			}
		}
		labTarget.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(myData.DescID), showTargetInfo.Info_1);
		// NGUI color markup: when unmet only the current count is red; when met the whole count is
		// green.
		labTarget.text += !result ?
			"([ff0000]" + sumLv + "[-]/" + showTargetInfo.Info_1 + ")" :
			"[96ff00](" + sumLv + "/" + showTargetInfo.Info_1 + ")[-]";
		SetFPData();
		return result;
	}
	/// <summary>
	/// 设置 技能符石 数据
	/// </summary>
	private bool SetRuneData()
	{
		bool result = true;
		int runeCount = 0;
		// Info_2 is passed as the rune quality and Info_1 is the count needed at that quality; the
		// count shown is the one for the target the loop stopped on.
		for (int i = 0; i < myData.targets.Count; i++)
		{
			runeCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyEquipRuneNumByQuality(myData.targets[i].Info_2);
			if (runeCount < myData.targets[i].Info_1)
			{
				showTargetInfo = myData.targets[i];
				result = false;
				break;
			}
			else if (i == myData.targets.Count - 1)
			{
				showTargetInfo = myData.targets[i];
			}
		}
		// Fight power here comes from otherSystemFPMsg and is zero when that message is absent.
		myFightPower = UnitySingleton<DataManager>.Instance.otherSystemFPMsg == null ? 0 : UnitySingleton<DataManager>.Instance.otherSystemFPMsg.totempwr;
		labTarget.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(myData.DescID),
				showTargetInfo.Info_1, Helper.GetQualityNameString(showTargetInfo.Info_2));
		labTarget.text += !result ?
			"([ff0000]" + runeCount + "[-]/" + showTargetInfo.Info_1 + ")" :
			"[96ff00](" + runeCount + "/" + showTargetInfo.Info_1 + ")[-]";
		SetFPData();
		return result;
	}
	/// <summary>
	/// 设置 精灵 数据
	/// </summary>
	private bool SetGenieData()
	{
		bool result = true;
		uint geineLv = 0;
		for (int i = 0; i < myData.targets.Count; i++)
		{
			geineLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGenieEvoLv((uint)(myData.targets[i].Info_1));
			// A genie target counts as met only when the genie identified by Info_1 has reached
			// its maximum evolution level.
			if (!UnitySingleton<DataManager>.Instance.GetGenieIsLevelMax((uint)(myData.targets[i].Info_1), geineLv))
			{
				showTargetInfo = myData.targets[i];
				result = false;
				break;
			}
			else if (i == myData.targets.Count - 1)
			{
				showTargetInfo = myData.targets[i];
			}
		}
		myFightPower = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGenieFightPower();
		labTarget.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(myData.DescID), UnitySingleton<DataManager>.Instance.GetGenieEvoName((uint)showTargetInfo.Info_1));
		// Progress is shown as 0/1 or 1/1 because each target is a yes/no check.
		labTarget.text += !result ?
			"([ff0000]0[-]/1)" :
			"[96ff00](1/1)[-]";
		SetFPData();
		return result;
	}
	/// <summary>
	/// 设置 坐骑 数据
	/// </summary>
	private bool SetRideData()
	{
		bool result = true;
		int rank = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyRideRank();
		for (int i = 0; i < myData.targets.Count; i++)
		{
			// The player's ride rank is compared against each target's Info_1; the label shows 0/1
			// or 1/1 rather than the rank.
			if (rank < myData.targets[i].Info_1)
			{
				showTargetInfo = myData.targets[i];
				result = false;
				break;
			}
			else if (i == myData.targets.Count - 1)
			{
				showTargetInfo = myData.targets[i];
			}
		}
		myFightPower = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyRideSystemFightPower();
		labTarget.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(myData.DescID), showTargetInfo.Info_1);
		labTarget.text += !result ?
			"([ff0000]0[-]/1)" :
			"[96ff00](1/1)[-]";
		SetFPData();
		return result;
	}
	/// <summary>
	/// 设置 勋章 数据
	/// </summary>
	private bool SetMedelData()
	{
		int curLv = 0;
		bool result = true;
		for (int i = 0; i < myData.targets.Count; i++)
		{
			// Info_1 identifies the medal and Info_2 is the level needed; curLv keeps the level
			// from the last target checked.
			curLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetActivateMedalLv((uint)myData.targets[i].Info_1);
			if (curLv < myData.targets[i].Info_2)
			{
				showTargetInfo = myData.targets[i];
				result = false;
				break;
			}
			else if (i == myData.targets.Count - 1)
			{
				showTargetInfo = myData.targets[i];
			}
		}
		myFightPower = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerMedelPower();

		string medalName = UnitySingleton<DataManager>.Instance.GetMedalInfoName(showTargetInfo.Info_1);
		// A zero level on that medal switches to a separate text and a red (0/1) in place of the
		// level count.
		if (curLv == 0)
		{
			labTarget.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500101), medalName);
			labTarget.text += "[ff0000](0/1)[-]";
		}
		else
		{
			labTarget.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(myData.DescID), medalName, showTargetInfo.Info_2);
			labTarget.text += !result ?
				"([ff0000]" + curLv + "[-]/" + showTargetInfo.Info_2 + ")" :
				"[96ff00](" + curLv + "/" + showTargetInfo.Info_2 + ")[-]";
		}
		SetFPData();
		return result;
	}
	/// <summary>
	/// 设置 装备图谱宝石镶嵌 数据
	/// </summary>
	private bool SetInlayData()
	{
		//一定START
		int sumLv = 0;
		UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyEquipInlayInfo(out sumLv, out myFightPower);
		//一定END
		bool result = true;
		for (int i = 0; i < myData.targets.Count; i++)
		{
			if (sumLv < myData.targets[i].Info_1)
			{
				showTargetInfo = myData.targets[i];
				result = false;
				break;
			}
			else if (i == myData.targets.Count - 1)
			{
				showTargetInfo = myData.targets[i];
			}
		}
		labTarget.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(myData.DescID), showTargetInfo.Info_1);
		labTarget.text += !result ?
			"([ff0000]" + sumLv + "[-]/" + showTargetInfo.Info_1 + ")" :
			"[96ff00](" + sumLv + "/" + showTargetInfo.Info_1 + ")[-]";
		SetFPData();
		return result;
	}
	/// <summary>
	/// 设置 装备图谱潜能洗练 数据
	/// </summary>
	private bool SetRecastData()
	{
		//一定START
		int sumLv = 0;
		// The fight power from this call is replaced below by the value in otherSystemFPMsg before
		// SetFPData reads it.
		UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyEquipRecastInfo(out sumLv, out myFightPower);
		//一定END
		bool result = true;
		for (int i = 0; i < myData.targets.Count; i++)
		{
			if (sumLv < myData.targets[i].Info_1)
			{
				showTargetInfo = myData.targets[i];
				result = false;
				break;
			}
			else if (i == myData.targets.Count - 1)
			{
				showTargetInfo = myData.targets[i];
			}
		}
		labTarget.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(myData.DescID), showTargetInfo.Info_1);
		labTarget.text += !result ?
			"([ff0000]" + sumLv + "[-]/" + showTargetInfo.Info_1 + ")" :
			"[96ff00](" + sumLv + "/" + showTargetInfo.Info_1 + ")[-]";

		myFightPower = UnitySingleton<DataManager>.Instance.otherSystemFPMsg == null ? 0 : UnitySingleton<DataManager>.Instance.otherSystemFPMsg.plshpwr;
		SetFPData();
		return result;
	}
	/// <summary>
	/// 设置 装备品质达到x件y阶 数据
	/// </summary>
	private bool SetEquipQualityData()
	{
		bool result = true;
		int equipCount = 0;
		for (int i = 0; i < myData.targets.Count; i++)
		{
			// Counts equipment matching Info_2 and Info_3, which the label shows as a quality name
			// and a third value; Info_1 is the number of pieces needed.
			equipCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyEquipQSNum(myData.targets[i].Info_2, myData.targets[i].Info_3);
			if (equipCount < myData.targets[i].Info_1)
			{
				showTargetInfo = myData.targets[i];
				result = false;
				break;
			}
			else if (i == myData.targets.Count - 1)
			{
				showTargetInfo = myData.targets[i];
			}
		}
		myFightPower = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyEquipFightPower();
		labTarget.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(myData.DescID), showTargetInfo.Info_1,
				Helper.GetQualityNameString(showTargetInfo.Info_2), showTargetInfo.Info_3);
		labTarget.text += !result ?
			"([ff0000]" + equipCount + "[-]/" + showTargetInfo.Info_1 + ")" :
			"[96ff00](" + equipCount + "/" + showTargetInfo.Info_1 + ")[-]";
		SetFPData();
		return result;
	}
	/// <summary>
	/// 设置 指定骑士解锁 数据
	/// </summary>
	private bool SetKnightData()
	{
		int id = UnitySingleton<PlayerManager>.Instance.MainPlayer.KnightID;
		bool result = true;
		for (int i = 0; i < myData.targets.Count; i++)
		{
			// The current KnightID is compared numerically with Info_1, so any id at or above the
			// target counts as met.
			if (id < myData.targets[i].Info_1)
			{
				showTargetInfo = myData.targets[i];
				result = false;
				break;
			}
			else if (i == myData.targets.Count - 1)
			{
				showTargetInfo = myData.targets[i];
			}
		}

		myFightPower = UnitySingleton<DataManager>.Instance.GetKnightPower();
		labTarget.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(myData.DescID), UnitySingleton<DataManager>.Instance.GetKnightName(showTargetInfo.Info_1));
		labTarget.text += !result ?
			"[ff0000](0/1)[-]" :
			"[96ff00](1/1)[-]";
		SetFPData();
		return result;
	}
	/// <summary>
	/// 设置 套装 数据
	/// </summary>
	private bool SetSuitData()
	{
		int suitLv = 0;
		bool result = true;
		// Current levels for suit kinds 1 and 2 are read once before the loop.
		int nowLv1 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyEquipSuitInfo(1);
		int nowLv2 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyEquipSuitInfo(2);

		for (int i = 0; i < myData.targets.Count; i++)
		{
			// A kind-1 target is met when either suit level reaches Info_2; a kind-2 target needs
			// nowLv2 alone. E.g. Info_2 3 with nowLv1 1 and nowLv2 4 meets both kinds. A target
			// with any other Info_1 is never unmet.
			if ((myData.targets[i].Info_1 == 1 && nowLv1 < myData.targets[i].Info_2 && nowLv2 < myData.targets[i].Info_2)
				|| (myData.targets[i].Info_1 == 2 && nowLv2 < myData.targets[i].Info_2))
			{
				showTargetInfo = myData.targets[i];
				result = false;
				break;
			}
			else if (i == myData.targets.Count - 1)
			{
				showTargetInfo = myData.targets[i];
			}
		}

		// The count shown uses the level of the suit kind named by the chosen target.
		suitLv = showTargetInfo.Info_1 == 1 ? nowLv1 : nowLv2;
		if (showTargetInfo.Info_1 == 1)
			labTarget.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(myData.DescID), showTargetInfo.Info_2, UnitySingleton<DataManager>.Instance.GetString(501760));
		else
			labTarget.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(myData.DescID), showTargetInfo.Info_2, UnitySingleton<DataManager>.Instance.GetString(501759));
		labTarget.text += !result ?
			"([ff0000]" + suitLv + "[-]/" + showTargetInfo.Info_2 + ")" :
			"[96ff00](" + suitLv + "/" + showTargetInfo.Info_2 + ")[-]";

		myFightPower = UnitySingleton<DataManager>.Instance.otherSystemFPMsg == null ? 0 : UnitySingleton<DataManager>.Instance.otherSystemFPMsg.suitpwr;
		SetFPData();
		return result;
	}

	/// <summary>
	/// 设置 翅膀 数据
	/// </summary>
	private bool SetWingData()
	{
		int wingLv = 0;
		myFightPower = 0;

		UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyEquipWingInfo(out wingLv, out myFightPower);

		bool result = true;
		for (int i = 0; i < myData.targets.Count; i++)
		{
			// Met once wingLv reaches Info_1; the label shows 0/1 or 1/1 rather than the level.
			if (wingLv < myData.targets[i].Info_1)
			{
				showTargetInfo = myData.targets[i];
				result = false;
				break;
			}
			else if (i == myData.targets.Count - 1)
			{
				showTargetInfo = myData.targets[i];
			}
		}
		labTarget.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(myData.DescID), showTargetInfo.Info_1);
		labTarget.text += !result ?
			"[ff0000](0/1)[-]" :
			"[96ff00](1/1)[-]";

		SetFPData();
		return result;
	}

	/// <summary>
	/// 设置 长老 数据
	/// </summary>
	private bool SetElderData()
	{
		
		int occupation = UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation;
		bool result = true;

		// Every target is visited without stopping. Occupation 1, 2 or 3 picks Info_1, Info_2 or
		// Info_3 as the elder id, so result and myFightPower end up coming from the last target.
		// Any other occupation leaves result true and myFightPower unchanged.
		for (int i = 0; i < myData.targets.Count; i++)
		{
			switch (occupation)
			{
				case 1:
					result = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderIsOpen(myData.targets[i].Info_1);
					myFightPower = UnitySingleton<DataManager>.Instance.GetElderFightPowerByEID((uint)myData.targets[i].Info_1);
					break;
				case 2:
					result = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderIsOpen(myData.targets[i].Info_2);
					myFightPower = UnitySingleton<DataManager>.Instance.GetElderFightPowerByEID((uint)myData.targets[i].Info_2);
					break;
				case 3:
					result = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderIsOpen(myData.targets[i].Info_3);
					myFightPower = UnitySingleton<DataManager>.Instance.GetElderFightPowerByEID((uint)myData.targets[i].Info_3);
					break;
			}
			showTargetInfo = myData.targets[i];
		}

		// The elder name is always looked up from Info_1, whatever the occupation.
		labTarget.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(myData.DescID), UnitySingleton<DataManager>.Instance.GetElderNameByEID((uint)showTargetInfo.Info_1));
		labTarget.text += !result ?
			"[ff0000](0/1)[-]" :
			"[96ff00](1/1)[-]";

		// The fight-power line is written here directly, without SetFPData, and labTip_2 is
		// hidden.
		labTip_1.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500098), myFightPower);//戦力：{0}
		labTip_2.gameObject.SetActive(false);
		return result;
	}
}
