/*
 * Builds the battleground lobby window: four map buttons filled from the battle config, a detail
 * panel for the selected map, and a match button that asks the server to start matchmaking. Show
 * labels the buttons, renames each one "Room_" plus its map ID, and picks the first map whose
 * schedule check returns 2, or else the first map. SetData fills the panel and sets curMapID,
 * canMatchTime and canMatchNum. _OnClick, SendMatchMsg and OnEvent then read those fields.
 * CheckBtn moves the shared checkmark using the name-to-transform map built in Show.
 */
using System.Collections.Generic;

using UnityEngine;

public class UIBattle : UIWindow
{
    /// <summary>
    /// Set on the first Init call so the child lookups and icon setup run only once per window
    /// instance.
    /// </summary>
    bool bInit = false;

    UILabel labEnterCount;
    UILabel labLv;
    UILabel labPNum;
    UILabel labRule;
    UILabel labDes;
    UILabel labGongXun;

    UILabel lab_exploit1;
    UILabel lab_exploit2;
    UILabel lab_exp1;
    UILabel lab_exp2;
    UILabel lab_gold1;
    UILabel lab_gold2;

    UISprite sprBtn;

    UITexture texture;
    GameObject check;

    /// <summary>
    /// Fixed four button slots. The layout has exactly Btn_1 to Btn_4, and Show never uses an index
    /// above 3.
    /// </summary>
    GameObject[] btnList = new GameObject[4];
    /// <summary>
    /// Maps each button's "Room_" name to its transform, so CheckBtn can place the checkmark from a
    /// click name alone.
    /// </summary>
    Dictionary<string, Transform> BtnList = new Dictionary<string, Transform>();


    /// <summary>
    /// Map shown by the last SetData call. SendMatchMsg sends this ID, so a map must be selected
    /// before matching.
    /// </summary>
    int curMapID;
    /// <summary>
    /// Both flags are recomputed on every SetData call and gate the match button in _OnClick.
    /// </summary>
    bool canMatchTime = false;
    bool canMatchNum = false;
    void Init()
    {
        if (bInit == true)
        {
            return;
        }

        bInit = true;

        labEnterCount = transform.FindChild("Function/Lab_EnterNum").GetComponent<UILabel>();
        labLv = transform.FindChild("Function/Lab_Lvl").GetComponent<UILabel>();
        labPNum = transform.FindChild("Function/Lab_pNum").GetComponent<UILabel>();
        labRule = transform.FindChild("Function/Lab_Rule").GetComponent<UILabel>();
        labDes = transform.FindChild("Function/Lab_Des").GetComponent<UILabel>();
        texture = transform.FindChild("Function/Texture").GetComponent<UITexture>();
        labGongXun = transform.FindChild("Bottom/Lab_GongXun").GetComponent<UILabel>();


        lab_exploit1 = transform.FindChild("Reward/Lab_1").GetComponent<UILabel>();
        lab_exploit2 = transform.FindChild("Reward/Lab_1_").GetComponent<UILabel>();
        lab_exp1 = transform.FindChild("Reward/Lab_2").GetComponent<UILabel>();
        lab_exp2 = transform.FindChild("Reward/Lab_2_").GetComponent<UILabel>();
        lab_gold1 = transform.FindChild("Reward/Lab_3").GetComponent<UILabel>();
        lab_gold2 = transform.FindChild("Reward/Lab_3_").GetComponent<UILabel>();
        sprBtn = transform.FindChild("Bottom/Btn_Match/Background").GetComponent<UISprite>();
        check = transform.FindChild("Btn_List/Checkmark").gameObject;
        for (int i = 0; i < 4; ++i)
        {
            btnList[i] = transform.FindChild("Btn_List/Btn_" + (i + 1)).gameObject;
        }

        //小图标和大图标统一设置一下

       transform.FindChild("Reward/Icon_1").GetComponent<UISprite>().spriteName = GameCurrency.GetCurrencyIcon(GameCurrency.EGameCurrency.EGC_EXP);
       transform.FindChild("Reward/Icon_1_").GetComponent<UISprite>().spriteName = GameCurrency.GetCurrencyIcon(GameCurrency.EGameCurrency.EGC_EXP);


       transform.FindChild("Bottom/icon").GetComponent<UISprite>().spriteName = GameCurrency.GetCurrencyIcon(GameCurrency.EGameCurrency.EGC_EXP);

       transform.FindChild("Reward/Icon_2").GetComponent<UISprite>().spriteName = GameCurrency.GetCurrencyIcon(GameCurrency.EGameCurrency.EGC_GOLD);
       transform.FindChild("Reward/Icon_2_").GetComponent<UISprite>().spriteName = GameCurrency.GetCurrencyIcon(GameCurrency.EGameCurrency.EGC_GOLD);
       transform.FindChild("Reward/Icon_3").GetComponent<UISprite>().spriteName = GameCurrency.GetCurrencyIcon(GameCurrency.EGameCurrency.EGC_GOLD);
       transform.FindChild("Reward/Icon_3_").GetComponent<UISprite>().spriteName = GameCurrency.GetCurrencyIcon(GameCurrency.EGameCurrency.EGC_GOLD);
    }

