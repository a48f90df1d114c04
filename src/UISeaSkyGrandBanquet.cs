/*
 * A window that shows two numbers, exp and life exp, and hides itself when its close button raises
 * a UI event.
 */
using UnityEngine;

public class UISeaSkyGrandBanquet : UIWindow
{
    private UILabel labExp;
    private UILabel labLifeExp;
    bool bInit = false;

    void InitCompent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labExp = transform.FindChild("Lable_Exp").GetComponent<UILabel>();
        labLifeExp = transform.FindChild("Lable_LifeExp").GetComponent<UILabel>();
    }

    /// <summary>
    /// Shows the window before filling the labels, and calls InitCompent itself because Show does
    /// not.
    /// </summary>
    public void ShowThis(int exp,int lifeexp)
    {
        Show();
        this.InitCompent();
        this.labExp.text = exp.ToString();
        this.labLifeExp.text = lifeexp.ToString();
    }

    public override void OnUIEvent(string name, EUIEvent envent)
    {

        // Only the name "Btn_Close" is handled, whatever the event type. Other names are ignored.
        switch (name)
        {
            case "Btn_Close":
                {
                    Hide();
                }
                break;
           
        }
    }
    
    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        base.Show();
    }
}
