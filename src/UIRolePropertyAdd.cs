/*
 * Lets the player stage unassigned property points across four add-point items, preview the
 * resulting stat gains, and then send them to the server. SYPoint holds the player's remaining
 * points, ADPoint the points staged so far, and nowAddInfo maps each item's proIndex to its staged
 * count. AddPoint, SubPoint and SetRecommandPoint change that map and then call _setRPAData, which
 * refreshes the remaining-points label, the matching item and, through FormulaPropShow, the
 * preview on the six display items. FixedUpdate repeats the last add or subtract while
 * AutoAddIndex or AutoSubIndex is set, speeding up until CancelAuto clears them. Show must run
 * first, since it looks up the child components and resets the staged state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRolePropertyAdd : MonoBehaviour
{
	//剩余属性点
	private UILabel labSYPoint;
	private bool bInit;
	private uint SYPoint;//剩余点数
	private uint ADPoint;//加点数
	private GameObject objTJ;
	private GameObject objQX;
	//六个属性加点item
	private Item_RolePropertyAdd[] ItemPros = new Item_RolePropertyAdd[6];
	//加点信息。。
	private Dictionary<int, int> nowAddInfo = new Dictionary<int, int>();
	/// <summary>
	/// Item key that FixedUpdate keeps adding to, and below it the key it keeps subtracting from;
	/// zero means no repeat is active.
	/// </summary>
	private int AutoAddIndex;
	private int AutoSubIndex;
	private float fAutoTime = 0.5f;//加减点数间隔
	private int AutoNum;//连续加点点数
	private Item_RPA[] itemRPA = new Item_RPA[4];

	public UIRolePropertyAdd()
	{
	}

	//初始化组件
	private void InitComponent()
	{
		// Child lookups run once, and later Show calls reuse the cached references.
		if (bInit)
		{
			return;
		}
		bInit = true;
		labSYPoint = base.transform.FindChild("LabelAPoint").GetComponent<UILabel>();
		for (int i = 0; i < 6; i++)
		{
			// Child names are numbered from 1, so index i maps to Item_Base(i+1).
			ItemPros[i] = base.transform.FindChild("Base/Item_Base" + (i + 1)).GetComponent<Item_RolePropertyAdd>();
		}
		for (int j = 0; j < 4; j++)
		{
			this.itemRPA[j] = base.transform.FindChild("ObjAdd/Item_Base" + (j + 1)).GetComponent<Item_RPA>();
		}
		objTJ = base.transform.FindChild("Btn_TJ").gameObject;
		objQX = base.transform.FindChild("Btn_QX").gameObject;
	}

	//显示属性加点
	public void Show()
	{
		base.gameObject.SetActive(true);
		InitComponent();
		ShowInitData();
	}
	//隐藏属性加点
	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	//显示属性
	private void _ShowProp()
	{
		SYPoint = UnitySingleton<PlayerManager>.Instance.MainPlayer.SurplusPropPoint;
		labSYPoint.text = SYPoint.ToString();
		int OccType = UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation;
		if (OccType == 3)
		{
			ItemPros[0].InitData(2);
		}
		else
		{
			ItemPros[0].InitData(1);
		}
		for (int i = 1; i < 6; i++)
		{
			ItemPros[i].InitData();
		}
		//附属属性加点
		for (int i = 0; i < 4; i++)
		{
			this.itemRPA[i].InitData();
		}
	}

	/// <summary>
	/// Stops the held-button repeat and restores the 0.5 s first delay, so the next press starts
	/// slow again; staged points are kept.
	/// </summary>
	public void CancelAuto()
	{
		AutoAddIndex = 0;
		AutoSubIndex = 0;
		AutoNum = 0;
		fAutoTime = 0.5f;
	}

	//初始化属性数据
	public void ShowInitData()
	{
		// Discards all staged points and preview sums, so each Show starts from zero with objTJ
		// visible and objQX hidden.
		nowAddInfo.Clear();
		nowProAddDic.Clear();
		ADPoint = 0;
		objTJ.SetActive(ADPoint == 0);
		objQX.SetActive(ADPoint != 0);
		_ShowProp();
	}

	/// <summary>
	/// //加点
	/// </summary>
	/// <param name="proID"></param>
	public void AddPoint(int proID)
	{
		// Refusing once staged points reach the remaining ones keeps ADPoint at or below SYPoint,
		// and clearing AutoAddIndex ends the repeat there.
		if (SYPoint <= ADPoint)
		{
			AutoAddIndex = 0;
			return;
		}
		// An active subtract repeat blocks adding, and an add repeat is locked to one item, so
		// holding one button can't spill into another.
		if (AutoSubIndex > 0)
		{
			return;
		}
		if (AutoAddIndex > 0 && AutoAddIndex != proID)
		{
			return;
		}
		ADPoint += 1;
		if (nowAddInfo.ContainsKey(proID))
		{
			nowAddInfo[proID]++;
		}
		else
		{
			nowAddInfo[proID] = 1;
		}
		// Recording proID makes FixedUpdate keep adding to this item until CancelAuto clears it.
		AutoAddIndex = proID;
		objTJ.SetActive(ADPoint == 0);
		objQX.SetActive(ADPoint != 0);
		_setRPAData(proID, nowAddInfo[proID]);
	}

	/// <summary>
	/// //减点
	/// </summary>
	/// <param name="proID"></param>
	public void SubPoint(int proID)
	{
		if (ADPoint <= 0)
		{
			return;
		}
		if (AutoAddIndex > 0)
		{
			return;
		}
		if (AutoSubIndex > 0 && AutoSubIndex != proID)
		{
			return;
		}
		// Only items with staged points can be reduced; for any other item the subtract repeat is
		// stopped.
		if (nowAddInfo.ContainsKey(proID) && nowAddInfo[proID] > 0)
		{
			nowAddInfo[proID]--;
			ADPoint -= 1;
			objTJ.SetActive(ADPoint == 0);
			objQX.SetActive(ADPoint != 0);
			AutoSubIndex = proID;
			_setRPAData(proID, nowAddInfo[proID]);
			// Entries that reach zero are dropped, so nowAddInfo holds only positive counts, which
			// SendAddMsg relies on when it sizes its request from Count.
			if (nowAddInfo[proID] == 0)
			{
				nowAddInfo.Remove(proID);
			}
		}
		else
		{
			AutoSubIndex = 0;
		}
	}

	//附属属性加点
	private void _setRPAData(int proID, int num)
	{
		// The label shows SYPoint minus ADPoint, so it reflects staged points before anything is
		// sent; a proID that no item carries updates only the label and skips the preview.
		labSYPoint.text = (SYPoint - ADPoint).ToString();
		int i = 0;
		while (i < 4)
		{
			if (itemRPA[i].proIndex == proID)
			{
				itemRPA[i].SetAddPoint(num);
				FormulaPropShow();
				break;
			}
			else
			{
				i++;
			}
		}
	}

	/// <summary>
	/// Preview gains keyed by proSID, rebuilt from scratch on each FormulaPropShow call.
	/// </summary>
	private Dictionary<int, float> nowProAddDic = new Dictionary<int, float>();

	//计算加点后属性显示。
	public void FormulaPropShow()
	{
		// Each formula row for the occupation adds ProRadio times the item's staged count to its
		// proSID, and rows sharing a proSID are summed, e.g. ratios 2 and 0.5 with 3 points give
		// 7.5.
		nowProAddDic.Clear();
		int occType = UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation;
		for (int i = 0; i < 4; i++)
		{
			int propID = itemRPA[i].proIndex;
			//加新点，如改变属性加点公式需更改此处。
			if (nowAddInfo.ContainsKey(propID) && nowAddInfo[propID] > 0)
			{
				List<ProAddFormula> addformu = UnitySingleton<DataManager>.Instance.GetProAddInfoByOccProID(occType, propID);
				if (null == addformu)
				{
					continue;
				}
				for (int j = 0; j < addformu.Count; j++)
				{
					float f = addformu[j].ProRadio * nowAddInfo[propID];
					if (nowProAddDic.ContainsKey(addformu[j].proSID))
					{
						nowProAddDic[addformu[j].proSID] += f;
					}
					else
					{
						nowProAddDic[addformu[j].proSID] = f;
					}
				}
			}
		}
		// Each display item can show up to two stats; each sum is rounded by adding 0.5 and
		// truncating, so 7.5 becomes 8.
		for (int j = 0; j < 6; j++)
		{
			int x = ItemPros[j].GetSerID1();
			string showstr = string.Empty;
			float value = 0f;
			if (x > 0 && nowProAddDic.ContainsKey(x))
			{
				value = (int)(nowProAddDic[x] + 0.5f);
				// Stat 23 is shown divided by ten with one decimal, so 15 displays as +1.5; other
				// stats show only when positive, except 11 and 12, which show even at zero.
				if (x == 23)
				{
					showstr = "+" + (value / 10f).ToString("F1");
				}
				else
				{
					if (value > 0 || x == 11 || x == 12)
					{
						showstr = "+" + value;
					}
				}
			}
			// The second stat gets no plus sign and is appended after a dash to whatever the first
			// produced.
			x = ItemPros[j].GetSerID2();
			if (x > 0 && nowProAddDic.ContainsKey(x))
			{
				value = (int)(nowProAddDic[x] + 0.5f);
				if (x == 23)
				{
					showstr += "-";
					showstr += (value / 10f).ToString("F1");
				}
				else
				{
					if (value > 0 || x == 11 || x == 12)
					{
						showstr += "-";
						showstr += value;
					}
				}
			}
			ItemPros[j].SetAddProValue(showstr);
		}
	}

	//推荐分配
	public void SetRecommandPoint()
	{
		// Builds a suggested split of all remaining points in passes: a ratio share capped by each
		// stat's level limit, then the favoured stat filled to its limit, then the others in index
		// order, then any leftover split again by ratio.
		var player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
		SYPoint = UnitySingleton<PlayerManager>.Instance.MainPlayer.SurplusPropPoint;
		var point = (int)player.SurplusPropPoint;
		if (point == 0)
		{
			player = null;
			return;
		}
		int occ = player.byOccupation;
		string prop = UnitySingleton<DataManager>.Instance.GetRemmandFunByOcc(occ);
		//分割比例组
		var scale = prop.Split('_');
		float[] aryRatio = new float[4];
		for (int i = 0; i < 4; i++)
		{
			// An entry that fails to parse stays 0, so that stat gets no ratio share.
			float.TryParse(scale[i], out aryRatio[i]);
		}
		// Current stat values are ordered to match aryLimit and extra, whose indexes become the
		// staged keys 30 to 33 at the end.
		ulong[] ProArr = new ulong[] {
            player.GetPlayerFightProperty(1),//力量
			player.GetPlayerFightProperty(4),//智力
            player.GetPlayerFightProperty(3),//速度
            player.GetPlayerFightProperty(2)//体力
        };
		int[] propPointToAdd = new int[4];
		for (int i = 0; i < 4; i++)
		{
			// Example: 10 points with ratio 0.35 give floor(3.5) = 3.
			propPointToAdd[i] = (int)Mathf.Floor(point * aryRatio[i]);
		}

		int[] aryLimit = UnitySingleton<DataManager>.Instance.GetRecommandInfo(occ, player.byLevel);
		int[] extra = new int[4];
		for (int i = 0; i < 4; i++)
		{
			// A stat already at or above its limit gets nothing here; otherwise it gets the
			// smaller of its share and the room left, e.g. share 3, value 18 and limit 20 give 2.
			if ((int)ProArr[i] < aryLimit[i])
				extra[i] += propPointToAdd[i] > (aryLimit[i] - (int)ProArr[i]) ? aryLimit[i] - (int)ProArr[i] : propPointToAdd[i];
		}

		//所剩余的属性点
		point -= extra[0] + extra[1] + extra[2] + extra[3];
		//推荐值
		int nSuggest = 0;
		// Occupations 1, 2 and 3 favour indexes 0, 1 and 3; any other occupation keeps index 0.
		switch (player.byOccupation)
		{
			case 1:
				nSuggest = 0;
				break;
			case 2:
				nSuggest = 1;
				break;
			case 3:
				nSuggest = 3;
				break;
		}
		int currentMax = 0;
		if ((int)ProArr[nSuggest] + extra[nSuggest] < aryLimit[nSuggest])
			currentMax = point < (aryLimit[nSuggest] - (int)ProArr[nSuggest] - extra[nSuggest]) ? point : aryLimit[nSuggest] - (int)ProArr[nSuggest] - extra[nSuggest];
		extra[nSuggest] += currentMax;
		point -= currentMax;

		for (int i = 0; i < 4; i++)
		{
			if (nSuggest == i)
				continue;
			if ((int)ProArr[i] + extra[i] < aryLimit[i])
			{
				var tempPoint = point < (aryLimit[i] - (int)ProArr[i] - extra[i]) ? point : aryLimit[i] - (int)ProArr[i] - extra[i];
				extra[i] += tempPoint;
				point -= tempPoint;
			}
		}

		// Points left after every limit is reached are split by two of the occupation's ratios and
		// floored, and the rounding remainder goes to the first of that pair; for other
		// occupations they stay out of extra.
		if (point > 0)
		{
			switch (player.byOccupation)
			{
				case 1:
					var tempAdd1 = Mathf.FloorToInt(point * aryRatio[0]);
					extra[0] += tempAdd1;
					var tempAdd2 = Mathf.FloorToInt(point * aryRatio[1]);
					extra[1] += tempAdd2;
					point -= tempAdd2 + tempAdd1;
					if (point > 0)
						extra[0] += point;
					break;
				case 2:
					var tempAdd2_1 = Mathf.FloorToInt(point * aryRatio[1]);
					extra[1] += tempAdd2_1;
					var tempAdd3 = Mathf.FloorToInt(point * aryRatio[2]);
					extra[2] += tempAdd3;
					point -= tempAdd2_1 + tempAdd3;
					if (point > 0)
						extra[1] += point;
					break;
				case 3:
					var tempAdd4 = Mathf.FloorToInt(point * aryRatio[3]);
					extra[3] += tempAdd4;
					var tempAdd2_3 = Mathf.FloorToInt(point * aryRatio[1]);
					extra[1] += tempAdd2_3;
					point -= tempAdd2_3 + tempAdd4;
					if (point > 0)
						extra[3] += point;
					break;
			}
		}
		// ADPoint takes all remaining points, so the label reads 0 and AddPoint refuses further
		// adds.
		ADPoint = player.SurplusPropPoint;
		objTJ.SetActive(false);
		objQX.SetActive(true);
		nowAddInfo.Clear();
		// _setRPAData runs for every index, so each item is refreshed, including those receiving
		// zero.
		for (int i = 0; i < 4; i++)
		{
			if (extra[i] > 0)
			{
				nowAddInfo[i + 30] = extra[i];
			}
			this._setRPAData(i + 30, extra[i]);
		}
		player = null;
	}
		
	//加点发送服务器
	public void SendAddMsg()
	{
		// With no item holding staged points, the panel closes without sending.
		bool isAdd = false;
		for (int i = 0; i < 4; i++)
		{
			int proID = this.itemRPA[i].proIndex;
			if (this.nowAddInfo.ContainsKey(proID) && this.nowAddInfo[proID] > 0)
			{
				if (this.nowAddInfo[proID] > 0)
				{
					isAdd = true;
					break;
				}
			}
		}
		if (!isAdd)
		{
			Hide();
			return;
		}
		MSGC2S_PROPERTY_ASSIGNPOINT req = new MSGC2S_PROPERTY_ASSIGNPOINT();
		// The request is sized from nowAddInfo.Count and filled in item order, each entry carrying
		// the item's ServerID rather than its proIndex.
		req.num = (uint)nowAddInfo.Count;
		req.mInfo = new MsgAddPiointInfo[req.num];
		int j = 0;
		for (int i = 0; i < 4; i++)
		{
			int proID = itemRPA[i].proIndex;
			if (nowAddInfo.ContainsKey(proID) && nowAddInfo[proID] > 0)
			{
				MsgAddPiointInfo MsgItem = new MsgAddPiointInfo();
				MsgItem.nProp = (uint)itemRPA[i].ServerID;
				MsgItem.nPoint = (uint)nowAddInfo[proID];
				req.mInfo[j] = MsgItem;
				j++;
			}
		}

		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
		Hide();

	}

	/// <summary>
	/// While a repeat key is set, repeats fire after 0.5, 0.5, 0.45, 0.4 and 0.35 s and then every
	/// 0.03 s; add wins when both keys are set.
	/// </summary>
	private void FixedUpdate()
	{
		if (AutoAddIndex > 0 || AutoSubIndex > 0)
		{
			fAutoTime -= Time.fixedDeltaTime;
			if (fAutoTime < Mathf.Epsilon)
			{
				if (AutoNum < 4)
				{
					fAutoTime = 0.5f - 0.05f * AutoNum;
					AutoNum += 1;
				}
				else
				{
					fAutoTime = 0.03f;
				}
				if (AutoAddIndex > 0)
				{
					AddPoint(AutoAddIndex);
				}
				else
				{
					SubPoint(AutoSubIndex);
				}
			}
		}
	}
}
