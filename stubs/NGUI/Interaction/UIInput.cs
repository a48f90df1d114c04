// Stand-in for NGUI: UIInput, a text field; it keeps its value, shows it on its label and runs onChange and onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	/// <summary>The input whose onChange or onSubmit is running.</summary>
	public static UIInput current;

	public UILabel label;
	/// <summary>The most characters the value keeps (0 = no limit).</summary>
	public int characterLimit = 0;

	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	string mValue = "";
	string mDefaultText = "";

	/// <summary>The text shown while the value is empty.</summary>
	public string defaultText
	{
		get { return mDefaultText; }
		set { mDefaultText = value ?? ""; UpdateLabel(); }
	}

	public string value
	{
		get { return mValue; }
		set
		{
			string v = value ?? "";
			if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
			if (mValue == v) return;
			mValue = v;
			UpdateLabel();
			ExecuteOnChange();
		}
	}

	void Start()
	{
		if (label == null) label = GetComponentInChildren<UILabel>();
		UpdateLabel();
	}

	void UpdateLabel()
	{
		if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
	}

	void ExecuteOnChange()
	{
		if (!EventDelegate.IsValid(onChange)) return;
		UIInput before = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = before; }
	}

	/// <summary>Runs the onSubmit delegates, as pressing Enter in the field does.</summary>
	public void Submit()
	{
		if (!EventDelegate.IsValid(onSubmit)) return;
		UIInput before = current;
		current = this;
		try { EventDelegate.Execute(onSubmit); }
		finally { current = before; }
	}

	/// <summary>Typing this text into the field and pressing Enter: the value is set, then submitted.</summary>
	public void Submit(string text)
	{
		value = text;
		Submit();
	}
}
