// Stand-in for NGUI: UITable, which stacks its children by the size of their widgets, in columns, with padding.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public delegate void OnReposition();

	public enum Direction { Down, Up }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	/// <summary>Children per row; 0 = one column.</summary>
	public int columns = 0;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;
	public bool hideInactive = true;
	public Vector2 padding = Vector2.zero;
	/// <summary>Set to lay the children out on the next frame.</summary>
	public bool repositionNow = false;

	public OnReposition onReposition;
	public System.Comparison<Transform> onCustomSort;

	bool mReposition = false;

	void Start()
	{
		if (!mReposition) Reposition();
	}

	void LateUpdate()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public List<Transform> GetChildList()
	{
		return UIGrid.Children(transform, hideInactive, UIGrid.Comparison((int)sorting, onCustomSort));
	}

	/// <summary>
	/// Places the children in a grid whose columns are as wide as their widest child and rows as tall as their tallest,
	/// each child's widget box starting at its cell's top-left corner (bottom-left when the table grows up).
	/// </summary>
	public virtual void Reposition()
	{
		mReposition = true;
		List<Transform> children = GetChildList();
		int cols = columns > 0 ? columns : 1;
		int rows = (children.Count + cols - 1) / cols;
		Bounds[,] bounds = new Bounds[rows, cols];
		float[] colWidth = new float[cols];
		float[] rowHeight = new float[rows];
		for (int i = 0; i < children.Count; ++i)
		{
			int r = i / cols, c = i % cols;
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(children[i], !hideInactive);
			Vector3 scale = children[i].localScale;
			b.min = Vector3.Scale(b.min, scale);
			b.max = Vector3.Scale(b.max, scale);
			bounds[r, c] = b;
			colWidth[c] = Mathf.Max(colWidth[c], b.size.x);
			rowHeight[r] = Mathf.Max(rowHeight[r], b.size.y);
		}
		float y = 0f;
		for (int r = 0; r < rows; ++r)
		{
			float x = 0f;
			for (int c = 0; c < cols; ++c)
			{
				int i = r * cols + c;
				if (i >= children.Count) break;
				Transform t = children[i];
				Bounds b = bounds[r, c];
				Vector3 pos = t.localPosition;
				pos.x = x + padding.x - b.min.x;
				if (direction == Direction.Down) pos.y = -(y + padding.y) - b.max.y;
				else pos.y = y + padding.y - b.min.y;
				t.localPosition = pos;
				x += colWidth[c] + padding.x * 2f;
			}
			y += rowHeight[r] + padding.y * 2f;
		}
		if (onReposition != null) onReposition();
	}
}
