/*
 * Displays one seal entry in a list. SetData fills the name, the unlock text, the level label, the
 * in-use icon and the upgrade hint from a DevilSealed record and a level. RefreshShow later
 * updates only the level, the icon and the hint, and Check toggles the selection mark. Child
 * widgets are looked up in Init, which runs on the first SetData or RefreshShow, so Check depends
 * on one of those having run first.
 */
using UnityEngine;

public class DevilSealed_MagicCircle : MonoBehaviour
{
    private bool _bInit = false;
    private UILabel _labName;
    private UILabel _labDesc;

    private UILabel _labLevel;
    private GameObject _stateIcon;
    private SealedUpgradeData sealUpgrade;
    private uint sealedIndex;

    private GameObject redTip;
    private GameObject checkMark;

    private int sealedTopLevel;

    public uint SealedIndex
    {
        get {return this.sealedIndex; }
    }

    /// <summary>
    /// Finds each child widget by name once; the flag turns every later call into a no-op.
    /// </summary>
    private void Init()
    {
        if(_bInit)
        {
            return;
        }

        this._bInit = true;

        _labName = this.transform.Find("name").GetComponent<UILabel>();
        _labDesc = this.transform.Find("desc").GetComponent<UILabel>();
        _labLevel = this.transform.Find("level").GetComponent<UILabel>();
        _stateIcon = this.transform.Find("stateIcon").gameObject;

        redTip = transform.Find("Red_Tip").gameObject;
        checkMark = transform.Find("CheckMark").gameObject;
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void SetData(DevilSealed devilSealed, int level, bool isActive, bool canUpgrade)
    {
        this.Init();

        this.sealedIndex = devilSealed.Id;
        this.sealedTopLevel = devilSealed.TopLevel;

        this._labName.text = DataManager.Instance.GetString(devilSealed.NameIndex);

        // Looks up the entry whose Id is one lower, so Id 5 reads entry 4; if there is no such
        // entry, the unlock text gets an empty name.
        var precursorSealed = DataManager.Instance.GetDevilSealedById(devilSealed.Id - 1u);
        string precursorSealedName = precursorSealed == null ? string.Empty : DataManager.Instance.GetString(precursorSealed.NameIndex);
        this._labDesc.text = string.Format(DataManager.Instance.GetString(5400138), precursorSealedName, devilSealed.UnlockLevel);

        // At the top level a fixed string replaces the number. With TopLevel 10, level 10 shows
        // that string and level 3 formats the number 3. A negative level leaves the previous text
        // in place.
        if(level == sealedTopLevel)
        {
            this._labLevel.text = DataManager.Instance.GetString(5400158);
        }
        else if(level >= 0)
        {
            this._labLevel.text = string.Format(DataManager.Instance.GetString(531025), level);
        }

        // Level 0 shows only the unlock description; any higher level shows only the level label.
        this._labDesc.gameObject.SetActive(level == 0);
        this._labLevel.gameObject.SetActive(level > 0);
        this._stateIcon.SetActive(isActive);

        this.redTip.SetActive(canUpgrade);
    }

    public void RefreshShow(int newLevel, bool inUse, bool canUpgrade)
    {
        this.Init();

        // activeInHierarchy is also false when a parent is hidden. In either case this switches to
        // the level view, which then stays shown even when newLevel is 0.
        if(!this._labLevel.gameObject.activeInHierarchy)
        {
            this._labDesc.gameObject.SetActive(false);
            this._labLevel.gameObject.SetActive(true);
        }

        if(newLevel == this.sealedTopLevel)
        {
            this._labLevel.text = DataManager.Instance.GetString(5400158);
        }
        else if(newLevel >= 0)
        {
            this._labLevel.text = string.Format(DataManager.Instance.GetString(531025), newLevel);
        }

        this._stateIcon.SetActive(inUse);

        this.redTip.SetActive(canUpgrade);
    }

    public void Check(bool isSelected)
    {
        checkMark.SetActive(isSelected);
    }
}
