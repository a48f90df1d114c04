/*
 * Show reads the room config's JLLC list, lets InitData build or reuse one button per entry, then
 * picks the entry to open: the one in wanShowLCID, else GetBestJLLCLv, else the first. ShowInfo
 * fills the detail panel and sets curInfo and unlock, and CheckedBtn moves the check marker under
 * that entry's button. Button clicks come back through _OnClick by button name. EnterRoom reads
 * the curInfo and unlock that ShowInfo last set, so it acts on whichever entry was last displayed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Dragon-nest dungeon picker (精灵来采, the JLLC entries of the room config). It shows one button per
/// entry, the chosen entry's level and score needs, picture, description and drops, and sends the
/// enter request for its room.
/// </summary>
public class UIJLLC : UIWindow
{
    /// <summary>
    /// Entry id to select on the next Show; 0 selects the best entry the player qualifies for. It is
    /// cleared once used.
    /// </summary>
    public static int wanShowLCID = 0;

    /// <summary>
    /// Both InitUI and Show call Init, so this flag makes the child lookups run only once whichever
    /// comes first.
    /// </summary>
    private bool bInit = false;
    UIGrid grid;
    GameObject obj_btn;
    Transform checkBtn;
    UILabel lab_Name;
    UILabel lab_Lvl;
    UILabel lab_Score;
    UILabel lab_Dist;
    UITexture texture;
    GameObject goodsList;
    UIGrid goodsGrid;
    /// <summary>
    /// Eight slots match the children Item_Goods1..8; ShowInfo fills as many as the entry has drops
    /// and empties the rest, so drops beyond the eighth are not shown.
    /// </summary>
    Item_Good[] item_goods = new Item_Good[8];

    /// <summary>
    /// Buttons are pooled: the list only grows, and InitData hides any not needed for the current
    /// entries.
    /// </summary>
    List<GameObject> showList = new List<GameObject>();
    /// <summary>
    /// Keyed by button name ("ItemJLLC_id") so CheckedBtn can find an entry's button from the same
    /// name _OnClick receives.
    /// </summary>
    Dictionary<string, Transform> btnList = new Dictionary<string, Transform>();
    /// <summary>
    /// Set together by ShowInfo; unlock holds the level and score check as it stood then and is not
    /// checked again in EnterRoom.
    /// </summary>
    JLLCInfo curInfo;
    bool unlock;

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        grid = transform.FindChild("Panel/Grid").GetComponent<UIGrid>();
        obj_btn = transform.FindChild("Btn_room").gameObject;
        checkBtn = transform.FindChild("Checkmark");
        lab_Name = transform.FindChild("Function/Lab_Name").GetComponent<UILabel>();
        lab_Lvl = transform.FindChild("Function/Lab_Lvl").GetComponent<UILabel>();
        lab_Score = transform.FindChild("Function/Lab_Score").GetComponent<UILabel>();
        lab_Dist = transform.FindChild("Function/Lab_Dist").GetComponent<UILabel>();
        texture = transform.FindChild("Function/Texture").GetComponent<UITexture>();
        goodsList = transform.FindChild("Function/GoodsList").gameObject;
        goodsGrid = goodsList.GetComponent<UIGrid>();
        for (int i = 0; i < 8; i++)
        {
            item_goods[i] = goodsList.transform.FindChild("Item_Goods" + (i + 1)).GetComponent<Item_Good>();
        }
    }

    public override void InitUI()
    {
        Init();
        base.InitUI();
    }

    public override void Show()
    {
        base.Show();
        Init();
        List<JLLCInfo> infos = UnitySingleton<DataManager>.Instance.roomConfig.jllcList;
        InitData(infos);

        int showID = wanShowLCID > 0 ? wanShowLCID : UnitySingleton<DataManager>.Instance.GetBestJLLCLv();
        // Cleared right away so a later plain open goes back to the best entry.
        wanShowLCID = 0;
        // An id that matches no entry falls back to the first one.
        JLLCInfo info = showID > 0 ? UnitySingleton<DataManager>.Instance.GetJLLCInfo(showID) : null;
        // This also covers showID 0; with an empty list nothing is selected and the detail panel
        // keeps what it showed before.
        if (info == null && infos.Count > 0)
        {
            info = infos[0];
        }
        if (info != null)
        {
            ShowInfo(info);
            CheckedBtn("ItemJLLC_" + info.id);
        }
    }

    /// <summary>
    /// One button per entry, named "ItemJLLC_id"; the level line is red while the player is below it.
    /// </summary>
    void InitData(List<JLLCInfo> infos)
    {
        int myLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        for (int i = 0; i < infos.Count; i++)
        {
            if (showList.Count <= i)
            {
                GameObject newIcon = GameObject.Instantiate(obj_btn);
                newIcon.transform.parent = grid.transform;
                newIcon.transform.localPosition = Vector3.zero;
                newIcon.transform.localScale = Vector3.one;
                showList.Add(newIcon);
            }
            // Example: LevelLimit 50 with the player at level 48 shows the level line red, and
            // white from level 50.
            showList[i].transform.FindChild("Label_Name").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(infos[i].NameID) + "\n" +
                MyColor.GetColor(Helper.SupremeLvDaiLv((uint)infos[i].LevelLimit), myLv >= infos[i].LevelLimit ? EMyColor.White : EMyColor.Red);
            showList[i].name = "ItemJLLC_" + infos[i].id;
            showList[i].SetActive(true);
            // Assigning through the indexer replaces an existing key on a reopen instead of
            // throwing.
            btnList[showList[i].name] = showList[i].transform;
        }
        for (int i = infos.Count; i < showList.Count; i++)
        {
            showList[i].SetActive(false);
        }
        grid.repositionNow = true;
    }

    /// <summary>
    /// An entry is open when the player reaches its level and, if it names a score entry, that
    /// entry's score script value reaches NeedLCScore.
    /// </summary>
    void ShowInfo(JLLCInfo info)
    {
        curInfo = info;
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        bool lvOK = player.byLevel >= info.LevelLimit;
        bool scoreOK = true;
        lab_Name.text = UnitySingleton<DataManager>.Instance.GetString(info.NameID);
        lab_Lvl.text = MyColor.GetColor(Helper.SupremeLvDaiLv((uint)info.LevelLimit), lvOK ? EMyColor.Green : EMyColor.Red);
        if (info.NeedLCSID > 0)
        {
            string script = UnitySingleton<DataManager>.Instance.GetJLLCScoreInfo(info.NeedLCSID);
            // A score entry with no script counts as score 0. Example: score 120 against
            // NeedLCScore 150 shows "120/150" in red and scoreOK is false.
            int score = string.IsNullOrEmpty(script) ? 0 : player.GetIntData(script);
            scoreOK = score >= info.NeedLCScore;
            lab_Score.text = MyColor.GetColor(score + "/" + info.NeedLCScore, scoreOK ? EMyColor.Green : EMyColor.Red);
        }
        else
        {
            lab_Score.text = string.Empty;
        }
        // Both checks must pass; a locked entry still shows its details, with the picture tinted
        // gray.
        unlock = lvOK && scoreOK;
        lab_Dist.text = UnitySingleton<DataManager>.Instance.GetString(info.DescIndex);
        texture.color = unlock ? Color.white : Color.gray;
        if (!string.IsNullOrEmpty(info.Texture))
        {
            // The picture arrives asynchronously through SetTexture; an entry with no Texture
            // leaves the previous picture in place.
            StartCoroutine(AssetBundleManager.loader.LoadTexture(info.Texture, SetTexture));
        }

        for (int i = 0; i < item_goods.Length; i++)
        {
            if (i < info.goodsList.Count)
            {
                item_goods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info.goodsList[i].index), info.goodsList[i].num);
            }
            else
            {
                item_goods[i].ShowEmpty(null);
            }
        }
        goodsGrid.repositionNow = true;
    }

    public void SetTexture(AssetBundleLoadAssetOperation request)
    {
        texture.mainTexture = request.GetAsset<Texture>();
    }

    /// <summary>
    /// An unknown name leaves the marker where it was.
    /// </summary>
    void CheckedBtn(string name)
    {
        if (btnList.ContainsKey(name))
        {
            checkBtn.gameObject.SetActive(false);
            // Parenting the marker to the button, 3 units to its right, keeps it on the button
            // when the grid repositions.
            checkBtn.parent = btnList[name];
            checkBtn.localPosition = new Vector3(3, 0, 0);
            checkBtn.localScale = Vector3.one;
            checkBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Sends the enter request for the chosen entry's room, then closes.
    /// </summary>
    public void EnterRoom()
    {
        if (curInfo == null)
        {
            return;
        }
        if (!unlock)
        {
            // A locked entry only shows tip 531035; no request is sent and the window stays open.
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531035));
            return;
        }
        MSGC2S_COPYROOM_ENTER msg = new MSGC2S_COPYROOM_ENTER();
        msg.index = curInfo.RoomIndex;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        ClearReOpenInfo();
        Hide();
    }

    public void _OnClick(string name)
    {
        if (name.StartsWith("ItemJLLC_"))
        {
            int id = 0;
            // A suffix that fails to parse leaves id 0; if no entry is found, the panel and marker
            // stay unchanged.
            int.TryParse(name.Replace("ItemJLLC_", string.Empty), out id);
            JLLCInfo info = UnitySingleton<DataManager>.Instance.GetJLLCInfo(id);
            if (info != null)
            {
                ShowInfo(info);
                CheckedBtn(name);
            }
            // Returning here keeps entry buttons out of the switch below.
            return;
        }
        switch (name)
        {
            case "Btn_Enter":
                EnterRoom();
                break;
        }
    }

    /// <summary>
    /// A jump link's SpecialType is the entry id to select.
    /// </summary>
    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        // Only stored here; the next Show reads it and clears it.
        wanShowLCID = gwInfo.SpecialType;
    }
}