    public override void Show()
    {
        Init();

        //根据地图列表显示地图按钮
        BtnList.Clear();
        BattleConfig btconfig = UnitySingleton<DataManager>.Instance.battleConfig;
        for (int i = 0; i < btconfig.list.Count; ++i)
        {
            // Config entries past the fourth are skipped here, and the schedule loop below skips
            // them too.
            if (i < 4)
            {
                BattleInfo _binfo = btconfig.list[i];
                // A slot is visible only when its entry's bOpen is 0.
                btnList[i].SetActive(_binfo.bOpen == 0);
                // The map ID is encoded in the object name, e.g. mapid 12 gives "Room_12".
                // _OnClick parses it back, so the click handler and this name format must match.
                btnList[i].name = "Room_" + _binfo.mapid;
                btnList[i].transform.FindChild("_Lab").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(_binfo.NameStringID);
                // Two entries with the same mapid would share a name. Only the first is stored, so
                // the Add does not throw.
                if (!BtnList.ContainsKey(btnList[i].name))
                {
                    BtnList.Add(btnList[i].name, btnList[i].transform);
                }
                _binfo = null;
            }
        }
        // Hides slots with no config entry. With 2 entries, slots 2 and 3 are hidden.
        for (int i = btconfig.list.Count; i < 4; ++i)
        {
            btnList[i].SetActive(false);
        }

        labGongXun.text = GameCurrency.GetCurrency(EMoneyList.EML_EXPLOIT).ToString();

        //根据服务器信息显示每日开放时间 
        for (int i = 0; i < btconfig.list.Count && i < 4; ++i)
        {
            // Selects the first listed map whose schedule check returns 2, the same value SetData
            // treats as matchable, and moves the checkmark to it.
            if (Helper.BInTime(btconfig.list[i].time, btconfig.list[i].lasttime) == 2)
            {
                SetData(btconfig.list[i]);
                CheckBtn(btnList[i].name);
                btconfig = null;
                return;
            }
        }

        // No map is in its time window, so the first entry is shown. CheckBtn still targets slot 0
        // even when the list is empty.
        if (btconfig.list.Count > 0)
            SetData(btconfig.list[0]);
        CheckBtn(btnList[0].name);
        btconfig = null;
        base.Show();
    }

