/*
 * Skill panel: shows the selected skill's icon, name, level, required level, state text and cost
 * item (held/needed), plus a scrolling grid of every configured skill, and sends a level-up
 * request. SetData selects the skill (wantShowSkillID if positive, otherwise 1) and loads the
 * config list. It works out how many rows of three the grid needs and fills the detail widgets
 * from the cost row at the player's current level. ShowUIListData then lays out three recycled row
 * items, and UIMyWrapContent calls OnInitializeItem as rows scroll so they are refilled. Static
 * fields let other code choose a skill, request a refresh and read the red-dot state that CheckRed
 * computes.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISHSkill : MonoBehaviour
{
    bool bInit = false;

    UISprite sprIcon;
    UILabel labName;
    UILabel labLv;          //希兹等级
    UILabel labNLv;         //需要希兹等级
    UILabel labState;
    UILabel labJs;        //技能
    UILabel labValue;
    UISprite sprBook;
    UISprite sprQ;
    GameObject objRed;
    /// <summary>
    /// Only three row objects exist and they are recycled for the whole list; each row shows up to
    /// OneLineCount skills.
    /// </summary>
    private const int MaxItemNum = 3;

    /// <summary>
    /// While wantShowSkillID is positive, SetData selects it and FixedUpdate reruns SetData every
    /// tick. skillId is the current selection, which is passed to each row through CheckMe.
    /// </summary>
    public static int wantShowSkillID;
    public static int skillId;
    public static bool IsRefreshUI = false;

    private UIPanel uiPanel;
    private UIScrollView uiSV;
    private UIMyWrapContent uiWC;

    private int OneLineCount = 3;
    /// <summary>
    /// Row count from SetData, never below 3 once a list has loaded.
    /// </summary>
    private int MaxItemLine = 0;
    private Item_SHskills[] items = new Item_SHskills[MaxItemNum];


    List<SHSkillInfo> List = new List<SHSkillInfo>();
    SHSkillInfo skillInfos = new SHSkillInfo();
    ServerSHSkillInfo serSkillInfo = new ServerSHSkillInfo();
    /// <summary>
    /// Cost item for the selected skill's current level, shown by ShowBookGood.
    /// </summary>
    GoodsData gd = new GoodsData();

    void Init()
    {
        if( bInit )
        {
            return;
        }
        bInit = true;

        sprIcon = transform.FindChild("Spr_Icon").GetComponent<UISprite>();
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labLv = transform.FindChild("Lab_Lv").GetComponent<UILabel>();
        labNLv = transform.FindChild("Lab_needLv").GetComponent<UILabel>();
        labState = transform.FindChild("Lab_State").GetComponent<UILabel>();
        labJs = transform.FindChild("Lab_jiesuo").GetComponent<UILabel>();
        labValue = transform.FindChild("btn_book/Lab_Value").GetComponent<UILabel>();
        sprBook = transform.FindChild("btn_book/Spr_book").GetComponent<UISprite>();
        sprQ = transform.FindChild("btn_book/Spr_Q").GetComponent<UISprite>();

        uiPanel = transform.FindChild("panel").GetComponent<UIPanel>();
        uiSV = uiPanel.transform.GetComponent<UIScrollView>();
        uiWC = uiPanel.transform.GetComponent<UIMyWrapContent>();
        uiWC.InitThis();
        uiWC.onInitializeItem = OnInitializeItem;
        for (int i = 0; i < MaxItemNum; i++)
        {
            // Items are found by the names Item_skill1 to Item_skill3; OnInitializeItem parses the
            // same numeric suffix back into an array slot.
            items[i] = uiPanel.transform.FindChild("Item_skill" + (i+1)).GetComponent<Item_SHskills>();
        }

        objRed = transform.FindChild("Btn_OK/Spr_Red").gameObject;
    }
    #region UI滚动条内容控制

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // With 3 rows every row already has its own item, so scrolling needs no refill.
        if (MaxItemLine < 4 || !bInit)
            return;
        if (go.name.StartsWith("Item_skill"))
        {
            int thisPos = 0;
            // "Item_skill2" gives thisPos 2, which is items[1]. Rows use realIndex 0 and below:
            // realIndex -4 fills that item with row 4 when there are more than 4 rows, and a
            // positive realIndex hides it.
            int.TryParse(go.name.Replace("Item_skill", string.Empty), out thisPos);
            int ii = Mathf.Abs(realIndex);
            if (realIndex > 0)
            {
                items[thisPos - 1].gameObject.SetActive(false);
            }
            else
            {
                int i = Mathf.Abs(realIndex);
                if (MaxItemLine > i)
                {
                    SetItemData(thisPos - 1, i);
                }
            }
        }
    }
    public void ShowUIListData()
    {
        uiWC.maxIndex = 0;
        // Rows run downward with non-positive indices: 7 rows give minIndex -6 and maxIndex 0, so
        // realIndex 0 to -6 maps to rows 0 to 6.
        uiWC.minIndex = 1 - MaxItemLine;
        if (MaxItemLine > MaxItemNum)
        {
            // When there are more rows than items, the three items take rows 0 to 2 and later rows
            // arrive through OnInitializeItem.
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].transform.localPosition = new Vector3(0, -uiWC.itemSize * i, 0);
                SetItemData(i, i);
            }
        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, -uiWC.itemSize * i, 0);
                // Items past the row count are hidden and the rest are filled with their own row.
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
        // Resets the scroll view, then puts the panel back at a fixed position and clip offset so
        // the list starts from that position.
        uiSV.ResetPosition();
        uiPanel.transform.localPosition = new Vector3(211, 126, 0);
        uiPanel.clipOffset = Vector2.zero;
    }
    /// <summary>
    /// Row LinePos covers list indices 3*LinePos to 3*LinePos+2, cut at the list end. Example: with
    /// 7 skills, row 2 covers indices 6 to 8, and only index 6 exists.
    /// </summary>
    private void SetItemData(int itemPos, int LinePos)//(int itemPos,int LinePos) 第几个Item  第几条数据
    {
        List<SHSkillInfo> tmp = new List<SHSkillInfo>();
        for (int i = 0; i < MaxItemNum; i++)
        {
            if (OneLineCount * LinePos + i < List.Count)
                tmp.Add(List[OneLineCount * LinePos + i]);
        }
        items[itemPos].SetData(tmp);
    }
    #endregion

    public void CheckAllItemSelect()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].CheckMe(skillId);
        }
    }

    void RefreshAllItem()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].RefreshMe();
        }
    }

    public static bool HaveRedTip = false;
    /// <summary>
    /// The red dot is set when an owned skill below max level has enough items for the cost row at
    /// its current level, or when an unlearned skill has enough items for its first row. Owned
    /// skills are checked first, and both loops return on the first hit.
    /// </summary>
    public static void CheckRed()
    {
        HaveRedTip = false;
        List<SHSkillInfo> lstInfo = UnitySingleton<DataManager>.Instance.shConfig.skillCf.skillInfo;
        if (lstInfo == null)
        {
            return;
        }
        List<ServerSHSkillInfo> lstSerInfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.skillList;
        ///没有人物属性
        if (lstSerInfo == null)
        {
            for (int i = 0; i < lstInfo.Count; i++)
            {
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(lstInfo[i].SLInfo[0].goodId) >= lstInfo[i].SLInfo[0].needNum)
                {
                    HaveRedTip = true;
                }
            }
        }
        else
        {
            int redTipSkillId = 0;
            for (int j = 0; j < lstSerInfo.Count; j++)
            {
                SHSkillInfo sInfo = UnitySingleton<DataManager>.Instance.GetSHSkillInfoByLv(lstSerInfo[j].skillID);
                // SLInfo is indexed by level, so a skill at level 2 reads SLInfo[2]. A skill
                // already at max level never sets the dot.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(sInfo.SLInfo[lstSerInfo[j].skillLv].goodId) >= sInfo.SLInfo[lstSerInfo[j].skillLv].needNum)
                {
                    if (lstSerInfo[j].skillLv < sInfo.maxlv)
                    {
                        HaveRedTip = true;
                        redTipSkillId = lstSerInfo[j].skillID;
                        return;
                    }
                    else
                    {
                        HaveRedTip = false;
                    }
                }
            }
            if (redTipSkillId > 0)
            {
                return;
            }
            // Looks for unlearned skills whose first cost is met. Skills the player already has
            // are skipped.
            for (int k = 0; k < lstInfo.Count; k++)
            {
                ServerSHSkillInfo serInfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSHSkillLvBySkillID(lstInfo[k].id);
                if (serInfo != null)
                {
                    continue;
                }
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(lstInfo[k].SLInfo[0].goodId) >= lstInfo[k].SLInfo[0].needNum)
                {
                    HaveRedTip = true;
                    return;
                }
            }
        }
    }

    public void ShowUI()
    {
        Init();
        SetData();
        ShowUIListData();
        gameObject.SetActive(true);
    }

    void SetData()
    {
        // With no requested skill, id 1 is shown.
        if (wantShowSkillID > 0)
        {
            skillId = wantShowSkillID;
        }
        else
        {
            skillId = 1;
        }
        List = UnitySingleton<DataManager>.Instance.shConfig.skillCf.skillInfo;
        if (List == null)
        {
            return;
        }
        // Rounds up to whole rows: 7 skills give 7/3 + 1 = 3 rows, and 4 skills give 2, which is
        // raised to the minimum of 3.
        MaxItemLine = (List.Count % OneLineCount) != 0 ? (List.Count / OneLineCount + 1) : (List.Count / OneLineCount);
        if (MaxItemLine < 3)
            MaxItemLine = 3;
        skillInfos = UnitySingleton<DataManager>.Instance.GetSHSkillInfoByLv(skillId);
        if (skillInfos == null)
        {
            return;
        }
        sprIcon.spriteName = skillInfos.iconName;

        // Shows learned/total, for example "4/10", as the server list count over the config count.
        labJs.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900245), UnitySingleton<PlayerManager>.Instance.MainPlayer.skillList.Count + "/" + UnitySingleton<DataManager>.Instance.shConfig.skillCf.skillInfo.Count);

        labName.text = UnitySingleton<DataManager>.Instance.GetString(skillInfos.nameID);
        serSkillInfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSHSkillLvBySkillID(skillId);
        // With an empty cost table, the panel stops before the cost widgets and before the rows
        // are told about the selection.
        if (skillInfos.SLInfo.Count == 0)
        {
            return;
        }
        // An unlearned skill, or one at level 0, reads row 0; otherwise the row at the current
        // level is read, so level 3 reads SLInfo[3].
        if (serSkillInfo == null || serSkillInfo.skillLv == 0)
        {
            gd = UnitySingleton<GoodsManager>.Instance.GetGoods(skillInfos.SLInfo[0].goodId);
            labLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900217), skillInfos.SLInfo[0].lv + "/" + skillInfos.maxlv);
            labNLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900218), skillInfos.SLInfo[0].lvLimit);
            labState.text = UnitySingleton<DataManager>.Instance.GetString(skillInfos.SLInfo[0].stateID);
            sprBook.spriteName = skillInfos.SLInfo[0].bookIcon;
            sprQ.spriteName = skillInfos.SLInfo[0].QIcon;
            labValue.text = string.Format(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(skillInfos.SLInfo[0].goodId) + "/" + skillInfos.SLInfo[0].needNum);
            // The red dot on OK is shown when enough items are held and the row's level is below
            // maxlv.
            objRed.SetActive((UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(skillInfos.SLInfo[0].goodId) >= skillInfos.SLInfo[0].needNum && skillInfos.SLInfo[0].lv < skillInfos.maxlv));
        }
        else
        {
            gd = UnitySingleton<GoodsManager>.Instance.GetGoods(skillInfos.SLInfo[serSkillInfo.skillLv].goodId);
            labLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900217), serSkillInfo.skillLv + "/" + skillInfos.maxlv);
            labNLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900218), skillInfos.SLInfo[serSkillInfo.skillLv].lvLimit);
            labState.text = UnitySingleton<DataManager>.Instance.GetString(skillInfos.SLInfo[serSkillInfo.skillLv].stateID);
            sprBook.spriteName = skillInfos.SLInfo[serSkillInfo.skillLv].bookIcon;
            sprQ.spriteName = skillInfos.SLInfo[serSkillInfo.skillLv].QIcon;
            labValue.text = string.Format(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(skillInfos.SLInfo[serSkillInfo.skillLv].goodId) + "/" + skillInfos.SLInfo[serSkillInfo.skillLv].needNum);
            objRed.SetActive((UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(skillInfos.SLInfo[serSkillInfo.skillLv].goodId) >= skillInfos.SLInfo[serSkillInfo.skillLv].needNum && serSkillInfo.skillLv < skillInfos.maxlv));
        }
        CheckAllItemSelect();
    }

    public void ShowBookGood()
    {
        UnitySingleton<UIManager>.Instance.ShowGoodsTip(gd, GoodsPosType.OtherDefault, null);
    }

    public void _SendMsg()
    {
        // Checks run in order: items held, then player SHLevel against lvLimit, then max level for
        // learned skills only. The first one that fails shows its tip and nothing is sent.
        bool bYou = false;
        bool bLvLimit = false;
        bool bLvMax = false;

        if (serSkillInfo == null || serSkillInfo.skillLv == 0)
        {
            bYou = (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(skillInfos.SLInfo[0].goodId) < skillInfos.SLInfo[0].needNum);
            bLvLimit = (skillInfos.SLInfo[0].lvLimit > UnitySingleton<PlayerManager>.Instance.MainPlayer.SHLevel);
        }
        else
        {
            bYou = (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(skillInfos.SLInfo[serSkillInfo.skillLv].goodId) < skillInfos.SLInfo[serSkillInfo.skillLv].needNum);
            bLvLimit = (skillInfos.SLInfo[serSkillInfo.skillLv].lvLimit > UnitySingleton<PlayerManager>.Instance.MainPlayer.SHLevel);
            bLvMax = (skillInfos.maxlv <= serSkillInfo.skillLv);
        }
        if (bYou)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900219));
            return;
        }
        if (bLvLimit)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900243));
            return;
        }
        if (bLvMax)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900244));
            return;
        }
        MSGC2S_STIGMATA_SKILLUP msg = new MSGC2S_STIGMATA_SKILLUP();
        // The request carries only the selected skill id.
        msg.nSkillID = skillId;
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_STIGMATA_SKILLUP>(msg);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        // A refresh request redraws the detail widgets and every row item.
        if (IsRefreshUI)
        {
            IsRefreshUI = false;
            SetData();
            RefreshAllItem();
        }
        // A positive wantShowSkillID makes SetData run on every tick, which keeps the selection on
        // that id until it is cleared.
        if( wantShowSkillID > 0 )
        {
            SetData();
        }
    }
}
