/*
 * Shows this panel while a script runs, together with a separate bottom UI. The bottom UI is
 * fetched once from UIManager and is shown or hidden along with the panel. Init runs lazily and
 * caches the button and background collider that Show and StopScriptClient need.
 */
using UnityEngine;

public class UIScriptClient : UIWindow 
{

       
	private bool bInit=false;
	
	GameObject objTop;
	GameObject btn;
    BoxCollider click;
	void Init ()
	{
		if(bInit)
		{
			return;
		}
		bInit=true;
        btn = transform.FindChild("Button").gameObject;
        click = transform.FindChild("Background").GetComponent<BoxCollider>();
	}
    public UIScriptClient()
    { 

    }
    public override void Show()
    {
		Init();
        click.size = new Vector3(3000, 3000, 0);
        btn.SetActive(false);
		if(objTop!=null)
        {
	        objTop.SetActive(true);
        }
		else
        {
			objTop = UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIScriptClient_Bottom);
			objTop.SetActive(true);
        }
        base.Show();
    }

    /// <summary>
    /// Stopping takes two steps. The first call only reveals the hidden button. A call while the
    /// button is visible stops MyScriptController and hides the panel.
    /// </summary>
    public void StopScriptClient()
    {
        if (btn.activeSelf == false)
        {
            btn.SetActive(true);
        }
        else
        {
            MyScriptController.Stop(true);
            Hide();
        }
    }

    public override void Hide()
    {
	    if(objTop!=null)
	    {
		   objTop.SetActive (false);
	    }
        base.Hide();
    }

}
