using UnityEngine;
using FastBuf;

/// <summary>
/// Empty window class.
/// </summary>
public class UIBossResult : UIWindow 
{

}
