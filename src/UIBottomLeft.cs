/*
 * Drives the on-screen joystick visual and the role button. SetDir places the knob sprite at
 * distance r in the input's direction and raises both sprites' alpha, starting a one-second timer
 * that FixedUpdate counts down before DoHide fades them back to the resting alphas Show sets. The
 * role icon turns through a TweenRotation whose direction follows UIBottom_new.bShowRBtnlist, and
 * its red dot mirrors static flags from other windows. Init runs only from InitUI, so Show, which
 * touches bg1 and bg2, assumes InitUI already ran.
 */
using UnityEngine;

/// <summary>
/// 左下角摇杆
/// </summary>
public class UIBottomLeft : UIWindow
{
    private bool bInit = false;

    private GameObject BtnRole;
    private GameObject RedTip;

    private TweenRotation trB;

    private UISprite bg1;
    private UISprite bg2;

    private TweenAlpha ta1;
    private TweenAlpha ta2;

    /// <summary>
    /// Knob distance from the joystick center, in the local units of the Touch node.
    /// </summary>
    private float r = 50;

    /// <summary>
    /// bShow marks recent input; showTime counts the seconds left before the fade starts.
    /// </summary>
    private bool bShow = false;
    private float showTime = 1;

    private void Init()
    {
        if (bInit == true)
            return;

        bInit = true;

        BtnRole = transform.FindChild("RoleBtn").gameObject;
        RedTip = transform.FindChild("RoleBtn/Icon_red").gameObject;

        bg1 = transform.FindChild("Touch/bg").GetComponent<UISprite>();
        bg2 = transform.FindChild("Touch/bg1").GetComponent<UISprite>();

        ta1 = transform.FindChild("Touch/bg").GetComponent<TweenAlpha>();
        ta2 = transform.FindChild("Touch/bg1").GetComponent<TweenAlpha>();

        trB = transform.FindChild("RoleBtn/bg1").GetComponent<TweenRotation>();
    }

    public override void Show()
    {
        // These resting alphas equal the end values of DoHide's fades.
        bg2.alpha = 0.3f;
        bg1.alpha = 0.0f;
        bShow = false;
        showTime = 0;

        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// 根据场景类型决定是否显示人物按钮
    /// </summary>
    public void ShowServerTypeUI()
    {
        //竞技场没有人物按钮，其他场景重置按钮旋转并显示
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NEWARENA
        || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
        {
            BtnRole.SetActive(false);
        }
        else
        {
            trB.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
            BtnRole.SetActive(true);
        }
    }

    public void SetDir(Vector3 v3)
    {
        bg2.transform.localPosition = Vector3.zero;
        bg2.alpha = 1.0f;
        bg1.alpha = 0.5f;

        bShow = true;
        showTime = 1;

        // Only the x and z components count; the input's y is ignored.
        float d = Mathf.Sqrt(v3.x * v3.x + v3.z * v3.z);

        if(d != 0)
        {
            // Scales the direction to length r whatever the input's size, mapping z to the
            // sprite's local y; e.g. (3, 0, 4) gives d = 5, k = 10 and the knob at (30, 40). A
            // zero vector leaves the knob centered from the reset above.
            float k = r /d;
            bg2.transform.localPosition = new Vector3(v3.x * k, v3.z * k, 0);
        }

        // Calls base.Show rather than the override, so the alphas just set are not reset.
        base.Show();
    }

    void DoHide()
    {
        ta1.from = 0.5f;
        ta1.to = 0.0f;
        ta1.style = UITweener.Style.Once;
        ta1.duration = 1;
        ta1.ResetToBeginning();
        ta1.enabled = true;

        ta2.from = 1.0f;
        ta2.to = 0.3f;
        ta2.style = UITweener.Style.Once;
        ta2.duration = 1;
        ta2.ResetToBeginning();
        ta2.enabled = true;
    }

    public void ShowRoleBtn()
    {
        // Disabling, resetting and re-enabling restarts the rotation from its from value even if
        // an earlier one is mid-play.
        trB.enabled = false;

        // When true the icon turns from 0 to -90 degrees, otherwise back from -90 to 0.
        if (UIBottom_new.bShowRBtnlist == true)
        {
            trB.to = new Vector3(0f, 0f, -90f);
            trB.from = new Vector3(0f, 0f, 0f);
        }
        else
        {
            trB.to = new Vector3(0f, 0f, 0f);
            trB.from = new Vector3(0f, 0f, -90f);
        }

        trB.ResetToBeginning();
        trB.enabled = true;
        trB.PlayForward();

        // Only ShowRoleBtn sets this static flag; HideRoleBtn does not.
        UIBottom_new.bRefreshRoleBtn = true;
    }

    public void HideRoleBtn()
    {
        trB.enabled = false;

        trB.to = new Vector3(0f, 0f, -90f);
        trB.from = new Vector3(0f, 0f, 0f);

        trB.ResetToBeginning();
        trB.enabled = true;
        trB.PlayForward();
    }

    public void UpdateRedTip()
    {
        // The dot is lit when any one of these static flags is true.
        RedTip.SetActive(UIAchievement.RetTip ||  UIManager.RedTip_RoleMain || UIEquipment.RedTip || UIGenieUp.HaveRedTip || UITotem.TotemRed || UISocialMail.RedTip || TradeManager.RedTip || UIDevilSealed.HaveRedTip);
    }

    void FixedUpdate()
    {
        if(bShow == true)
        {
            // Counts down each physics step; every SetDir puts showTime back to 1, so the fade
            // starts a second after input stops.
            showTime -= Time.deltaTime;
            if(showTime < 0)
            {
                DoHide();
                // Clearing bShow makes the fade run once per burst of input.
                bShow = false;
            }
        }
    }

    public override void InitUI()
    {
        Init();
        base.InitUI();
    }
}
