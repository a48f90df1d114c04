/*
 * Switches the main player's state when it enters or leaves this trigger: curType is applied on
 * enter and otherType on exit. Only colliders named P_ followed by the main player's id count.
 */
using UnityEngine;
using System.Collections.Generic;

public class TriggerController : MonoBehaviour {

	public TriggerType curType;
	public TriggerType otherType;

	void OnTriggerEnter(Collider other)
	{
		ChangFightOrPeace(other, curType);
	}

	void OnTriggerExit(Collider other)
	{
		ChangFightOrPeace(other, otherType );
	}

	void ChangFightOrPeace(Collider other, TriggerType type)
	{
		// If the name's suffix fails to parse, id stays 0, and that 0 is then compared against
		// MainPlayerID.
		if (other.name.StartsWith ("P_")) 
		{
			uint id = 0;
			uint.TryParse (other.name.Replace ("P_", string.Empty), out id);
			if (id == UnitySingleton<PlayerManager>.Instance.MainPlayerID) 
			{
				switch (type) 
				{
				case TriggerType.TRIGGER_NPCTALK:
					{
						if(FindNPC())
						{
							PlayerState.SetState(EPlayerState.NPCTalk);
						}
						break;
					}
				case TriggerType.TRIGGER_PEACE:
					{
						PlayerState.SetState(EPlayerState.Peace);
						break;
					}
				case TriggerType.TRIGGER_FIGHT:
					{
						PlayerState.SetState(EPlayerState.Fight);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// True if any monster with m_MonsterType 1 stands within 2.5 units of the main player; the
	/// NPCTalk state is set only in that case.
	/// </summary>
	public bool FindNPC()
	{
		List<Monster> monsterList = UnitySingleton<MonsterManager>.Instance.GetAllMonster();
		for(int i = 0; i < monsterList.Count; i++)
		{
			if(monsterList[i].m_MonsterType == 1u
			   && Vector3.Distance(monsterList[i].GetPosition(), UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition()) <= 2.5f)
			{
				return true;
			}
		}
		return false;
	}
}
