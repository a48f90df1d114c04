// Stand-in for NGUI: UIPlayTween, which plays the tweens of a target object (and its children) forward or back.
using System.Collections.Generic;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	/// <summary>
	/// A play direction: +1 forward, -1 reverse, 0 toggle. It is set from any enum with those values (the
	/// project's AnimationOrTween.Direction), which lives in the game's own code, out of this assembly's reach.
	/// </summary>
	public struct PlayDirection
	{
		public int sign;

		public PlayDirection(int sign) { this.sign = System.Math.Sign(sign); }

		public static implicit operator PlayDirection(System.Enum direction)
		{
			return new PlayDirection(System.Convert.ToInt32(direction));
		}

		public static implicit operator PlayDirection(int sign) { return new PlayDirection(sign); }
	}

	/// <summary>The play-tween whose onFinished is running.</summary>
	public static UIPlayTween current;

	/// <summary>The object whose tweens play; this object when unset.</summary>
	public GameObject tweenTarget;
	/// <summary>Only tweens of this group play.</summary>
	public int tweenGroup = 0;
	public PlayDirection playDirection = new PlayDirection(1);
	/// <summary>Tweens restart from their beginning instead of going on from where they are.</summary>
	public bool resetOnPlay = false;
	public bool includeChildren = false;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	int mLastDirection = -1;
	int mActive = 0;

	/// <summary>
	/// Plays the tweens: forward plays them in the set direction (toggle: the other way from last time), and
	/// not forward plays them in reverse.
	/// </summary>
	public void Play(bool forward)
	{
		GameObject go = tweenTarget == null ? gameObject : tweenTarget;
		if (!go.activeInHierarchy) NGUITools.SetActive(go, true);
		int dir;
		if (playDirection.sign == 0) dir = -mLastDirection;
		else dir = forward ? playDirection.sign : -1;
		mLastDirection = dir;
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
		mActive = 0;
		for (int i = 0; i < tweens.Length; ++i)
		{
			UITweener tw = tweens[i];
			if (tw.tweenGroup != tweenGroup) continue;
			++mActive;
			if (resetOnPlay)
			{
				tw.Play(dir > 0);
				tw.ResetToBeginning();
			}
			else tw.Play(dir > 0);
			EventDelegate.Add(tw.onFinished, OnFinished, true);
		}
	}

	void OnFinished()
	{
		if (--mActive != 0 || current != null) return;
		current = this;
		try { EventDelegate.Execute(onFinished); }
		finally { current = null; }
	}
}
