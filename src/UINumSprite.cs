/*
 * Draws an integer with up to ten child sprites named n0 to n9, one per character, spaced xOne
 * units apart and aligned by the pivot. Setting Value lays the characters out again, but only when
 * the value changes. The pivot setter does not redraw, so a new pivot appears on the next Value
 * change.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class UINumSprite : MonoBehaviour
{
	public bool usePlusMinus;

	private UIWidget.Pivot mPivot;

	private int numCount;

	private int mValue;

	private UISprite[] nums = new UISprite[10];

	private char[] cNums = new char[10];

	private bool bInit;

	private float xOne = 31f;

	public UIWidget.Pivot pivot
	{
		get
		{
			return this.mPivot;
		}
		set
		{
			if (this.mPivot != value)
			{
				this.mPivot = value;
			}
		}
	}

	public int Value
	{
		get
		{
			return this.mValue;
		}
		set
		{
			if (this.mValue != value)
			{
				this.mValue = value;
				this.SetValue();
			}
		}
	}

	private void SetValue()
	{
		this.Init();
		Vector3 position = Vector3.zero;
		string valueText = this.Value.ToString();
		// With usePlusMinus, zero and positive values get a leading +, so 5 becomes +5.
		if (this.usePlusMinus && this.Value >= 0)
		{
			valueText = "+" + valueText;
		}
		this.numCount = valueText.Length;
		float charX = 0f;
		switch (this.mPivot)
		{
		case UIWidget.Pivot.Left:
			break;
		case UIWidget.Pivot.Center:
			// For three characters with a centre pivot, drawing starts at -31, giving x = -31, 0,
			// 31. A right pivot starts at -62.
			charX -= this.xOne * (this.numCount - 1) * 0.5f;
			break;
		case UIWidget.Pivot.Right:
			charX -= this.xOne * (this.numCount - 1);
			break;
		}
		for (int i = 0; i < 10; i++)
		{
			if (i < this.numCount)
			{
				// Each character selects its sprite by name, so a sign character needs a sprite
				// named getafont_0 followed by that sign.
				this.nums[i].spriteName = "getafont_0" + valueText[i];
				this.nums[i].enabled = true;
				position = new Vector3(charX, 0f, 0f);
				this.nums[i].transform.localPosition = position;
				charX += this.xOne;
			}
			else
			{
				this.nums[i].enabled = false;
			}
		}
	}

	private void Start()
	{
		this.Init();
	}

	public void Init()
	{
		if (this.bInit)
		{
			return;
		}
		for (int i = 0; i < 10; i++)
		{
			this.nums[i] = this.transform.FindChild("n" + i).GetComponent<UISprite>();
		}
		this.bInit = true;
	}
}
