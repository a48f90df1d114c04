/*
 * Drives one paged skill-list panel. Show fills ShowList from GetZDSkillList (type 1) or
 * GetBDSkillList, sorts it by SortIndex, and pages it into a fixed row of Item_SkillC slots, while
 * the detail labels show the selected skill. InitItemData must run before Show, because it sets
 * the page size, allocates the slot array and binds the NGUI children once. When HaveAllItem is
 * set, the panel also mirrors hot keys 1 to 6 into six Item_EquipSkill slots, and a click on a
 * slot can bind the shown skill through PlayerManager.SendSetKey. Other code raises the static
 * RefreshHotKey and PageType flags, and FixedUpdate applies them on the next physics tick.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISKillInfo : MonoBehaviour
{

    /// <summary>
    /// Guards InitComponent so the child lookups run only on the first InitItemData call.
    /// </summary>
    bool bInit;
    /// <summary>
    /// Set by InitItemData; when true, the equip slots and the MP cost and cooldown labels are
    /// bound and used.
    /// </summary>
    bool HaveAllItem;
    UILabel labFromName;
    UILabel labSkillName;
    UILabel labAffect;
    /// <summary>
    /// SKILL_ID of the skill in the detail area; used to restore the list highlight after page
    /// turns and as the skill sent on equip.
    /// </summary>
    int curShowSkillID;
    /// <summary>
    /// Cleared in _ShowSKillDetail when the required elder is not open or the skill is not in
    /// mainPlayerSkillList; ClickEquipPos returns early while it is false.
    /// </summary>
    bool CurShowSkillCanEquip;
    /// <summary>
    /// Follows the shown skill's CanEquip flag and is cleared after ClickEquipPos handles a click;
    /// it decides whether a slot click binds the skill or jumps to the slot's own skill.
    /// </summary>
    bool CanEquipSkill;
    UISprite sprIcon;

    #region

    /// <summary>
    /// Raised by other code; FixedUpdate clears it and redraws the equip slots, but only on a panel
    /// with HaveAllItem.
    /// </summary>
    public static bool RefreshHotKey;
    /// <summary>
    /// 1 requests PageUp and 2 requests PageDown; FixedUpdate resets it to 0, so the first instance
    /// to run consumes a request.
    /// </summary>
    public static int PageType;

    #endregion


    #region 全部技能

    UILabel labMpCost;
    UILabel labCD;
    Transform tranECheck;

    /// <summary>
    /// Six equip slots; slot i shows HotKey[i + 1].
    /// </summary>
    Item_EquipSkill[] itemEquips = new Item_EquipSkill[6];


    #endregion
    #region 非全部技能

    /// <summary>
    /// Rows per page, set by InitItemData; also the length of items.
    /// </summary>
    int OnePageMaxShow;
    Item_SkillC[] items;

    /// <summary>
    /// Replaced on each Show by the list DataManager returns, then sorted in place.
    /// </summary>
    List<SkillOne> ShowList = new List<SkillOne>();
    Transform tranSCheck;


    /// <summary>
    /// 1-based page number.
    /// </summary>
    int curPage;
    int MaxPage;

    GameObject btnUp;
    GameObject btnDown;
    #endregion


    /// <summary>
    /// 显示当前装配技能动画
    /// </summary>
    void ShowEquipCheck(int sID)
    {
        // Hidden first, so the marker disappears when sID is 0 or no slot holds the skill.
        tranECheck.gameObject.SetActive(false);
        if (sID == 0)
            return;
        for (int i = 0; i < 6; i++)
        {
            if (itemEquips[i].GetSkillID() == sID)
            {
                tranECheck.gameObject.SetActive(true);
                tranECheck.localPosition = itemEquips[i].transform.localPosition;
                break;
            }
        }

    }

    public void _ShowCurEquipSkill()
    {

        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        for (int i = 1; i < 7; i++)
        {
            itemEquips[i - 1].SetData(i - 1,(int) player.HotKey[i]);
        }
    }

    /// <summary>
    /// Returns the 1-based page holding sID; a skill not in the list gives index 0 and so page 1.
    /// With 8 rows per page, index 17 gives 17 / 8 + 1 = 3.
    /// </summary>
    int GetSKillInPageNum(int sID)
    {
        int ret = 0;
        for (int i = 0; i < ShowList.Count; i++)
        {
            if (ShowList[i].SKILL_ID == sID)
            {
                ret = i;
                break;
            }
        }
        int page = ret / OnePageMaxShow + 1;
        if (page == 0)
            page = 1;
        return page;
    }

    /// <summary>
    /// Moves the list highlight onto the first row whose GetSkillID matches, or leaves it hidden
    /// when none does.
    /// </summary>
    void ShowSListCheck(int checkSKillID)
    {
        tranSCheck.gameObject.SetActive(false);
        for (int i = 0; i < OnePageMaxShow; i++)
        {
            if (items[i].GetSkillID() == checkSKillID)
            {
                tranSCheck.gameObject.SetActive(true);
                tranSCheck.localPosition = items[i].transform.localPosition;
                break;
            }
        }
    }

    /// <summary>
    /// 翻页
    /// </summary>
    /// <param name="page"></param>
    void _ShowSkillByPage(int page)
    {
        curPage = page;
        for (int i = 0; i < OnePageMaxShow; i++)
        {
            // The ShowList index is (page - 1) * rows + i, and rows past the end are hidden.
            // Example: with 12 rows and 15 skills, page 2 fills rows 0-2 with skills 12-14 and
            // hides rows 3-11.
            if (OnePageMaxShow * (curPage - 1) + i > ShowList.Count - 1)
            {
                items[i].Hide();
            }
            else
            {
                items[i].SetData(ShowList[OnePageMaxShow * (curPage - 1) + i]);
            }
        }
        _SetPageBtnState();
    }
    public void PageDown()
    {
        // Stops at MaxPage; the highlight is redrawn afterwards because the rows now hold other
        // skills.
        if (MaxPage <= curPage)
            return;

        curPage++;
        _ShowSkillByPage(curPage);

        ShowSListCheck(curShowSkillID);
    }

    public void PageUp()
    {
        if (curPage <= 1)
            return;
        curPage--;
        _ShowSkillByPage(curPage);

        ShowSListCheck(curShowSkillID);

    }
    void _SetPageBtnState()
    {
        // Both buttons stay hidden when there is a single page.
        btnUp.SetActive((MaxPage > 1 && curPage > 1));
        btnDown.SetActive(curPage < MaxPage && MaxPage > 1);
    }

    //第二种显示情况
    public void InitItemData(int itemNum, bool isAllItem)
    {
        // Order matters: the page size and slot array must exist before InitComponent looks up
        // children Item_SKill1 to Item_SKillN under Skills.
        OnePageMaxShow = itemNum;
        items = new Item_SkillC[OnePageMaxShow];
        HaveAllItem = isAllItem;
        InitComponent();
    }

    /// <summary>
    /// 预先获取NGUI组件的引用
    /// </summary>
    void InitComponent()
    {
        if (bInit)
            return;

        bInit = true;
        labFromName = transform.FindChild("Label_ElderName").GetComponent<UILabel>();
        labSkillName = transform.FindChild("Label_SkillName").GetComponent<UILabel>();
        labAffect = transform.FindChild("Lab_CurAffect").GetComponent<UILabel>();
        sprIcon = transform.FindChild("sprSkillIcon").GetComponent<UISprite>();

        Transform tranTemp;

        // The equip area and cost labels are looked up only for HaveAllItem panels; Show,
        // FixedUpdate, _ClickItemPos and _ShowSKillDetail read them only behind the same flag.
        if (HaveAllItem)
        {
            labMpCost = transform.FindChild("Label_Cost").GetComponent<UILabel>();
            labCD = transform.FindChild("Label_CDTime").GetComponent<UILabel>();
            tranTemp = transform.FindChild("SkillEquip");

            tranECheck = tranTemp.FindChild("Check");
            for (int i = 0; i < 6; i++)
            {
                itemEquips[i] = tranTemp.FindChild("Item_SKill" + (i + 1)).GetComponent<Item_EquipSkill>();
            }
        }

        tranTemp = transform.FindChild("Skills");
        tranSCheck = tranTemp.FindChild("Check");

        for (int i = 0; i < OnePageMaxShow; i++)
        {
            items[i] = tranTemp.FindChild("Item_SKill" + (i + 1)).GetComponent<Item_SkillC>();
        }

        btnUp = transform.FindChild("BtnUp").gameObject;
        btnDown = transform.FindChild("BtnNext").gameObject;
    }

    /// <summary>
    /// Looks up the skill by ID, fills the detail view, then re-places the list highlight. If the
    /// lookup returns null, the detail view and curShowSkillID stay unchanged, but the highlight is
    /// still redrawn.
    /// </summary>
    void _ShowSKillDetail(int sID)
    {
        SkillOne so = UnitySingleton<DataManager>.Instance.GetSkillByID(sID);

        _ShowSKillDetail(so);
        ShowSListCheck(curShowSkillID);
    }


    void _ShowSKillDetail(SkillOne sk)
    {
        if (sk == null)
            return;

        CurShowSkillCanEquip = true;
        curShowSkillID = sk.SKILL_ID;
        labFromName.text = UnitySingleton<DataManager>.Instance.GetString(sk.SkillFName);

        labSkillName.text = UnitySingleton<DataManager>.Instance.GetString(sk.SkillName);


        int lv = UnitySingleton<DataManager>.Instance.GetMainSkillLV(sk.SKILL_ID);

        // Falls back to level entry 0 when no entry exists for the player's current level of this
        // skill. DescInfo is split on the full-width comma, and its parts fill the placeholders of
        // the localized description.
        Skill_Lv sl = sk.skilllvSet.GetSkill_LvInfoByLv(lv);
        if (sl == null)
        {
            labAffect.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(sk.skilllvSet.skill_lv[0].LevelDesc),
                sk.skilllvSet.skill_lv[0].DescInfo.Split('，'));
        } 
        else
        {
            labAffect.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(sl.LevelDesc), sl.DescInfo.Split('，'));
        }

        sprIcon.spriteName = sk.IconName;

        if (HaveAllItem)
        {
            // Only HaveAllItem panels reach this block. CurShowSkillCanEquip stays true only if
            // the elder check (when NeedElder > 0) passes and the skill is in mainPlayerSkillList.
            CanEquipSkill = (sk.CanEquip == 1);
            CurShowSkillCanEquip = true;
            if (sk.NeedElder > 0)
            {
                if (!UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderIsOpen(sk.NeedElder))
                    CurShowSkillCanEquip = false;
            }
            if (!UnitySingleton<DataManager>.Instance.mainPlayerSkillList.Contains(curShowSkillID))
            {
                CurShowSkillCanEquip = false;
            }

            for (int i = 0; i < 6; i++)
            {
                // Every equip slot is made clickable or not according to CanEquipSkill.
                itemEquips[i].SetItemCanClick(CanEquipSkill);
            }
            // Cooldown and MP cost always come from level entry 0; CoolDownTime is divided by
            // 1000.0f before formatting, so 2500 displays as 2.5.
            labCD.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500005),sk.skilllvSet.skill_lv[0].CoolDownTime/1000.0f);
            labMpCost.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500006),sk.skilllvSet.skill_lv[0].sConst.constMP.MValue);
        }

    }


    /// <summary>
    /// pos is a 0-based row index; empty rows (ID 0) are ignored.
    /// </summary>
    void _ClickItemPos(int pos)
    {
        int sID = items[pos].GetSkillID();
        if (sID == 0)
            return;

        _ShowSKillDetail(sID);
        if (HaveAllItem)
            ShowEquipCheck(sID);
    }

    /// <summary>
    /// 装备技能按钮的单击事件
    /// </summary>
    ///  <param name="pos"></param>
    public void ClickEquipPos(int pos)
    {
        // Rejected when the slot is empty, the shown skill fails the equip checks, the slot is
        // locked, or the slot already holds the shown skill; the last case also clears
        // CanEquipSkill.
        int includeSkill = itemEquips[pos].GetSkillID();
        if(includeSkill == 0)
        {
            return;
        }
        if(!CurShowSkillCanEquip)
        {
            return;
        }

        if(itemEquips[pos].SkillIsLock())
        {
            return;
        }
        if (includeSkill == curShowSkillID)
        {
            CanEquipSkill = false;
            return;
        }
        if (CanEquipSkill)
        {
            // Hot-key indices are 1-based, so slot 0 is key 1. If GetNowSkillInHotKey finds the
            // shown skill in another key (>= 0), that key is first sent the slot's current skill,
            // which swaps the two; then the chosen key gets the shown skill.
            int posNum = pos + 1;
            int otherID = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetNowSkillInHotKey(curShowSkillID);
            if (otherID >= 0)
            {
                PlayerManager.SendSetKey((byte)otherID, (uint)includeSkill);
            }
            PlayerManager.SendSetKey((byte)posNum, (uint)curShowSkillID);
        }
        else
        {
            // When equipping is not armed, a slot click navigates to that slot's skill instead:
            // the list turns to its page, its detail is shown, and the slot is marked.
            int page = GetSKillInPageNum(includeSkill);
            _ShowSkillByPage(page);
            _ShowSKillDetail(includeSkill);
            ShowEquipCheck(includeSkill);
        }
        CanEquipSkill = false;
    }

    public void ClickItemPos(string strPos)
    {
        int pos = 0;
        // Names look like Item_SKill3, with a 1-based suffix; a name that fails to parse leaves
        // pos at 0 and is ignored.
        int.TryParse(strPos.Replace("Item_SKill", string.Empty), out pos);
        if(pos > 0)
        {
            _ClickItemPos(pos - 1);
        }
    }


    public void Show(int type)
    {
        gameObject.SetActive(true);
        ShowList.Clear();
        if (type == 1)
            ShowList = UnitySingleton<DataManager>.Instance.GetZDSkillList();
        else
            ShowList = UnitySingleton<DataManager>.Instance.GetBDSkillList();

        ShowList.Sort(SortSkillList);

        // Ceiling division with a minimum of 1: 17 skills at 8 per page give 2 + 1 = 3 pages, and
        // an empty list still gets one page.
        MaxPage = (ShowList.Count % OnePageMaxShow == 0) ? ShowList.Count / OnePageMaxShow : ShowList.Count / OnePageMaxShow + 1;
        if (MaxPage == 0)
            MaxPage = 1;

        //第一种显示情况
        if (HaveAllItem)
        {
            _ShowCurEquipSkill();
            if (ShowList.Count > 0)
            {
                // The skill in hot key 1 becomes the first selection, so its page, detail and
                // equip mark are shown.
                int nC = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.HotKey[1];
                _ShowSkillByPage(GetSKillInPageNum(nC));
                _ShowSKillDetail(nC);
                ShowEquipCheck(nC);
                CanEquipSkill = false;
            }

        }
        else 
        { 
            //第二种显示情况
            _ShowSkillByPage(1);
            // Without equip slots, the panel opens on page 1 with the first sorted skill.
            if (ShowList.Count > 0)
                _ShowSKillDetail(ShowList[0]);
        }

    }


    /// <summary>
    /// Ascending by SortIndex; equal values compare as 0.
    /// </summary>
    int SortSkillList(SkillOne soA, SkillOne soB)
    {
        if(soA.SortIndex < soB.SortIndex)
        {
            return -1;
        }
        else if(soA.SortIndex == soB.SortIndex)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Polls the static request flags once per physics tick, so requests from other code are
    /// applied here rather than on the caller's stack.
    /// </summary>
    public void FixedUpdate()
    {
        if (RefreshHotKey && HaveAllItem)
        {
            RefreshHotKey = false;
            _ShowCurEquipSkill();
            ShowEquipCheck(curShowSkillID);
        }

        if(PageType > 0)
        {
            if (PageType == 1)
            {
                PageUp();
            }
            else if (PageType == 2)
            {
                PageDown();
            }
            PageType = 0;
        }
    }

}
