/*
 * Displays one quiz answer button's text and its support percentage. SetData fetches the labels
 * again and hides the percentage until ShowSupportRate shows it in the given colour.
 */
using UnityEngine;

/// <summary>
/// 各个答案块的组件   
/// </summary>
public class UIKFQA_Answer : MonoBehaviour
{
    private UILabel answerLab;
    private UILabel supportRateLab;

    private void InitComponent()
    {
        answerLab = transform.Find("answerLab").GetComponent<UILabel>();
        supportRateLab = transform.Find("supportRate").GetComponent<UILabel>();
    }

    public void SetData(string answer)    //p:答案
    {
        InitComponent();
        answerLab.text = answer;
        supportRateLab.gameObject.SetActive(false);
    }
    
    public void ShowSupportRate(int rate, EMyColor color)   //p:支持度
    {
        // Finds the labels itself if support figures arrive before any SetData call.
        if (supportRateLab == null)
        {
            InitComponent();
        }
        supportRateLab.gameObject.SetActive(true);
        supportRateLab.text = MyColor.GetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(540091), rate), color);
    }
}
