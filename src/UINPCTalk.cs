/*
 * Drives the NPC dialogue window. It has a right-hand column of up to five option buttons and a
 * bottom panel fetched from UIManager, which holds the speaker's text, name, portrait, a finger
 * marker, a reward strip and a collider. A server message enters through one of the ShowTalk
 * overloads, or through StatueTalk for the arena statue; each swaps to the second UI camera, fills
 * the bottom panel, records where the talk opened and lays out the buttons. OnClick routes button
 * names back to Click or ShowMainAndHide, and the exits shown here go through Hide, which by
 * default sends a cancel selection to the server. FixedUpdate closes the window when the player
 * walks away.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINPCTalk : UIWindow
{
    bool bInit = false;
    Transform lab = null;
    UISprite bg = null;
    UIGrid grid = null;
    /// <summary>
    /// curState, curGroup and curQuset hold the _param_3, _param_4 and _param_5 of the last clicked
    /// option.
    /// </summary>
    int curState = 0;
    int curGroup = 0;
    int curQuset = 0;
    /// <summary>
    /// Echoed back to the server in every selection message, so they must be set before Click or
    /// CancelSelect runs.
    /// </summary>
    int curNpcID = 0;
    int curScriptID = 0;
    GameObject objBottom = null;

    /// <summary>
    /// Options in button order. A button's name suffix is its index here, so both must be filled in
    /// the same loop.
    /// </summary>
    List<NewQuestInfo> btnList = new List<NewQuestInfo>();
    GameObject[] item = new GameObject[5];
    /// <summary>
    /// Where the dialogue opened. FixedUpdate measures the player's distance from it, and
    /// Vector3.zero disables that check.
    /// </summary>
    Vector3 openPos = Vector3.zero;
    Item_Good[] itemGoods = new Item_Good[6];
    /// <summary>
    /// Caches the right column widgets once; the button slots are BtnTalk0 to BtnTalk4 under
    /// Right/Grid.
    /// </summary>
    void Init()
    {
        if (bInit == true)
            return;
        bInit = true;

        bg = transform.FindChild("Right/bg").GetComponent<UISprite>();
        grid = transform.FindChild("Right/Grid").GetComponent<UIGrid>();
        lab = transform.FindChild("Right/_Label");
        for (int iLoop = 0; iLoop < 5; ++iLoop)
        {
            item[iLoop] = transform.FindChild("Right/Grid/BtnTalk" + iLoop).gameObject;
        }
    }

    /// <summary>
    /// Switches from the main UI camera to the second one on every call. Only the first call builds
    /// the bottom panel and registers the collider click, so the handler is added once; later calls
    /// just reactivate the panel.
    /// </summary>
    public override void Show()
    {
        UnitySingleton<UIManager>.Instance.HideUICamera();
        UnitySingleton<UIManager>.Instance.ShowUICamera2();

        if (objBottom != null)
        {
            objBottom.SetActive(true);
        }
        else
        {

        // The reward slots found here are initialised here too; _showRewards only inits when
        // objGood is still null.
        objBottom = UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UINpcTalk_Bottom);

        objGood = objBottom.transform.FindChild("ItemReward").gameObject;

        for (int i = 0; i < 6; ++i)
        {
            itemGoods[i] = objGood.transform.FindChild("Item_Goods" + (i+1).ToString()).GetComponent<Item_Good>();
            itemGoods[i].Init(GoodsPosType.OtherDefault, true);
        }

        collier = objBottom.transform.FindChild("Collider").gameObject;
        finger = objBottom.transform.FindChild("Finger").gameObject;
        finger.SetActive(false);

        objBottom.SetActive(true);


        AddBtn();

        }

        base.Show();
    }

    /// <summary>
    /// Restores the main camera only when both static flags are still true. Click clears them when
    /// a follow-up talk movie or quest query takes over.
    /// </summary>
    public void ShowMainUI()
    {
        if (bShowMain == true && bShowMain_ == true)
        {
            UnitySingleton<UIManager>.Instance.ShowUICamera();
            UnitySingleton<UIManager>.Instance.HideUICamera2();
        }
    }

    /// <summary>
    /// The collider starts active, so a click on it closes the window with a cancel through
    /// ShowMainAndHide.
    /// </summary>
    void AddBtn()
    {
        collier.SetActive(true);
        UIEventTrigger uiEvent = Helper.TryGetComponent<UIEventTrigger>(objBottom.transform.FindChild("Collider").gameObject);

        EventDelegate onClick = new EventDelegate(this, "ShowMainAndHide");
        uiEvent.onClick.Add(onClick);

    }

    public void ShowTalk(MSGS2C_OPENNEWTALKBOX info)
    {
        // A window that is already open has a pending selection, so it is cancelled on the server
        // before the new talk replaces it.
        if(showWindow)
        {
            CancelSelect();
        }

        Show();
        // The old portrait is cleared here because SetTalkBottom loads the new one asynchronously.
        objBottom.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = null;

        Helper.wantTalkSound((uint)info.nNpcID);
        bStatueTalk = false;
        bShowMain = true;
        bShowMain_ = true;
        SetTalkBottom((int)info._talk, info._talkParams);
        OpenPos(info.nNpcID);
        SetData(info.nNpcID, info.nScriptID);
        // Passing null hides the reward strip, since this message carries no goods.
        _showRewards(null);
        // With no options, only the bottom panel shows, and the active collider is the way to
        // close it.
        if (info.data == null)
        {
            transform.FindChild("Right").gameObject.SetActive(false);
            collier.SetActive(true);
            return;
        }
        transform.FindChild("Right").gameObject.SetActive(true);
        btnList.Clear();

        for (int i = 0; i < 5; i++)
        {
            item[i].SetActive(false);
        }
        _showRewards(null);

        if (info.data != null)
        {
            for (int i = 0; i < info.data.Length; i++)
            {
                item[i].name = "NPCTalk" + i;
                int nameID = 0;
                if (info.data[i]._type == 1)
                {
                    nameID = (int)info.data[i]._text;
                }
                else if (info.data[i]._type == 4)
                {
                    nameID = info.data[i]._param_0;
                }

                string icon = string.Empty;
                // The quest marker needs both _param_5 and _param_4. A quest that is not found
                // gets Icon_0010, one in progress gets Icon_0011, one ready to hand in gets
                // Icon_0012, and any other state gets no icon.
                if (info.data[i]._param_5 == 0 ||
                   info.data[i]._param_4 == 0)
                {
                    icon = string.Empty;
                }
                else
                {
                    Quest quest = UnitySingleton<QuestManager>.Instance.GetQuestByID(
                       info.data[i]._param_5, info.data[i]._param_4);
                    if (quest == null)
                    {
                        icon = "Icon_0010";
                    }
                    else
                    {
                        if (quest.mQuestState == EQuestState.QUEST_STATE_DOING)
                        {
                            icon = "Icon_0011";
                        }
                        else if (quest.mQuestState ==
                            EQuestState.QUEST_STATE_CANDILIVER)
                        {
                            icon = "Icon_0012";
                        }
                    }
                    quest = null;
                }

                // A nonzero _icon from the server overrides the quest marker.
                if (info.data[i]._icon != 0)
                {
                    icon = UnitySingleton<DataManager>.Instance.GetIconName(info.data[i]._icon);
                }

                item[i].transform.FindChild("Icon").GetComponent<UISprite>().spriteName = icon;
                item[i].transform.FindChild("Label").GetComponent<UILabel>().text =
                    UnitySingleton<DataManager>.Instance.GetString(nameID);
                item[i].SetActive(true);
                btnList.Add(info.data[i]);
            }
        }
        // Options exist here, so the collider is turned off and clicks must land on a button;
        // SetScale receives the index of the last button.
        if (info.data != null && info.data.Length > 0)
        {
            collier.SetActive(false);
            SetScale(info.data.Length - 1);
        }
        else
        {
            transform.FindChild("Right").gameObject.SetActive(false);
            collier.SetActive(true);
        }

        // Makes the UIGrid lay out the buttons again after their active states changed.
        grid.repositionNow = true;
    }

    /// <summary>
    /// Follows the same flow as the other overload, except that this message carries goods for the
    /// reward strip. The strip is only refreshed when data is not null.
    /// </summary>
    public void ShowTalk(MSGS2C_OPENNEWTALKBOXEX info)
    {
        if (showWindow)
        {
            CancelSelect();
        }

        Show();
        objBottom.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = null;

        Helper.wantTalkSound((uint)info.nNpcID);
        bStatueTalk = false;
        bShowMain = true;
        bShowMain_ = true;
        SetTalkBottom((int)info._talk, info._talkParams);
        OpenPos(info.nNpcID);
        SetData(info.nNpcID, info.nScriptID);
        if (info.data == null)
        {
            transform.FindChild("Right").gameObject.SetActive(false);
            collier.SetActive(true);
            return;
        }
        transform.FindChild("Right").gameObject.SetActive(true);
        btnList.Clear();

        for (int i = 0; i < 5; i++)
        {
            item[i].SetActive(false);
        }
        _showRewards(info.goods);
        for (int i = 0; i < info.data.Length; i++)
        {
            item[i].name = "NPCTalk" + i;
            int nameID = 0;
            if (info.data[i]._type == 1)
            {
                nameID = (int)info.data[i]._text;
            }
            else if (info.data[i]._type == 4)
            {
                nameID = info.data[i]._param_0;
            }

            string icon = string.Empty;
            if (info.data[i]._param_5 == 0 ||
               info.data[i]._param_4 == 0)
            {
                icon = string.Empty;
            }
            else
            {
                Quest quest = UnitySingleton<QuestManager>.Instance.GetQuestByID(
                   info.data[i]._param_5, info.data[i]._param_4);
                if (quest == null)
                {
                    icon = "Icon_0010";
                }
                else
                {
                    if (quest.mQuestState == EQuestState.QUEST_STATE_DOING)
                    {
                        icon = "Icon_0011";
                    }
                    else if (quest.mQuestState ==
                        EQuestState.QUEST_STATE_CANDILIVER)
                    {
                        icon = "Icon_0012";
                    }
                }
                quest = null;
            }

            if (info.data[i]._icon != 0)
            {
                icon = UnitySingleton<DataManager>.Instance.GetIconName(info.data[i]._icon);
            }

            item[i].transform.FindChild("Icon").GetComponent<UISprite>().spriteName = icon;
            item[i].transform.FindChild("Label").GetComponent<UILabel>().text =
                UnitySingleton<DataManager>.Instance.GetString(nameID);
            item[i].SetActive(true);
            btnList.Add(info.data[i]);
        }
        if (info.data.Length > 0)
        {
            collier.SetActive(false);
            SetScale(info.data.Length - 1);
        }
        else
        {
            transform.FindChild("Right").gameObject.SetActive(false);
            collier.SetActive(true);
        }

        grid.repositionNow = true;
    }

    /// <summary>
    /// Fills the six reward slots. Slot i shows goods[i] with its count when i is within the array
    /// and its nGoodsIndex is nonzero; otherwise the slot shows empty. Four goods give four filled
    /// slots and two empty ones, and null or empty input hides the whole strip.
    /// </summary>
    void _showRewards(ServerShowGood[] goods)
    {
        // Before the first Show there is no bottom panel to fill, so the call does nothing.
        if (objBottom == null)  return;

        if(objGood == null && objBottom != null)
        {
            objGood = objBottom.transform.FindChild("ItemReward").gameObject;

            for (int i = 0; i < 6; ++i)
            {
                itemGoods[i] = objGood.transform.FindChild("Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
                itemGoods[i].Init(GoodsPosType.OtherDefault, true);
            }
        }

        if (goods != null && goods.Length > 0)
        {
            objGood.SetActive(true);

            for (int i = 0; i < 6; ++i)
            {
                if (i < goods.Length && goods[i].nGoodsIndex != 0)
                    itemGoods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(
                        goods[i].nGoodsIndex), goods[i].nGoodsNum, false);
                else
                    itemGoods[i].ShowEmpty(null);
            }
        }
        else
        {
            objGood.SetActive(false);   
        }
    }

    bool bStatueTalk = false;
    GameObject objGood = null;
    bool bLeave = false;
    /// <summary>
    /// Opens the window for the arena statue. The speaker text uses talk 100010 with the statue's
    /// display name, and a single StatueTalk button leads to that player's info.
    /// </summary>
    public void StatueTalk()
    {
        Show();
        if(objGood != null)
        {
            objGood.SetActive(false);
        }
        objBottom.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = null;

        bShowMain = true;
        bShowMain_ = true;
        bStatueTalk = true;
        bLeave = false;
        // The statue has no NPC record, so distance is measured from where the player stood.
        openPos = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition();
        SetTalkBottom(100010, string.Empty);

        for (int i = 0; i < 5; i++)
        {
            item[i].SetActive(false);
        }

        item[0].name = "StatueTalk";
        item[0].transform.FindChild("Icon").GetComponent<UISprite>().spriteName = string.Empty;
        item[0].transform.FindChild("Label").GetComponent<UILabel>().text =
        UnitySingleton<DataManager>.Instance.GetString(150194);
        item[0].SetActive(true);


        grid.repositionNow = true;

        collier.SetActive(false);
        // Sized for index 1, giving a background height of 260.
        SetScale(1);
    }

    /// <summary>
    /// Fills the bottom panel from the talk movie entry talkID. The entry must hold exactly one
    /// line; otherwise the method logs and leaves the panel as it was. When str is not empty, it is
    /// formatted into the line's string.
    /// </summary>
    private void SetTalkBottom(int talkID, string str)
    {
        if (UnitySingleton<DataManager>.Instance.HasThisTalkMovie(talkID))
        {
            List<TalkChat> list =
                new List<TalkChat>(UnitySingleton<DataManager>.Instance.GetTalkMovie(talkID));
            if (list.Count != 1)
            {
                if (LOG.LogError)
                {
                    Debug.LogError("NPC对白配置错误 id:" + talkID);
                }
                return;
            }

            if (objBottom != null)
            {
                UILabel labText = objBottom.transform.FindChild("Label_Tip").GetComponent<UILabel>();

                if (!bStatueTalk)
                {
                    labText.text = !string.IsNullOrEmpty(str) ?
                    UnitySingleton<DataManager>.Instance.GetStringFormat(list[0].stringID, str) :
                    UnitySingleton<DataManager>.Instance.GetString(list[0].stringID);

                    objBottom.transform.FindChild("Label_Name").GetComponent<UILabel>().text =
                            UnitySingleton<DataManager>.Instance.GetString(list[0].nameID);
                }
                else
                {
                    labText.text = string.Format(
                         UnitySingleton<DataManager>.Instance.GetString(list[0].stringID),
                         UnitySingleton<PlayerManager>.Instance.ArenaStatue.DisName);
                    objBottom.transform.FindChild("Label_Name").GetComponent<UILabel>().text =
                        UnitySingleton<PlayerManager>.Instance.ArenaStatue.DisName;

                }

                

                // The finger sits 30 units right of the offset that Helper.GetPosLabel returns for
                // the label text, measured from the label's local position.
                if (list[0].HaveFinger == 1)
                {
                    finger.SetActive(true);
                    Vector2 offset = Helper.GetPosLabel(labText);
                    Vector3 localpos = labText.transform.localPosition;
                    Vector2 labpos = new Vector2(localpos.x, labText.transform.localPosition.y);
                    finger.transform.localPosition = new Vector3(labpos.x + offset.x+30, labpos.y - offset.y, 0);
                }
                else
                {
                    finger.SetActive(false);
                }
                // The portrait is the line's own texture, or else the player's occupation texture;
                // statue talks always use the statue's occupation texture.
                string face = string.Empty;
                if (!string.IsNullOrEmpty(list[0].texture))
                {
                    face = list[0].texture;
                }
                else
                {
                    face = 
                    Occupation.GetOccTexture(
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation);
                }
                    
                if (bStatueTalk)
                {
                    face = Occupation.GetOccTexture(
                        UnitySingleton<PlayerManager>.Instance.ArenaStatue.byOccupation);
                }

                // Loaded through a coroutine; SetTexture assigns the texture to the bottom panel
                // when the load completes.
                StartCoroutine(AssetBundleManager.loader.LoadTexture(face,
                    new LoadedHander(SetTexture)));

                

            }
        }
    }

    public void SetTexture(AssetBundleLoadAssetOperation request)
    {
        Texture t = request.GetAsset<Texture>();

        objBottom.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = t;
    }         

    void SetData(int npcID, int nScriptID)
    {
        curNpcID = npcID;
        curScriptID = nScriptID;
    }

    /// <summary>
    /// Records where the talk opened: the NPC's position if MonsterManager finds it, else the
    /// player's own. It also rearms the walk-away check.
    /// </summary>
    void OpenPos(int npcid)
    {
        bLeave = false;
        Monster npc = UnitySingleton<MonsterManager>.Instance.GetMonster((uint)npcid);
        if (npc != null)
        {
            openPos = npc.GetPosition();
        }
        else
        {
            openPos = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition();
        }

    }

    /// <summary>
    /// Grows the option column by 80 units per button index: num 2 gives a background height of 340
    /// and a label y of 130. The name backdrop follows the label.
    /// </summary>
    void SetScale(int num)
    {
        transform.FindChild("Right").gameObject.SetActive(true);

        bg.height = 180 + 80 * num;
        lab.localPosition = new Vector3(lab.localPosition.x, -30 + 80 * num, lab.localPosition.z);
        transform.FindChild("Right/name_bg").localPosition = lab.localPosition;
    }
    /// <summary>
    /// Both must remain true for ShowMainUI to restore the main camera; ShowTalk and StatueTalk set
    /// them back to true.
    /// </summary>
    public static bool bShowMain = false;
    public static bool bShowMain_ = true;
    /// <summary>
    /// Handles one option. Type 1 options, and any option under a nonzero script, report the choice
    /// to the server. Other types then act on the quest named by _param_5 and _param_4, according
    /// to _param_3.
    /// </summary>
    void Click(NewQuestInfo info)
    {
        curState = info._param_3;
        curGroup = info._param_4;
        curQuset = info._param_5;
        if (info._type == 1 || curScriptID != 0)
        {
            MSGC2S_TALKBOXSELECT send = new MSGC2S_TALKBOXSELECT();
            send.nScriptID = curScriptID;
            send.nSelectRet = info._value;
            send.cmd = info._type;
            send.para[0] = 0;
            send.para[1] = 0;
            send.para[2] = curNpcID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
        }

        if (info._type != 1)
        {
            Quest quest = UnitySingleton<QuestManager>.Instance.GetQuestByID(info._param_5, info._param_4);

            // Cases 2, 3 and 1 queue the quest's configured talk. bShowMain becomes true only when
            // that talk ID is 0, so a queued movie keeps the main UI hidden.
            if (info._param_3 == 2)
            {
                if (quest != null)
                {
                    UnitySingleton<UIManager>.Instance.AddTalkMovie(quest.m_nQuestCanFailedTalk,
                        0, 0, 0, 0);
                    bShowMain = (quest.m_nQuestCanFailedTalk == 0);
                }
            }
            else if (info._param_3 == 3)
            {
                if (quest != null)
                {
                    UnitySingleton<UIManager>.Instance.AddTalkMovie(quest.m_nQuestCanDoingTalk,
                        0, 0, 0, 0);
                    bShowMain = (quest.m_nQuestCanDoingTalk == 0);
                }
            }
            else if (info._param_3 == 4)
            {
                // Case 4 asks the server for quest details and stores the group, quest and NPC IDs
                // on NetManager. Clearing bShowMain_ keeps ShowMainUI from restoring the main
                // camera.
                MSGC2S_QUERYQUESTDETAIL send = new MSGC2S_QUERYQUESTDETAIL();
                send.groupID = (uint)curGroup;
                send.questID = (uint)curQuset;
                send.npcID = 0;
                send.nType = 1;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
                UnitySingleton<NetManager>.Instance.n_gid = curGroup;
                UnitySingleton<NetManager>.Instance.n_qid = curQuset;
                UnitySingleton<NetManager>.Instance.n_npcid = curNpcID;
                UnitySingleton<UIManager>.Instance.showMainTime = 2f;
                bShowMain_ = false;
            }
            else if (info._param_3 == 1)
            {
                if (quest != null)
                {
                    UnitySingleton<UIManager>.Instance.AddTalkMovie(quest.m_nQuestCanShellTalk,
                        info._param_4, info._param_5, (int)QuestDialogType.QUEST_DIALOG_NORMAL, curNpcID);
                    bShowMain = (quest.m_nQuestCanShellTalk == 0);
                }
            }
            quest = null;
        }

        ShowMainUI();
        // Hide(false) skips the cancel message, since the option itself has been acted on.
        Hide(false);
    }
    void ShowMainAndHide()
    {
        ShowMainUI();
        Hide(true);
    }

    /// <summary>
    /// Button names NPCTalk0 to NPCTalk4 map to btnList by their number, e.g. NPCTalk2 runs Click
    /// on btnList[2]. The collider and the statue button close the window, and the statue button
    /// also opens the statue's info.
    /// </summary>
    public void OnClick(string name)
    {
        if (name.StartsWith("NPCTalk"))
        {
            int ind = int.Parse(name.Replace("NPCTalk", string.Empty));
            NewQuestInfo info = btnList[ind];
            Click(info);
        }
        else
        {
            switch (name)
            {
                case "Collider":
                    {
                        ShowMainAndHide();
                        break;
                    }
                case "StatueTalk":
                    {
                        ShowMainAndHide();
                        UIOtherInfo.CheckInfo(UnitySingleton<PlayerManager>.Instance.ArenaStatue.ID);
                        break;
                    }
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Sends a selection of -1 for the current script and NPC. Hide sends it by default, and
    /// ShowTalk sends it before replacing an open dialogue.
    /// </summary>
    public void CancelSelect()
    {
        MSGC2S_TALKBOXSELECT send = new MSGC2S_TALKBOXSELECT();
        send.nScriptID = curScriptID;
        send.nSelectRet = -1;
        send.para[0] = 0;
        send.para[1] = 0;
        send.para[2] = curNpcID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
    }

    /// <summary>
    /// Closes the window, with a cancel, once the player is more than 4 units from openPos; bLeave
    /// makes this fire only once per opening.
    /// </summary>
    void FixedUpdate()
    {
        if (!openPos.Equals(Vector3.zero) &&
            bLeave == false &&
            UnitySingleton<PlayerManager>.Instance.MainPlayer != null &&
            Vector3.Distance(openPos, UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition()) > 4)
        {
            bLeave = true;
            ShowMainAndHide();
        }
    }

    /// <summary>
    /// The bottom panel is a separate object obtained from UIManager, so it is hidden here
    /// alongside this window.
    /// </summary>
    public void Hide(bool bCancel = true)
    {
        if(objBottom != null)
        {
            objBottom.SetActive(false);
        }

        if (bCancel)
        {
            CancelSelect();
        }

        base.Hide();
    }

    GameObject collier = null;
    GameObject finger = null;
    /// <summary>
    /// Builds the widget cache and starts hidden before UIWindow's own setup runs.
    /// </summary>
    public override void InitUI()
    {
        Init();
        gameObject.SetActive(false);
        base.InitUI();
    }
}
