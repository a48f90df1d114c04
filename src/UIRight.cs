/*
 * Runs the right-hand HUD column: the daily-target, elder, mail, buff and new-function buttons
 * with their red dots, plus the embedded UIKFTWQuest panel. InitComponent, called from InitUI,
 * caches the widgets. Show then picks the buttons that fit the current server scene type and
 * refreshes the red dots. Public static flags let other code request work: Update applies
 * up_new_elder and _UpdateNewMailState, FixedUpdate applies bRefreshQuestTip, and each flag is
 * cleared after use.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIRight : UIWindow
{
	private bool bInit;

	private GameObject objActiveRed;

	private GameObject objElderRed;

	private GameObject objBuffRed;

	private UIQMBuffSHow uiQMBuff;

	private GameObject newFunctionBtn;

	private GameObject Btn_DayTarget;

	private GameObject btnQMBuff;

	private GameObject Btn_Elder;

	private GameObject btnElderEffect;

	private UILabel labNFunctionName;

	private UILabel labLevel;

	private UILabel labDesc;

	private GameObject objNFReach;

	private UISprite sprNFunctionIcon;

	/// <summary>
	/// True unless the feature is reached and GoodIndex is 0. ClickNewFunction reads it.
	/// </summary>
	private bool needOpenFUI;

	private bool newFunctionReach;

	public static bool up_new_elder;

	public static bool _UpdateNewMailState;

	private GameObject objMail;

	private UIKFTWQuest uiKFTWQuest;

	public static bool bRefreshQuestTip;

	private void InitComponent()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.newFunctionBtn = base.transform.FindChild("Btn_NewFunction").gameObject;
		this.Btn_DayTarget = base.transform.FindChild("Btn_DayTarget").gameObject;
		this.Btn_Elder = base.transform.FindChild("Btn_Elder").gameObject;
		this.btnElderEffect = base.transform.FindChild("Btn_Elder/effect2").gameObject;
		this.btnQMBuff = base.transform.FindChild("Btn_QMBUFF").gameObject;
		this.uiQMBuff = base.transform.FindChild("UIBuffs").GetComponent<UIQMBuffSHow>();
		this.labNFunctionName = this.newFunctionBtn.transform.FindChild("Lab_Name").GetComponent<UILabel>();
		this.labDesc = this.newFunctionBtn.transform.FindChild("Lab1").GetComponent<UILabel>();
		this.labLevel = this.newFunctionBtn.transform.FindChild("Lab2").GetComponent<UILabel>();
		this.objNFReach = this.newFunctionBtn.transform.FindChild("LabReach").gameObject;
		this.sprNFunctionIcon = this.newFunctionBtn.transform.FindChild("Icon").GetComponent<UISprite>();
		this.objMail = base.transform.FindChild("Btn_Mail").gameObject;
		this.objElderRed = this.Btn_Elder.transform.FindChild("Icon_red").gameObject;
		this.objActiveRed = this.Btn_DayTarget.transform.FindChild("Icon_red").gameObject;
		this.objBuffRed = this.btnQMBuff.transform.FindChild("Icon_red").gameObject;
		this.uiKFTWQuest = base.transform.FindChild("UIKFTWQuest").GetComponent<UIKFTWQuest>();
	}

	public override void InitUI()
	{
		base.InitUI();
		this.InitComponent();
	}

	public void _OnClick(string btnName)
	{
		string buttonName = btnName;
		if (buttonName != null)
		{
			switch (buttonName)
			{
			case "Btn_DayTarget":
				// Clears the requested sub-view before opening, so no particular sub-view is asked
				// for.
				UIGameActive.wanShowUI = UIGACITVE_TYPE.NULL;
				UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIGameActive);
				break;
			case "Btn_Elder":
				// A pending new elder opens directly; otherwise the elder list window opens.
				if (UIElderScrolls.NewElderID > 0u)
				{
					UIElderScrolls.OpenElderByID(UIElderScrolls.NewElderID);
				}
				else
				{
					UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIElderScrolls);
				}
				break;
			case "Btn_Mail":
				this.OnClickMail();
				break;
			}
		}
	}

	public override void Show()
	{
		base.Show();
		this.ShowServerTypeUI();
		this.SetRedTip();
	}

	/// <summary>
	/// Returns Vector3.zero until InitComponent has cached the button.
	/// </summary>
	public Vector3 GetElderBtnposition()
	{
		if (this.Btn_Elder != null)
		{
			return this.Btn_Elder.transform.position;
		}
		return Vector3.zero;
	}

	public void SetElderBtnEffect(bool bShow)
	{
		if (this.btnElderEffect != null)
		{
			this.btnElderEffect.SetActive(bShow);
		}
	}

	public void ShowServerTypeUI()
	{
		this.ShowQMBuffBtn();
		this.ShowNewFunction();
		// The next Update recomputes mail visibility from scratch, which overrides any hide done
		// in ShowNewFunction.
		UIRight._UpdateNewMailState = true;
	}

	private void Update()
	{
		this.UpdateMailState();
		if (UIRight.up_new_elder)
		{
			this.UpdateElderEffect();
			UIRight.up_new_elder = false;
		}
	}

	public void SetRedTip()
	{
		// Before InitComponent the red-dot objects are not cached, so nothing is changed.
		if (this.bInit)
		{
			this.objElderRed.SetActive(UIElderScrolls.bRed);
			this.objActiveRed.SetActive(UIGameActive.ActiveRedTip);
			this.objBuffRed.SetActive(UIQMBuffSHow.HaveRedTip);
		}
	}

	public void ShowQMBuffBtn()
	{
		if (this.btnQMBuff != null)
		{
			this.btnQMBuff.SetActive(UIQMBuffSHow.haveActiveShow);
			this.SHowQMBuffRed();
		}
	}

	public void ShowQMBuff()
	{
		// Sends the request with no payload; this method shows nothing itself.
		UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MC_ACTIVE_BUFF>();
	}

	public void ShowQMBuffUI(List<ServerActiveBuffInfo> mylist)
	{
		if (this.uiQMBuff != null)
		{
			this.uiQMBuff.Show(mylist);
		}
	}

	public void SHowQMBuffRed()
	{
		if (this.objBuffRed != null)
		{
			this.objBuffRed.SetActive(UIQMBuffSHow.HaveRedTip);
		}
	}

	public void ShowNewFunction()
	{
		// Both flags are reset on each call. The branches below may change them, and
		// ClickNewFunction reads them.
		this.needOpenFUI = true;
		this.newFunctionReach = false;
		if (SceneManager.NowInCrossBattlefield || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NEWARENA || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER)
		{
			this.objMail.SetActive(false);
		}
		// Any scene type other than the default and REGIONAI_TYPE_UNCHARTED hides the new-function
		// button. Only REGIONAI_TYPE_FAMILY keeps the elder button and, if enabled, the
		// daily-target button.
		if (SceneManager.CurServerSceneType != default(ServerSceneType) && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_UNCHARTED)
		{
			this.newFunctionBtn.SetActive(false);
			if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_FAMILY)
			{
				this.Btn_DayTarget.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(FUNCTION_ENABLE.NEWACTIVITY_LEAGUEWAR, false));
				this.Btn_Elder.SetActive(true);
			}
			else
			{
				this.Btn_DayTarget.SetActive(false);
				this.Btn_Elder.SetActive(false);
			}
		}
		else
		{
			// Without a main player the method returns before refreshing the trade-war panel.
			if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
			{
				this.newFunctionBtn.SetActive(false);
				return;
			}
			this.Btn_DayTarget.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(FUNCTION_ENABLE.NEWACTIVITY_LEAGUEWAR, false));
			this.Btn_Elder.SetActive(true);
			// The ID is loaded lazily. If it is still 0 afterwards, there is no feature to show.
			if (UnitySingleton<DataManager>.Instance.newFunctionID == 0)
			{
				UnitySingleton<DataManager>.Instance.InitNewFunctionID();
			}
			if (UnitySingleton<DataManager>.Instance.newFunctionID == 0)
			{
				this.newFunctionBtn.SetActive(false);
				this.RefreshKFTWQuest();
				return;
			}
			NewFunction newFunction = UnitySingleton<DataManager>.Instance.GetNewFunction(UnitySingleton<DataManager>.Instance.newFunctionID);
			if (newFunction == null)
			{
				this.newFunctionBtn.SetActive(false);
				this.RefreshKFTWQuest();
				return;
			}
			if (newFunction.FinishType == 1)
			{
				// For FinishType 1 the feature is reached when the player level is at least
				// openLvl, for example level 30 against openLvl 25.
				this.objNFReach.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= newFunction.openLvl);
				this.newFunctionReach = (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= newFunction.openLvl);
				this.needOpenFUI = !(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= newFunction.openLvl && newFunction.GoodIndex == 0);
			}
			else if (newFunction.FinishType == 2)
			{
				int questState = (int)UnitySingleton<QuestManager>.Instance.GetQuestState(newFunction.QuestID, newFunction.GroupID);
				// For FinishType 2 the feature is reached when the quest state is at or below
				// QuestState. Any other FinishType leaves it unreached.
				this.newFunctionReach = (questState <= newFunction.QuestState);
				this.objNFReach.SetActive(questState <= newFunction.QuestState);
				this.needOpenFUI = !(questState <= newFunction.QuestState && newFunction.GoodIndex == 0);
			}
			this.labDesc.text = UnitySingleton<DataManager>.Instance.GetString(newFunction.ShowDesc);
			this.labLevel.text = UnitySingleton<DataManager>.Instance.GetString(newFunction.ShowLV);
			this.labNFunctionName.text = UnitySingleton<DataManager>.Instance.GetString(newFunction.NameID);
			this.sprNFunctionIcon.spriteName = newFunction.Icon;
			// A reached feature is always shown and may start its guide; the ShowType rules only
			// apply before that. The trade-war panel is refreshed before this return.
			if (this.newFunctionReach)
			{
				this.newFunctionBtn.SetActive(true);
				if (newFunction.Guide != 0)
				{
					UnitySingleton<UIManager>.Instance.OnGuideIndex(newFunction.Guide, true);
				}
				this.RefreshKFTWQuest();
				return;
			}
			// A feature not yet reached is shown from UseLevel under ShowType 1, or from a quest
			// state under ShowType 2. Any other ShowType leaves the button as it was.
			if (newFunction.ShowType == 1)
			{
				this.newFunctionBtn.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= newFunction.UseLevel);
			}
			else if (newFunction.ShowType == 2)
			{
				int questState = (int)UnitySingleton<QuestManager>.Instance.GetQuestState(newFunction.showQID, newFunction.ShowGID);
				this.newFunctionBtn.SetActive(questState <= newFunction.showQuestState);
			}
		}

		this.RefreshKFTWQuest();
	}

	private void RefreshKFTWQuest()
	{
		// IsKFTradeWarType alone decides whether the quest panel is shown.
		if (SceneManager.IsKFTradeWarType)
		{
			this.uiKFTWQuest.Show();
		}
		else
		{
			this.uiKFTWQuest.Hide();
		}
	}

	private void UpdateElderEffect()
	{
		if (this.btnElderEffect != null)
		{
			this.btnElderEffect.SetActive(UIElderScrolls.NewElderID != 0u);
		}
	}

	public void ClickNewFunction()
	{
		// needOpenFUI is false only for a reached feature with GoodIndex 0, so the achieve message
		// is sent just in that case. Before any ShowNewFunction both flags are false and the click
		// does nothing.
		if (this.needOpenFUI)
		{
			UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UINewFunction);
		}
		else if (this.newFunctionReach)
		{
			MSGC2S_MISC_NEWFUNC_ACHIEVE msgc2S_MISC_NEWFUNC_ACHIEVE = new MSGC2S_MISC_NEWFUNC_ACHIEVE();
			msgc2S_MISC_NEWFUNC_ACHIEVE.nID = (uint)UnitySingleton<DataManager>.Instance.newFunctionID;
			UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgc2S_MISC_NEWFUNC_ACHIEVE));
		}
	}

	private void UpdateMailState()
	{
		if (UIRight._UpdateNewMailState)
		{
			UIRight._UpdateNewMailState = false;
			// The mail button shows only when there is new mail and the scene is none of the
			// listed arena, battlefield, island, answer, league-war or crystal-mark types.
			this.objMail.SetActive(UIMailPanel.mailNew.Count > 0 && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_CRYSTALMARK && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_MSERVERARENA && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_NEWARENA && !SceneManager.NowInCrossBattlefield && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_MSERVER_LEAGUE_WAR);
		}
	}

	public void OnClickMail()
	{
		if (SceneManager.NowInCrossBattlefield)
		{
			// In a cross battlefield a system tip is shown instead of the mail window.
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170039));
			return;
		}
		UISocialMail.Open(1, 1, null);
	}

	private void FixedUpdate()
	{
		if (UIRight.bRefreshQuestTip)
		{
			UIRight.bRefreshQuestTip = false;
			// ShowPhase updates the panel in place. It does not activate it, though an unknown
			// phase hides it.
			this.uiKFTWQuest.ShowPhase();
		}
	}
}
