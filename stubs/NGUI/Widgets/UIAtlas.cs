// Stand-in for NGUI: UIAtlas, a named list of sprites with their rectangles.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	List<UISpriteData> mSprites = new List<UISpriteData>();

	public List<UISpriteData> spriteList
	{
		get { return mSprites; }
		set { mSprites = value ?? new List<UISpriteData>(); }
	}

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		for (int i = 0; i < mSprites.Count; ++i)
			if (mSprites[i] != null && mSprites[i].name == name) return mSprites[i];
		return null;
	}

	/// <summary>True when the atlas holds a sprite of exactly this name.</summary>
	public bool HaveSpriteName(string name) { return GetSprite(name) != null; }
}
