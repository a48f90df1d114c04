/*
 * Shows a popup for a newly awakened skill, whose ID callers put in the static skillID, then flies
 * its icon to the first skill slot of the window returned by GetBR. Show resolves the child
 * objects and fills the labels and icon. Fly uses those fields, so it must run after Show. When
 * the tween ends it calls Hide, which clears skillID.
 */
using UnityEngine;

public class UISkillAwakeUp : UIWindow
{
    public static int skillID;
    UILabel Lab_Name;
    UILabel Lab_Des;
    UISprite Icon;

    GameObject frame;
    TweenAlpha ta;
    TweenPosition tp;
    GameObject pos;

    public override void Show()
    {
        // With no ID set, the window hides at once. An unknown ID returns before base.Show, so the
        // window stays unshown and skillID is kept.
        if (skillID == 0) { Hide(); return; }
        frame = transform.FindChild("frame").gameObject;
        ta = frame.transform.GetComponent<TweenAlpha>();
        tp = transform.FindChild("fly").GetComponent<TweenPosition>();
        pos = transform.FindChild("pos").gameObject;
        Lab_Name = frame.transform.FindChild("Lab_Name").GetComponent<UILabel>();
        Lab_Des = frame.transform.FindChild("Lab_Des").GetComponent<UILabel>();
        Icon = tp.transform.FindChild("Icon").GetComponent<UISprite>();
        SkillOne tempskill = UnitySingleton<DataManager>.Instance.GetSkillByID(skillID);
        if (tempskill == null) return;
        Lab_Name.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530004), UnitySingleton<DataManager>.Instance.GetString(tempskill.SkillName));
        Lab_Des.text = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<DataManager>.Instance.GetFirstSkillUpDesID());
        Icon.spriteName = tempskill.IconName;
        ta.enabled = true;
        base.Show();
    }

    public void Fly()
    {
        frame.SetActive(false);
        tp.from = new Vector3(0, 67, 0);
        // Setting pos's world position and reading back its localPosition converts the slot
        // position into the local space the tween uses.
        pos.transform.position = UnitySingleton<UIManager>.Instance.GetBR().itemSkills[0].transform.position;
        tp.to = pos.transform.localPosition;
        tp.SetOnFinished(new EventDelegate.Callback(Hide));
        tp.duration = 0.5f;
        tp.ResetToBeginning();
        tp.enabled = true;
    }


    public override void Hide()
    {
        skillID = 0;
        base.Hide();
    }
}
