/*
 * Makes a child sprite follow the mouse pointer. Start calls Init, which caches the transform and
 * sprite and finds a camera; Set swaps the sprite's atlas and name and moves it to the pointer at
 * once, and Clear passes a null atlas, which stops Update from moving it.
 */
using UnityEngine;

public class UIDragItem : MonoBehaviour
{
    public Camera uiCamera;
    private float localZ;
    private UIAtlas mAtlas;
    private UISprite mSprite;
    private string mSpriteName;
    private Transform mTrans;

    public void Clear()
    {
        this.Set(null, null);
    }

    /// <summary>
    /// Must run before Set or Clear, which use mSprite; localZ keeps the starting depth so later
    /// moves change only x and y.
    /// </summary>
    public void Init()
    {
        this.mTrans = base.transform;
        this.mSprite = base.GetComponentInChildren<UISprite>();
        this.mAtlas = this.mSprite.atlas;
        this.mSpriteName = this.mSprite.spriteName;
        this.mSprite.depth = 100;
        this.localZ = this.mTrans.localPosition.z;
        if (this.uiCamera == null)
        {
            this.uiCamera = NGUITools.FindCameraForLayer(base.gameObject.layer);
        }
    }

    public void Set(UIAtlas atlas, string sprite)
    {
        this.mSprite.atlas = atlas;
        this.mSprite.spriteName = sprite;
        this.mSprite.MakePixelPerfect();
        // Calls Update directly so the new sprite jumps to the pointer without waiting a frame.
        this.Update();
    }

    private void Start()
    {
        this.Init();
    }

    private void Update()
    {
        if (this.mSprite.atlas != null)
        {
            Vector3 mousePosition = Input.mousePosition;
            if (this.uiCamera != null)
            {
                // Converts pixels to viewport 0–1, clamped: x 480 on an 800-wide screen gives 0.6.
                mousePosition.x = Mathf.Clamp01(mousePosition.x / Screen.width);
                mousePosition.y = Mathf.Clamp01(mousePosition.y / Screen.height);
                this.mTrans.position = this.uiCamera.ViewportToWorldPoint(mousePosition);
                if (this.uiCamera.orthographic)
                {
                    this.mTrans.localPosition = Helper.ApplyHalfPixelOffset(this.mTrans.localPosition, this.mTrans.localScale);
                    this.mTrans.localPosition = new Vector3(this.mTrans.localPosition.x, this.mTrans.localPosition.y, this.localZ);
                }
            }
            else
            {
                // Without a camera the screen centre becomes the origin: on 800×600 a pointer at
                // (500, 400) gives (100, 100).
                mousePosition.x -= Screen.width * 0.5f;
                mousePosition.y -= Screen.height * 0.5f;
                this.mTrans.localPosition = Helper.ApplyHalfPixelOffset(mousePosition, this.mTrans.localScale);
                this.mTrans.localPosition = new Vector3(this.mTrans.localPosition.x, this.mTrans.localPosition.y, this.localZ);
            }
        }
    }
}
