// Stand-in for NGUI's HUDText add-on: floating text entries (damage numbers, notices) that rise and fade out.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
	// One floating text. Colour and placement are the game's own enums, kept as given.
	public class Entry
	{
		public string text;
		public System.Enum color;
		public System.Enum showType;
		public int fontSize;
		public UISprite sprite;
		public UIWidget.Pivot pivot;
		public float time;
		public float stay;
	}

	// Time an entry takes to rise and fade once its stay is over.
	public float fadeDuration = 1f;

	List<Entry> mList = new List<Entry>();

	public List<Entry> entries { get { return mList; } }

	public bool isVisible { get { return mList.Count != 0; } }

	public void Add(string text, System.Enum color, float stay, System.Enum showType, int fontSize = 20, UISprite sprite = null, UIWidget.Pivot pivot = UIWidget.Pivot.Center)
	{
		if (!enabled) return;
		Entry ent = new Entry();
		ent.text = text;
		ent.color = color;
		ent.showType = showType;
		ent.fontSize = fontSize;
		ent.sprite = sprite;
		ent.pivot = pivot;
		ent.time = Time.realtimeSinceStartup;
		ent.stay = Mathf.Max(0f, stay);
		mList.Add(ent);
	}

	public void ClearAll()
	{
		mList.Clear();
	}

	void OnDisable()
	{
		mList.Clear();
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		for (int i = mList.Count; i > 0; )
		{
			Entry ent = mList[--i];
			if (now - ent.time > ent.stay + fadeDuration) mList.RemoveAt(i);
		}
	}
}
