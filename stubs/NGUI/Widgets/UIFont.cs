// Stand-in for NGUI: UIFont, a font asset wrapping a dynamic (system) font.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	Font mDynamicFont;

	public Font dynamicFont
	{
		get { return mDynamicFont; }
		set { mDynamicFont = value; }
	}
}
