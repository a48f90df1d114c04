// Stand-in for NGUI: NGUITools, helpers for activating objects, finding components and cameras, and fitting colliders to widgets.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Turns the object on or off. With compatibilityMode, turning on also turns on every object under it.</summary>
	public static void SetActive(GameObject go, bool state) { SetActive(go, state, true); }

	public static void SetActive(GameObject go, bool state, bool compatibilityMode)
	{
		if (go == null) return;
		if (state && compatibilityMode) Activate(go.transform);
		else go.SetActive(state);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		for (int i = 0, imax = t.childCount; i < imax; ++i) Activate(t.GetChild(i));
	}

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	/// <summary>The component of this type on the object or the nearest of its parents.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		return FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = GetExisting<T>(t.gameObject);
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>The component of this type the object has, or null: a look-up that never adds one, even to a placeholder.</summary>
	internal static T GetExisting<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		T[] comps = go.GetComponents<T>();
		return comps.Length > 0 ? comps[0] : null;
	}

	/// <summary>The camera that sees this layer: an event camera first, then any camera, the lowest depth first.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int layerMask = 1 << layer;
		for (int i = 0; i < UICamera.list.Count; ++i)
		{
			Camera cam = UICamera.list[i].cachedCamera;
			if (cam != null && (cam.cullingMask & layerMask) != 0) return cam;
		}
		Camera[] cameras = Camera.allCameras;
		for (int i = 0; i < cameras.Length; ++i)
			if (cameras[i] != null && cameras[i].enabled && (cameras[i].cullingMask & layerMask) != 0) return cameras[i];
		return null;
	}

	/// <summary>Gives the object a box collider (unless it has one) sized to the widgets on and under it.</summary>
	public static void AddWidgetCollider(GameObject go) { AddWidgetCollider(go, false); }

	public static void AddWidgetCollider(GameObject go, bool considerInactive)
	{
		if (go == null) return;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();
		UpdateWidgetCollider(box, considerInactive);
	}

	/// <summary>Resizes the object's box collider to the widgets on and under it.</summary>
	public static void UpdateWidgetCollider(GameObject go) { UpdateWidgetCollider(go, false); }

	public static void UpdateWidgetCollider(GameObject go, bool considerInactive)
	{
		if (go == null) return;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box != null) UpdateWidgetCollider(box, considerInactive);
	}

	public static void UpdateWidgetCollider(BoxCollider box, bool considerInactive)
	{
		if (box == null) return;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(box.transform, considerInactive);
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
	}
}
