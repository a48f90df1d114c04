/*
 * Scrolling broadcast banner that plays UIManager's BroadcastTip queue one message at a time. Each
 * message slides in from x 288 to -288, pauses about a second, then slides left until fully past
 * the edge. It is then removed from the head of the queue and the next one starts, and the window
 * hides once the queue is empty. FixedUpdate drives the motion with SmoothDamp, and Hide resets
 * the timing state for the next show.
 */
using UnityEngine;

public class UIBoardCast : UIWindow {
    //Time
    public float broadMoveCenterTime = 3.0f;

    private UILabel labBoradcast;
    private bool showTipNow = false;

    private float boardMoveTime = 3.0f;
    private bool bInit = false;
    private float broadMoveDistance = 0.0f;
    private Vector3 braodVelocity = Vector3.zero;
    private Vector3 broadtargetPos;
    private float boardStayT = 1.0f;
    private const float boardMoveStayT = 1.0f;
    private float disboardTime;
    private bool boardMoveStayCenter = false;
    private void InitCompent() {
        if (bInit) {
            return;
        }
        bInit = true;
        labBoradcast = transform.FindChild("Label_Notice").GetComponent<UILabel>();
    }

    public override void Hide() {
        showTipNow = false;
        broadMoveDistance = 0f;
        broadMoveCenterTime = 3.0f;
        boardMoveTime = 3.0f;
        boardStayT = 1.0f;
        boardMoveStayCenter = false;
        braodVelocity = Vector3.zero;

        base.Hide();
    }

    public void ShowBoardcastTip() {
        // This guard stops a call from restarting a message that is still scrolling.
        if (showTipNow) {
            return;
        }

        if (UnitySingleton<UIManager>.Instance.BroadcastTip.Count == 0) {
            Hide();
            return;
        }
        InitCompent();
        showTipNow = true;
        // 576 is the travel from 288 to -288, so v is the speed of the entry leg: with 3 seconds
        // it is 192 units per second.
        float v = 576f / broadMoveCenterTime;
        boardMoveTime = broadMoveCenterTime;
        labBoradcast.transform.localPosition = new Vector3(288.0f, 0.0f, 0.0f);
        labBoradcast.text = UnitySingleton<UIManager>.Instance.BroadcastTip[0];
        // The exit target is -288 minus the scaled printed width. A 400-wide label at scale 1 ends
        // at -688.
        broadMoveDistance = (-288.0f - labBoradcast.printedSize.x * labBoradcast.transform.localScale.x);
        broadtargetPos = new Vector3(-288.0f, 0.0f, 0.0f);
        // The exit leg's smoothing time uses the same speed: width 400 at 192 units per second
        // gives about 2.08 seconds.
        disboardTime = labBoradcast.printedSize.x * labBoradcast.transform.localScale.x / v;
        boardStayT = 1.0f;
        base.Show();
    }

    void FixedUpdate() {
        updataBroadMove();

    }



    void updataBroadMove() {
        if (!showWindow) {
            return;
        }
        if (!boardMoveStayCenter) {
            Vector3 v = labBoradcast.transform.localPosition;
            // Reaching -288 with boardStayT above 0.1 starts the pause. boardStayT is reset only
            // per message, so once the pause counts it down this branch stays off and the label
            // keeps moving to the exit target.
            if (v.x <= -288.0f && boardStayT > 0.1f) {
                boardMoveStayCenter = true;
                boardMoveTime = disboardTime;
                broadtargetPos = new Vector3(broadMoveDistance, 0.0f, 0.0f);
                return;
            }

            // Being within 0.05 of the exit target counts as done. The head message is removed and
            // ShowBoardcastTip either starts the next message or hides the window.
            if (labBoradcast.transform.localPosition.x <= broadMoveDistance + 0.05f) {
                labBoradcast.text = string.Empty;
                showTipNow = false;
                if (UnitySingleton<UIManager>.Instance.BroadcastTip.Count > 0) {
                    UnitySingleton<UIManager>.Instance.BroadcastTip.RemoveAt(0);
                }
                ShowBoardcastTip();
            }

            boardMoveTime -= Time.deltaTime;
            // boardMoveTime shrinks every step, so the smoothing tightens as the leg goes on.
            labBoradcast.transform.localPosition = Vector3.SmoothDamp(labBoradcast.transform.localPosition, broadtargetPos, ref braodVelocity, boardMoveTime);
        }
        else {
            // During the pause the label's position is not updated.
            boardStayT -= Time.deltaTime;
            if (boardStayT <= 0.01f) {
                boardMoveStayCenter = false;
            }
        }
    }
}
