// Stand-in for NGUI: UIToggle, an on/off control; toggles sharing a group number are exclusive, so turning one on turns the others off.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	/// <summary>Every enabled toggle.</summary>
	public static List<UIToggle> list = new List<UIToggle>();

	/// <summary>The toggle whose onChange is running.</summary>
	public static UIToggle current;

	/// <summary>Toggles with the same non-zero group are exclusive.</summary>
	public int group = 0;
	public bool startsActive = false;
	/// <summary>Whether a click may turn off the only toggle of a group that is on.</summary>
	public bool optionCanBeNone = false;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive = false;
	bool mValueSet = false;

	public bool value
	{
		get { return mIsActive; }
		set { Set(value); }
	}

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void Start()
	{
		if (!mValueSet && startsActive) Set(true);
	}

	/// <summary>Clicking flips the toggle, except that a grouped toggle that is on stays on unless the group may be empty.</summary>
	void OnClick()
	{
		if (!enabled) return;
		if (group != 0 && mIsActive && !optionCanBeNone) return;
		value = !mIsActive;
	}

	/// <summary>Sets the state; on a change the others of the group turn off and onChange runs.</summary>
	public void Set(bool state)
	{
		mValueSet = true;
		if (mIsActive == state) return;
		if (state && group != 0)
		{
			for (int i = 0; i < list.Count; ++i)
			{
				UIToggle cb = list[i];
				if (cb != this && cb != null && cb.group == group && cb.mIsActive) cb.Set(false);
			}
		}
		mIsActive = state;
		UIToggle before = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = before; }
	}
}
