/*
 * UIWindow subclass that adds only an empty constructor.
 */
using UnityEngine;

public class UISocial : UIWindow {


	public UISocial()
	{

	}



}
