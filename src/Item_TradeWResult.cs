/*
 * Shows one result row with a name, a score and a rank badge, looking up the child widgets on
 * every SetData call instead of caching them.
 */
using UnityEngine;

public class Item_TradeWResult : MonoBehaviour {
	
	public void SetData(int rank , string name , int score)
	{
		gameObject.SetActive(true);
		transform.FindChild("LabName").GetComponent<UILabel>().text = name;
		transform.FindChild("LabScore").GetComponent<UILabel>().text = score.ToString();
		string spName = string.Empty;
		// Only ranks 1 to 3 get a badge sprite; any other rank leaves spName empty and clears the
		// sprite name.
		switch(rank)
		{
			case 1:
			spName = "fst_font";break;
			case 2:
			spName = "snd_font";break;
			case 3:
			spName = "tth_font";break;
		}
		transform.FindChild("sprRank").GetComponent<UISprite>().spriteName = spName;
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
