/// <summary>
/// Shows up to three fading text lines in a table. SetInfo fills the next free label and restarts
/// its alpha tween. Once all three are in use, it shifts the texts down, so the newest goes in the
/// first label and the oldest drops off. ShowEnd lowers the count of used labels, never below zero,
/// which frees slots for later messages.
/// </summary>
public class UIProceeds : UIWindow
{
    UITable Table;
    bool bInit;
    int Count = 0;
    UILabel[] label = new UILabel[3];
    TweenAlpha[] Ta = new TweenAlpha[3];

    void InitCompent()
    {
        if (bInit)
            return;
        bInit = true;
        Table = transform.FindChild("Table").GetComponent<UITable>();
        for (int i = 0; i < 3; i++)
        {
            label[i]  =transform.FindChild("Table/Label" + (i + 1).ToString()).GetComponent<UILabel>();
            Ta[i] = label[i].transform.GetComponent<TweenAlpha>();
        }
    }

    public void SetInfo(string str)
    {
        InitCompent();
        if (Count < 3)
        {
            label[Count].text = str;
            Ta[Count].ResetToBeginning();
            Ta[Count].enabled = true;
            Count++;
        }
        else
        {
            label[2].text = label[1].text;
            label[1].text = label[0].text;
            label[0].text = str;
            Ta[0].ResetToBeginning();
            Ta[0].enabled = true;
        }

        Table.repositionNow = true;
    }

    void ShowEnd()
    {
        Count--;
        if (Count < 0)
            Count = 0;
    }
}
