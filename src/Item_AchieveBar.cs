/*
 * Drives a points bar for the achievement type set in ahieveType. RefreshValue reads the player's
 * points and the configured total for that type, writes "value/max" to the label and sets the
 * slider to the ratio. A type of 0 or less leaves the bar untouched.
 */
using UnityEngine;

public class Item_AchieveBar : MonoBehaviour
{
    public int ahieveType = 0;

    private UILabel labPoint;
    private UISlider sliPoint;

    private bool bInit=false;
    private void initComponet()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labPoint = transform.FindChild("LabPoint").GetComponent<UILabel>();
        sliPoint = transform.FindChild("Bar").GetComponent<UISlider>();
    }
    public void RefreshValue()
    {
        initComponet();
        if (ahieveType > 0)
        {
            int value = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetAchieveTypePoint(ahieveType);
            int max = UnitySingleton<DataManager>.Instance.GetAhieveTypePoint(ahieveType);
            labPoint.text = value + "/" + max;
            // The zero guard runs after the label is written, so the label can still read "5/0"
            // while the slider gets 5 / 1 instead of dividing by zero.
            if (max == 0)
            {
                max = 1;
            }
            sliPoint.value = value / (float)max;
        }
    }
}
