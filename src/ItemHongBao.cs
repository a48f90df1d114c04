/*
 * Fills one row of a list from a MSGS2C_REDPACKET_STATE record: head icon, name, a tip text and a
 * status text whose look depends on the record's state. Child widgets are looked up lazily by Init
 * the first time SetData runs. A null record leaves the row's widgets and visibility unchanged.
 */
using UnityEngine;

public class ItemHongBao: MonoBehaviour
{
    public uint id;

    UISprite head;
    UISprite red;
    UILabel labName;
    UILabel labTips;
    UILabel labDes;
	UILabel labGet;

    bool bInit;

    public void SetData(MSGS2C_REDPACKET_STATE info)
    {
        Init();
        
        if (info !=null)
        {
            head.spriteName = Helper.GetHeadIcon(info.occ, info.occstage);
            // id keeps the record's Index so the row can be identified later; Hide resets it to 0.
            id = info.Index;
            labName.text = info.szName;
            // A positive languageid takes the text from DataManager; zero or less shows the
            // record's own congratulations text.
            if(info.languageid > 0)
			{
 				labTips.text = DataManager.Instance.GetString(info.languageid);	
			}
			else
			{
				labTips.text = info.congratulations;
			}

            // The money-ok state hides the red sprite and shows labGet; any other state does the
            // reverse.
            if (info.state == (int)HONGBAOGET.HONGBAO_GET_STATE_MONEY_OK )
            {
                red.enabled = false;
                labGet.enabled = true;
                labDes.text = DataManager.Instance.GetString(510687);
            }
            else
			{ 
                red.enabled = true;
                labGet.enabled = false;
                labDes.text = DataManager.Instance.GetString(510681);

			}
            gameObject.SetActive(true);	
        }
    }

    public void Hide()
    {
        id = 0;
        gameObject.SetActive(false);
	}

    void Init()
    {
        // The bInit guard makes the child lookups run once per instance.
        if (bInit) { return; }
        bInit = true;
        head = transform.FindChild("spHead").GetComponent<UISprite>();
        red = transform.FindChild("spRed").GetComponent<UISprite>();
        labName = transform.FindChild("labName").GetComponent<UILabel>();
        labTips = transform.FindChild("labTips").GetComponent<UILabel>();
        labDes = transform.FindChild("labDes").GetComponent<UILabel>();
        labGet = transform.FindChild("_labGet").GetComponent<UILabel>();
    }
}
