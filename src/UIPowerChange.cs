/*
 * Animates power changes for the player and the pet in two panels under OBJ. ShowFight or
 * ShowPetFight sets a signed change label and a target value. FixedUpdate then counts the power
 * label over 0.5 seconds and keeps the change label just after the number. 3.7 seconds after a
 * count ends, it replays the TweenPosition on OBJ. Both panels share the waitMove and bMove timer,
 * so the count that finishes last decides when the tween starts.
 */
using UnityEngine;

public class UIPowerChange : MonoBehaviour
{
    GameObject OBJ;
    GameObject objPlayer;
    UILabel labFight;
    UILabel labPChange;
    /// <summary>
    /// Delay before the slide tween, restarted whenever a count finishes.
    /// </summary>
    float waitMove = 3.7f;
    /// <summary>
    /// Time left in the player's 0.5-second count.
    /// </summary>
    float changeTime = 0.5f;

    TweenPosition tp1;
    bool bInit = false;
    bool bMove = false;
    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        OBJ = transform.FindChild("OBJ").gameObject;
        objPlayer = transform.FindChild("OBJ/ObjPlayer").gameObject;
        labFight = objPlayer.transform.FindChild("LabPower").GetComponent<UILabel>();
        labPChange = objPlayer.transform.FindChild("LabPChange").GetComponent<UILabel>();

        objPet = transform.FindChild("OBJ/ObjPet").gameObject;
        labPetFight = objPet.transform.FindChild("LabPower").GetComponent<UILabel>();
        labPetChange = objPet.transform.FindChild("LabPetChange").GetComponent<UILabel>();
        tp1 = transform.FindChild("OBJ").GetComponent<TweenPosition>();
    }

    #region 玩家力量变化
    bool bChange = false;
    int changeValue = 0;
    int changeTarget = 0;
    float playerFSize = 0f;
    void _UpdatePlayer()
    {
        if (bChange)
        {
            // FixedUpdate drives this, so Time.deltaTime is the fixed step.
            changeTime -= Time.deltaTime;
            if (changeTime <= 0.01f)
            {
                //结束变化显示新力量
                bChange = false;
                _SetChange(true);
            }
            else
            {
                _SetChange(false);
            }
        }
    }

    void _SetChange(bool bEnd)
    {
        if (bEnd)
        {
            labFight.text = changeTarget.ToString();
        }
        else
        {
            // Shows the target scaled by the elapsed fraction of 0.5 seconds. With a target of
            // 1000 and 0.25 seconds left, 1 - 0.25/0.5 = 0.5, so it shows 500.
            labFight.text = ((int)(changeTarget * (1- changeTime/0.5f))).ToString();
        }

        // The change label moves only when the printed width of the number changes, and is placed
        // at x = width - 30. A number 80 units wide puts it at 50.
        if (playerFSize != labFight.printedSize.x)
        {
            playerFSize = labFight.printedSize.x;
            labPChange.transform.localPosition = new Vector3(-30f + playerFSize, 0f, 0f);
        }

        if (bEnd)
        {
            // Resetting the cached width forces a reposition on the next count.
            playerFSize = 0f;
            waitMove = 3.7f;
            bMove = true;
        }
    }

    public void ShowFight(int cValue, int oValue)
    {
        InitComponent();

        // A zero change shows nothing and leaves the panel as it was.
        if (cValue == 0)
        {
            return;
        }
        if (cValue < 0)
            labPChange.text = cValue.ToString();
        else
            labPChange.text = "+" + cValue.ToString();

        // Zero has already returned above, so red only marks losses.
        labPChange.color = (cValue <= 0) ? Color.red : Color.green;

        objPlayer.SetActive(true);

        // InitData snaps OBJ back to the tween's start and cancels any pending slide, so a new
        // change stays in view.
        InitData();
        changeTime = 0.5f;
        bChange = true;
        changeValue = cValue;
        // Example: an old power of 900 and a change of +100 give a target of 1000 and the label
        // "+100".
        changeTarget = cValue + oValue;
        labFight.text = oValue.ToString();
    }
    #endregion

    #region 宠物力量变化

    GameObject objPet;
    UILabel labPetFight;
    UILabel labPetChange;
    float changePetTime = 0.5f;

    bool bPetChange = false;
    int changePetValue = 0;
    int changePetTarget = 0;
    float petPSize = 0f;
    void _UpdatePet()
    {
        if (bPetChange)
        {
            changePetTime -= Time.deltaTime;
            if (changePetTime <= 0.01f)
            {
                //结束变化显示新力量
                bPetChange = false;
                _SetPetChange(true);
            }
            else
            {
                _SetPetChange(false);
            }
        }
    }

    void _SetPetChange(bool bEnd)
    {
        if (bEnd)
        {
            labPetFight.text = changePetTarget.ToString();
        }
        else
        {
            labPetFight.text = ((int)(changePetTarget * (1-changePetTime/0.5f ))).ToString();
        }

        if (petPSize != labPetFight.printedSize.x)
        {
            petPSize = labPetFight.printedSize.x;
            labPetChange.transform.localPosition = new Vector3(-30f + petPSize, 0f, 0f);
        }

        if (bEnd)
        {
            petPSize = 0f;
            waitMove = 3.7f;
            bMove = true;
        }
    }

    public void OnEnd()
    {
        // Skipped before InitComponent has found the panels.
        if (objPet != null && objPlayer != null)
        {
            objPet.SetActive(false);
            objPlayer.SetActive(false);
        }
    }

    public void ShowPetFight(int cValue, int oValue)
    {
        InitComponent();

        if (cValue == 0)
        {
            return;
        }

        if (cValue < 0)
            labPetChange.text = cValue.ToString();
        else
            labPetChange.text = "+" + cValue.ToString();

        labPetChange.color = (cValue <= 0) ? Color.red : Color.green;

        InitData();
        objPet.SetActive(true);

        changePetTime = 0.5f;
        bPetChange = true;
        changePetValue = cValue;
        changePetTarget = cValue + oValue;
        labPetFight.text = oValue.ToString();

        // Unlike ShowFight, this places the pet change label for the old value right away.
        if (petPSize != labPetFight.printedSize.x)
        {
            petPSize = labPetFight.printedSize.x;
            labPetChange.transform.localPosition = new Vector3(-30f + petPSize, 0f, 0f);
        }

    }
    #endregion

    public void Hide()
    {
        // Calls InitComponent first, so Hide works even before any power was shown.
        InitComponent();
        objPet.SetActive(false);
        objPlayer.SetActive(false);
    }


    void InitData()
    {
        OBJ.transform.localPosition = tp1.@from;
        bMove =false;
        waitMove = 3.7f;
    }

    void Move()
    {
        if (bMove)
        {
            waitMove -= Time.deltaTime;
            if (waitMove < 0.01f)
            {
                bMove = false;
                // Replays the tween from its start.
                tp1.ResetToBeginning();
                tp1.enabled = true;
            }
        }
    }


    void FixedUpdate()
    {
        _UpdatePlayer();
        _UpdatePet();
        Move();
    }
}
