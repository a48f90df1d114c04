// Stand-in for NGUI: SpringPanel, which slides a panel to a target position over several frames, keeping its clip region in place.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public float strength = 10f;
	public OnFinished onFinished;

	Vector3 mTarget = Vector3.zero;
	bool mHasTarget = false;
	UIPanel mPanel;
	UIScrollView mDrag;

	/// <summary>Where the panel's local position is heading. Until a target is given the spring stays still.</summary>
	public Vector3 target
	{
		get { return mTarget; }
		set { mTarget = value; mHasTarget = true; }
	}

	void Start()
	{
		mPanel = GetComponent<UIPanel>();
		mDrag = GetComponent<UIScrollView>();
	}

	void Update() { AdvanceTowardsPosition(); }

	/// <summary>One frame of the spring: moves the panel by the step and the clip offset back by it, so the view slides.</summary>
	protected virtual void AdvanceTowardsPosition()
	{
		if (!mHasTarget) { enabled = false; return; }
		if (mPanel == null) mPanel = GetComponent<UIPanel>();
		if (mDrag == null) mDrag = GetComponent<UIScrollView>();
		Transform trans = transform;
		float delta = Time.deltaTime;
		bool trigger = false;
		Vector3 before = trans.localPosition;
		Vector3 after = NGUIMath.SpringLerp(before, mTarget, strength, delta);
		if ((after - mTarget).sqrMagnitude < 0.01f)
		{
			after = mTarget;
			enabled = false;
			trigger = true;
		}
		trans.localPosition = after;
		Vector3 offset = after - before;
		if (mPanel != null)
		{
			Vector2 co = mPanel.clipOffset;
			co.x -= offset.x;
			co.y -= offset.y;
			mPanel.clipOffset = co;
		}
		if (mDrag != null) mDrag.UpdateScrollbars(false);
		if (trigger && onFinished != null) onFinished();
	}

	/// <summary>Starts (or retargets) the spring on this object's panel.</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
