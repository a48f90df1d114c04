using UnityEngine;

/// <summary>
/// Near-death overlay of the cross-server battlefield: Role.UpdateHpUI opens it while the main
/// role is alive below 20% HP and keeps nowHpRatio current. The red screen edge grows stronger as
/// HP falls: transparent at 20%, opaque at 0.
/// </summary>
public class UIDying : UIWindow
{
    /// <summary>
    /// The role's HP as a share of its maximum (0 to 1).
    /// </summary>
    public static float nowHpRatio = 1f;

    const float DyingRatio = 0.2f;

    UIWidget sprDying;

    public override void InitUI()
    {
        base.InitUI();
        sprDying = transform.FindChild("Spr_Dying").GetComponent<UISprite>();
    }

    public override void Show()
    {
        base.Show();
        UpdateAlpha();
    }

    void Update()
    {
        UpdateAlpha();
    }

    void UpdateAlpha()
    {
        if (sprDying == null)
            return;
        sprDying.alpha = 1f - Mathf.Clamp01(nowHpRatio / DyingRatio);
    }
}
