// Stand-in for NGUI: UILabel, a widget of text; it keeps its text and settings and measures the text with NGUIText.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	string mText = "";
	int mFontSize = 16;
	UIFont mFont;
	Overflow mOverflow = Overflow.ShrinkContent;
	NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	bool mEncoding = true;
	int mMaxLineCount = 0;
	int mSpacingX = 0;
	int mSpacingY = 0;

	bool mShouldBeProcessed = true;
	string mProcessedText;
	Vector2 mPrintedSize = Vector2.zero;

	public string text
	{
		get { return mText; }
		set
		{
			if (mText == value) return;
			mText = value ?? "";
			MarkAsChanged();
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { value = Mathf.Clamp(value, 0, 256); if (mFontSize != value) { mFontSize = value; MarkAsChanged(); } }
	}

	/// <summary>The size the text is measured at.</summary>
	public int defaultFontSize { get { return mFontSize; } }

	public UIFont bitmapFont
	{
		get { return mFont; }
		set { if (mFont != value) { mFont = value; MarkAsChanged(); } }
	}

	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set { if (mOverflow != value) { mOverflow = value; MarkAsChanged(); } }
	}

	public NGUIText.Alignment alignment
	{
		get { return mAlignment; }
		set { if (mAlignment != value) { mAlignment = value; MarkAsChanged(); } }
	}

	public bool supportEncoding
	{
		get { return mEncoding; }
		set { if (mEncoding != value) { mEncoding = value; MarkAsChanged(); } }
	}

	public int maxLineCount
	{
		get { return mMaxLineCount; }
		set { if (mMaxLineCount != value) { mMaxLineCount = Mathf.Max(value, 0); MarkAsChanged(); } }
	}

	public int spacingX
	{
		get { return mSpacingX; }
		set { if (mSpacingX != value) { mSpacingX = value; MarkAsChanged(); } }
	}

	public int spacingY
	{
		get { return mSpacingY; }
		set { if (mSpacingY != value) { mSpacingY = value; MarkAsChanged(); } }
	}

	public override void MarkAsChanged()
	{
		mShouldBeProcessed = true;
		base.MarkAsChanged();
	}

	/// <summary>The text as it prints: wrapped to the label's width, cut to its lines when it clamps.</summary>
	public string processedText
	{
		get { if (mShouldBeProcessed) ProcessText(); return mProcessedText; }
	}

	public Vector2 printedSize
	{
		get { if (mShouldBeProcessed) ProcessText(); return mPrintedSize; }
	}

	public override int width
	{
		get { if (mShouldBeProcessed) ProcessText(); return mWidth; }
		set { base.width = value; }
	}

	public override int height
	{
		get { if (mShouldBeProcessed) ProcessText(); return mHeight; }
		set { base.height = value; }
	}

	/// <summary>The label's alignment, where Automatic follows the pivot.</summary>
	NGUIText.Alignment effectiveAlignment
	{
		get
		{
			if (mAlignment != NGUIText.Alignment.Automatic) return mAlignment;
			if (mPivot == Pivot.Left || mPivot == Pivot.TopLeft || mPivot == Pivot.BottomLeft) return NGUIText.Alignment.Left;
			if (mPivot == Pivot.Right || mPivot == Pivot.TopRight || mPivot == Pivot.BottomRight) return NGUIText.Alignment.Right;
			return NGUIText.Alignment.Center;
		}
	}

	/// <summary>Loads this label's settings into NGUIText, so that NGUIText measures as this label prints.</summary>
	public void UpdateNGUIText()
	{
		NGUIText.fontSize = mFontSize;
		// finalSize is always the label's set size here, while in NGUI it is the size the text
		// prints at after any shrinking.
		NGUIText.finalSize = mFontSize;
		NGUIText.dynamicFont = mFont != null ? mFont.dynamicFont : null;
		NGUIText.spacingX = mSpacingX;
		NGUIText.spacingY = mSpacingY;
		NGUIText.encoding = mEncoding;
		NGUIText.maxLines = mMaxLineCount;
		NGUIText.alignment = effectiveAlignment;
		// ShrinkContent is measured here like ResizeHeight, with free height and the full font
		// size. NGUI's UILabel instead lowers the printed size until the text fits the rect, so
		// for long text processedText and printedSize can differ from NGUI's.
		bool freeWidth = mOverflow == Overflow.ResizeFreely;
		bool freeHeight = freeWidth || mOverflow == Overflow.ResizeHeight || mOverflow == Overflow.ShrinkContent;
		NGUIText.rectWidth = freeWidth ? 1000000 : mWidth;
		NGUIText.rectHeight = freeHeight ? 1000000 : mHeight;
	}

	void ProcessText()
	{
		mShouldBeProcessed = false;
		UpdateNGUIText();
		NGUIText.WrapText(mText, out mProcessedText);
		mPrintedSize = NGUIText.CalculatePrintedSize(mProcessedText);
		int w = mWidth, h = mHeight;
		if (mOverflow == Overflow.ResizeFreely)
		{
			w = Mathf.Max(minWidth, Mathf.RoundToInt(mPrintedSize.x));
			h = Mathf.Max(minHeight, Mathf.RoundToInt(mPrintedSize.y));
		}
		else if (mOverflow == Overflow.ResizeHeight)
		{
			h = Mathf.Max(minHeight, Mathf.RoundToInt(mPrintedSize.y));
		}
		if ((w & 1) == 1) ++w;
		if ((h & 1) == 1) ++h;
		mWidth = w;
		mHeight = h;
	}

	protected override void OnDimensionsChanged() { mShouldBeProcessed = true; }

	/// <summary>
	/// The url of the [url=...] link printed at this world position, or null. Lines are finalSize (+spacing) high
	/// and characters half the size wide, starting at the top of the label and placed by its alignment.
	/// </summary>
	public string GetUrlAtPosition(Vector3 worldPos)
	{
		string printed = processedText;
		if (string.IsNullOrEmpty(printed)) return null;
		UpdateNGUIText();
		Vector3 local = transform.InverseTransformPoint(worldPos);
		Vector4 d = drawingDimensions;
		List<List<KeyValuePair<char, string>>> lines = NGUIText.GetPrintedLines(printed);
		float lineHeight = NGUIText.finalLineHeight;
		if (lineHeight <= 0f) return null;
		int lineIndex = Mathf.FloorToInt((d.w - local.y) / lineHeight);
		if (lineIndex < 0 || lineIndex >= lines.Count) return null;
		List<KeyValuePair<char, string>> line = lines[lineIndex];
		float advance = NGUIText.glyphAdvance;
		float lineWidth = line.Count * advance;
		float x0 = d.x;
		NGUIText.Alignment al = effectiveAlignment;
		if (al == NGUIText.Alignment.Center) x0 = (d.x + d.z - lineWidth) * 0.5f;
		else if (al == NGUIText.Alignment.Right) x0 = d.z - lineWidth;
		int charIndex = Mathf.FloorToInt((local.x - x0) / advance);
		if (charIndex < 0 || charIndex >= line.Count) return null;
		string url = line[charIndex].Value;
		return string.IsNullOrEmpty(url) ? null : url;
	}

	/// <summary>Takes the size of the printed text.</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		AssumeNaturalSize();
	}

	public void AssumeNaturalSize()
	{
		Overflow keep = mOverflow;
		mOverflow = Overflow.ResizeFreely;
		ProcessText();
		mOverflow = keep;
		mShouldBeProcessed = true;
	}
}
