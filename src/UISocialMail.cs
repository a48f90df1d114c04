/*
 * Tabbed social window with five tabs (social, mail, add friend, invite friend, new invite), whose
 * toggles and panels Init finds once. Static Open and SetOpenData record the tab and the social
 * sub-view before UIManager opens the window. Show passes open_type to SetUIType, which raises the
 * static up_show_type flag, and the next Update runs UpdateType to set each toggle and panel.
 * Static helpers also send relation add and delete and team-invite messages. Some relation types
 * first ask for confirmation through a message tip that ends in OnEvnetSend.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class UISocialMail : UIWindow
{

    public static Dictionary<uint, byte> ChatNewPrivate = new Dictionary<uint, byte>();

    public static void ClearOnEnter()
    {

        // Clears the private-chat map and the mail panel's static state together.
        ChatNewPrivate.Clear();
        UIMailPanel.MyClear();
    }



    UISprite socialMark;
    UISprite mailMark;
    GameObject objTips;

    UISocialNew goSocial;
    UIToggle togSocial;

    UIMailPanel goMail;
    UIToggle togMail;

    UISocialAdd goSocialAdd;
    UIToggle togSocialAdd;
    UISprite socialAddMark;
    UIPInviteFriends goFaceInviteF;
    UIToggle togFaceInviteF;
    UIToggle togNInvite;
    UINewInviteF goNInvite;

    GameObject objBG;
    void Awake()
    {
        // Running Init from Awake means the components exist before InitUI or Show can use them.
        Init();
    }


    //保证Compnent初始化
    bool bInit = false;
    void Init()
    {
        if (bInit)
            return;
        bInit = true;


        togSocial = transform.FindChild("T/T_Social").GetComponent<UIToggle>();
        socialMark = transform.FindChild("T/T_Social/mark").GetComponent<UISprite>();
        goSocial = transform.FindChild("PSocial").GetComponent<UISocialNew>();
        togMail = transform.FindChild("T/T_Mail").GetComponent<UIToggle>();
        mailMark = transform.FindChild("T/T_Mail/mark").GetComponent<UISprite>();
        goMail = transform.FindChild("PMail").GetComponent<UIMailPanel>();
        togSocialAdd = transform.FindChild("T/T_AddF").GetComponent<UIToggle>();
        socialAddMark = transform.FindChild("T/T_AddF/mark").GetComponent<UISprite>();
        goSocialAdd = transform.FindChild("PAddF").GetComponent<UISocialAdd>();
        togFaceInviteF = transform.FindChild("T/T_InviteF").GetComponent<UIToggle>();
        goFaceInviteF = transform.FindChild("UIPInviteFriends").GetComponent<UIPInviteFriends>();
        // The invite-friends tab button is hidden here, and UpdateType always passes false to its
        // panel.
        togFaceInviteF.gameObject.SetActive(false);
        togNInvite = transform.FindChild("T/T_NInviteFrd").GetComponent<UIToggle>();
        goNInvite = transform.FindChild("UINewInviteF").GetComponent<UINewInviteF>();
        objBG = transform.FindChild("Frame/Bg").gameObject;
    }



    public override void InitUI()
    {
        Init();
    }

    public override void Show()
    {
        base.Show();
        Init();
        // Because Hide set cur_type back to -1, this raises the refresh flag even when open_type
        // equals the last tab used.
        SetUIType(open_type);
    }

    public override void Hide()
    {
        base.Hide();
        // Resetting open_type makes a later Show that does not come through Open land on tab 0.
        open_type = 0;
        cur_type = -1;
    }



    public void _OnClick(string btnName)
    {
        switch(btnName)
        {
            case "btnClose": Hide(); break;
            case "T_Social":
                SetUIType(0);
                goNInvite.Hide();
                objBG.SetActive(true);
                break;
            case "T_Mail":
                SetUIType(1);
                goNInvite.Hide();
                objBG.SetActive(true);
                break;
            case "T_AddF":
                SetUIType(2);
                goNInvite.Hide();
                objBG.SetActive(true);
                break;
            case "T_InviteF":
                SetUIType(3);
                goNInvite.Hide();
                objBG.SetActive(true);
                break;
            case "T_NInviteFrd":
                // Only the new-invite tab hides the background; the other tabs hide that panel and
                // show the background, which UpdateType repeats.
                SetUIType(4);
                objBG.SetActive(false);
                break;
        }
    }


    void SetUIType(int type)
    {
        // Choosing the tab that is already current does nothing.
        if (cur_type != type)
        {
            cur_type = type;
            up_show_type = true;
        }
    }

    /// <summary>
    /// Starts at -1 so the first SetUIType always raises the flag. Hide resets it to -1, so a
    /// later Show raises it again.
    /// </summary>
    private int cur_type = -1;

    static int open_type = 0;//默认控制在第一个界面

    public static bool TryOpen()
    {
        return true;
    }





    /// <summary>
    /// Consumed by a single UpdateType call, which resets it to 0, so later tab switches pass 0 to
    /// the social panel.
    /// </summary>
    static int social_type = 0;
    static UIChatRoleInfo open_info = null;

    private static void SetOpenData(int type = 0, int social = 1, UIChatRoleInfo info = null)
    {
        open_type = type;

        //需要Invite Friend处理
        if (social == 0 && info != null)
        {
            if (UnitySingleton<DataManager>.Instance.IsMyFriend(info.pid, info.lv, info.junxian_id))
            {
                social = 1;
            }
            else if (UnitySingleton<DataManager>.Instance.IsMyFoe(info.pid, info.lv, info.junxian_id))
            {
                social = 3;
            }
            else if(UnitySingleton<DataManager>.Instance.IsMyBlcak(info.pid, info.lv, info.junxian_id))
            {
                social = 4;
            }            
            else
            {
                FriendInfo pTmpData = new FriendInfo();
                pTmpData.id = info.pid;
                pTmpData.szName = info.pname;
                pTmpData.level = info.lv;
                pTmpData.knight = info.junxian_id;
                UnitySingleton<DataManager>.Instance.AddTempList(pTmpData);

                social = 2;
            }
        }



        social_type = social;
        // For social 1 the private-chat flag is raised even without info; only the selected role
        // id depends on info.
        if (social_type == 1)
        {
            if (info != null)
            {
                UISocialNew.SelectRoleID = info.pid;
            }
            UISocialNew.up_private_chat = true;
        }
        open_info = info;

    }

    public static void Open(int type = 0, int social = 1, UIChatRoleInfo info = null)
    {
        // social defaults to 1, so a plain Open() also raises UISocialNew's private-chat flag.
        SetOpenData(type, social, info);
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UISocialMail);
    }



    void Update()
    {
        if (up_show_type)
        {
            up_show_type = false;
            UpdateType();
        }
    }
    /// <summary>
    /// Static, so the flag is shared and read by whichever instance's Update runs next.
    /// </summary>
    static bool up_show_type = false;

    void UpdateType()
    {
        // cur_type is one of 0..4 here, so exactly one toggle is set on.
        togSocial.Set(cur_type == 0);
        togMail.Set(cur_type == 1);
        togSocialAdd.Set(cur_type == 2);
        togFaceInviteF.Set(cur_type == 3);
        togNInvite.Set(cur_type == 4);

        goSocial.SetShow(cur_type == 0, social_type);

        goMail.Show(cur_type == 1);

        goSocialAdd.SetShow(cur_type == 2);
        goFaceInviteF.Show(false);
        goNInvite.ShowUI(cur_type == 4);
        objBG.SetActive(cur_type != 4);

        social_type = 0;
    }



    public static void CheckRedTip()
    {
    }


    public static bool RedTip
    {
        get
        {
            return false;
        }
    }
    /// <summary>
    /// Holds the name between SendChangeSocial and the confirmation callback; only one is kept, so
    /// a second request before the answer replaces it.
    /// </summary>
    static string playerName = string.Empty;
    /// <summary>
    /// 发起操作请求，相关操作在弹出界面确认
    /// </summary>
    public static void SendChangeSocial(E_NRELATION_TYPE type, string pName)
    {
        // A friend request needs confirmation only when the target is a foe, while black-list and
        // enemy requests always ask first; any other type does nothing.
        if (type == E_NRELATION_TYPE.NRELATION_FRIEND)
        {
            playerName = pName;
            if (UnitySingleton<DataManager>.Instance.IsMyFoe(pName))
            {
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(150801), pName), MessageDisposType.AddFoe, OnEvnetSend, null);
            }
            else
            {
                SendMsg(type, pName);
            }
        }
        else if (type == E_NRELATION_TYPE.NRELATION_BLACK)
        {
            playerName = pName;          
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(150723), pName), MessageDisposType.AddBlack, OnEvnetSend, null);
        }
        else if (type == E_NRELATION_TYPE.NRELATION_ENEMY)
        {
            playerName = pName;
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(150808), pName), MessageDisposType.AddFoe_, OnEvnetSend, null);
        }
    }

    /// <summary>
    /// 处理发送事件
    /// </summary>
    /// <param name="mType"></param>
    /// <param name="bCheck"></param>
    /// <param name="Event"></param>
    public static void OnEvnetSend(MessageDisposType mType, bool bCheck, EBtnType Event)
    {
        // Only the OK button sends anything: AddFoe sends a friend request, AddFoe_ an enemy one,
        // and AddBlack a black-list one, each using the stored playerName.
        switch (mType)
        {
            case MessageDisposType.AddFoe:
                if (Event == EBtnType.OK)
                {
                    SendMsg(E_NRELATION_TYPE.NRELATION_FRIEND, playerName);
                }
                break;
            case MessageDisposType.AddFoe_:
                if (Event == EBtnType.OK)
                {
                    SendMsg(E_NRELATION_TYPE.NRELATION_ENEMY, playerName);
                }
                break;
            case MessageDisposType.AddBlack:
                if (Event == EBtnType.OK)
                {
                    SendMsg(E_NRELATION_TYPE.NRELATION_BLACK, playerName);
                }
                break;
        }
    }

    /// <summary>
    /// 发送数据
    /// </summary>
    /// <param name="type"></param>
    /// <param name="pName"></param>
    public static void SendMsg(E_NRELATION_TYPE type, string pName)
    {
        MSGC2S_NRELATION_ADD msg = new MSGC2S_NRELATION_ADD();
        msg.nType = (int)type;
        msg.szName = pName;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// 删除关系人
    /// </summary>
    /// <param name="type"></param>
    /// <param name="pid"></param>
    public static void DelSocial(E_NRELATION_TYPE type, uint pid)
    {
        // Deletion goes by character id and relation type, with no confirmation step.
        MSGC2S_NRELATION_DEL msg = new MSGC2S_NRELATION_DEL();
        msg.id = pid;
        msg.nType = (int)type;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }



    //邀请组队
    public static void InviteTeam(string pName)
    {
        // With no team members or no team target info, the invite uses DataManager's type-0 team
        // info and its current level bounds; otherwise it copies the current team's type and level
        // range.
        if (UnitySingleton<TeamManager>.Instance.teamMember.Count <= 0 || UnitySingleton<TeamManager>.Instance.teamTargetInfo == null)
        {
            TeamTargetInfo pTeamTargetInfo = UnitySingleton<DataManager>.Instance.GetTeamInfoByType(0);
            MSGC2S_INVITE2TEAM msg1 = new MSGC2S_INVITE2TEAM();
            msg1.rectype = pTeamTargetInfo.Type;
            msg1.minlevel = (uint)pTeamTargetInfo.CurrTeamMinLv();
            msg1.maxlevel = (uint)pTeamTargetInfo.CurrTeamMaxLv();
            msg1.szName = pName;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg1));
        }
        else
        {
            TeamDetailsInfo pTeamTargetInfo = UnitySingleton<TeamManager>.Instance.teamTargetInfo;
            MSGC2S_INVITE2TEAM msg1 = new MSGC2S_INVITE2TEAM();
            msg1.rectype = pTeamTargetInfo.TeamRectype;
            msg1.minlevel = pTeamTargetInfo.Minlevel;
            msg1.maxlevel = pTeamTargetInfo.Maxlevel;
            msg1.szName = pName;
            UnitySingleton<NetManager>.Instance.SendMsg(msg1);
        }
    }

    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        // Only the tab comes from gwInfo; social defaults to 1, so the private-chat flag is
        // raised, and the window is not opened here.
        SetOpenData(gwInfo.SpecialType);
    }
}
