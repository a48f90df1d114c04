/*
 * Shows a whole-second countdown: ShowTime sets the starting number, and FixedUpdate lowers it by
 * one each time a second has elapsed, until it reaches zero.
 */
using UnityEngine;

public class UIDuelTop : MonoBehaviour
{
    private UILabel numSpr;
    private bool bInit;
    private int curshowNum;
    private float useTime = 30f;
    private void InitCopent()
    {
        if (this.bInit)
        {
            return;
        }
        this.bInit = true;
        this.numSpr = base.transform.FindChild("NumSprite").GetComponent<UILabel>();
    }
    /// <summary>
    /// TotalTime is truncated, so 5.9 shows 5; a value below 1 gives 0 or less, and then no
    /// countdown runs.
    /// </summary>
    public void ShowTime(float TotalTime)
    {
        this.InitCopent();
        this.useTime = 1f;
        this.curshowNum = (int)TotalTime;
        this.numSpr.text = this.curshowNum.ToString();
        base.gameObject.SetActive(true);
    }
    public void Hide()
    {
        base.gameObject.SetActive(false);
    }
    private void FixedUpdate()
    {
        if (this.curshowNum > 0)
        {
            this.useTime -= Time.deltaTime;
            if (this.useTime <= 0.01f)
            {
                this.useTime = 1f;
                this.curshowNum--;
                this.numSpr.text = this.curshowNum.ToString();
                return;
            }
        }
    }
}
