/*
 * Runs a step-by-step tutorial overlay driven by GuideData records. ShowGuide tears down the
 * previous step, then draws NPC art, a talk bubble and the top-right button state. It then shows
 * one of three presentations: a finger pointing at a cloned copy of a real UI element, a cloned
 * function button that flies back to its slot, or a goods icon that flies and shrinks. User input
 * on the clone, a skill press, or the end of the fly animation calls ShowNext. ShowNext follows
 * the Next id chain, waits for a parent UI to open, counts down WaitTime in FixedUpdate, or falls
 * back to DataManager's guide queue. Fields such as curData, instan, functionObj, nextid and
 * curparent carry state between these calls, and Init must have run before any method touches the
 * cached children.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Reflection;

//引导系统-2014-5-16

public class UIGuide : UIWindow
{
    /// <summary>
    /// Holds SpecialStr of a Transmit step until GuideTransmit consumes it and resets it to empty,
    /// so the transfer fires at most once per step.
    /// </summary>
    private string special_string = string.Empty;
    private GameObject btnJump;
    /// <summary>
    /// Guard so Init looks up the child objects only once, however often Show, InitUI or ShowGuide
    /// call it.
    /// </summary>
    private bool bInit;
    /// <summary>
    /// Template only; the finger property clones it, and every step moves that clone, not this
    /// object.
    /// </summary>
    private GameObject mfinger;
    private GameObject finger_Slow;
    private GameObject finger_touch;
    private GameObject function;
    private UISprite commonIcon;
    private UISprite goodsIcon;
    private GameObject iconFlyEffect;
    private UITexture texNpc;
    private UISprite bg;
    private UIGuideTalk uiTalk;
    private GameObject objTalk;
    private UILabel labfTip;
    private Transform guide;

    /// <summary>
    /// Next id of the current step; 0 ends the chain, and ShowNext then turns to
    /// DataManager.GuideQueue or hides the window.
    /// </summary>
    private int nextid;
    /// <summary>
    /// Parent UI id of the current step; ShowNext shows a following step directly when its parent
    /// equals this value, without checking whether that UI is open.
    /// </summary>
    private int curparent;

    /// <summary>
    /// Set by ShowNext when waitTime is positive; WaitShowNext then subtracts Time.deltaTime each
    /// fixed tick and calls ShowNext once waitTime drops below zero, for example WaitTime 0.5 at
    /// 0.02 per tick takes about 25 to 26 ticks.
    /// </summary>
    private bool bWaitShowNext;
    private float waitTime;
    
    /// <summary>
    /// Step currently shown; set in ShowGuide, cleared by HideLastGuide, and read later by
    /// SetEffect, OnEnd and Hide, so those callbacks see null once the step has been torn down.
    /// </summary>
    private GuideData curData;
    /// <summary>
    /// Clone of the target element that the user actually touches; HideLastGuide destroys it at the
    /// start of every new step.
    /// </summary>
    private Transform instan;
    /// <summary>
    /// Real element found for a new-function step; it is hidden while its clone flies and
    /// reactivated in OnEnd.
    /// </summary>
    private GameObject Tran;
    /// <summary>
    /// Clone of Tran that is moved under guide and flown back to flyPos.
    /// </summary>
    private GameObject functionObj;
    /// <summary>
    /// Local position, under guide, that the cloned element had before being moved to the centre;
    /// it is the end point of both flights and the spot where iconFlyEffect appears.
    /// </summary>
    private Vector3 flyPos;
    private HelperCurve FlyHelper;

    /// <summary>
    /// True only while a Type 1 step is showing; Hide resets it.
    /// </summary>
    public static bool bShowGuide;

    //技能拖拽
    int skillID;
    /// <summary>
    /// Skill state read from the real element's Item_Skill; UseSkill and SkillPress do nothing
    /// while either skillID or skillLv is 0.
    /// </summary>
    int skillLv;
    bool isSustainedSkill;
    /// <summary>
    /// Drag endpoints: startPos is the clone's local position and endPos the position of the
    /// drop-target copy; the finger tweens between them and CheckEndPos measures the drop against
    /// endPos.
    /// </summary>
    Vector3 startPos;
    Vector3 endPos;
    Transform clone;

    //玄风斩
    float xuanfengzhanTime = 1.5f;

    /// <summary>
    /// AddStone appends packet stones here and sorts them with Compare, and the first entry names
    /// the stone that the inlay steps point at.
    /// </summary>
    List<Goods> stoneList = new List<Goods>();

#region Property

    /// <summary>
    /// Lazily clones mfinger on first access, so any use before Init has set mfinger would clone a
    /// null template; the clone is owned by this window and HideLastGuide parks it back under this
    /// transform.
    /// </summary>
    private GameObject finger
    {
        get
        {
            if (_finger == null)
            {
                _finger = GameObject.Instantiate(mfinger);
            }

            return _finger;
        }
    }
    private GameObject _finger = null;

#endregion

#region Init

    /// <summary>
    /// Caches the overlay's children by fixed relative paths; each named child must exist, because
    /// FindChild returning null makes the following .gameObject or GetComponent call throw.
    /// </summary>
    private void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;
		
		btnJump = transform.FindChild("btnJump").gameObject;
        mfinger = transform.FindChild("Finger").gameObject;
        function = transform.FindChild("NewFunction").gameObject;
        finger_Slow = transform.FindChild("Finger_changan").gameObject;
        finger_touch = transform.FindChild("Finger_touch").gameObject;
        bg = transform.FindChild("bg").GetComponent<UISprite>();
        commonIcon = transform.FindChild("NewFunction/CommonIcon").GetComponent<UISprite>();
        goodsIcon = transform.FindChild("GoodsIcon").GetComponent<UISprite>();
        iconFlyEffect = transform.FindChild("effect").gameObject;
        texNpc = transform.FindChild("Texture").GetComponent<UITexture>();
        objTalk = transform.FindChild("paopao").gameObject;
        labfTip = transform.FindChild("Label_fTip").GetComponent<UILabel>();
        guide = transform.FindChild("Guide");
    }

#endregion

    /// <summary>
    /// Only initialises and does not call base.Show; the window becomes visible through ShowGuide,
    /// which calls base.Show after its own checks.
    /// </summary>
    public override void Show()
    {
        Init();
    }

    /// <summary>
    /// Init runs before base.InitUI so the cached children exist by the time the base setup
    /// finishes.
    /// </summary>
    public override void InitUI()
    {
        Init();
        base.InitUI();
    }

    //清理引导
    private void ClearGuide(bool clearTextture)
    {
        //清理上一引导
        int iChildCount = guide.childCount;

        // Destroy is deferred to the end of the frame, so reading children by index over the count
        // taken beforehand still visits each clone that earlier steps parented under guide.
        for (int i = 0; i < iChildCount; i++)
        {
            GameObject.Destroy(guide.GetChild(i).gameObject);
        }

        //清理主介绍
        if (clearTextture)
            texNpc.mainTexture = null;

        //清理自介绍
        labfTip.text = string.Empty;

        // uiTalk stays null until the first ShowGuide assigns it.
        if (uiTalk != null)
            uiTalk.Clear();
    }

    //是否顯示跳過按鈕
    private void SetJumpBtn(bool bShow)
    {
        // ShowGuide passes data.Type == 1, so only Type 1 steps offer the skip button that leads
        // to Jump.
        btnJump.SetActive(bShow);
    }

    //显示引导
    public void ShowGuide(GuideData data)
    {
        // The previous step is torn down before the null check, so ShowGuide(null) clears the
        // overlay but leaves the window shown and nothing is drawn.
        Init();
        HideLastGuide();

        if (data == null) return;
		
		//界面是否显示好了
        if (!UIManager.Instance.talkMovie_showEnd && data.talkMoivePlay == 0)
        {
            UIManager.Instance.SetGuide(data);

            return;
        }

        // The skip button and bShowGuide both follow Type 1; ShowGTip 0 additionally lets
        // UIManager hide other UI for that step.
        SetJumpBtn(data.Type == 1);

        curData = data;

        bShowGuide = data.Type == 1;
        if (bShowGuide && data.ShowGTip == 0)
            UIManager.Instance.HideByGuide();

        // After showing the window, ClearGuide keeps the NPC texture only when the new Texture is
        // "1", which ShowTexture treats as re-showing the current art without loading.
        base.Show();

        //清理上一引导
        ClearGuide(data.Texture != "1");

		// These three values are captured now because ShowNext reads them after the user acts,
		// when curData may already have been cleared.
		waitTime = data.WaitTime;
        //下一个Guide
        nextid = data.Next;
        curparent = data.parent;	

        //自介绍条
        uiTalk = Helper.TryGetComponent<UIGuideTalk>(objTalk);

        // The talk component is fetched from objTalk on every step and re-initialised before the
        // text and quest are set.
        if (uiTalk != null)
        {
			uiTalk.Init();
            uiTalk.SetTalk(data.stringID, data.SpecialID, data.PosTalkX, data.PosTalkY, data.TextureLeft);
            uiTalk.SetTalkQuest(data.QuestID, data.GroupID);
        }

        //主介绍
        ShowTexture(data.Texture, data.PosNpcX, data.PosNpcY, data.TextureLeft, data.TextureSize);

        //右上角按钮状态
        SetTopRitghtBtn(data.TRBtnType);

        //显示引导（老引导）
        if (data.Function == 0)
        {
            // Function 0 selects the pointing finger; otherwise FunctionSpecial 0 selects the
            // flying cloned button, and any other value selects the flying goods icon.
            ShowFinger(data);
        }
        //显示新功能（好像没有线代用了）
        else if (data.FunctionSpecial == 0)
        {
            ShowNewFunction(data);
        }
        //显示新功能
        else
        {
            ShowNewFunction_(data);
        }

        //引导形式
        ShowType(data.Type, data.BG);

        //点击特效
        LoadEffect(data.Effect);
		
		// Only non-zero values overwrite these static fields of other windows, so a zero leaves
		// whatever an earlier step set.
		if(data.ActiveShowPage != 0)
			UIActives.showPage = data.ActiveShowPage;
		
		if(data.ActiveJumpID != 0)
			UIDayTargetActive.jumpID = data.ActiveJumpID;
    }

    //设置引导形式
    private void ShowType(int type, int bgshow)
    {
        // Type 1 blocks the game: it sends the stop-highlight message, stops sounds, halts
        // movement and pathfinding, reports the stop position to the server, and shows the
        // full-screen bg; other types hide bg.
        if (type == 1)
        {
            //停止显示高亮
            NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(new MSGC2S_STOPLEADSKILL()));

            //停止背诵和镖车的巡逻
            SoundManager.Instance.StopAllRun();

            //停止当前移动（避免引导太长掉出地图边缘）
            PlayerManager.Instance.MainPlayer.StopMove();

            //关闭寻路（避免引导太长掉出地图边缘）
            UIManager.Instance.ShowFindWay(false);

            //发送停止移动协议
            MSGC2S_C2LOGIC_SHAPEMOVE_STOP msg = new MSGC2S_C2LOGIC_SHAPEMOVE_STOP();
            // The stop message carries the player's current x and z plus the current map id, so
            // the server sees the position at which the player halted.
            msg.fEndX = PlayerManager.Instance.MainPlayer.GetPosition().x;
            msg.fEndZ = PlayerManager.Instance.MainPlayer.GetPosition().z;
            msg.regionid = SceneManager.CurMapID;
            NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
           
            bg.gameObject.SetActive(true);
        }
        else
        {
            bg.gameObject.SetActive(false);
        }

        // bgshow 1 gives alpha 0.9; any other value gives 1 - 0.295 = 0.705.
        if (bgshow == 1)
            bg.alpha = 0.9f;
        else
            bg.alpha = (1-0.295f);
    }

    /// <summary>
    /// Click handler keyed by object name; only btnJump is handled and any other name is ignored.
    /// </summary>
    public void _OnClick(string _name)
    {
        switch (_name)
        {
            case "btnJump":
                Jump();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// When a new function id is pending, the skip first reports it achieved; then the guide ends,
    /// and only after that are the not-yet-open function buttons refreshed.
    /// </summary>
    private void Jump()
    {
        if(DataManager.Instance.newFunctionID > 0)
        {
            MSGC2S_MISC_NEWFUNC_ACHIEVE msg = new MSGC2S_MISC_NEWFUNC_ACHIEVE();
            msg.nID = (uint)DataManager.Instance.newFunctionID;
            NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }

        EndHide();


        //刷出未开功能按钮
        UIManager.Instance.UpdateFunctionBtn();
    }

    //设置finger的层级（显示层级、点击层级）
    private void SetFingerRender(bool bTop)
    {
        // Type 1 steps draw the finger with value 2000, above the overlay; other steps use 50 so
        // it sits with the normal UI.
        if (bTop)
        {
            Helper.SetGameObjectRender(finger, 2000);
        }
        else
        {
            Helper.SetGameObjectRender(finger, 50);
        }
    }


    //显示npc
    private void ShowTexture(string name, float posx, float posy, int isLeft, float TextureSize)
    {
        // Empty name hides the NPC art; "1" only re-shows the current texture without reloading or
        // moving it; any other name starts an asynchronous load, with position and mirroring set
        // at once, before SetTexture receives the asset.
        if (string.IsNullOrEmpty(name))
        {
            texNpc.gameObject.SetActive(false);
            return;
        }

        if (name == "1")
        {
            texNpc.gameObject.SetActive(true);
        }
        //加载显示
        else
        {
            texNpc.gameObject.SetActive(true);
            StartCoroutine(AssetBundleManager.loader.LoadTexture(name, SetTexture, TextureSize));
            texNpc.transform.localPosition = new Vector3(posx, posy, 0.0f);
			// A non-zero isLeft rotates the art 180 degrees about Y, mirroring it horizontally.
			float Rot = isLeft != 0 ? 180 : 0;
            texNpc.transform.localRotation = Quaternion.Euler(new Vector3(0, Rot, 0));
        }
    }

    /// <summary>
    /// Callback for the texture load; size arrives boxed and is unboxed as float, so the caller
    /// must pass a float.
    /// </summary>
    private void SetTexture(AssetBundleLoadAssetOperation request, object size)
    {
        // Values at or below 0.01 mean natural size; a 512x256 texture with size 0.5 becomes
        // 256x128, and with size 0 it stays 512x256.
        float iSize = (float)size;
        if (iSize <= 0.01f)
            iSize = 1;
        Texture texture = request.GetAsset<Texture>();
        texNpc.mainTexture = texture;
        texNpc.width = (int)(texture.width * iSize);
        texNpc.height = (int)(texture.height * iSize);
        texture = null;
    }

    #region 右上角按钮

    /// <summary>
    /// 0 leaves the buttons alone; 1 shows and 3 hides the role buttons, each followed by a
    /// re-sort; 2 re-sorts the F buttons and updates the top-right list with false; any other value
    /// does nothing.
    /// </summary>
    private void SetTopRitghtBtn(int type)
    {
        switch (type)
        {
            case 0:
                break;
            case 1:
                UIManager.Instance.ShowRoleBtn(true);
                UIManager.Instance.SortRoleBtn_();
                break;
            case 2:
                UIManager.Instance.SortFBtn();
                UIManager.Instance.UpdateTopRightBtnList(false);
                break;
            case 3:
                UIManager.Instance.ShowRoleBtn(false);
                UIManager.Instance.SortRoleBtn_();
                break;
        }
    }

    #endregion

    //指向引导
    private void ShowFinger(GuideData data)
    {
        // Any exception while preparing the finger ends the whole guide through EndHide and is
        // logged.
        try
        {
            if (data == null)
            {
			    EndHide();
                return;
            }

            //有界面检查打开
            if ( data.parent != 0 && curparent != data.parent && !UIManager.Instance.UIisOpen((UI_ID_NAME)data.parent) )
            {
                EndHide();
                return;
            }

            // The delay coroutine runs on App.Instance, so its lifetime follows that object rather
            // than this window.
            if (data.DelayTime > 0.0f)
            {
                App.Instance.StartCoroutine(wait_show_finger(data));
            }
            else
            {
                _show_finger(data);
            }
        }
        catch (System.Exception e)
        {
            EndHide();
            Debug.LogError("UIGuide Exception:" + e);
        }
    }

    /// <summary>
    /// Keeps the data captured at scheduling time and shows it after DelayTime seconds.
    /// </summary>
    private IEnumerator wait_show_finger ( GuideData data )
    {
        yield return new WaitForSeconds(data.DelayTime);
        _show_finger(data);
    }

    /// <summary>
    /// Builds the target path from data.Pos plus a suffix chosen by SpecialID, resolves it under
    /// UIManager, clones the element above the overlay, places the finger and wires the clone's
    /// input to advance the guide.
    /// </summary>
    private void _show_finger(GuideData data)
    {
        //资源地址
        string path = data.Pos;

        //查找装备
        int iRet = 0;
        uint _id = 0;
        // SpecialID is a plain int, so only values defined in GuideSpecial get a suffix; any other
        // value leaves the path as configured.
        if (System.Enum.IsDefined(typeof(GuideSpecial), data.SpecialID))
        {
            GuideSpecial guideSpecial = (GuideSpecial)data.SpecialID;
            switch (guideSpecial)
            {
                case GuideSpecial.Upgrade_Seach:
                    // GetGoodsToGuide also reports iRet; iRet 1 appends "Btn_Equip" and any other
                    // value appends "Btn_Package", so Pos "A/" becomes "A/Btn_Equip" or
                    // "A/Btn_Package".
                    _id = PlayerManager.Instance.MainPlayer.GetGoodsToGuide(out iRet, EQUIP_POS.EPOS_CUIRASS, 0, 0, 0);
                    path += iRet == 1 ? "Btn_Equip" : "Btn_Package";
                    break;
                case GuideSpecial.Upgrade_Put:
                    _id = PlayerManager.Instance.MainPlayer.GetGoodsToGuide(out iRet, EQUIP_POS.EPOS_CUIRASS, 0, 0, 0);

                    // The Put cases append the found item's id, for example id 37 gives
                    // "Item_Equip37".
                    path += "Item_Equip" + (int)_id;
                    break;
                case GuideSpecial.Inherit_Seach1:
                    PlayerManager.Instance.MainPlayer.GetGoodsToGuide(out iRet, EQUIP_POS.EPOS_WEAPON, 20, 3, 2);
                    path += iRet == 1 ? "Btn_Equip" : "Btn_Package";
                    break;
                case GuideSpecial.Inherit_Put1:
                    _id = PlayerManager.Instance.MainPlayer.GetGoodsToGuide(out iRet, EQUIP_POS.EPOS_WEAPON, 20, 3, 2);
                    path += "Item_Equip" + (int)_id;
                    break;
                case GuideSpecial.Inherit_Seach2:
                    PlayerManager.Instance.MainPlayer.GetGoodsToGuide(out iRet, EQUIP_POS.EPOS_WEAPON, 20, 0, 3);
                    path += iRet == 1 ? "Btn_Equip" : "Btn_Package";
                    break;
                case GuideSpecial.Inherit_Put2:
                    _id = PlayerManager.Instance.MainPlayer.GetGoodsToGuide(out iRet, EQUIP_POS.EPOS_WEAPON, 20, 0, 3);
                    path += "Item_Equip" + (int)_id;
                    break;
                case GuideSpecial.Transfer:
                    // When UITopRight_Map.isTop is false, this step is skipped: waitTime is zeroed
                    // so ShowNext advances immediately, and no finger is shown.
                    if (UITopRight_Map.isTop == false)
                    {
                        waitTime = 0;
                        ShowNext();
                        return;
                    }
                    break;
                case GuideSpecial.XuanShang:
                    {
                        // The last current quest with GroupID 201 supplies the suffix; with none,
                        // "0" is appended.
                        int questID = 0;
                        for (int i = 0; i < QuestManager.Instance.NowQuestList.Count; i++)
                        {
                            if (QuestManager.Instance.NowQuestList[i].GroupID == 201)
                            {
                                questID = QuestManager.Instance.NowQuestList[i].m_nQuestID;
                            }
                        }
                        path += questID;
                        break;
                    }
                case GuideSpecial.Inlay_Seach:
                    PlayerManager.Instance.MainPlayer.GetGoodsToGuide(out iRet, EQUIP_POS.EPOS_WEAPON, 0, 0, 0);
                    path += iRet == 1 ? "Btn_Equip" : "Btn_Package";
                    break;
                case GuideSpecial.Inlay_Put:
                    _id = PlayerManager.Instance.MainPlayer.GetGoodsToGuide(out iRet, EQUIP_POS.EPOS_WEAPON, 0, 0, 0);
                    path += "Item_Equip" + (int)_id;
                    break;
                case GuideSpecial.Inlay_SeachStone:
                    {
                        AddStone();

                        // An empty stone list leaves _id at 0, giving "Item_Stone0".
                        if (stoneList.Count > 0)
                        {
                            _id = stoneList[0].ID;
                        }

                        path += "Item_Stone" + (int)_id;
                    }
                    break;
                case GuideSpecial.Inlay_PutStone:
                    {
                        AddStone();

                        if (stoneList.Count > 0)
                        {
                            _id = stoneList[0].ID;
                        }

                        // The put step targets the Btn_Equip child of the chosen stone's item.
                        path += "Item_Stone" + (int)_id + "/Btn_Equip";
                    }
                    break;
                case GuideSpecial.Refine_Put:

                    // Collects equipped items from EPOS_WEAPON up to slot value 12 whose data
                    // allows recasting, and points at the first after RefineCompare, meaning the
                    // highest LevelLimit and then the highest Quality; with none, the path is left
                    // unchanged.
                    List<Goods> list = new List<Goods>();

                    for (EQUIP_POS ep = EQUIP_POS.EPOS_WEAPON; (int)ep < 13; ep++)
                    {
                        Goods _goods = PlayerManager.Instance.MainPlayer.GetEquipment(ep);

                        if (_goods == null) continue;

                        GoodsData _data = GoodsManager.Instance.GetGoods(_goods.OrgName);

                        if (_data.bCanRecast != 0)
                        {
                            list.Add(_goods);
                        }
                    }

                    if (list.Count == 0) break;

                    list.Sort(RefineCompare);

                    path += "Item_Equip" + (int)list[0].ID;

                    break;
                case GuideSpecial.Enchant_PutSche:

                    // Picks the first packet item whose data has a non-zero SchemeType and a
                    // LevelLimit not above the player's level.
                    Goods heConf = new Goods();

                    for (int i = 0; i < PlayerManager.Instance.MainPlayer.PackegGoods.Count; i++)
                    {
                        string GoodsName = PlayerManager.Instance.MainPlayer.PackegGoods[i].OrgName;
                        GoodsData Data = GoodsManager.Instance.GetGoods(GoodsName);
                        if (Data != null && Data.SchemeType != 0 && PlayerManager.Instance.MainPlayer.byLevel >= Data.LevelLimit)
                        {
                            heConf = PlayerManager.Instance.MainPlayer.PackegGoods[i];
                            break;
                        }
                    }

                    if (heConf == null) break;

                    path += "Item_Scheme" + heConf.ID;

                    break;
                case GuideSpecial.Enchant_Put:
                    // Points at the equipped weapon; without one, the path is left unchanged.
                    Goods equipment = PlayerManager.Instance.MainPlayer.GetEquipment(EQUIP_POS.EPOS_WEAPON);

                    if (equipment == null) break;

                    path += "Item_Equip" + equipment.ID;

                    break;

                case GuideSpecial.StrongerOpen:
                    break;
                case GuideSpecial.Forging_40Stone:

                    // Both forging cases look up a packet item by a fixed name and leave the path
                    // unchanged when it is absent.
                    Goods _40Stone = PlayerManager.Instance.MainPlayer.GetGoods("40级打造石");

                    if(_40Stone == null) break;

                    path += "Item_Stone" + _40Stone.ID;

                    break;

                case GuideSpecial.Forging_40Stuff:

                    Goods _40Stuff = PlayerManager.Instance.MainPlayer.GetGoods("3级打造原料");

                    if (_40Stuff == null) break;

                    path += "Item_Stuff" + _40Stuff.ID;

                    break;
                case GuideSpecial.MiniMap:
                    break;
                case GuideSpecial.PK:
                    break;
                case GuideSpecial.Stronger:
                    break;
            }
        }

        //隐藏特殊界面
        function.SetActive(false);
        labfTip.gameObject.SetActive(false);

        // A positive PosActiveID turns the path into a format string, so "Panel/Item_{0}" with 5
        // becomes "Panel/Item_5".
        if (data.PosActiveID > 0)
        {
            path = string.Format(path, data.PosActiveID);
        }

        //查找定位图
        var inst_obj = UIManager.Instance.transform.FindChild(path);
        // The path is resolved relative to UIManager's transform; a miss is logged and ends the
        // guide.
        if (inst_obj == null)
        {
            if (LOG.LogError)
                Debug.LogError("Guide:" + data.Index + "Not Find Path:" + path);
            EndHide();
            return;
        }

        //显示定位图
        inst_obj.gameObject.SetActive(true);
        // The real element is activated before cloning so the clone starts active; the clone is
        // first made a sibling so localPosition matches, and for Type 1 it is then moved under
        // guide, where Unity keeps its world position.
        instan = GameObject.Instantiate(inst_obj.gameObject).transform;
        instan.name = inst_obj.name;
        instan.parent = inst_obj.parent;
        instan.localPosition = inst_obj.localPosition;
        instan.localScale = Vector3.one;
        if (data.Type == 1)
            instan.parent = guide;
        instan.gameObject.SetActive(true);

		
		
		//判断是否在右上角范围
		if(data.Type == 1)
		{
			// A Type 1 clone must lie inside the TopRight anchor's position plus a 10-unit margin
			// mirrored about zero; with TopRight at (640,360), x must stay within -650..650 and y
			// within -370..370, otherwise the guide ends.
			Vector3 locpos = instan.transform.localPosition;
			Vector3 TopSize = UIManager.Instance.transform.FindChild("TopRight").localPosition + new Vector3(10,10,0);
			if(locpos.x < TopSize.x*-1 || locpos.x > TopSize.x ||
			   locpos.y < TopSize.y*-1 || locpos.y > TopSize.y)
			{
				if (LOG.LogError)
                	Debug.LogError("引导超框");
				EndHide();
            	return;
			}
		}		

        // For SpecialID 36, the clone's enclosing panel takes this window's panel depth.
        if (data.SpecialID == 36)
        {
            UIPanel panel = Helper.GetParentComponent<UIPanel>(instan.transform);
            panel.depth = Helper.GetParentComponent<UIPanel>(transform).depth;
        }

        //长按手指
        if (data.SpecialID == 2 && PlayerManager.Instance.MainPlayer.byOccupation == 1)
        {
            // The long-press case places finger_Slow at the clone plus the configured offset and
            // rotation, puts finger_touch at BottomLeft + (183,112), and hides the normal finger.
            finger_Slow.SetActive(true);
            finger_Slow.transform.localScale = Vector3.one;
            finger_Slow.transform.localPosition = instan.localPosition;
            Vector3 slowPos = finger_Slow.transform.localPosition;
            finger_Slow.transform.localPosition = new Vector3(slowPos.x + data.OffsetX, slowPos.y + data.OffsetY, slowPos.z);
            finger_Slow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, data.rotation));

            Vector3 touchPos = UIManager.Instance.transform.FindChild("BottomLeft").localPosition + new Vector3(183, 112, 0);
            finger_touch.transform.localPosition = touchPos;
            finger_touch.transform.parent = transform;
            finger_touch.SetActive(true);
            finger.SetActive(false);
            HideBottomTip();
        }
        //普通手指
        else
        {
            // Type 1 keeps the finger on this window, isQuest 1 attaches it to the real element,
            // and otherwise it joins the clone's parent; its position is always the clone's local
            // position plus OffsetX/OffsetY.
            finger.SetActive(true);
            if (data.Type == 1)
                finger.transform.parent = transform;
            else if (data.isQuest == 1)
                finger.transform.parent = inst_obj;
            else
                finger.transform.parent = instan.parent;
            finger.transform.localScale = Vector3.one;
            finger.transform.localPosition = instan.localPosition + new Vector3(data.OffsetX, data.OffsetY);
            finger.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, data.rotation));
        }

        // Toggling the finger inactive then active makes its components run OnDisable and OnEnable
        // again after the render value changed, and it also re-shows a finger hidden above.
        SetFingerRender(data.Type == 1);
        finger.SetActive(false);
        finger.SetActive(true);

        //点击层级
        BoxCollider instCollider = Helper.TryGetComponent<BoxCollider>(instan.gameObject);
        // Shifts the clone's hit area 5 units toward negative z from its own centre, as part of
        // setting its click layer.
        Vector3 instCenter = instCollider.center;
        instCollider.center = new Vector3(instCenter.x, instCenter.y, instCenter.z - 5);

        // The clone must not scroll the list it was copied from when touched.
        UIDragScrollView dragScroll = instan.gameObject.GetComponent<UIDragScrollView>();
        if (dragScroll != null)
            dragScroll.enabled = false;

        UIButton instButton = Helper.TryGetComponent<UIButton>(instan.gameObject);
        // Clicking the clone advances the guide, except for SpecialID 14, whose clone gets no
        // advance handler here.
        EventDelegate edNext = new EventDelegate(this, "ShowNext");
        if (data.SpecialID != 14)
            instButton.onClick.Add(edNext);

        //技能引导
        if (instan.transform.GetComponent<Item_Skill>() != null)
        {
            instan.transform.GetComponent<Item_Skill>().enabled = false;
            skillID = inst_obj.GetComponent<Item_Skill>().GetSkillID();
            skillLv = inst_obj.GetComponent<Item_Skill>().GetSkillLv();
            isSustainedSkill = inst_obj.GetComponent<Item_Skill>().GetIsSustainedSkill();

            UIEventTrigger skillTrigger = instan.gameObject.AddComponent<UIEventTrigger>();
            edNext = new EventDelegate(this, "UseSkill");
            skillTrigger.onPress.Add(edNext);
            if (skillID != 10001)
            {
                edNext = new EventDelegate(this, "ShowNext");
                skillTrigger.onPress.Add(edNext);
            }
            if (isSustainedSkill)
            {
                edNext = new EventDelegate(this, "SkillPress");
                skillTrigger.onRelease.Add(edNext);
            }
            edNext = new EventDelegate(this, "HideBottomTip");
            skillTrigger.onPress.Add(edNext);

            // The effect with id 196 is loaded on skill clones except for SpecialID 23, 24 and 25.
            if (data.SpecialID != 23 && data.SpecialID != 24 && data.SpecialID != 25)
                LoadEffect(EffectManager.Instance.GetEffectNameByID(196));
        }

        // Clones from FunctionBtnList lose their tweens so they stay still at unit scale.
        if (data.Pos.IndexOf("FunctionBtnList") != -1)
        {
            GameObject.Destroy(instan.GetComponent<TweenPosition>());
            GameObject.Destroy(instan.GetComponent<TweenScale>());
            instan.localScale = Vector3.one;
        }
		
        // Per-step extras: Skill2 hides the finger for occupation 1, GameActive copies state from
        // the real Item_GActive, Transmit replaces the clone's click with GuideTransmit, and
        // TuTeng passes the real rune id to the clone.
        switch ((GuideSpecial)data.SpecialID)
        {
            case GuideSpecial.EP:
                break;

            case GuideSpecial.Skill2:

                if (PlayerManager.Instance.MainPlayer.byOccupation == 1)
                {
                    finger.SetActive(false);
                }
                break;
            case GuideSpecial.GameActive:
                Item_GActive sGActive = instan.GetComponent<Item_GActive>();
                if (sGActive != null)
                {
                    sGActive.Clone(inst_obj.GetComponent<Item_GActive>());
                }
                break;
            case GuideSpecial.Stronger:
                Item_BeStrong item_BeStrong = instan.GetComponent<Item_BeStrong>();
                break;

			case GuideSpecial.Transmit:
				{
					UIEventTrigger RoleOpenBtn = Helper.TryGetComponent<UIEventTrigger>(instan.gameObject);
					if(RoleOpenBtn != null)
					{
						// The configured string is stored for GuideTransmit, and the previous
						// click handlers are cleared so only the transfer runs.
						special_string = data.SpecialStr;
						RoleOpenBtn.onClick.Clear();
						RoleOpenBtn.onClick.Add(new EventDelegate(GuideTransmit));
					}
				}
				break;
			case GuideSpecial.TuTeng:
				{
					Item_TRune item = instan.gameObject.GetComponent<Item_TRune>();
					Item_TRune item2 = inst_obj.gameObject.GetComponent<Item_TRune>();
					if (item != null && item2 != null)
					{
						item.SetGuide(item2.curRuneID);
					}
				}
				break;
        }


        // The finger toggle above re-activated the normal finger even in the long-press case, so
        // it is hidden again here.
        if (data.SpecialID == 2 && PlayerManager.Instance.MainPlayer.byOccupation == 1)
        {
            finger.SetActive(false);
        }


        //删除新引导
        if (data.Type == 2)
        {
            // Type 2 hides the clone and lets the real element drive the chain through
            // UIGuideClick with the next id and type 1.
            instan.gameObject.SetActive(false);
            var clickit = Helper.TryGetComponent<UIGuideClick>(inst_obj.gameObject);
            int type = 1; //老引导
            clickit.SetGuide(nextid,type);
        }

        //触摸引导
        if (data.SpecialID == 21)
        {
            // SpecialID 21 switches to the touch finger on a half-transparent clone.
            ShowTouchFiger(inst_obj);
        }
    }

    //协议
    private void GuideTransmit()
    {
		// Transfers once with the stored string, then empties it so a repeated click does nothing.
		if(special_string != string.Empty) {
			TransferManager.Transfer_Quest(special_string, 0, 0);
			special_string = string.Empty;
		}
    }

    //玄风斩
    public void UseSkill()
    {
        // Marks the skill as wanted and casts it; skill 10001 is released at once, advances the
        // guide and hides the touch finger, because its press trigger received no ShowNext
        // handler.
        if (skillID != 0 && skillLv != 0)
        {
            DataManager.Instance.PlayerWantUse = skillID;
            PlayerManager.Instance.MainPlayer.UseSkill(skillID, skillLv, false);
            if (skillID == 10001)
            {
                SkillPress();
                ShowNext();
                finger_touch.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Releases the skill and advances after the given number of seconds.
    /// </summary>
    IEnumerator StopXuanFeng(float time)
    {
        yield return new WaitForSeconds(time);
        SkillPress();
        ShowNext();
    }

    public void SkillPress()
    {
        // Clears the wanted-skill markers only while they still equal skillID, so a skill chosen
        // meanwhile is kept, then lets the player check whether to stop casting.
        if (skillID != 0 && skillLv != 0)
        {
            if (PlayerManager.Instance.MainPlayer.nowWantSkill == skillID)
            {
                PlayerManager.Instance.MainPlayer.nowWantSkill = 0;
            }

            if (DataManager.Instance.PlayerWantUse == skillID)
                DataManager.Instance.PlayerWantUse = 0;

            PlayerManager.Instance.MainPlayer.CheckWillStopSKill();
        }
    }

    /// <summary>
    /// An empty name loads nothing; otherwise the effect arrives asynchronously in SetEffect.
    /// </summary>
    private void LoadEffect(string name)
    {
        if (!string.IsNullOrEmpty(name))
            StartCoroutine(AssetBundleManager.loader.LoadEffect(name, SetEffect, false));
    }

    /// <summary>
    /// The effect is attached only while a step is still current; it goes under instan at its
    /// origin.
    /// </summary>
    private void SetEffect(AssetBundleLoadAssetOperation request)
    {
        GameObject asset = request.GetAsset<GameObject>();
        GameObject obj = null;

        if (asset != null && curData != null)
        {
            obj = GameObject.Instantiate(asset);
            obj.transform.parent = instan;
            obj.transform.localPosition = Vector3.zero;
            // SpecialID 1 keeps unit scale, 2 to 4 use 0.8, and every other id uses 80 on x and y.
            if (curData.SpecialID == 1)
            {
                obj.transform.localScale = Vector3.one;
            }
            else if (curData.SpecialID == 2 || curData.SpecialID == 3 || curData.SpecialID == 4)
            {
                obj.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
            }
            else
                obj.transform.localScale = new Vector3(80f, 80f, 1);

		    obj.SetActive(true);
        }
    }

    //显示新功能
    private void ShowNewFunction(GuideData data)
    {		
        // Closes open function windows, hides the finger, and shows the new-function panel with
        // the tip text from FstringID.
        UIManager.Instance.CloseSameTypeUI(UIClassType.FunctionUI);

        //先清空
        finger.SetActive(false);

        //新功能
        function.SetActive(true);
        labfTip.gameObject.SetActive(true);
        labfTip.text = DataManager.Instance.GetString(data.FstringID);

        // GameObject.Find takes a scene path here, not a path relative to UIManager as in the
        // finger case.
        Tran = GameObject.Find(data.Pos);
        if (Tran == null)
        {
            if (LOG.LogError)
                Debug.LogError("Guide:" + data.Index + "Not Find Path:" + data.Pos);
            EndHide();
            return;
        }

        // Tweens on the real FunctionBtnList button are stopped so it does not move while the
        // guide uses its position.
        if (data.Pos.IndexOf("FunctionBtnList") != -1)
        {
            if (Tran.GetComponent<TweenPosition>() != null)
                Tran.GetComponent<TweenPosition>().enabled = false;
            if (Tran.GetComponent<TweenScale>() != null)
                Tran.GetComponent<TweenScale>().enabled = false;
        }

        //先清空
        commonIcon.spriteName = string.Empty;
        switch ((GuideSpecial)data.SpecialID)
        {
            case GuideSpecial.PK:
                commonIcon.spriteName = "heping_zhuantai";
                break;
            case GuideSpecial.StrongerOpen:
                break;
        }

        //复制
        Tran.SetActive(true);
        // The real button is activated so SortFBtn lays it out, then deactivated so the clone
        // starts inactive; the clone starts as a sibling at the same local position, moves under
        // guide with its world position kept, records that spot in flyPos, and then sits at
        // (0,55,0).
        UIManager.Instance.SortFBtn();
        Tran.SetActive(false);
        functionObj = GameObject.Instantiate(Tran);
        functionObj.transform.parent = Tran.transform.parent;
        //重置位置大小
        functionObj.transform.localScale = Vector3.one;
        functionObj.transform.localPosition = Tran.transform.localPosition;
        functionObj.transform.parent = guide;

        // flyPos is the end of the later flight, which starts from the centre at Vector3.zero.
        flyPos = functionObj.transform.localPosition;
        functionObj.transform.localScale = Vector3.one;
        functionObj.transform.localPosition = new Vector3(0, 55, 0);
        if (data.Pos.IndexOf("FunctionBtnList") != -1)
        {
            GameObject.Destroy(functionObj.GetComponent<TweenPosition>());
            GameObject.Destroy(functionObj.GetComponent<TweenScale>());
        }
        functionObj.SetActive(true);

        //身东之章修复时序
        if (data.TRBtnType == 2)
        {
            UIManager.Instance.SortFBtn();
        }

        if (functionObj.GetComponent<BoxCollider>() != null)
        {
            Vector3 center = functionObj.GetComponent<BoxCollider>().center;
            functionObj.GetComponent<BoxCollider>().center.Set(center.x, center.y, center.z + 5);
        }

        // Clearing the clone's own trigger and button handlers keeps the real button's action from
        // running; clicking now only starts DoFly.
        UIEventTrigger trigger = functionObj.GetComponent<UIEventTrigger>();
        if (trigger != null)
        {
            trigger.onClick.Clear();
        }

        // Click handler is replaced so the clone only starts the flight.
        UIButton uibutton = Helper.TryGetComponent<UIButton>(functionObj);
        EventDelegate ed2 = new EventDelegate(this, "DoFly");
        uibutton.onClick.Clear();
        uibutton.onClick.Add(ed2);
             
        Tran.SetActive(false);
    }

    //显示新功能
    private void ShowNewFunction_(GuideData data)
    {
        // Same lookup as ShowNewFunction, but the flying object is goodsIcon showing IconName,
        // while the cloned button stays hidden and serves only to measure flyPos.
        UIManager.Instance.CloseSameTypeUI(UIClassType.FunctionUI);
        //先清空
        finger.SetActive(false);

        //新功能
        function.SetActive(true);
        labfTip.gameObject.SetActive(true);
        labfTip.text = DataManager.Instance.GetString(data.FstringID);

        Tran = GameObject.Find(data.Pos);
        if (Tran == null)
        {
            if(LOG.LogError)
                Debug.LogError("Guide:" + data.Index + "Not Find Path:" + data.Pos);
            EndHide();
            return;
        }

        if (data.Pos.IndexOf("FunctionBtnList") != -1)
        {
            if (Tran.GetComponent<TweenPosition>() != null)
                Tran.GetComponent<TweenPosition>().enabled = false;
            if (Tran.GetComponent<TweenScale>() != null)
                Tran.GetComponent<TweenScale>().enabled = false;
        }

        goodsIcon.spriteName = data.IconName;
        goodsIcon.gameObject.SetActive(true);

        // The old HelperCurve is removed immediately, so the lookup in DoFly_ does not find it
        // again within the same frame.
        if (goodsIcon.gameObject.GetComponent<HelperCurve>() != null)
            DestroyImmediate(goodsIcon.gameObject.GetComponent<HelperCurve>());

        TweenScale tweenScale = Helper.TryGetComponent<TweenScale>(goodsIcon.gameObject);
        tweenScale.enabled = false;

        goodsIcon.transform.localScale = Vector3.one;
        goodsIcon.transform.localPosition = new Vector3(0, 55, 0);

        // Unlike ShowNewFunction, the real button stays active here.
        Tran.SetActive(true);
        UIManager.Instance.SortFBtn();

        //复制
        functionObj = GameObject.Instantiate(Tran);
        functionObj.transform.parent = Tran.transform.parent;
        //重置位置大小
        functionObj.transform.localScale = Vector3.one;
        functionObj.transform.localPosition = Tran.transform.localPosition;
        functionObj.transform.parent = guide;

        flyPos = functionObj.transform.localPosition;

        functionObj.SetActive(false);

        // One click runs DoFly_ and then DoScale, so the icon travels to flyPos while shrinking
        // from 1 to 0 over one second.
        UIButton uibutton = Helper.TryGetComponent<UIButton>(goodsIcon.gameObject);
        EventDelegate ed2 = new EventDelegate(this,"DoFly_");
        uibutton.onClick.Clear();
        uibutton.onClick.Add(ed2);

        EventDelegate ed = new EventDelegate(this, "DoScale");
		uibutton.onClick.Add(ed);
        
    }

    //飞跃效果
    private void DoFly()
    {
        // Hides the panel, art, talk and tip; without a clone the guide advances at once,
        // otherwise HelperCurve flies the clone from the centre back to flyPos.
        function.SetActive(false);
        texNpc.gameObject.SetActive(false);
        if (uiTalk != null)
            uiTalk.Hide();
        labfTip.gameObject.SetActive(false);

        if (functionObj == null)
        {
            ShowNext();
            return;
        }

        // uiController is set to this window, and OnEnd below treats a finish on any object other
        // than goodsIcon as the end of this flight.
        FlyHelper = Helper.TryGetComponent<HelperCurve>(functionObj);
        FlyHelper.uiController = this;
        FlyHelper.StartPoint = Vector3.zero;
        FlyHelper.EndPoint = flyPos;
        FlyHelper.Speed = 2.5f;
        FlyHelper.axis = HelperCurve.AXIS.Z;
    }

    private void DoFly_()
    {
        function.SetActive(false);
        texNpc.gameObject.SetActive(false);
        if (uiTalk != null)
            uiTalk.Hide();
        labfTip.gameObject.SetActive(false);

        // Same flight setup as DoFly, applied to goodsIcon.
        FlyHelper = Helper.TryGetComponent<HelperCurve>(goodsIcon.gameObject);
        FlyHelper.uiController = this;
        FlyHelper.StartPoint = Vector3.zero;
        FlyHelper.EndPoint = flyPos;
        FlyHelper.Speed = 2.5f;
        FlyHelper.axis = HelperCurve.AXIS.Z;
    }

    private void DoScale()
    {
        TweenScale tweenScale = Helper.TryGetComponent<TweenScale>(goodsIcon.gameObject);
        // Configures a one-shot shrink from full size to zero over one second and restarts it from
        // the beginning.
        tweenScale.from = Vector3.one;
        tweenScale.to = Vector3.zero;
        tweenScale.duration = 1.0f;
        tweenScale.style = UITweener.Style.Once;

        tweenScale.ResetToBeginning();
        tweenScale.enabled = true;
    }

    public void DoScaleEnd()
    {
        // Plays the arrival effect at flyPos and advances 0.8 seconds later.
        iconFlyEffect.transform.localPosition = flyPos;
        iconFlyEffect.SetActive(true);
        StartCoroutine(WaitShowNext_());
    }

    IEnumerator WaitShowNext_()
    {
        yield return new WaitForSeconds(0.8f);
        ShowNext();
    }

    public override void OnEnd(string name)
    {
        // The goodsIcon flight is finished through DoScaleEnd instead, so it is ignored here.
        if (name.Equals(goodsIcon.gameObject.name)) return;

        FlyHelper = null;

        GameObject.Destroy(functionObj);
        functionObj = null;	
        Tran.SetActive(true);

        if (curData.TRBtnType == 2)
            UIManager.Instance.SortFBtn();
        ShowNext();
    }

    /// <summary>
    /// These four public methods have empty bodies; HideBottomTip is wired to skill presses and
    /// HideFlyTip is called from HideLastGuide.
    /// </summary>
    public void HideBottomTip()
    {
    }

    //尾句点击
    public void ClickTip()
    {
    }

    //飞顶部引导说明结束
    public void HideFlyTip()
    {
    }

    //跳过副本引导
    public void Skip()
    {
    }

    //显示下个引导  normal index config pos next parent quest
    public void ShowNext()
    {
        //先隐藏之前显示的（避免闪一下）
        HideLastGuide();
        // With no next id, the first queued guide index goes to UIManager.OnGuideIndex with false;
        // an empty queue ends the guide.
        if (nextid == 0)
        {
            if (DataManager.Instance.GuideQueue.Count > 0)
            {
                UIManager.Instance.OnGuideIndex(DataManager.Instance.GuideQueue[0],false);
            } 
            else
            {
                BeforeHide();
                Hide();
            }
            return;
        }

        //延时显示下一个引导（用户操作导致跳出可以显示的区域，例如背包左右半场切换）
        if (waitTime > 0.0f)
        {
            // Instead of showing the next step, the blocking background goes up at alpha 0.9 with
            // movement stopped, and WaitShowNext calls back once waitTime is below zero, when this
            // branch is skipped.
            bWaitShowNext = true;

            //防止等待显示导致鼠标点击地图
            ShowType(1, 1);

            return;
        }

        // An unknown next id leaves the overlay cleared but the window shown.
        GuideData data = DataManager.Instance.GetGuideData(nextid);
        if (data != null)
        {           
            // A step on another parent UI is shown now if that UI is open; otherwise
            // ShowGuide(int) is registered to run when it opens.
            if (data.parent != 0 && curparent != data.parent)
            {
                //目标界面已打开
                if (UIManager.Instance.UIisOpen((UI_ID_NAME)data.parent))
                {
                    ShowGuide(data);
                }
                //否则等待界面打开，需指定是界面创建的事件，且需要保证引导没有跳过
                else
                {
                    UIManager.Instance.AddOpenEvent_Other(data.parent, new OnUIOpenEventHandler(ShowGuide));
                }
            }                   
            else
            {
                ShowGuide(data);
            }

        }
    }

    //延时等待界面打开后显示引导
    private void ShowGuide(int ui_id)
    {
        // The ui id is ignored; nextid is read when the UI opens, not when the handler was
        // registered.
        GuideData data = DataManager.Instance.GetGuideData(nextid);
        ShowGuide(data);
    }

    //结束引导
    public void EndHide()
    {
        // Teardown errors are swallowed and logged only when LOG.LogError is set.
        try
        {
            HideLastGuide();
            BeforeHide();
            Hide();
        }
        catch (System.Exception ex)
        {
            if (LOG.LogError)
                Debug.LogError(ex);
        }
    }

    private void BeforeHide()
    {
        // Restores the UI hidden during the guide, then lets the player resume pathfinding.
        UIManager.Instance.showUIAfterGuide();

        //引导结束时，检查是否需要重新寻找下一条路
        if (PlayerManager.Instance.MainPlayer != null)
            PlayerManager.Instance.MainPlayer.FindNextWay();
    }

    //隐藏引导
    public override void Hide()
    {
		// Must run before HideLastGuide clears curData; through EndHide, curData is already null
		// here, so only a direct Hide hands the step to SetGuide_.
		if (MyScriptController.startScript && curData != null)
		{
			UIManager.Instance.SetGuide_(curData);
		}
		
        HideLastGuide();
        UIGuide.bShowGuide = false;
        base.Hide();
    }

    //隐藏当前引导
    public void HideLastGuide()
    {
        // Central teardown, run at the start of every ShowGuide and ShowNext; it destroys clones,
        // hides every overlay piece, and clears curData and the wait flag.
        if (instan != null)
            GameObject.Destroy(instan.gameObject);
        Tran = null;
		// The finger may sit under the clone or the real element; moving it back before the
		// deferred destroy of instan keeps the finger alive.
		finger.transform.parent = transform;
        if (functionObj != null)
            GameObject.Destroy(functionObj);
        curData = null;

        iconFlyEffect.SetActive(false);

        labfTip.gameObject.SetActive(false);

        TweenPosition pos = finger.transform.GetComponent<TweenPosition>();
        if (pos != null)
            pos.enabled = false;

        finger.SetActive(false);
        finger_Slow.SetActive(false);
        bg.gameObject.SetActive(false);
        if (uiTalk != null)
            uiTalk.Hide();
        texNpc.gameObject.SetActive(false);
        labfTip.gameObject.SetActive(false);

        function.SetActive(false);
        commonIcon.spriteName = string.Empty;
        goodsIcon.gameObject.SetActive(false);


        // The talk bubble is handed this window's transform as its anchor for the next step.
        if (uiTalk != null)
            uiTalk.SetTran(transform);
        finger_touch.transform.parent = transform;
        finger_touch.transform.gameObject.SetActive(false);

        HideFlyTip();

        bWaitShowNext = false;
    }

    //刷新引导
    private void FixedUpdate()
    {
        // Drives the delayed ShowNext countdown on fixed ticks.
        WaitShowNext();
    }

    //技能拖拽
    void ShowSkillDrag(string pos)
    {
        // Prepares a drag of the skill clone: it hides its labels, checks the drop on drag end,
        // and clones the target at pos beside instan with its collider off, so the finger can loop
        // between the two.
        startPos = instan.localPosition;
        instan.FindChild("Lab_Name").gameObject.SetActive(false);
        instan.FindChild("Lab_LV").gameObject.SetActive(false);

        UIEventTrigger trigger = Helper.TryGetComponent<UIEventTrigger>(instan.gameObject);
        EventDelegate ed = new EventDelegate(this, "SetSkillPos");
        ed = new EventDelegate(this, "CheckEndPos");
        trigger.onDragEnd.Add(ed);

        // Without a target object, endPos and clone keep their earlier values.
        GameObject clo = GameObject.Find(pos);
        if (clo != null)
        {
            clone = GameObject.Instantiate(clo).transform;
            clone.parent = clo.transform.parent;
            clone.localPosition = clo.transform.localPosition;
            clone.localScale = Vector3.one;
            clone.parent = instan.transform.parent;
            endPos = clone.localPosition;
            BoxCollider collider = Helper.TryGetComponent<BoxCollider>(clone.gameObject);
            collider.enabled = false;
        }

        SetFingerMove();
    }

    public void SetFingerMove()
    {
        // Stops the finger's inner tween and loops the finger itself from startPos to endPos every
        // 1.5 seconds.
        TweenPosition pos1 = finger.transform.FindChild("zhimu").GetComponent<TweenPosition>();
        pos1.enabled = false;
        TweenPosition pos = Helper.TryGetComponent<TweenPosition>(finger);
        pos.from = startPos;
        pos.to = endPos;
        pos.duration = 1.5f;
        pos.style = UITweener.Style.Loop;

        pos.ResetToBeginning();
        pos.enabled = true;
    }

    public void CheckEndPos()
    {
        // Only x and y count: with endPos (100,0), a drop at (120,10) is about 22.4 away and is
        // accepted, while (140,0) is 40 away and snaps back to startPos; accepting binds the skill
        // through SendSetKey and advances.
        Vector2 endPos_ = new Vector2(endPos.x, endPos.y);
        Vector3 curPos = instan.localPosition;
        float dis = Vector2.Distance(new Vector2(curPos.x, instan.localPosition.y), endPos_);
        if (dis > 30f)
        {
            instan.localPosition = startPos;
        }
        else
        {
            PlayerManager.SendSetKey(0, (uint)skillID);
            ShowNext();
            Destroy(finger.GetComponent<TweenPosition>());
            Destroy(clone.gameObject);
        }
        TweenPosition pos = finger.transform.FindChild("zhimu").GetComponent<TweenPosition>();
        pos.enabled = true;
    }

    private void AddStone()
    {
        // Appends every packet item whose data has a non-zero StoneType, then sorts by Compare.
        for (int i = 0; i < PlayerManager.Instance.MainPlayer.PackegGoods.Count; i++)
        {
            string GoodsName = PlayerManager.Instance.MainPlayer.PackegGoods[i].OrgName;
            GoodsData Data = GoodsManager.Instance.GetGoods(GoodsName);
            if (Data != null)
            {
                if (Data.StoneType != 0)
                    stoneList.Add(PlayerManager.Instance.MainPlayer.PackegGoods[i]);
            }
        }
        stoneList.Sort(Compare);
    }

    private int Compare(Goods a, Goods b)
    {
        // Higher GoodLevel sorts first, and at equal level the lower StoneType sorts first; level
        // 3 versus 2 returns -1, placing a first.
        GoodsData aGetGoodsData = GoodsManager.Instance.GetGoods(a.OrgName);
        GoodsData bGetGoodsData = GoodsManager.Instance.GetGoods(b.OrgName);
        if (aGetGoodsData.GoodLevel > bGetGoodsData.GoodLevel)
        {
            return -1;
        }
        else if (aGetGoodsData.GoodLevel == bGetGoodsData.GoodLevel)
        {
            if (aGetGoodsData.StoneType < bGetGoodsData.StoneType)
            {
                return -1;
            }
        }
        return 1;
    }

    private void ShowTouchFiger(Transform trans)
    {
        // Each child of the clone must carry a UISprite; all are dimmed to half alpha and the
        // touch finger replaces the normal one.
        for (int i = 0; i < instan.childCount; i++)
        {
            instan.GetChild(i).transform.GetComponent<UISprite>().alpha = 0.5f;
        }
        finger_touch.transform.localPosition = instan.localPosition;
        finger_touch.SetActive(true);
        finger.SetActive(false);

        // The clone then advances the chain itself through UIGuideClick with type 2.
        UIGuideClick click = instan.gameObject.AddComponent<UIGuideClick>();
        int type = 2;
        click.SetGuide(this.nextid,type);
    }

    private int RefineCompare(Goods a, Goods b)
    {
        // Higher LevelLimit sorts first, and at equal LevelLimit the higher Quality sorts first.
        GoodsData aGetGoodsData = GoodsManager.Instance.GetGoods(a.OrgName);
        GoodsData bGetGoodsData = GoodsManager.Instance.GetGoods(b.OrgName);
        if (aGetGoodsData.LevelLimit > bGetGoodsData.LevelLimit)
        {
            return -1;
        }
        else if (aGetGoodsData.LevelLimit == bGetGoodsData.LevelLimit)
        {
            if (aGetGoodsData.Quality > bGetGoodsData.Quality)
            {
                return -1;
            }
        }
        return 1;
    }

    //显示延迟引导
    void WaitShowNext()
    {
        // Counts down only while ShowNext has armed the wait; HideLastGuide disarms it.
        if (bWaitShowNext)
        {
            waitTime -= Time.deltaTime;

             if(waitTime < 0.0f)
                 ShowNext();
        }
    }
}
