// Stand-in for NGUI: UISprite, a widget showing one named sprite of an atlas.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	UIAtlas mAtlas;
	string mSpriteName;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { if (mAtlas != value) { mAtlas = value; MarkAsChanged(); } }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set
		{
			if (mSpriteName != value)
			{
				mSpriteName = value;
				MarkAsChanged();
			}
		}
	}

	/// <summary>The atlas entry of the current sprite name, or null when the atlas lacks it.</summary>
	public UISpriteData GetAtlasSprite()
	{
		if (mAtlas == null || string.IsNullOrEmpty(mSpriteName)) return null;
		return mAtlas.GetSprite(mSpriteName);
	}

	public bool isValid { get { return GetAtlasSprite() != null; } }

	/// <summary>Takes the sprite's own size from the atlas (sliced and tiled sprites keep their size).</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mType == Type.Sliced || mType == Type.Tiled) return;
		UISpriteData sp = GetAtlasSprite();
		if (sp == null) return;
		int w = sp.width + sp.paddingLeft + sp.paddingRight;
		int h = sp.height + sp.paddingTop + sp.paddingBottom;
		if ((w & 1) == 1) ++w;
		if ((h & 1) == 1) ++h;
		SetDimensions(w, h);
	}
}
