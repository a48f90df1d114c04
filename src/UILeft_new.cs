/*
 * Runs the left-side HUD panel of an NGUI window: the quest list, the team slots, the room target
 * and score evaluation, the Xuwu panels, the elder plot card and the KFQY reward and rank list.
 * Other code mostly signals it through public static flags, plus private flags such as
 * up_questinfo and bDriveOne. FixedUpdate polls these flags each fixed step, clears each one and
 * runs the matching refresh. InitUI must run first, because Init caches every child reference that
 * later methods dereference. Show calls ShowServerTypeUI, which resets all sub-panels and then
 * picks which ones to display from the current server scene type and map ID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UILeft_new : UIWindow
{
	/// <summary>
	/// Passed as the second format argument after UIXuanShang.GetCount() when a bounty quest title
	/// is built, in both UpdateQuest and UpOneQuestVariable.
	/// </summary>
	private const int Left_XS_Num = 20;

	/// <summary>
	/// Number of rank rows that KFQY_RefreshRankList lays out, 36 units apart. kfqy_LeftRank is
	/// indexed from 0 to 5 directly, so the rank panel needs at least six QYRank_Item children.
	/// </summary>
	private const int KFQY_RANKLIST_MAX = 6;

	/// <summary>
	/// Guards Init so the child lookups run only once per instance, even if InitUI is called again.
	/// </summary>
	private bool bInit;

	private TweenPosition tweenP;

	private GameObject objQuest;

	private Transform questCheck;

	private UIPanel panel_Quest;

	private UIScrollView myScrollV;

	private UIGrid gridQuest;

	private GameObject itemQuest;

	private UIToggle toggleQuest;

	private UIToggle toggleTeam;

	private UILabel labQBtn;

	private UILabel labTBtn;

	private GameObject obj100Effect;

	private GameObject objzhuXianEffect;

	private ParticleSystem zhuXianEndEffect;

	private TweenPosition tp;

	private Transform LeftQueEffectTo;

	private Transform LeftQueEffectFrom;

	private ParticleSystem zhuXianEndEffectBao;

	private Transform PlotInfo;

	private UISprite plotBG;

	private UILabel plotTyp;

	private UILabel plotNam;

	private UISlider plotSlid;

	private UILabel plotSdes;

	private uint CurrElderID;

	private GameObject QuestBtnList;

	private GameObject objTeam;

	private GameObject item_Info;

	private GameObject item_No;

	private GameObject item_Add;

	private GameObject btnLikiDuiwu;

	private UILabel labExAdd;

	private GameObject inviteRedTip;

	/// <summary>
	/// Pool of quest rows that CreateItem only ever grows. Row i shows showList[i], and rows past
	/// showList.Count are hidden rather than destroyed.
	/// </summary>
	private List<Item_questLeft> itemQuestList = new List<Item_questLeft>();

	/// <summary>
	/// Quests shown in the list, rebuilt by SetShowList and sorted by SortValue. Elder quests are
	/// never added to it.
	/// </summary>
	private List<Quest> showList = new List<Quest>();

	private UIMagicLeft uimagic;

	private GameObject objRoomGrade;

	/// <summary>
	/// The four team slots. SetTeam renames them to "Item_Team" plus a member's user ID, and
	/// OnClick still routes them because it matches only the prefix.
	/// </summary>
	private GameObject[] itemTeam = new GameObject[4];

	private UISprite[] item_AddPlayer = new UISprite[4];

	private UILabel lab_state;

	private GameObject objTarget;

	private UILabel labRoomName;

	private UILabel labRoomTip1;

	private UILabel labRoomTip2;

	/// <summary>
	/// Last stage passed to SetRoomStage. When a different stage arrives, DataManager's
	/// roomTargetStr and roomTargetNum are cleared.
	/// </summary>
	private int curRoomState;

	/// <summary>
	/// True when the map shows the room target instead of the quest and team tabs. Set in
	/// ShowServerTypeUI and read by ShowQuest, ShowUIQuest and ChangeBtnBg.
	/// </summary>
	private bool bShowTarget;

	private GameObject Btn_quest;

	private GameObject Btn_team;

	private GameObject evaluate;

	private UISprite evaScore;

	private UILabel labEavTime;

	private bool leaveShow = true;

	/// <summary>
	/// One-second timer that drives UpdateRoomTIme and UpdateXuwuTIme in FixedUpdate.
	/// ShowScTxCountDown also resets it to 1.
	/// </summary>
	private float useTime = 1f;

	/// <summary>
	/// Shared one-second accumulator for both the score end countdown and the grade countdown in
	/// FixedUpdate.
	/// </summary>
	private float updatetime = 1f;

	public static bool bZhuXianAdd = false;

	public static bool plCurrScore = false;

	/// <summary>
	/// Last level-time message. ShowRoomGrade reads remaintime and nextlevel from it to start the
	/// grade countdown.
	/// </summary>
	public static MSGS2C_COPYROOM_MGSM_LVTIME lvTimeMsg = new MSGS2C_COPYROOM_MGSM_LVTIME();

	public static bool bRefreshLvTimeShow = false;

	/// <summary>
	/// Current score stage: 1 to 5 map to D to S in GetScoreName and GetSprName. At 5, the evaluate
	/// panel is hidden while the score fly animation runs.
	/// </summary>
	public static int RoomStage = 0;

	/// <summary>
	/// Seconds left before the stage drops. FixedUpdate lowers it once per second, and at 0 it
	/// lowers RoomStage by one.
	/// </summary>
	public static int countdown = 0;

	public static bool bEndRoomTime = false;

	public static bool bRoomScore = false;

	private string strRoomTimeStr = string.Empty;

	private int targetNum;

	private int showType;

	/// <summary>
	/// Selects the tab on map 403: 0 shows the SW target tips and 1 shows the SH damage rank. Read
	/// by ShowScS and SetRoomStage.
	/// </summary>
	public static int CurrChoiceSC = 0;

	public static bool bScSW = false;

	public static bool UpdateScRank = false;

	/// <summary>
	/// Handed over through bScSwCountDownTime. FixedUpdate copies it into scCountDownTime and then
	/// zeroes it.
	/// </summary>
	public static int ScSwCountDownTime = 0;

	public static bool bScSwCountDownTime = false;

	/// <summary>
	/// True while the elder model fly animation runs. UpdateElderShow keeps objElder hidden during
	/// that time.
	/// </summary>
	public static bool PlayElderEffect = false;

	public static bool up_start_elder_effect = false;

	public static bool up_elder_show = false;

	private GameObject btn_SC_SW;

	private GameObject SW_checkBG;

	private GameObject btn_SC_SH;

	private GameObject SH_checkBG;

	private GameObject obj_SCSW;

	private UILabel lab_Down;

	private GameObject rankInfo;

	private UILabel Lab_ScRank;

	private float scuseTime = 1f;

	private GameObject sFlyScore;

	private UISprite sFlyScSprite;

	private UILabel sFlyScLab;

	private TweenPosition sTp;

	private ParticleSystem objEffect;

	/// <summary>
	/// True from the start of the score fly until HideFly. While it is true, _ShowLab keeps the
	/// evaluate panel hidden at stage 5.
	/// </summary>
	private bool bSetfalse;

	/// <summary>
	/// Set by ShowSpecialInfo when the map has special labels. It hides the quest list and replaces
	/// the quest button text in ChangeBtnBg.
	/// </summary>
	private bool bXuwu;

	private GameObject objXuwu;

	private GameObject objXuwuNuqi;

	private GameObject objXuwuEffect;

	private UILabel Lab_Top;

	private UILabel Lab_Bottom;

	private GameObject XuwuBg2;

	private UISlider slider;

	private UILabel sliDes;

	private GameObject XuwuCdtObj;

	private UILabel XuwuCdtLab;

	/// <summary>
	/// True while the Xuwu exit countdown in XuwuLastTime is running. ShowSpecialInfo reads it to
	/// avoid resetting the Nuqi bar on map 904.
	/// </summary>
	private bool bTuichuXuwu;

	private int XuwuLastTime;

	private int CurGradeTime;

	private bool bUpdateGredeTime;

	private int lv;

	/// <summary>
	/// Recomputed every fixed step by BossShow, then consumed by FixedUpdate on the following step.
	/// </summary>
	private bool IsRefreshBossShow;

	/// <summary>
	/// Last QUESTTYPE_MAIN quest found in the merged list by SetShowList. NowJQQuest likewise holds
	/// the last QUESTTYPE_ELDER quest. Both decide how ShowElderInfo and UpdatePanel place the plot
	/// card.
	/// </summary>
	private Quest NowZXQuest;

	private Quest NowJQQuest;

	/// <summary>
	/// Set by SetUpdateQuset, so the full list rebuild runs on the next FixedUpdate instead of at
	/// once.
	/// </summary>
	private bool up_questinfo;

	private Quest ChgeQuest;

	/// <summary>
	/// Set by UpdatePanel and consumed by FixedUpdate, which then moves the quest panel for the
	/// no-quest, elder-quest or main-quest layout.
	/// </summary>
	private bool bDriveOne;

	private bool bDriveTwo;

	private bool bDriveThree;

	private bool bUpdateEndTime;

	/// <summary>
	/// Room timer in seconds. UpdateRoomTIme lowers it each second while roomTimeGo is set, and
	/// stops once it drops below 0.
	/// </summary>
	private int RoomLastTime;

	private bool roomTimeGo;

	private int scCountDownTime;

	private bool scbTimeGo;

	private GameObject objElder;

	private GameObject objElderPos;

	private GameObject objElderFly;

	private TweenPosition tpElder;

	private UISprite spElder;

	private Spin sp;

	/// <summary>
	/// Cooldown in seconds for UpdateNGG: 0.5 after advancing a talk, 1.5 after clicking the first
	/// quest row.
	/// </summary>
	private float click_time;

	/// <summary>
	/// Set by the static OnClickNGG, so the click is handled on the next fixed step by UpdateNGG.
	/// </summary>
	private static bool _update_NGG = false;

	private UnityEngine.GameObject KFQY;

	private UILabel lab_kfqy_Gold;

	private UILabel lab_kfqy_Exp;

	private UILabel lab_kfqy_LuckPoint;

	private UnityEngine.GameObject lab_kfqy_RenkTip;

	private UIMyWrapContent kfqy_RankWrap;

	private UIPanel kfqy_RankPanel;

	private UIScrollView kfqy_RankScroll;

	private SpringPanel kfqy_RankSpring;

	/// <summary>
	/// One entry per child of the rank wrap panel, indexed by the number in the child's
	/// "QYRank_Item_n" name.
	/// </summary>
	private UIKFQY_Rank_Item[] kfqy_LeftRank;

	private List<KFQY_Rank_Data> kfqy_rankList = new List<KFQY_Rank_Data>();

	private UILeftKFTradeRank objLeftKFTradeRank;

	public static bool refreshSelfInfo_KFQY = false;

	/// <summary>
	/// Polls the static and private flags in a fixed order, once per physics step. Each handled
	/// flag is cleared first, so a flag raised again during its handler runs on the next step.
	/// </summary>
	private void FixedUpdate()
	{
		if (plCurrScore)
		{
			// Raising bSetfalse before FlyOne keeps _ShowLab from re-showing the stage-5 evaluate
			// panel until HideFly clears the flag.
			plCurrScore = false;
			bSetfalse = true;
			if (RoomStage == 5)
			{
				evaluate.SetActive(false);
			}
			SetFlyValue();
			FlyOne();
		}
		if (bZhuXianAdd)
		{
			bZhuXianAdd = false;
			FlyEffect();
		}
		// Inside FixedUpdate, Time.deltaTime returns the fixed step length, so useTime reaches
		// zero after about one second of fixed steps.
		useTime -= Time.deltaTime;
		if (bDriveOne)
		{
			bDriveOne = false;
			HidePlotInfoObj();
		}
		if (bDriveTwo)
		{
			bDriveTwo = false;
			// Drops the quest panel to y 27 when the elder quest's group has a scroll list, the
			// position ShowElderInfo uses with the plot card shown. Otherwise it uses 110.3,
			// matching HidePlotInfoObj. Zeroing clipOffset keeps the content aligned with the new
			// position.
			QusetScrolllist qusetScrolllist = null;
			if (NowJQQuest != null)
			{
				qusetScrolllist = UnitySingleton<QuestManager>.Instance.CheckScrListHaveQuest(NowJQQuest.GroupID);
			}
			panel_Quest.transform.localPosition = ((qusetScrolllist != null) ? new Vector3(148f, 27f, 0f) : new Vector3(148f, 110.3f, 0f));
			panel_Quest.clipOffset = Vector2.zero;
		}
		if (bDriveThree)
		{
			bDriveThree = false;
			QusetScrolllist qusetScrolllist2 = null;
			if (NowZXQuest != null)
			{
				qusetScrolllist2 = UnitySingleton<QuestManager>.Instance.CheckScrListHaveQuest(NowZXQuest.GroupID);
			}
			panel_Quest.transform.localPosition = ((qusetScrolllist2 != null) ? new Vector3(148f, 27f, 0f) : new Vector3(148f, 110.3f, 0f));
			panel_Quest.clipOffset = Vector2.zero;
		}
		// The 0.01 margin allows for float drift. After the reset, the room and Xuwu timers each
		// tick once.
		if (useTime <= 0.01f)
		{
			useTime = 1f;
			UpdateRoomTIme();
			UpdateXuwuTIme();
		}
		if (up_questinfo)
		{
			UpdateQuest();
			up_questinfo = false;
		}
		if (bUpdateEndTime)
		{
			// Per-second score countdown. When countdown reaches 0 the stage drops by one, for
			// example 4 (A) to 3 (B). The new grade then flies in, and ShowRoomScoreDes starts the
			// next stage's countdown from DataManager's stage time.
			updatetime -= Time.deltaTime;
			if (updatetime < 0.01f)
			{
				updatetime = 1f;
				countdown--;
				_ShowLab();
				if (countdown <= 0)
				{
					bUpdateEndTime = false;
					RoomStage--;
					SetFlyValue();
					FlyOne();
					ShowRoomScoreDes();
				}
			}
		}
		// Stops the score countdown and shows the evaluate panel with a fixed string instead of a
		// timer.
		if (bEndRoomTime)
		{
			bEndRoomTime = false;
			bUpdateEndTime = false;
			evaluate.SetActive(true);
			labEavTime.text = UnitySingleton<DataManager>.Instance.GetString(531076);
		}
		// ShowRoomScore reloads RoomStage from DataManager before SetFlyValue, so the flying badge
		// shows the new stage.
		if (bRoomScore)
		{
			bRoomScore = false;
			ShowRoomScore();
			bSetfalse = true;
			if (RoomStage == 5)
			{
				evaluate.SetActive(false);
			}
			SetFlyValue();
			FlyOne();
		}
		// UpdateElderAction raises up_elder_show. Because that check comes next, the icon refresh
		// runs in the same step.
		if (up_start_elder_effect)
		{
			UpdateElderAction();
			up_start_elder_effect = false;
		}
		if (up_elder_show)
		{
			UpdateElderShow();
			up_elder_show = false;
		}
		if (bScSW)
		{
			bScSW = false;
			ShowScS();
		}
		// Shares updatetime with the score countdown above. When CurGradeTime reaches 0, the label
		// switches to a fixed string and the countdown stops.
		if (bUpdateGredeTime)
		{
			updatetime -= Time.deltaTime;
			if (updatetime < 0.01f)
			{
				updatetime = 1f;
				CurGradeTime--;
				SetGradeInfo(CurGradeTime, lv);
				if (CurGradeTime <= 0)
				{
					bUpdateGredeTime = false;
					lab_state.text = UnitySingleton<DataManager>.Instance.GetString(900202);
				}
			}
		}
		if (UpdateScRank)
		{
			UpdateScRank = false;
			if (SceneManager.CurMapID == 403)
			{
				ShowScRankDes();
			}
		}
		// Moves the pending countdown into scCountDownTime and zeroes the handoff value, so it is
		// applied only once.
		if (bScSwCountDownTime)
		{
			bScSwCountDownTime = false;
			scCountDownTime = ScSwCountDownTime;
			ScSwCountDownTime = 0;
			ShowScTxCountDown();
		}
		if (scbTimeGo)
		{
			// Time.fixedDeltaTime here equals the deltaTime used elsewhere in this method, so this
			// is another one-second tick.
			scuseTime -= Time.fixedDeltaTime;
			if (scuseTime <= 0.01f)
			{
				scCountDownTime--;
				scuseTime = 1f;
				lab_Down.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532207), scCountDownTime);
				if (scCountDownTime <= 0)
				{
					lab_Down.text = string.Empty;
					lab_Down.gameObject.SetActive(false);
					scbTimeGo = false;
				}
			}
		}
		if (bRefreshLvTimeShow)
		{
			bRefreshLvTimeShow = false;
			ShowRoomGrade();
		}
		// While the region value is 1, BossShow sets this flag every step. This block runs after
		// the grade countdown, so its text is the one that stays on lab_state.
		if (IsRefreshBossShow)
		{
			IsRefreshBossShow = false;
			objRoomGrade.SetActive(true);
			lab_state.text = UnitySingleton<DataManager>.Instance.GetString(900203);
		}
		BossShow();
		UpdateNGG();
		// Both KFQY refreshes are requested by other windows through static flags and redraw from
		// static or NetManager data.
		if (UIKFQY_Rank.refreshLeftRank)
		{
			UIKFQY_Rank.refreshLeftRank = false;
			KFQY_RefreshRankList();
		}
		if (refreshSelfInfo_KFQY)
		{
			refreshSelfInfo_KFQY = false;
			KFQY_RefreshReward();
		}
	}

	/// <summary>
	/// The layout is recomputed for the current scene every time the window is shown.
	/// </summary>
	public override void Show()
	{
		base.Show();
		ShowServerTypeUI();
	}

	/// <summary>
	/// Resetting showType to 0 makes the next ShowQuest queue a rebuild and the next ShowTeam show
	/// the panel instead of opening UITeamAdmin.
	/// </summary>
	public override void Hide()
	{
		CurrElderID = 0u;
		leaveShow = false;
		targetNum = 0;
		showType = 0;
		base.Hide();
	}

	/// <summary>
	/// Caches references first, then ends with base.Hide, so the window starts hidden without
	/// running this class's Hide override.
	/// </summary>
	public override void InitUI()
	{
		Init();
		showType = 0;
		ShowInviteRedTips();
		base.InitUI();
		base.Hide();
	}

	/// <summary>
	/// Every lookup uses a fixed child path. A missing child throws at that line, and every later
	/// method depends on these cached fields.
	/// </summary>
	private void Init()
	{
		if (!bInit)
		{
			bInit = true;
			objQuest = base.transform.FindChild("Quest").gameObject;
			Btn_quest = base.transform.FindChild("Btn_quest").gameObject;
			Btn_team = base.transform.FindChild("Btn_team").gameObject;
			evaluate = base.transform.FindChild("evaluate").gameObject;
			evaScore = evaluate.transform.FindChild("Score").GetComponent<UISprite>();
			labEavTime = evaluate.transform.FindChild("Lab_CultDown").GetComponent<UILabel>();
			gridQuest = objQuest.transform.FindChild("Panel_Quest/Grid_Quest").GetComponent<UIGrid>();
			itemQuest = objQuest.transform.FindChild("Panel_Quest/Item_Quest").gameObject;
			objTeam = base.transform.FindChild("Panel_Team").gameObject;
			objTarget = base.transform.FindChild("Panel_Room").gameObject;
			labRoomName = objTarget.transform.FindChild("Lab_name").GetComponent<UILabel>();
			labRoomTip1 = objTarget.transform.FindChild("Lab_Top").GetComponent<UILabel>();
			labRoomTip2 = objTarget.transform.FindChild("Lab_Bottom").GetComponent<UILabel>();
			QuestBtnList = base.transform.FindChild("QuestBtnList").gameObject;
			toggleQuest = base.transform.FindChild("Btn_quest").GetComponent<UIToggle>();
			toggleTeam = base.transform.FindChild("Btn_team").GetComponent<UIToggle>();
			labQBtn = base.transform.FindChild("Btn_quest/Label").GetComponent<UILabel>();
			labTBtn = base.transform.FindChild("Btn_team/Label").GetComponent<UILabel>();
			panel_Quest = objQuest.transform.FindChild("Panel_Quest").GetComponent<UIPanel>();
			myScrollV = objQuest.transform.FindChild("Panel_Quest").GetComponent<UIScrollView>();
			uimagic = base.transform.FindChild("UIMagic").GetComponent<UIMagicLeft>();
			obj100Effect = base.transform.FindChild("Quest/Effect").gameObject;
			objzhuXianEffect = base.transform.FindChild("Quest/Effect_daruguangdian").gameObject;
			zhuXianEndEffect = base.transform.FindChild("Quest/shantiao").GetComponent<ParticleSystem>();
			zhuXianEndEffectBao = base.transform.FindChild("Quest/Fx_flashDots").GetComponent<ParticleSystem>();
			tp = objzhuXianEffect.transform.GetComponent<TweenPosition>();
			PlotInfo = base.transform.FindChild("Quest/PlotInfo");
			plotBG = PlotInfo.transform.FindChild("targetBG").GetComponent<UISprite>();
			plotTyp = PlotInfo.transform.FindChild("Label_Type").GetComponent<UILabel>();
			plotNam = PlotInfo.transform.FindChild("Label_Name").GetComponent<UILabel>();
			plotSlid = PlotInfo.transform.FindChild("target_Slider").GetComponent<UISlider>();
			LeftQueEffectTo = plotSlid.transform.FindChild("LeftQueEffectTo");
			plotSdes = PlotInfo.transform.FindChild("target_Slider/Reduced_value").GetComponent<UILabel>();
			item_Info = objTeam.transform.FindChild("Item_Info").gameObject;
			item_No = objTeam.transform.FindChild("Item_No").gameObject;
			item_Add = objTeam.transform.FindChild("Item_Add").gameObject;
			btnLikiDuiwu = objTeam.transform.FindChild("Btn_LikiDuiwu").gameObject;
			inviteRedTip = base.transform.FindChild("Btn_team/RedTips").gameObject;
			objXuwu = base.transform.FindChild("Panel_Xuwu").gameObject;
			Lab_Top = objXuwu.transform.FindChild("Lab_Top").GetComponent<UILabel>();
			Lab_Bottom = objXuwu.transform.FindChild("Lab_Bottom").GetComponent<UILabel>();
			XuwuBg2 = objXuwu.transform.FindChild("bg2").gameObject;
			objXuwuNuqi = base.transform.FindChild("Panel_XuwuNuqi").gameObject;
			slider = objXuwuNuqi.transform.FindChild("Slider").GetComponent<UISlider>();
			sliDes = slider.transform.FindChild("Reduced_value").GetComponent<UILabel>();
			XuwuCdtObj = objXuwuNuqi.transform.FindChild("countdown").gameObject;
			objXuwuEffect = objXuwuNuqi.transform.FindChild("Effect").gameObject;
			XuwuCdtLab = XuwuCdtObj.transform.FindChild("Lab_Top").GetComponent<UILabel>();
			sFlyScore = base.transform.FindChild("FlyeScore").gameObject;
			sFlyScSprite = sFlyScore.transform.FindChild("Score").GetComponent<UISprite>();
			sFlyScLab = sFlyScore.transform.FindChild("Lab_CultDown").GetComponent<UILabel>();
			sTp = base.transform.FindChild("FlyeScore").GetComponent<TweenPosition>();
			objEffect = base.transform.FindChild("ScoreEffect").GetComponent<ParticleSystem>();
			// Expects four slots named Item_Team1 to Item_Team4 and four sprites named Player1 to
			// Player4. The arrays are sized to 4.
			for (int i = 0; i < 4; i++)
			{
				itemTeam[i] = item_Info.transform.FindChild("Item_Team" + (i + 1)).gameObject;
				item_AddPlayer[i] = item_Add.transform.FindChild("Player" + (i + 1)).GetComponent<UISprite>();
			}
			labExAdd = item_Add.transform.FindChild("Label_ExAdd").GetComponent<UILabel>();
			tweenP = base.transform.GetComponent<TweenPosition>();
			tweenP.enabled = false;
			objElder = objTarget.transform.FindChild("elder").gameObject;
			spElder = objTarget.transform.FindChild("elder/icon").GetComponent<UISprite>();
			objElderPos = objTarget.transform.FindChild("elderEffect").gameObject;
			tpElder = objTarget.transform.FindChild("elderEffect/model").GetComponent<TweenPosition>();
			sp = objTarget.transform.FindChild("elderEffect/model").GetComponent<Spin>();
			obj_SCSW = objTarget.transform.FindChild("obj_SCSW").gameObject;
			lab_Down = obj_SCSW.transform.FindChild("Lab_Down").GetComponent<UILabel>();
			rankInfo = obj_SCSW.transform.FindChild("RankInfo").gameObject;
			Lab_ScRank = rankInfo.transform.FindChild("Lab_Left").GetComponent<UILabel>();
			btn_SC_SW = obj_SCSW.transform.FindChild("Btn_SC_SW").gameObject;
			SW_checkBG = btn_SC_SW.transform.FindChild("check").gameObject;
			btn_SC_SH = obj_SCSW.transform.FindChild("Btn_SC_SH").gameObject;
			SH_checkBG = btn_SC_SH.transform.FindChild("check").gameObject;
			objRoomGrade = base.transform.FindChild("RoomGrade").gameObject;
			lab_state = objRoomGrade.transform.FindChild("Lab_state").GetComponent<UILabel>();
			KFQY = base.transform.Find("Panel_KFQY").gameObject;
			lab_kfqy_Exp = KFQY.transform.Find("Reward/Lab_Exp").GetComponent<UILabel>();
			lab_kfqy_Gold = KFQY.transform.Find("Reward/Lab_Gold").GetComponent<UILabel>();
			lab_kfqy_LuckPoint = KFQY.transform.Find("Reward/Lab_LuckyPoint").GetComponent<UILabel>();
			lab_kfqy_RenkTip = KFQY.transform.Find("Rank/RankList/Frame/_Lab_Tip").gameObject;
			Transform transform = KFQY.transform.Find("Rank/RankList/Panel");
			kfqy_RankWrap = transform.GetComponent<UIMyWrapContent>();
			kfqy_RankWrap.onInitializeItem = KFQY_OnInitializedItem_Rank;
			kfqy_RankPanel = transform.GetComponent<UIPanel>();
			kfqy_RankScroll = transform.GetComponent<UIScrollView>();
			kfqy_RankSpring = transform.GetComponent<SpringPanel>();
			// The array is sized by the wrap panel's child count. Each child must be named
			// QYRank_Item_0 up to count minus 1, or Find returns null.
			kfqy_LeftRank = new UIKFQY_Rank_Item[kfqy_RankWrap.transform.childCount];
			for (int j = 0; j < kfqy_LeftRank.Length; j++)
			{
				kfqy_LeftRank[j] = transform.Find("QYRank_Item_" + j).GetComponent<UIKFQY_Rank_Item>();
			}
			objLeftKFTradeRank = base.transform.Find("LeftKFTradeRank").GetComponent<UILeftKFTradeRank>();
		}
	}

	public void ShowServerTypeUI()
	{
		// Every sub-panel and countdown is reset first, so only the branches below for the current
		// scene type turn things back on.
		evaluate.SetActive(false);
		bUpdateEndTime = false;
		objTarget.SetActive(false);
		objXuwu.SetActive(false);
		objXuwuNuqi.SetActive(false);
		objRoomGrade.SetActive(false);
		KFQY_Show(false);
		bXuwu = false;
		bTuichuXuwu = false;
		sFlyScore.SetActive(false);
		objLeftKFTradeRank.Hide();
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIBossHurt))
		{
			UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIBossHurt);
		}
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITradeBossHurt))
		{
			UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UITradeBossHurt);
		}
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITreadeWarBlwarkC))
		{
			UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UITreadeWarBlwarkC);
		}
		ShowBattleHelp();
		// Scene types where the left panel is hidden. Hide does not return, so the rest of this
		// method still configures the hidden panel.
		if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NEWARENA || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_TANKBATTLE || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_CRYSTALMARK || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_TRADEWAR || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_THOUSANDTOWERS || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND)
		{
			Hide();
		}
		// Reuses an existing UIBossHurt window if there is one, otherwise opens it. The left panel
		// itself is hidden.
		if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_LEADERWAR)
		{
			if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIBossHurt))
			{
				UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIBossHurt).SetActive(true);
			}
			else
			{
				UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIBossHurt);
			}
			Hide();
		}
		// FVE also appears in the copy list below, so after hiding, it still runs the copy-scene
		// setup.
		if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_FVE)
		{
			if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITradeBossHurt))
			{
				UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UITradeBossHurt).SetActive(true);
			}
			else
			{
				UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITradeBossHurt);
			}
			Hide();
		}
		if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NORMALCOPY || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_FVE || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MAGICPORTAL || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_LOADBALANCE || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_DIMEN || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_SPECIALCOPY || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_DEVILLACEY)
		{
			if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIGameActive))
			{
				UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIGameActive);
			}
			// When the map shows a target, the quest and team UI are removed and the method
			// returns early. That skips ShowSpecialInfo, the quest and team refresh and the grade
			// panel.
			bShowTarget = UnitySingleton<SceneManager>.Instance.GetMapShowTarget((int)SceneManager.CurMapID);
			if (bShowTarget)
			{
				Btn_team.SetActive(false);
				objTeam.SetActive(false);
				objQuest.SetActive(false);
				Btn_quest.SetActive(false);
				UnitySingleton<UIManager>.Instance.ShowCountDown();
				return;
			}
			// Maps 3201 to 3207 show the grade panel. The range is checked again after the tab
			// setup, where ShowRoomGrade starts its countdown.
			if (SceneManager.CurMapID >= 3201 && SceneManager.CurMapID <= 3207)
			{
				objRoomGrade.SetActive(true);
			}
			else
			{
				objRoomGrade.SetActive(false);
			}
		}
		else
		{
			// Outside these scene types, the challenge stage is reset to 0 and LowestStage to 1.
			// SetFlyValue and _ShowLab compare RoomStage against these values.
			bShowTarget = false;
			UnitySingleton<UIManager>.Instance.HideCountDown();
			UnitySingleton<DataManager>.Instance.CurChallRoomStage = 0;
			UnitySingleton<DataManager>.Instance.LowestStage = 1;
		}
		// Runs before ShowQuest, so bXuwu is already set when ShowQuest and ChangeBtnBg read it.
		ShowSpecialInfo();
		if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_ELDERSCROLLS || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_FAMILY)
		{
			strRoomTimeStr = string.Empty;
			RoomLastTime = 0;
			roomTimeGo = false;
			objRoomGrade.SetActive(false);
		}
		// PVP opens on the team tab. Every other scene opens on the quest tab.
		if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_PVP)
		{
			toggleTeam.Set(true);
			ShowTeam();
		}
		else
		{
			ShowQuest();
		}
		UpdateTeam();
		// Uses NowZXQuest and NowJQQuest from the last SetShowList, so the panel position is
		// applied on the next FixedUpdate.
		UpdatePanel();
		if (SceneManager.CurMapID >= 3201 && SceneManager.CurMapID <= 3207)
		{
			ShowRoomGrade();
		}
		else
		{
			objRoomGrade.SetActive(false);
		}
		// These two scene types replace quest and team with their own panels, after the generic
		// setup above.
		if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER)
		{
			Btn_team.SetActive(false);
			objTeam.SetActive(false);
			objQuest.SetActive(false);
			Btn_quest.SetActive(false);
			KFQY_Show(true);
		}
		if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_LEAGUE_WAR)
		{
			Btn_team.SetActive(false);
			objTeam.SetActive(false);
			objQuest.SetActive(false);
			Btn_quest.SetActive(false);
			objLeftKFTradeRank.Show();
		}
	}

	/// <summary>
	/// Copies the time left and the next level from the static message and starts the per-second
	/// grade countdown. The label stays empty until the first tick.
	/// </summary>
	public void ShowRoomGrade()
	{
		objRoomGrade.SetActive(true);
		lab_state.text = string.Empty;
		if (lvTimeMsg != null)
		{
			// remaintime is cast to int. CurGradeTime then counts down from this value, one per
			// second.
			int remaintime = (int)lvTimeMsg.remaintime;
			lv = lvTimeMsg.nextlevel;
			CurGradeTime = remaintime;
			bUpdateGredeTime = true;
		}
	}

	/// <summary>
	/// The lv parameter shadows the field of the same name. Helper.GetTimeShow formats the seconds
	/// left.
	/// </summary>
	private void SetGradeInfo(int time, int lv)
	{
		lab_state.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900201), Helper.GetTimeShow(time), SetGradeShowInfo(lv));
	}

	/// <summary>
	/// Levels 0 to 4 each map to a fixed string id. Any other level returns null, which
	/// string.Format in SetGradeInfo renders as empty text.
	/// </summary>
	private string SetGradeShowInfo(int lv)
	{
		switch (lv)
		{
		case 0:
			return UnitySingleton<DataManager>.Instance.GetString(900197);
		case 1:
			return UnitySingleton<DataManager>.Instance.GetString(900198);
		case 2:
			return UnitySingleton<DataManager>.Instance.GetString(900199);
		case 3:
			return UnitySingleton<DataManager>.Instance.GetString(900206);
		case 4:
			return UnitySingleton<DataManager>.Instance.GetString(900200);
		default:
			return null;
		}
	}

	/// <summary>
	/// Sets the flag each step from the scene region value, so FixedUpdate acts on it while the
	/// value stays 1.
	/// </summary>
	private void BossShow()
	{
		if (SceneManager.GetSceneRegionValue("3201jieduan") == 1)
		{
			IsRefreshBossShow = true;
		}
		else
		{
			IsRefreshBossShow = false;
		}
	}

	/// <summary>
	/// Routes clicks by object name. Quest rows are named by UpdateQuest, team slots start with
	/// "Item_Team", and the other controls match exact names in the switch.
	/// </summary>
	public void OnClick(string name)
	{
		if (name.StartsWith("ItemQuest") && !name.EndsWith("MoreQuest"))
		{
			// Example: "ItemQuest_1_2_30_405" splits into type 1, state 2, 30 in parts[3] and 405
			// in parts[4]. UpdateQuest puts GroupID in parts[3] and m_nQuestID in parts[4], so iD
			// here gets 30 and groupID gets 405. The calls below pass them in that order.
			// int.Parse throws if a part is not numeric.
			string[] nameParts = name.Split('_');
			int iD = int.Parse(nameParts[3]);
			int groupID = int.Parse(nameParts[4]);
			EQuestState eQuestState = (EQuestState)int.Parse(nameParts[2]);
			Quest questByID = UnitySingleton<QuestManager>.Instance.GetQuestByID(groupID, iD);
			// The check frame is looked up lazily, then moved under the clicked row and sized 290
			// by 65. Turning it off and on again makes its disable and enable handling run under
			// the new parent.
			if (questCheck == null)
			{
				questCheck = base.transform.FindChild("Quest/check");
			}
			questCheck.parent = gridQuest.transform.FindChild(name).transform;
			questCheck.GetComponent<UISprite>().width = 290;
			questCheck.GetComponent<UISprite>().height = 65;
			questCheck.transform.localPosition = new Vector3(147f, 8f, 0f);
			questCheck.transform.localScale = Vector3.one;
			questCheck.gameObject.SetActive(false);
			questCheck.gameObject.SetActive(true);
			if (questByID != null)
			{
				// Quests that are deliverable and set to auto-hand-in, except bounties, are handed
				// in straight to the server instead of path finding.
				if (questByID.mQuestState == EQuestState.QUEST_STATE_CANDILIVER && questByID.m_AutoShellout && questByID.m_nQuestType != EQuestType.QUESTTYPE_BOUNTY)
				{
					// npcID and goodsSelect are sent as 0.
					MSGC2S_SHELLOUTQUEST msg = new MSGC2S_SHELLOUTQUEST
					{
						groupID = (uint)questByID.GroupID,
						questID = (uint)questByID.m_nQuestID,
						npcID = 0u,
						goodsSelect = 0u
					};
					UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
					return;
				}
				else if (questByID.m_nQuestType == EQuestType.QUESTTYPE_FAMILYTTable)
				{
					UIQuest.wantOpenUI = 2;
					UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIQuest);
					return;
				}
				else if (questByID.m_nQuestType == EQuestType.QUESTTYPE_BOUNTY)
				{
					UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIXuanShang);
					return;
				}
				else if (questByID.m_nQuestType == EQuestType.QUESTTYPE_TREASURES)
				{
					if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
					{
						UnitySingleton<PlayerManager>.Instance.MainPlayer.SetPlayerTreasureQuest(questByID.GroupID, questByID.m_nQuestID);
					}
					UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITreasuresQuest);
					return;
				}
				else if (questByID.m_nQuestType == EQuestType.QUESTTYPE_FAMILY)
				{
					// familyDQ in steps of 10 is paired with familyTQ from 1 to 7. The quest
					// window opens unless familyTQ equals familyDQ divided by 10. Example:
					// familyDQ 30 with familyTQ 3 path-finds, while familyTQ 2 opens the window.
					// Any other familyDQ value path-finds.
					int intData = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("familyDQ");
					int intData2 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("familyTQ");
					bool openQuestWindow = false;
					switch (intData)
					{
					case 10:
						openQuestWindow = intData2 != 1;
						break;
					case 20:
						openQuestWindow = intData2 != 2;
						break;
					case 30:
						openQuestWindow = intData2 != 3;
						break;
					case 40:
						openQuestWindow = intData2 != 4;
						break;
					case 50:
						openQuestWindow = intData2 != 5;
						break;
					case 60:
						openQuestWindow = intData2 != 6;
						break;
					case 70:
						openQuestWindow = intData2 != 7;
						break;
					default:
						openQuestWindow = false;
						break;
					}
					if (openQuestWindow)
					{
						UIQuest.wantOpenUI = 2;
						UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIQuest);
					}
					else
					{
						QuestManager.QuestFindWay(iD, groupID, ref targetNum, eQuestState, questByID);
					}
					return;
				}
			}
			// From here on, the receivable-quest data for the clicked row decides special windows,
			// before falling back to path finding.
			Quest quest = UnitySingleton<QuestManager>.Instance.NpcQuestInfoToQuest(UnitySingleton<QuestManager>.Instance.GetReciveQuest(iD, groupID));
			if (quest != null)
			{
				if (quest.m_nQuestType == EQuestType.QUESTTYPE_JOB)
				{
					// At OccStage 3 or 4, step 1 opens the awake window. At other stages, step 0
					// opens it. Any other case falls through.
					if (UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage == 3 || UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage == 4)
					{
						if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("OccStageStep") == 1)
						{
							UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIAwakeSystem);
							return;
						}
					}
					else if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("OccStageStep") == 0)
					{
						UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIAwakeSystem);
						return;
					}
				}
				// A main quest clicked while an elder quest is active opens the QuestBtnList menu
				// instead of path finding.
				if (NowJQQuest != null && quest.m_nQuestType == EQuestType.QUESTTYPE_MAIN)
				{
					QuestBtnList.SetActive(true);
					return;
				}
				// An unaccepted branch quest at or below the player's level opens UIQuest, preset
				// through its static fields, for accepting.
				if (questByID == null && quest.m_nQuestLevel <= UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel && quest.m_nQuestType == EQuestType.QUESTTYPE_BRANCH && quest.mQuestState == EQuestState.QUEST_STATE_NONE)
				{
					UIQuest.wantOpenUI = 1;
					UIQuest.wantOpenWeiJieQuest = quest;
					UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIQuest);
					return;
				}
				// Carriage quests path-find only when active 50 reports state 4. Otherwise a tip
				// is shown and the click ends.
				if (questByID == null && quest.m_nQuestType == EQuestType.QUESTTYPE_CARRIAGE)
				{
					int activeid = 50;
					int activeState = UnitySingleton<ActiveManager>.Instance.GetActiveState(activeid);
					if (activeState != 4)
					{
						UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(530533));
						return;
					}
				}
			}
			// This pair of parsed values opens the stronger UI instead of path finding, unless the
			// row is deliverable.
			if (iD == 307 && groupID == 3 && eQuestState != EQuestState.QUEST_STATE_CANDILIVER)
			{
				UnitySingleton<UIManager>.Instance.ShowStrongerUI(UIStrongerType.Stronger);
			}
			else
			{
				QuestManager.QuestFindWay(iD, groupID, ref targetNum, eQuestState, questByID);
			}
		}
		else if (name.StartsWith("Item_Team") || name == "Item_No")
		{
			// Both team slots and the empty-team item open team management.
			UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITeamAdmin);
		}
		else
		{
			switch (name)
			{
			case "Btn_LikiDuiwu":
			{
				MSGC2S_LEAVETEAM msg2 = new MSGC2S_LEAVETEAM();
				UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg2));
				break;
			}
			case "bg_null":
				QuestBtnList.SetActive(false);
				break;
			// Turns on room auto fight only when the current type is a room, then asks DataManager
			// to find a room target.
			case "Panel_Room":
				if (SceneManager.CurrTypeIsRoom)
				{
					UnitySingleton<PlayerManager>.Instance.MainPlayer.roomAutoFight = true;
				}
				UnitySingleton<DataManager>.Instance.RoomFindRole(true);
				break;
			case "bg_team":
				QuestBtnList.SetActive(false);
				break;
			// Both the plot card and this button move the check frame onto PlotInfo at a taller 80
			// height. They then open the elder set in ShowElderInfo, which is 0 after Hide.
			case "Btn_OPJiezhi":
				if (questCheck == null)
				{
					questCheck = base.transform.FindChild("Quest/check");
				}
				questCheck.parent = base.transform.FindChild("Quest/PlotInfo").transform;
				questCheck.GetComponent<UISprite>().width = 290;
				questCheck.GetComponent<UISprite>().height = 80;
				questCheck.transform.localPosition = new Vector3(147f, 0f, 0f);
				questCheck.transform.localScale = Vector3.one;
				questCheck.gameObject.SetActive(false);
				questCheck.gameObject.SetActive(true);
				QuestBtnList.SetActive(false);
				UIElderScrolls.OpenElderByID(CurrElderID);
				break;
			case "PlotInfo":
				if (questCheck == null)
				{
					questCheck = base.transform.FindChild("Quest/check");
				}
				questCheck.parent = base.transform.FindChild("Quest/PlotInfo").transform;
				questCheck.GetComponent<UISprite>().width = 290;
				questCheck.GetComponent<UISprite>().height = 80;
				questCheck.transform.localPosition = new Vector3(147f, 0f, 0f);
				questCheck.transform.localScale = Vector3.one;
				questCheck.gameObject.SetActive(false);
				questCheck.gameObject.SetActive(true);
				QuestBtnList.SetActive(false);
				UIElderScrolls.OpenElderByID(CurrElderID);
				break;
			// Both tab buttons only set CurrChoiceSC and redraw the tab state. SetRoomStage reads
			// the choice the next time it runs.
			case "Btn_SC_SW":
				CurrChoiceSC = 0;
				ShowScS();
				break;
			case "Btn_SC_SH":
				CurrChoiceSC = 1;
				ShowScS();
				break;
			case "RankBtn":
				UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIKFQY_Rank);
				break;
			}
		}
	}

	/// <summary>
	/// Fills the flying badge with the stage sprite and the map's score text for that stage.
	/// Example: with LowestStage 1, RoomStage 0 takes the first branch and uses index 5 and the S
	/// sprite.
	/// </summary>
	private void SetFlyValue()
	{
		MapRegion mapInfoByID = SceneManager.GetMapInfoByID((int)SceneManager.CurMapID);
		if (RoomStage == UnitySingleton<DataManager>.Instance.LowestStage - 1)
		{
			sFlyScSprite.spriteName = "jiesuan_s";
			sFlyScLab.text = mapInfoByID.GetScoreShowDes(5);
		}
		else
		{
			sFlyScSprite.spriteName = GetSprName();
			sFlyScLab.text = mapInfoByID.GetScoreShowDes(RoomStage);
		}
	}

	private void FlyWaitForSecond()
	{
		// The coroutine runs on the App singleton, so it keeps running even if this window's
		// GameObject is deactivated during the two-second wait.
		UnitySingleton<App>.Instance.StartCoroutine(FlyWait());
	}

	/// <summary>
	/// Last step of the fly: hides the badge, clears bSetfalse, re-shows evaluate at stage 5 and
	/// plays the score effect.
	/// </summary>
	private void HideFly()
	{
		sFlyScore.SetActive(false);
		bSetfalse = false;
		if (RoomStage == 5)
		{
			evaluate.SetActive(true);
		}
		objEffect.Play();
	}

	private IEnumerator FlyWait()
	{
		yield return new WaitForSeconds(2f);
		FlyTwo();
	}

	/// <summary>
	/// First leg of the score fly. The x values come from Screen.width in pixels and are used as
	/// local positions. On a 1280-wide screen, the badge slides from 1280 to 640 in 1.5 s.
	/// </summary>
	private void FlyOne()
	{
		sFlyScore.SetActive(false);
		sTp.from = new Vector3(Screen.width, 0f, 0f);
		sTp.to = new Vector3(Screen.width / 2, 0f, 0f);
		sTp.SetOnFinished(FlyWaitForSecond);
		sTp.duration = 1.5f;
		sTp.ResetToBeginning();
		sTp.PlayForward();
		sFlyScore.SetActive(true);
	}

	/// <summary>
	/// Second leg, started two seconds after the first ends: the badge slides from the middle to 0
	/// in 1.5 s, then HideFly runs.
	/// </summary>
	private void FlyTwo()
	{
		sTp.from = new Vector3(Screen.width / 2, 0f, 0f);
		sTp.to = new Vector3(0f, 0f, 0f);
		sTp.SetOnFinished(HideFly);
		sTp.duration = 1.5f;
		sTp.ResetToBeginning();
		sTp.PlayForward();
	}

	/// <summary>
	/// NuqiValue is read as a 0 to 100 scale. For example, 45 sets the slider to 0.45, and 100 or
	/// more turns on the full effect. The top Xuwu panel stays hidden while the team tab is
	/// showing.
	/// </summary>
	public void SetXuwuStage(int NuqiValue)
	{
		if (showType != 2)
		{
			objXuwu.SetActive(true);
		}
		objXuwuNuqi.SetActive(true);
		XuwuCdtObj.SetActive(false);
		sliDes.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531251), NuqiValue);
		slider.value = NuqiValue / 100f;
		if (NuqiValue >= 100)
		{
			objXuwuEffect.SetActive(true);
		}
		else
		{
			objXuwuEffect.SetActive(false);
		}
	}

	public void XuwuCDT(int time)
	{
		// time is an absolute server second. Example: 1000 minus a server time of 970 leaves 30
		// seconds on the exit countdown.
		XuwuLastTime = (int)(time - Global.ServerTimeForSecond);
		_ShowXuwuCDT();
		XuwuCdtObj.SetActive(true);
		bTuichuXuwu = true;
	}

	private void _ShowXuwuCDT()
	{
		XuwuCdtLab.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531252), XuwuLastTime);
	}

	/// <summary>
	/// Ticks once per second from FixedUpdate. At 0 it stops and opens UIOutXuwu with ShowType 0.
	/// </summary>
	private void UpdateXuwuTIme()
	{
		if (bTuichuXuwu)
		{
			XuwuLastTime--;
			_ShowXuwuCDT();
			if (XuwuLastTime <= 0)
			{
				bTuichuXuwu = false;
				UIOutXuwu.ShowType = 0;
				UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIOutXuwu);
			}
		}
	}

	/// <summary>
	/// Shows only the Xuwu label panel, and only if bXuwu is set. ShowQuest decides the quest
	/// list's visibility afterwards.
	/// </summary>
	private void ShowXuwuTarget()
	{
		objXuwu.SetActive(bXuwu);
		objTarget.SetActive(false);
		objQuest.SetActive(false);
		objRoomGrade.SetActive(false);
	}

	public void ShowTeam()
	{
		// A press while the team tab is already showing opens team management instead. showType is
		// set to 2 either way.
		if (showType != 2)
		{
			objTeam.SetActive(true);
			objQuest.SetActive(false);
			objXuwu.SetActive(false);
			uimagic.Hide();
			SetTeam();
		}
		else
		{
			UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITeamAdmin);
		}
		showType = 2;
	}

	private void SetTeam()
	{
		// All four slots are hidden first, then one is shown per member. The member list is
		// expected to hold at most four entries.
		for (int i = 0; i < 4; i++)
		{
			itemTeam[i].gameObject.SetActive(false);
		}
		List<TeamMemberInfo> teamMember = UnitySingleton<TeamManager>.Instance.teamMember;
		if (teamMember == null || teamMember.Count == 0)
		{
			item_Info.SetActive(false);
			item_Add.SetActive(false);
			btnLikiDuiwu.SetActive(false);
			item_No.SetActive(true);
			return;
		}
		item_Info.SetActive(true);
		item_Add.SetActive(true);
		btnLikiDuiwu.SetActive(true);
		item_No.SetActive(false);
		for (int j = 0; j < teamMember.Count; j++)
		{
			itemTeam[j].gameObject.SetActive(true);
			itemTeam[j].GetComponent<Item_Team>().SetData(teamMember[j]);
			// The slot is renamed with the member's user ID. OnClick still matches it by its
			// "Item_Team" prefix.
			itemTeam[j].name = "Item_Team" + teamMember[j].dwUserID;
		}
		SetTeamAddInfo(teamMember);
	}

	/// <summary>
	/// Slot sprites: state03 is an empty slot, state00 is self or a nearby member, state02 is a
	/// member who is not nearby. nearbyCount counts only nearby members other than self, from 0 to 3, and
	/// picks the matching bonus text.
	/// </summary>
	private void SetTeamAddInfo(List<TeamMemberInfo> list)
	{
		// Example: self plus two nearby members and one away member gives nearbyCount 2 and the
		// third bonus string.
		int nearbyCount = 0;
		for (int i = 0; i < 4; i++)
		{
			if (i >= list.Count)
			{
				item_AddPlayer[i].spriteName = "server_State03";
			}
			else if (list[i].dwUserID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
			{
				item_AddPlayer[i].spriteName = "server_State00";
			}
			else
			{
				bool isNearby = UnitySingleton<TeamManager>.Instance.IsNearby(list[i].dwUserID);
				item_AddPlayer[i].spriteName = ((!isNearby) ? "server_State02" : "server_State00");
				if (isNearby)
				{
					nearbyCount++;
				}
			}
		}
		switch (nearbyCount)
		{
		case 0:
			labExAdd.text = UnitySingleton<DataManager>.Instance.GetString(530626);
			break;
		case 1:
			labExAdd.text = UnitySingleton<DataManager>.Instance.GetString(530627);
			break;
		case 2:
			labExAdd.text = UnitySingleton<DataManager>.Instance.GetString(530628);
			break;
		case 3:
			labExAdd.text = UnitySingleton<DataManager>.Instance.GetString(530629);
			break;
		}
	}

	/// <summary>
	/// Button labels are always refreshed. The slots are rebuilt only while the team tab is the one
	/// showing.
	/// </summary>
	public void UpdateTeam()
	{
		ChangeBtnBg();
		if (showType == 2)
		{
			SetTeam();
		}
	}

	/// <summary>
	/// The red tip shows while TeamManager holds any pending invite in teamquest.
	/// </summary>
	public void ShowInviteRedTips()
	{
		inviteRedTip.SetActive(UnitySingleton<TeamManager>.Instance.teamquest.Count > 0);
	}

	public void ShowQuest()
	{
		objTeam.SetActive(false);
		// ShowXuwuTarget hides the quest list. The next line re-shows it only outside target mode
		// and Xuwu mode.
		ShowXuwuTarget();
		objQuest.SetActive(!bShowTarget && !bXuwu);
		Btn_team.SetActive(true);
		Btn_quest.SetActive(true);
		Btn_team.GetComponent<UIToggle>().Set(false);
		Btn_quest.GetComponent<UIToggle>().Set(true);
		ChangeBtnBg();
		// A rebuild is queued only when switching from another tab, so repeated presses on the
		// quest tab do not rebuild the list.
		if (showType != 1 && !bShowTarget)
		{
			SetUpdateQuset();
		}
		showType = 1;
	}

	/// <summary>
	/// The spring is disabled before the panel is moved, so it cannot pull the panel back. The
	/// panel returns to the no-card position 110.3.
	/// </summary>
	private void HidePlotInfoObj()
	{
		PlotInfo.gameObject.SetActive(false);
		obj100Effect.SetActive(false);
		myScrollV.DisableSpring();
		panel_Quest.transform.GetComponent<SpringPanel>().enabled = false;
		panel_Quest.transform.localPosition = new Vector3(148f, 110.3f, 0f);
		panel_Quest.clipOffset = Vector2.zero;
		myScrollV.ResetPosition();
	}

	/// <summary>
	/// The elder quest takes precedence over the main quest. If its group has no scroll list, the
	/// card is hidden even when a main quest exists.
	/// </summary>
	public void ShowElderInfo()
	{
		if (NowZXQuest == null && NowJQQuest == null)
		{
			HidePlotInfoObj();
			return;
		}
		if (NowJQQuest != null)
		{
			QusetScrolllist qusetScrolllist = UnitySingleton<QuestManager>.Instance.CheckScrListHaveQuest(NowJQQuest.GroupID);
			if (qusetScrolllist == null)
			{
				HidePlotInfoObj();
				return;
			}
			myScrollV.DisableSpring();
			panel_Quest.transform.GetComponent<SpringPanel>().enabled = false;
			panel_Quest.transform.localPosition = new Vector3(148f, 27f, 0f);
			panel_Quest.clipOffset = Vector2.zero;
			myScrollV.ResetPosition();
			int scrollQuestLogNum = UnitySingleton<QuestManager>.Instance.GetScrollQuestLogNum(NowJQQuest.GroupID);
			ElderInfo elderByEID = UnitySingleton<DataManager>.Instance.GetElderByEID((uint)qusetScrolllist.scrollID);
			CurrElderID = elderByEID.ElderID;
			// For the elder quest, the card is drawn at 1 of 1, which is 100 percent with the full
			// effect.
			SetPlotInfo(elderByEID.BIconName, elderByEID.ElderNameIndex, elderByEID.ElderMapNameIndex, 1, 1);
		}
		else if (NowZXQuest != null)
		{
			QusetScrolllist qusetScrolllist2 = UnitySingleton<QuestManager>.Instance.CheckScrListHaveQuest(NowZXQuest.GroupID);
			if (qusetScrolllist2 == null)
			{
				HidePlotInfoObj();
				return;
			}
			myScrollV.DisableSpring();
			panel_Quest.transform.GetComponent<SpringPanel>().enabled = false;
			panel_Quest.transform.localPosition = new Vector3(148f, 27f, 0f);
			panel_Quest.clipOffset = Vector2.zero;
			myScrollV.ResetPosition();
			int scrollQuestLogNum2 = UnitySingleton<QuestManager>.Instance.GetScrollQuestLogNum(NowZXQuest.GroupID);
			ElderInfo elderByEID2 = UnitySingleton<DataManager>.Instance.GetElderByEID((uint)qusetScrolllist2.scrollID);
			CurrElderID = elderByEID2.ElderID;
			// For the main quest, progress is the scroll's logged count over the elder's QuestNum.
			// For example, 3 of 6 shows 50%.
			SetPlotInfo(elderByEID2.BIconName, elderByEID2.ElderNameIndex, elderByEID2.ElderMapNameIndex, scrollQuestLogNum2, elderByEID2.QuestNum);
		}
	}

	public void SetShowList()
	{
		List<Quest> list = new List<Quest>();
		list = new List<Quest>(UnitySingleton<QuestManager>.Instance.NowQuestList);
		// Called before QuestCanGetList is read, so the receivable quests are current when they
		// are merged.
		UnitySingleton<QuestManager>.Instance.GetCanGetList();
		List<_NpcQuestInfo> questCanGetList = UnitySingleton<QuestManager>.Instance.QuestCanGetList;
		for (int i = 0; i < questCanGetList.Count; i++)
		{
			Quest quest = UnitySingleton<QuestManager>.Instance.NpcQuestInfoToQuest(questCanGetList[i]);
			if (quest == null)
			{
				continue;
			}
			bool hasFamilyTableQuest = false;
			// A receivable family quest is left out when the accepted list already contains a
			// family-table quest.
			if (quest.m_nQuestType == EQuestType.QUESTTYPE_FAMILY)
			{
				for (int j = 0; j < list.Count; j++)
				{
					if (list[j].m_nQuestType == EQuestType.QUESTTYPE_FAMILYTTable)
					{
						hasFamilyTableQuest = true;
					}
				}
			}
			if (!hasFamilyTableQuest)
			{
				list.Add(quest);
			}
		}
		// Without a main player, the method returns before NowZXQuest, NowJQQuest and showList
		// change, so they keep the values from the previous call.
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
		{
			return;
		}
		NowZXQuest = null;
		NowJQQuest = null;
		// If several quests share a type, the last one in the list wins.
		for (int k = 0; k < list.Count; k++)
		{
			Quest quest2 = list[k];
			if (quest2.m_nQuestType == EQuestType.QUESTTYPE_MAIN)
			{
				NowZXQuest = quest2;
			}
			if (quest2.m_nQuestType == EQuestType.QUESTTYPE_ELDER)
			{
				NowJQQuest = quest2;
			}
		}
		showList.Clear();
		for (int l = 0; l < list.Count; l++)
		{
			Quest quest3 = list[l];
			// Elder quests are always left out. Job quests are hidden only when OccStageStep is 0
			// and the player is below the quest's level.
			if (quest3.m_nQuestType != EQuestType.QUESTTYPE_ELDER && (quest3.m_nQuestType != EQuestType.QUESTTYPE_JOB || UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("OccStageStep") != 0 || UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= quest3.m_nQuestLevel))
			{
				showList.Add(quest3);
			}
		}
		// Sorted by ascending SortValue through Compare.
		showList.Sort(Compare);
	}

	private void CreateItem(int needNum)
	{
		// Zero or negative when the pool already has enough rows, so nothing is created. Rows are
		// never removed here.
		int missingCount = needNum - itemQuestList.Count;
		for (int i = 0; i < missingCount; i++)
		{
			GameObject gameObject = Object.Instantiate(itemQuest);
			itemQuestList.Add(gameObject.GetComponent<Item_questLeft>());
			gameObject.transform.name = "Item_VipDes_" + itemQuestList.Count;
			gameObject.transform.parent = gridQuest.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Rebuilds the list data, grows the pool to fit and writes each row from its quest state. It
	/// then refreshes the plot card and asks the grid to reposition.
	/// </summary>
	private void UpdateQuest()
	{
		SetShowList();
		CreateItem(showList.Count);
		// The check frame is placed on the first grid child only on the call that first looks it
		// up. Later rebuilds leave it wherever the last click put it.
		if (questCheck == null)
		{
			questCheck = base.transform.FindChild("Quest/check");
			if (questCheck == null)
			{
				Debug.LogError("选择框为空，不应该为空，客户端检查界面");
			}
			else if (showList.Count > 0 && gridQuest.transform.childCount > 0)
			{
				questCheck.parent = gridQuest.GetChild(0).transform;
				questCheck.GetComponent<UISprite>().width = 290;
				questCheck.GetComponent<UISprite>().height = 65;
				questCheck.transform.localPosition = new Vector3(147f, 8f, 0f);
				questCheck.transform.localScale = Vector3.one;
				questCheck.gameObject.SetActive(false);
				questCheck.gameObject.SetActive(true);
			}
		}
		for (int i = 0; i < itemQuestList.Count; i++)
		{
			if (i < showList.Count)
			{
				Quest quest = showList[i];
				if (quest != null)
				{
					string questTitle = UnitySingleton<DataManager>.Instance.GetString(quest.m_nQuestName);
					string questDesc = string.Empty;
					string questProgress = string.Empty;
					string secondDesc = string.Empty;
					string secondProgress = string.Empty;
					// Encodes type, state, group and quest ID for OnClick to parse back.
					string name = "ItemQuest_" + (int)quest.m_nQuestType + "_" + (int)quest.mQuestState + "_" + quest.GroupID + "_" + quest.m_nQuestID;
					if (quest.m_nQuestType == EQuestType.QUESTTYPE_BOUNTY)
					{
						questTitle = questTitle + string.Format(UnitySingleton<DataManager>.Instance.GetString(160064), UIXuanShang.GetCount(), Left_XS_Num);
					}
					if (quest.mQuestState == EQuestState.QUEST_STATE_DOING)
					{
						int variablesSeen = 0;
						if (quest.m_nQuestType == EQuestType.QUESTTYPE_FAMILY)
						{
							// Wraps the script counter into the range 1 to 10. For example, 23
							// shows 3, 30 shows 10 and 7 stays 7. The title gets a green "(n/10)".
							int intData = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<TradeManager>.Instance.tradeConfig.QuestScript);
							int questCount = UnitySingleton<TradeManager>.Instance.tradeConfig.QuestCount;
							if (intData > 10)
							{
								intData = ((intData % 10 != 0) ? (intData % 10) : 10);
							}
							questTitle += MyColor.GetColor("(" + intData + "/" + 10 + ")", EMyColor.Green);
						}
						// The progress text turns green once the current value reaches the final
						// value. Only questDesc and questProgress are passed to the row.
						foreach (QuestVariable value in quest.m_mQuestVariable.Values)
						{
							variablesSeen++;
							// With one variable, the row is written here with blank progress, then
							// written again after the loop with the progress.
							if (quest.m_mQuestVariable.Count == 1)
							{
								if (value.m_nFinalValue > 0)
								{
									questDesc = UnitySingleton<DataManager>.Instance.GetString(value.m_nVarDesc);
									questProgress = ((value.m_nCurrentValue >= value.m_nFinalValue) ? MyColor.GetColor("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")", EMyColor.Green) : ("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")"));
								}
								SetItemQuest(i, name, MySingleton<Helper>.Instance.GetQuestTypeStr(quest.m_nQuestType, quest.m_nQuestLevel, questTitle), questDesc, " ");
							}
							else if (quest.m_mQuestVariable.Count == 2)
							{
								// With two variables, those with a positive target fill the first
								// slots and then the second slots, in dictionary order.
								if (value.m_nFinalValue <= 0)
								{
									continue;
								}
								if (string.IsNullOrEmpty(questDesc))
								{
									questDesc = UnitySingleton<DataManager>.Instance.GetString(value.m_nVarDesc);
								}
								else
								{
									secondDesc = UnitySingleton<DataManager>.Instance.GetString(value.m_nVarDesc);
								}
								if (string.IsNullOrEmpty(questProgress))
								{
									questProgress = ((value.m_nCurrentValue >= value.m_nFinalValue) ? MyColor.GetColor("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")", EMyColor.Green) : ("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")"));
								}
								else
								{
									secondProgress = ((value.m_nCurrentValue >= value.m_nFinalValue) ? MyColor.GetColor("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")", EMyColor.Green) : ("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")"));
								}
							}
							else
							{
								// With more than two variables, a finished or target-less variable
								// is skipped while at least two more follow it, so the last two
								// are never skipped. Example with four variables [done, 2/5, done,
								// done]: #1 is skipped, #2 fills questDesc "(2/5)", and #3 and #4
								// write the second slots.
								if (quest.m_mQuestVariable.Count <= 2 || (value.m_nFinalValue <= 0 || value.m_nCurrentValue >= value.m_nFinalValue) && quest.m_mQuestVariable.Count - variablesSeen > 1)
								{
									continue;
								}
								if (string.IsNullOrEmpty(questDesc))
								{
									questDesc = UnitySingleton<DataManager>.Instance.GetString(value.m_nVarDesc);
								}
								else
								{
									secondDesc = UnitySingleton<DataManager>.Instance.GetString(value.m_nVarDesc);
								}
								if (string.IsNullOrEmpty(questProgress))
								{
									questProgress = ((value.m_nCurrentValue >= value.m_nFinalValue) ? MyColor.GetColor("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")", EMyColor.Green) : ("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")"));
								}
								else
								{
									secondProgress = ((value.m_nCurrentValue >= value.m_nFinalValue) ? MyColor.GetColor("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")", EMyColor.Green) : ("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")"));
								}
							}
						}
						SetItemQuest(i, name, MySingleton<Helper>.Instance.GetQuestTypeStr(quest.m_nQuestType, quest.m_nQuestLevel, questTitle), questDesc, questProgress);
						// Only quests with a positive remaining time get a timer on their row.
						if (quest.m_nTimeRemain > 0)
						{
							SetQuestTime(i, quest.GroupID, quest.m_nQuestID, (int)quest.m_nTimeRemain);
						}
					}
					else if (quest.mQuestState == EQuestState.QUEST_STATE_CANDILIVER)
					{
						// Deliverable rows use the hand-in text and pass bShC as true.
						questDesc = UnitySingleton<DataManager>.Instance.GetString(quest.m_nCandiliverdist);
						SetItemQuest(i, name, MySingleton<Helper>.Instance.GetQuestTypeStr(quest.m_nQuestType, quest.m_nQuestLevel, questTitle), questDesc, " ", true);
					}
					else if (quest.mQuestState == EQuestState.QUEST_STATE_FAILED)
					{
						questDesc = UnitySingleton<DataManager>.Instance.GetString(quest.m_nQuestFailedDist);
						SetItemQuest(i, name, MySingleton<Helper>.Instance.GetQuestTypeStr(quest.m_nQuestType, quest.m_nQuestLevel, questTitle), questDesc, " ");
					}
					else if (quest.mQuestState == EQuestState.QUEST_STATE_NONE)
					{
						// Carriage titles get the player's daily count against the configured
						// total.
						if (quest.m_nQuestType == EQuestType.QUESTTYPE_CARRIAGE)
						{
							questTitle += string.Format(UnitySingleton<DataManager>.Instance.GetString(160064), UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("CarriageCount"), UnitySingleton<DataManager>.Instance.carriageConfig.misc.TotalCount);
						}
						// Below the quest's level, the level requirement is shown instead of the
						// accept text.
						if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= quest.m_nQuestLevel)
						{
							questDesc = UnitySingleton<DataManager>.Instance.GetString(quest.m_nUnAcceptdist);
						}
						else
						{
							questDesc = string.Format(UnitySingleton<DataManager>.Instance.GetString(90065), Helper.SupremeLvOtherNum((uint)quest.m_nQuestLevel));
						}
						// A main quest that is not yet accepted, while an elder quest with a
						// scroll list exists, shows text naming that elder.
						if (quest.m_nQuestType == EQuestType.QUESTTYPE_MAIN && NowJQQuest != null && UnitySingleton<QuestManager>.Instance.CheckScrListHaveQuest(NowJQQuest.GroupID) != null)
						{
							ElderInfo elderByEID = UnitySingleton<DataManager>.Instance.GetElderByEID((uint)UnitySingleton<QuestManager>.Instance.CheckScrListHaveQuest(NowJQQuest.GroupID).scrollID);
							questDesc = string.Format(UnitySingleton<DataManager>.Instance.GetString(530511), UnitySingleton<DataManager>.Instance.GetString(elderByEID.ElderNameIndex));
						}
						// This text id renames the row to "MoreQuest". That name matches no
						// OnClick branch, so clicking the row does nothing.
						if (quest.m_nUnAcceptdist == 150034)
						{
							name = "MoreQuest";
						}
						SetItemQuest(i, name, MySingleton<Helper>.Instance.GetQuestTypeStr(quest.m_nQuestType, quest.m_nQuestLevel, questTitle), questDesc, " ");
					}
				}
			}
			else
			{
				itemQuestList[i].Hide();
			}
		}
		// Runs after the rows are filled so the plot card uses the NowZXQuest and NowJQQuest just
		// found.
		ShowElderInfo();
		gridQuest.repositionNow = true;
	}

	/// <summary>
	/// Redraws a single row in place for a quest in the doing state, using the same text rules as
	/// UpdateQuest. It does not rebuild or re-sort the list.
	/// </summary>
	private void UpOneQuestVariable(Quest NowChQuest)
	{
		if (NowChQuest == null)
		{
			return;
		}
		int index = 0;
		// The row is matched by group and quest ID. If nothing matches, index stays 0 and row 0 is
		// written.
		for (int i = 0; i < showList.Count; i++)
		{
			if (showList[i].GroupID == NowChQuest.GroupID && showList[i].m_nQuestID == NowChQuest.m_nQuestID)
			{
				index = i;
				break;
			}
		}
		if (NowChQuest == null)
		{
			return;
		}
		string questTitle = UnitySingleton<DataManager>.Instance.GetString(NowChQuest.m_nQuestName);
		string questDesc = string.Empty;
		string questProgress = string.Empty;
		string secondDesc = string.Empty;
		string secondProgress = string.Empty;
		string name = "ItemQuest_" + (int)NowChQuest.m_nQuestType + "_" + (int)NowChQuest.mQuestState + "_" + NowChQuest.GroupID + "_" + NowChQuest.m_nQuestID;
		if (NowChQuest.m_nQuestType == EQuestType.QUESTTYPE_BOUNTY)
		{
			questTitle = questTitle + string.Format(UnitySingleton<DataManager>.Instance.GetString(160064), UIXuanShang.GetCount(), Left_XS_Num);
		}
		if (NowChQuest.mQuestState == EQuestState.QUEST_STATE_DOING)
		{
			int variablesSeen = 0;
			if (NowChQuest.m_nQuestType == EQuestType.QUESTTYPE_FAMILY)
			{
				int intData = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<TradeManager>.Instance.tradeConfig.QuestScript);
				int questCount = UnitySingleton<TradeManager>.Instance.tradeConfig.QuestCount;
				if (intData > 10)
				{
					intData = ((intData % 10 != 0) ? (intData % 10) : 10);
				}
				questTitle += MyColor.GetColor("(" + intData + "/" + 10 + ")", EMyColor.Green);
			}
			foreach (QuestVariable value in NowChQuest.m_mQuestVariable.Values)
			{
				variablesSeen++;
				if (NowChQuest.m_mQuestVariable.Count == 1)
				{
					if (value.m_nFinalValue > 0)
					{
						questDesc = UnitySingleton<DataManager>.Instance.GetString(value.m_nVarDesc);
						questProgress = ((value.m_nCurrentValue >= value.m_nFinalValue) ? MyColor.GetColor("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")", EMyColor.Green) : ("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")"));
					}
					SetItemQuest(index, name, MySingleton<Helper>.Instance.GetQuestTypeStr(NowChQuest.m_nQuestType, NowChQuest.m_nQuestLevel, questTitle), questDesc, " ");
					continue;
				}
				if (NowChQuest.m_mQuestVariable.Count == 2)
				{
					if (value.m_nFinalValue <= 0)
					{
						continue;
					}
					if (string.IsNullOrEmpty(questDesc))
					{
						questDesc = UnitySingleton<DataManager>.Instance.GetString(value.m_nVarDesc);
					}
					else
					{
						secondDesc = UnitySingleton<DataManager>.Instance.GetString(value.m_nVarDesc);
					}
					if (string.IsNullOrEmpty(questProgress))
					{
						questProgress = ((value.m_nCurrentValue >= value.m_nFinalValue) ? MyColor.GetColor("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")", EMyColor.Green) : ("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")"));
					}
					else
					{
						secondProgress = ((value.m_nCurrentValue >= value.m_nFinalValue) ? MyColor.GetColor("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")", EMyColor.Green) : ("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")"));
					}
				}
				else
				{
					if (NowChQuest.m_mQuestVariable.Count <= 2 || (value.m_nFinalValue <= 0 || value.m_nCurrentValue >= value.m_nFinalValue) && NowChQuest.m_mQuestVariable.Count - variablesSeen > 1)
					{
						continue;
					}
					if (string.IsNullOrEmpty(questDesc))
					{
						questDesc = UnitySingleton<DataManager>.Instance.GetString(value.m_nVarDesc);
					}
					else
					{
						secondDesc = UnitySingleton<DataManager>.Instance.GetString(value.m_nVarDesc);
					}
					if (string.IsNullOrEmpty(questProgress))
					{
						questProgress = ((value.m_nCurrentValue >= value.m_nFinalValue) ? MyColor.GetColor("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")", EMyColor.Green) : ("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")"));
					}
					else
					{
						secondProgress = ((value.m_nCurrentValue >= value.m_nFinalValue) ? MyColor.GetColor("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")", EMyColor.Green) : ("(" + value.m_nCurrentValue + "/" + value.m_nFinalValue + ")"));
					}
				}
			}
			// After the loop, the row gets the combined description and progress write.
			SetItemQuest(index, name, MySingleton<Helper>.Instance.GetQuestTypeStr(NowChQuest.m_nQuestType, NowChQuest.m_nQuestLevel, questTitle), questDesc, questProgress);
			if (NowChQuest.m_nTimeRemain > 0)
			{
				SetQuestTime(index, NowChQuest.GroupID, NowChQuest.m_nQuestID, (int)NowChQuest.m_nTimeRemain);
			}
		}
	}

	/// <summary>
	/// Only positive times reach the row's timer.
	/// </summary>
	private void SetQuestTime(int index, int gid, int qid, int time)
	{
		if (time > 0)
		{
			itemQuestList[index].ShowTime(gid, qid, time);
		}
	}

	/// <summary>
	/// bShC is true only for deliverable rows, as passed from UpdateQuest.
	/// </summary>
	private void SetItemQuest(int index, string name, string type, string des, string progress = " ", bool bShC = false)
	{
		itemQuestList[index].SetData(name, type, des, progress, bShC);
	}

	private void SetPlotInfo(string bgString, int typeID, int nameID, int currValue, int targetValue)
	{
		PlotInfo.gameObject.SetActive(true);
		plotBG.spriteName = bgString;
		plotTyp.text = UnitySingleton<DataManager>.Instance.GetString(typeID);
		plotNam.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530510), UnitySingleton<DataManager>.Instance.GetString(nameID));
		// Float division gives the fill, and the percentage is truncated. For example, 2 of 3
		// shows 0.667 and "66%".
		plotSlid.value = currValue / (float)targetValue;
		plotSdes.text = (int)(currValue / (float)targetValue * 100f) + "%";
		if (currValue >= targetValue)
		{
			obj100Effect.SetActive(true);
		}
		else
		{
			obj100Effect.SetActive(false);
		}
	}

	/// <summary>
	/// Orders by ascending SortValue. Equal values return 1, not 0.
	/// </summary>
	public int Compare(Quest a, Quest b)
	{
		if (a.SortValue < b.SortValue)
		{
			return -1;
		}
		return 1;
	}

	/// <summary>
	/// The burst is placed at the same offset target that FlyEffect tweens toward.
	/// </summary>
	private void HideFlyEffect()
	{
		zhuXianEndEffect.Play();
		objzhuXianEffect.SetActive(false);
		zhuXianEndEffectBao.transform.localPosition = LeftQueEffectTo.transform.localPosition + new Vector3(65f, 58f, 0f);
		zhuXianEndEffectBao.Play();
	}

	private void FlyEffect()
	{
		// The start point is fetched once from UIManager and re-parented under Quest. If it is not
		// available yet, the effect is skipped and the lookup is tried again next time.
		if (LeftQueEffectFrom == null)
		{
			LeftQueEffectFrom = UnitySingleton<UIManager>.Instance.GetLeftQueEffectFrom();
			if (LeftQueEffectFrom == null)
			{
				return;
			}
			LeftQueEffectFrom.parent = base.transform.FindChild("Quest");
		}
		objzhuXianEffect.SetActive(false);
		// Tweens from the start point to the slider's LeftQueEffectTo plus an offset of (65, 58)
		// in 1.5 s, then HideFlyEffect plays the end effects.
		tp.from = LeftQueEffectFrom.localPosition;
		tp.to = LeftQueEffectTo.transform.localPosition + new Vector3(65f, 58f, 0f);
		tp.SetOnFinished(HideFlyEffect);
		tp.duration = 1.5f;
		tp.ResetToBeginning();
		tp.enabled = true;
		objzhuXianEffect.SetActive(true);
	}

	public void SetUpdateQuset()
	{
		up_questinfo = true;
	}

	/// <summary>
	/// Unlike SetUpdateQuset, this redraws at once. ChgeQuest holds the quest only for the length
	/// of the call.
	/// </summary>
	public void SetUpOneQuestVariable(Quest nowQuest)
	{
		ChgeQuest = nowQuest;
		UpOneQuestVariable(ChgeQuest);
		ChgeQuest = null;
	}

	/// <summary>
	/// Opens the quest UI only when the quest tab is showing outside target mode and Xuwu mode.
	/// </summary>
	public void ShowUIQuest()
	{
		if (showType == 1 && !bShowTarget && !bXuwu)
		{
			UnitySingleton<UIManager>.Instance.ShowQuestUI(1);
		}
	}

	/// <summary>
	/// The quest button text depends on the toggle state and on whether normal, target or Xuwu mode
	/// is active. Xuwu mode overrides the other two.
	/// </summary>
	public void ChangeBtnBg()
	{
		if (!bShowTarget && !bXuwu)
		{
			labQBtn.text = ((!toggleQuest.value) ? UnitySingleton<DataManager>.Instance.GetString(150606) : UnitySingleton<DataManager>.Instance.GetString(150605));
		}
		else
		{
			labQBtn.text = ((!toggleQuest.value) ? UnitySingleton<DataManager>.Instance.GetString(150612) : UnitySingleton<DataManager>.Instance.GetString(150611));
		}
		if (bXuwu)
		{
			labQBtn.text = UnitySingleton<DataManager>.Instance.GetString(531250);
		}
		// With members, the team label gets "x" plus the count. For example, three members give
		// the base text followed by "x3".
		if (UnitySingleton<TeamManager>.Instance.teamMember.Count > 0)
		{
			labTBtn.text = UnitySingleton<DataManager>.Instance.GetString(530630) + "x" + UnitySingleton<TeamManager>.Instance.teamMember.Count;
		}
		else
		{
			labTBtn.text = UnitySingleton<DataManager>.Instance.GetString(530630);
		}
	}

	/// <summary>
	/// Fills the room target panel. Map 403 shows the SW and SH tabs and hides the room name. The
	/// parsed tip goes to the upper or lower label depending on type.
	/// </summary>
	public void SetRoomStage(EShowRoomType type, int RoomID, int strid, int stage, string desValue)
	{
		objTarget.SetActive(true);
		obj_SCSW.SetActive(RoomID == 403);
		btn_SC_SW.SetActive(RoomID == 403);
		btn_SC_SH.SetActive(RoomID == 403);
		labRoomName.text = UnitySingleton<DataManager>.Instance.GetRoomNameByRoomIndex(RoomID);
		labRoomName.gameObject.SetActive(RoomID != 403);
		int targetCount = 0;
		string tipText = string.Empty;
		if (string.IsNullOrEmpty(desValue))
		{
			tipText = UnitySingleton<DataManager>.Instance.GetString(strid);
		}
		else
		{
			// desValue has the form "count_part1，part2" and uses a full-width comma. Parts
			// starting with '#' are formatted as numbers, and parts starting with '$' are string
			// ids. The parts fill the placeholders of string strid. With no '_', tipText stays empty
			// and the tip is hidden below.
			string[] sections = Helper.TrimEnd(desValue).Split('_');
			if (sections.Length > 1)
			{
				// Example: "3_#1500" sets targetCount to 3. A non-numeric count leaves it at 0.
				int.TryParse(sections[0], out targetCount);
				if (!string.IsNullOrEmpty(sections[1]))
				{
					string[] parts = sections[1].Split('，');
					for (int i = 0; i < parts.Length; i++)
					{
						if (string.IsNullOrEmpty(parts[i]))
						{
							continue;
						}
						if (parts[i].StartsWith("#"))
						{
							ulong amount = 0uL;
							// Substring drops the one-character prefix. A part that does not parse
							// keeps its original text, prefix included.
							if (ulong.TryParse(parts[i].Substring(1, parts[i].Length - 1), out amount))
							{
								parts[i] = Helper.GetNumShowString(amount, 1);
							}
						}
						else if (parts[i].StartsWith("$"))
						{
							int stringId = 0;
							if (int.TryParse(parts[i].Substring(1, parts[i].Length - 1), out stringId))
							{
								parts[i] = UnitySingleton<DataManager>.Instance.GetString(stringId);
							}
						}
					}
					// The string array is used as the format argument array, so parts[0] fills
					// {0}, parts[1] fills {1}, and so on.
					tipText = string.Format(UnitySingleton<DataManager>.Instance.GetString(strid), parts);
				}
				else
				{
					tipText = UnitySingleton<DataManager>.Instance.GetString(strid);
				}
			}
		}
		// A new stage clears the stored auto-fight target before TYPE1 below may set a new one.
		if (stage != curRoomState)
		{
			curRoomState = stage;
			UnitySingleton<DataManager>.Instance.roomTargetStr = string.Empty;
			UnitySingleton<DataManager>.Instance.roomTargetNum = 0;
		}
		// On map 403, the label is visible only on the SW tab (CurrChoiceSC 0).
		if (type == EShowRoomType.ESHOW_LEFTTYPE2)
		{
			labRoomTip2.text = tipText;
			if (RoomID == 403)
			{
				labRoomTip2.gameObject.SetActive(CurrChoiceSC == 0);
			}
			else
			{
				labRoomTip2.gameObject.SetActive(true);
			}
		}
		else
		{
			labRoomTip1.text = tipText;
			if (RoomID == 403)
			{
				labRoomTip1.gameObject.SetActive(CurrChoiceSC == 0);
			}
			else
			{
				labRoomTip1.gameObject.SetActive(true);
			}
		}
		// Each label keeps its text from earlier calls until ClearRoomTip. Any empty label is
		// hidden here whatever the branches above set.
		if (string.IsNullOrEmpty(labRoomTip2.text))
		{
			labRoomTip2.gameObject.SetActive(false);
		}
		if (string.IsNullOrEmpty(labRoomTip1.text))
		{
			labRoomTip1.gameObject.SetActive(false);
		}
		// TYPE1 stores the target's name and count in DataManager, which the auto-fight room
		// search uses.
		if (type == EShowRoomType.ESHOW_LEFTTYPE1)
		{
			string oldName = UnitySingleton<DataManager>.Instance.GetOldName(strid);
			UnitySingleton<DataManager>.Instance.roomTargetStr = oldName;
			UnitySingleton<DataManager>.Instance.roomTargetNum = targetCount;
		}
		// During room auto fight, each target update re-runs the room search.
		if (!(UnitySingleton<PlayerManager>.Instance.MainPlayer == null) && UnitySingleton<PlayerManager>.Instance.MainPlayer.roomAutoFight)
		{
			UnitySingleton<DataManager>.Instance.RoomFindRole(false);
		}
	}

	/// <summary>
	/// Reloads the stage from DataManager. The countdown starts only when the stage is not below
	/// LowestStage.
	/// </summary>
	private void ShowRoomScore()
	{
		RoomStage = UnitySingleton<DataManager>.Instance.CurChallRoomStage;
		if (RoomStage != UnitySingleton<DataManager>.Instance.LowestStage - 1)
		{
			ShowRoomScoreDes();
		}
	}

	/// <summary>
	/// Stage 1 to 5 map to the D to S badge sprites. Any other stage gives an empty name.
	/// </summary>
	private string GetSprName()
	{
		switch (RoomStage)
		{
		case 1:
			return "jiesuan_d";
		case 2:
			return "jiesuan_c";
		case 3:
			return "jiesuan_b";
		case 4:
			return "jiesuan_a";
		case 5:
			return "jiesuan_s";
		default:
			return string.Empty;
		}
	}

	private string GetScoreName(int Score)
	{
		switch (Score)
		{
		case 1:
			return "D";
		case 2:
			return "C";
		case 3:
			return "B";
		case 4:
			return "A";
		case 5:
			return "S";
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Stage end times are absolute server seconds. A value of 0 means no timer, so a fixed text
	/// and badge are shown and the countdown stops.
	/// </summary>
	private void ShowRoomScoreDes()
	{
		uint currStageTime = UnitySingleton<DataManager>.Instance.GetCurrStageTime(RoomStage);
		if (currStageTime == 0)
		{
			labEavTime.text = UnitySingleton<DataManager>.Instance.GetString(531030);
			evaScore.spriteName = GetSprName();
			bUpdateEndTime = false;
			return;
		}
		// Example: an end time of 1060 at server time 1000 gives 60 seconds. Zero or negative
		// leaves the countdown and label unchanged.
		int secondsLeft = (int)(currStageTime - Global.ServerTimeForSecond);
		if (secondsLeft > 0)
		{
			countdown = secondsLeft;
			_ShowLab();
			bUpdateEndTime = true;
			evaScore.spriteName = GetSprName();
		}
	}

	private void _ShowLab()
	{
		evaluate.SetActive(true);
		// Stage 5 stays hidden while the score fly runs, and HideFly shows it again.
		if (bSetfalse && RoomStage == 5)
		{
			evaluate.SetActive(false);
		}
		// While batches remain, the label shows the time plus the batch number. At the lowest
		// stage it shows only the time.
		if (UnitySingleton<DataManager>.Instance.CurChallRoomBatch != UnitySingleton<DataManager>.Instance.CurChallRoomSum)
		{
			if (RoomStage != UnitySingleton<DataManager>.Instance.LowestStage)
			{
				labEavTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531029), MySingleton<Helper>.Instance.SetLastTimeShow(countdown, 2), UnitySingleton<DataManager>.Instance.CurChallRoomBatch);
			}
			else
			{
				labEavTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531032), MySingleton<Helper>.Instance.SetLastTimeShow(countdown, 2));
			}
		}
		else if (RoomStage == UnitySingleton<DataManager>.Instance.LowestStage)
		{
			// On the last batch at the lowest stage, the final grade letter is shown.
			labEavTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531090), GetScoreName(RoomStage));
		}
		else
		{
			// Otherwise it shows the time until the drop to the next lower grade. For example,
			// stage 4 (A) shows "B".
			labEavTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531031), MySingleton<Helper>.Instance.SetLastTimeShow(countdown, 2), GetScoreName(RoomStage - 1));
		}
	}

	private void UpdateRoomTIme()
	{
		if (roomTimeGo)
		{
			RoomLastTime--;
			// Stops only once the counter goes below 0, so it ticks one more time after reaching
			// 0.
			if (RoomLastTime < 0)
			{
				roomTimeGo = false;
			}
		}
	}

	/// <summary>
	/// The SW tab restores any target labels that hold text. The SH tab hides them and shows the
	/// damage rank instead.
	/// </summary>
	private void ShowScS()
	{
		if (CurrChoiceSC == 0)
		{
			SW_checkBG.SetActive(true);
			SH_checkBG.SetActive(false);
			rankInfo.SetActive(false);
			labRoomTip2.gameObject.SetActive(!string.IsNullOrEmpty(labRoomTip2.text));
			labRoomTip1.gameObject.SetActive(!string.IsNullOrEmpty(labRoomTip1.text));
		}
		else
		{
			SW_checkBG.SetActive(false);
			SH_checkBG.SetActive(true);
			rankInfo.SetActive(true);
			labRoomTip2.gameObject.SetActive(false);
			labRoomTip1.gameObject.SetActive(false);
		}
	}

	private void ShowScRankDes()
	{
		List<ScSwDamageRank> damageRank = ScSwRoomManager.DamageRank;
		string rankText = string.Empty;
		uint mainPlayerID = UnitySingleton<PlayerManager>.Instance.MainPlayerID;
		for (int i = 0; i < damageRank.Count; i++)
		{
			string empty = string.Empty;
			if (!string.IsNullOrEmpty(rankText))
			{
				rankText += "\n";
			}
			empty = string.Format("{0} {1} {2}", damageRank[i].nRank, damageRank[i].cPlayerName, Helper.GetNumShowString(damageRank[i].ulHurtValue, 1));
			// The local player's line is green and all other lines are white. Each line is "rank
			// name damage", separated by newlines.
			empty = ((damageRank[i].nPlayerID == mainPlayerID) ? MyColor.GetColor(empty, EMyColor.Green) : MyColor.GetColor(empty, EMyColor.White));
			rankText += empty;
		}
		Lab_ScRank.text = rankText;
	}

	/// <summary>
	/// Outside map 403 the countdown is simply stopped. A zero or negative value hides the label at
	/// once.
	/// </summary>
	private void ShowScTxCountDown()
	{
		if (SceneManager.CurMapID == 403)
		{
			if (scCountDownTime <= 0)
			{
				lab_Down.text = string.Empty;
				lab_Down.gameObject.SetActive(false);
				scbTimeGo = false;
				return;
			}
			lab_Down.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532207), scCountDownTime);
			lab_Down.gameObject.SetActive(true);
			// This resets useTime, the room and Xuwu timer. scuseTime, which drives this
			// countdown, continues from its current value.
			useTime = 1f;
			scbTimeGo = true;
		}
		else
		{
			scbTimeGo = false;
		}
	}

	private void ShowBattleHelp()
	{
		int mapBattleHelpID = UnitySingleton<SceneManager>.Instance.GetMapBattleHelpID((int)SceneManager.CurMapID);
		// A help id of 0 means the map has no battle help, so any open help window is closed.
		if (mapBattleHelpID == 0)
		{
			if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIBattleHelp))
			{
				UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIBattleHelp);
			}
			return;
		}
		UIBattleHelp.helpDescID = mapBattleHelpID;
		UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIBattleHelp);
	}

	/// <summary>
	/// Only sets flags. FixedUpdate applies the matching panel position on its next step, and an
	/// elder quest takes precedence over a main quest.
	/// </summary>
	private void UpdatePanel()
	{
		if (NowZXQuest == null && NowJQQuest == null)
		{
			bDriveOne = true;
		}
		if (NowJQQuest != null)
		{
			bDriveTwo = true;
		}
		else if (NowZXQuest != null)
		{
			bDriveThree = true;
		}
	}

	public void ClearRoomTip()
	{
		labRoomTip1.text = string.Empty;
		labRoomTip2.text = string.Empty;
	}

	public void ShowSpecialInfo()
	{
		LeftSpecialShowInfo speShowInfo = UnitySingleton<SceneManager>.Instance.GetSpeShowInfo((int)SceneManager.CurMapID);
		// LabNum above 0 switches to Xuwu mode, LabNum above 1 shows the second background, and a
		// LabDes2 of 0 leaves the bottom label empty.
		if (speShowInfo != null && speShowInfo.LabNum > 0)
		{
			bXuwu = true;
			Btn_team.SetActive(false);
			objTeam.SetActive(false);
			objQuest.SetActive(false);
			Btn_quest.SetActive(false);
			XuwuBg2.SetActive(speShowInfo.LabNum > 1);
			Lab_Top.text = UnitySingleton<DataManager>.Instance.GetString(speShowInfo.LabDes1);
			Lab_Bottom.text = ((speShowInfo.LabDes2 == 0) ? string.Empty : UnitySingleton<DataManager>.Instance.GetString(speShowInfo.LabDes2));
			// Map 904 starts the Nuqi bar at 0, unless an exit countdown is already running.
			if (SceneManager.CurMapID == 904 && !bTuichuXuwu)
			{
				SetXuwuStage(0);
			}
		}
	}

	private void UpdateElderShow()
	{
		if (SceneManager.MapElderID > 0)
		{
			ElderInfo elderByEID = UnitySingleton<DataManager>.Instance.GetElderByEID((uint)SceneManager.MapElderID);
			if (elderByEID == null)
			{
				return;
			}
			spElder.spriteName = elderByEID.BIconName;
		}
		// The icon shows only when the map has an elder and no fly animation is playing.
		objElder.SetActive((SceneManager.MapElderID > 0 && !PlayElderEffect) ? true : false);
	}

	private void UpdateElderAction()
	{
		// Set before the lookup, so the icon refresh runs even when no elder is found.
		up_elder_show = true;
		if (SceneManager.MapElderID > 0)
		{
			PlayElderEffect = true;
			ElderInfo elderByEID = UnitySingleton<DataManager>.Instance.GetElderByEID((uint)SceneManager.MapElderID);
			if (elderByEID == null)
			{
				return;
			}
			spElder.spriteName = elderByEID.BIconName;
			ClearFlyModel();
			UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(UnitySingleton<DataManager>.Instance.GetModelName(elderByEID.ModelID), AssetType.Model, OnFlyModelLoadEnd, true);
		}
	}

	/// <summary>
	/// The Unity null check on this also catches a destroyed component, so a load that finishes
	/// after the window is gone does nothing.
	/// </summary>
	private void OnFlyModelLoadEnd(Pool modelPool)
	{
		if (!(modelPool == null) && !(this == null))
		{
			objElderFly = modelPool.GetObject();
			SetFlyModel();
		}
	}

	/// <summary>
	/// Destroys the previous fly model, so only one exists at a time.
	/// </summary>
	private void ClearFlyModel()
	{
		if (objElderFly != null)
		{
			Object.DestroyObject(objElderFly);
			objElderFly = null;
		}
	}

	/// <summary>
	/// Places the model under the tween node at (667, 0, -1000), with scale 400 and a fixed
	/// rotation. It sets the render queue offset, then starts the spin and fly sequence.
	/// </summary>
	private void SetFlyModel()
	{
		objElderFly.SetActive(true);
		tpElder.transform.localPosition = new Vector3(667f, 0f, -1000f);
		objElderFly.transform.parent = tpElder.transform;
		objElderFly.transform.localPosition = Vector3.zero;
		objElderFly.transform.localScale = Vector3.one * 400f;
		objElderFly.transform.localRotation = Quaternion.Euler(90f, 180f, 0f);
		SZUIRenderQueueToWidget sZUIRenderQueueToWidget = objElderFly.AddComponent<SZUIRenderQueueToWidget>();
		sZUIRenderQueueToWidget.renderoffset = 8;
		sZUIRenderQueueToWidget.CHangeWIthNew();
		Fly1();
		objElderPos.SetActive(true);
	}

	private void Fly1()
	{
		sp.enabled = true;
		// Starts the spin about the Y axis, then Wait calls Fly2 one second later.
		sp.rotationsPerSecond = new Vector3(0f, 1f, 0f);
		UnitySingleton<App>.Instance.StartCoroutine(Wait());
	}

	private IEnumerator Wait()
	{
		yield return new WaitForSeconds(1f);
		Fly2();
	}

	/// <summary>
	/// Stops the spin, clears the rotation and tweens the model down to (0, -120, -1000) in 0.8 s.
	/// FlyEnd2 then clears PlayElderEffect and queues the icon refresh.
	/// </summary>
	private void Fly2()
	{
		sp.enabled = false;
		tpElder.transform.localRotation = Quaternion.identity;
		tpElder.from = tpElder.transform.localPosition;
		tpElder.to = new Vector3(0f, -120f, -1000f);
		tpElder.SetOnFinished(FlyEnd2);
		tpElder.duration = 0.8f;
		tpElder.ResetToBeginning();
		tpElder.enabled = true;
	}

	private void FlyEnd2()
	{
		PlayElderEffect = false;
		up_elder_show = true;
		objElderPos.SetActive(false);
	}

	/// <summary>
	/// A static entry point, so other code can request the next-step action without a reference to
	/// this window.
	/// </summary>
	public static void OnClickNGG()
	{
		_update_NGG = true;
	}

	private void UpdateNGG()
	{
		if (click_time > 0f)
		{
			click_time -= Time.fixedDeltaTime;
		}
		// Acts only when a request is pending and the cooldown has run out.
		if (!_update_NGG || !(click_time < 0.01f))
		{
			return;
		}
		_update_NGG = false;
		// An open talk takes precedence: the talk advances with a 0.5 s cooldown. Otherwise the
		// first grid child is clicked if active, with a 1.5 s cooldown.
		if (UnitySingleton<UIManager>.Instance.IsUITalkShow())
		{
			UnitySingleton<UIManager>.Instance.ClickTalkMovieNext();
			click_time = 0.5f;
		}
		else if (gridQuest != null)
		{
			click_time = 1.5f;
			Transform child = gridQuest.transform.GetChild(0);
			if (child != null && child.gameObject.activeSelf)
			{
				OnClick(child.name);
			}
		}
	}

	/// <summary>
	/// Showing the panel resets all three reward labels to 0 until KFQY_RefreshReward runs.
	/// </summary>
	private void KFQY_Show(bool show)
	{
		KFQY.SetActive(show);
		if (show)
		{
			lab_kfqy_Exp.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(160506), 0);
			lab_kfqy_Gold.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(160507), 0);
			lab_kfqy_LuckPoint.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(540102), 0);
		}
	}

	private void KFQY_RefreshReward()
	{
		ulong exp = 0uL;
		ulong gold = 0uL;
		int luckPoint = 0;
		// Without self info, all three values show as 0.
		if (UnitySingleton<NetManager>.Instance.kfqy_SelfInfo != null)
		{
			exp = UnitySingleton<NetManager>.Instance.kfqy_SelfInfo.selfexp;
			gold = UnitySingleton<NetManager>.Instance.kfqy_SelfInfo.selfgold;
			luckPoint = UnitySingleton<NetManager>.Instance.kfqy_SelfInfo.selflucky;
		}
		lab_kfqy_Exp.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(160506), Helper.GetNumShowString(exp, 0));
		lab_kfqy_Gold.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(160507), Helper.GetNumShowString(gold, 0));
		lab_kfqy_LuckPoint.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(540102), luckPoint);
	}

	private void KFQY_RefreshRankList()
	{
		// Empty rank data leaves the previous rows and the tip as they were.
		if (UIKFQY_Rank.leftRankData == null || UIKFQY_Rank.leftRankData.Length <= 0)
		{
			return;
		}
		lab_kfqy_RenkTip.gameObject.SetActive(false);
		kfqy_rankList.Clear();
		for (int i = 0; i < UIKFQY_Rank.leftRankData.Length; i++)
		{
			kfqy_rankList.Add(UIKFQY_Rank.leftRankData[i]);
		}
		// The wrap uses indices from 0 down to a negative minimum. For example, a length of 10
		// gives minIndex -9, and the item callback takes the absolute value.
		kfqy_RankWrap.maxIndex = 0;
		kfqy_RankWrap.minIndex = 1 - UIKFQY_Rank.leftRankLength;
		// Longer lists fill the first six rows here. Scrolling fills the rest through
		// KFQY_OnInitializedItem_Rank.
		if (kfqy_rankList.Count > KFQY_RANKLIST_MAX)
		{
			for (int j = 0; j < KFQY_RANKLIST_MAX; j++)
			{
				KFQY_Rank_Data kFQY_Rank_Data = kfqy_rankList[j];
				kfqy_LeftRank[j].SetData(kFQY_Rank_Data.rank, kFQY_Rank_Data.rolename.ToString(), kFQY_Rank_Data.occ, kFQY_Rank_Data.occstage, kFQY_Rank_Data.lucky);
				kfqy_LeftRank[j].transform.localPosition = new Vector3(0f, -36 * j, 0f);
			}
		}
		else
		{
			// Short lists fill one row per entry and hide the rest.
			for (int k = 0; k < KFQY_RANKLIST_MAX; k++)
			{
				kfqy_LeftRank[k].transform.localPosition = new Vector3(0f, -36 * k, 0f);
				if (k >= kfqy_rankList.Count)
				{
					kfqy_LeftRank[k].Hide();
					continue;
				}
				KFQY_Rank_Data kFQY_Rank_Data2 = kfqy_rankList[k];
				kfqy_LeftRank[k].SetData(kFQY_Rank_Data2.rank, kFQY_Rank_Data2.rolename.ToString(), kFQY_Rank_Data2.occ, kFQY_Rank_Data2.occstage, kFQY_Rank_Data2.lucky);
			}
		}
		// Resets the scroll to a fixed panel position and clip offset after the rows are laid out.
		kfqy_RankSpring.enabled = false;
		kfqy_RankScroll.ResetPosition();
		kfqy_RankPanel.transform.localPosition = new Vector3(145f, 45f, 0f);
		kfqy_RankPanel.clipOffset = new Vector2(0f, -40f);
	}

	private void KFQY_OnInitializedItem_Rank(UnityEngine.GameObject go, int warpIndex, int realIndex)
	{
		if (go.name.StartsWith("QYRank_Item_"))
		{
			int result = 0;
			// The row is picked by the number in its name. For example, "QYRank_Item_2" updates
			// kfqy_LeftRank[2].
			int.TryParse(go.name.Replace("QYRank_Item_", string.Empty), out result);
			// Maps the wrap's negative index to a list index. For example, -7 shows
			// kfqy_rankList[7], and an index past the list hides the row.
			realIndex = Mathf.Abs(realIndex);
			if (realIndex < kfqy_rankList.Count)
			{
				KFQY_Rank_Data kFQY_Rank_Data = kfqy_rankList[realIndex];
				kfqy_LeftRank[result].SetData(kFQY_Rank_Data.rank, kFQY_Rank_Data.rolename.ToString(), kFQY_Rank_Data.occ, kFQY_Rank_Data.occstage, kFQY_Rank_Data.lucky);
			}
			else
			{
				kfqy_LeftRank[result].Hide();
			}
		}
	}
}
