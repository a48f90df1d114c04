/*
 * Shows the state of two timed cards, Silver and Gold, whose expiry times are stored as player
 * integer data under keys named in the recharge config's month-card entry. SetData compares each
 * expiry with server time. An expired card gets a white button that stays visible; an active one
 * gets greyed visuals, a hidden button and the whole days remaining. Both recharge handlers open
 * the recharge screen, and the month one first checks function switch 26.
 */
using UnityEngine;

public class UIMonthCard : MonoBehaviour {
	bool bInit = false;

	UILabel labTip1, labTip2, labDay1, labDay2;
	UISprite spr1, spr2;
	GameObject btn1, btn2;
	UILabel labBtn1, labBtn2;
    void Init()
	{
		if(bInit)
		{
			return;
		}

		bInit = true;

		labTip1 = transform.FindChild("Silver/LabelTip").GetComponent<UILabel>();
		labTip2 = transform.FindChild("Gold/LabelTip").GetComponent<UILabel>();
		labDay1 = transform.FindChild("Silver/LabelTip1").GetComponent<UILabel>();
		labDay2 = transform.FindChild("Gold/LabelTip1").GetComponent<UILabel>();
		spr1 = transform.FindChild("Silver/btn_Get/Background").GetComponent<UISprite>();
		spr2 = transform.FindChild("Gold/btn_Get/Background").GetComponent<UISprite>();
		btn1 = transform.FindChild("Silver/btn_Get").gameObject;
		btn2 = transform.FindChild("Gold/btn_Get").gameObject;
		labBtn1 = btn1.transform.FindChild("Label").GetComponent<UILabel>();
		labBtn2 = btn2.transform.FindChild("Label").GetComponent<UILabel>();
	}

	
	public void Show()
	{
        Init();
	    SetData();
		gameObject.SetActive(true);
	}


    void SetData()
    {
		MonthCardInfo info = UnitySingleton<DataManager>.Instance.rechargeConfig.monthCard;
		if(info == null)
		{
			return;
		}

        // Server time, not device time, is used as now for both cards.
        System.DateTime now = Helper.GetServerUTCTime().ToUniversalTime();

		int weekTime = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(info.weekScript);
		int monthTime = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(info.monthScript);

        // The Silver side reads the weekScript value and the Gold side reads the monthScript
        // value.
        System.DateTime weekT = Helper.GetUTCTime((uint)weekTime);
        System.DateTime monT = Helper.GetUTCTime((uint)monthTime);

        if (weekT <= now)
        {
			labTip1.text = UnitySingleton<DataManager>.Instance.GetString(150629);
			spr1.color = Color.white;
            labDay1.text = string.Empty;
			btn1.SetActive(true);
			
        }
        else
        {
            labTip1.text = UnitySingleton<DataManager>.Instance.GetString(150631);
			spr1.color = Color.grey;
            labBtn1.color = Color.grey;
            // TimeSpan.Days drops the partial day, so 2 days and 20 hours left shows as 2.
            labDay1.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150725), (weekT - now).Days);
			btn1.SetActive(false);
        }

        if (monT <= now)
        {
            labTip2.text = UnitySingleton<DataManager>.Instance.GetString(150629);
            spr2.color = Color.white;
            labDay2.text = string.Empty;
			btn2.SetActive(true);
        }
        else
        {
            labTip2.text = UnitySingleton<DataManager>.Instance.GetString(150631);
            spr2.color = Color.grey;
            labBtn2.color = Color.grey;
            labDay2.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150725), ( monT - now).Days);
			btn2.SetActive(false);
        }

		info = null;
    }

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void GoRecharge()
	{
		UnitySingleton<UIManager>.Instance.OpenRecharge();
	}

	public void GoRecharge_Month()
	{
		if (!DataManager.AppConfig.FunctionCanUse(26))
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150857));
			return;
		}
		UnitySingleton<UIManager>.Instance.OpenRecharge();
	}
}
