/*
 * Displays one treasure entry and lets the player start it. SetData looks up the quality row and
 * the player's level row, then fills the name, the quality and level sprites and up to four reward
 * slots, in the order gold, experience, then listed goods. curPos holds the position this entry
 * stands for, and NowIsDo holds whether it is the treasure in progress, which both SetData and
 * SetDoing set. GetQuest sends a start request for curPos, and OpenQuestUI moves to the quest
 * window only while the entry is in progress. SetData has to run first because it binds the child
 * references.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_AncientTreasure : MonoBehaviour 
{
	private UILabel labName;
	private UISprite sprQuan,sprLevel;
	/// <summary>
	/// InitComponent binds these slots to the children Item_Goods1 to Item_Goods4, and SetData
	/// fills them from index 0 upward.
	/// </summary>
	private Item_Good[] rewards = new Item_Good[4];
	private GameObject objGo,DoTip;
	private GameObject objEffect;
	private int curPos =0;
	private bool bInit =false;
	private int curLevel=0;
	private bool NowIsDo=false;

	void InitComponent()
	{
		if(bInit)
		{
			return;
		}
		bInit =true;
		labName = transform.FindChild("LabName").GetComponent<UILabel>();
		sprQuan = transform.FindChild("sprQ2").GetComponent<UISprite>();
		sprLevel = transform.FindChild("sprQuan").GetComponent<UISprite>();
		for(int ii=0;ii<4;ii++)
		{
			rewards[ii] = transform.FindChild("Item_Goods"+(ii+1).ToString()).GetComponent<Item_Good>();
		}
		objGo = transform.FindChild("Btn_Go").gameObject;
		DoTip = transform.FindChild("LabGetTip").gameObject;
		objEffect = transform.FindChild("effect").gameObject;
	}

	public void SetDoing(int Cpos)
	{
		// The entry counts as in progress when the given position matches the one stored by the
		// last SetData. For example, SetDoing(2) on the entry whose curPos is 2 hides its go
		// button and shows the tip.
		bool bDone = Cpos==curPos;
		objGo.SetActive(!bDone);
		DoTip.SetActive(bDone);
		NowIsDo = bDone;
	}

	public void SetData(int Quan,int pos,bool bDoingNow)
	{
		InitComponent();
		TreasuresQualityInfo qualityInfo = UnitySingleton<DataManager>.Instance.GetTreasuresQualityInfo(Quan);
		// For an unknown quality the entry is hidden and the method returns early, so curLevel,
		// curPos and NowIsDo keep their earlier values.
		if(qualityInfo==null)
		{
			gameObject.SetActive(false);
			return;
		}
		curLevel = Quan;
		gameObject.SetActive(true);
		objEffect.SetActive(Quan==5);
		

		int mylevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
		TreasuresLevelInfo levelInfo = UnitySingleton<DataManager>.Instance.GetTresauresLevelInfo(mylevel);

		labName.text = UnitySingleton<DataManager>.Instance.GetString(qualityInfo.NameIndex);
		// Each reward is the level's base amount times the quality factor, truncated by the cast
		// to long. For example, basegold 1000 with goldfactor 1.5 gives 1500.
		long gold= (long)(1f*levelInfo.basegold*qualityInfo.goldfactor);
		long exp = (long)(1f*levelInfo.baseexp*qualityInfo.expfactor);
        List<TreasuresGoods> goodsList = qualityInfo.GetRewardsList(mylevel);

		Helper.SetGoodQualityName(sprQuan,qualityInfo.quality);
		sprLevel.spriteName = qualityInfo.LevelIconName;

		curPos = pos;
		int listPos=0;
		// Gold and experience take a slot only when positive, so the listed goods can start at
		// slot 0, 1 or 2.
		if(gold>0)
		{
			rewards[listPos++].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(qualityInfo.GoldGIndex),gold,false);
		}
		if(exp>0)
		{
			rewards[listPos++].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(qualityInfo.ExpGIndex),exp,false);
		}
		if(listPos<4)
		{
			for(int ii=0;ii<goodsList.Count;ii++)
			{
				rewards[listPos].gameObject.SetActive(true);
				rewards[listPos++].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(goodsList[ii].goodsindex),goodsList[ii].goodscount,false);
				// Once all four slots are full the loop stops, and any further goods in the list
				// are not shown.
				if(listPos>=4)
				{
					break;
				}
			}
			// Slots past the last filled one are hidden so that rewards from an earlier SetData do
			// not stay visible.
			for(int ii=listPos;ii<4;ii++)
			{
				rewards[ii].gameObject.SetActive(false);
			}
		}

		objGo.SetActive(!bDoingNow);
		DoTip.SetActive(bDoingNow);
		NowIsDo =bDoingNow;
	}

	public bool CheckTreasuresLevel()
	{
		// This is true only for quality 5 or above when this entry is not the one in progress.
		return curLevel>=5 && !NowIsDo;
	}

	public void GetQuest()
	{
		// The flag is true when the player's current treasure position is nonzero. In that case
		// the start request waits for OK on a confirmation message.
		bool IsEmpty = !(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetCurTreasuresPos()==0);
		if(!IsEmpty)
		{
			_sendGetMsg();
		}
		else
		{
			UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel,107062,MessageDisposType.ChangeTreasurePos,OnMessageEvent);
		}
	}

	void OnMessageEvent(MessageDisposType messageType,bool bCheck, EBtnType Event)
	{
		// Only OK on the ChangeTreasurePos message sends the request. Any other button does
		// nothing.
		if( Event == EBtnType.OK )
        {
			switch(messageType)
			{
				case MessageDisposType.ChangeTreasurePos:
					_sendGetMsg();
					break;
			}
		}
	}

	public void OpenQuestUI()
	{
		if(NowIsDo)
		{
			// The treasure quest is looked up before its window opens, and only then is this list
			// window closed.
			UnitySingleton<QuestManager>.Instance.FindAndSetTreasuresQuest();
			UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITreasuresQuest);
			UnitySingleton<UIManager>.Instance.CloseWindowByID(UI_ID_NAME.UIAncientTreasures,false);
		}
	}

	void _sendGetMsg()//讨伐
	{
		MSGC2S_TREASURE_START netMsg = new MSGC2S_TREASURE_START();
		// The server is told which treasure to start through the position stored by SetData.
		netMsg.pos=curPos;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(netMsg));
	}
}
