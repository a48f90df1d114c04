using Engine;
using UnityEngine;
using Release;

/// <summary>
/// Upgrade window with no behaviour beyond UIWindow.
/// </summary>
public class UIUpgradeActive : UIWindow
{
	public UIUpgradeActive()
	{
	}
}
