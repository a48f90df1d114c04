/*
 * Plays scripted cutscenes ("movies") on the client. Loaded script assets fill static tables of
 * movies and region entries. Start copies one movie's steps into a list sorted by delay, hides
 * world objects and UI, and clones the main camera. FixedUpdate then advances an elapsed-time
 * counter, and whenever it passes the next step's delay, Execute takes that step's comma-separated
 * action string and sends it to a handler chosen by its first token. Stop runs when the steps run
 * out, on an End step, or when called from outside; it removes spawned actors and the camera,
 * restores visibility and UI, and may notify the server. All playback state is static, so Start
 * refuses to begin a second movie while one is playing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyScriptController : MonoBehaviour
{
	/// <summary>
	/// Region entries keyed by regionName followed by regionValue as text, e.g. name "gate" with
	/// value 2 gives key "gate2"; UpdateRegionInfo rebuilds the same key for its lookups.
	/// </summary>
	public static Dictionary<string, RegionInfo> regions = new Dictionary<string, RegionInfo>();
	/// <summary>
	/// Movies keyed by ID; loading an asset with an ID that is already present overwrites the
	/// earlier entry.
	/// </summary>
	public static Dictionary<int, MyScript> movies = new Dictionary<int, MyScript>();
	/// <summary>
	/// Seconds elapsed in the current movie, added to each FixedUpdate and compared with fNextTime.
	/// </summary>
	private static float temptime = 0;
	/// <summary>
	/// Clone of the main player made by a Create step with id 0; steps that use target id 0 act on
	/// it.
	/// </summary>
	private static Player instanPlayer;
	/// <summary>
	/// Camera made by CreateCamera for the movie; Camera and shake steps move it, and Stop destroys
	/// it.
	/// </summary>
	private static GameObject objCamera;

	private static GameObject mainCamera;

	/// <summary>
	/// Delay in milliseconds of the next step to run; -1 means no steps remain.
	/// </summary>
	private static int _nextTime = 0;

	public static int CurMovieID = 0;

	private static float fNextTime = 0;

	/// <summary>
	/// Always assign through this property so fNextTime stays in seconds, e.g. 2500 becomes 2.5f.
	/// </summary>
	private static int nextTime
	{
		get
		{
			return _nextTime;
		}
		set
		{
			_nextTime = value;
			fNextTime = _nextTime / 1000.0f;
		}
	}

	/// <summary>
	/// Index in steps of the next step to run; GetActionString advances it.
	/// </summary>
	private static int nextIndex = 0;
	public static bool startScript = false;
	/// <summary>
	/// Steps of the playing movie, sorted by ascending DelayTime in Start.
	/// </summary>
	private static List<ScriptStep> steps = new List<ScriptStep>();
	private static List<int> soundList = new List<int>();
	/// <summary>
	/// Server script id sent by Stop when nonzero, taken from the movie in Start.
	/// </summary>
	private static int endScript = 0;
	/// <summary>
	/// Whether the player was auto-fighting when the movie began (or as set by SetAutoFightServer);
	/// Stop uses it to choose between resuming auto fight and resuming path finding.
	/// </summary>
	private static bool AutoFight = false;
	/// <summary>
	/// Monsters spawned by Create steps, keyed by their script id; Stop kills them all and clears
	/// the table.
	/// </summary>
	private static Dictionary<uint, Monster> monsters = new Dictionary<uint, Monster>();
	/// <summary>
	/// Set from outside; while true, FixedUpdate runs no steps, and on that tick it resynchronises
	/// the timeline using talkTime, then clears the flag.
	/// </summary>
	public static bool bRefreshTalk = false;

	public static void SetAutoFightServer(bool bAuto)
	{
		AutoFight=bAuto;
	}
	/// <summary>
	/// Orders steps by ascending DelayTime. It returns 1 only when a is later and -1 otherwise,
	/// never 0, so steps with equal delays have no defined order after List.Sort.
	/// </summary>
	private static int MyComparer(ScriptStep a, ScriptStep b)
	{
		if (a != null && b != null && a.DelayTime > b.DelayTime)
		{
			return 1;
		}
		return -1;
	}

	/// <summary>
	/// Copies every movie and region entry from a loaded XMLScript asset into the static tables;
	/// entries with a key that already exists replace the old ones.
	/// </summary>
	public static void OnScriptLoaded(UnityEngine.Object ta)
	{
		XMLScript tag = ta as XMLScript;
		for (int i = 0; i < tag.movies.Count; i++)
		{
			movies[tag.movies[i].ID] = tag.movies[i];
		}
		for (int i = 0; i < tag.regionInfos.Count; i++)
		{
			regions[tag.regionInfos[i].regionName + tag.regionInfos[i].regionValue] = tag.regionInfos[i];
		}
		tag = null;
	}
	/// <summary>
	/// Hides the main player, other players, monsters, pets and dropped goods; ShowAllObject
	/// reverses each of these calls.
	/// </summary>
	private static void HideAllObject()
	{
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
		{
			UnitySingleton<PlayerManager>.Instance.MainPlayer.HideObj();
		}
		UnitySingleton<PlayerManager>.Instance.ShowAllPlayer(false);
		UnitySingleton<MonsterManager>.Instance.ShowAllMonster(false);
		UnitySingleton<PetManager>.Instance.ShowAllPet(false);
		UnitySingleton<GoodsManager>.Instance.ShowAllDropGoods(false);
	}
	private static void ShowAllObject()
	{
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
		{
			UnitySingleton<PlayerManager>.Instance.MainPlayer.ShowObj(true);
		}
		UnitySingleton<PlayerManager>.Instance.ShowAllPlayer(true);
		UnitySingleton<MonsterManager>.Instance.ShowAllMonster(true);
		UnitySingleton<PetManager>.Instance.ShowAllPet(true);
		UnitySingleton<GoodsManager>.Instance.ShowAllDropGoods(true);
	}

	/// <summary>
	/// Returns without playing while the loading scene is shown, while another movie runs, when the
	/// id is unknown (silently), or when the movie's MapID is nonzero and differs from the current
	/// map. A MapID of 0 therefore plays on any map.
	/// </summary>
	public static void Start(int id)
	{
		if (SceneManager.CurClientSceneType == ClientSceneType.SCENE_LOADING)
		{
			if (LOG.LogError) UnityEngine.Debug.LogError("正在Loading界面，无法播放");
			return;
		}
		if (startScript)
		{
			if (LOG.LogError) UnityEngine.Debug.LogError("还有小电影正在播放~~~~~");
			return;
		}
		
		if (movies.ContainsKey(id))
		{
			if (movies[id].MapID != 0 && movies[id].MapID != SceneManager.CurMapID)
			{
				if (LOG.LogError) UnityEngine.Debug.LogError("不在小电影播放地图:" + movies[id].MapID);
				return;
			}
			UnitySingleton<PlayerManager>.Instance.MainPlayer.CheckWillStopSKill();
			UnitySingleton<SoundManager>.Instance.StopAllRun();
			if (LOG.LogError) UnityEngine.Debug.LogError("StartMovie " + id);
			// Steps are copied into new ScriptStep objects, so sorting never reorders the movie's
			// own list.
			steps.Clear();
			for (int i = 0; i < movies[id].MovieSteps.Count; i++)
			{
				steps.Add(new ScriptStep(movies[id].MovieSteps[i].DelayTime, movies[id].MovieSteps[i].StrAction));
			}
			steps.Sort(MyComparer);
			CurMovieID = id;
			nextIndex = 0;
			// A movie with no steps gets -1 here, so the first FixedUpdate calls Stop.
			nextTime = GetNextTime();
			temptime = 0;
			startScript = true;
			soundList.Clear();
			endScript = movies[id].endScript;
			// Read before bAutoFight may be cleared below, so Stop can restore the player's
			// earlier state.
			AutoFight = UnitySingleton<PlayerManager>.Instance.MainPlayer.bAutoFight || UnitySingleton<PlayerManager>.Instance.MainPlayer.bAutoFightTemp;
			// When stopMove is 0, the player is halted, the auto-fight and find-way UI is hidden,
			// and the server is sent a stop message with the current x and z and the map id.
			if (movies[id].stopMove == 0)
			{
				UnitySingleton<PlayerManager>.Instance.MainPlayer.bAutoFight = false;
				UnitySingleton<UIManager>.Instance.ShowFindWay(false);
				UnitySingleton<UIManager>.Instance.ShowAutoFight(false);
				UnitySingleton<PlayerManager>.Instance.MainPlayer.StopMove();
				MSGC2S_C2LOGIC_SHAPEMOVE_STOP msg = new MSGC2S_C2LOGIC_SHAPEMOVE_STOP();
				msg.fEndX = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition().x;
				msg.fEndZ = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition().z;
				msg.regionid = SceneManager.CurMapID;
				UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
			}
			// NotHide other than 1 hides world objects for the movie; Stop tests the same flag to
			// show them again.
			if (movies[id].NotHide != 1)
			{
				HideAllObject();
				UnitySingleton<UIManager>.Instance.ShowBLTip(false);
			}
			App.scriptEffect.SetActive(true);
            UnitySingleton<UIManager>.Instance.HideMainEffect();
			UnitySingleton<UIManager>.Instance.ShowScriptClient(true);
			UnitySingleton<PlayerManager>.Instance.MainPlayer.CheckWillStopSKill();
			// mainui other than 1 swaps the main UI camera for the second one; Stop swaps back
			// only in the map scene when ShowUI is true.
			if (movies[id].mainui != 1)
			{
				UnitySingleton<UIManager>.Instance.HideUICamera();
				UnitySingleton<UIManager>.Instance.ShowUICamera2();
			}
			CreateCamera();
		}
	}
	/// <summary>
	/// Finds the object tagged MainCamera and builds a new camera with the same local pose, clear
	/// flags, field of view and far clip plane at depth 0. With no tagged camera it returns and
	/// objCamera keeps its old value, which is null after Stop has destroyed it, so Camera steps
	/// then do nothing.
	/// </summary>
	static void CreateCamera()
	{
		mainCamera = GameObject.FindWithTag("MainCamera");
		if (mainCamera == null)
		{
			return;
		}
		objCamera = new UnityEngine.GameObject();
		objCamera.transform.localPosition = mainCamera.transform.localPosition;
		objCamera.transform.localRotation = mainCamera.transform.localRotation;
		Camera camera = mainCamera.GetComponent<Camera>();
		Camera c2 = objCamera.AddComponent<Camera>();
		c2.clearFlags = camera.clearFlags;
		c2.fieldOfView = camera.fieldOfView;
		c2.farClipPlane = camera.farClipPlane;
		
		objCamera.transform.GetComponent<Camera>().depth = 0;
	}

	/// <summary>
	/// Returns the delay of the step at nextIndex, or -1 once the index has passed the end.
	/// </summary>
	private static int GetNextTime()
	{
		if (nextIndex < steps.Count)
		{
			return steps[nextIndex].DelayTime;
		}
		return -1;
	}
	/// <summary>
	/// Sets nextIndex to the count of steps whose delay is below time in milliseconds; because
	/// steps are sorted, that is the first step at or after time. Example: delays 0, 1000 and 3000
	/// with time 1500 give nextIndex 2.
	/// </summary>
	private static void SetNextIndex(float time)
	{
		nextIndex = 0;
		for (int i = 0; i < steps.Count; i++)
		{
			if (steps[i].DelayTime < time)
			{
				nextIndex++;
			}
		}
	}
	/// <summary>
	/// Returns the action of the current step and moves the index on; past the end it returns an
	/// empty string.
	/// </summary>
	private static string GetActionString()
	{
		if (nextIndex < steps.Count)
		{
			return steps[nextIndex++].StrAction;
		}
		return string.Empty;
	}

	public static void Stop(bool ShowUI = true)
	{
		if (movies.ContainsKey(CurMovieID))
		{
			// For the three listed map ids, the flag is set only when the movie's map is also the
			// current map.
			switch (movies[CurMovieID].MapID)
			{
				case 2006:
				case 4005:
				case 4006:
					{
						if (movies[CurMovieID].MapID == SceneManager.CurMapID)
							UILeft_new.up_start_elder_effect = true;
					}
					break;
			}
		}

		if (LOG.LogError) UnityEngine.Debug.LogError("StopMovie...");
		// Monsters are killed before the table is cleared, so none outlives the movie.
		foreach (Monster m in monsters.Values)
		{
			m.Death();
		}
		temptime = 0;
		nextIndex = 0;
		// Also sets fNextTime to 0 through the property setter.
		nextTime = 0;
		startScript = false;
		steps.Clear();
		monsters.Clear();
		
		UnityEngine.GameObject.Destroy(objCamera);
		if (instanPlayer != null)
		{
			UnityEngine.GameObject.Destroy(instanPlayer.gameObject);
		}
		if (movies[CurMovieID].NotHide != 1)
		{
			ShowAllObject();
			if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
			{
				UnitySingleton<PlayerManager>.Instance.MainPlayer.SetNameShow(true);
			}
		}
		UnitySingleton<UIManager>.Instance.HideBlackScreen();
		// With no main player, only CurMovieID is reset; the server notice, auto-fight restore,
		// sound, UI and effect cleanup below are skipped.
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
		{
			CurMovieID = 0;
			return;
		}
		if (SceneManager.CurClientSceneType == ClientSceneType.SCENE_MAP)
		{
			if (ShowUI)
			{
				UnitySingleton<UIManager>.Instance.HideUICamera2();
				UnitySingleton<UIManager>.Instance.ShowUICamera();
				UnitySingleton<UIManager>.Instance.ShowWaitGuide_();
			}
		}
		// Sends the end script with the movie id before CurMovieID is reset at the end.
		if (endScript != 0)
		{
			MSGC2S_RUNCLIENTSCRIPT msg = new MSGC2S_RUNCLIENTSCRIPT();
			msg.scriptid = endScript;
			msg.clientid = CurMovieID;
			UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
		}
		if (AutoFight)
		{
			UnitySingleton<PlayerManager>.Instance.MainPlayer.SetAutoFight(true,false);
		}
		else
		{
			UnitySingleton<PlayerManager>.Instance.MainPlayer.FindNextWay();
		}

		for (int i = 0; i < soundList.Count; i++)
		{
			UnitySingleton<SoundManager>.Instance.StopSound(soundList[i]);
		}
		soundList.Clear();
		UnitySingleton<UIManager>.Instance.HideTalkMoive();
		UnitySingleton<UIManager>.Instance.DestroyEffect();
		UnitySingleton<UIManager>.Instance.ShowMainLabel(0, Vector3.zero, 0f, true);
		UnitySingleton<UIManager>.Instance.ShowScriptClient(false);
		UnitySingleton<UIManager>.Instance.ShowBLTip(true);
		UnitySingleton<UIManager>.Instance.GTip_BRTryShow();
		// Children of the effect container, which include the player clone and spawned monsters
		// parented there, are destroyed after 0.1 s, and the container is turned off.
		for (int i = 0; i < App.scriptEffect.transform.childCount; i++)
		{
			GameObject.Destroy(App.scriptEffect.transform.GetChild(i).gameObject, 0.1f);
		}
		App.scriptEffect.SetActive(false);
		CurMovieID = 0;
	}
	
	/// <summary>
	/// Runs once per physics tick. When nextTime is -1 the movie stops; otherwise one Execute runs
	/// once the elapsed time passes the next delay. Example: with a 0.02 s step, a step at 100 ms
	/// fires on the first tick where temptime exceeds 0.1.
	/// </summary>
	void FixedUpdate()
	{
		if (startScript && CurMovieID != 0)
		{
			temptime += Time.fixedDeltaTime;
			if (nextTime == -1)
			{
				Stop();
			}
			else 
				if (temptime > fNextTime && !bRefreshTalk)
				{
					Execute();
				}
		}
		// Resynchronises after a talk: the new time in milliseconds is the delay of the last
		// executed step plus talkTime, later steps are found from it, and it is converted to
		// seconds. Example: last step at 2000 ms with talkTime 500 gives 2500 ms, skips steps
		// under 2500, and sets temptime to 2.5.
		if (bRefreshTalk)
		{
			if (nextIndex>0)
				temptime = steps[nextIndex - 1].DelayTime + talkTime;
			else
				temptime = talkTime;
			SetNextIndex(temptime);
			temptime /= 1000.0f;
			nextTime = GetNextTime();
			bRefreshTalk = false;
		}
		// Region changes are applied every tick, whether or not a movie is playing.
		UpdateRegionInfo();
	}
	
	/// <summary>
	/// Takes the current step's action, then, when the following step has the same delay,
	/// recursively executes it before dispatching its own action. All steps sharing a delay
	/// therefore run on one tick in reverse order: steps A then B at 1000 ms dispatch B first. The
	/// innermost call sets nextTime to the next distinct delay, or to -1 after the last step.
	/// </summary>
	private void Execute()
	{
		string s = GetActionString();
		if (GetNextTime() == nextTime && nextTime != -1)//纠正错误 
		{
			Execute();
		}
		else
		{
			nextTime = GetNextTime();
		}
		string[] strs = s.Split(',');
		if (strs.Length > 0)
		{
			switch (strs[0])
			{
				case "Create":
					OnCreate(strs);
					break;
				case "Move":
					OnMove(strs);
					break;
				case "Rotation":
					OnRotation(strs);
					break;
				case "Action":
					OnAction(strs);
					break;
				case "Effect":
					OnEffect(strs);
					break;
				case "Animation":
					OnAnimation(strs);
					break;
				case "Talk":
					OnTalk(strs);
					break;
				case "Skill":
					OnSkill(strs);
					break;
				case "Sound":
					OnSound(strs);
					break;
				case "Script":
					OnScript(strs);
					break;
				case "Death":
					OnDeath(strs);
					break;
				case "MainPlayer":
					OnMain(strs);
					break;
				case "Camera":
					OnCamera(strs);
					break;
				case "Screen":
					OnScreen(strs);
					break;
				case "End":
					OnEnd();
					break;
				default:
					if (LOG.LogError) UnityEngine.Debug.LogError("没有这个关键字：" + strs[0]);
					break;
			}
		}
		else
		{
			if (LOG.LogError) UnityEngine.Debug.LogError("ERROR movie: " + s);
		}
	}
	
	/// <summary>
	/// Expects Create,name,id,modelID,x,z,rot with an optional state. Id 0 makes the player clone:
	/// x and z both 0 place it at the main player, and rot 0 takes the main player's yaw. Other ids
	/// spawn a monster and overwrite any entry with that id. Non-numeric fields make Parse throw.
	/// </summary>
	private void OnCreate(string[] strs)
	{
		if (strs.Length >= 7)
		{
			string name = strs[1];
			uint id = uint.Parse(strs[2]);
			int modelID = int.Parse(strs[3]);
			float fx = float.Parse(strs[4]);
			float fz = float.Parse(strs[5]);
			float rot = float.Parse(strs[6]);
			byte state = 0;
			if (strs.Length > 7)
			{
				state = byte.Parse(strs[7]);
			}
			if (id == 0)
			{
				if (fx == 0 && fz == 0)
				{
					fx = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition().x;
					fz = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition().z;
				}
				if (rot == 0)
				{
					rot = UnitySingleton<PlayerManager>.Instance.MainPlayer.transform.localRotation.eulerAngles.y;
				}
				rot += 0.01f;
				CreatePlayer(fx, fz, rot, state);
			}
			else
			{
				monsters[id] = CreateMonster(id, modelID, name, fx, fz, rot, 1f, state);
			}
		}
		else
		{
			if (LOG.LogError) UnityEngine.Debug.LogError("Create ERROR!");
		}
	}

	/// <summary>
	/// Any nonzero state creates the clone in the riding state. It is parented under the effect
	/// container, so Stop's cleanup removes it.
	/// </summary>
	void CreatePlayer(float fx, float fz, float rot, int state = 0)
	{
		Global.MainCreateType = CreateType.NormalUse;
		RoleState rs = RoleState.NORMAL;
		if (state != 0)
		{
			rs = RoleState.RIDE;
		}
		instanPlayer = UnitySingleton<PlayerManager>.Instance.CreateMainPlayerClone(6666, rs, rot, true, ModelSpecialType.Type_Movie);
		instanPlayer.transform.parent = App.scriptEffect.transform;
		instanPlayer.gameObject.SetActive(true);
		instanPlayer.SetCurPos(fx, fz);
	}

	/// <summary>
	/// Builds a monster on a pooled empty object, taking scale and, when modelID is 0, the model id
	/// from the data entry named by name. It is parented under the effect container for cleanup.
	/// </summary>
	Monster CreateMonster(uint id, int modelID, string name, float px, float pz, float rot = 0f, float scale = 1f, byte born = 0)
	{
		GameObject monster = UnitySingleton<PoolManager>.Instance.GetPool("empobj").GetObject();
		monster.transform.parent = App.scriptEffect.transform;
		monster.name = "M_" + id;
		monster.layer = LayerMask.NameToLayer("Monster");
		Monster mon = monster.AddComponent<Monster>();
		mon.SetBornState(born);
		mon.fScale = UnitySingleton<DataManager>.Instance.GetMonster(name).baseProperty.fScale;
		mon.OrgName = name;
		mon.GraphicsID = modelID == 0 ? UnitySingleton<DataManager>.Instance.GetMonster(name).baseProperty.ModelID : modelID;
		mon.cHide = false;
		mon.SetIsAlive(true);
		mon.Init(id);
		mon.cRotation = Quaternion.Euler(new Vector3(0, rot, 0));
		mon.CreateModel();
		mon.SetCurPos(px, pz);
		return mon;
	}
	
	/// <summary>
	/// Expects exactly Move,id,x,z. Scene x and z are turned into a world position by GetRealVec;
	/// ids that are neither 0 nor spawned are ignored.
	/// </summary>
	void OnMove(string[] strs)
	{
		if (strs.Length == 4)
		{
			uint id = uint.Parse(strs[1]);
			float fx = float.Parse(strs[2]);
			float fz = float.Parse(strs[3]);
			if (id == 0)
			{
				instanPlayer.AutotoMoveByMsg(instanPlayer.GetPosition(), SceneManager.CurSceneInfo.GetRealVec(fx, fz));
			}
			else
			if(monsters.ContainsKey(id))
			{
					monsters[id].AutotoMoveByMsg(monsters[id].GetPosition(), SceneManager.CurSceneInfo.GetRealVec(fx, fz));
			}
		}
		else
		{
			if (LOG.LogError) UnityEngine.Debug.LogError("Move ERROR!");
		}
	}
	
	/// <summary>
	/// Expects Rotation,id,yaw and sets only the y angle.
	/// </summary>
	void OnRotation(string[] strs)
	{
		if (strs.Length == 3)
		{
			uint id = uint.Parse(strs[1]);
			float rot = float.Parse(strs[2]);

			if (id == 0)
			{
				instanPlayer.SetRotation(new Vector3(0,rot,0));
			}
			else
			if(monsters.ContainsKey(id))
			{
				monsters[id].SetRotation(new Vector3(0,rot,0));
			}
		}
		else
		{
			if (LOG.LogError) UnityEngine.Debug.LogError("Rotation ERROR!");
		}
	}
	
	/// <summary>
	/// Expects Action,id,actionID; unknown nonzero ids are ignored.
	/// </summary>
	void OnAction(string[] strs)
	{
		if (strs.Length == 3)
		{
			uint id = uint.Parse(strs[1]);
			int actionID = int.Parse(strs[2]);

			if (id == 0)
			{
				instanPlayer.PlayAction(actionID);
			}
			else
			if (monsters.ContainsKey(id))
			{
					monsters[id].PlayAction(actionID);
			}
			
		}
		else
		{
			if (LOG.LogError) UnityEngine.Debug.LogError("Action ERROR!");
		}
	}
	
	/// <summary>
	/// The second field selects the effect kind. Durations are given in milliseconds and converted
	/// to seconds, and a duration of 0 plays for 10000 s with the last flag false.
	/// </summary>
	void OnEffect(string[] strs)
	{
		int modelType = 0;
		if (strs.Length < 2)
		{
			if (LOG.LogError) UnityEngine.Debug.LogError("Effect ERROR!");
			return;
		}
		modelType = int.Parse(strs[1]);
		if (modelType == 1)//point
		{
			if (strs.Length == 6)
			{
				int effectID = int.Parse(strs[2]);
				float x = float.Parse(strs[3]);
				float z = float.Parse(strs[4]);
				float time = float.Parse(strs[5]) / 1000f;
				if (time == 0)
				{
					UnitySingleton<EffectManager>.Instance.PlaySimplePoint(effectID, SceneManager.CurSceneInfo.GetRealVec(x, z), 10000f, false);
				}
				else
				{
					UnitySingleton<EffectManager>.Instance.PlaySimplePoint(effectID, SceneManager.CurSceneInfo.GetRealVec(x, z), time);
				}
			}
			else
			{
				if (LOG.LogError) UnityEngine.Debug.LogError("Effect ERROR!");
			}
		}
		else if (modelType == 2)//在对象身上的特效
		{
			if (strs.Length == 6)
			{
				int effectID = int.Parse(strs[2]);
				uint id = uint.Parse(strs[3]);
				int bindPoint = int.Parse(strs[4]);
				float time = float.Parse(strs[5]) / 1000f;
				// A monster with the given id replaces the clone chosen for id 0.
				Role r = new Role();
				if (id == 0)
				{
					r = instanPlayer;
				}
				if (monsters.ContainsKey(id))
				{
					r = monsters[id];
				}
				if (r != null)
				{
					if (time == 0)
					{
						UnitySingleton<EffectManager>.Instance.PlaySimpleOnRole(effectID, r, bindPoint, 10000f, false);
					}
					else
					{
						UnitySingleton<EffectManager>.Instance.PlaySimpleOnRole(effectID, r, bindPoint, time);
					}
				}
				else
				{
					if (LOG.LogError) UnityEngine.Debug.LogError("没找对对象: " + id);
				}
			}
			else
			{
				if (LOG.LogError) UnityEngine.Debug.LogError("Effect ERROR!");
			}
		}
		else if (modelType == 3 || modelType == 4)//UI加特效
		{
			if (strs.Length == 6)
			{
				int effectID = int.Parse(strs[2]);
				float x = float.Parse(strs[3]);
				float y = float.Parse(strs[4]);
				float time = float.Parse(strs[5]) / 1000f;
				// x and y scale the TopRight anchor's local position, e.g. an anchor at (400, 300)
				// with x 0.5 and y -1 gives (200, -300).
				Vector3 vct = UnitySingleton<UIManager>.Instance.transform.FindChild("TopRight").localPosition;
				switch (modelType)
				{
					case 3:
						UnitySingleton<UIManager>.Instance.ShowMainEffect(effectID, new Vector3(vct.x * x, vct.y * y, 0), time);
						break;
					case 4:
						UnitySingleton<UIManager>.Instance.ShowMainLabel(effectID, new Vector3(vct.x * x, vct.y * y, 0), time);
						break;
					default:
						break;
				}
			}
			else
			{
				if (LOG.LogError) UnityEngine.Debug.LogError("Effect ERROR!");
			}
		}
		else if (modelType == 5)//point
		{
			// Unlike kind 1, the position is used as given, with no GetRealVec conversion.
			if (strs.Length == 7)
			{
				int effectID = int.Parse(strs[2]);
				float x = float.Parse(strs[3]);
				float y = float.Parse(strs[4]);
				float z = float.Parse(strs[5]);
				float time = float.Parse(strs[6]) / 1000f;
				if (time == 0)
				{
					UnitySingleton<EffectManager>.Instance.PlaySimplePoint(effectID, new Vector3(x,y,z), 10000f, false);
				}
				else
				{
					UnitySingleton<EffectManager>.Instance.PlaySimplePoint(effectID, new Vector3(x, y, z), time);
				}
			}
			else
			{
				if (LOG.LogError) UnityEngine.Debug.LogError("Effect ERROR!");
			}
		}
		else if (modelType == 6)//SD表情
		{
			if (strs.Length == 5)
			{
				int effectID = int.Parse(strs[2]);
				float time = float.Parse(strs[3]) / 1000f;
				UnitySingleton<UIManager>.Instance.ShowSDEffect(effectID, time, strs[4]);
			}
			else
			{
				if (LOG.LogError) UnityEngine.Debug.LogError("Effect ERROR!");
			}
		}
	}
	
	/// <summary>
	/// Expects Animation,child,Play|Stop|Reset with an optional clip name, looked up under the
	/// scene root named SCENE. The child is activated even when it has no Animation, and Reset does
	/// nothing without a clip name.
	/// </summary>
	void OnAnimation(string[] strs)
	{
		if (strs.Length < 3)
		{
			if (LOG.LogError) UnityEngine.Debug.LogError("OnAnimation ERROR!");
			return;
		}
		GameObject obj = UnityEngine.GameObject.Find("SCENE");
		if (obj != null)
		{
			Transform mo = obj.transform.FindChild(strs[1]);
			if (mo != null)
			{
				mo.gameObject.SetActive(true);
				Animation ani = mo.GetComponent<Animation>();
				if (ani != null)
				{
					if (strs[2] == "Play")
					{
						if (strs.Length > 3)
						{
							ani.Play(strs[3]);
						}
						else
						{
							ani.Play();
						}
					}
					else if (strs[2] == "Stop")
					{
						if (strs.Length > 3)
						{
							ani.Stop(strs[3]);
						}
						else
						{
							ani.Stop();
						}
					}
					else if (strs[2] == "Reset")
					{
						if (strs.Length > 3)
						{
							StartCoroutine(rSET(ani,strs[3]));
						}
					}
				}
				ani = null;
			}
			mo = null;
		}
		obj = null;
	}

	/// <summary>
	/// Rewinds the clip to time 0, plays it for one frame so its first pose is applied, then stops
	/// it.
	/// </summary>
	IEnumerator rSET(Animation an,string name)
	{
		an[name].normalizedTime = 0;
		an.Play(name);
		yield return 1;
		an.Stop(name);
		yield break;
	}

	/// <summary>
	/// Milliseconds added to the timeline when a talk resynchronisation runs; OnTalk resets it to
	/// 0, so any other value has to be set from outside.
	/// </summary>
	public static int talkTime = 0;

	/// <summary>
	/// Expects Talk,id and shows that talk dialog in the UI.
	/// </summary>
	void OnTalk(string[] strs)
	{
		talkTime = 0;
		if (strs.Length == 2)
		{
			int id = int.Parse(strs[1]);
			UnitySingleton<UIManager>.Instance.AddTalkMovie(id, 0, 0, 0, 0);
		}
		else
		{
			if (LOG.LogError) UnityEngine.Debug.LogError("Talk ERROR!");
		}
	}
	
	/// <summary>
	/// Expects Skill,id,level,skillID,target. Id 0 uses the real main player, activated first,
	/// rather than the clone.
	/// </summary>
	void OnSkill(string[] strs)
	{
		if (strs.Length == 5)
		{
			uint id = uint.Parse(strs[1]);
			int skillLv = int.Parse(strs[2]);
			int skillID = int.Parse(strs[3]);
			int targetID = int.Parse(strs[4]);
			if (id == 0)
			{
				UnitySingleton<PlayerManager>.Instance.MainPlayer.gameObject.SetActive(true);
				UnitySingleton<PlayerManager>.Instance.MainPlayer.PlaySkill(skillID, 1, skillLv, 0, targetID);
			}
			else
			if (monsters.ContainsKey(id))
			{
				Role r = monsters[id];
				r.PlaySkill(skillID, 1, skillLv, 0, targetID);
			}
		}
		else
		{
			if (LOG.LogError) UnityEngine.Debug.LogError("Skill ERROR!");
		}
	}
	
	/// <summary>
	/// An unreadable sound id falls back to 0 through TryParse instead of throwing.
	/// </summary>
	void OnSound(string[] strs)
	{
		if (strs.Length == 2)
		{
			int id = 0;
			int.TryParse(strs[1], out id);
			UnitySingleton<SoundManager>.Instance.PlaySound(id, false);
		}
		else
		{
			if (LOG.LogError) UnityEngine.Debug.LogError("Sound ERROR!");
		}
	}
	
	/// <summary>
	/// Expects nine fields: Camera, mode, three position numbers, three rotation numbers and a
	/// duration in milliseconds parsed as an integer. With any other count it logs and carries on
	/// with zeros.
	/// </summary>
	void OnCamera(string[] strs)
	{
		int id = 0;
		Vector3 vctPos = Vector3.zero;
		Vector3 vctRot = Vector3.zero;
		float time = 0;
		if (strs.Length == 9)
		{
			id = int.Parse(strs[1]);
			vctPos = new Vector3(float.Parse(strs[2]), float.Parse(strs[3]), float.Parse(strs[4]));
			vctRot = new Vector3(float.Parse(strs[5]), float.Parse(strs[6]), float.Parse(strs[7]));
			time = int.Parse(strs[8]) / 1000f;
		}
		else
		{
			if (LOG.LogError) UnityEngine.Debug.LogError("Camera ERROR!");
		}
		if (null == objCamera)
		{
			return;
		}
		// In mode 1, an all-zero target position keeps the camera where it is. In any other mode,
		// an all-zero first vector is replaced by the camera's current Euler angles, and both
		// vectors go to the rotation tween.
		if (id == 1)
		{
			if (vctPos.Equals(Vector3.zero))
			{
				vctPos = objCamera.transform.localPosition;
			}

			Helper.DoTweenPosition(objCamera, vctPos, vctRot, time);
		}
		else
		{
			if (vctPos.Equals(Vector3.zero))
			{
				vctPos = objCamera.transform.localRotation.eulerAngles;
			}

			Helper.DoTweenRotation(objCamera, vctPos, vctRot, time);
		}
	}
	
	/// <summary>
	/// Type 1 shakes the movie camera and needs exactly seven fields. Any other type shows a black
	/// screen from back and time, with an optional direction. Wrong field counts are ignored
	/// silently.
	/// </summary>
	void OnScreen(string[] strs)
	{
		int type = 0;
		if (strs.Length < 2)
		{
			if (LOG.LogError) UnityEngine.Debug.LogError("Effect ERROR!");
			return;
		}
		type = int.Parse(strs[1]);
		if (type == 1)//震动
		{
			if (strs.Length == 7)
			{
				float size = float.Parse(strs[2]);
				float time = float.Parse(strs[3]);
				float delay = float.Parse(strs[4]);
				float speed = float.Parse(strs[5]);
				int runType = int.Parse(strs[6]);
				UnitySingleton<UIManager>.Instance.SetShake(objCamera, size, time, delay, speed, (EShakeType)runType);
			}
		}
		else 
		{
			if (strs.Length >= 4)
			{
				int back = int.Parse(strs[2]);
				float time = float.Parse(strs[3]);
				int direct = 0;
                if (strs.Length > 4)
				{
					direct = int.Parse(strs[4]);
				}
				UnitySingleton<UIManager>.Instance.ShowBlackScreen(back, time, false, direct);
			}
		}
	}
	
	/// <summary>
	/// Id 0 destroys the player clone; other ids kill the monster and remove it from the table, so
	/// Stop will not kill it again.
	/// </summary>
	void OnDeath(string[] strs)
	{
		if (strs.Length == 2)
		{
			uint id = uint.Parse(strs[1]);
			if (id == 0)
			{
				if (instanPlayer != null)
				{
					UnityEngine.GameObject.Destroy(instanPlayer.gameObject);
				}
				return;
			}
			if (monsters.ContainsKey(id))
			{
				monsters[id].Death();
				monsters.Remove(id);
			}
		}
		else
		{
			if (LOG.LogError) UnityEngine.Debug.LogError("Death ERROR!");
		}
	}
	/// <summary>
	/// Shows the main player and its name only when the value is 1, and hides both otherwise.
	/// </summary>
	void OnMain(string[] strs)
	{
		if (strs.Length == 2)
		{
			int id = int.Parse(strs[1]);
			UnitySingleton<PlayerManager>.Instance.MainPlayer.ShowObj(id == 1);
			UnitySingleton<PlayerManager>.Instance.MainPlayer.SetNameShow(id == 1);
		}
		else
		{
			if (LOG.LogError) UnityEngine.Debug.LogError("MainPlayer ERROR!");
		}

	}
	
	/// <summary>
	/// Asks the server to run the given script, tagged with the current movie id.
	/// </summary>
	void OnScript(string[] strs)
	{
		if (strs.Length == 2)
		{
			int id = int.Parse(strs[1]);
			MSGC2S_RUNCLIENTSCRIPT msg = new MSGC2S_RUNCLIENTSCRIPT();
			msg.scriptid = id;
			msg.clientid = CurMovieID;
			UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
		}
		else
		{
			if (LOG.LogError) UnityEngine.Debug.LogError("Skill ERROR!");
		}
	}

    /// <summary>
    /// Ends the movie at once; any steps left over are discarded by Stop.
    /// </summary>
    void OnEnd()
    {
        Stop();
    }


	/// <summary>
	/// Set by SetRegionChange and consumed once by the next FixedUpdate.
	/// </summary>
	static bool needUpdateRegion = false;

	public static void SetRegionChange()
	{
		needUpdateRegion = true;
	}

	/// <summary>
	/// For each name and value in SceneManager.RegionValue, applies the entry stored under the
	/// joined key, e.g. "gate" with 2 looks up "gate2".
	/// </summary>
	void UpdateRegionInfo()
	{
		if (needUpdateRegion)
		{
			needUpdateRegion = false;
			foreach (KeyValuePair<string, int> r in SceneManager.RegionValue)
			{
				if (regions.ContainsKey(r.Key + r.Value))
				{
					SetRegionInfo(r.Key, r.Value);
				}
			}
		}
	}
	/// <summary>
	/// Acts only when the entry belongs to the current map, and sets the named child of SCENE
	/// active exactly when the entry's state is 1.
	/// </summary>
	void SetRegionInfo(string _name, int value)
	{
		RegionInfo ri = regions[_name + value];
		if (ri != null && ri.regionID == SceneManager.CurMapID)
		{
			GameObject obj = GameObject.Find("SCENE");
			if (obj != null)
			{
				Transform mo = obj.transform.FindChild(ri.objectName);
				if (mo != null)
				{
					mo.gameObject.SetActive(ri.state == 1);
				}
				mo = null;
			}
		}
	}
}
