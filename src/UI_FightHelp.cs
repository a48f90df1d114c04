/*
 * Fight-screen widgets. An NPC link row sets an icon and text. A four-bar effect window fills its
 * bars over half the given time, drains them over the other half, then hides. A badge shows a
 * count only when it is positive.
 */
using UnityEngine;

public class UINPCSelecLink : MonoBehaviour
{
    public void SetInfo(int iconID, int desc)
    {
        string iconstr = Helper.GetIconString(iconID);

        transform.FindChild("Icon").GetComponent<UISprite>().spriteName = iconstr;
        // Resizes the sprite to its native size after swapping it.
        transform.FindChild("Icon").GetComponent<UISprite>().MakePixelPerfect();
        transform.FindChild("Label").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(desc);
    }
}

public class UIAeffect : UIWindow
{
    UISlider[] uiSlider = new UISlider[4];
    private bool bInit;

    void InitCompent()
    {
        if (bInit)
            return;
        bInit = true;
        for (int i = 0; i < 4; i++)
        {
            string post = (i + 1).ToString();
            uiSlider[i] = transform.FindChild("ProgressBar" + post).GetComponent<UISlider>();
        }
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    float maxtime;
    float showtime;
    float retime;
    public void ShowEffect(float nTime)
    {
        InitCompent();
        // Half the total time goes to filling and half to draining; e.g. nTime 4 gives 2 seconds
        // each.
        maxtime = nTime / 2;
        showtime = 0;
        retime = 0;
        for (int i = 0; i < 4; i++)
        {
            uiSlider[i].value = 0;
        }
        Show();
    }

    void FixedUpdate()
    {
        showtime += Time.fixedDeltaTime;
        // Tests the time before this step, so the step that reaches full is still drawn.
        if (showtime - Time.fixedDeltaTime < maxtime)
        {
            for (int i = 0; i < 4; i++)
            {
                uiSlider[i].value = Mathf.Min(showtime / maxtime, 1f);
            }

            // Near-full bars load the drain timer with the fill duration; retime stays 0 until
            // then, so no draining happens early.
            if (uiSlider[0].value > 0.99f)
            {
                retime = maxtime;
            }
        }

        if (retime > 0)
        {
            retime -= Time.fixedDeltaTime;
            for (int i = 0; i < 4; i++)
            {
                uiSlider[i].value = retime / maxtime;
            }
        }

        // Hides once the drain timer drops below zero.
        if (retime < 0)
        {
            Hide();
        }
    }
}

public class UIButtomInfo:MonoBehaviour
{
    private bool bInit;
    private UILabel labNum;
    private GameObject objNum;
    void InitCompent()
    {
        if (bInit)
            return;
        bInit = true;
        objNum = transform.FindChild("ObjNum").gameObject;
        labNum = objNum.transform.FindChild("LabelNum").GetComponent<UILabel>();
    }

    public void SetNum(int num)
    {
        InitCompent();
        // Zero or negative counts hide the badge entirely.
        if (num <= 0)
        {
            objNum.SetActive(false);
        }
        else
        {
            objNum.SetActive(true);
            labNum.text = num.ToString();
        }
    }
}

public class BuriedItem : UIWindow
{
}
