/*
 * A ranking-list row that shows one player's rank, name and optionally a score, and opens that
 * player's info on click. SetData first lazily caches the child widgets through Init. It then
 * picks a rank icon or a rank number, and a two-column or three-column layout depending on whether
 * the entry has a value. Finally it colours every label by whether the row belongs to the main
 * player. The role id kept by SetData is what OnClick later uses.
 */
using UnityEngine;

public class Item_BeginRank : MonoBehaviour
{
    private uint otherPlayerID;


	bool bInit;

	UISprite icon;
	UILabel lab1;
	UILabel lab2;
	UILabel lab3;

	/// <summary>
	/// Finds the child widgets once and caches them; every later call returns at once because bInit
	/// is already set.
	/// </summary>
	void Init()
	{
		if (bInit)
			return;

		bInit = true;
		icon = transform.FindChild("icon").GetComponent<UISprite>();
		lab1 = transform.FindChild("Lab_Des1").GetComponent<UILabel>();
		lab2 = transform.FindChild("Lab_Des2").GetComponent<UILabel>();
		lab3 = transform.FindChild("Lab_Des3").GetComponent<UILabel>();
	}


    public void SetData(BeginActRankinfo info, int id)
    {
        Init();
        if (info == null)
            return;
        // Kept for OnClick; if info is null this keeps the id from the previous call.
        otherPlayerID = info.roleid;
        // A zero value selects the two-column layout (type 2) with no score column; any other
        // value selects type 3, which fills lab3.
        int type = info.value == 0 ? 2 : 3;
        // Ranks 1 to 3 use a medal sprite and blank the number label; any other rank, e.g. 7,
        // clears the sprite and shows "7" as text.
        switch (info.rank)
        {
            case 1:
                icon.spriteName = "fst_font";
                lab1.text = string.Empty;
                break;
            case 2:
                icon.spriteName = "snd_font";
                lab1.text = string.Empty;
                break;
            case 3:
                icon.spriteName = "tth_font";
                lab1.text = string.Empty;
                break;
            default:
                icon.spriteName = string.Empty;
                lab1.text = info.rank.ToString();
                break;
        }
        lab2.text = info.szRoleName;
        // The three-column layout moves rank and name left to make room for lab3. The id argument
        // decides how the value is turned into text.
        if (type > 2)
        {
            lab1.transform.localPosition = new Vector3(-250, 0, 0);
            icon.transform.localPosition = new Vector3(-250f, 0, 0);
            lab2.transform.localPosition = new Vector3(0, 0, 0);
            switch (id)
            {
                case 1:
                    {
                        lab3.text = info.value.ToString();
                    }
                    break;
                case 3:
                    {
                        // For id 3 the value is mapped through DataManager, and "0" is shown when
                        // the lookup gives null or empty.
                        if (string.IsNullOrEmpty(UnitySingleton<DataManager>.Instance.GetRideRankSlvBylv(info.value)))
                        {
                            lab3.text = "0";
                        }
                        else
                        {
                            lab3.text = UnitySingleton<DataManager>.Instance.GetRideRankSlvBylv(info.value);
                        }
                    }
                    break;
                case 5:
                case 6:
                    {
                        lab3.text = (info.value).ToString();
                    }
                    break;
                // Any id other than 1, 3, 5 or 6 shows "0" whatever the value.
                default:
                    lab3.text = "0";
                    break;
            }
        }
        else
        {
            // Two-column layout: rank at -170 and name at +170, with the score label blanked.
            lab1.transform.localPosition = new Vector3(-170, 0, 0);
            icon.transform.localPosition = new Vector3(-170f, 0, 0);
            lab2.transform.localPosition = new Vector3(170f, 0, 0);
            lab3.text = string.Empty;
        }

        // Colouring runs after all texts are set, so it wraps the final strings. The main player's
        // own row is yellow and every other row is white.
        lab1.text = info.roleid == UnitySingleton<PlayerManager>.Instance.MainPlayerID ? MyColor.GetColor(lab1.text, EMyColor.YELLOW) : MyColor.GetColor(lab1.text, EMyColor.White);
        lab2.text = info.roleid == UnitySingleton<PlayerManager>.Instance.MainPlayerID ? MyColor.GetColor(lab2.text, EMyColor.YELLOW) : MyColor.GetColor(lab2.text, EMyColor.White);
        lab3.text = info.roleid == UnitySingleton<PlayerManager>.Instance.MainPlayerID ? MyColor.GetColor(lab3.text, EMyColor.YELLOW) : MyColor.GetColor(lab3.text, EMyColor.White);

        gameObject.SetActive(true);
    }
    /// <summary>
    /// Opens the detail view for the role id stored by the last SetData.
    /// </summary>
    public void OnClick()
    {
       UIOtherInfo.CheckInfo(otherPlayerID);
    }

	public void Hide ()
	{
		gameObject.SetActive(false);
	}

}
