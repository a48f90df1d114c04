/*
 * Drives the stigmata main window, showing the player's level, experience bar, stage, attribute
 * bonuses, model and a scrolling grid of skills three per row. Show runs Init once and fills the
 * base data. It then splits the configured skill list into rows and lays them onto three pooled
 * row cells, which the wrap content reuses while scrolling. Static fields act as a mailbox: other
 * code sets wantShowSkillID, IsRefreshUI or IsShowEffect, and FixedUpdate acts on each and clears
 * it. Red dot flags are static too and are recomputed by SetAllCheckRed from this window and its
 * sub panels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// 圣痕主界面
/// </summary>
public class UIshenghen : UIWindow
{
    #region Member
    /// <summary>
    /// Number of pooled row cells, and also the smallest MaxItemLine that Show allows.
    /// </summary>
    private const int MaxItemNum = 3;
    private bool bInit = false;

    private UISprite sprExp;
    private UILabel labValue, labLv;
    private UILabel labState;               //进阶状态（上限）

    private UILabel labjieji;               //【圣痕-阶】
    private UILabel labSH, labHP, labDEF, labATK, labExp;


    private UISHskillShow uiSkillShow;
    private UISHSkill uiSkill;
    private UISHshengjie uiSJ;

    private Item_UIModelShow model;
    private GameObject objSJRed, objSkillRed, objLvUpRed;

    private ParticleSystem effect;

    public static int wantShowSkillID = 0;
    public static bool IsRefreshUI = false;
    public static bool IsShowEffect = false;
    /// <summary>
    /// True when any sub panel or the level-up check has set its red dot flag; each flag is only as
    /// fresh as the last CheckRed call that set it.
    /// </summary>
    public static bool HaveRedTip { get {
        return UISHSkill.HaveRedTip || UISHshengjie.HaveRedTip || UISHfenjie.HaveRedTip || HaveRed;
    } }

    private LevelInfos newLvInfos = new LevelInfos();
    private StarInfos starInfos = new StarInfos();

    private UIPanel uiPanel;
    private UIScrollView uiSV;
    private UIMyWrapContent uiWC;
    /// <summary>
    /// OneLineCount skills go in each row; MaxItemLine is the row count, set in Show.
    /// </summary>
    private int OneLineCount = 3, MaxItemLine;
    private Item_SHskillShow[] items = new Item_SHskillShow[MaxItemNum];

    private List<SHSkillInfo> List = new List<SHSkillInfo>();
    #endregion

    #region 技能升级检查红点
    public static bool HaveRed = false;
    /// <summary>
    ///检查是否有新的等级提升
    /// </summary>
    public static void CheckRed()
    {
        HaveRed = false;
        // Looks up the table row for the current level, whose NExp is the experience needed to
        // leave that level.
        LevelInfos li = UnitySingleton<DataManager>.Instance.GetSHLvInfoByLv(UnitySingleton<PlayerManager>.Instance.MainPlayer.SHLevel);
        if (null == li) { return; }
        // At max level no red dot shows, even with enough experience.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.SHLevel >= UnitySingleton<DataManager>.Instance.shConfig.shLvCf.maxLevel)
        {
            return;
        }
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.SHExp >= li.NExp)
        {
            HaveRed = true;
        }
    }
    #endregion

    public static void SetAllCheckRed()
    {
        CheckRed();
        UISHfenjie.CheckRed();
        UISHshengjie.CheckSJRed();
        UISHSkill.CheckRed();
    }

    #region 模块方法
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        if (bInit) { return; }
        bInit = true;
        //exp
        sprExp = transform.FindChild("Obj_bar/Spr_Exp").GetComponent<UISprite>();
        labExp = transform.FindChild("Obj_bar/Lab_Exp").GetComponent<UILabel>();
        //lv
        labValue = transform.FindChild("Lab_value").GetComponent<UILabel>();
        labLv = transform.FindChild("Lab_Lv").GetComponent<UILabel>();
        labState = transform.FindChild("Lab_state").GetComponent<UILabel>();
        //
        labjieji = transform.FindChild("Lab_jieji").GetComponent<UILabel>();
        labSH = transform.FindChild("Lab_SH").GetComponent<UILabel>();
        labHP = transform.FindChild("Lab_hp").GetComponent<UILabel>();
        labDEF = transform.FindChild("Lab_def").GetComponent<UILabel>();
        labATK = transform.FindChild("Lab_atk").GetComponent<UILabel>();

        //model
        model = transform.FindChild("Model/ModlPos").GetComponent<Item_UIModelShow>();

        uiPanel = transform.FindChild("Panel").GetComponent<UIPanel>();
        uiSV = uiPanel.transform.GetComponent<UIScrollView>();
        uiWC = uiPanel.transform.GetComponent<UIMyWrapContent>();
        uiWC.InitThis();
        // The wrap content calls OnInitializeItem to refill a pooled row cell when scrolling moves
        // it.
        uiWC.onInitializeItem = OnInitializeItem;
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = uiPanel.transform.FindChild("Item_skill" + (i + 1)).GetComponent<Item_SHskillShow>();
        }

        uiSkillShow = transform.FindChild("UIShowSkill").GetComponent<UISHskillShow>();
        uiSJ = transform.FindChild("UISHShengjie").GetComponent<UISHshengjie>();
        uiSkill = transform.FindChild("UISHskill").GetComponent<UISHSkill>();

        objSJRed = transform.FindChild("Btn_shengjie/Spr_Red").gameObject;
        objSkillRed = transform.FindChild("Btn_skill/Spr_Red").gameObject;
        objLvUpRed = transform.FindChild("Btn_LvUp/Spr_Red").gameObject;
        //effect			
        UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadUIEffect(UnitySingleton<EffectManager>.Instance.GetEffectNameByID(100004), 1, LoadUIEffect));
    }
    void LoadUIEffect(AssetBundleLoadAssetOperation request, int useType)
    {
        // Unity's overloaded null check catches a window destroyed before the asset arrived.
        if (null == this) { return; }
        if (request != null)
        {
            GameObject goEffect = request.GetAsset<GameObject>();
            if (null != goEffect)
            {
                // Any earlier effect is destroyed first, so only one instance stays under the
                // window.
                if (null != effect)
                {
                    Destroy(effect.gameObject);
                    effect = null;
                }
                effect = Instantiate(goEffect).GetComponent<ParticleSystem>();
                if (null != effect)
                {
                    effect.transform.parent = this.transform;
                    effect.transform.localPosition = new Vector3(-87, 25, -300);
                    effect.transform.localScale = Vector3.one;
                    effect.gameObject.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// 显示UI
    /// </summary>
    public override void Show() { Init(); SetBaseData();
        List = UnitySingleton<DataManager>.Instance.shConfig.skillCf.skillInfo;
        // With no skill list, base.Show is not reached, although the base data has already been
        // set.
        if (null == List) { return; }
        // This is ceiling division: 7 skills at 3 per row give 7/3 = 2, plus 1 for the remainder,
        // so 3 rows.
        MaxItemLine = List.Count % OneLineCount == 0 ? List.Count / OneLineCount : List.Count / OneLineCount + 1;
        if (MaxItemLine < MaxItemNum) { MaxItemLine = MaxItemNum; }
        ShowUIListData();
        base.Show();
    }

    #region 信息处理
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // With four or more rows the cells must wrap. With three or fewer, ShowUIListData has
        // already placed every row, so nothing is refilled here.
        if (MaxItemLine < (MaxItemNum + 1) || !bInit) { return; }

        if (go.name.StartsWith("Item_skill"))
        {
            int slotNumber = 0;
            // The row cell is found from its name, so "Item_skill2" maps to items[1]. A name with
            // no number leaves slotNumber at 0.
            int.TryParse(go.name.Replace("Item_skill", string.Empty), out slotNumber);
            // Rows run downward through zero and negative indexes, so a positive index lies above
            // the first row and its cell is hidden. A realIndex of -4 maps to row 4.
            if (realIndex > 0)
            {
                items[slotNumber - 1].gameObject.SetActive(false);
            }
            else
            {
                int index = Mathf.Abs(realIndex);
                if (MaxItemLine > index)
                {
		            SetItemData(slotNumber - 1, index);
                }
            }
        }
    }
    public void ShowUIListData()
    {
        uiWC.maxIndex = 0;
        // Valid indexes run from 0 down to -(MaxItemLine-1), so 5 rows give a minIndex of -4.
        uiWC.minIndex = -(MaxItemLine - 1);
        //
        if (MaxItemLine > MaxItemNum)
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].transform.localPosition = new Vector3(0f, -uiWC.itemSize * i, 0f);
				
                SetItemData(i, i);
            }
        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0f, -uiWC.itemSize * i, 0f);
                if (i >= MaxItemLine)
                {
                    items[i].Hide();
                }
                else
                {
                    SetItemData(i, i);
                }
            }
        }
        // The scroll view, panel position and clip offset are reset so the list starts at its top
        // after each refresh.
        uiSV.ResetPosition();
        uiPanel.transform.localPosition = new Vector3(448, -81f);
        uiPanel.clipOffset = Vector2.zero;
    }

    void SetItemData(int itemPos, int LinePos)
    {
		// Row LinePos takes skills from index OneLineCount*LinePos onward, so row 2 takes indexes
		// 6, 7 and 8, or fewer at the end of the list.
		List<SHSkillInfo> lis = new List<SHSkillInfo>();
		for (int i = 0; i < OneLineCount; i++){
			if(OneLineCount * LinePos + i < List.Count){
			    lis.Add(List[OneLineCount * LinePos + i]);
			}
		}
        items[itemPos].SetData(lis);
    }

    /// <summary>
    /// 设置基础属性
    /// </summary>
    void SetBaseData()
    {
        //exp
        newLvInfos = UnitySingleton<DataManager>.Instance.GetSHLvInfoByLv(UnitySingleton<PlayerManager>.Instance.MainPlayer.SHLevel);
        // Without table rows for the current level or stage, the method returns early. The labels
        // then keep their previous text and the red dots are not recomputed.
        if (null == newLvInfos) { return; }
        starInfos = UnitySingleton<DataManager>.Instance.GetStarInfoByLv(UnitySingleton<PlayerManager>.Instance.MainPlayer.SHStairs, UnitySingleton<PlayerManager>.Instance.MainPlayer.SHStar);
        if (null == starInfos) { return; }
        //lv
        labLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900215), newLvInfos.lv);
        labExp.text = string.Format(UnitySingleton<PlayerManager>.Instance.MainPlayer.SHExp + "/" + newLvInfos.NExp);
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.SHExp >= newLvInfos.NExp)
        {
            sprExp.fillAmount = 1;
        }
        else
        {
            // The fill is experience over the amount needed, so 300 of 1200 gives 0.25; at or past
            // NExp it is capped at 1.
            sprExp.fillAmount = (float)(UnitySingleton<PlayerManager>.Instance.MainPlayer.SHExp) / newLvInfos.NExp;
        }


        labjieji.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530950), starInfos.stairs);

        if (null == starInfos.SHProInfo) { return; }

        // This is integer division by 100, so a value of 1550 shows as 15%.
        labSH.text = string.Format(GetOnSHProByID((int)ProType.Award_PartSkillAddPer) / 100 + "%");
        labHP.text = GetOnSHProByID((int)ProType.Award_PartHp).ToString();
        labDEF.text = GetOnSHProByID((int)ProType.Award_PartDEF).ToString();
        labATK.text = GetOnSHProByID((int)ProType.Award_PartAtk).ToString();

        //基础战斗力
        int OtherPro = 0;
        List<ServerSHSkillInfo> PlayerskillList = UnitySingleton<PlayerManager>.Instance.MainPlayer.skillList;
        if (null == PlayerskillList) { OtherPro = 0; }
        else
        {
            for (int i = 0; i < PlayerskillList.Count; i++)
            {
                // Only the base attribute skill adds to the bonus, and OtherPro takes its value
                // for the player's current level of that skill.
                if (PlayerskillList[i].skillID == (int)SHSkillType.Stigmata_BaseProValue)
                {
                    OtherPro = GetSHSkillOnPro(PlayerskillList[i].skillID);
                }
            }
        }
        // Bonus values are in ten-thousandths: SHp 1000 with 500 plus 200 gives 1000 × 0.07 + 1000
        // = 1070.
        int ShowBaseValue = (int)(newLvInfos.SHp * ((GetOnSHProByID((int)ProType.Award_PartPvPAndPvE) + OtherPro) / 10000.0f) + newLvInfos.SHp);
        labValue.text = ShowBaseValue.ToString();		
        //

        //进阶状态
        if (UnitySingleton<DataManager>.Instance.shConfig.starCf.maxID <= starInfos.id)//满阶
        { labState.text = UnitySingleton<DataManager>.Instance.GetString(900265); }
        else if (UnitySingleton<PlayerManager>.Instance.MainPlayer.SHLevel >= starInfos.needLv)//未满阶，满足进阶等级
        { labState.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900216), starInfos.stairs + 1); }
        else if (UnitySingleton<PlayerManager>.Instance.MainPlayer.SHLevel >= UnitySingleton<DataManager>.Instance.shConfig.shLvCf.maxLevel)//未满阶，等级已满当前阶级的最高级
        { labState.text = UnitySingleton<DataManager>.Instance.GetString(900222); }
        else//未满阶，等级为处于当前阶级，可提升的状态
        { labState.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900216), starInfos.stairs); }
		
        //model
        model.ShowModel(starInfos.modelID, starInfos.modelPosY, starInfos.modelScale, -100, 8, 0, true);
        // Red dots are recomputed after the base data, so the three button markers match the state
        // just shown.
        SetAllCheckRed();
        objSkillRed.SetActive(UISHSkill.HaveRedTip);
        objSJRed.SetActive(UISHshengjie.HaveRedTip || UISHfenjie.HaveRedTip);
        objLvUpRed.SetActive(HaveRed);
    }
    /// <summary>
    /// Returns the value of the first entry of the given type in the current stage's list, or 0 if
    /// there is none.
    /// </summary>
    private int GetOnSHProByID(int id)
    {
        for (int i = 0; i < starInfos.SHProInfo.Count; i++)
        {
            if (id == starInfos.SHProInfo[i].type)
            {
                return starInfos.SHProInfo[i].value;
            }
        }
        return 0;
    }
    /// <summary>
    /// Finds the skill in config, then reads the entry at index skillLv of its level list. It
    /// returns that entry's value only when the entry's type is 3, and otherwise returns 0.
    /// </summary>
    private int GetSHSkillOnPro(int skillID)
    {
        List<SHSkillInfo> lis = UnitySingleton<DataManager>.Instance.shConfig.skillCf.skillInfo;
        for (int i = 0; i < lis.Count; i++)
        {
            if (skillID == lis[i].id)
            {
                ServerSHSkillInfo playerLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSHSkillLvBySkillID(skillID);
                for (int j = 0; j < lis[i].SLInfo.Count; j++)
                {
                    if (lis[i].SLInfo[playerLv.skillLv].type == 3)
                    {
                        return lis[i].SLInfo[playerLv.skillLv].value;
                    }
                }
            }
        }
        return 0;
    }
    #endregion
	
    public void _OnClick(string name)
    {
		switch (name) {
		case "Btn_skill":
			uiSkill.ShowUI();
			break;
		case "Btn_shengjie":
			uiSJ.ShowUI();
			break;
		case "Btn_LvUp":
			_SendMsg();
			break;
		}
    }
    #region 发送消息
    void _SendMsg()
    {
        // Experience is checked before max level, so a player who lacks both sees the experience
        // tip.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.SHExp < newLvInfos.NExp)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900220));
            return;
        }
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.SHLevel >= UnitySingleton<DataManager>.Instance.shConfig.shLvCf.maxLevel)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900221));
            return;
        }
        // The request carries no fields and local state is not changed here.
        MSGC2S_STIGMATA_LEVELUP msg = new MSGC2S_STIGMATA_LEVELUP();
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_STIGMATA_LEVELUP>(msg);
    }
    #endregion
    #region 帮助按钮
    public void ShowHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(199970, 100242, NGUIText.Alignment.Left);
    }
    #endregion

    /// <summary>
    /// 隐藏
    /// </summary>
    public override void Hide()
    {
        base.Hide();
    }


    /// <summary>
    /// The flags are polled each fixed step so that static setters need no window reference. Each
    /// flag is cleared once it has been handled.
    /// </summary>
    private void FixedUpdate()
    {
        if (wantShowSkillID > 0)
        {
            uiSkillShow.ShowSkill(wantShowSkillID);
            wantShowSkillID = 0;
        }
        if (IsRefreshUI)
        {
            IsRefreshUI = false;
            SetBaseData();
			// The base data is redrawn before the list, and the list is rebuilt from the List
			// already held, not reloaded from config.
			ShowUIListData();
        }
        if (IsShowEffect)
        {
            if (null != effect)
            {
                effect.Play();
            }
            IsShowEffect = false;
        }
    }
    #endregion
}
