/*
 * Shows one of the player's runes as a selectable cell in the decomposition grid. Selection is not
 * kept here but in the static list of UITotemDecompose: OnClick adds or removes the rune ID there,
 * and _UpdateTheCheck redraws the check mark from that list.
 */
using UnityEngine;

public class Item_Totem_D : MonoBehaviour {

    private bool bInit;
    private UISprite sprIcon;
    private UILabel labName, labPro;
    private GameObject objEffect;

    private bool IsSelect;
    private GameObject objIsCheck;
    private int curRuneID;

    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labPro = transform.FindChild("LabPro").GetComponent<UILabel>();
        sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        objIsCheck = transform.FindChild("ObjCheck").gameObject;
        objEffect = transform.FindChild("bao_glow").gameObject;
    }

    public void SetData(MyTotemRuneInfo mtri)
    {
        gameObject.SetActive(true);
        InitComponent();
        objEffect.SetActive(false);
        curRuneID = mtri.TotemRuneID;
        IsSelect = false;

        TotemRuneInfo tinfo = UnitySingleton<DataManager>.Instance.GetTotemRuneByIndex(mtri.TotemRuneIndex);
        labName.text = tinfo.GetName()+"LV."+mtri.TotemRuneLevel.ToString();
        sprIcon.spriteName = tinfo.iconName;
        //等级基础属性
        RuneLevelInfo rI = tinfo.GetRuneLevelInfo(mtri.TotemRuneLevel);
        // Without level info the property text and check mark keep their earlier content.
        if (rI == null)
            return;
        string _pro = string.Empty;
        for (int pI = 0; pI < rI.proList.Count; ++pI)
        {
            if (!string.IsNullOrEmpty(_pro))
                _pro += "\n";
            _pro += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(rI.proList[pI].Type, rI.proList[pI].Value);
        }
        labPro.text = _pro;
        _UpdateTheCheck();
    }

    public void Hide()
    {
        curRuneID = 0;
        IsSelect = false;
        gameObject.SetActive(false);
    }
    public void ShowEffect()
    {
        if (curRuneID > 0 && UITotemDecompose.RuneIsInList(curRuneID))
        {
            // Switching the glow object off and on restarts its effect even when it is already
            // active.
            objEffect.SetActive(false);
            objEffect.SetActive(true);
        }
    }

    public void _UpdateTheCheck()
    {
        // Before the first SetData the references are unset, so nothing is drawn.
        if (!bInit)
            return;
        IsSelect = UITotemDecompose.RuneIsInList(curRuneID);
        objIsCheck.SetActive(IsSelect);
    }

    public void OnClick()
    {
        // Hidden cells have ID 0, so clicks on them do nothing.
        if (curRuneID <= 0)
            return;
        if (!UITotemDecompose.RuneIsInList(curRuneID))
        {
            // Both list calls set the panel's refresh flag, which recomputes the gain preview on
            // its next FixedUpdate.
            UITotemDecompose.AddRuneInList(curRuneID);
            IsSelect = true;
        }
        else
        {
            UITotemDecompose.DelRuneUpList(curRuneID);
            IsSelect = false;
        }
        
        objIsCheck.SetActive(IsSelect);
    }
}
