/*
 * Shows a titled progress bar that fills over a given time, repeats a given number of times, then
 * hides itself. Show with a time, text, count and flag resets the timer, and FixedUpdate advances
 * it in fixed steps. The Show and Hide overrides keep IsShow in step with the window's visibility.
 */
using UnityEngine;

public class UI_ProgressBar : UIWindow
{
	private bool bInit=false;
	private UILabel showlabel;
	private UISlider progressbar;
	public  bool IsShow=false;
	private bool bShowArms=false;
	private float maxtime=0f;
	private float mintime=0f;
	private bool  isbegin=false;
	private int loop=0;
	
	private void Init()
	{
		if (bInit)
			return;
		bInit=true;
		showlabel = this.transform.FindChild("Lab_Tip").GetComponent<UILabel>();	
		progressbar = this.transform.FindChild("Slider").GetComponent<UISlider>();
	}
	
	
	public void Show(float showtime, int strid ,int times,bool bshowarms)
	{
		loop=times;
		IsShow=true;
		isbegin=true;
		mintime=0;
		maxtime=showtime;
		// The label and slider come from Init, so InitUI must have run before this call.
		showlabel.text=DataManager.Instance.GetString(strid);
		progressbar.value=0;
		bShowArms=bshowarms;
		Show();
	}
	
	public override void InitUI()
	{
		Init();
		base.InitUI();
	}
	
	private void FixedUpdate()
	{
		if(isbegin)
		{
			mintime+=Time.fixedDeltaTime;
			// Example: a time of 2 and times of 3 fill the bar from 0 toward 1 three times, about
			// 6 seconds in all, before hiding. Times of 0 or 1 give a single fill.
			if(mintime<maxtime)
			{
				progressbar.value=mintime/maxtime;
			}
			else if(loop>1)
			{
				loop--;
				mintime=0;
			}
			else
			{
				// The last loop is done: stop the timer and hide through the override so IsShow
				// is cleared as well.
				isbegin=false;
				Hide();
			}
		}
	}
	
	public override void Show ()
	{	
		IsShow=true;
		base.Show();
	}
	
	public override void Hide ()
	{		
		IsShow=false;
		base.Hide();
	}
}
