/*
 * Holds the login session in static fields: account credentials and ids, the server list grouped
 * by zoneindex, and the currently chosen server. SetServerListInfo takes the server-list reply,
 * records the account as the latest user and rebuilds ServerList; CheckLastServer then picks the
 * server to preselect. Per-account history (user, password, last zone and role) lives in a
 * RemberLoginZoneKey. That record is loaded lazily from LocalSetting under K_L_LOGIN, serialized
 * with MyXML, and written back after every change.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginInfo  {
    public static string UserID = string.Empty;
    public static string SDKUserID = string.Empty;
    public static string PassWord = string.Empty;
    public static uint GameVersion = 20171130;
    public static uint SceneVersion = 20171130;
    public static uint Accid = 0;
	/// <summary>
	/// Key is zoneindex; each list is kept sorted by ComperID.
	/// </summary>
	public static Dictionary<int, List<ServerInfo>> ServerList = new Dictionary<int, List<ServerInfo>>();
    public static List<SelectUserInfo> UserList = new List<SelectUserInfo>();
    
	public static string CurUseAcc = string.Empty;
	public static int NetType = 0;
    public static int ConnetType = 0;

	public static int CurChoseServerId = 0;
    public static string CurChoseServerName = string.Empty;
    public static int CurChoseMaxServerID = 0;
	public static int CurChoseServerType = 0;
	public static int CurChoseServerState = 0;
    //登陆
    public static string KorChannelInfo = string.Empty;

    public static bool isNewRole = false;
    public static uint dwUserId = 0;
    public static uint loginTempID = 0;

    /// <summary>
    /// Creates the zone's list on first use and re-sorts that list after every insert, so callers
    /// always see it sorted.
    /// </summary>
    public static void AddServer(ServerInfo info)
    {
        if (!ServerList.ContainsKey(info.zoneindex))
        {
            List<ServerInfo> temp = new List<ServerInfo>();
            temp.Add(info);
            ServerList.Add(info.zoneindex, temp);
        }
        else
        {
            ServerList[info.zoneindex].Add(info);
        }
        ServerList[info.zoneindex].Sort(ComperID);
    }

    /// <summary>
    /// Orders by showindex ascending, then by zoneid ascending: (showindex 1, zoneid 9) comes after
    /// (1, 7) and before (2, 3).
    /// </summary>
    public static int ComperID(ServerInfo a, ServerInfo b)
    {
        if (a.showindex < b.showindex)
        {
            return -1;
        }
        else if (a.showindex == b.showindex)
        {
            if (a.zoneid < b.zoneid)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
        else
            return 1;
    }

    public static void SetChoseServerInfo(int id,  int state, int type,string name)
    {
        CurChoseServerId = id;
        CurChoseServerState = state;
        CurChoseServerType = type;
        CurChoseServerName = name;
    }

    /// <summary>
    /// Sets userNum on the first server in any zone whose zoneid matches serverid; the outer loop
    /// stops once a match is found, and an unknown id changes nothing.
    /// </summary>
    public static void AddUserInfo(int serverid, int usernum)
    {
        List<int> key = new List<int>(ServerList.Keys);
        for (int i = 0; i < key.Count; ++i)
        {
            bool b = false;
            for (int j = 0; j < ServerList[key[i]].Count; ++j)
            {
                if (ServerList[key[i]][j].zoneid == serverid)
                {
                    ServerList[key[i]][j].userNum = usernum;
                    b = true;
                    break;
                }
            }
            if (b)
                break;
        }
    }

    /// <summary>
    /// Searches every zone's list and returns the first server with this zoneid; if none matches,
    /// it logs an error and returns null.
    /// </summary>
    public static ServerInfo GetServerInfo(int zoneid)
    {
        List<int> key = new List<int>(ServerList.Keys);
        for (int i = 0; i < key.Count; ++i)
        {
            for (int j = 0; j < ServerList[key[i]].Count; ++j)
            {
                if (ServerList[key[i]][j].zoneid == zoneid)
                {
                    return ServerList[key[i]][j];
                }
            }
        }
        if (LOG.LogError)
			Debug.LogError("not find this server   zoneid:" + zoneid);
        return null;
    }


    /// <summary>
    /// Null until the first GetLastLoginInfo call; every history method works on this cached copy
    /// and saves it back whole.
    /// </summary>
    private static RemberLoginZoneKey remk = null ;
    /// <summary>
    /// Loads only once. An empty stored string gives a fresh record; if parsing returns null, the
    /// stored string is cleared and a fresh record is used, so remk is never null afterwards.
    /// </summary>
    private static void GetLastLoginInfo()
    {
        if(remk == null ){
            string temp = LocalSetting.GetString("K_L_LOGIN");
            if(!string.IsNullOrEmpty(temp)){
                remk = MyXML.LoadData<RemberLoginZoneKey>(temp);
            }else{
                remk = new RemberLoginZoneKey();
            }
        }
        if(remk == null ){
            LocalSetting.SetString("K_L_LOGIN", string.Empty);
            remk = new RemberLoginZoneKey();
        }
    }
    /// <summary>
    /// Keyed by the current Accid as text. An existing entry is removed and re-added so the current
    /// account always ends up last, which GetLastUser relies on.
    /// </summary>
    public static void AddLastUser(){
        GetLastLoginInfo();
        RemberLastLogin temp = GetLastZone(Accid.ToString());
        if(temp == null){
            RemberLastLogin info = new RemberLastLogin();
            info.userid = UserID;
            info.passwaord =PassWord;
            info.accid = Accid.ToString();
            remk.loginlist.Add(info);
        }else{
            remk.loginlist.Remove(temp);
            temp.userid = UserID;
            temp.passwaord = PassWord;
            temp.accid = Accid.ToString();
            remk.loginlist.Add(temp);
        }
        SaveLastZone(remk);

    }
    /// <summary>
    /// Unlike AddLastUser, an existing entry keeps its place in the list. Its role id is replaced
    /// only by a nonzero roleid, so passing 0 keeps the stored role.
    /// </summary>
    public static void AddLastZone(string accid , int zoneid ,uint roleid = 0){
        GetLastLoginInfo();
        RemberLastLogin temp = GetLastZone(accid);
        if(temp ==null){
            RemberLastLogin info = new RemberLastLogin();
            info.userid = UserID;
            info.passwaord =PassWord;
            info.accid = accid;
            info.zoneid = zoneid;
            info.roleid = roleid;
            remk.loginlist.Add(info);
        }else{
            temp.zoneid = zoneid;
            if(roleid!=0)temp.roleid = roleid;
        }
        SaveLastZone(remk);
    }

    /// <summary>
    /// Returns the most recently appended entry, or null when no history is stored.
    /// </summary>
    public static RemberLastLogin GetLastUser(){
        GetLastLoginInfo();
        if(remk==null){
            return null;
        }else{
            if(remk.loginlist.Count == 0){
                return null;
            }else{
                return remk.loginlist[remk.loginlist.Count-1];
            }
        }
    }

    /// <summary>
    /// Linear search by exact accid text; the first match wins.
    /// </summary>
    public static RemberLastLogin GetLastZone(string accid){
        GetLastLoginInfo();
        if(remk.loginlist.Count == 0){
            return null;
        }else{
            for(int i =0; i < remk.loginlist.Count; ++ i){
                if(remk.loginlist[i].accid.Equals(accid)){
                    return remk.loginlist[i];
                }
            }
            return null;
        }
    }
    private static void SaveLastZone(RemberLoginZoneKey info){
        LocalSetting.SetString( "K_L_LOGIN"  , MyXML.GetData<RemberLoginZoneKey>(info));
    }

    /// <summary>
    /// Accid must be set before AddLastUser, which keys history by it. The old list is then
    /// dropped, and the first num entries of data are re-added and sorted into their zones.
    /// </summary>
    public static void SetServerListInfo(LoginReturnServerListCmd serverList)
    {
        Accid = serverList.accid;
        AddLastUser();
        ServerList.Clear();
        for (int i = 0; i < serverList.num; ++i)
        {
            AddServer(serverList.data[i]);
        }
    }

    /// <summary>
    /// Returns the server whose zoneid equals the account's remembered zone. When no zone is
    /// remembered (0), it returns the first server with mark 2 instead; it returns null if neither
    /// is found.
    /// </summary>
    public static ServerInfo CheckLastServer()
    {
        RemberLastLogin temp = GetLastZone(Accid.ToString());
        int lastzone = 0;
        if(temp != null){
            lastzone = temp.zoneid;
        }
        foreach(int key in ServerList.Keys)
        {
            for(int i = 0; i < ServerList[key].Count; ++i)
            {
                CurChoseMaxServerID = ServerList[key][i].zoneindex;
                CurChoseServerId = ServerList[key][i].zoneid;

                CurChoseServerType = ServerList[key][i].gametype;
                CurChoseServerState = ServerList[key][i].state;
                CurChoseServerName = ServerList[key][i].szName;

                if(lastzone == 0 && ServerList[key][i].mark == 2){
                    return ServerList[key][i];
                }
                if(ServerList[key][i].zoneid == lastzone){
                    return ServerList[key][i];
                }
            }
        }


        return null;
    }
}
