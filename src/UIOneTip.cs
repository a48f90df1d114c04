/*
 * Animates a single gained-goods tip in stages driven by outside calls. Play sets the icon, the
 * name and the quality frame. Stage 0 then raises the tip 40 units after a 0.2 second delay. Each
 * DoStep call advances the stage: stage 1 flies the tip toward (-350, 250) while shrinking it to a
 * tenth, and stage 2 hides it. DoStep returns the new stage so the owner knows when the tip has
 * finished and can be reused.
 */
using UnityEngine;

public class UIOneTip : MonoBehaviour 
{
	private TweenPosition tp;
	private TweenScale ts;
	private TweenAlpha ta0,ta1;
	private UISprite spIcon,spQuality;
	private UILabel labName;
	private bool bInit=false;

	private int step = 0;

	void Init()
	{
		if(bInit)
		{
			return;
		}
		bInit  = true;
		spIcon = transform.FindChild("icon").GetComponent<UISprite>();
		spQuality = transform.FindChild("quality").GetComponent<UISprite>();
		ta0 = transform.FindChild("icon").GetComponent<TweenAlpha>();
		ta1 = transform.FindChild("quality").GetComponent<TweenAlpha>();

		labName= transform.FindChild("lab").GetComponent<UILabel>();

		tp = transform.GetComponent<TweenPosition>();
		ts = transform.GetComponent<TweenScale>();
	}

	public void Play(string icon,int quality, string _name)
	{
		Init();
		spIcon.spriteName = icon;
		labName.text =  _name;
		Helper.SetGoodQualityName(spQuality,quality);
		step = 0;
		DoStep0();
	}

	void DoStep0()
	{
		// The scale tween is switched off and the scale reset to one, so a reused tip does not
		// start shrunk from its last flight.
		ts.enabled = false;
		tp.ResetToBeginning();
		tp.value = Vector3.zero;
		tp.to = new Vector3(0,40f,0);
		tp.duration = 0.5f;
		tp.delay = 0.2f;
		transform.localScale = Vector3.one;
		gameObject.SetActive(true);
		tp.PlayForward();
	}

	void DoStep1()
	{
		// The flight starts from where stage 0 ended, at (0, 40). The shrink begins 0.1 seconds
		// after the move and finishes at the same time, 0.9 seconds in.
		tp.ResetToBeginning();
		tp.value = new Vector3(0,40f,0);
		tp.to = new Vector3(-350f,250f,0);
		tp.duration = 0.4f;
		tp.delay = 0.5f;
		ts.ResetToBeginning();
		ts.value = new Vector3(1f,1f,1f);
		ts.to = new Vector3(0.1f,0.1f,0.1f);
		ts.duration = 0.3f;
		ts.delay = 0.6f;
		ts.enabled = true;
		gameObject.SetActive(true);
		tp.PlayForward();
		ts.PlayForward();
	}

	public int DoStep ()
	{
		step++;
		if(step==1)
		{
			DoStep1();
		}
		else if (step ==2)
		{
			gameObject.SetActive(false);
		}
		// Calls after stage 2 only increase the counter. No further animation runs until Play
		// resets it.
		return step;
	}
}
