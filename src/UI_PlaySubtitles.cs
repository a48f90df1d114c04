/*
 * Plays a language string as timed subtitles. ShowLab splits it into lines and durations and picks
 * a mode; FixedUpdate counts useTime down and calls _ShowLine for type 1, adding whole lines, or
 * _ShowWord for type 2, adding one character at a time. When the text runs out, _ShowEnd answers
 * the waiting script, if any, and destroys the GameObject.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UI_PlaySubtitles : MonoBehaviour
{
    private int ShowType;
    private bool bInit;
    private bool bPlay;
    private List<float> lineTime = new List<float>();
    private UILabel lab_Show;
    private int MaxShowNum;
    private int nowtextIndex;
    private string strNowShow = string.Empty;
    private string[] strShow;
    private StringBuilder strBuilder;
    private int ShowNum;
    private int scriptID;
    private float setNextTime;
    /// <summary>
    /// Seconds left until the next step; a step fires once it drops to 0.01 or below.
    /// </summary>
    private float useTime;

    private void InitCompent()
    {
        if (this.bInit)
        {
            return;
        }
        this.lab_Show = base.transform.FindChild("Lab_Show").GetComponent<UILabel>();
    }

    public void ShowLab(int scrID, int lanID, int sType)
    {
        this.InitCompent();
        this.bPlay = false;
        this.ShowType = sType;
        this.scriptID = scrID;
        this.strNowShow = string.Empty;
        this.strShow = UnitySingleton<DataManager>.Instance.GetString(lanID).Split(new char[] { '#' });
        for (int i = 0; i < this.strShow.Length; i++)
        {
            // Example: 'Hi$1500#Bye' gives lines 'Hi' and 'Bye' with times 1.5 and 2; a duration
            // that is not an integer makes int.Parse throw.
            string[] lineParts = this.strShow[i].Split(new char[] { '$' });
            this.strShow[i] = lineParts[0];
            if (lineParts.Length == 2)
            {
                this.lineTime.Add(int.Parse(lineParts[1]) / 1000f);
            }
            else
            {
                this.lineTime.Add(2f);
            }
        }
        if (sType == 1)
        {
            this.MaxShowNum = this.strShow.Length;
            // Type 1 shows the line at ShowNum at once and waits its duration before adding the
            // next.
            this.useTime = this.lineTime[this.ShowNum];
            this.strNowShow = this.strNowShow + this.strShow[this.ShowNum] + "\n";
            this.lab_Show.text = this.strNowShow;
        }
        else if (sType == 2)
        {
            this.strBuilder = new StringBuilder();
            float totalTime = 0f;
            this.nowtextIndex = 0;
            for (int j = 0; j < this.strShow.Length; j++)
            {
                this.strNowShow = this.strNowShow + this.strShow[j] + "\n";
                totalTime += this.lineTime[j];
            }
            // Spreads the total time evenly over every character, newlines included: 'Hi\nBye\n'
            // has 7 characters and 3.5 seconds, so one appears every 0.5 seconds.
            this.setNextTime = totalTime / this.strNowShow.Length;
            this.MaxShowNum = this.strNowShow.Length;
            this.useTime = this.setNextTime;
        }
        this.bPlay = true;
    }

    private void _ShowEnd()
    {
        this.bPlay = false;
        // Script ID 0 means no script waits for an answer, so the object is only destroyed.
        if (this.scriptID == 0)
        {
            UnityEngine.Object.DestroyImmediate(base.gameObject);
        }
        else
        {
            MSGC2S_SCRIPT_MSGBOX msg = new MSGC2S_SCRIPT_MSGBOX();
            msg.nReturn = 1;
            msg.nScriptID = this.scriptID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            this.scriptID = 0;
            UnityEngine.Object.DestroyImmediate(base.gameObject);
        }
    }

    private void _ShowLine()
    {
        // Each line counts its own time after it appears; once the last line's time runs out the
        // show ends.
        if (this.useTime <= 0.01f)
        {
            this.ShowNum++;
            if (this.ShowNum >= this.MaxShowNum)
            {
                this._ShowEnd();
            }
            else
            {
                this.strNowShow = this.strNowShow + this.strShow[this.ShowNum] + "\n";
                this.lab_Show.text = this.strNowShow;
                this.useTime = this.lineTime[this.ShowNum];
            }
        }
    }

    private void _ShowWord()
    {
        if (this.useTime <= 0.01f)
        {
            // After the last character, one more interval passes before the show ends.
            if (this.nowtextIndex < this.MaxShowNum)
            {
                if (this.MaxShowNum > 0)
                {
                    this.strBuilder.Append(this.strNowShow[this.nowtextIndex++]);
                }
                this.lab_Show.text = this.strBuilder.ToString();
                this.useTime = this.setNextTime;
            }
            else
            {
                this._ShowEnd();
            }
        }
    }

    private void FixedUpdate()
    {
        if (this.bPlay)
        {
            // Inside FixedUpdate, Time.deltaTime gives the fixed timestep, so timing follows fixed
            // ticks rather than rendered frames.
            this.useTime -= Time.deltaTime;
            switch (this.ShowType)
            {
                case 1:
                {
                    this._ShowLine();
                    break;
                }
                case 2:
                {
                    this._ShowWord();
                    break;
                }
                // Any ShowType other than 1 or 2 destroys the object on the first tick.
                default:
                {
                    UnityEngine.Object.DestroyImmediate(base.gameObject);
                    break;
                }
            }
        }
    }
}
