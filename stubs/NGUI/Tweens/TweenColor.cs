// Stand-in for NGUI: TweenColor, which changes the colour of the widget on its object.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget mWidget;

	/// <summary>
	/// Only a UIWidget is coloured here; NGUI's TweenColor also tweens lights, sprite renderers and
	/// materials.
	/// </summary>
	public Color value
	{
		get
		{
			if (mWidget == null) mWidget = NGUITools.GetExisting<UIWidget>(gameObject);
			return mWidget != null ? mWidget.color : Color.white;
		}
		set
		{
			if (mWidget == null) mWidget = NGUITools.GetExisting<UIWidget>(gameObject);
			if (mWidget != null) mWidget.color = value;
		}
	}

	public override void SetStartToCurrentValue() { from = value; }
	public override void SetEndToCurrentValue() { to = value; }

	protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }
}
