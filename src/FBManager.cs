/*
 * Keeps the friend list, the friends already invited, two capped sets of one-key invite selections
 * and a cache of friend head textures. Friend JSON is parsed into FBFriends, and each friend's
 * state comes from the invited list. Head images are queued by TryDownload. Update starts them as
 * coroutines, at most three in flight and one new start per frame. Finished textures go into a
 * cache of about 80 entries that drops the least recently used one. Callers that change state set
 * refresh flags on the UI classes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FBManager : UnitySingleton<FBManager>,IManager{
	private const int MAX_NUM = 80;
	private int is_download_num = 0;
	public List< string > FriendsStateList = new List< string >();
	public List<FBFriends> friends = new List<FBFriends>();
	private List<FBFriendsHead> heads_texture = new List<FBFriendsHead>();
	public string InviteName = string.Empty;
	private Dictionary< string,string > need_download = new Dictionary< string, string >();
	private Dictionary< string, bool > is_download = new Dictionary<string, bool>();

	private List< string > OnKeyInviteTokenList = new List< string >(); 
	private List< string > OnKeyInviteNameList = new List< string >();
	//一键邀请token
	public void AddOnKeyInviteToken(string token)
	{
		// The cap is checked before the duplicate test, so re-adding a token that is already
		// selected still shows the tip once the list is full.
		if (OnKeyInviteTokenList.Count >= UnitySingleton<DataManager>.Instance.FaceBookInConfig.FbInFrInfoList.OneKeyInviteNum ) {
			UnitySingleton<UIManager>.Instance.ShowTip (TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString (531559));
			return;
		}
		if (!OnKeyInviteTokenList.Contains (token)) {
			OnKeyInviteTokenList.Add (token);
			UIOnKFInviFriend.bRefresh = true;
		}
	}

	//一键删除token
	public void DeleteOnKeyInviteToken(string token)
	{
		if (OnKeyInviteTokenList.Contains (token)) {
			OnKeyInviteTokenList.Remove (token);
			UIOnKFInviFriend.bRefresh = true;
		}
	}

	public void ClearOnKeyToken()
	{
		OnKeyInviteTokenList.Clear ();
	}

	public bool CheckContainsOnKeyToken(string token)
	{
		if (OnKeyInviteTokenList.Count <= 0) {
			return false;
		}
		if (OnKeyInviteTokenList.Contains (token)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Joins the selected tokens with commas, so ["a","b","c"] gives "a,b,c". An empty list gives
	/// an empty string.
	/// </summary>
	public string  GetSendOneKeyToken()
	{
		string result = string.Empty;
		for (int i = 0; i < OnKeyInviteTokenList.Count; i++) {
			if (i == 0) {
				result = OnKeyInviteTokenList [i];
			} else {
				result += string.Format ("{0}{1}", ",", OnKeyInviteTokenList [i]);
			}
		}
		return result;
	}

	//一键邀请name
	public void AddOnKeyInviteName(string Name)
	{
		if (OnKeyInviteNameList.Count >= UnitySingleton<DataManager>.Instance.FaceBookInConfig.FbInFrInfoList.OneKeyInviteNum ) {
			
			UnitySingleton<UIManager>.Instance.ShowTip (TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString (531559));
			return;
		}
		if (!OnKeyInviteNameList.Contains (Name)) {
			
			OnKeyInviteNameList.Add (Name);

			UIOnKFInviFriend.bRefresh = true;
		}
	}

	//一键删除name
	public void DeleteOnKeyInviteName(string Name)
	{
		if (OnKeyInviteNameList.Contains (Name)) {
			OnKeyInviteNameList.Remove (Name);
			UIOnKFInviFriend.bRefresh = true;
		}
	}

	public void ClearOnKeyName()
	{
		OnKeyInviteNameList.Clear ();
	}

	public bool CheckContainsOnKeyName(string Name)
	{
		if (OnKeyInviteNameList.Count <= 0) {
			return false;
		}
		if (OnKeyInviteNameList.Contains (Name)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same comma join as GetSendOneKeyToken, but over the selected names.
	/// </summary>
	public string  GetSendOneKeyName()
	{
		string result = string.Empty;
		for (int i = 0; i < OnKeyInviteNameList.Count; i++) {
			if (i == 0) {
				result = OnKeyInviteNameList [i];
			} else {
				result += string.Format ("{0}{1}", ",", OnKeyInviteNameList [i]);
			}
		}
		return result;
	}

	/// <summary>
	/// Resets every list and map. The in-flight download counter is left as is, so running
	/// coroutines can still balance it through DownloadOver.
	/// </summary>
	public void ClearData()
	{
		friends.Clear ();
		FriendsStateList.Clear ();

		heads_texture.Clear ();

		need_download.Clear ();
		is_download.Clear ();

		ClearOnKeyToken ();
		ClearOnKeyName ();
	}

	/// <summary>
	/// Returns 1 if the id is in the invited list and 0 otherwise. SetInfo calls this so friends
	/// keep their state when the list is reloaded.
	/// </summary>
	public int GetFriendsStatebyID( string  pNameID )
	{
		for( int i = 0;i < FriendsStateList.Count;i++ )
		{
			if( FriendsStateList[i] == pNameID )
			{
				return 1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Marks matching friends as invited and records the id, so later reloads through Init keep the
	/// state. The id is appended even when no friend matches, and repeats are allowed.
	/// </summary>
	public void UpdateFriendsState( string pNameID )
	{
		for( int i = 0;i < friends.Count;i++ )
		{
			if( friends[i].id == pNameID)
			{
				friends[i].state = 1;
			}
		}
		FriendsStateList.Add (  pNameID );
	}

	/// <summary>
	/// Replaces the friend list. Escaped slashes are unescaped before decoding; other escapes are
	/// left for the decoder. Any parse error is swallowed, leaving the friends read so far, and the
	/// mail view is still flagged to refresh.
	/// </summary>
	public void Init( string json )
	{
		friends.Clear ();


		try
		{
			json = json.Replace("\\/", "/");
			Hashtable result = MyJson.jsonDecode(json) as Hashtable;
			if (result != null && result.Contains("friends"))
			{
				ArrayList data = (ArrayList)result["friends"];
				if (data != null)
				{
					for (int i = 0; i < data.Count; ++i)
					{
						FBFriends friend = new FBFriends();
						friend.SetInfo((Hashtable)data[i]);
						friends.Add(friend);
					}
				}
			}
			
		}
		catch
		{
		}
		// Runs after the try block, so the view refreshes even when parsing failed partway.
		Mail_InviteFriend.up_init = true;
	}

	/// <summary>
	/// A result of "1" counts as success and sends the invite message for the pending name. Any
	/// other value shows a tip. Both paths clear InviteName so a new invite can start.
	/// </summary>
	public void OnResult( string result )
	{
		if( result == "1" )
		{
			//发送邮件
			Mail_InviteFriend.SendInviteMSG( InviteName );
			InviteName = string.Empty;
		}
		else
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531555));
			InviteName = string.Empty;
		}
	}

	/// <summary>
	/// A hit refreshes last_use_time, which keeps that texture away from eviction in AddTexture2D.
	/// </summary>
	public Texture2D GetHeadTexture( string  id )
	{
		for( int i = 0;i < heads_texture.Count;i++ )
		{
			if( heads_texture[i].id == id )
			{
				heads_texture[i].last_use_time = Global.ServerTime;
				return heads_texture[i].texture;
			}
		}
		return null;
	}

	private void AddTexture2D( string  id,Texture2D text )
	{
		// Eviction runs only when the count is above MAX_NUM, so the cache settles at 81 entries:
		// at 81 one is removed and then one is added.
		if( heads_texture.Count > MAX_NUM )
		{
			// The sort puts the newest first, so the last element is the least recently used
			// texture.
			heads_texture.Sort ( MySort );
			heads_texture.RemoveAt ( heads_texture.Count - 1);
		}
		FBFriendsHead head = new FBFriendsHead ();
		head.id = id;
		head.texture = text;
		head.last_use_time = Global.ServerTime;
		heads_texture.Add ( head );
		Mail_InviteFriend.refurbish = true;
	}
	//按最后使用时间从新到旧排序
	private int  MySort(FBFriendsHead f1, FBFriendsHead f2)
	{
		// Equal times return 1 and null returns -1, so the comparer is not symmetric for ties.
		if (f1 == null || f2 == null)
		{
			return -1;
		}
		
		if (f1.last_use_time > f2.last_use_time)
		{
			return -1;
		}
		else
		{
			return 1;
		}
	}

	/// <summary>
	/// Ignores ids that are already queued or downloading. Once a download ends the id can be
	/// queued again.
	/// </summary>
	public void TryDownload(string id, string url)
	{
		if (need_download.ContainsKey (id) || is_download.ContainsKey (id))
			return;
		need_download[id] = url;
	}

	public bool Init ()
	{
		return true;
	}

	/// <summary>
	/// Takes only the first queued entry per frame, and only while fewer than three downloads run.
	/// The entry is removed from the queue even if it was skipped as in flight.
	/// </summary>
	void Update()
	{
		if (need_download.Count > 0 && is_download_num < 3) {
			IDictionaryEnumerator em = need_download.GetEnumerator ();
			if(em.MoveNext())
			{
				string id = em.Key.ToString();
				string url = em.Value.ToString();

				if(!is_download.ContainsKey(id))
				{
					is_download_num++;
					is_download.Add(id , true);
					UnitySingleton<App>.Instance.StartCoroutine ( DoDownload (id,url) );
				}
				need_download.Remove(id);
			}
		}
	}

	/// <summary>
	/// Every exit path of DoDownload must call this once. Otherwise is_download_num never drops and
	/// Update stops starting downloads after three.
	/// </summary>
	private void DownloadOver( string id )
	{
		is_download_num--;
		if (is_download.ContainsKey (id)) {
			is_download.Remove(id);
		}
	}

	IEnumerator DoDownload(string id,string url )
	{
		// Caps the wait at 800 polled frames. A download still unfinished after that is dropped as
		// a failure.
		int frame_count = 800;
		if ( string.IsNullOrEmpty( url ) )
		{
			Debug.LogError("URL is Empty");
			DownloadOver( id );
			yield break;
		}
		
		// Waits one frame before creating the request.
		yield return 1;
		
		WWW www = new WWW ( url );
		
		while ( !www.isDone && frame_count > 0 )
		{
			if ( www.error != null )
			{
				Debug.LogError( www.error );
				DownloadOver( id );
				yield break;
			}
			yield return 1;
			frame_count -- ;
		}
		
		// Also covers the timeout, where isDone is still false and error may be null.
		if ( www.error != null || !www.isDone )
		{
			Debug.LogError( www.error );
			DownloadOver( id );
			yield break;
		}
		// The slot is released before the texture is stored, so AddTexture2D runs only on success.
		DownloadOver( id );

		AddTexture2D ( id , www.texture);
		www = null;
	}


	public void Log()
	{
		Debug.LogError ("FaceBook Friends: " + friends.Count);
		string str = string.Empty;
		for (int i = 0; i < friends.Count; i++) {
			str += friends[i].id + "\n";
		}
		Debug.LogError (str);
	}
	/// <summary>
	/// Fills the list with test data after a delay of 1 to 4 whole seconds, because Random.Range
	/// with ints excludes the upper bound.
	/// </summary>
	public void Test()
	{
		UnitySingleton<App>.Instance.StartCoroutine (Test2End());

	}
	void Test2()
	{
		string json = @"{""num"":24,""friends"":[{""id"":""FRIEND_TOKEN_01"",""name"":""Test Friend 01"",""pic"":""https://pics.example/head/01.jpg""},{""id"":""FRIEND_TOKEN_02"",""name"":""Test Friend 02"",""pic"":""https://pics.example/head/02.jpg""},{""id"":""FRIEND_TOKEN_03"",""name"":""Test Friend 03"",""pic"":""https://pics.example/head/03.jpg""},{""id"":""FRIEND_TOKEN_04"",""name"":""Test Friend 04"",""pic"":""https://pics.example/head/04.jpg""},{""id"":""FRIEND_TOKEN_05"",""name"":""Test Friend 05"",""pic"":""https://pics.example/head/05.jpg""},{""id"":""FRIEND_TOKEN_06"",""name"":""Test Friend 06"",""pic"":""https://pics.example/head/06.jpg""},{""id"":""FRIEND_TOKEN_07"",""name"":""Test Friend 07"",""pic"":""https://pics.example/head/07.jpg""},{""id"":""FRIEND_TOKEN_08"",""name"":""Test Friend 08"",""pic"":""https://pics.example/head/08.jpg""},{""id"":""FRIEND_TOKEN_09"",""name"":""Test Friend 09"",""pic"":""https://pics.example/head/09.jpg""},{""id"":""FRIEND_TOKEN_10"",""name"":""Test Friend 10"",""pic"":""https://pics.example/head/10.jpg""},{""id"":""FRIEND_TOKEN_11"",""name"":""Test Friend 11"",""pic"":""https://pics.example/head/11.jpg""},{""id"":""FRIEND_TOKEN_12"",""name"":""Test Friend 12"",""pic"":""https://pics.example/head/12.jpg""},{""id"":""FRIEND_TOKEN_13"",""name"":""Test Friend 13"",""pic"":""https://pics.example/head/13.jpg""},{""id"":""FRIEND_TOKEN_14"",""name"":""Test Friend 14"",""pic"":""https://pics.example/head/14.jpg""},{""id"":""FRIEND_TOKEN_15"",""name"":""Test Friend 15"",""pic"":""https://pics.example/head/15.jpg""},{""id"":""FRIEND_TOKEN_16"",""name"":""Test Friend 16"",""pic"":""https://pics.example/head/16.jpg""},{""id"":""FRIEND_TOKEN_17"",""name"":""Test Friend 17"",""pic"":""https://pics.example/head/17.jpg""},{""id"":""FRIEND_TOKEN_18"",""name"":""Test Friend 18"",""pic"":""https://pics.example/head/18.jpg""},{""id"":""FRIEND_TOKEN_19"",""name"":""Test Friend 19"",""pic"":""https://pics.example/head/19.jpg""},{""id"":""FRIEND_TOKEN_20"",""name"":""Test Friend 20"",""pic"":""https://pics.example/head/20.jpg""},{""id"":""FRIEND_TOKEN_21"",""name"":""Test Friend 21"",""pic"":""https://pics.example/head/21.jpg""},{""id"":""FRIEND_TOKEN_22"",""name"":""Test Friend 22"",""pic"":""https://pics.example/head/22.jpg""},{""id"":""FRIEND_TOKEN_23"",""name"":""Test Friend 23"",""pic"":""https://pics.example/head/23.jpg""},{""id"":""FRIEND_TOKEN_24"",""name"":""Test Friend 24"",""pic"":""https://pics.example/head/24.jpg""}]}";
		Init ( json );
		// The extra entries have no token, and their id is the generated name.
		for (int i = 0; i<100; i++){
			FBFriends f = new FBFriends();
			f.name = "测试" + (i+1);
			f.pic = "https://pics.example/head/05.jpg";
			friends.Add(f);
		}
	}
	/// <summary>
	/// Allows only one pending invite. InviteName is set before the SDK call and is cleared by
	/// OnResult.
	/// </summary>
	public void InviteFriends( string  token , string  name )
	{
		if( string.IsNullOrEmpty( InviteName ))
		{
			InviteName = name;
			SDKManager.sdk.InviteFriends ( token );
		}
		else
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531554));
		}
	}

	/// <summary>
	/// Simulates an SDK reply by passing "0" or "1" to OnResult.
	/// </summary>
	IEnumerator Test1End()
	{
		yield return new WaitForSeconds ( Random.Range(1,5));
		OnResult ( Random.Range ( 0 , 2).ToString() );
	}
	IEnumerator Test2End()
	{
		yield return new WaitForSeconds ( Random.Range(1,5));
		Test2();
	}
}

public class FBFriendsHead
{
	public string id ;
	public Texture2D texture ;
	/// <summary>
	/// Set from Global.ServerTime on add and on each lookup, and used only for ordering during
	/// eviction.
	/// </summary>
	public ulong last_use_time ;
}

public class FBFriends
{
	/// <summary>
	/// 1 means the friend is in FBManager's invited list, 0 means not.
	/// </summary>
	public int state = 0;
	public string token = string.Empty;
	public string name = string.Empty;//分享时传入的ID
	public string pic = string.Empty;//头像地址

	/// <summary>
	/// Matching and lookups use name as the id, while the JSON "id" value is stored in token.
	/// </summary>
	public string id { get { return name; } }

	//从参数表中初始化数据
	public void SetInfo(Hashtable table)
	{
		if (table == null)
		{
			return;
		}
		if ( table.Contains("id") )
		{
			//这个id是用来发送请求用的
			token = table["id"].ToString();
		}
		
		if ( table.Contains("name") )
		{
			name = table["name"].ToString();
			// Runs only when a name is present, since id reads name. It depends on the FBManager
			// instance.
			state = FBManager.Instance.GetFriendsStatebyID ( id );
		}
		
		if ( table.Contains("pic") )
		{
			pic = table["pic"].ToString();
		}
	}

	public override string ToString()
	{
		return string.Format ( "id= {0}\nname= {1}\npic= {2}" , id , name , pic );
	}
}
