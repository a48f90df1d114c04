// Stand-in for NGUI: NGUIText, the text settings of the label being measured and the measuring itself (no glyphs: every character advances half the font size).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }

	/// <summary>The font of the label being measured; sizes come from finalSize alone.</summary>
	public static Font dynamicFont;
	public static int fontSize = 16;
	public static int finalSize = 16;
	public static float spacingX = 0f;
	public static float spacingY = 0f;
	public static bool encoding = true;
	public static int maxLines = 0;
	public static int rectWidth = 1000000;
	public static int rectHeight = 1000000;
	public static Alignment alignment = Alignment.Left;

	/// <summary>How far the pen moves for one printed character.</summary>
	public static float glyphAdvance { get { return finalSize * 0.5f + spacingX; } }

	public static float finalLineHeight { get { return finalSize + spacingY; } }

	/// <summary>The dynamic font would render these characters ahead of use; with no glyphs there is nothing to render.</summary>
	public static void Prepare(string text) { }

	/// <summary>
	/// Recognises an encoding code at text[index] ([rrggbb], [rrggbbaa], [-], [b], [i], [u], [s], [sub], [sup], [c],
	/// their closing forms, [url=...] and [/url]) and moves index past it.
	/// </summary>
	public static bool ParseSymbol(string text, ref int index)
	{
		string url;
		return ParseSymbol(text, ref index, out url);
	}

	static bool ParseSymbol(string text, ref int index, out string url)
	{
		url = null;
		int length = text.Length;
		if (index + 2 > length || text[index] != '[') return false;
		int close = text.IndexOf(']', index + 1);
		if (close < 0) return false;
		string code = text.Substring(index + 1, close - index - 1);
		switch (code)
		{
			case "-": case "b": case "/b": case "i": case "/i": case "u": case "/u": case "s": case "/s":
			case "sub": case "/sub": case "sup": case "/sup": case "c": case "/c": case "/url":
				index = close + 1;
				url = code == "/url" ? "" : null;
				return true;
		}
		if (code.StartsWith("url="))
		{
			url = code.Substring(4);
			index = close + 1;
			return true;
		}
		if ((code.Length == 6 || code.Length == 8) && IsHex(code))
		{
			index = close + 1;
			return true;
		}
		return false;
	}

	static bool IsHex(string s)
	{
		for (int i = 0; i < s.Length; ++i)
			if (!System.Uri.IsHexDigit(s[i])) return false;
		return true;
	}

	/// <summary>The text without its encoding codes.</summary>
	public static string StripSymbols(string text)
	{
		if (text == null) return null;
		StringBuilder sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; )
		{
			if (encoding && text[i] == '[' && ParseSymbol(text, ref i)) continue;
			sb.Append(text[i]);
			++i;
		}
		return sb.ToString();
	}

	/// <summary>The printed lines of the text (codes removed), each character with the url it belongs to ("" for none).</summary>
	public static List<List<KeyValuePair<char, string>>> GetPrintedLines(string text)
	{
		List<List<KeyValuePair<char, string>>> lines = new List<List<KeyValuePair<char, string>>>();
		List<KeyValuePair<char, string>> line = new List<KeyValuePair<char, string>>();
		lines.Add(line);
		if (string.IsNullOrEmpty(text)) return lines;
		string currentUrl = "";
		for (int i = 0; i < text.Length; )
		{
			string url;
			if (encoding && text[i] == '[' && ParseSymbol(text, ref i, out url))
			{
				if (url != null) currentUrl = url;
				continue;
			}
			char c = text[i++];
			if (c == '\n')
			{
				line = new List<KeyValuePair<char, string>>();
				lines.Add(line);
			}
			else if (c != '\r') line.Add(new KeyValuePair<char, string>(c, currentUrl));
		}
		return lines;
	}

	static float LineWidth(int printedChars)
	{
		if (printedChars <= 0) return 0f;
		return printedChars * glyphAdvance - spacingX;
	}

	public static Vector2 CalculatePrintedSize(string text)
	{
		float lastLineWidth = 0f;
		return CalculatePrintedSize(text, ref lastLineWidth);
	}

	/// <summary>
	/// The size the text takes when wrapped at rectWidth: the widest line by the number of lines.
	/// lastLineWidth receives the width of the last line, where the pen stops.
	/// </summary>
	public static Vector2 CalculatePrintedSize(string text, ref float lastLineWidth)
	{
		lastLineWidth = 0f;
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		string wrapped;
		WrapText(text, out wrapped, false);
		List<List<KeyValuePair<char, string>>> lines = GetPrintedLines(wrapped);
		float maxWidth = 0f;
		for (int i = 0; i < lines.Count; ++i)
			maxWidth = Mathf.Max(maxWidth, LineWidth(lines[i].Count));
		lastLineWidth = LineWidth(lines[lines.Count - 1].Count);
		float height = lines.Count * finalSize + (lines.Count - 1) * spacingY;
		return new Vector2(maxWidth, height);
	}

	/// <summary>
	/// Inserts line breaks where a line would pass rectWidth (at the last space when the line has one), and stops at
	/// maxLines or rectHeight. Returns false when some text did not fit.
	/// </summary>
	public static bool WrapText(string text, out string finalText) { return WrapText(text, out finalText, true); }

	static bool WrapText(string text, out string finalText, bool limitLines)
	{
		if (string.IsNullOrEmpty(text)) { finalText = ""; return true; }
		int lineLimit = limitLines && maxLines > 0 ? maxLines : int.MaxValue;
		if (limitLines && rectHeight < 1000000 && finalLineHeight > 0f)
			lineLimit = Mathf.Min(lineLimit, Mathf.Max(1, Mathf.FloorToInt((rectHeight + spacingY) / finalLineHeight)));

		StringBuilder sb = new StringBuilder(text.Length + 8);
		int lineCount = 1;
		int printed = 0;          // characters printed on the current line
		int lastSpace = -1;       // index in sb of the last space on the current line
		int printedAtSpace = 0;
		for (int i = 0; i < text.Length; )
		{
			int start = i;
			if (encoding && text[i] == '[' && ParseSymbol(text, ref i))
			{
				sb.Append(text, start, i - start);
				continue;
			}
			char c = text[i++];
			if (c == '\n')
			{
				if (lineCount >= lineLimit) { finalText = sb.ToString(); return false; }
				sb.Append(c);
				++lineCount;
				printed = 0;
				lastSpace = -1;
				continue;
			}
			if (printed > 0 && LineWidth(printed + 1) > rectWidth)
			{
				if (lineCount >= lineLimit) { finalText = sb.ToString(); return false; }
				++lineCount;
				if (c == ' ') { sb.Append('\n'); printed = 0; lastSpace = -1; continue; }
				if (lastSpace >= 0)
				{
					sb[lastSpace] = '\n';
					printed -= printedAtSpace;
				}
				else
				{
					sb.Append('\n');
					printed = 0;
				}
				lastSpace = -1;
			}
			if (c == ' ') { lastSpace = sb.Length; printedAtSpace = printed + 1; }
			sb.Append(c);
			++printed;
		}
		finalText = sb.ToString();
		return true;
	}
}
