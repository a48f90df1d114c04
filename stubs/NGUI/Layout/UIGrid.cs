// Stand-in for NGUI: UIGrid, which lines up its children in cells of a fixed size, in name or custom order.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public delegate void OnReposition();

	public enum Arrangement { Horizontal, Vertical, CellSnap }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	/// <summary>Cells per row (horizontal) or per column (vertical); 0 = one line.</summary>
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Inactive children take no cell.</summary>
	public bool hideInactive = true;
	/// <summary>Set to lay the children out on the next frame.</summary>
	public bool repositionNow = false;

	public OnReposition onReposition;
	public System.Comparison<Transform> onCustomSort;

	bool mReposition = false;

	void Start()
	{
		if (!mReposition) Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>The children that take a cell, in the grid's order.</summary>
	public List<Transform> GetChildList()
	{
		return Children(transform, hideInactive, Comparison((int)sorting, onCustomSort));
	}

	/// <summary>The comparison of a Sorting value (UIGrid's and UITable's list the same orders): null for None,
	/// and for Custom without a custom comparison.</summary>
	internal static System.Comparison<Transform> Comparison(int sorting, System.Comparison<Transform> custom)
	{
		switch ((Sorting)sorting)
		{
			case Sorting.Alphabetic: return (a, b) => string.CompareOrdinal(a.name, b.name);
			case Sorting.Horizontal: return (a, b) => a.localPosition.x.CompareTo(b.localPosition.x);
			case Sorting.Vertical: return (a, b) => b.localPosition.y.CompareTo(a.localPosition.y);
			case Sorting.Custom: return custom;
			default: return null;
		}
	}

	/// <summary>The parent's children that take a place (the active ones, or all), stably sorted by cmp: children
	/// that compare equal, or all of them when cmp is null, keep their order.</summary>
	internal static List<Transform> Children(Transform parent, bool hideInactive, System.Comparison<Transform> cmp)
	{
		List<KeyValuePair<int, Transform>> keyed = new List<KeyValuePair<int, Transform>>();
		for (int i = 0; i < parent.childCount; ++i)
		{
			Transform t = parent.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) keyed.Add(new KeyValuePair<int, Transform>(i, t));
		}
		if (cmp != null) keyed.Sort((a, b) => { int c = cmp(a.Value, b.Value); return c != 0 ? c : a.Key.CompareTo(b.Key); });
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < keyed.Count; ++i) list.Add(keyed[i].Value);
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index < list.Count ? list[index] : null;
	}

	/// <summary>Places the children cell by cell: rightwards then down (horizontal), or downwards then right (vertical).</summary>
	public virtual void Reposition()
	{
		mReposition = true;
		List<Transform> list = GetChildList();
		int x = 0, y = 0;
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			float depth = t.localPosition.z;
			if (arrangement == Arrangement.CellSnap)
			{
				Vector3 p = t.localPosition;
				if (cellWidth > 0f) p.x = Mathf.Round(p.x / cellWidth) * cellWidth;
				if (cellHeight > 0f) p.y = Mathf.Round(p.y / cellHeight) * cellHeight;
				t.localPosition = p;
				continue;
			}
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
		if (onReposition != null) onReposition();
	}
}
