/*
 * Fills one property row from a three-slot int array: slot 0 feeds the current value, slot 1 the
 * next value and slot 2 the unlock tip. SetData gets the child widgets through Init and hides them
 * all. It then shows either the unlock tip alone, or the name and current value, adding the next
 * value and an arrow when slot 1 is positive.
 */
using UnityEngine;

public class DevilSealed_Property : MonoBehaviour
{
    private bool _bInit;

    private UILabel _labName;
    private UILabel _labCurrent;
    private UILabel _labNext;
    private GameObject _arrow;
    private UILabel _labUnlockTip;

    /// <summary>
    /// Looks up the child widgets by fixed path only once, so SetData can call this every time at
    /// no extra cost. A missing child makes GetComponent run on null and throw on first use.
    /// </summary>
    private void Init()
    {
        if (_bInit) { return; }
        _bInit = true;

        _labName = transform.Find("name").GetComponent<UILabel>();
        _labCurrent = transform.Find("current").GetComponent<UILabel>();
        _labNext = transform.Find("next").GetComponent<UILabel>();
        _arrow = transform.Find("arrow").gameObject;
        _labUnlockTip = transform.Find("TipLab").GetComponent<UILabel>();
    }

    public void SetData(int propIndex, int[] property)
    {
        Init();

        //reset ui
        _labUnlockTip.gameObject.SetActive(false);
        _labName.gameObject.SetActive(false);
        _labCurrent.gameObject.SetActive(false);
        gameObject.SetActive(false);
        _labNext.gameObject.SetActive(false);
        _arrow.SetActive(false);

        // Turns the row on whichever branch follows, so a row hidden by Hide shows again.
        gameObject.SetActive(true);

        // 处于notopen状态
        if (property[0] == 0 && property[2] > 0)
        {
            _labUnlockTip.gameObject.SetActive(true);
            _labUnlockTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(5400159), property[2]);
            return;
        }

        _labName.gameObject.SetActive(true);
        _labCurrent.gameObject.SetActive(true);

        // 显示当前属性
        AddtionCInfo item = UnitySingleton<DataManager>.Instance.GetAddtionInfo(propIndex);
        _labName.text = UnitySingleton<DataManager>.Instance.GetAddtionProName(propIndex);

        string id, ip;
        // When ShowPercent is 1 the float value is shown with a trailing percent sign; any other
        // setting shows the integer value with no sign. For example, a float of 2.5 shows as 2.5%.
        _labCurrent.text = id = (item.ShowPercent == 1
            ? UnitySingleton<DataManager>.Instance.GetAddtionValueFloat(propIndex, property[0]).ToString()
            : UnitySingleton<DataManager>.Instance.GetAddtionValueInt(propIndex, property[0]).ToString());
        _labCurrent.text += (item.ShowPercent == 1 ? "%" : string.Empty);

        // When slot 1 is zero or negative, the next value and the arrow stay hidden.
        if (property[1] > 0)
        {
            _labNext.text = ip = (item.ShowPercent == 1
              ? UnitySingleton<DataManager>.Instance.GetAddtionValueFloat(propIndex, property[1]).ToString()
              : UnitySingleton<DataManager>.Instance.GetAddtionValueInt(propIndex, property[1]).ToString());
            _labNext.text += (item.ShowPercent == 1 ? "%" : string.Empty);

            _labNext.gameObject.SetActive(true);
            _arrow.SetActive(true);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
