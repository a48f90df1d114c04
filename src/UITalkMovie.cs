/*
 * Plays a queued NPC dialogue sequence as a full-screen window and, when it ends, may accept or
 * claim the related quest. A show call takes the next entry list from Global.talkMovieList, swaps
 * UI cameras and records the player's position. FixedUpdate then advances one entry at a time
 * through ShowNext and InitData; each entry stays up until its timer runs out or a button advances
 * it. Every exit (end of list, Skip, walking away) runs BeforeHide before Hide, which restores
 * cameras and sends the quest accept or reward request built from the stored quest ids and the
 * doublereward flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITalkMovie : UIWindow
{
	private bool bInit;

	/// <summary>
	/// Local setting key; a value above zero lets double reward claims skip the confirmation
	/// prompt.
	/// </summary>
	private const string Key_TM = "bChehkTalkMovie";

	private GameObject npc;
	private GameObject npc_R;
	private GameObject finger;
	private GameObject guideFinger;
	private BoxCollider box;

	UILabel labName;
	UILabel labTip;
	UITexture texture;
	TweenPosition tp;

	UILabel labName_R;
	UILabel labTip_R;
	UITexture texture_R;
	TweenPosition tp_R;

    UISprite spTalk;
    UILabel labTalk;

	GameObject objAccept;
	GameObject objReward;

	GameObject btnGet;
	GameObject btnDouGet;
	/// <summary>
	/// Seven reward slots filled in order by ShowQuestReward; Init expects children Item_Goods0 to
	/// Item_Goods6 under Reward.
	/// </summary>
	private Item_Good[] rewardGoods = new Item_Good[7];

	private bool bShowReward;
	private bool bShowAccept;

    /// <summary>
    /// Sum of every entry's time in the current list, handed to MyScriptController scaled by 1000
    /// when the talk ends in script mode.
    /// </summary>
    private int talkTime;
	private List<TalkChat> msgList = new List<TalkChat>();
	/// <summary>
	/// False means the next FixedUpdate calls ShowNext; InitData sets it and an expired timer
	/// clears it.
	/// </summary>
	private bool bshow;

	/// <summary>
	/// Seconds left for the current entry, counted down in FixedUpdate.
	/// </summary>
	private float showtime = 20f;

	private int curgID;
	private int curqID;
	private int curqState;
	private int curNPCid;

	private bool isLeft;

	public GameObject objTop;

	/// <summary>
	/// Set to 0 or 1 by the claim buttons in _OnClick and sent with the reward request.
	/// </summary>
	private int doublereward = 0;
	/// <summary>
	/// Currency cost of a double claim, read from the quest in ShowQuestReward and checked in
	/// TryGetReward.
	/// </summary>
	private int NeedGetGem = 0;

	/// <summary>
	/// Player position when the talk opened; Vector3.zero turns off the walk-away check in
	/// FixedUpdate.
	/// </summary>
	Vector3 openPos = Vector3.zero;

	/// <summary>
	/// Caches child references once; the show methods and Hide call it first, so these paths must
	/// exist under this transform.
	/// </summary>
	private void Init()
	{
		if (bInit)
			return;
		bInit = true;

		box = transform.FindChild("bg").GetComponent<BoxCollider>();

		npc = transform.FindChild("NPC").gameObject;
		npc_R = transform.FindChild("NPC_R").gameObject;
		labName = transform.FindChild("NPC/Label_Name").GetComponent<UILabel>();
		labTip = transform.FindChild("NPC/Label_Tip").GetComponent<UILabel>();
		texture = transform.FindChild("NPC/Texture").GetComponent<UITexture>();
		tp = transform.FindChild("NPC/Texture").GetComponent<TweenPosition>();

		labName_R = transform.FindChild("NPC_R/Label_Name").GetComponent<UILabel>();
		labTip_R = transform.FindChild("NPC_R/Label_Tip").GetComponent<UILabel>();
		texture_R = transform.FindChild("NPC_R/Texture").GetComponent<UITexture>();
		tp_R = transform.FindChild("NPC_R/Texture").GetComponent<TweenPosition>();
		finger = transform.FindChild("Finger").gameObject;
		guideFinger = transform.FindChild("GuideFinger").gameObject;

		objAccept = transform.FindChild("Accept").gameObject;
		objReward = transform.FindChild("Reward").gameObject;

		spTalk = transform.FindChild("paopao/bg").GetComponent<UISprite>();
		labTalk = transform.FindChild("paopao/Label_Tip").GetComponent<UILabel>();

		btnGet = transform.FindChild("BtnGet").gameObject;
		btnDouGet = transform.FindChild("BtnDouGet").gameObject;

		for (int i = 0; i < 7; i++)
		{
			rewardGoods[i] = objReward.transform.FindChild("Item_Goods" + i).GetComponent<Item_Good>();
		}
	}

	//显示对话动态特效
	public void ShowTalkSpecial(int LanID,List<ServerShowGood> goods)
	{
		Init();
		if (showWindow)
			return;
		ClearData();
		// The input-blocking collider is only 200 high while a script runs, otherwise 3000 square.
		box.size = MyScriptController.startScript ? new Vector3(3000, 200f, 0) : new Vector3(3000, 3000f, 0);

		UnitySingleton<PlayerManager>.Instance.MainPlayer.CheckWillStopSKill();
		UnitySingleton<UIManager>.Instance.talkMovie_showEnd = false;
		UnitySingleton<SoundManager>.Instance.StopAllRun();
		openPos = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition();
		bshow = false;
		// Takes the whole entry list for this talk; SetTalkTime must follow because it sums
		// msgList.
		msgList = Global.talkMovieList.Dequeue();

		SetTalkTime();

		UnitySingleton<UIManager>.Instance.HideNpcTalk();
		UnitySingleton<UIManager>.Instance.HideUICamera();
		UnitySingleton<UIManager>.Instance.ShowUICamera2();

        QuestManager.bStartFind = false;

		Show();
	}

	/// <summary>
	/// Stored quest ids are cleared only when the window is closed, so a call while a talk is open
	/// returns without disturbing the running one.
	/// </summary>
	public void ShowTalkMovie(int gID = 0, int qID = 0, int qState = 0, int npcid = 0)
	{
		Init();
		if (!showWindow)
		{
			ClearData();
		}
		if (showWindow || UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
			return;
		box.size = MyScriptController.startScript ? new Vector3(3000, 200f, 0) : new Vector3(3000, 3000f, 0);

		UnitySingleton<PlayerManager>.Instance.MainPlayer.CheckWillStopSKill();
		UnitySingleton<UIManager>.Instance.talkMovie_showEnd = false;
		UnitySingleton<SoundManager>.Instance.StopAllRun();
		openPos = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition();
		bshow = false;
		msgList = Global.talkMovieList.Dequeue();

        SetTalkTime();

		UnitySingleton<UIManager>.Instance.HideNpcTalk();
		UnitySingleton<UIManager>.Instance.HideUICamera();
		UnitySingleton<UIManager>.Instance.ShowUICamera2();

        QuestManager.bStartFind = false;

		// These ids are read by ShowQuestReward and, when the talk ends, by BeforeHide to pick the
		// quest message.
		curgID = gID;
		curqID = qID;
		curqState = qState;
		curNPCid = npcid;

		Helper.wantTalkSound((uint)npcid);

		Show();
	}

    /// <summary>
    /// Example: entries with time 3, 0 and 4 give talkTime 7.
    /// </summary>
    private void SetTalkTime()
    {
        talkTime = 0;
        for (int i = 0; i < msgList.Count; ++i)
        {
            talkTime += msgList[i].time;
        }
    }

	/// <summary>
	/// Outside script mode the top bar is fetched once and its button wired to Skip by method name;
	/// later shows only reactivate it, so the click handler is added a single time.
	/// </summary>
	public override void Show()
	{
		if(!MyScriptController.startScript)
		{
			if(objTop !=null)
				objTop.SetActive(true);
			else
			{
				objTop = UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UITalkMovie_Top);
				UIButton btn = Helper.TryGetComponent<UIButton>(objTop.transform.FindChild("Button").gameObject);
				EventDelegate evt = new EventDelegate(this,"Skip");
				btn.onClick.Add(evt);
				objTop.SetActive(true);
				
			}
		}
		
		
		base.Show();
	}

	/// <summary>
	/// Resets the panel for one entry. Order matters: isLeft and the reward flags must be set
	/// before ShowQuestReward, SetData and the texture callback, which all read them.
	/// </summary>
	private void InitData(TalkChat info)
	{
		bshow = true;
		objAccept.SetActive(false);
		objReward.SetActive(false);
		btnGet.SetActive(false);
		btnDouGet.SetActive(false);
		npc_R.SetActive(false);
		npc.SetActive(false);
		finger.SetActive(false);

		// ShowQuestReward 1 shows the claim view, 2 the accept view; both hold the entry until a
		// button is pressed.
		bShowReward = info.ShowQuestReward == 1;
		bShowAccept = info.ShowQuestReward == 2;

		// Reward entries are forced onto the left panel; otherwise isLeft 0 means the left panel.
		isLeft = (info.isLeft == 0 || info.ShowQuestReward != 0);

		if (info.isLeft != 0)
		{
			finger.transform.localPosition = new Vector3(-615f, 40f, 0f);
		}
		else
		{
			finger.transform.localPosition = new Vector3(520f, 40f, 0f);
		}

		// The finger appears only when HaveFinger is 1 and no reward view is shown.
		finger.SetActive(info.HaveFinger == 1 && info.ShowQuestReward == 0);

		texture.mainTexture = null;

		// Example: time 5 gives 5 s, time 0 falls back to 20 s, and any reward view sets 999999 so
		// only a button advances.
		showtime = info.time != 0 ? info.time : 20f;
		showtime = info.ShowQuestReward == 0 ? showtime : 999999f;

		// nameID 0 shows the player's own character name.
		string name = info.nameID == 0 ? PlayerManager.CurUserInfo.CharName : UnitySingleton<DataManager>.Instance.GetString(info.nameID);

		//告知策划的对话效果就在这里了。
		ShowQuestReward();

        objAccept.SetActive(info.ShowQuestReward == 2);

		guideFinger.SetActive(info.HaveGuideFinger == 1);

		SetData(name, UnitySingleton<DataManager>.Instance.GetString(info.stringID),info.HaveFinger);

		// An empty texture path falls back to the portrait for the player's occupation; SetTexture
		// runs when the load finishes.
		string texPath = !string.IsNullOrEmpty(info.texture) ? info.texture : Occupation.GetOccTexture(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation);

		StartCoroutine(AssetBundleManager.loader.LoadTexture(texPath, SetTexture));

		ShowTalk(info.GuideTip, info.PosTalkX, info.PosTalkY);
	}
	
	private void SetData(string name, string talk, int haveFinger)
	{
		if (isLeft)
		{
			labName.text = name;
			labTip.text = talk;
		}
		else
		{
			labName_R.text = name;
			labTip_R.text = talk;
		}
	}

	/// <summary>
	/// Places the finger at the label's local position shifted by the vector from
	/// Helper.GetPosLabel, plus 30 on x and minus on y.
	/// </summary>
	private void SetFinger(UILabel label)
	{
		Vector2 pos = Helper.GetPosLabel(label);

		Vector2 posR;
		Vector3 posc = label.transform.localPosition;
		posR = new Vector2(posc.x , label.transform.localPosition.y);

		finger.transform.localPosition = new Vector3(posR.x + pos.x + 30, posR.y - pos.y, 0f);
	}

	/// <summary>
	/// Load callback; a null texture leaves both portrait panels hidden as InitData left them. The
	/// tween is reset before enabling so each entry slides in again, from x 750 to 450 (mirrored on
	/// the left) over 0.1 s.
	/// </summary>
	public void SetTexture(AssetBundleLoadAssetOperation request)
	{
		Texture tex = request.GetAsset<Texture>();
		if(tex == null)
			return;

		if (isLeft)
		{
			texture.mainTexture = tex;
			npc.SetActive(true);
			tp.from = new Vector3(-750, 75, 0);
			tp.to = new Vector3(-450, 75, 0);
			tp.style = UITweener.Style.Once;
			tp.duration = 0.1f;
			tp.ResetToBeginning();
			tp.enabled = true;
		}
		else
		{
			texture_R.mainTexture = tex;
			npc_R.SetActive(true);
			tp_R.from = new Vector3(750, 75, 0);
			tp_R.to = new Vector3(450, 75, 0);
			tp_R.style = UITweener.Style.Once;
			tp_R.duration = 0.1f;
			tp_R.ResetToBeginning();
			tp_R.enabled = true;
		}
	}

	/// <summary>
	/// GuideTip id 0 hides the speech bubble entirely.
	/// </summary>
	private void ShowTalk(int id, float posx, float posy)
	{
		if (id == 0)
		{
			labTalk.gameObject.SetActive(false);
			spTalk.gameObject.SetActive(false);
			return;
		}
		else
		{
			// Text is measured at a fixed width of 360 with growing height; a result no taller
			// than UIGuideTalk.height is pinned to that height, giving the bubble a minimum size.
			labTalk.overflowMethod = UILabel.Overflow.ResizeHeight;
			labTalk.width = 360;

			labTalk.gameObject.SetActive(true);
			spTalk.gameObject.SetActive(true);
			labTalk.text = UnitySingleton<DataManager>.Instance.GetString(id);

			Vector2 size = labTalk.localSize;
			if (size.y <= UIGuideTalk.height)
			{
				labTalk.overflowMethod = UILabel.Overflow.ResizeFreely;
				labTalk.height = UIGuideTalk.height;
			}

			transform.FindChild("paopao").localPosition = new Vector3(posx, posy, 0f);
			// The bubble sprite is the label size plus 50 wide and plus UIGuideTalk.height tall.
			spTalk.width = (int)labTalk.localSize.x + 50;
			spTalk.height = (int)labTalk.localSize.y + UIGuideTalk.height;
		}
	}

	/// <summary>
	/// Fills the reward panel only for claim or accept entries, first blanking all seven slots so
	/// no goods from an earlier quest remain.
	/// </summary>
	private void ShowQuestReward()
	{
		objReward.SetActive(bShowReward || bShowAccept);
		if (!bShowReward && !bShowAccept)
			return;

		for (int i = 0;i< 7;i++)
		{
			rewardGoods[i].ShowEmpty(null);
		}

		// An accepted quest is looked up first and gets claim buttons; otherwise the NPC's quest
		// info is only previewed with buttons hidden. The double button appears only when the
		// double cost is positive.
		Quest qt = UnitySingleton<QuestManager>.Instance.GetQuestByID(curqID, curgID);
		if(qt == null)
		{
			qt = UnitySingleton<QuestManager>.Instance.Get_NpcQuestInfoByID(curqID, curgID);
			btnGet.SetActive(false);
			btnDouGet.SetActive(false);
		}
		else
		{
			btnGet.SetActive(true);
			NeedGetGem = qt.m_nQuestDoubleReward;
			btnDouGet.SetActive(qt.m_nQuestDoubleReward > 0);
		}

		if (qt == null)
			return;

		int Max = 0;

		
		// With no currency rewards the panel stays hidden and item goods are not listed.
		if(qt.m_pQuestPay.questReward.Count <= 0)
		{
			objReward.SetActive(false);
		}
		else
		{
			for (int i = 0;i < qt.m_pQuestPay.questReward.Count;i++)
			{
				// Currency rewards with a positive value fill slots first, then items for
				// occupation -1 or the player's own, stopping once seven slots are used.
				long questValue = QuestManager.GetRewardValue(qt.m_pQuestPay.questReward[i].Value, qt.m_pQuestPay.questReward[i].type);
				if (questValue <= 0)
					continue;
				int index = QuestManager.GetRewardIndex(qt.m_pQuestPay.questReward[i].type);
				rewardGoods[Max].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(index), questValue);
				Max++;
			}
			
			for (int i = 0;i < qt.m_pQuestPay.mGoods.Count;i++)
			{
				//判断跳过不符合的职业
				if (qt.m_pQuestPay.mGoods[i].nOccupation != -1 && qt.m_pQuestPay.mGoods[i].nOccupation != UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
					continue;
				
				if (Max >= rewardGoods.Length)
					break;
				rewardGoods[Max].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(qt.m_pQuestPay.mGoods[i].strGoodsName), qt.m_pQuestPay.mGoods[i].nNumber);
				Max++;
			}
			objReward.SetActive(true);
		}

		
	}

	/// <summary>
	/// Click-to-advance; ignored while a reward or accept view is up, so those entries end only
	/// through _OnClick.
	/// </summary>
	public void _ShowNext()
	{
		if (bShowReward || bShowAccept)
		{
			return;
		}
		ShowNext();
	}

	/// <summary>
	/// Drops leading entries whose Limit is non-zero and differs from the player's occupation,
	/// recursing until one fits or the list is empty. The shown entry is removed after InitData, so
	/// msgList holds only what is still to come; an empty list ends the talk.
	/// </summary>
	public void ShowNext()
	{
		if (msgList.Count > 0)
		{
			if (msgList[0].Limit != 0 && msgList[0].Limit != UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
			{
				msgList.RemoveAt(0);
				ShowNext();
				return;
			}

			if (msgList.Count == 0)
			{
				BeforeHide();
				Hide();
				return;
			}

			InitData(msgList[0]);
			msgList.RemoveAt(0);
		}
		else
		{
			BeforeHide();
			Hide();
		}
	}

	/// <summary>
	/// Hides through the base class only, bypassing this class's Hide, which touches cached
	/// children.
	/// </summary>
	public override void InitUI()
	{
		base.Hide();
		base.InitUI();
	}

	/// <summary>
	/// Stops the running script as well as ending the talk; BeforeHide still sends any pending
	/// quest message.
	/// </summary>
	public void Skip()
	{
		BeforeHide();
		MyScriptController.Stop(true);
		
		Hide();
	}

	/// <summary>
	/// Ends a talk: quest path finding is re-enabled only when no other talk is queued, and openPos
	/// is cleared so the walk-away check stops.
	/// </summary>
	private void BeforeHide()
	{
		msgList.Clear();
		if (Global.talkMovieList.Count <= 0)
		{
			QuestManager.bStartFind = true;
		}

		openPos = Vector3.zero;
		texture.mainTexture = null;
		// Outside script mode the cameras swap back; in script mode the summed talk time goes to
		// MyScriptController instead.
		if(!MyScriptController.startScript)
		{
			UnitySingleton<UIManager>.Instance.ShowUICamera();
			UnitySingleton<UIManager>.Instance.HideUICamera2();
		}
		
		else
		{
			MyScriptController.talkTime = talkTime * 1000;
			MyScriptController.bRefreshTalk = true;
		}
			
		
		UnitySingleton<UIManager>.Instance.talkMovie_showEnd = true;
		
		// Quest messages go out only when all three ids are non-zero, which ShowTalkSpecial never
		// sets. State 4 sends accept, state 1 claims the reward, other states send nothing.
		if(curgID != 0 && curqID != 0 && curqState != 0)
		{
			switch(curqState)
			{
				case 4:
				{
					var msg = new MSGC2S_ACCEPTQUEST();
					msg.groupID = (uint)curgID;
					msg.questID = (uint)curqID;
					msg.npcID = (uint)curNPCid;
					msg.npcType = 0;
					UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
				}
					break;
				case 1:
				{
					TryGetReward();
				}
					break;
			}
		}
	}

	private void ClearData()
	{
		curgID = 0;
		curqID = 0;
		curqState = 0;
		curNPCid = 0;
		doublereward = 0;
	}


	private void SendGetReward()
	{
		var msg = new MSGC2S_SHELLOUTQUEST();
		msg.groupID = (uint)curgID;
		msg.questID = (uint)curqID;
		msg.npcID = (uint)curNPCid;
		msg.doublereward = doublereward;
		msg.goodsSelect = 0;

		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
	}

	 /// <summary>
	 /// Confirmation callback for a double claim: on OK a ticked box stores Key_TM as 1 so later
	 /// double claims skip the prompt, then the request is sent.
	 /// </summary>
	 void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
	{
		if (Event == EBtnType.OK)
		{
			switch (messageType)
			{
				case MessageDisposType.QuestDoubleGet:
				{
					if (bCheck)
					{
						LocalSetting.SetOnlineSetting(Key_TM, 1);
					}
					
					SendGetReward();
				}
				    break;
			}
		}
	}

	/// <summary>
	/// 最终领取任务奖励
	/// </summary>
	public void TryGetReward()
	{
		// A normal claim sends at once. A double claim needs Coupons or Gem to reach NeedGetGem;
		// if so it sends directly when Key_TM is stored, else asks first; otherwise it shows the
		// gem shortage tip.
		if(doublereward == 0)
		{
			SendGetReward();
			return;
		}

		if(GameCurrency.Coupons >= NeedGetGem || GameCurrency.Gem >= NeedGetGem)
		{
			if (LocalSetting.GetOnlineSetting(Key_TM) > 0)
			{
				SendGetReward();
			}
			else
			{
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel,string.Format(UnitySingleton<DataManager>.Instance.GetString(530524),NeedGetGem),MessageDisposType.QuestDoubleGet,OnMessageEvent);
			}
		}
		else
		{
			UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM),0,null);
		}
	}

	/// <summary>
	/// Init runs first so the cached children exist even if Hide comes before any show.
	/// </summary>
	public override void Hide()
	{
		Init();

		if(objTop !=null)
			objTop.SetActive(false);

		labTip.text = string.Empty;
		labTip_R.text = string.Empty;
		objAccept.SetActive(false);
		npc_R.SetActive(false);
		npc.SetActive(false);
		objReward.SetActive(false);
		btnGet.SetActive(false);
		btnDouGet.SetActive(false);
		base.Hide();
	}

	/// <summary>
	/// Drives the sequence each fixed step: an entry marked done is replaced by the next one via
	/// ShowNext.
	/// </summary>
	void FixedUpdate()
	{
		if (!bshow)
		{
			ShowNext();
		}

		// When the timer passes zero the entry is marked done so the next step advances; if
		// nothing remains the talk ends here.
		showtime -= Time.deltaTime;
		if (showtime < 0 && showWindow)
		{
			bshow = false;
			
			if (msgList.Count == 0)
			{
				BeforeHide();
				Hide();
			}
		}

		// Moving more than 3 units from the opening position ends the talk.
		if (!openPos.Equals(Vector3.zero) &&
		    Vector3.Distance(openPos, UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition()) > 3f)
		{
			BeforeHide();
			Hide();
		}
	}

	/// <summary>
	/// BtnGet and BtnAccGet claim normally, BtnDouGet asks for double; each also advances, and the
	/// flag is read when BeforeHide calls TryGetReward.
	/// </summary>
	public void _OnClick(string name)
	{
		switch (name)
		{
			case "BtnGet":
				doublereward = 0;
				ShowNext();
				break;
			case "BtnAccGet":
				doublereward = 0;
				ShowNext();
				break;
			case "BtnDouGet":
				doublereward = 1;
				ShowNext();
				break;
		}
	}
}
