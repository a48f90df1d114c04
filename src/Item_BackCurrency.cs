using CSProtocol;
using GCGame;
using GCGame.Table;
using Protocol;
using UnityEngine;

/// <summary>
/// Has no members.
/// </summary>
public class Item_BackCurrency : MonoBehaviour
{

}
