/*
 * Fills one active-room row from an ActiveRoomHierarchy. SetDate shows a lock and a red name when
 * the main player's level is below the entry's level limit. CheckChoice highlights the row whose
 * room index equals UIActiveCopy.wantGoRoomIndex.
 */
using UnityEngine;

public class Item_ActiveC : MonoBehaviour
{
    bool bInit = false;

    public int itemIndex = 0;
    public int lvLimits = 0;

    // ----
    GameObject objChoice;
    GameObject objChoice2;
    GameObject objLock;
    UILabel labDes;
    UILabel labLV;

    /// <summary>
    /// Child lookups run only once and later calls return at once, so SetDate can be called again
    /// whenever the row is reused.
    /// </summary>
    void Init()
    {
        if (bInit)
            return;
        bInit = true;

        objChoice = transform.FindChild("Choice").gameObject;
        objChoice2 = transform.FindChild("Choice2").gameObject;
        objLock = transform.FindChild("Lock").gameObject;
        labDes = transform.FindChild("LabDes").GetComponent<UILabel>();
    }
    public void SetDate(ActiveRoomHierarchy info)
    {
        Init();

        gameObject.SetActive(true);

        itemIndex = info.RoomIndex;
        lvLimits = info.Levellimits;
        objLock.SetActive((UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < info.Levellimits));
        

        labDes.text = UnitySingleton<DataManager>.Instance.GetString(info.nameDes);
        labDes.text = (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < info.Levellimits ? MyColor.SetColor(labDes.text, EMyColor.Red) : MyColor.SetColor(labDes.text, EMyColor.White));
        CheckChoice();
    }

    /// <summary>
    /// Needs SetDate to have run first, because the two choice objects are assigned only in Init.
    /// </summary>
    public void CheckChoice()
    {
        objChoice.SetActive(UIActiveCopy.wantGoRoomIndex == itemIndex);
        objChoice2.SetActive(UIActiveCopy.wantGoRoomIndex == itemIndex);
    }
    public void OnClick()
    {
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
