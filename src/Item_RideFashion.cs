/*
 * Drives one row of a ride illusion list. SetData caches the entry's ID and the rank needed to
 * open it, then refreshMe picks a state label from the player's rank and the ID in use, and
 * SetCheckState toggles the check mark. Clicking a row with a nonzero ID stores that ID in
 * UIRideFashion.wantShowFID.
 */
using UnityEngine;

/// <summary>
/// Item_RideFashion的显示
/// </summary>
public class Item_RideFashion : MonoBehaviour
{   
    uint mRideIllsuionID;

    UILabel labName;
    UILabel labState;
    GameObject objCheck;
    int illsuionOpenRank = 0;
    bool bInit = false;

    void InitComponent()
    {
        // Child lookups run only once, and every setter calls this first, so any entry point can
        // be the first call on a fresh row.
        if (bInit) return; bInit = true;
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labState = transform.FindChild("Lab_State").GetComponent<UILabel>();
        objCheck = transform.FindChild("check").gameObject;
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void SetCheckState(uint crID)
    {
        InitComponent();

        objCheck.SetActive(mRideIllsuionID == crID);
    }

    public void SetData(RideIllsionInfo rsi, int mRank,int curUseID, uint crID)
    {
        InitComponent();

        labName.text = UnitySingleton<DataManager>.Instance.GetString(rsi.NameIndex); 
        illsuionOpenRank = rsi.GetRank;
        mRideIllsuionID = (uint)rsi.Rank;
        refreshMe(curUseID, mRank, (int)crID);
    }

    public void refreshMe(int curUseID, int mRank, int crID)
    {
        // There are three states. A rank below the open rank shows string 501403; otherwise the
        // label is 501404 if this ID is the one in use, else 501402. For example, open rank 5,
        // player rank 5 and curUseID equal to the ID give 501404.
        if (mRank >= illsuionOpenRank)
        {
            if (curUseID == mRideIllsuionID)
            {
                labState.text = UnitySingleton<DataManager>.Instance.GetString(501404);
            }
            else
            {
                labState.text = UnitySingleton<DataManager>.Instance.GetString(501402);
            }
        }
        else
        {
            labState.text = UnitySingleton<DataManager>.Instance.GetString(501403);
        }
        SetCheckState((uint)crID);
    }

    void OnClick()
    {
        if (mRideIllsuionID > 0)
            UIRideFashion.wantShowFID = mRideIllsuionID;
    } 
}
