/*
 * Drives the room selection window. Show takes the room configs from DataManager, builds one
 * button per room, and selects a room by wantOpenLv or the player's best room level. ShowInfo
 * fills the detail panel: it locks or unlocks the entry buttons by level, shows challenge counts
 * and rewards, and requests the fastest record, which arrives through UpdateFastPlayer. EnterRoom,
 * MatchRoom and TeamEnter route to the team window, a dialog or a team-enter request, depending on
 * the lock, team membership and leadership. InitUI must run before Show, since only Init caches
 * the child objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UI_Room : UIWindow
{

    private bool bInit = false;
    UILabel lab_MyTime;
    UILabel lab_MyName;
    UILabel lab_OtherName;
    UILabel lab_OtherTime;
    UILabel lab_Dist;
    UILabel lab_Drop;
    UILabel lab_Lvl;
    UISprite spr_Lvl;
    UILabel lab_Num;
    UILabel lab_Limit;
    UITexture texture;
    GameObject obj_btn;
    GameObject objEnter;
    GameObject objTeamEnter;
    GameObject objMatchEnter;
    GameObject btnLook;
    uint otherPlayerID;
    UIGrid gird;
    /// <summary>
    /// Eight reward slots, Item_Goods1 to Item_Goods8 under Function/GoodsList.
    /// </summary>
    Item_Good[] item_goods = new Item_Good[8];
    UIGrid goodsGrid;
    GameObject goodsList;

    /// <summary>
    /// Pool of room buttons cloned from Btn_room, reused by index on every Show; showList[i]
    /// displays showInfo[i].
    /// </summary>
    List<GameObject> showList = new List<GameObject>();
    List<Room_List> showInfo = new List<Room_List>();
    /// <summary>
    /// curroomid is the room id used for the fastest-record request and the team window fields;
    /// RoomIndex holds info.RoomIndex and is sent for team entry.
    /// </summary>
    int curroomid;
    int curLvl;
    bool unlock;
    string lockString = string.Empty;
    bool canNum;

    Room_List curInfo;

    /// <summary>
    /// Room buttons keyed by their GameObject name (ItemRoom_ plus id), used to place the checkmark
    /// on the selected button.
    /// </summary>
    Dictionary<string, Transform> btnLvList = new Dictionary<string, Transform>();
    Transform checkLvBtn;

    GameObject objSeRedTip;

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        gird = transform.FindChild("Panel/Grid").GetComponent<UIGrid>();
        obj_btn = transform.FindChild("Btn_room").gameObject;
        goodsGrid = transform.FindChild("Panel/Grid").GetComponent<UIGrid>();
        lab_MyName = transform.FindChild("Function/Lab_MyName").GetComponent<UILabel>();
        lab_MyTime = transform.FindChild("Function/Lab_MyTime").GetComponent<UILabel>();
        lab_OtherName = transform.FindChild("Function/Lab_Other").GetComponent<UILabel>();
        lab_OtherTime = transform.FindChild("Function/Lab_OtherTime").GetComponent<UILabel>();
        lab_Lvl = transform.FindChild("Function/Lab_Lvl").GetComponent<UILabel>();
        spr_Lvl = transform.FindChild("Function/Spr_Lvl").GetComponent<UISprite>();
        lab_Num = transform.FindChild("Function/Lab_Num").GetComponent<UILabel>();
        lab_Drop = transform.FindChild("Function/Lab_Drop").GetComponent<UILabel>();
        lab_Dist = transform.FindChild("Function/Lab_Dist").GetComponent<UILabel>();
        lab_Limit = transform.FindChild("Function/Lab_Limit").GetComponent<UILabel>();
        texture = transform.FindChild("Function/Texture").GetComponent<UITexture>();
        btnLook = transform.FindChild("Btn_Look").gameObject;
        objTeamEnter = transform.FindChild("Btn_TeamEnter").gameObject;
        objMatchEnter = transform.FindChild("Btn_MatchEnter").gameObject;
        checkLvBtn = transform.FindChild("Checkmark");

        goodsList = transform.FindChild("Function/GoodsList").gameObject;
        goodsGrid = goodsList.transform.GetComponent<UIGrid>();

        objSeRedTip = transform.FindChild("Btn_SealExchange/RedTip").gameObject;

        for (int i = 0; i < 8; i++)
        {
            item_goods[i] = goodsList.transform.FindChild("Item_Goods" + (i + 1)).GetComponent<Item_Good>();
        }
    }

    public void InitData()
    {
        int bestRoomLv = UnitySingleton<DataManager>.Instance.GetBestRoomLv();
        // A button is created only when the pool is shorter than the room list, so repeated Shows
        // reuse existing buttons.
        for (int i = 0; i < showInfo.Count; i++)
        {
            if (showList.Count <= i)
            {
                GameObject newIcon = GameObject.Instantiate(obj_btn);
                newIcon.transform.parent = gird.transform;
                newIcon.transform.localPosition = Vector3.zero;
                newIcon.transform.localScale = Vector3.one;
                showList.Add(newIcon);
            }
            // The level-limit text is white when the main player's level reaches LevelLimit, and
            // red otherwise.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= showInfo[i].LevelLimit)
            {
                showList[i].transform.FindChild("Label_Name").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(showInfo[i].nameID) + "\n" + MyColor.GetColor(Helper.SupremeLvDaiLv((uint)showInfo[i].LevelLimit), EMyColor.White);
            }
            else
            {
                showList[i].transform.FindChild("Label_Name").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(showInfo[i].nameID) + "\n" + MyColor.GetColor(Helper.SupremeLvDaiLv((uint)showInfo[i].LevelLimit), EMyColor.Red);
            }

            // The red tip marks the room whose LevelLimit equals the best room level; ShowInfo may
            // later clear every tip.
            showList[i].transform.FindChild("RedTip").gameObject.SetActive(bestRoomLv == showInfo[i].LevelLimit);
            // _OnClick parses the id back out of this name, e.g. ItemRoom_12 opens room 12.
            showList[i].name = "ItemRoom_" + showInfo[i].id;
            showList[i].gameObject.SetActive(true);
            // Dictionary.Add throws on a duplicate key, so names registered by an earlier Show are
            // skipped.
            if (!btnLvList.ContainsKey(showList[i].name))
            {
                btnLvList.Add(showList[i].name, showList[i].transform);
            }

        }
        gird.repositionNow = true;
    }

    public void ShowInfo(Room_List info)
    {
        // curroomid is set before GetFast sends it, so UpdateFastPlayer can ignore replies for
        // other rooms.
        curInfo = info;
        curroomid = info.id;
        RoomIndex = info.RoomIndex;
        GetFast();
        int time = 0;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            lab_MyName.text = string.Empty;
        }
        else
        {
            lab_MyName.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.DisName;
        }
        curLvl = info.LevelLimit;
        // The texture loads in a coroutine, and SetTexture applies it when the load completes.
        StartCoroutine(AssetBundleManager.loader.LoadTexture(info.roomInfo.Texture, SetTexture));
        lab_MyTime.text = time != 0 ? Helper.GetTimeShow(time) : UnitySingleton<DataManager>.Instance.GetString(150275);
        // canEnter and unlock both compare the player's level with LevelLimit, e.g. level 50
        // against LevelLimit 60 is locked.
        canEnter = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= info.LevelLimit;
        Helper.ShowSupremeLvIcon((uint)curLvl, lab_Lvl, spr_Lvl, new Vector3(102f, 195f, 0f), new Vector3(135f, 195f, 0f), "Lv.");
        lab_Lvl.text = !canEnter ? MyColor.GetColor(lab_Lvl.text, EMyColor.Red) : lab_Lvl.text;
        lab_Dist.text = UnitySingleton<DataManager>.Instance.GetString(info.roomInfo.DistID);
        lab_Drop.text = UnitySingleton<DataManager>.Instance.GetString(info.roomInfo.ItemDropID);

        unlock = info.LevelLimit <= UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;  //解锁
        // When locked, the overlay and limit label appear and the picture turns gray. Both entry
        // buttons also change sprite and lose their colliders, so they take no clicks.
        transform.FindChild("Function/bg").gameObject.SetActive(!unlock);
        lab_Limit.gameObject.SetActive(!unlock);
        texture.color = !unlock ? Color.gray : Color.white;
        objTeamEnter.transform.FindChild("Background").GetComponent<UISprite>().spriteName = !unlock ? "button_26" : "button_24";
        objTeamEnter.GetComponent<BoxCollider>().enabled = unlock ? true : false;
        objMatchEnter.transform.FindChild("Background").GetComponent<UISprite>().spriteName = !unlock ? "button_26" : "button_24";
        objMatchEnter.GetComponent<BoxCollider>().enabled = unlock ? true : false;

        // The used count is the player's int data keyed by the room's scriptvar. For example, 3 of
        // 3 turns red and clears every room's red tip, while 2 of 3 turns green.
        int usedCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(info.scriptvar);
        int maxNum = UnitySingleton<DataManager>.Instance.GetCanChallengeNum();
        canNum = usedCount < maxNum;   //次数是否够

        lab_Num.text = usedCount + "/" + maxNum;

        lab_Num.text = usedCount >= maxNum ? MyColor.SetColor(lab_Num.text, EMyColor.Red) : MyColor.SetColor(lab_Num.text, EMyColor.Green);

        if (usedCount >= maxNum)
        {
            for (int i = 0; i < showList.Count; i++)
            {
                showList[i].transform.FindChild("RedTip").gameObject.SetActive(false);
            }
        }

        // All eight slots are emptied first, so a room with fewer rewards shows none of the
        // previous room's items.
        for (int i = 0; i < 8; i++)
        {
            item_goods[i].ShowEmpty(null);
        }
        for (int i = 0; i < info.roomInfo.goodsList.Count; i++)
        {
            item_goods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info.roomInfo.goodsList[i].index), info.roomInfo.goodsList[i].num);
        }
        goodsGrid.repositionNow = true;
    }

    /// <summary>
    /// Moves the checkmark under the named button at local offset (3,0,0); an unknown name leaves
    /// it where it is.
    /// </summary>
    void CheckedLvBtn(string id)
    {
        if (btnLvList.ContainsKey(id))
        {
            checkLvBtn.gameObject.SetActive(false);
            checkLvBtn.transform.parent = btnLvList[id];
            checkLvBtn.localPosition = new Vector3(3, 0, 0);
            checkLvBtn.localScale = Vector3.one;
            checkLvBtn.gameObject.SetActive(true);
        }
    }

    public void SetTexture(AssetBundleLoadAssetOperation request)
    {
        Texture t = request.GetAsset<Texture>();
        texture.mainTexture = t;
    }

    public void UpdateFastPlayer(MSGS2C_COPYROOM_FASTRECORD msg)
    {
        // Fields are cleared first. A reply for another room, or with time 0, leaves them empty
        // and the Look button hidden.
        lab_OtherName.text = string.Empty;
        lab_OtherTime.text = string.Empty;
        btnLook.SetActive(false);

        if (msg.index == curroomid)
        {
            if (msg.time == 0)
            {
                lab_OtherName.text = string.Empty;
                lab_OtherTime.text = string.Empty;
            }
            else
            {
                otherPlayerID = msg.roleid;
                lab_OtherName.text = msg.name;
                lab_OtherTime.text = Helper.GetTimeShow((int)msg.time);
                // The Look button appears only when the record belongs to another player;
                // otherPlayerID keeps that player for Btn_Look.
                btnLook.SetActive(msg.roleid == UnitySingleton<PlayerManager>.Instance.MainPlayerID ? false : true);
            }
        }
    }
    public static bool RedTip = false;
    public void _OnClick(string name)
    {
        if (name.StartsWith("ItemRoom_"))
        {
            // The room id is the name suffix; the room's details are shown and the checkmark moves
            // to that button.
            int roomID = int.Parse(name.Replace("ItemRoom_", string.Empty));  //room_id为尾缀
            ShowInfo(UnitySingleton<DataManager>.Instance.GetRoom_List(roomID));
            CheckedLvBtn(name);
        }
        else
        {
            switch (name)
            {
                case "Btn_Look":
                    UIOtherInfo.CheckInfo(otherPlayerID);
                    break;

                case "Btn_SealExchange":
                    // UISealExchange sets bCanEx when it hides, and FixedUpdate then refreshes
                    // objSeRedTip.
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UISealExchange);
                    break;

            }
        }
    }

    public void BuyRoomNum()
    {
    }


    public void EnterRoom()
    {
        if (!unlock)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, lockString);
            return;
        }
        //Must have team,Open UITeamAdmin
        if (UnitySingleton<TeamManager>.Instance.teamMember.Count == 0)
        {
            // With no team, the room id and browse flag are stored in static fields for the team
            // window before it opens.
            Team_ApplyTeam.wantShowType = curroomid;
            UITeamAdmin.BchaRoomN = true;
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITeamAdmin);
        }
    }

    public void MatchRoom()
    {
        if (!unlock)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531035));
            return;
        }
        // With no team, opens the team window to browse teams for this room, then closes this
        // window.
        if (UnitySingleton<TeamManager>.Instance.teamMember.Count == 0)
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITeamAdmin);
            Team_ApplyTeam.wantShowType = curroomid;
            UITeamAdmin.BchaRoomN = true;
            ClearHide();
        }
        else
        {
            // A leader opens the team window with this room as the match target. Any other member
            // gets a dialog whose OK leaves the team first, handled in OnMessageEvent.
            if (UnitySingleton<TeamManager>.Instance.teamLeaderID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
            {
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITeamAdmin);
                UITeamAdmin.wantMatchType = curroomid;
                UITeamAdmin.bwantMatchType = true;
                ClearHide();
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 531014, MessageDisposType.RoomHaveTeamMatch, OnMessageEvent);
            }
        }
    }

    /// <summary>
    /// Only the OK button acts, and every OK closes this window after the matching case runs.
    /// </summary>
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.RoomNoTeam:
                    // RoomNoTeam asks the team window to create a team for this room.
                    UITeamAdmin.wantCreateType = curroomid;
                    UITeamAdmin.bwantCreateType = true;
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITeamAdmin);
                    break;
                case MessageDisposType.RoomHaveTeamMatch:
                    // RoomHaveTeamMatch sends a leave-team request, then opens the team window to
                    // browse teams for this room.
                    MSGC2S_LEAVETEAM msg = new MSGC2S_LEAVETEAM();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));

                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITeamAdmin);
                    Team_ApplyTeam.wantShowType = curroomid;
                    UITeamAdmin.BchaRoomN = true;
                    break;
            }
            ClearHide();
        }
    }

    public void TeamEnter()
    {
        if (!unlock)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531035));
            return;
        }
        // With no team, a dialog leads to team creation. A non-leader gets a system tip. The
        // leader sends the team-enter request.
        if (UnitySingleton<TeamManager>.Instance.teamMember.Count == 0)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 531013, MessageDisposType.RoomNoTeam, OnMessageEvent);
        }
        else if (UnitySingleton<TeamManager>.Instance.teamLeaderID != UnitySingleton<PlayerManager>.Instance.MainPlayerID)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(530655));

        }
        else
        {
            MSGC2S_MATCHROOM_TEAMENTER msg = new MSGC2S_MATCHROOM_TEAMENTER();
            // Sends RoomIndex rather than curroomid.
            msg.index = RoomIndex;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
    }

    void GetFast()
    {
        // Asks the server for curroomid's fastest record; UpdateFastPlayer handles the answer.
        MSGC2S_COPYROOM_GETFASTRECORD msg = new MSGC2S_COPYROOM_GETFASTRECORD();
        msg.index = curroomid;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    void ClearHide()
    {
        // Clears the base window's reopen info before hiding; this is used when leaving for the
        // team window.
        ClearReOpenInfo();
        Hide();
    }

    public override void Hide()
    {
        base.Hide();
    }

    //从主界面活动跳过来
    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        // SpecialType is stored as wantOpenLv, and the next Show uses it to choose a room.
        SetOpenData(gwInfo.SpecialType);
    }
    static void SetOpenData(int lv)
    {
        wantOpenLv = lv;
    }

    public static int openRoomID = 0;

    public static bool bRefresh = false;

    public override void Show()
    {
        // base.Show runs first; objSeRedTip and the button template must already exist from
        // InitUI.
        base.Show();
        showInfo = UnitySingleton<DataManager>.Instance.roomList;
        InitData();
        objSeRedTip.SetActive(UnitySingleton<DataManager>.Instance.GetbHaveExcehange());

        int bestRoomLv = wantOpenLv;
        // wantOpenLv 0 or 1 falls back to the best room level; any other value is used as is, e.g.
        // 40 selects the room with LevelLimit 40.
        if (wantOpenLv != 0 && wantOpenLv != 1)
        {
            bestRoomLv = wantOpenLv;
        }
        else
        {
            bestRoomLv = UnitySingleton<DataManager>.Instance.GetBestRoomLv();
        }
        // The first room with a matching LevelLimit is shown and checked; if none matches, no room
        // is selected here.
        for (int i = 0; i < showInfo.Count; i++)
        {
            if (bestRoomLv == showInfo[i].LevelLimit)
            {
                ShowInfo(showInfo[i]);
                CheckedLvBtn("ItemRoom_" + showInfo[i].id);
                break;
            }
        }
    }

    public override void InitUI()
    {
        Init();
        base.InitUI();
    }

    /// <summary>
    /// canEnter is written by ShowInfo and wantOpenLv by SetOpenData; bCanEx is set by
    /// UISealExchange.Hide and read in FixedUpdate.
    /// </summary>
    public static bool canEnter;
    public static int wantOpenLv;
    public static bool bCanEx;

    void FixedUpdate()
    {
        // Consumed once per set, then the red tip is re-evaluated from DataManager.
        if (bCanEx)
        {
            bCanEx = false;
            objSeRedTip.SetActive(UnitySingleton<DataManager>.Instance.GetbHaveExcehange());
        }
    }
    int RoomIndex = 0;
    byte buyType = 0;
}
