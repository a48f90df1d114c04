/*
 * Wraps an NGUI label so inline icon markers in its text become sprites, and can offer a translate
 * button. Setting text collects and hides the existing "Icon" children, scans the string for
 * markers, and replaces each marker with a two-character space. Each sprite is then moved over the
 * gap, measured from the printed width of the text before it. The sprite pool grows by cloning the
 * template sprite and is reused on each assignment. The translate flow splits the label at the
 * first colon, posts the part after it to a web endpoint, and rewrites the label as prefix plus
 * result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIRichLabel : MonoBehaviour 
{
	public UILabel label;
	public UISprite sprite;
	/// <summary>
	/// 翻译
	/// </summary>
	public GameObject btn_fanyi;

	private string _text;
	public string text
	{
		set
		{
			// After marker replacement _text holds the rewritten string, so assigning the same raw
			// string again is not skipped and is processed again.
			if(_text != value)
			{
				label.text = value;
				_text = value;
				InitSprites();
				if(GetSpriteInfo())
				{
					SetTextAndSprite();
				}
				if(label != null)
				{
					label.text = this._text;
				}
			}
		}
		get
		{
			return this._text;
		}
	}

	private Transform tempsprite;
	/// <summary>
	/// Each child named "Icon" joins the pool, including clones made by SetTextAndSprite, which are
	/// given that name; all start hidden so unused ones stay invisible.
	/// </summary>
	private void InitSprites()
	{
		sprites.Clear();
		for(int i = 0; i < this.transform.childCount; i++)
		{
			tempsprite = this.transform.GetChild(i);
			if(tempsprite.name == "Icon")
			{
				sprites.Add(tempsprite.GetComponent<UISprite>());
				sprites[sprites.Count - 1].gameObject.SetActive(false);
			}
		}
	}

	private struct MySpriteInfo
	{
		//0：表情；1：现在只有徽章
		public int Type;
		public string spriteName;
		public int index;
		public int length;
		public MySpriteInfo(string icon, int begin, int type)
		{
			spriteName = icon;
			index = begin;
			Type = type;
			if (type == 0)
			{
				length = 5;
			}
			else if (type == 1)
			{
				length = 7;
			}
			else
			{
				length = 5;
			}
		}
	}
	private const int TypeNum = 3;
	const string space = "　　";
	const string space1 = "　　";
	//sprites中都是Icon，spritesInfo存储这个表情的信息
	private List<MySpriteInfo> spritesInfo = new List<MySpriteInfo>();
	private List<UISprite> sprites = new List<UISprite>();
	public int LineHight = 38;
	public int ESize = 36;
	public float offsetX = 26;
	public float RealOffsetX;
	public float offsetY = 68;
	/// <summary>
	/// Running change in string length from markers already replaced; a stored index is from the
	/// original text and must be shifted by it.
	/// </summary>
	private int offsetIndex;
	private bool bfanyi = false;
	/// <summary>
	/// Must run after GetSpriteInfo, whose spritesInfo indices point into the unmodified _text.
	/// </summary>
	private void SetTextAndSprite()
	{
		// Loads the label's font settings into NGUIText so CalculatePrintedSize below measures
		// with this label's font.
		NGUIText.finalSize = label.defaultFontSize;
		label.UpdateNGUIText();
		offsetIndex = 0;
		int index = 0;
		int i = 0;
		//设置update前的sprites
		for(i = 0; i < spritesInfo.Count; i++)
		{
			if (i >= sprites.Count)
			{
				var sp = GameObject.Instantiate(this.sprite);
				sp.gameObject.name = "Icon";
				sp.spriteName = spritesInfo[i].spriteName;
				sp.transform.parent = this.transform;
				sp.transform.localScale = this.sprite.transform.localScale;
				sprites.Add(sp);
			}

			MySpriteInfo spInfo = spritesInfo[i];
			// Example: markers at 0 and 10, both emotes; after the first, 5 characters become 2,
			// offsetIndex is -3, so the second is found at 7.
			index = spInfo.index + offsetIndex;
			float posx = 0f;
			// Measures the text before the marker, with earlier markers already turned into
			// spaces; posx is where printing ends on the last line, and y is the total height.
			Vector2 printedSize = NGUIText.CalculatePrintedSize(this._text.Substring(0, index), ref posx);
			if(printedSize == Vector2.zero)
				printedSize = new Vector2(0,LineHight);
			this._text = this._text.Remove(index, spritesInfo[i].length);
			MySpriteInfo sInfo = spritesInfo[i];
			if (sInfo.Type == 0)
			{
				this._text = this._text.Insert(index, space);
				offsetIndex += space.Length - spritesInfo[i].length;
				RealOffsetX = offsetX;
				sprites[i].width = ESize;
				sprites[i].height = ESize;
			}
			else
			{
				this._text = this._text.Insert(index, space1);
				offsetIndex += space1.Length - spritesInfo[i].length;
				RealOffsetX = offsetX - 3;
				// With ESize 36 the badge is drawn at 43 by 33.
				sprites[i].width = ESize + 7;
				sprites[i].height = ESize - 3;
			}

			// Both of the first two branches give the same position, so the sprite stays on the
			// line whenever more than ESize/2 of width remains. Example with width 300, ESize 36:
			// posx 280 leaves 20 and stays; posx 290 leaves 10 and wraps.
			if(this.label.width - posx > ESize)
			{
				sprites[i].transform.localPosition = new Vector3(posx + RealOffsetX, offsetY - printedSize.y);
			}
			else if(this.label.width - posx > ESize /2)
			{
				sprites[i].transform.localPosition = new Vector3(posx + RealOffsetX, offsetY - printedSize.y);
			}
			else
			{
				// Wraps to the start of the next line, one LineHight lower.
				sprites[i].transform.localPosition = new Vector3(0 + RealOffsetX, offsetY  - printedSize.y - LineHight);
			}
			sprites[i].spriteName = spritesInfo[i].spriteName;
			sprites[i].gameObject.SetActive(true);
		}

		// Continues from the first unused pool index and hides the rest.
		for (i = i;i < sprites.Count; i++)
		{
			sprites[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Walks pairs of '#' and records valid markers with their start index in the raw text; returns
	/// true when at least one was found.
	/// </summary>
	private bool GetSpriteInfo()
	{
		spritesInfo.Clear();
		int begin = 0;
		int current = 0;
		int iconNum = 0;
		bool succeed;
		while(begin < this._text.Length)
		{
			succeed = false;
			begin = this._text.IndexOf("#",begin);
			if(begin == -1)
				break;
			current = this._text.IndexOf("#",begin + 1);
			if(current == -1)
				break;

			// Example "#010#": begin 0, current 4, "010" parses to 10, which is below 100, and the
			// name comes from DataManager.GetIconName.
			if(current - begin == 4) //找到长度为5的查看是否是表情信息"#010#"
			{
				if(System.Int32.TryParse(this._text.Substring(begin + 1,3),out iconNum) && iconNum < 100)
				{
					string iconName = UnitySingleton<DataManager>.Instance.GetIconName(iconNum);
					// An empty icon name means no icon for that number, so the text is left as is.
					if(iconName != System.String.Empty)
					{
						spritesInfo.Add(new MySpriteInfo(iconName, begin, 0));
						begin = current + 1;
						succeed = true;
					}
				}
			}
			else if(current - begin == 6 && _text[begin + 1] == '@' && _text[current - 1] == '@')//查看是否徽章信息"#@001@#"
			{
				// Example "#@001@#": begin 0, current 6, and "001" is used directly as the sprite
				// name with no lookup.
				string iconName = this._text.Substring(begin + 2,3);
				if(iconName != System.String.Empty)
				{
					spritesInfo.Add(new MySpriteInfo(iconName, begin, 1));
					begin = current + 1;
					succeed = true;
				}
			}
			// On no match, the scan moves one character on, so the closing '#' can open the next
			// marker.
			if(succeed == false)
				begin += 1;
		}
		return spritesInfo.Count != 0;
	}
	public float GetWidth()
	{
		if(this.label != null)
			return this.label.width;
		// -1 signals that no label is assigned.
		return -1;
		
	}
	/// <summary>
	/// Measures a slice of the current rewritten _text with the label's default font size;
	/// UpdateNGUIText must run first to load the font state.
	/// </summary>
	public Vector2 GetPos(int index, int length)
	{
        NGUIText.finalSize = label.defaultFontSize;
		label.UpdateNGUIText();
        var vec = NGUIText.CalculatePrintedSize(this._text.Substring(index, length));
		return vec;
	}
	/// <summary>
	/// Same as above, but also returns in posx where the slice's last line ends.
	/// </summary>
	public Vector2 GetPos(int index, int length,ref float posx)
	{
        NGUIText.finalSize = label.defaultFontSize;
		label.UpdateNGUIText();
        var vec = NGUIText.CalculatePrintedSize(this._text.Substring(index, length),ref posx);
		return vec;
	}

	private string fanyiqian = string.Empty;
	//所输入文字前的前缀
	private string QianZui = string.Empty;
	/// <summary>
	/// 设置翻译按钮
	/// </summary>
	/// <param name="bShow"></param>
	public void SetFanyiBtn(bool bShow = false)
	{
		if(btn_fanyi != null)
		{
			// The button is hidden first, so any early return below leaves it hidden.
			btn_fanyi.SetActive(false);
			if(!bShow)
				return;
			if(!DataManager.AppConfig.FunctionCanUse((int)UIFunctionType.GoogleTranslate))
				return;
			// Needs at least one colon; the part before the first colon is the prefix, the rest is
			// the text to translate.
			string[] vStr = label.text.Split(':');
			if(vStr == null||vStr.Length <= 1)
				return;
			QianZui = vStr[0];
			fanyiqian=string.Empty;
			if(vStr.Length > 2)
			{
				// Rejoins the pieces after the prefix with colons, so "A:b:c" gives "b:c".
				for(int i = 1;i < vStr.Length;++i)
				{
					if(!string.IsNullOrEmpty(fanyiqian)&&!string.IsNullOrEmpty(vStr [i]))
						fanyiqian += ":";
					fanyiqian += string.IsNullOrEmpty(vStr[i])?":":vStr[i];
				}
			}else if(vStr.Length == 2)
			{
				fanyiqian = vStr[1];
			}

			// When Helper.CheckWords returns true for the text, no button is offered.
			if(MySingleton<Helper>.Instance.CheckWords(fanyiqian))
				return;

			bool bSpecial = false;
			// The button is shown only when exactly one pooled sprite exists, its name starts with
			// "V0" or equals "emotion_icon", and the label has not been translated yet.
			if(sprites.Count == 1)
			{
				if(sprites[0].spriteName.StartsWith("V0")
					||sprites[0].spriteName == "emotion_icon")
				{
					bSpecial = true;
				}
			}
			if(bSpecial&&!bfanyi)
			{
				float posx = 0f;
                Vector2 printedSize=GetPos(0,label.text.Length,ref posx);
                if (posx != 0)
                {
                    // Placed after the end of the last printed line; y steps down 36 per extra
                    // line. Example: height 72 gives 4 - 36 * (2 - 1) = -32, and a single line
                    // gives 4.
                    btn_fanyi.transform.localPosition = new Vector3(this.label.transform.localPosition.x + posx + 5, 4 - 36 * ((int)printedSize.y / 36-1),
					                                                btn_fanyi.transform.localPosition.z);
                }
                else
                {
                    btn_fanyi.transform.localPosition = new Vector3(this.label.transform.localPosition.x + this.label.printedSize.x + 5, 
					                                                btn_fanyi.transform.localPosition.y,
					                                                btn_fanyi.transform.localPosition.z);
                }
				btn_fanyi.SetActive(true);
			}
		}
	}
	private void SetFanyihouDes(string st)
	{
		// Writes label.text directly, not the text property, so _text and the sprites stay as they
		// were; bfanyi then keeps SetFanyiBtn from showing the button again.
		this.label.text = QianZui + ":" + st;
		btn_fanyi.SetActive(false);
		bfanyi = true;
	}
	public void TryTranslateDes()
	{
		// Uses fanyiqian from the last SetFanyiBtn call that got past the colon check.
		SendTransMsg(fanyiqian);
	}

	private void SendTransMsg(string Original)
	{
		WWWForm form = new WWWForm();
		form.AddField("targetLang", UIChat.GetCurrLanguageAbbreviation());
		form.AddField("sourceText", Original);
		
		// Runs the coroutine on the App singleton, so its lifetime follows App rather than this
		// label.
		UnitySingleton<App>.Instance.StartCoroutine(this._TTSendQRigister(form));
	}
	IEnumerator _TTSendQRigister(WWWForm form)
	{
		string url = string.Empty;
		url = "http://203.0.113.10:8080/interface/pay/googleTranslate/translate";
		WWW _www = new WWW(url, form);
		yield return _www;
		// A transport error and an empty reply both end in the same system tip, 530061; only a
		// non-empty body replaces the label.
		if (_www.error != null)
		{
			if (LOG.LogError)
			{
				Debug.LogError("Error translate error " + _www.error);
			}
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(530061));
		}
		else
		{
			if (string.IsNullOrEmpty(_www.text))
			{
				UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(530061));
			}
			else
			{
				SetFanyihouDes(_www.text);
			}
		}
	}
}
