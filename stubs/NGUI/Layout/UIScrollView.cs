// Stand-in for NGUI: UIScrollView, which scrolls a clipped panel's content by moving the panel and its clip offset together.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public delegate void OnDragNotification();

	public Movement movement = Movement.Vertical;
	public bool restrictWithinPanel = true;
	public bool disableDragIfFits = false;
	public Vector2 customMovement = new Vector2(1f, 0f);

	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onMomentumMove;
	public OnDragNotification onStoppedMoving;

	/// <summary>The speed left over from the last drag; nothing throws the content here, so it stays at rest.</summary>
	public Vector3 currentMomentum = Vector3.zero;

	UIPanel mPanel;
	Bounds mBounds;
	bool mCalculatedBounds = false;
	bool mDragging = false;

	public UIPanel panel
	{
		get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; }
	}

	public bool isDragging { get { return mDragging; } }

	/// <summary>The box around the content, in the panel's space.</summary>
	public Bounds bounds
	{
		get
		{
			if (!mCalculatedBounds)
			{
				mCalculatedBounds = true;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
			}
			return mBounds;
		}
	}

	public bool canMoveHorizontally
	{
		get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); }
	}

	public bool canMoveVertically
	{
		get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); }
	}

	/// <summary>True when the content is wider than the view.</summary>
	public virtual bool shouldMoveHorizontally
	{
		get
		{
			float size = bounds.size.x;
			UIPanel p = panel;
			if (p != null) size += p.clipSoftness.x * 2f;
			return Mathf.RoundToInt(size - (p != null ? p.GetViewSize().x : 0f)) > 0;
		}
	}

	/// <summary>True when the content is taller than the view.</summary>
	public virtual bool shouldMoveVertically
	{
		get
		{
			float size = bounds.size.y;
			UIPanel p = panel;
			if (p != null) size += p.clipSoftness.y * 2f;
			return Mathf.RoundToInt(size - (p != null ? p.GetViewSize().y : 0f)) > 0;
		}
	}

	public void InvalidateBounds() { mCalculatedBounds = false; }

	/// <summary>Stops a running spring on this panel.</summary>
	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	/// <summary>Moves the panel by this offset and the clip offset back by it, so the content slides through the view.</summary>
	public virtual void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null)
		{
			Vector2 co = p.clipOffset;
			co.x -= relative.x;
			co.y -= relative.y;
			p.clipOffset = co;
		}
		UpdateScrollbars(false);
	}

	public void MoveAbsolute(Vector3 absolute)
	{
		Vector3 a = transform.InverseTransformPoint(absolute);
		Vector3 b = transform.InverseTransformPoint(Vector3.zero);
		MoveRelative(a - b);
	}

	/// <summary>
	/// Scrolls so that the view shows this fraction of the content: x 0 = left edge, 1 = right edge; y 0 = top, 1 = bottom.
	/// An axis the scroll view does not move along, or content that fits, stays where it is; so does all content of a
	/// panel without a clip region, which shows it all.
	/// </summary>
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null || !p.hasClipping) return;
		DisableSpring();
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;
		Vector4 clip = p.finalClipRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float left = clip.x - hx, top = clip.y + hy;
		float newLeft = left, newTop = top;
		if (canMoveHorizontally)
			newLeft = b.size.x > clip.z ? Mathf.Lerp(b.min.x, b.max.x - clip.z, x) : b.min.x;
		if (canMoveVertically)
			newTop = b.size.y > clip.w ? Mathf.Lerp(b.max.y, b.min.y + clip.w, y) : b.max.y;
		Vector3 shift = new Vector3(newLeft - left, newTop - top, 0f);
		if (shift.sqrMagnitude > 0.0001f) MoveRelative(-shift);
		if (updateScrollbars) UpdateScrollbars(false);
	}

	/// <summary>Back to the start of the content: the top-left corner in view (a panel without a clip region stays where it is).</summary>
	public void ResetPosition()
	{
		mCalculatedBounds = false;
		SetDragAmount(0f, 0f, true);
	}

	/// <summary>Recomputes the content bounds after the content changed (no scroll bars are drawn).</summary>
	public void UpdateScrollbars() { mCalculatedBounds = false; UpdateScrollbars(false); }

	public virtual void UpdateScrollbars(bool recalculateBounds)
	{
		if (recalculateBounds) mCalculatedBounds = false;
	}

	/// <summary>Tells the panel's listeners where the view is now, as after a move.</summary>
	public void UpdatePosition()
	{
		mCalculatedBounds = false;
		UIPanel p = panel;
		if (p != null && p.onClipMove != null) p.onClipMove(p);
	}

	/// <summary>Keeps the content inside the view: when it has scrolled past an end, springs back to it. A panel without
	/// a clip region shows all of its content, so it stays where it is.</summary>
	public bool RestrictWithinBounds(bool instant)
	{
		UIPanel p = panel;
		if (p == null || !p.hasClipping) return false;
		Bounds b = bounds;
		if (b.size.x == 0f && b.size.y == 0f) return false;
		Vector4 clip = p.finalClipRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		Vector3 offset = Vector3.zero;
		if (canMoveHorizontally)
		{
			if (b.size.x <= clip.z || b.min.x > clip.x - hx) offset.x = (clip.x - hx) - b.min.x;
			else if (b.max.x < clip.x + hx) offset.x = (clip.x + hx) - b.max.x;
		}
		if (canMoveVertically)
		{
			if (b.size.y <= clip.w || b.max.y < clip.y + hy) offset.y = (clip.y + hy) - b.max.y;
			else if (b.min.y > clip.y - hy) offset.y = (clip.y - hy) - b.min.y;
		}
		if (offset.sqrMagnitude < 0.01f) return false;
		if (instant) MoveRelative(offset);
		else SpringPanel.Begin(gameObject, transform.localPosition + offset, 13f);
		return true;
	}

	/// <summary>A drag of the content by this many pixels, as a finger or mouse would do, then the drag-finished notice.</summary>
	public void Drag(Vector2 delta)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		if (!mDragging)
		{
			mDragging = true;
			DisableSpring();
			if (onDragStarted != null) onDragStarted();
		}
		Vector3 move = new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f);
		if (move.sqrMagnitude > 0f) MoveRelative(move);
		if (onMomentumMove != null) onMomentumMove();
	}

	/// <summary>The end of a drag: restricts the content to the view and raises the notices.</summary>
	public void Press(bool pressed)
	{
		if (pressed) { DisableSpring(); return; }
		if (!mDragging) return;
		mDragging = false;
		if (restrictWithinPanel) RestrictWithinBounds(false);
		if (onDragFinished != null) onDragFinished();
		if (onStoppedMoving != null) onStoppedMoving();
	}
}
