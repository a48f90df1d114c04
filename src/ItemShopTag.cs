/*
 * Builds one shop tab with an optional row of sub-tabs, then moves shared selection markers onto
 * whichever tab owns a given shop. SetData must run first. It stores the tag data and fills myTran
 * with one transform per sub-tag, in the same order as mShopTagS. SetCheck then indexes myTran by
 * that position.
 */
using UnityEngine;

public class ItemShopTag : MonoBehaviour 
{    
    private MyShopTagF mTaginfo;
    private Transform[] myTran;
    
    public void SetData(MyShopTagF mst)
    {
        mTaginfo = mst;
        this.transform.FindChild("Lab_Tag").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(mst.TagNameIndex);
        // The sub-tab row is shown only when there is at least one sub-tag.
        this.transform.FindChild("ToggleSmall").gameObject.SetActive(mst.mShopTagS.Count > 0);
        myTran = new Transform[mst.mShopTagS.Count];
        if (mst.mShopTagS.Count > 0)
        {
            Transform TraSGrid = this.transform.FindChild("ToggleSmall");          
            GameObject simpelgo = TraSGrid.FindChild("TS_1").gameObject;
            for (int i = 0; i < mst.mShopTagS.Count; i++)
            {
                GameObject itemgo=null;
                // The first sub-tag reuses the existing TS_1 child, and each later one is a clone
                // of it.
                if (i == 0)
                {                    
                    itemgo = simpelgo;
                }
                else
                {
                    itemgo = GameObject.Instantiate(simpelgo);
                }
                myTran[i] = itemgo.transform;
                itemgo.transform.parent = TraSGrid;
                // Names follow "TS_<index>_<shopID>", so index 2 with shop 15 gives "TS_2_15".
                itemgo.name = "TS_" + mst.mShopTagS[i].index.ToString() + "_" + mst.mShopTagS[i].shopID;
                // Assigning parent keeps the world transform, so the scale is reset to one after
                // reparenting.
                itemgo.transform.localScale = Vector3.one;
                itemgo.transform.FindChild("Lab_TagS").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(mst.mShopTagS[i].TagNameIndex);
            }
            TraSGrid.GetComponent<UIGrid>().Reposition();
        }
    }

    /// <summary>
    /// Parents tranSmall under the sub-tab whose shopID matches sID and shows it, or hides it if
    /// none match. tranBig is attached to this tab when the main shopID or any sub-tag matches, and
    /// the result is true in either case. If several sub-tags share sID, the last one wins.
    /// </summary>
    public bool SetCheck(int sID, Transform tranBig,Transform tranSmall)
    {
        bool bresult = false;
        for (int i = 0; i < mTaginfo.mShopTagS.Count; i++)
        {
            if (mTaginfo.mShopTagS[i].shopID == sID)
            {                
                bresult = true;
                tranSmall.parent = myTran[i];
                tranSmall.localPosition = Vector3.zero;
            }
        }
        tranSmall.gameObject.SetActive(bresult);

        if (mTaginfo.shopID == sID || bresult)
        {
            tranBig.parent = this.transform;
            tranBig.gameObject.gameObject.SetActive(true);
            tranBig.localPosition = Vector3.zero;
            bresult = true;
        }
        return bresult;
    }
}
