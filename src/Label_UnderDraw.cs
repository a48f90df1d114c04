/*
 * Draws an underline below a label by filling a second label with underscores, as many as fit the
 * first label's text width.
 */
using UnityEngine;

public class Label_UnderDraw : MonoBehaviour
{
    private UILabel labInfo;
    private UILabel labUnder;
    private bool bInit;

    /// <summary>
    /// Looks up the two child labels once; later calls return at once.
    /// </summary>
    private void Initcompent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labInfo = transform.Find("Label_Info").GetComponent<UILabel>();
        labUnder = transform.Find("Label_Under").GetComponent<UILabel>();
    }

    public void SetInfo(string strInfo)
    {
        Initcompent();
        labInfo.text = strInfo;
        labUnder.text = string.Empty;
        float labSizeX = MySingleton<Helper>.Instance.GetLabSizeX(labInfo, strInfo);
        float underSizeX = MySingleton<Helper>.Instance.GetLabSizeX(labUnder, "_");
        // Example: text width 100 and underscore width 12 give (int)(100 / 12) = 8, plus the
        // label's line count, e.g. 1, for 9 underscores.
        int underCount = ((int) (labSizeX / underSizeX)) + MySingleton<Helper>.Instance.GetLabLineCount(labInfo);
        for (int i = 0; i < underCount; i++)
        {
            labUnder.text = labUnder.text + "_";
        }
    }
}
