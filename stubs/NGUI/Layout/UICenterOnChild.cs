// Stand-in for NGUI: UICenterOnChild, which springs a scroll view so that one of its children sits in the middle of the view.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;
	public OnCenterCallback onCenter;

	UIScrollView mScrollView;
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void OnEnable() { Recenter(); }

	void FindScrollView()
	{
		if (mScrollView == null) mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
	}

	/// <summary>The centre of the scroll view's visible area, in world space.</summary>
	Vector3 ViewCenter(UIPanel panel)
	{
		Vector3[] corners = panel.worldCorners;
		return (corners[2] + corners[0]) * 0.5f;
	}

	/// <summary>The direct children of this object whose centre is nearest to the view's centre, then centres on it.</summary>
	public void Recenter()
	{
		FindScrollView();
		if (mScrollView == null || mScrollView.panel == null) return;
		Transform trans = transform;
		if (trans.childCount == 0) return;
		Vector3 center = ViewCenter(mScrollView.panel);
		float min = float.MaxValue;
		Transform closest = null;
		for (int i = 0, imax = trans.childCount; i < imax; ++i)
		{
			Transform t = trans.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float sqrDist = (t.position - center).sqrMagnitude;
			if (sqrDist < min) { min = sqrDist; closest = t; }
		}
		CenterOn(closest, center);
	}

	void CenterOn(Transform target, Vector3 panelCenter)
	{
		if (target == null || mScrollView == null || mScrollView.panel == null) return;
		Transform panelTrans = mScrollView.panel.transform;
		mCenteredObject = target.gameObject;
		Vector3 cp = panelTrans.InverseTransformPoint(target.position);
		Vector3 cc = panelTrans.InverseTransformPoint(panelCenter);
		Vector3 localOffset = cp - cc;
		if (!mScrollView.canMoveHorizontally) localOffset.x = 0f;
		if (!mScrollView.canMoveVertically) localOffset.y = 0f;
		localOffset.z = 0f;
		SpringPanel.Begin(mScrollView.panel.gameObject, panelTrans.localPosition - localOffset, springStrength).onFinished = onFinished;
		if (onCenter != null) onCenter(mCenteredObject);
	}

	/// <summary>Springs the scroll view so that this child is in the middle of the view.</summary>
	public void CenterOn(Transform target)
	{
		FindScrollView();
		if (mScrollView != null && mScrollView.panel != null)
			CenterOn(target, ViewCenter(mScrollView.panel));
	}
}
