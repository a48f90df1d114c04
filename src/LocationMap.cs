using UnityEngine;
using Games.MiniMap;
using GCGame.Table;
using CSProtocol;
/// <summary>
/// Has no members.
/// </summary>
public class LocationMap : MonoBehaviour
{
}
