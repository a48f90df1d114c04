// Stand-in for NGUI: UICamera, the event camera; with no mouse or screen, the player reports clicks, presses and drags through its static helpers.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>One pointer: where it is and which objects it is over and holding.</summary>
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 lastPos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public GameObject current;
		public GameObject pressed;
		public GameObject dragged;
		public float clickTime = 0f;
		public bool dragStarted = false;
	}

	/// <summary>Every enabled event camera.</summary>
	public static List<UICamera> list = new List<UICamera>();

	/// <summary>The event camera sending the current event.</summary>
	public static UICamera current;
	public static Camera currentCamera;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	/// <summary>Where the last event landed, in world space.</summary>
	public static Vector3 lastWorldPosition = Vector3.zero;
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static GameObject hoveredObject;
	public static GameObject selectedObject;

	Camera mCam;

	public Camera cachedCamera
	{
		get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; }
	}

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }

	/// <summary>True while this object (or one under it) is held down.</summary>
	public static bool IsPressed(GameObject go)
	{
		GameObject pressed = currentTouch.pressed;
		if (go == null || pressed == null) return false;
		for (Transform t = pressed.transform; t != null; t = t.parent)
			if (t.gameObject == go) return true;
		return false;
	}

	/// <summary>Where the next taps land on screen, when the host names a point; else at the object's centre.</summary>
	static Vector2? tapAt;

	/// <summary>Points the current touch at the object, at its centre in world space and on screen (or at the point the host named).</summary>
	static void Aim(GameObject go)
	{
		current = null;
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null && list[i].enabled) { current = list[i]; break; }
		currentCamera = current != null ? current.cachedCamera : NGUITools.FindCameraForLayer(go.layer);
		lastWorldPosition = go.transform.position;
		Vector2 pos = tapAt ?? (currentCamera != null ? (Vector2)currentCamera.WorldToScreenPoint(lastWorldPosition) : new Vector2(lastWorldPosition.x, lastWorldPosition.y));
		currentTouch.lastPos = currentTouch.pos;
		currentTouch.pos = pos;
		lastTouchPosition = pos;
		currentTouch.current = go;
		hoveredObject = go;
	}

	static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// An NGUI click on the object, a tap: as in NGUI it is pressed and released first (OnPress true, then
	/// false), then it becomes the current and selected object and gets OnClick, which its scripts, UIButton
	/// and UIEventTrigger answer. An object that is off gets nothing, as it could not be hit.
	/// </summary>
	public static void Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return;
		Press(go, true);
		Press(go, false);
		if (!go.activeInHierarchy) return;
		Aim(go);
		selectedObject = go;
		currentTouch.clickTime = Time.unscaledTime;
		Notify(go, "OnClick", null);
		currentTouch.current = null;
	}

	/// <summary>A tap on the object at that screen point (pixels from the bottom left): as Click, with the touch there.</summary>
	public static void Click(GameObject go, Vector2 screenPoint)
	{
		tapAt = screenPoint;
		try { Click(go); }
		finally { tapAt = null; }
	}

	/// <summary>The object is pressed (true) or released (false): it gets OnPress with that state.</summary>
	public static void Press(GameObject go, bool pressed)
	{
		if (go == null || !go.activeInHierarchy) return;
		Aim(go);
		currentTouch.pressed = pressed ? go : null;
		if (pressed) { currentTouch.totalDelta = Vector2.zero; currentTouch.dragStarted = false; }
		Notify(go, "OnPress", pressed);
		currentTouch.current = null;
	}

	/// <summary>A whole drag on the object by this many pixels: press, OnDragStart, OnDrag, OnDragEnd, release.</summary>
	public static void Drag(GameObject go, Vector2 delta)
	{
		if (go == null || !go.activeInHierarchy) return;
		Press(go, true);
		Aim(go);
		currentTouch.pressed = go;
		currentTouch.dragged = go;
		currentTouch.dragStarted = true;
		Notify(go, "OnDragStart", null);
		currentTouch.delta = delta;
		currentTouch.totalDelta += delta;
		Notify(go, "OnDrag", delta);
		Notify(go, "OnDragEnd", null);
		currentTouch.dragged = null;
		currentTouch.delta = Vector2.zero;
		Press(go, false);
	}
}
