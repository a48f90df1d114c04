/*
 * An icon for the main player's PK penalty tier, with a description popup. ShowPKBuff hides the
 * whole object when the PK value is below the first table entry, otherwise picks a tier and fills
 * icon, level and texts. Clicking the icon opens the description for five seconds; FixedUpdate
 * counts that down, and clicking the background closes it at once.
 */
using UnityEngine;

public class UIPKBuff:MonoBehaviour
{  
    private float time = 0;
    private bool bshow = false;

    public void ShowPKBuff()
    {
       
        // Without a main player the value stays 0 and is compared against the tables like any
        // other.
        int pkvalue = 0;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            pkvalue = UnitySingleton<PlayerManager>.Instance.MainPlayer.nPKValue;
        }
        if (pkvalue < UnitySingleton<DataManager>.Instance.pkbuff[0].value)//不显示
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
        PKBuff showBuff = new PKBuff();
       // Picks the last entry in list order whose threshold is at or below the PK value, e.g.
       // thresholds 10, 50, 100 and value 60 give the 50 entry.
       for(int i =  UnitySingleton<DataManager>.Instance.pkbuff.Count - 1;i>=0;i--)
       { //倒序
           if (UnitySingleton<DataManager>.Instance.pkbuff[i].value <= pkvalue)
           {
               showBuff = UnitySingleton<DataManager>.Instance.pkbuff[i];
               break;
           }
       }

       transform.FindChild("Icon").GetComponent<UISprite>().spriteName = showBuff.icon;
       transform.FindChild("Lab_Lvl").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(150727)+showBuff.level.ToString();


       transform.FindChild("Des/Lab_Name").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(showBuff.name);
       transform.FindChild("Des/Lab_Des").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(showBuff.dec);

       // The description starts hidden on every refresh; only an Icon click opens it.
       transform.FindChild("Des").gameObject.SetActive(false);

    }
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Icon":

                transform.FindChild("Des").gameObject.SetActive(true);
                bshow = true;
                // Restarting the timer on each Icon click keeps the popup open another five
                // seconds.
                time = 5f;

                break;
            case "bg":
                transform.FindChild("Des").gameObject.SetActive(false);
                bshow = false;
                break;
        }
    }
    private void FixedUpdate()
    {
        if (bshow)
        {
            // Inside FixedUpdate Unity returns the fixed timestep here, so the countdown advances
            // once per physics step.
            time -= UnityEngine.Time.deltaTime;
            if (time < 0)
            {
                transform.FindChild("Des").gameObject.SetActive(false);
                bshow = false;
            }
        }
    }

}
