/*
 * Shows one entry in the quest tracker: a title, a description, a progress number and a complete
 * marker placed after the description text. An optional countdown can be appended to the title.
 * The countdown ticks about once per second in FixedUpdate and writes the remaining time back into
 * the matching running Quest.
 */
using UnityEngine;


public class Item_questLeft : MonoBehaviour {
	bool bInit=false;
	UILabel labTypeLvName;
	UILabel labDes;
	UILabel labNum;
	GameObject _labQuestC;
	string questName=string.Empty;
	bool bShowTime =false;
	int showtime;
	int gId;
	int qId;
	float updatetime =1;
	void Init(){
		// On reuse, Init clears the countdown, so each SetData stops it until ShowTime is called
		// again.
		if (bInit) {	
			gId=0;	qId=0;
			bShowTime =false;
			return;
				}
		bInit = true;
		labTypeLvName = transform.FindChild ("Label_TypeLvName").GetComponent<UILabel> ();
		labDes = transform.FindChild ("Label_Dec").GetComponent<UILabel> ();
		labNum = transform.FindChild ("Label_num").GetComponent<UILabel> ();
		_labQuestC = transform.FindChild ("_labComplete").gameObject;
		
	}
	public void Hide(){
		gameObject.SetActive (false);
	}
	public void SetData(string name ,string type,string des ,string num,bool bShC){
		Init ();
		gameObject.name = name;
		labTypeLvName.text =questName = type;
		labDes.text =des;
		labNum.text =num;
		// The number and the complete marker follow the printed width of the description, so they
		// sit just after its last character on the same row.
		labNum.transform.localPosition =new Vector3(labDes.printedSize.x+10,7,0);
		_labQuestC.transform.localPosition = new Vector3 (labDes.printedSize.x + 5, 7, 0);
		_labQuestC.SetActive (bShC);
		gameObject.SetActive (true);
	}
	//倒计时
	public void ShowTime(int gid,int qid,int time){
		// Only arms the countdown; updatetime is not reset, so the first tick may come sooner than
		// a full second.
		gId = gid;
		qId = qid;
		showtime =time ;
		bShowTime = true;


	}
	void  ShowTime(int time){
		string str = string.Empty;
		str = "(" + Helper.GetTimeShow (time) + ")";
        str = MyColor.GetColor(str, EMyColor.Green); 

		labTypeLvName.text =questName+ str;
	}
	void  FixedUpdate(){
	if (bShowTime) {
			updatetime -= Time.deltaTime;
			// Unity reports the fixed step as deltaTime inside FixedUpdate, so about one second of
			// steps passes between ticks.
			if (updatetime < 0.01f) {
				updatetime = 1;
				showtime = showtime - 1;
				if (UnitySingleton<QuestManager>.Instance.GetQuestByID(qId, gId) != null)
				{
					// Copies the new count into the running quest's m_nTimeRemain, but only while
					// that quest can still be found.
					UnitySingleton<QuestManager>.Instance.GetQuestByID(qId, gId).m_nTimeRemain = (ulong)showtime;
				}
				ShowTime (showtime);

			}
			// A start value of 0 or less stops the countdown on the next step without changing the
			// title.
			if (showtime <= 0) {
				bShowTime =false;
			}
		}
	}

	void OnPress(bool isPressed){
        if (!isPressed)
        {
		}
	}
}
