/*
 * Drives the server selection screen through a horizontal row of zones, a vertical column of
 * ten-server groups for the chosen zone, and a grid of single servers. ShowServer builds the zone
 * row with -2 (servers with users) and -1 (recommended) ahead of the real zone keys, then selects
 * -2. Picking a real zone splits its servers into groups and selects group 0, which fills the
 * grid. Both scrolling lists reuse fixed item sets through UIMyWrapContent callbacks, while the
 * grid grows a pool of template copies. Clicks store the choice in LoginInfo, and EnterServer
 * sends that choice.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIServerList : MonoBehaviour
{
    #region big UI
    /// <summary>
    /// Number of pooled zone items; the wrap content reuses these six for any number of zones.
    /// </summary>
    private const int MaxBigItemNum = 6;

    //滚动相关
    private bool bInit = false;
    /// <summary>
    /// Selected zone key, or -2 or -1 for the two pseudo-zones.
    /// </summary>
    private int curMaxServer;
    private UIScrollView panebiglView;
    private UIPanel uiBigPanel;
    private UIMyWrapContent mybigWrap;
    private SpringPanel springBigP;
    /// <summary>
    /// Zone keys shown in the row, including both pseudo-zones; rebuilt by SetBigServerInfo.
    /// </summary>
    private List<int> showBigList = new List<int>();

    private Item_MaxServer_N[] maxServeritems = new Item_MaxServer_N[MaxBigItemNum];
    #endregion

    #region min UI
    private const int MaxSItemNum = 7;
    /// <summary>
    /// Servers per group in the vertical list.
    /// </summary>
    private const int OneMaxServerNum = 10;
    //滚动相关
    private UIScrollView panelSmalllView;
    private UIPanel uiSamllPanel;
    private UIMyWrapContent mySmallWrap;
    private SpringPanel springSmallP;
    /// <summary>
    /// Group indexes 0 to n-1 for the selected zone.
    /// </summary>
    private List<int> nowAllSmallList = new List<int>();
    /// <summary>
    /// Index of the selected group; items receive it so they can mark themselves checked.
    /// </summary>
    private int nowSelectSmallZone;
    /// <summary>
    /// Servers of the selected real zone; null while a pseudo-zone is selected, which leaves the
    /// group list empty.
    /// </summary>
    private List<ServerInfo> showSmallList = new List<ServerInfo>();
    /// <summary>
    /// Group count for the selected zone, computed in SetSmallServerInfo.
    /// </summary>
    private int maxBigServerNum = 0;
    private Item_MaxServer_Min[] maxSmallServeritems = new Item_MaxServer_Min[MaxSItemNum];
    #endregion

    #region min Server
    private Item_MinServer itemBase;
    private List<ServerInfo> myServer = new List<ServerInfo>();
    /// <summary>
    /// Filled on the first ShowRecommendServer call and reused on later calls.
    /// </summary>
    private List<ServerInfo> recommendServer = new List<ServerInfo>();
    private UIPanel panelServer;
    private UIGrid gridServer;
    private int curMinServer;
    /// <summary>
    /// Pool of grid items; it only grows, and unused entries are hidden.
    /// </summary>
    private List<Item_MinServer> ItemServerList = new List<Item_MinServer>();
    #endregion



    #region big

    /// <summary>
    /// 加载大区相关物体
    /// </summary>
    private void Init()
    {
        // Runs once, so every component is looked up before any list is filled.
        if (bInit)
        {
            return;
        }
        bInit = true;
        InitBigComponent();
        InitMServerComponent();
        InitSmallComponent();
    }

    /// <summary>
    /// 显示服务器列表
    /// </summary>
    public void ShowServer()
    {
        Init();
        if (LoginInfo.CheckLastServer() != null)
        {
            transform.FindChild("Item_LastServer/Label").GetComponent<UILabel>().text = 
                LoginInfo.CheckLastServer().szName;
            transform.FindChild("Item_LastServer/sprState").GetComponent<UISprite>().spriteName =
                Helper.GetServerStateSprite(LoginInfo.CheckLastServer().state);
        }
        SetBigServerInfo();
        ShowMaxServerUIListData(0);
        gameObject.SetActive(true);
        // Selecting -2 fills the grid with the servers that have users as soon as the screen
        // opens.
        _ClickMaxServer(-2);
    }

    /// <summary>
    /// 获取玩家玩过的服务器列表
    /// </summary>
    public void ShowMyServer()
    {
        // Each list switch re-selects the last server in LoginInfo, so the choice falls back to it
        // until another server is clicked.
        ServerInfo lastInfo = LoginInfo.CheckLastServer();
        if (lastInfo != null)
        {
            LoginInfo.SetChoseServerInfo(lastInfo.zoneid, lastInfo.state, lastInfo.gametype, lastInfo.szName);
        }
        lastInfo = null;
        myServer.Clear();
        // Collects servers from every zone whose userNum is above zero.
        foreach (int cur in LoginInfo.ServerList.Keys)
        {
            for (int i = 0; i < LoginInfo.ServerList[cur].Count; i++)
            {
                if (LoginInfo.ServerList[cur][i].userNum > 0)
                {
                    myServer.Add(LoginInfo.ServerList[cur][i]);
                }
            }
        }
        SetMinServer(myServer);
    }

    /// <summary>
    /// 显示推荐服务器
    /// </summary>
    public void ShowRecommendServer()
    {
        ServerInfo lastInfo = LoginInfo.CheckLastServer();
        if (lastInfo != null)
        {
            LoginInfo.SetChoseServerInfo(lastInfo.zoneid, lastInfo.state, lastInfo.gametype, lastInfo.szName);
        }
        lastInfo = null;
        if (recommendServer.Count != 0)
        {
            SetMinServer(recommendServer);
            return;
        }
        foreach (int cur in LoginInfo.ServerList.Keys)
        {
            for (int i = 0; i < LoginInfo.ServerList[cur].Count; i++)
            {
                // Servers with a mark of 2 are gathered as recommended.
                if (LoginInfo.ServerList[cur][i].mark == 2)
                {
                    recommendServer.Add(LoginInfo.ServerList[cur][i]);
                }
            }
        }
        SetMinServer(recommendServer);
    }

    /// <summary>
    /// 初始化大区控件
    /// </summary>
    private void InitBigComponent()
    {
        panebiglView = transform.FindChild("Panel_MaxServer").GetComponent<UIScrollView>();
        uiBigPanel = panebiglView.GetComponent<UIPanel>();
        mybigWrap = panebiglView.GetComponent<UIMyWrapContent>();
        springBigP = mybigWrap.GetComponent<SpringPanel>();
        for (int i = 0; i < MaxBigItemNum; i++)
        {
            maxServeritems[i] = mybigWrap.transform.FindChild("Item_MaxServer_" + (i + 1)).GetComponent<Item_MaxServer_N>();
        }
        mybigWrap.onInitializeItem = OnInitializeMaxServerItem;
    }

    /// <summary>
    /// 设置大区服务器信息
    /// </summary>
    private void SetBigServerInfo()
    {
        showBigList.Clear();
        showBigList.Add(-2);   //-2为我玩过的服务器
        showBigList.Add(-1);   //-1为推荐服务器
        foreach (int curZoneIndex in LoginInfo.ServerList.Keys)
        {
            showBigList.Add(curZoneIndex);
        }
        // Sorting puts the pseudo-zones ahead of larger keys; e.g. keys {3, 1} give -2, -1, 1, 3.
        showBigList.Sort();
    }

    /// <summary>
    /// 显示大区UIList数据
    /// </summary>
    /// <param name="showItemPos"></param>
    private void ShowMaxServerUIListData(int showItemPos)
    {
        mybigWrap.minIndex = 0;
        // The wrap's index range covers every entry, from 0 to Count-1.
        mybigWrap.maxIndex = showBigList.Count - 1;

        // With more than six entries, all six items stay active for recycling; otherwise items
        // past the end of the list are hidden.
        if (showBigList.Count > MaxBigItemNum)
        {
            for (int i = 0; i < MaxBigItemNum; i++)
            {
                maxServeritems[i].gameObject.SetActive(true);
                // Items are laid out left to right, itemSize apart.
                maxServeritems[i].transform.localPosition = new Vector3((mybigWrap.itemSize * i), 0);
                if (i + showItemPos < showBigList.Count)
                {
                    maxServeritems[i].SetData(showBigList[i], curMaxServer);
                }
            }
            panebiglView.ResetPosition();
        }
        else
        {
            for (int i = 0; i < MaxBigItemNum; i++)
            {
                maxServeritems[i].transform.localPosition = new Vector3((mybigWrap.itemSize * i), 0);
                if (i >= showBigList.Count)
                {
                    maxServeritems[i].Hide();
                }
                else
                {
                    maxServeritems[i].SetData(showBigList[i], curMaxServer);
                }
            }
            panebiglView.ResetPosition();
        }
        // Moves the panel back to its fixed start position, zeroes the clip offset and stops any
        // spring motion, so the row always reopens at its start.
        this.uiBigPanel.transform.localPosition = new Vector3(-208, 324, 0);
        this.uiBigPanel.clipOffset = Vector2.zero;
        springBigP.enabled = false;
    }

    /// <summary>
    /// 初始化大区item
    /// </summary>
    /// <param name="go"></param>
    /// <param name="wrapIndex"></param>
    /// <param name="realIndex"></param>
    private void OnInitializeMaxServerItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Recycling is needed only when the entries outnumber the six items.
        if (showBigList.Count < 7 || !bInit)
            return;
        if (go.name.StartsWith("Item_MaxServer_"))
        {
            int nSpecificName = 0;
            // The item's slot number comes from its name, e.g. Item_MaxServer_3 gives 3 and so
            // array index 2.
            int.TryParse(go.name.Replace("Item_MaxServer_", string.Empty), out nSpecificName);
            int mod = realIndex;
            // Negative real indexes lie before the first entry, so that slot is hidden.
            if (mod < 0)
            {
                maxServeritems[nSpecificName - 1].gameObject.SetActive(false);
                return;
            }
            int nIndex = Mathf.Abs(mod);
            if (showBigList.Count > nIndex)
            {
                maxServeritems[nSpecificName - 1].SetData(showBigList[nIndex], curMaxServer);
            }
        }
    }

    /// <summary>
    /// 点击大区服务器回调
    /// </summary>
    /// <param name="item"></param>
    public void ClickMaxServer(Item_MaxServer_N item)
    {
        int zoneID = item.GetMyZoneID();
        _ClickMaxServer(zoneID);
    }

    private void _ClickMaxServer(int zoneID)
    {
        curMaxServer = zoneID;
        // Cleared first, so pseudo-zones and keys missing from ServerList end up with no groups.
        showSmallList = null;
        if (curMaxServer == -2)
        {
            // For pseudo-zones the grid is filled here; SetSmallServerInfo below then finds no
            // groups and leaves the grid as it is.
            ShowMyServer();
        }
        else if (curMaxServer == -1)
        {
            ShowRecommendServer();
        }
        else if (LoginInfo.ServerList.ContainsKey(curMaxServer))
        {
            showSmallList = LoginInfo.ServerList[curMaxServer];
            ServerInfo lastInfo = LoginInfo.CheckLastServer();
            if (lastInfo != null)
            {
                LoginInfo.SetChoseServerInfo(lastInfo.zoneid, lastInfo.state, lastInfo.gametype, lastInfo.szName);
            }
            lastInfo = null;
        }
        // Order matters: the zone highlight first, then the groups, where group 0 refills the grid
        // for real zones, then the group list UI.
        CheckMaxItem();

        SetSmallServerInfo();
        ShowSmallServerUIListData(0);
    }

    /// <summary>
    /// 刷新被选中大区服务器控件
    /// </summary>
    private void CheckMaxItem()
    {
        for (int i = 0; i < MaxBigItemNum; i++)
        {
            maxServeritems[i].SetCheck(curMaxServer);
        }
    }
    #endregion

    #region small UI
    /// <summary>
    /// 初始化小区静态数据
    /// </summary>
    private void InitSmallComponent()
    {
        panelSmalllView = transform.FindChild("Panel_MinServer").GetComponent<UIScrollView>();
        uiSamllPanel = panelSmalllView.GetComponent<UIPanel>();
        mySmallWrap = panelSmalllView.GetComponent<UIMyWrapContent>();
        springSmallP = mySmallWrap.GetComponent<SpringPanel>();
        for (int i = 0; i < MaxSItemNum; i++)
        {
            maxSmallServeritems[i] = mySmallWrap.transform.FindChild("Item_MinServer" + (i + 1)).GetComponent<Item_MaxServer_Min>();
        }
        mySmallWrap.onInitializeItem = OnInitializeSmallServerItem;
    }

    /// <summary>
    /// 设置小区服务器信息
    /// </summary>
    private void SetSmallServerInfo()
    {
        nowAllSmallList.Clear();
        maxBigServerNum = 0;
        nowSelectSmallZone = 0;
        if (showSmallList != null)
        {
            // Rounds up: 25 servers give 25/10 = 2 plus 1 for the remainder, so 3 groups, while 20
            // servers give exactly 2.
            maxBigServerNum = showSmallList.Count / OneMaxServerNum;
            if (showSmallList.Count >= 0 && showSmallList.Count % OneMaxServerNum != 0)
            {
                maxBigServerNum++;
            }
        }
        
        for (int i = 0; i < maxBigServerNum; i++)
        {
            nowAllSmallList.Add(i);
        }
        // Selecting group 0 fills the grid with the zone's first ten servers.
        if (maxBigServerNum > 0)
        {
            _ClickSmallServer(0);
        }
    }

    /// <summary>
    /// 显示小区服务器UIList数据
    /// </summary>
    /// <param name="showItemPos"></param>
    private void ShowSmallServerUIListData(int showItemPos)
    {
        // The vertical wrap counts downward, so indexes run from 1-Count to 0; e.g. 9 groups give
        // -8 to 0.
        mySmallWrap.minIndex = 1 - nowAllSmallList.Count;
        mySmallWrap.maxIndex = 0;
        if (nowAllSmallList.Count > MaxSItemNum)
        {
            for (int i = 0; i < MaxSItemNum; i++)
            {
                maxSmallServeritems[i].gameObject.SetActive(true);
                // Items stack downward, itemSize apart.
                maxSmallServeritems[i].transform.localPosition = new Vector3(0, -(mySmallWrap.itemSize * i));
                if (i + showItemPos < nowAllSmallList.Count)
                {
                    maxSmallServeritems[i].SetData(nowAllSmallList[i], nowSelectSmallZone);
                }
            }
            panelSmalllView.ResetPosition();
        }
        else
        {
            for (int i = 0; i < MaxSItemNum; i++)
            {
                maxSmallServeritems[i].transform.localPosition = new Vector3(0, -(mySmallWrap.itemSize * i));
                if (i >= nowAllSmallList.Count)
                {
                    maxSmallServeritems[i].Hide();
                }
                else
                {
                    maxSmallServeritems[i].SetData(nowAllSmallList[i], nowSelectSmallZone);
                }
            }
            panelSmalllView.ResetPosition();
        }
        // Same reset as the zone row: fixed start position, zero clip offset, spring stopped.
        this.uiSamllPanel.transform.localPosition = new Vector3(-388, 170, 0);
        this.uiSamllPanel.clipOffset = Vector2.zero;
        springSmallP.enabled = false;
    }

    /// <summary>
    /// 刷新小区服务器转组控件
    /// </summary>
    /// <param name="go"></param>
    /// <param name="wrapIndex"></param>
    /// <param name="realIndex"></param>
    private void OnInitializeSmallServerItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Recycling is needed only past seven groups.
        if (nowAllSmallList.Count < 8 || !bInit)
            return;
        if (go.name.StartsWith("Item_MinServer"))
        {
            int nSpecificName = 0;
            int.TryParse(go.name.Replace("Item_MinServer", string.Empty), out nSpecificName);
            int mod = realIndex;
            // Here positive real indexes lie above the first group and are hidden; a real index of
            // -k shows group k.
            if (mod > 0)
            {
                maxSmallServeritems[nSpecificName - 1].gameObject.SetActive(false);
                return;
            }
            int nIndex = Mathf.Abs(mod);
            if (showSmallList.Count > nIndex)
            {
                maxSmallServeritems[nSpecificName - 1].SetData(nowAllSmallList[nIndex], nowSelectSmallZone);
            }
        }
    }

    /// <summary>
    /// 根据id获得小区组
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private List<ServerInfo> GetSmallServerByIndex(int index)
    {
        List<ServerInfo> smallList = new List<ServerInfo>();
        // Group index 2 covers servers 20 to 29, clipped to the zone's count, so the last group
        // may hold fewer than ten.
        int startIndex = index * OneMaxServerNum;
        for (int i = startIndex; i < startIndex + OneMaxServerNum; i++)
        {
            if (i < showSmallList.Count)
            {
                smallList.Add(showSmallList[i]);
            }
        }
        return smallList;
    }

    /// <summary>
    /// 点击小区服务器
    /// </summary>
    /// <param name="item"></param>
    public void ClickSmallServer(Item_MaxServer_Min item)
    {
        // For group items the returned id is a group index, not a server zone id.
        int zoneID = item.GetMyZoneID();
        _ClickSmallServer(zoneID);
    }

    private void _ClickSmallServer(int zoneID)
    {
        nowSelectSmallZone = zoneID;
        List<ServerInfo> smallList = GetSmallServerByIndex(zoneID);
        ServerInfo lastInfo = LoginInfo.CheckLastServer();
        if (lastInfo != null)
        {
            LoginInfo.SetChoseServerInfo(lastInfo.zoneid, lastInfo.state, lastInfo.gametype, lastInfo.szName);
        }
        lastInfo = null;
        // The grid is filled before the group highlights are refreshed.
        SetMinServer(smallList);
        CheckSmallItem();
    }

    /// <summary>
    /// 更新选中小区服务器的控件
    /// </summary>
    private void CheckSmallItem()
    {
        for (int i = 0; i < MaxSItemNum; i++)
        {
            maxSmallServeritems[i].SetCheck(nowSelectSmallZone);
        }
    }
    #endregion



    #region min Server
    /// <summary>
    /// 初始化具体的热门服务器
    /// </summary>
    private void InitMServerComponent()
    {
        itemBase = transform.FindChild("Item_ServerBase").GetComponent<Item_MinServer>();
        panelServer = transform.FindChild("Panel_ShowServer").GetComponent<UIPanel>();
        gridServer = panelServer.transform.GetComponent<UIGrid>();
    }

    private void CreateMSItem(int num)
    {
        // Creates only the shortfall; e.g. with 4 pooled and 10 needed, 6 are created, and the
        // grid is repositioned only when items were added.
        if (ItemServerList.Count < num)
        {
            int createNum = num - ItemServerList.Count;
            for (int i = 0; i < createNum; i++)
            {
                Item_MinServer item1 = Instantiate(itemBase);
                ItemServerList.Add(item1);
                // Parenting under the panel and resetting the scale keeps each clone at the
                // template's size inside the grid.
                item1.transform.parent = panelServer.transform;
                item1.transform.localScale = Vector3.one;
                item1.gameObject.SetActive(true);
            }
            gridServer.Reposition();
        }
    }

    /// <summary>
    /// 设置具体服务器
    /// </summary>
    /// <param name="curShowList"></param>
    public void SetMinServer(List<ServerInfo> curShowList)
    {
        // Grid items past the end of the list are hidden rather than destroyed, so the pool can be
        // reused.
        CreateMSItem(curShowList.Count);
        for (int i = 0; i < ItemServerList.Count; i++)
        {
            if (i < curShowList.Count)
            {
                ItemServerList[i].SetData(curShowList[i].zoneid);
            }
            else
            {
                ItemServerList[i].Hide();
            }
        }
    }
    #endregion
    /// <summary>
    /// Click names are matched by substring. For a name containing MinServer, removing that text
    /// must leave only digits, e.g. MinServer1005 gives 1005, or int.Parse throws.
    /// </summary>
    public void Onclick(string name)
    {
        if (name.IndexOf("MinServer") != -1)
        {
            curMinServer = int.Parse(name.Replace("MinServer", string.Empty));
            ServerInfo info = LoginInfo.GetServerInfo(curMinServer);
            if (info != null)
            {
                // The server's zone index becomes the selected zone, and its details become the
                // LoginInfo choice.
                curMaxServer = info.zoneindex;
                LoginInfo.SetChoseServerInfo(info.zoneid, info.state, info.gametype, info.szName);
            }
            info = null;
        }
        if (name.IndexOf("Item_LastServer") != -1)
        {
            ServerInfo lastInfo = LoginInfo.CheckLastServer();
            if (lastInfo != null)
            {
                curMaxServer = lastInfo.zoneindex;
                curMinServer = lastInfo.zoneid;
                LoginInfo.SetChoseServerInfo(lastInfo.zoneid, lastInfo.state, lastInfo.gametype, lastInfo.szName);
            }
            lastInfo = null;
        }
    }
    public void EnterServer()
    {
        // Shows the waiting UI, then sends a request built from the choice currently stored in
        // LoginInfo, which the list methods and Onclick set.
        UnitySingleton<UIManager>.Instance.ShowServerWait(true, true);
        SelectServerQuestCmd cmd = new SelectServerQuestCmd();
        cmd.accid = LoginInfo.Accid;
        cmd.gametype = LoginInfo.CurChoseServerType;
        cmd.zoneid = LoginInfo.CurChoseServerId;
        cmd.zoneindex = LoginInfo.CurChoseMaxServerID;
        cmd.nettype = LoginInfo.NetType;
        UnitySingleton<NetManager>.Instance.SendSelectServerQuestCmd(cmd);
    }
    public void Back()
    {
        UnitySingleton<UIManager>.Instance.GetUILoginCtrl().ShowLogin_Fast();
    }
    private void CancelCheck()
    {

    }

    /// <summary>
    /// ui 隐藏
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
