/*
 * Window type that adds no behaviour of its own to UIWindow.
 */
using UnityEngine;

public class UIUpgradeActive : UIWindow
{
	public UIUpgradeActive()
	{
	}
}
