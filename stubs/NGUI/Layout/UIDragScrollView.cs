// Stand-in for NGUI: UIDragScrollView, which hands presses and drags on its object to the scroll view above it.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	UIScrollView target
	{
		get
		{
			if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
			return scrollView;
		}
	}

	void OnPress(bool pressed)
	{
		if (enabled && target != null) target.Press(pressed);
	}

	void OnDrag(Vector2 delta)
	{
		if (enabled && target != null) target.Drag(delta);
	}
}
