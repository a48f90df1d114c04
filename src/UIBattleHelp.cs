
/*
 * Shows a help text panel that can slide partly off screen. Callers set the static helpDescID
 * before Show. Show fills the label from that string ID, or closes again when the ID is not
 * positive. Hide resets the ID to 0, so every later Show needs a fresh ID. MoveUI switches the
 * window between its normal x of 0 and x of -350 with a position tween, and flips the toggle
 * button sprite to match.
 */
using UnityEngine;

public class UIBattleHelp : UIWindow
{
    /// <summary>
    /// String ID of the help text, shared across instances. 0 or less means there is nothing to
    /// show.
    /// </summary>
    public static int helpDescID = 0;

    bool bOutUI = false;

    TweenPosition tp;
    UISprite sprBtn;

    bool bInit = false;

    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        tp = GetComponent<TweenPosition>();
        sprBtn = transform.FindChild("btn_Move").GetComponent<UISprite>();
    }

    public override void Show()
    {
        base.Show();
        if (helpDescID > 0)
        {
            UILabel lab = transform.FindChild("Panel/Label_Tip").GetComponent<UILabel>();
            lab.text = UnitySingleton<DataManager>.Instance.GetString(helpDescID);
            // Resets the scroll panel's position and clip offset and stops any running
            // SpringPanel. Without this, a new text could open scrolled to where the last one
            // ended.
            transform.FindChild("Panel").localPosition = new Vector3(178, 10, 0);          
            transform.FindChild("Panel").GetComponent<UIPanel>().clipOffset = Vector2.zero;

            if (transform.Find("Panel").GetComponent<SpringPanel>() != null)
            {
                transform.Find("Panel").GetComponent<SpringPanel>().enabled = false;
            }

            // Resizes the label's collider to the new text so dragging covers the whole text.
            NGUITools.UpdateWidgetCollider(lab.gameObject, true);
        }
        else
        {
            Hide();
        }
    }

    public override void Hide()
    {
        helpDescID = 0;
        base.Hide();
    }

    public void MoveUI()
    {
        InitComponent();
        // Each tween starts from the current x, so a toggle during a running slide continues
        // smoothly from its present position.
        if (bOutUI)
        {
            tp.from = new Vector3(transform.localPosition.x, 0, 0);
            tp.to = new Vector3(0, 0, 0);
            tp.ResetToBeginning();
            tp.enabled = true;

            sprBtn.flip = UIBasicSprite.Flip.Nothing;
            bOutUI = false;
        }
        else
        {
            bOutUI = true;
            sprBtn.flip = UIBasicSprite.Flip.Horizontally;

            tp.from = new Vector3(transform.localPosition.x, 0, 0);
            tp.to = new Vector3(-350, 0, 0);
            tp.ResetToBeginning();
            tp.enabled = true;
        }
    }
}
