/*
 * Shows one rune slot on a totem in one of three states chosen by SetData: locked, empty or
 * holding a rune. Clicking writes the slot position into the static selection of UIMyTotem and
 * raises its refresh flag, leaving the redraw to that class. ShowEffect plays the glow only for a
 * slot whose stored ID is positive and matches the argument.
 */
using UnityEngine;

public class Item_TotemRune : MonoBehaviour
{
    private bool bInit;
    private GameObject objLock;
    private UISprite sprIcon;
    private UILabel labNameLv;
    private GameObject objRed;
    private ParticleSystem objEffect;
    private int runePos;
    private int CurRuneID;

    private void InitComopnent()
    {
        if (bInit)
            return;
        bInit = true;
        objLock = transform.FindChild("sprLock").gameObject;
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        labNameLv = transform.FindChild("LabInfo").GetComponent<UILabel>();
        objRed = transform.FindChild("RedP").gameObject;
        objEffect = transform.FindChild("bao_glow").GetComponent<ParticleSystem>();
    }

    private void ShowEmpty()
    {
        objLock.SetActive(false);
        sprIcon.enabled = true;
        sprIcon.spriteName = "Icon_0100";//空符石图标名
        // The empty icon sits at (3, 2) and a rune icon at (1, 2); MakePixelPerfect then sizes
        // each sprite to its own pixel size.
        sprIcon.transform.localPosition = new Vector3(3, 2, 0);
        sprIcon.MakePixelPerfect();
        objRed.SetActive(UITotem.TotemEmptyRed);
        labNameLv.text = string.Empty;
    }

    public void ShowEffect(int RuneID)
    {
        if (RuneID == CurRuneID && CurRuneID > 0)
        {
            objEffect.Play();
        }
    }
    
    private void ShowLock(int lockL)
    {
        // -1 keeps ShowEffect from matching a locked slot.
        CurRuneID = -1;
        objLock.SetActive(true);
        objRed.SetActive(false);
        sprIcon.enabled = false;
        labNameLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(103006), lockL);
    }

    private void OnClick()
    {
        // A position of 0 or below selects slot 1.
        if (runePos <= 0)
        {
            runePos = 1;
        }
        // Clicking the already selected slot does not raise the refresh flag.
        if (UIMyTotem.CurSelectPos == runePos)
            return;
        UIMyTotem.CurSelectPos = runePos;
        UIMyTotem.RefreshSelectPos = true;
    }

    public int GetCurRuneID()
    {
        return CurRuneID;
    }
    public void SetData(int rID, TotemRuneInfo rInfo, int lv, bool isLock, int pos,int LockLv)
    {
        InitComopnent();
        runePos = pos;
        CurRuneID = rID;
        if (isLock)
        {
            ShowLock(LockLv);
            return;
        }
        if (rInfo == null)
        {//空符石槽
            ShowEmpty();
            return;
        }
        sprIcon.enabled = true;
        sprIcon.spriteName = rInfo.iconName;
        sprIcon.transform.localPosition = new Vector3(1, 2, 0);
        sprIcon.MakePixelPerfect();
        labNameLv.text = rInfo.GetName() + "LV."+lv;
        objLock.SetActive(false);
        RuneLevelInfo runeLInfo = rInfo.GetRuneLevelInfo(lv);
        // Without level info the red dot keeps its previous state.
        if (runeLInfo == null)
            return;
        uint runeES = GameCurrency.GetCurrency(EMoneyList.EML_RUNESS);
        // A nextExp of 0 marks the top level; otherwise the dot shows when the rune essence
        // balance covers nextExp, e.g. 250 against 200.
        if (runeLInfo.nextExp == 0)//最高级
            objRed.SetActive(false);
        else
            objRed.SetActive(runeES >= runeLInfo.nextExp);
    }
}
