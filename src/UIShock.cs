/*
 * Shakes the object by looping a TweenPosition between its current position and a point 0.5 units
 * higher. The loop period is re-rolled at random every fixed step until the shock time ends. Init
 * must run before ShowShock, because Init adds the tween that ShowShock uses.
 */
using System;
using UnityEngine;

public class UIShock : MonoBehaviour
{
	private TweenPosition tweenpos;

	private bool bShock;

	private float shocktime;

	private float roundnum = 0.2f;

	public void Init()
	{
		this.tweenpos = base.transform.gameObject.AddComponent<TweenPosition>();
		if (this.tweenpos != null)
		{
			this.tweenpos.enabled = false;
		}
	}

	public void ShowShock(int nFrequency, int nSecond)
	{
		this.roundnum = 0.2f;
		// nSecond is in milliseconds, so 1500 gives 1.5 seconds.
		this.shocktime = 1f * nSecond / 1000f;
		if (nFrequency != 0)
		{
			// A higher frequency shortens the longest period: 10 gives 0.1, while 25 would give
			// -0.05, which is clamped to 0.05.
			this.roundnum -= 1f * nFrequency / 100f;
			if (this.roundnum <= 0f)
			{
				this.roundnum = 0.05f;
			}
		}
		this.tweenpos.from = base.transform.localPosition;
		this.tweenpos.to = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y + 0.5f, base.transform.localPosition.z);
		this.tweenpos.duration = UnityEngine.Random.Range(0.05f, this.roundnum);
		this.tweenpos.style = UITweener.Style.Loop;
		this.tweenpos.enabled = true;
		this.bShock = true;
	}

	private void FixedUpdate()
	{
		if (this.bShock)
		{
			this.shocktime -= Time.fixedDeltaTime;
			if (this.shocktime > 0f)
			{
				this.tweenpos.duration = UnityEngine.Random.Range(0.05f, this.roundnum);
			}
			else
			{
				this.shocktime = 0f;
				this.bShock = false;
				this.tweenpos.enabled = false;
			}
		}
	}
}
