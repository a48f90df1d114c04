/*
 * Shows a room's monster count and a countdown of its remaining time. RoomLifeTime sets the
 * remaining seconds and the label. FixedUpdate then subtracts one each time more than a second of
 * fixed time has built up and renders the label again through Helper.SetLastTimeShow. FixedUpdate
 * reads the label directly, so a public method must run InitCompent first.
 */
using UnityEngine;

public class UIRoomInfo : UIWindow {
    private bool bInit = false;
    private UILabel numLab;

    private TweenScale tweenS;


    private Spin spin;

	UILabel RoomTimeLable;

    long lifetime = 0;

    void InitCompent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        MonsterNum = transform.FindChild("MonsterNum").gameObject;
        numLab = MonsterNum.transform.FindChild("NumLab").GetComponent<UILabel>();
        tweenS = transform.GetComponent<TweenScale>();

        spin = transform.GetComponent<Spin>();

		RoomTimeLable = transform.FindChild("RoomTimeLable").GetComponent<UILabel>();
    }
    
    float ShowTime = 0.0f;
    GameObject MonsterNum;
    public override void Show()
    {
        InitCompent();
        base.Show();
    }

    public void SetData(int num)
    {
        InitCompent();
        // The text is a localized prefix, a full-width colon and the count.
        numLab.text = UnitySingleton<DataManager>.Instance.GetString(151022) + "："+ num.ToString();
    }

    public override void Hide()
    {
        base.Hide();
    }

	public void ShowMonsterNum( bool bshow )
	{
        InitCompent();
        MonsterNum.SetActive(bshow);
	}

	public void ShowRoomTime(bool bshow)
	{
		InitCompent ();
		RoomTimeLable.gameObject.SetActive (bshow);
	}

    public void RoomLifeTime(long time)
    {
        InitCompent();
        RoomTimeLable.text = MySingleton<Helper>.Instance.SetLastTimeShow((int)time, 2);
        lifetime = time;
    }

    void FixedUpdate()
    {
        // The accumulator is reset to 0 rather than reduced by one second, so each tick takes
        // slightly more than a second of fixed time.
        ShowTime += Time.fixedDeltaTime;
        if (ShowTime > 1)
        {
            lifetime--;
            RoomTimeLable.text = MySingleton<Helper>.Instance.SetLastTimeShow((int)lifetime, 2);
            ShowTime = 0;
        }
        
    }
}
