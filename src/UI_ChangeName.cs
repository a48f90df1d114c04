/*
 * Dialog for entering a new name: ShowByType caches the child Input, Tips and Title controls,
 * fills the texts for type 0 and activates the GameObject. Btn_OK runs the name checks and
 * Btn_Close destroys the dialog.
 */
using System;

public class UI_ChangeName : UIController
{
    private int curType = 0;
    private UILabel labTip;
    private UILabel labTitle;
    private UIInput inputName;
    private bool bInit;

    private void InitCompent()
    {
        if (this.bInit)
        {
            return;
        }
        this.bInit = true;
        this.inputName = base.transform.FindChild("Input").GetComponent<UIInput>();
        this.labTip = base.transform.FindChild("Tips").GetComponent<UILabel>();
        this.labTitle = base.transform.FindChild("Title").GetComponent<UILabel>();
    }

    /// <summary>
    /// Names other than these two buttons are ignored.
    /// </summary>
    public override void OnUIEvent(string name, EUIEvent envent)
    {
        switch (name)
        {
            case "Btn_OK":
            {
                this.SendChangeName();
                return;
            }
            case "Btn_Close":
            {
                UnityEngine.Object.DestroyObject(base.gameObject);
                return;
            }
        }
    }

    /// <summary>
    /// Types other than 0 leave the labels with whatever text they already had.
    /// </summary>
    public void ShowByType(int type)
    {
        this.InitCompent();
        this.curType = type;
        switch (this.curType)
        {
            case 0:
            {
                this._ShowChangeTradeName();
                break;
            }
            default:
            {
                break;
            }
        }
        base.gameObject.SetActive(true);
    }

    /// <summary>
    /// Checks run in order: an empty value returns silently, special characters or filtered words
    /// show tip 90026 and stop, then an over-long name shows tip 90024.
    /// </summary>
    private void SendChangeName()
    {
        if (string.IsNullOrEmpty(this.inputName.value))
        {
            return;
        }
        if (MySingleton<Helper>.Instance.CheckStrSpecial(this.inputName.value) || MySingleton<Helper>.Instance.CheckWords(this.inputName.value))
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(90026));
            return;
        }
        // The 0x18 limit counts bytes in CONST.MyEncoding, not characters, so how many characters
        // fit depends on that encoding.
        if (CONST.MyEncoding.GetByteCount(this.inputName.value) > 0x18)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(90024));
        }
    }

    private void _ShowChangeTradeName()
    {
        this.labTip.text = UnitySingleton<DataManager>.Instance.GetString(110436);
        this.labTitle.text = UnitySingleton<DataManager>.Instance.GetString(110435);
    }
}
