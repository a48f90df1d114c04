/*
 * Shows one medal as a selectable row in a list. It reads the player's activated level for the
 * medal to set a name label, a coloured level label and an icon. It shows a red tip when the medal
 * is below max level and the player holds at least one of its required materials. ShowThisInfo
 * caches the medal and selected id, so RefreshUI can later redraw the row from that cache.
 * Clicking writes the medal id into the static UIMedal.NowMedalID, and CheckMe toggles the check
 * mark against a selected id.
 */
using UnityEngine;

public class Item_Medal : MonoBehaviour
{
    private UILabel labMeName;
    private UILabel labMeLv;
    private UISprite myGoods;
    private GameObject sprRedTip;
    private GameObject objCheck;

    private uint medalID;

    /// <summary>
    /// Guards Init so child lookups run once; CheckMe and RefreshUI depend on those lookups having
    /// happened.
    /// </summary>
    bool bInit = false;

    /// <summary>
    /// Resolves the child widgets by their exact child names; a missing child makes GetComponent or
    /// gameObject throw here.
    /// </summary>
    void Init()
    {
        if (bInit)
            return;

        bInit = true;

        labMeName = transform.FindChild("Lab_MeName").GetComponent<UILabel>();
        labMeLv = transform.FindChild("Lab_MeLv").GetComponent<UILabel>();
        myGoods = transform.FindChild("SprIcon").GetComponent<UISprite>();
        sprRedTip = transform.FindChild("sprRedTip").gameObject;
        objCheck = transform.FindChild("Check").gameObject;
    }

    public void OnClick()
    {
        // medalID stays 0 until ShowThisInfo runs and returns to 0 after Hide, so clicks on an
        // empty or hidden row change nothing.
        if (medalID > 0)
        {
            UIMedal.NowMedalID = medalID;
        }
    }

    public void CheckMe(uint cID)
    {
        // Before Init, objCheck is still unassigned, so the call is skipped rather than
        // dereferencing null.
        if (bInit)
        {
            objCheck.SetActive(cID == medalID);
        }
    }

    /// <summary>
    /// Cached so RefreshUI can redraw without the caller passing the medal again.
    /// </summary>
    MedalInfo thieInfo = null;
    uint thiCID = 0;
    public void ShowThisInfo(MedalInfo mInfo, uint cID)
    {
        Init();
        if (mInfo == null)
        {
            Debug.LogError("mInfo为空");
            return;
        }
        thieInfo = mInfo;
        thiCID = cID;

        medalID = (uint)mInfo.MedalID;
        // A level of 0 or less is treated as not yet activated throughout the rest of this method.
        int MedalLv = PlayerManager.Instance.MainPlayer.GetActivateMedalLv((uint)mInfo.MedalID);
        // Cleared first so the loops below only need to switch it on; at or above MaxLv it stays
        // off.
        sprRedTip.SetActive(false);
        if ((MedalLv < mInfo.MaxLv()))
        {
            if (MedalLv > 0)
            {
                // An activated medal checks its upgrade materials; the first held item with count
                // above 0 lights the tip and ends the scan.
                for (int i = 0; i < mInfo.madalStuffList.Count; i++)
                {
                    if (PlayerManager.Instance.MainPlayer.GetSameGoodsNum(mInfo.madalStuffList[i].StuffID) > 0)
                    {
                        sprRedTip.SetActive(true);
                        break;
                    }
                }
            }
            else
            {
                // An unactivated medal checks its unlock materials, but if it has none it falls
                // back to the upgrade materials list.
                if (mInfo.madalUnlockStuffList.Count > 0)
                {
                    for (int i = 0; i < mInfo.madalUnlockStuffList.Count; i++)
                    {
                        if (PlayerManager.Instance.MainPlayer.GetSameGoodsNum(mInfo.madalUnlockStuffList[i].StuffID) > 0)
                        {
                            sprRedTip.SetActive(true);
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < mInfo.madalStuffList.Count; i++)
                    {
                        if (PlayerManager.Instance.MainPlayer.GetSameGoodsNum(mInfo.madalStuffList[i].StuffID) > 0)
                        {
                            sprRedTip.SetActive(true);
                            break;
                        }
                    }
                }
            }

        }
        labMeName.text = DataManager.Instance.GetString(mInfo.NameID);
        // Both labels use string-table lookups; for example, level 3 formats entry 530950 with 3,
        // while level 0 uses entry 150212 unchanged.
        labMeLv.text = (MedalLv <= 0) ? DataManager.Instance.GetString(150212) : string.Format(DataManager.Instance.GetString(530950), MedalLv);
        // Recolours the text just set: grey when not activated, green otherwise.
        labMeLv.text = (MedalLv <= 0) ? Helper.SetColor(labMeLv.text, MyColor.GetColor(EMyColor.GRAY)) : Helper.SetColor(labMeLv.text, MyColor.GetColor(EMyColor.Green));

        myGoods.spriteName = mInfo.MedalIconName;

        CheckMe(cID);
    }

    /// <summary>
    /// Only works after ShowThisInfo, which both sets thieInfo and runs Init; it then repeats the
    /// same level, tip and label logic from the cached values.
    /// </summary>
    public void RefreshUI()
    {
        if (thieInfo == null)
            return;

        medalID = (uint)thieInfo.MedalID;
        int MedalLv = PlayerManager.Instance.MainPlayer.GetActivateMedalLv((uint)thieInfo.MedalID);
        sprRedTip.SetActive(false);
        if ((MedalLv < thieInfo.MaxLv()))
        {
            if (MedalLv > 0)
            {
                for (int i = 0; i < thieInfo.madalStuffList.Count; i++)
                {
                    if (PlayerManager.Instance.MainPlayer.GetSameGoodsNum(thieInfo.madalStuffList[i].StuffID) > 0)
                    {
                        sprRedTip.SetActive(true);
                        break;
                    }
                }
            }
            else
            {
                if (thieInfo.madalUnlockStuffList.Count > 0)
                {

                    for (int i = 0; i < thieInfo.madalUnlockStuffList.Count; i++)
                    {
                        if (PlayerManager.Instance.MainPlayer.GetSameGoodsNum(thieInfo.madalUnlockStuffList[i].StuffID) > 0)
                        {
                            sprRedTip.SetActive(true);
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < thieInfo.madalStuffList.Count; i++)
                    {
                        if (PlayerManager.Instance.MainPlayer.GetSameGoodsNum(thieInfo.madalStuffList[i].StuffID) > 0)
                        {
                            sprRedTip.SetActive(true);
                            break;
                        }
                    }
                }
            }
        }
        labMeName.text = DataManager.Instance.GetString(thieInfo.NameID);
        labMeLv.text = (MedalLv <= 0) ? DataManager.Instance.GetString(150212) : string.Format(DataManager.Instance.GetString(530950), MedalLv);
        labMeLv.text = (MedalLv <= 0) ? Helper.SetColor(labMeLv.text, MyColor.GetColor(EMyColor.GRAY)) : Helper.SetColor(labMeLv.text, MyColor.GetColor(EMyColor.Green));

        myGoods.spriteName = thieInfo.MedalIconName;

        CheckMe(thiCID);
    }

    /// <summary>
    /// Clearing the cache makes later RefreshUI calls return early and OnClick do nothing until
    /// ShowThisInfo runs again.
    /// </summary>
    public void Hide()
    {
        thieInfo = null;
        thiCID = 0;
        medalID = 0;
        gameObject.SetActive(false);
    }
}
