/*
 * Fills one row from a HongBaoGetInfo: head icon, name and value, with the win sprite shown only
 * when IsBest is set. Widgets are found once by Init; a null info returns before anything is
 * shown.
 */
using UnityEngine;

public class ItemHongBaoGet: MonoBehaviour
{
    UISprite head;
    UISprite win;
    
    UILabel labName;
    UILabel labCount;

  
    bool bInit;

    public void SetData(HongBaoGetInfo info)
    {
        Init();

        if(info == null)
        {
            return;
        }
        head.spriteName = Helper.GetHeadIcon(info.occ, info.occstage);
        // The win sprite is enabled or disabled on every call, so a reused row drops an earlier
        // best mark.
        win.enabled = info.IsBest;
	    labName.text = info.name;
	    labCount.text = info.value.ToString();
        
        gameObject.SetActive(true);		
    }

    public void Hide()
    {
        gameObject.SetActive(false);
	}

    void Init()
    {
        if (bInit) { return; }
        bInit = true;
        head = transform.FindChild("head").GetComponent<UISprite>();
        win = transform.FindChild("win").GetComponent<UISprite>();
        
        labName = transform.FindChild("labName").GetComponent<UILabel>();
        labCount = transform.FindChild("labCount").GetComponent<UILabel>();
    }
}
