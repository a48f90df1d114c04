// Stand-in for NGUI: UIWidget, a rectangle of the interface with its size, pivot, colour and depth.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	protected Color mColor = Color.white;
	protected Pivot mPivot = Pivot.Center;
	protected int mWidth = 100;
	protected int mHeight = 100;
	protected int mDepth = 0;

	/// <summary>Counts the changes; nothing is drawn, so this only tells observers something changed.</summary>
	public int changeCount { get; private set; }

	public virtual void MarkAsChanged() { changeCount++; }

	public Color color
	{
		get { return mColor; }
		set { if (mColor != value) { mColor = value; MarkAsChanged(); } }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { if (mColor.a != value) { mColor.a = value; MarkAsChanged(); } }
	}

	public virtual Pivot pivot
	{
		get { return mPivot; }
		set { if (mPivot != value) { mPivot = value; MarkAsChanged(); } }
	}

	/// <summary>The pivot as a point in the rect: (0,0) bottom-left, (1,1) top-right.</summary>
	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

	public virtual int width
	{
		get { return mWidth; }
		set { SetDimensions(value, mHeight); }
	}

	public virtual int height
	{
		get { return mHeight; }
		set { SetDimensions(mWidth, value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { if (mDepth != value) { mDepth = value; MarkAsChanged(); } }
	}

	public virtual int minWidth { get { return 2; } }
	public virtual int minHeight { get { return 2; } }

	public Vector2 localSize { get { return new Vector2(width, height); } }

	/// <summary>Left, bottom, right and top edges in the widget's own space, from its pivot and size.</summary>
	public virtual Vector4 drawingDimensions
	{
		get
		{
			Vector2 po = pivotOffset;
			int w = width, h = height;
			float x0 = -po.x * w;
			float y0 = -po.y * h;
			return new Vector4(x0, y0, x0 + w, y0 + h);
		}
	}

	/// <summary>The four corners in the widget's own space: bottom-left, top-left, top-right, bottom-right.</summary>
	public Vector3[] localCorners
	{
		get
		{
			Vector4 d = drawingDimensions;
			return new Vector3[]
			{
				new Vector3(d.x, d.y, 0f),
				new Vector3(d.x, d.w, 0f),
				new Vector3(d.z, d.w, 0f),
				new Vector3(d.z, d.y, 0f),
			};
		}
	}

	public virtual void SetDimensions(int w, int h)
	{
		w = Mathf.Max(w, minWidth);
		h = Mathf.Max(h, minHeight);
		if (mWidth != w || mHeight != h)
		{
			mWidth = w;
			mHeight = h;
			OnDimensionsChanged();
			MarkAsChanged();
		}
	}

	protected virtual void OnDimensionsChanged() { }

	/// <summary>Rounds the position to whole pixels; subclasses also take their content's natural size.</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		pos.z = Mathf.Round(pos.z);
		transform.localPosition = pos;
	}
}
