// Stand-in for NGUI: UIWrapContent, a list of a few rows that are moved from one end to the other as the view scrolls, each given the index of the data it now shows.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	/// <summary>Called for a row placed in a slot: the row, its place among the children, and its real (data) index.</summary>
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	/// <summary>Width or height of one row.</summary>
	public int itemSize = 100;
	/// <summary>Rows outside the view are hidden; a panel without a clip region shows them all.</summary>
	public bool cullContent = true;
	/// <summary>Range of real indices; when both are equal the list has no ends.</summary>
	public int minIndex = 0;
	public int maxIndex = 0;

	public OnInitializeItem onInitializeItem;

	protected Transform mTrans;
	protected UIPanel mPanel;
	protected UIScrollView mScroll;
	protected bool mHorizontal = false;
	protected bool mFirstTime = true;
	protected List<Transform> mChildren = new List<Transform>();

	/// <summary>Finds the scroll view, orders the rows and places them, each row told its data.</summary>
	protected virtual void Start()
	{
		SortBasedOnScrollMovement();
		WrapContent();
		if (mScroll != null) mScroll.GetComponent<UIPanel>().onClipMove = OnMove;
		mFirstTime = false;
	}

	/// <summary>The panel scrolled: re-wrap the rows.</summary>
	protected virtual void OnMove(UIPanel panel) { WrapContent(); }

	protected bool CacheScrollView()
	{
		mTrans = transform;
		// A wrap content works inside a scroll view's panel; a placeholder row list gets them on its own object.
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (mPanel == null) mPanel = GetComponent<UIPanel>();
		mScroll = mPanel != null ? mPanel.GetComponent<UIScrollView>() : null;
		if (mScroll == null) return false;
		if (mScroll.movement == UIScrollView.Movement.Horizontal) mHorizontal = true;
		else if (mScroll.movement == UIScrollView.Movement.Vertical) mHorizontal = false;
		else return false;
		return true;
	}

	/// <summary>Orders the rows by their position along the scroll direction and lines them up.</summary>
	public void SortBasedOnScrollMovement()
	{
		if (!CacheScrollView()) return;
		CollectChildren();
		if (mHorizontal) mChildren.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else mChildren.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		ResetChildPositions();
	}

	/// <summary>Orders the rows by name and lines them up.</summary>
	public void SortAlphabetically()
	{
		if (!CacheScrollView()) return;
		CollectChildren();
		mChildren.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		ResetChildPositions();
	}

	void CollectChildren()
	{
		mChildren.Clear();
		for (int i = 0; i < mTrans.childCount; ++i) mChildren.Add(mTrans.GetChild(i));
	}

	/// <summary>Row i at i rows from the start: rightwards when horizontal, downwards when vertical.</summary>
	protected virtual void ResetChildPositions()
	{
		for (int i = 0, imax = mChildren.Count; i < imax; ++i)
		{
			Transform t = mChildren[i];
			t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
		}
	}

	/// <summary>
	/// Moves each row that is more than half the list away from the view's centre to the other end (when its new
	/// real index is in range), tells moved rows (every row the first time) their data, and hides rows out of a clipped panel's view.
	/// </summary>
	public virtual void WrapContent()
	{
		if (mPanel == null || mTrans == null) return;
		float extents = itemSize * mChildren.Count * 0.5f;
		Vector3[] corners = mPanel.worldCorners;
		for (int i = 0; i < 4; ++i) corners[i] = mTrans.InverseTransformPoint(corners[i]);
		Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
		bool allWithinRange = true;
		float ext2 = extents * 2f;
		int axis = mHorizontal ? 0 : 1;
		float min = corners[0][axis] - itemSize;
		float max = corners[2][axis] + itemSize;

		for (int i = 0, imax = mChildren.Count; i < imax; ++i)
		{
			Transform t = mChildren[i];
			float distance = t.localPosition[axis] - center[axis];
			if (distance < -extents || distance > extents)
			{
				Vector3 pos = t.localPosition;
				pos[axis] += distance < -extents ? ext2 : -ext2;
				distance = pos[axis] - center[axis];
				int realIndex = Mathf.RoundToInt(pos[axis] / itemSize);
				if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
				{
					t.localPosition = pos;
					UpdateItem(t, i);
				}
				else allWithinRange = false;
			}
			else if (mFirstTime) UpdateItem(t, i);

			if (cullContent && mPanel.hasClipping)
			{
				distance += (axis == 0 ? mPanel.clipOffset.x : mPanel.clipOffset.y) - mTrans.localPosition[axis];
				if (!UICamera.IsPressed(t.gameObject))
					NGUITools.SetActive(t.gameObject, distance > min && distance < max, false);
			}
		}
		if (mScroll != null) mScroll.restrictWithinPanel = !allWithinRange;
	}

	/// <summary>Tells the handler which data this row shows: its real index is its position divided by the row size.</summary>
	protected virtual void UpdateItem(Transform item, int index)
	{
		if (onInitializeItem == null) return;
		int realIndex = mHorizontal ? Mathf.RoundToInt(item.localPosition.x / itemSize) : Mathf.RoundToInt(item.localPosition.y / itemSize);
		onInitializeItem(item.gameObject, index, realIndex);
	}
}
