// Stand-in for NGUI: UIButton, a clickable object that runs its onClick delegates when clicked while enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	/// <summary>The button whose onClick is running.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	bool mDisabled = false;
	State mState = State.Normal;

	public State state { get { return mState; } }

	/// <summary>
	/// Whether the button takes clicks. Turning it off also turns off its colliders, as NGUI does, so nothing hits it.
	/// </summary>
	public bool isEnabled
	{
		get
		{
			if (!enabled || mDisabled) return false;
			Collider[] cols = GetComponents<Collider>();
			for (int i = 0; i < cols.Length; ++i)
				if (!cols[i].enabled) return false;
			return true;
		}
		set
		{
			mDisabled = !value;
			Collider[] cols = GetComponents<Collider>();
			for (int i = 0; i < cols.Length; ++i) cols[i].enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public void SetState(State state, bool immediate) { mState = state; }

	void OnPress(bool isPressed)
	{
		if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal, false);
	}

	void OnClick()
	{
		if (current == null && isEnabled)
		{
			current = this;
			try { EventDelegate.Execute(onClick); }
			finally { current = null; }
		}
	}
}
