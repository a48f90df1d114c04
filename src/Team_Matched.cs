/*
 * Animates a waiting label while matching runs. ShowGameObject loads base text 530621 and starts
 * the animation, HideGameObject stops it, and FixedUpdate advances the dot count every 0.4 seconds
 * of fixed time.
 */
using UnityEngine;

public class Team_Matched : MonoBehaviour
{
    UILabel test;
    string dian = string.Empty;
    int step = 0;
    float temp = 0;
    bool bUpdateTips = false;
    public void ShowGameObject()
    {
        test = gameObject.transform.FindChild("Label_nobility").GetComponent<UILabel>();
        test.text = DataManager.Instance.GetString(530621);
        // ShowGameObject does not reset step or temp, so a shown label resumes the dot cycle where
        // it last stopped.
        dian = test.text;
        bUpdateTips = true;
        this.gameObject.SetActive(true);
    }

    public void HideGameObject()
    {
        bUpdateTips = false;
        this.gameObject.SetActive(false);
    }
    void SetStep()
    {
        if (test != null)
        {
            // step is raised before the switch, so the text cycles through one, two and three
            // dots, then none, when the default case sets step back to 0.
            step++;
            switch (step)
            {
                case 0: test.text = dian; break;
                case 1: test.text = dian + "."; break;
                case 2: test.text = dian + ".."; break;
                case 3: test.text = dian + "..."; break;
                default: test.text = dian; step = 0; break;
            }
        }
    }

    void FixedUpdate()
    {
        if (bUpdateTips)
        {
            temp += Time.fixedDeltaTime;
            if (temp > 0.4f)
            {
                SetStep();
                temp = 0;
            }
        }
    }
}
