// Stand-in for NGUI: TweenAmount, which fills the sprite (or progress bar) on its object from one amount to another; the game shapes it with animationCurve.
using UnityEngine;

public class TweenAmount : UITweener
{
	public float from = 0f;
	public float to = 1f;

	UIBasicSprite mSprite;
	UIProgressBar mBar;

	void Cache()
	{
		if (mSprite == null && mBar == null)
		{
			mSprite = NGUITools.GetExisting<UIBasicSprite>(gameObject);
			if (mSprite == null) mBar = NGUITools.GetExisting<UIProgressBar>(gameObject);
		}
	}

	public float value
	{
		get
		{
			Cache();
			if (mSprite != null) return mSprite.fillAmount;
			return mBar != null ? mBar.value : 0f;
		}
		set
		{
			Cache();
			if (mSprite != null) mSprite.fillAmount = value;
			else if (mBar != null) mBar.value = value;
		}
	}

	public override void SetStartToCurrentValue() { from = value; }
	public override void SetEndToCurrentValue() { to = value; }

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }
}
