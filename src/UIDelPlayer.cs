/*
 * Confirms a character deletion. Show reads the static playerID and playerName set from outside
 * and shows a four-character code. SendMSG sends the delete command only when the typed text
 * matches that code. Hide clears the statics, so they must be set again before the next Show, or
 * it hides at once.
 */
using UnityEngine;

public class UIDelPlayer : MonoBehaviour
{
	public static uint playerID = 0;
	public static string playerName = string.Empty;

	private bool bInit;
	private const string AllCode = "0,1,2,3,4,5,6,7,8,9,A,B,C,D,E,F,G,H,I,J,K,L,M,N,O,P,Q,R,S,T,U,V,W,X,Y,Z";
	private UILabel labTip;
	private UIInput input; 

    void Init()
    {
    	if(bInit)
    		return;
    	
    	bInit = true;   
    	labTip = transform.FindChild("LabTip").GetComponent<UILabel>();
    	input = transform.FindChild("Input").GetComponent<UIInput>();
    }

	public void Show()
	{
		if(playerID == 0 || string.IsNullOrEmpty(playerName))
		{
			Hide();
			return;
		}
		Init();
		input.value = string.Empty;
		GetRandomString();
		labTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530072), randomString, playerName);
		
		gameObject.SetActive(true);
	}
	
	public void Hide()
	{
		playerID = 0;
		playerName = string.Empty;
		randomString = string.Empty;

    	gameObject.SetActive(false);
	}

	public void SendMSG()
	{
		// The comparison is exact and case-sensitive, so the letters of the code must be typed in
		// upper case.
		if(input.value != randomString)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(530073));
			return;
		}
		
		stLabelDeleteCharSelectUserCmd cmd = new stLabelDeleteCharSelectUserCmd();
    	cmd.charid = playerID;
    	UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize(cmd));
	}

    private string randomString = string.Empty;
    /// <summary>
    /// 获取随机码
    /// </summary>
    private string GetRandomString()
    {
        // Splitting gives 36 symbols, digits then capitals; Random.Range with ints excludes the
        // upper bound, so each pick is index 0 to 35, e.g. 10 gives "A".
        string[] aa = AllCode.Split(',');

        string str = string.Empty;

        for (int i = 0; i < 4; i++)
        {
            int ri = Random.Range(0, aa.Length);
            if (ri >= aa.Length)
                continue;

            str += aa[ri];
        }
        randomString = str;
        return str;
    }
}
