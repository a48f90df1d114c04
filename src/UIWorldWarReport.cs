/*
 * Shows a two-sided result panel with a percentage bar for each side, a winner marker, and buttons
 * to path to either side's leader or to close. ShowThis fills everything from two values given in
 * hundredths of a percent and from the main player's camp, and OnUIEvent handles the buttons.
 */
using UnityEngine;

public class UIWorldWarReport : UIController {

    UISlider sliClan;
    UISlider sliAlliance;
    UILabel labClan;
    UILabel labAlliance;
    UILabel labBtnClan;
    UILabel labBtnAlliance;
    UILabel labGet;


    GameObject objWin;
    int winType;

    /// <summary>
    /// Has no init guard, so each ShowThis repeats the child lookups.
    /// </summary>
    void InitCompent()
    {
        sliClan = transform.FindChild("sliClan").GetComponent<UISlider>();
        sliAlliance = transform.FindChild("sliAlliance").GetComponent<UISlider>();
        labClan = transform.FindChild("Lab_Clan").GetComponent<UILabel>();
        labAlliance = transform.FindChild("Lab_Alliance").GetComponent<UILabel>();
        labBtnAlliance = transform.FindChild("Btn_Alliance/Lab").GetComponent<UILabel>();
        labBtnClan = transform.FindChild("Btn_Clan/Lab").GetComponent<UILabel>();
        labGet = transform.FindChild("Btn_Re/Lab").GetComponent<UILabel>();
        objWin = transform.FindChild("spr_win").gameObject;
    }

    public override void OnUIEvent(string name, EUIEvent envent)
    {
        switch (name)
        {
            case "Btn_Alliance":
                PlayerManager.Instance.MainPlayer.FindRole("1301联盟首领寻路", false);
                break;
            case "Btn_Clan":
                PlayerManager.Instance.MainPlayer.FindRole("1301部落首领寻路", false);
                break;
            case "CloseReprot":
            case "Btn_Re":
                Destroy(gameObject);
                break;
            default:
                break;
        }
    }

    public void ShowThis(int clanValue, int allianceValue)
    {
        gameObject.SetActive(true);

        InitCompent();

        int camp = PlayerManager.Instance.MainPlayer.m_btCamp;

        // A zero clanValue gives winType 2 and is checked first, so two zero values also give 2.
        // Otherwise a zero allianceValue gives 1, and anything else leaves 0 with no marker.
        winType = 0;
        if (clanValue == 0)
            winType = 2;
        else if (allianceValue == 0)
        {
            winType = 1;
        }

        // Camp 0 logs an error when LOG.LogError is on and destroys the panel, after the window
        // has already been activated.
        if (camp == 0)
        {
            if (LOG.LogError) Debug.LogError("当前没有阵营，非法操作");
            Destroy(gameObject);
            return;
        }

        // Camp 1 gets one arrangement of the two button texts, and every other camp gets them
        // swapped.
        if (camp == 1)
        {
            labBtnClan.text = UnitySingleton<DataManager>.Instance.GetString(115404);
            labBtnAlliance.text = UnitySingleton<DataManager>.Instance.GetString(100581);
        }
        else
        {
            labBtnAlliance.text = UnitySingleton<DataManager>.Instance.GetString(115404);
            labBtnClan.text = UnitySingleton<DataManager>.Instance.GetString(100581);
        }

        if (winType == 0)
            objWin.SetActive(false);
        else
        {
            objWin.SetActive(true);
            if (winType == 1)
                objWin.transform.localPosition = new Vector3(210, 226, -10);
            else
                objWin.transform.localPosition = new Vector3(-205, 79, -10);
        }


        labGet.text = UnitySingleton<DataManager>.Instance.GetString(110065);



        // Values are in hundredths of a percent: 2550 shows 25.5% and sets the slider to 0.255.
        float valueAsA = allianceValue/100.0f;

        labAlliance.text = valueAsA + "%";
        sliAlliance.value = valueAsA / 100.0f;

        float valueAsC = clanValue/100.0f;

        labClan.text = valueAsC + "%"; ;
        sliClan.value = valueAsC / 100.0f;
    }
}
