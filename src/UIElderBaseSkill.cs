/*
 * Fills an elder detail panel from an ElderInfo and sends equip, unequip and boss-room requests
 * for the elder being shown. Show must run first: it calls InitComponent to cache the child
 * widgets, and it stores the elder ID in curEID and the boss room in roomID, which FightBoss,
 * _OnClick and FixedUpdate read later. Elders of type 4 use the ObjBattlefield layout with its two
 * sub-panels and equip buttons; every other type uses the ObjCommon skill layout with the upgrade
 * and fight buttons. When the fight requirement check fails, FightBoss passes the ID to
 * UIElderProNoReach through that window's static field before opening it. Setting the static
 * bRefreshListState makes FixedUpdate re-sync the equip buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIElderBaseSkill : MonoBehaviour
{
    UILabel labElderTypeName;
    UILabel labElderName;
    UILabel labElderDesc;

    UILabel labSkillName;
    UILabel labSkillDesc;
    UILabel labSkillFrom;
    UISprite sprSkillIcon;
    GameObject objUPBtn;
    GameObject objFightBoss;

    UILabel labSD;
    UILabel labSF;

    GameObject ObjCommon;
    GameObject ObjBattlefield;
    GameObject BFyijihuo;
    GameObject BFweijihuo;
    UILabel labBattleFName;
    UISprite iconBattleFIcon;
    UILabel labBattleFDes;
    UILabel labCommName;
    UILabel labCommAdd;
    GameObject WangZheAdd;
    UILabel labWangZheAdd;
    UILabel labWJHType;
    UILabel labWJHTypeDes;

    GameObject btn_qiyong;
    GameObject btn_qxqiyong;


    /// <summary>
    /// Boss room index captured by Show for non-type-4 elders and sent by FightBoss; it keeps its
    /// last value until another Show overwrites it.
    /// </summary>
    int roomID = 0;
    /// <summary>
    /// ID of the elder currently shown, reset to zero by Hide; FightBoss, _OnClick and FixedUpdate
    /// all act on it.
    /// </summary>
    uint curEID = 0;

    bool bInit = false;

    /// <summary>
    /// Because the flag is static, the first instance whose FixedUpdate sees it set also clears it
    /// for every other instance.
    /// </summary>
    public static bool bRefreshListState = false;
    /// <summary>
    /// Looks up each child widget by path once; if a path does not exist, FindChild returns null
    /// and the access that follows throws. HideLabel and ShowLable do not call this, so they need
    /// an earlier Show.
    /// </summary>
    void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        ObjCommon = transform.FindChild("ObjCommon").gameObject;
        ObjBattlefield = transform.FindChild("ObjBattlefield").gameObject;
        labElderTypeName = transform.FindChild("LabElderType").GetComponent<UILabel>();
        labElderName = transform.FindChild("LabElderName").GetComponent<UILabel>();
        labElderDesc = transform.FindChild("LabElderDesc").GetComponent<UILabel>();
        labSkillName = ObjCommon.transform.FindChild("LabSkillName").GetComponent<UILabel>();
        labSkillDesc = ObjCommon.transform.FindChild("LabSkilDesc").GetComponent<UILabel>();
        labSkillFrom = ObjCommon.transform.FindChild("LabSkilFrom").GetComponent<UILabel>();
        sprSkillIcon = ObjCommon.transform.FindChild("sprSkillIcon").GetComponent<UISprite>();
        objUPBtn = transform.FindChild("Btn_UpSkill").gameObject;
        objFightBoss = transform.FindChild("Btn_FightBoss").gameObject;

        labSD = ObjCommon.transform.FindChild("LabSD").GetComponent<UILabel>();
        labSF = ObjCommon.transform.FindChild("LabSF").GetComponent<UILabel>();

        BFyijihuo = ObjBattlefield.transform.FindChild("yijihuo").gameObject;
        BFweijihuo = ObjBattlefield.transform.FindChild("weijihuo").gameObject;
        labBattleFName = BFyijihuo.transform.FindChild("BattleFName").GetComponent<UILabel>();
        iconBattleFIcon = BFyijihuo.transform.FindChild("BattleFIcon").GetComponent<UISprite>();
        labBattleFDes = BFyijihuo.transform.FindChild("BattleFDes").GetComponent<UILabel>();
        labCommName = BFyijihuo.transform.FindChild("ComAdd/labName").GetComponent<UILabel>();
        labCommAdd = BFyijihuo.transform.FindChild("ComAdd/labAdd").GetComponent<UILabel>();
        WangZheAdd = BFyijihuo.transform.FindChild("WangZheAdd").gameObject;
        labWangZheAdd = WangZheAdd.transform.FindChild("labAdd").GetComponent<UILabel>();
        labWJHType = BFweijihuo.transform.FindChild("labType").GetComponent<UILabel>();
        labWJHTypeDes = BFweijihuo.transform.FindChild("labTypeDes").GetComponent<UILabel>();

        btn_qiyong = transform.FindChild("Btn_qiyong").gameObject;
        btn_qxqiyong = transform.FindChild("Btn_qxqiyong").gameObject;

    }

    public void Show(ElderInfo ei)
    {
        InitComponent();
        curEID = ei.ElderID;
        // Type 4 switches the whole panel to the battlefield layout and hides both skill buttons.
        if (ei.ElderType == 4)
        {
            ObjCommon.SetActive(false);
            ObjBattlefield.SetActive(true);
            objFightBoss.SetActive(false);
            objUPBtn.SetActive(false);
            if (PlayerManager.Instance.MainPlayer.GetElderIsOpen((int)ei.ElderID))
            {

                // Picks the season entry for the player's current enchant level; when there is no
                // entry, both sub-panels are hidden and the equip buttons keep whatever state they
                // already had.
                ElderSeasonInfo esi = ei.GetElderSeasonInfoByLv(PlayerManager.Instance.MainPlayer.GetElderEnchantLv((int)ei.ElderID, 1));
                if (esi == null)
                {
                    BFyijihuo.SetActive(false);
                    BFweijihuo.SetActive(false);
                }
                else
                {
                    labBattleFName.text = DataManager.Instance.GetString(esi.DuanDesName);
                    iconBattleFIcon.spriteName = esi.DuanIconName;
                    labBattleFDes.text = DataManager.Instance.GetString(esi.DuanDesID);

                    // The extra-property block is shown only when specialPro has entries.
                    if (esi.specialPro.Count == 0)
                    {
                        WangZheAdd.SetActive(false);
                    }
                    else
                    {
                        List<PropertyBase> ppl = esi.specialPro;
                        string wzAdd = string.Empty;
                        for(int i=0;i<ppl.Count;i++)
                        {
                            // The line break goes only between entries, so two entries give
                            // "Name+Value\nName+Value" with no trailing break.
                            if (!string.IsNullOrEmpty(wzAdd))
                            {
                                wzAdd += "\n";
                            }
                            wzAdd += DataManager.Instance.GetAddtionProName(ppl[i].Type) + "+" + DataManager.Instance.GetAddtionProValue(ppl[i].Type, ppl[i].Value,0);
                        }
                        labWangZheAdd.text = wzAdd;
                        WangZheAdd.SetActive(true);
                    }
                    List<PropertyBase> p = esi.normalPro;
                    string commAdd = string.Empty;
                    for (int i = 0; i < p.Count; i++)
                    {
                        // Separators depend on the index: a space before entries 1 and 3 and a
                        // line break before entry 2. Four entries therefore read "A B" on the
                        // first line and "C D" on the second.
                        if (i == 1 || i == 3)
                        {
                            commAdd += " ";
                        }
                        if (i == 2)
                        {
                            commAdd += "\n";
                        }
                        commAdd += DataManager.Instance.GetAddtionProName(p[i].Type) + "+" + DataManager.Instance.GetAddtionProValue(p[i].Type, p[i].Value,0);
                    }
                    labCommAdd.text = commAdd;
                    // The localized string serves as a format pattern, with PropertyValue as its
                    // single argument.
                    labCommName.text = string.Format(DataManager.Instance.GetString(532059), esi.PropertyValue);
                    BFyijihuo.SetActive(true);
                    BFweijihuo.SetActive(false);

                    // Exactly one of the two equip buttons is shown, depending on whether the
                    // elder is currently equipped.
                    bool btn_qiyong_isdisplay = (PlayerManager.Instance.MainPlayer.GetElderIsEquip((int)ei.ElderID) == false);
                    bool btn_qxqiyong_isdisplay = PlayerManager.Instance.MainPlayer.GetElderIsEquip((int)ei.ElderID);
                    btn_qiyong.SetActive(btn_qiyong_isdisplay);
                    btn_qxqiyong.SetActive(btn_qxqiyong_isdisplay);
                }
            }
            else
            {
                // Elder not open: the label texts depend on how ElderTime compares with the server
                // month, encoded as year*100+month (month 3 of year N becomes N*100+3). Equal,
                // greater and smaller each choose a different string.
                int nowtime = 0;
                System.DateTime uctime = Helper.GetServerUTCTime();
                nowtime = uctime.Year * 100 + uctime.Month;
                labWJHTypeDes.text = DataManager.Instance.GetString(504062);
                if (ei.ElderTime == nowtime)
                {
                    labWJHType.text = DataManager.Instance.GetString(532062);
                }
                else
                {
                    if (ei.ElderTime > nowtime)
                    {
                        labWJHType.text = DataManager.Instance.GetString(532061);
                    }
                    else
                    {
                        // Only the smaller case also replaces the description that was set above.
                        labWJHType.text = DataManager.Instance.GetString(532060);
                        labWJHTypeDes.text = DataManager.Instance.GetString(504063);
                    }
                }
                
                BFyijihuo.SetActive(false);
                BFweijihuo.SetActive(true);
                // Neither equip button is available while the elder is not open.
                btn_qiyong.SetActive(false);
                btn_qxqiyong.SetActive(false);
            }
        }
        else
        {
            // Non-battlefield elders never show the equip buttons.
            btn_qiyong.SetActive(false);
            btn_qxqiyong.SetActive(false);
            ObjCommon.SetActive(true);
            ObjBattlefield.SetActive(false);
            labSkillName.text = DataManager.Instance.GetString(ei.SkillName);
            sprSkillIcon.spriteName = ei.SkillIconName;
            // OccStage below 5 uses the base description and anything higher uses the alternate
            // one. The parameter string is split on the full-width comma, and each piece fills one
            // format slot in order.
            labSkillDesc.text = PlayerManager.Instance.MainPlayer.OccStage < 5 ? string.Format(DataManager.Instance.GetString(ei.SkillDescID), ei.SkillDescStr.Split('，')) : string.Format(DataManager.Instance.GetString(ei.SkillFiveUpDescID), ei.SkillFiveUpDescStr.Split('，'));
            labSkillFrom.text = DataManager.Instance.GetString(ei.FromIndex);
            // canFight is 2 when the elder is open, 1 when it is not open and its quest is in
            // progress, and 0 otherwise.
            int canFight = 0;
            if (PlayerManager.Instance.MainPlayer.GetElderIsOpen((int)ei.ElderID))
            {
                canFight = 2;
            }
            else
            {
                if (QuestManager.Instance.GetQuestState(ei.QuestID, ei.QuestGroupID) == EQuestState.QUEST_STATE_DOING)
                {
                    canFight = 1;
                }
            }
            roomID = ei.ElderBossRoomID;
            // Upgrade needs at least one enchant entry and is hidden only in state 1, while the
            // fight button appears in state 1 alone, so the two never show together.
            objUPBtn.SetActive(ei.enchant.Count > 0 && canFight!=1);
            objFightBoss.SetActive(canFight == 1);
        }
        // These header labels are filled for both layouts, and then the panel is activated.
        labElderTypeName.text = DataManager.Instance.GetString(ei.ElderTypeName);
        labElderName.text = DataManager.Instance.GetString(ei.AliasName);
        labElderDesc.text = DataManager.Instance.GetString(ei.ElderDescID);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// If the requirement check for curEID passes, this enters the roomID captured by the last
    /// Show. Otherwise it stores curEID in UIElderProNoReach's static field and opens that window,
    /// whose SetData reads the ID.
    /// </summary>
    public void FightBoss()
    {
        if (DataManager.Instance.IsReachCommandFightPro((int)curEID))
        {
            MSGC2S_COPYROOM_ENTER info = new MSGC2S_COPYROOM_ENTER();
            info.index = roomID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(info));
        }
        else
        {
            UIElderProNoReach.ElderID = (int)curEID;
            UIManager.Instance.Open(UI_ID_NAME.UIElderNotReachPro);
        }
    }

    public void Hide()
    {
        curEID = 0;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Needs an earlier Show so the cached labels exist.
    /// </summary>
    public void HideLabel()
    {
        labSkillDesc.gameObject.SetActive(false);
        labSkillFrom.gameObject.SetActive(false);
        labSD.gameObject.SetActive(false);
        labSF.gameObject.SetActive(false);
    }

    public void ShowLable()
    {
        labSkillDesc.gameObject.SetActive(true);
        labSkillFrom.gameObject.SetActive(true);
        labSD.gameObject.SetActive(true);
        labSF.gameObject.SetActive(true);
    }

    void FixedUpdate()
    {
        if (bRefreshListState)
        {
            bRefreshListState = false;
            InitComponent();
            // Recomputes only the equip buttons from the current equip state of curEID and leaves
            // the rest of the panel as drawn.
            bool btn_qiyong_isdisplay = (PlayerManager.Instance.MainPlayer.GetElderIsEquip((int)curEID) == false);
            bool btn_qxqiyong_isdisplay = PlayerManager.Instance.MainPlayer.GetElderIsEquip((int)curEID);
            btn_qiyong.SetActive(btn_qiyong_isdisplay);
            btn_qxqiyong.SetActive(btn_qxqiyong_isdisplay);
        }
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_qiyong":
                // At most two elders may be equipped; at two or more a message tip is shown and no
                // request is sent.
                if (PlayerManager.Instance.MainPlayer.myElderEquip.Count >= 2)
                {
                    UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 532067, MessageDisposType.NULL);
                    break;
                }
                // Only the request is sent here; no button state changes in this method.
                MSGC2S_ELDER_EQUIP elderSkillEquipOpt = new MSGC2S_ELDER_EQUIP();
                elderSkillEquipOpt.nElderID = (int)curEID;
                elderSkillEquipOpt.nOptType = (int)EEquipOpt.EO_EQUIP;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(elderSkillEquipOpt));
                break;
            case "Btn_qxqiyong":
                MSGC2S_ELDER_EQUIP elderSkillEquipOpt2 = new MSGC2S_ELDER_EQUIP();
                elderSkillEquipOpt2.nElderID = (int)curEID;
                elderSkillEquipOpt2.nOptType = (int)EEquipOpt.EO_UNEQUIP;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(elderSkillEquipOpt2));
                break;
            default:
                break;
        }
    }
}
