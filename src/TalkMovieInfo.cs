/*
 * Carries one talk entry's group, quest, state and NPC identifiers plus an object; Clear resets
 * every field to zero, null or empty.
 */
using UnityEngine;

public class TalkMovieInfo
{
	public int id;
	public int groupID;
	public int questID;
	public int questState;
	public int NpcID;
	public string NpcOrgName;
	public BaseObject obj;

	public TalkMovieInfo()
	{
	}

	public void Clear()
	{
		id = 0;
		groupID = 0;
		questID = 0;
		questState = 0;
		NpcID = 0;
		obj = null;
		NpcOrgName = string.Empty;
	}
}
