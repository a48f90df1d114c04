using System.Runtime.CompilerServices;
using UnityEngine;
using DragonSys;

/// <summary>
/// Window type with no members of its own here; behaviour comes from UIWindow.
/// </summary>
public class UIFightInfo : UIWindow
{
}
