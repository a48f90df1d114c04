/*
 * Raises three static UI countdown flags once per second, starting right at Awake.
 */
using UnityEngine;

public class TimerManager : MonoBehaviour
{
	void Awake()
	{
		//每隔1秒更新一次
		InvokeRepeating("UpdateOneSecond", 0, 1.0f);
	}

	void UpdateOneSecond()
	{
		//聊天倒计时
		UIChat.UpdateCountdown = true;
		//问卷调查倒计时
		UIQA.uSetTime = true;
		//问卷调查
		UIQABtn.updateTime = true;
	}
}
