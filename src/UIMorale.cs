/*
 * Shows a value on a slider and a coloured label, in one of two scales. Show or ShowData displays
 * the main player's morale out of 100, and ShowPetTired displays a pet value out of 1200. Each
 * path caps the slider fill at 1, colours the number by threshold and sets a description string.
 */
using UnityEngine;

public class UIMorale : UIWindow
{
    private UISlider sliMorale;
    private UILabel labMorale;
    private UILabel labDes;
    private bool bInit;
    private int petTired;
    private float pettemptime;
    private void InitCompent()
    {
        if (this.bInit)
        {
            return;
        }
        this.bInit = true;
        this.sliMorale = base.transform.FindChild("Slider").GetComponent<UISlider>();
        this.labMorale = base.transform.FindChild("labMorale").GetComponent<UILabel>();
        this.labDes = base.transform.FindChild("lab").GetComponent<UILabel>();
    }
    /// <summary>
    /// base.Show must come first, because ShowData returns early while the window is not shown.
    /// </summary>
    public override void Show()
    {
        base.Show();
        this.ShowData();
    }
    private void SetPetInfo()
    {
        this.InitCompent();
        this.ShowPetTired(this.petTired);
    }
    /// <summary>
    /// Fill is the value divided by 1200 and capped at 1, so 900 gives 0.75 and 1500 gives 1. Only
    /// the upper bound is capped.
    /// </summary>
    public void ShowPetTired(int value)
    {
        this.InitCompent();
        float fillRatio = value / 1200f;
        if (fillRatio > 1f)
        {
            fillRatio = 1f;
        }
        this.sliMorale.value = fillRatio;
        this.SetColorPet(value);
    }
    /// <summary>
    /// 600 and above is green, 300 to 599 yellow, and below 300 red. A value of exactly 0 switches
    /// the description to a different string.
    /// </summary>
    private void SetColorPet(int value)
    {
        string moraleText = value.ToString() + "/1200";
        if (value >= 600)
        {
            moraleText = Helper.SetColor(moraleText, MyColor.GetColor(EMyColor.Green));
        }
        else if (value >= 300)
        {
            moraleText = Helper.SetColor(moraleText, "FFFF00");
        }
        else
        {
            moraleText = Helper.SetColor(moraleText, MyColor.GetColor(EMyColor.Red));
        }
        if (value == 0)
        {
            this.labDes.text = UnitySingleton<DataManager>.Instance.GetString(108123);
        }
        else
        {
            this.labDes.text = UnitySingleton<DataManager>.Instance.GetString(108122);
        }
        this.labMorale.text = moraleText;
    }
    /// <summary>
    /// Does nothing while the window is hidden, so morale changes made while it is closed are drawn
    /// on the next Show.
    /// </summary>
    public void ShowData()
    {
        if (!base.showWindow)
        {
            return;
        }
        this.InitCompent();
        int pMorale = UnitySingleton<PlayerManager>.Instance.MainPlayer.pMorale;
        float fillRatio = pMorale / 100f;
        if (fillRatio > 1f)
        {
            fillRatio = 1f;
        }
        this.sliMorale.value = fillRatio;
        this.SetColor(pMorale);
        this.labDes.text = UnitySingleton<DataManager>.Instance.GetString(115387);
    }
    /// <summary>
    /// Colours run the opposite way to the pet scale: up to 50 is green, 51 to 100 blue and above
    /// 100 purple. The label can read above 100 even though the slider stops at full.
    /// </summary>
    private void SetColor(int nowMorale)
    {
        string moraleText = nowMorale.ToString() + "/100";
        if (nowMorale <= 50)
        {
            moraleText = Helper.SetColor(moraleText, MyColor.GetColor(EMyColor.Green));
        }
        else if (nowMorale <= 100)
        {
            moraleText = Helper.SetColor(moraleText, MyColor.GetColor(EMyColor.Blue));
        }
        else
        {
            moraleText = Helper.SetColor(moraleText, MyColor.GetColor(EMyColor.Purple));
        }
        this.labMorale.text = moraleText;
    }
    public override void Hide()
    {
        base.Hide();
    }
}
