/*
 * NPC is a Role subclass that adds no behaviour of its own.
 */
using UnityEngine;

#region npc
public class NPC : Role
{
    
    public NPC()
    {

    }
    
}
#endregion