    void SetData(BattleInfo info)
    {
        if (info == null)
        {
            return;
        }
        // The map picture loads asynchronously and SetTexture assigns it when the load completes.
        // The text labels below are filled at once.
        StartCoroutine(AssetBundleManager.loader.LoadTexture(info.Texture, SetTexture));
        curMapID = info.mapid;
        labLv.text = info.levellimit.ToString();
        // Shows the uses so far, read from the player's script variable, over the limit, e.g.
        // "1/3".
        labEnterCount.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(info.scriptvar) + "/" + info.countlimit;
        // The player count is split evenly between two sides, e.g. number 10 gives "5V5". An odd
        // count loses one player to integer division.
        labPNum.text = (info.number / 2) + "V" + (info.number / 2);
        labRule.text = UnitySingleton<DataManager>.Instance.GetString(info.ruleStringID);
        labDes.text = UnitySingleton<DataManager>.Instance.GetString(info.DesStringID);


        int _playLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;

        // If no exploit reward exists for this level, the two exploit labels keep whatever text
        // they had before.
        if (UnitySingleton<DataManager>.Instance.GetBattleExpolitReward(_playLv) != null)
        {
             lab_exploit1.text = UnitySingleton<DataManager>.Instance.GetBattleExpolitReward(_playLv).winReward.ToString();
             lab_exploit2.text = UnitySingleton<DataManager>.Instance.GetBattleExpolitReward(_playLv).loseReward.ToString();
        }

        BattleReward br = UnitySingleton<DataManager>.Instance.battleConfig.reward;


        // Each reward is level to the power P, times F, plus A, truncated to int. For level 10, P
        // 2, F 0.5, A 100: 100 × 0.5 + 100 = 150.
        lab_exp1.text = string.Empty + (int)(Mathf.Pow(_playLv, br.ExpP_W) * br.ExpF_W + br.ExpA_W);
        lab_exp2.text = string.Empty + (int)(Mathf.Pow(_playLv, br.ExpP_L) * br.ExpF_L + br.ExpA_L);
        lab_gold1.text = string.Empty + (int)(Mathf.Pow(_playLv, br.goldP_W) * br.goldF_W + br.goldA_W);
        lab_gold2.text = string.Empty + (int)(Mathf.Pow(_playLv, br.goldP_L) * br.goldF_L + br.goldA_L);

        // Matching needs the schedule check to return 2 and the use count to be under countlimit.
        // Only the time condition greys out the button.
        canMatchTime = Helper.BInTime(info.time, info.lasttime) == 2;
        canMatchNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(info.scriptvar) < info.countlimit;
        sprBtn.color = !canMatchTime ? Color.gray : Color.white;
    }

    void CheckBtn(string name)
    {
        // Unknown names are ignored, so the checkmark stays where it was.
        if (BtnList.ContainsKey(name))
        {
            check.transform.localPosition = BtnList[name].localPosition;
        }
    }

    public void SetTexture(AssetBundleLoadAssetOperation request)
    {
        Texture wormHoleTexture = request.GetAsset<Texture>();
        texture.mainTexture = wormHoleTexture;
    }
  
    public void _OnClick(string name)
    {
        // A map button click, e.g. "Room_12", becomes 12 and reloads the panel for that map. A
        // name that has "Room_" but no valid number makes int.Parse throw.
        if (name.IndexOf("Room_") != -1)
        {
            int mapID = int.Parse(name.Replace("Room_", string.Empty));
            SetData(UnitySingleton<DataManager>.Instance.GetBattleInfoByMapID(mapID));
            CheckBtn(name);
            return;
        }
        switch (name)
        {
            case "Btn_Match":
                // Outside the time window the click does nothing. The button is already grey from
                // SetData.
                if (canMatchTime)
                {
                    if (canMatchNum)
                    {
                        // A match already in progress blocks a new request and shows message
                        // 170150 instead.
                        if (UnitySingleton<DataManager>.Instance.matchState != MatchState.MatchState_Free)
                        {

                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 170150);
                        }else                       
                        SendMatchMsg();
                    }
                    else
                    {
                        // When the use limit is reached, a confirmation tip is shown. If the
                        // player presses OK, OnEvent still sends the match request.
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, UnitySingleton<DataManager>.Instance.GetString(150772), MessageDisposType.MatchBattle, OnEvent);
                    }
                }
                break;
            case "Btn_Shop":
                // Records this window and the role main window with the UI manager, then opens
                // role main on the UIMedel tab and hides this window.
                UIManager.SetUIReOpenData(UI_ID_NAME.UIBattle, UI_ID_NAME.UIRoleMain);
                UIRoleMainCtrl.OpenUIOnShow = EMainUIType.UIMedel;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRoleMain);
                Hide();
                break;
            case "Btn_Help":
                UnitySingleton<UIManager>.Instance.ShowHelp(150480, 100242, NGUIText.Alignment.Left);
                break;
        }
    }
    /// <summary>
    /// Callback for the over-limit confirmation. Only an OK on the MatchBattle tip sends a request.
    /// Other buttons and tip types do nothing.
    /// </summary>
    void OnEvent(MessageDisposType mType, bool bCheck, EBtnType Event)
    {
        switch (mType)
        {
            case MessageDisposType.MatchBattle:
                if (Event == EBtnType.OK)
                {
                    SendMatchMsg();
                }
                break;
        }
    }
    void SendMatchMsg()
    {
        MSGC2S_BATTLE_BEGINMATCH msg = new MSGC2S_BATTLE_BEGINMATCH();
        // Asks the server to start matching for the map from the last SetData call.
        msg.mapid = curMapID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public override void Hide()
    {
        base.Hide();
    }
}
