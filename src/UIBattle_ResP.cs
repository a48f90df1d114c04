/*
 * Displays a points slider with a direction arrow, fed through the static info field that other
 * code sets. Once Show has initialised the widgets, FixedUpdate applies any pending info through
 * UpdateData, which then nulls it, so each message is drawn only once. The static bHide flag
 * likewise hides the panel once and resets itself.
 */
using UnityEngine;

public class UIBattle_ResP : UIWindow {

    public static MSGS2C_CRYSTAL_SYNC_CRYSTALSTATUS info;
    public static bool bHide = false;

    GameObject objMyObject;

    bool bInit = false;
    UISlider mySli;
    GameObject JianTou;
    Transform tranThumb;

    public override void Show()
    {
        InitComponent();
        UpdateData();
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    void FixedUpdate()
    {
        if (!bInit) return;
        if (bHide)
        {
            bHide = false;
            objMyObject.SetActive(false);
        }
        if (info != null)
        {
            UpdateData();
        }
    }

    void UpdateData()
    {
        if (info == null) return;

        // points are read as a percentage, so 75 gives a slider value of 0.75. A dir of zero hides
        // the arrow; a negative dir places it left of the thumb, rotated 180 degrees, and a
        // positive dir places it right of the thumb, unrotated.
        mySli.value = info.points / 100.0f;
        JianTou.SetActive(true);
        if (info.dir == 0)
        {
            JianTou.SetActive(false);
        }
        else if (info.dir < 0)
        {
            JianTou.transform.localPosition = tranThumb.localPosition - new Vector3(7, -1, 0);
            JianTou.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
        }
        else if (info.dir > 0)
        {
            JianTou.transform.localPosition = tranThumb.localPosition + new Vector3(4, -1, 0);
            JianTou.transform.localRotation = Quaternion.identity;
        }


        objMyObject.SetActive(true);

        info = null;
    }

    void InitComponent()
    {
        if (bInit) return;
        bInit = true;

        objMyObject = transform.FindChild("MyObject").gameObject;
        JianTou = objMyObject.transform.FindChild("Slider/jiantou").gameObject;
        mySli = objMyObject.transform.FindChild("Slider").GetComponent<UISlider>();
        tranThumb = objMyObject.transform.FindChild("Slider/Sprite");
    }
}
