// Stand-in for NGUI: UIRect, the base of widgets, with its anchor points.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	/// <summary>One side's anchor: a relative point on the target (0 = left/bottom, 1 = right/top) plus an offset in pixels.</summary>
	[System.Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative = 0f;
		public int absolute = 0;

		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }

		public void Set(float relative, float absolute)
		{
			this.relative = relative;
			this.absolute = Mathf.FloorToInt(absolute + 0.5f);
		}

		public void Set(Transform target, float relative, float absolute)
		{
			this.target = target;
			Set(relative, absolute);
		}
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	/// <summary>The rect's own alpha; the alpha it is seen with also multiplies its parents'.</summary>
	public abstract float alpha { get; set; }

	/// <summary>Alpha multiplied with every UIRect above this one.</summary>
	public float finalAlpha
	{
		get
		{
			float a = alpha;
			Transform p = transform.parent;
			while (p != null)
			{
				UIRect r = p.GetComponent<UIRect>();
				if (r != null) return a * r.finalAlpha;
				p = p.parent;
			}
			return a;
		}
	}
}
