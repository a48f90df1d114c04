/*
 * Labels one answer row with a letter prefix, A. to D. by position, plus the answer text, and
 * names the object after the answer id.
 */
using UnityEngine;

public class ItemAnswer : MonoBehaviour {
	public void SetData(int i, AnswerInfo info){
		transform.FindChild("lab").GetComponent<UILabel>().text = GetPreString(i) + info.text;
		gameObject.name = info.id.ToString();
	}

	public string GetPreString(int i){
		switch(i){
		case 0:return "A.";
		case 1:return "B.";
		case 2:return "C.";
		case 3:return "D.";
		}
		return string.Empty;
	}
}
