/*
 * Runs a configured action when the main player enters or leaves this trigger: showing or hiding
 * obj, starting a client script, or asking the server to run one. _Enter and _Exit choose the
 * action. A collider counts only if it has a Player component whose IsMain is set. On Awake the
 * object deactivates itself unless the current map is listed in MapID.
 */
using UnityEngine;

public class TriggerEvent : MonoBehaviour {

	public enum  ETriggerEvent
	{
		Nothing	= 0,
		ShowObject = 1,
		HideObject = 2,
		ClientScript = 3,
		ServerScript = 4,
	}
	
	public GameObject obj;
	public uint[] MapID;
	public ETriggerEvent _Enter;
	public ETriggerEvent _Exit;
	public int _ScriptID;
	private bool hasEnter = false;

	void Awake()
	{
		// A null or empty MapID keeps the trigger active on every map.
		if(MapID != null && MapID.Length > 0){
			for(int i = 0; i< MapID.Length; i ++){
				if(MapID[i] == SceneManager.CurMapID){
					return;
				}
			}
			gameObject.SetActive(false);
		}
	}

	void _OnEvent(ETriggerEvent _event){
		switch (_event) {
		case ETriggerEvent.ShowObject:
			_ShowObject();
			break;
		case ETriggerEvent.HideObject:
			_HideObject();
			break;
		case ETriggerEvent.ClientScript:
			_ClientScript();
			break;
		case ETriggerEvent.ServerScript:
			_ServerScript();
			break;
		default:
			break;
		}
	}

	void _HideObject(){
		if(obj != null)
			obj.SetActive(false);
	}
	void _ShowObject(){
		if(obj != null)
			obj.SetActive(true);
	}

	/// <summary>
	/// Starts the script at most once per instance. When MyScriptController knows the script, it
	/// must also pass the region value, level, quest state and not-already-run checks. A failed
	/// check returns before hasEnter is set, so the next entry tries again.
	/// </summary>
	void _ClientScript(){

		if(hasEnter)
			return;
		// An id missing from movies skips every check and goes straight to Start.
		if(MyScriptController.movies.ContainsKey(_ScriptID))
		{
			MyScript m = MyScriptController.movies[_ScriptID];
			if(!string.IsNullOrEmpty(m.regionName))
			{
				if(SceneManager.RegionValue.ContainsKey(m.regionName))
				{
					if(SceneManager.RegionValue[m.regionName] != m.regionValue)
					{
						if(LOG.LogError)
							Debug.LogError("场景变量:" + m.regionName + "未达到对应值:" + m.regionValue + "  当前值为:" + SceneManager.RegionValue[m.regionName] );
						return;
					}
				}
				else
				{
					if(LOG.LogError)
						Debug.LogError("未找到当前场景变量:" + m.regionName);
					return;
				}
				
			}
			if(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < m.Lvl)
			{
				if(LOG.LogError)
					Debug.LogError("Trigger 等级不足:" + m.Lvl);
				return;
			}
			if(m.qID != 0 && m.gID != 0)
			{
				Quest q = UnitySingleton<QuestManager>.Instance.GetQuestByID(m.qID, m.gID);
				if(q == null)
				{
					if(LOG.LogError)
						Debug.LogError("Trigger 找不到任务: gid" + m.gID + " qid" + m.qID);
					return;
				}
				else if((int)q.mQuestState != m.qState)
				{
					if(LOG.LogError)
						Debug.LogError("Trigger 没达到任务条件: gid" + m.gID + " qid" + m.qID + "  state:" + m.qState);
					return;
				}
			}
			
			// ScriptName serves as a player data key, and a stored value of 1 blocks the script.
			if(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(m.ScriptName) == 1)
			{
				if(LOG.LogError)
					Debug.LogError("Trigger 已经触发过:ScriptName " +  m.ScriptName );
				return;
			}
		}
		hasEnter = true;
		MyScriptController.Start(_ScriptID);

	}

	/// <summary>
	/// Has no once-only guard: every event sends the request again while the player data Server_
	/// plus the id equals 1, and nothing is sent for ids of 0 or below.
	/// </summary>
	void _ServerScript(){
		
		if(_ScriptID > 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("Server_"+_ScriptID) == 1)
		{
			MSGC2S_RUNCLIENTSCRIPT msg = new MSGC2S_RUNCLIENTSCRIPT();
			msg.scriptid = _ScriptID;
			msg.clientid = 6666;
			UnitySingleton<NetManager>.Instance.SendMsg(msg);
		}
	}

	bool IsMainPlayer(Collider collider){
		return collider != null && collider.GetComponent<Player>() != null && collider.GetComponent<Player>().IsMain;
	}

	void OnTriggerEnter(Collider other)
	{
		if(IsMainPlayer(other))
			_OnEvent(_Enter);
	}

	void OnTriggerExit(Collider other)
	{
		if(IsMainPlayer(other))
			_OnEvent(_Exit);
	}
}
