/*
 * Drives the top-right minimap panel: the map name and line, a server clock updated once per
 * second, a button that slides the panel up or down, a toggle that hides head labels, damage
 * numbers and other models, and markers for nearby monsters and players plus battle resources and
 * a tank. UpdateData loads the map texture, and its callback InitMap sets the world-to-pixel
 * scale, collects the marker sprites and turns updates on. After that, FixedUpdate moves the map
 * under the player, turns the player arrow and places a pool of marker sprites that grows when
 * needed. Outside calls place the battle resource and tank icons with the same scale.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
/// <summary>
/// A marker's world position and kind. Types 1, 2 and 3 pick the NPC, monster and player sprites in
/// UpdateShowPos.
/// </summary>
public struct MiniPosInfo{
	public Vector3 pos;
	public byte type;
	public MiniPosInfo(Vector3 p,byte type)
	{
		this.pos = p;
		this.type = type;
	}
}
public class UITopRight_Map : MonoBehaviour 
{
	private bool bInit=false;
	/// <summary>
	/// Static, so the slid-up state is shared by every instance and outlives each of them.
	/// </summary>
	public static bool isTop=false;
	private UILabel labName;
	private UISprite spBtn;
	private TweenPosition tweenP;
	private GameObject objYin;
	/// <summary>
	/// Set from outside to make FixedUpdate read the shield settings again once.
	/// </summary>
	public static bool _RefreshSheldState = false;
	private GameObject objSimple;
	private UILabel lab_ServerTime;
	private UISprite sprSheld;
	private bool NowIsSheld=false;
	private Transform mainFlag;
	List<UISprite> Flags;
	UIPanel myPanel;

	bool startUpdate = false;
	UITexture miniMap;
	UILabel labMapName;
	private Vector3 cen;
	float rotationY;
	Transform tplayer;

	public void SetMapName(string strMap){
		labName.text=strMap;
	}
	private void InitComponent()
	{
		if (bInit) return;
		bInit = true;
		
		// Top right
		labName = transform.FindChild("LabelName").GetComponent<UILabel>();

		objSimple=transform.FindChild ("ObjDetail").gameObject;
		spBtn=objSimple.transform.FindChild("Btn_Scale/bg").GetComponent<UISprite>();
		myPanel = objSimple.transform.FindChild("Panel").GetComponent<UIPanel>();
		tweenP=myPanel.transform.FindChild("Items").GetComponent<TweenPosition>();
		tweenP.enabled=false;
		objYin=objSimple.transform.FindChild("Btn_Shield").gameObject;
		sprSheld =objYin.transform.FindChild("icon").GetComponent<UISprite>();

		lab_ServerTime =  myPanel.transform.Find("ServerTime").GetComponent<UILabel>();
	}
	
	public void OpenUIMap()
	{
		// In the listed instance scene types, the map opens only when the room allows it or the
		// current map is one of three listed IDs. Otherwise a system tip is shown instead.
		if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NORMALCOPY || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_FVE || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MAGICPORTAL || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_LOADBALANCE || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_DIMEN || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_SPECIALCOPY || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER) {
			if (DataManager.Instance.GetRoombOpenMap ()==0 && SceneManager.CurMapID!=904 && SceneManager.CurMapID!=1002 && SceneManager.CurMapID!=1402) {
				UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(531054));
				return;
			}
		}
		UIManager.Instance.Open(UI_ID_NAME.UIMap);
	}
	
	public void Show()
	{
		// Arena scene types skip the data load, and ShowServerTypeUI then hides the panel for them
		// anyway.
		if (SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_NEWARENA && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
			UpdateData();
		gameObject.SetActive (true);
		ShowServerTypeUI ();
	}
	
	public void Hide()
	{
		gameObject.SetActive (false);
	}
	
	public void InitUI()
	{
		InitComponent();
	}

	public void ShowServerTypeUI ()
	{
		objSimple.SetActive (true);
		// The shield button shows only while the panel is slid down. The scene switch below can
		// still override these defaults.
		objYin.SetActive (!isTop);
		switch (SceneManager.CurServerSceneType)
		{
		case ServerSceneType.REGIONAI_TYPE_THOUSANDTOWERS:
			objSimple.SetActive (false);
			break;
		case ServerSceneType.REGIONAI_TYPE_NEWARENA:
		case ServerSceneType.REGIONAI_TYPE_PVP:
		case ServerSceneType.REGIONAI_TYPE_MSERVERARENA:
			Hide();
			break;
		case ServerSceneType.REGIONAI_TYPE_CRYSTALMARK:
		case ServerSceneType.REGIONAI_TYPE_TANKBATTLE:
			objYin.SetActive(false);
			break;
		}
	}

	public void UpdateData()
	{
		InitComponent();
		// Updates stay off until the texture callback reaches InitMap.
		startUpdate = false;
		CheckSheldState ();
		if (SceneManager.CurMapID > 0)
		{
			labName.text = DataManager.Instance.GetString(SceneManager.Instance.GetMapName((int)SceneManager.CurMapID));
			// A line number above 0 appends the formatted line text to the map name.
			labName.text += SceneManager.CurMapLine <= 0 ? string.Empty : string.Format(DataManager.Instance.GetString(100577), SceneManager.CurMapLine);
			string textureName = SceneManager.Instance.GetMapTextureName((int)SceneManager.CurMapID);
			if (!string.IsNullOrEmpty(textureName))
			{
				// The coroutine runs on App.Instance rather than on this object, so this object's
				// active state does not stop it.
				App.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(textureName, OnMapTextureLoad));
			}
		}
	}

	private void CheckSheldState()
	{
		// The panel counts as shielded if any one of the three hide settings is on.
		NowIsSheld = LocalSetting.SysSetting.HideHeadShow || LocalSetting.SysSetting.HideHurtShow || LocalSetting.SysSetting.HideOtherModel;
		sprSheld.spriteName = NowIsSheld ? "biyan" : "zhengyan";
	}

	void OnMapTextureLoad(AssetBundleLoadAssetOperation obj)
	{
		UnityEngine.Texture texture = obj.GetAsset<UnityEngine.Texture> ();
		// Without a main player, the texture is dropped and updates stay off.
		if (PlayerManager.Instance.MainPlayer == null) 
			return;
		InitMap (texture, PlayerManager.Instance.MainPlayer.transform);
	}
	
	public void MoveMap()
	{
		// This runs before isTop flips, so the shield button appears when sliding down and hides
		// when sliding up.
		if (objYin != null)
			objYin.SetActive (isTop);
		// Each branch tweens from the current position over 0.2 s, so a press mid-slide reverses
		// from where the panel is: down to (0,0,0) or up to (0,180,0).
		if (isTop) 
		{
			isTop = false;
			spBtn.flip = UIBasicSprite.Flip.Vertically;
			tweenP.from = tweenP.transform.localPosition;
			tweenP.to = Vector3.zero;
			tweenP.style = UITweener.Style.Once;
			tweenP.duration = 0.2f;
			tweenP.ResetToBeginning();
			tweenP.enabled = true;
		}
		else
		{
			isTop = true;
			spBtn.flip = UIBasicSprite.Flip.Horizontally;
			tweenP.from = tweenP.transform.localPosition;
			tweenP.to = new Vector3(0,180,0);
			tweenP.style = UITweener.Style.Once;
			tweenP.duration = 0.2f;
			tweenP.ResetToBeginning();
			tweenP.enabled = true;
		}
	}

	public void ChangeSheild()
	{
		NowIsSheld = !NowIsSheld;
		sprSheld.spriteName = NowIsSheld ? "biyan" : "zhengyan";
		// All three settings get the same value, so CheckSheldState later reads back the state
		// chosen here.
		LocalSetting.SysSetting.HideHeadShow=NowIsSheld;
		LocalSetting.SysSetting.HideHurtShow=NowIsSheld;
		LocalSetting.SysSetting.HideOtherModel=NowIsSheld;
		PlayerManager.Instance.ResetHeadShow();
		PetManager.Instance.ResetHeadShow();
		PlayerManager.Instance.ResetPlayerShow(NowIsSheld);
		PetManager.Instance.ReSetPetModel();
		if(NowIsSheld)
		{
			UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(100538));
		}
		else
		{
			UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(100539));
		}
	}

	public void InitMap(UnityEngine.Texture texture, Transform player)
	{
		InitComponent ();
		rotationY = SceneManager.CurMapRotationY;
		startUpdate = false;
		// A null texture leaves startUpdate false, so FixedUpdate never moves the map or the
		// markers.
		if (texture == null)
			return;
		if (miniMap == null)
			miniMap = myPanel.transform.FindChild ("Items/Map/texMap").GetComponent<UITexture> ();
		if (null != texture) {
			miniMap.mainTexture = null;
			height = texture.height;
			width = texture.width;
			miniMap.mainTexture = texture;
		}
		miniMap.transform.localRotation = Quaternion.Euler (0, 0, rotationY);
		miniMap.MakePixelPerfect ();

		startUpdate = true;
		cen = new Vector3 (width, height, 0) / 2;
		tplayer = player;
		int sceneHeight = SceneManager.CurSceneInfo.SceneHeight;
		int sceneWidth = SceneManager.CurSceneInfo.SceneWidth;
		// Pixels per world unit on each axis. Example: a 512-pixel texture for a scene 1024 wide
		// gives scaleW 0.5, so a player at x = 200 maps to 100 pixels.
		scaleH = 1f * height / sceneHeight;
		scaleW = 1f * width / sceneWidth;

		mainFlag = myPanel.transform.FindChild ("Items/Map/TranMain");
		mainFlag.localRotation = Quaternion.Euler (0, 0, rotationY);
		// The marker pool starts as the existing children of tranPos. CreateItem clones the first
		// one, so that node needs at least one child.
		Flags = new List<UISprite> ();
		Transform tflag = myPanel.transform.FindChild ("Items/Map/tranPos");
		tflag.localRotation = Quaternion.Euler (0, 0, rotationY);
		for (int i = 0; i < tflag.childCount; i++) {
			Flags.Add (tflag.GetChild (i).GetComponent<UISprite> ());
		}

		battleTank = miniMap.transform.FindChild ("Tank").GetComponent<UISprite> ();
		for (int i = 0; i < 5; i++) {
			battleRes[i] = miniMap.transform.FindChild("Res"+(i+1)).GetComponent<UISprite>();
		}
		// Battle icons start hidden, and only the crystal-mark and tank-battle scene types place
		// them.
		HideBattleRes ();
		switch (SceneManager.CurServerSceneType)
		{
		case ServerSceneType.REGIONAI_TYPE_CRYSTALMARK:
		case ServerSceneType.REGIONAI_TYPE_TANKBATTLE:
			SetBattleRes();
			break;
		}
	}

	public void SetMapName(int mName)
	{
		labMapName=transform.Find ("MapName/Label_MapName").GetComponent<UILabel>();
		labMapName.text = DataManager.Instance.GetString(mName);
	}

	float scaleH = 1f;
	float scaleW = 1f;
	int height = 1;
	int width = 1;
	Vector3 curPlayerPos=Vector3.zero;
	float ShowServertime = 1;

	void FixedUpdate () {
		ShowServertime -= Time.fixedDeltaTime;
		// The clock label refreshes about once per second of fixed-step time.
		if (ShowServertime <= Mathf.Epsilon) 
		{
			ShowServertime = 1;
			lab_ServerTime.text = Helper.GetServerUTCTime ().ToString ("HH:mm:ss");
		}
		if (startUpdate && tplayer != null)
		{		
			// Map work runs only on frames whose count is a multiple of 5. On other frames the
			// return also skips the shield check below, so a pending _RefreshSheldState waits for
			// such a frame or for updates to be off.
			if(Time.frameCount%5!=0) {
				return;
			}
			// World x and z become map pixels. The texture moves the opposite way, plus a fixed
			// offset, so the player's spot stays at one point of the panel.
			float x = scaleW * tplayer.position.x;
			float y = scaleH * tplayer.position.z;
			if(tplayer.transform.position != curPlayerPos)
			{
				curPlayerPos=tplayer.transform.position;
				miniMap.transform.localPosition =new Vector3( -x+105,-y+71,0);
			}

			// Vector3.Angle gives only 0 to 180 degrees, so a forward vector with positive x is
			// mirrored. Facing +x gives 90, then 360 - 90 = 270; facing -x stays at 90.
			float angle = Vector3.Angle(tplayer.forward,Vector3.forward);
			angle = tplayer.forward.x > 0 ? 360-angle : angle;
			mainFlag.localRotation = Quaternion.Euler(0, 0, angle);
			if (PlayerManager.Instance.MainPlayer != null) {
				UpdatePos ();
			}
		}
		if(_RefreshSheldState)
		{
			CheckSheldState();
			_RefreshSheldState = false;
		}
	}

	void UpdatePos()
	{
		poslist.Clear();
		// 60 / scaleH is 60 map pixels expressed in world units. Monster and player positions are
		// merged into one list.
		List<MiniPosInfo> plist = MonsterManager.Instance.GetAllPos(60/scaleH);
		for (int i = 0; i < plist.Count; i++) {
			poslist.Add(plist[i]);
		}
		plist = PlayerManager.Instance.GetPlayersPos(60/scaleH);
		for (int i = 0; i < plist.Count; i++) {
			poslist.Add(plist[i]);
		}
		maxCount = poslist.Count;
		CreateItem ();
		UpdateShowPos ();
	}

	List<MiniPosInfo> poslist = new List<MiniPosInfo>();

	void CreateItem()
	{
		// The pool only grows: when there are more positions than sprites, clones of the first
		// sprite are added under tranPos. UpdateShowPos hides the spare sprites.
		int haveCount = Flags.Count;
		int needMake = poslist.Count - haveCount;
		GameObject obj = Flags [0].gameObject;
		Transform tflag = myPanel.transform.FindChild ("Items/Map/tranPos");
		for (int i = 0; i < needMake; i++) {
			UISprite sp = GameObject.Instantiate(obj).GetComponent<UISprite>();
			Flags.Add(sp);
			sp.transform.parent = tflag;
			sp.name = "Pos"+Flags.Count;
			sp.transform.localPosition = Vector3.zero;
			sp.transform.localScale = Vector3.one;
		}
	}

	int maxCount;
	Vector3 temp = Vector3.zero;
	void UpdateShowPos()
	{
		Vector3 curPos = tplayer.localPosition;
		for (int i = 0; i < Flags.Count; i++) {
			if (i< maxCount)
			{
				// Each marker is placed by its offset from the player, with x and z scaled to
				// pixels on the tranPos node.
				temp = poslist[i].pos - curPos;
				Flags[i].gameObject.SetActive(true);
				Flags[i].transform.localPosition = new Vector3(scaleW * temp.x,scaleH * temp.z,0);
				MiniPosInfo miniInfo = poslist[i];
				// Any other type keeps the sprite the slot had last.
				switch(miniInfo.type)
				{
				case 1:
					Flags[i].spriteName = "npc_minimap";
					break;
				case 2:
					Flags[i].spriteName = "mst_minimap";
					break;
				case 3:
					Flags[i].spriteName = "player_minimap";
					break;
				}
			}
			else
				Flags[i].gameObject.SetActive(false);
		}
	}

	UISprite battleTank;
	private float flagScale = 1.66666666f;
	BattleResourceInfo curBattleInfo;
	UISprite[] battleRes = new UISprite[5];
	public void SetBattleRes()
	{
		curBattleInfo = DataManager.Instance.GetBattleResInfo ((int)SceneManager.CurMapID);
		if (curBattleInfo == null)
			return;
		// Only as many icons as the data lists, up to 5, are shown. The rest stay hidden from
		// HideBattleRes.
		for (int i = 0; i < battleRes.Length; i++) {
			if(i<curBattleInfo.list.Count)
			{
				battleRes[i].gameObject.SetActive(true);
				battleRes[i].spriteName = curBattleInfo.list[i].neutralIcon;
				battleRes[i].transform.localPosition = new Vector3(scaleW * curBattleInfo.list[i].posX,scaleH * curBattleInfo.list[i].posY,0);
			}
		}
	}

	void HideBattleRes()
	{
		for (int i = 0; i < battleRes.Length; i++) {
			battleRes[i].gameObject.SetActive(false);
		}
		battleTank.gameObject.SetActive (false);
	}

	public void UpdateBattleRes()
	{
		if (curBattleInfo == null)
			return;
		for (int i = 0; i < curBattleInfo.list.Count; i++) {
			int nowState = 0;
			// A resource with no state entry counts as 0, neutral. States 1 and 2 pick the red and
			// blue icons, and any other state sets an empty sprite name.
			if(DataManager.Instance.battleResState.ContainsKey(curBattleInfo.list[i].id))
			{
				nowState = DataManager.Instance.battleResState[curBattleInfo.list[i].id];
			}
			string icon = string.Empty;
			switch(nowState)
			{
			case 0:
				icon = curBattleInfo.list[i].neutralIcon;
				break;
			case 1:
				icon = curBattleInfo.list[i].redIcon;
				break;
			case 2:
				icon = curBattleInfo.list[i].blueIcon;
				break;
			}
			battleRes[i].spriteName = icon;
		}
	}

	public void UpdateTankPos(float posX,float posY,int state)
	{
		// Does nothing until InitMap has found the tank sprite. The position is scaled like the
		// resources, and any state other than 0, 1 or 2 keeps the previous sprite.
		if (battleTank == null)
			return;
		battleTank.gameObject.SetActive (true);
		switch(state)
		{
		case 0:
			battleTank.spriteName = "zhanche";
			break;
		case 1:
			battleTank.spriteName = "redcar";
			break;
		case 2:
			battleTank.spriteName = "bluecar";
			break;
		}
		battleTank.transform.localPosition = new Vector3(scaleW * posX,scaleH * posY,0);
	}
}
