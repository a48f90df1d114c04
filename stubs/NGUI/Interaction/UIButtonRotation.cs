// Stand-in for NGUI: UIButtonRotation, which turns a button's target while it is hovered or pressed.
using UnityEngine;

public class UIButtonRotation : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = Vector3.zero;
	public Vector3 pressed = Vector3.zero;

	Quaternion mRot;
	bool mStarted = false;

	void Start()
	{
		if (mStarted) return;
		mStarted = true;
		if (tweenTarget == null) tweenTarget = transform;
		mRot = tweenTarget.localRotation;
	}

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		Start();
		tweenTarget.localRotation = isPressed ? mRot * Quaternion.Euler(pressed) : mRot;
	}
}
