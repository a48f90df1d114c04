/*
 * Shows a one-time skill tip. The static DoGuide stores the guide data and opens the window at
 * once when MapID is 0; otherwise the data waits until TryGuide is called with that map id. The
 * private DoGuide copies skillID, opens the window and drops the data so it opens once. Show reads
 * the guide row by skillID, Fly and Fly1 animate icons toward the skill slot and the elder button,
 * and Hide restores the skill icon.
 */
using UnityEngine;

public class UISkillGuide : UIWindow
{
    
    public static void DoGuide(SkillGuideData SkillGuide)
    {
        if (SkillGuide != null )
        {
            _SkillGuide = SkillGuide;
            //显示新手技能提示
            if (_SkillGuide.MapID == 0)
            {
                DoGuide();
            }
        }
    }

    //地图中断之后再次加载
    public static void TryGuide(int mapid)
    {
        if(_SkillGuide != null && _SkillGuide.MapID == mapid)
        {
            DoGuide();
        }
    }
    
    
    private static void DoGuide()
    {
        // skillID must be set before Open, because Show reads it in InitData.
        skillID = _SkillGuide.skillID;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UISkillGuide);
        // Cleared so a later TryGuide cannot open the same guide again.
        _SkillGuide = null;
    }

    static SkillGuideData _SkillGuide;

    private bool bInit;

    private UISprite icon;
    private UISprite icon1;
	private UILabel labDes;
	
	private TweenAlpha ta;
	private TweenPosition tp;
	private GameObject pos;
    
	private GameObject pos1;
	private GameObject frame;
	private TweenPosition tp1;

    private SkillGuideData curData;

	public static int skillID ;

    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
		icon1 = transform.FindChild("fly/Icon1").GetComponent<UISprite>();
		tp = transform.FindChild("fly").GetComponent<TweenPosition>();
        icon = transform.FindChild("fly1/Icon").GetComponent<UISprite>();
		tp1 = transform.FindChild("fly1").GetComponent<TweenPosition>();		
	    labDes = transform.FindChild("frame/Lab_Tip").GetComponent<UILabel>();
        ta = transform.FindChild("frame").GetComponent<TweenAlpha>();
        pos = transform.FindChild("pos").gameObject;
        pos1 = transform.FindChild("pos1").gameObject;
        frame = transform.FindChild("frame").gameObject;
    }
    

    public override void Show()
    {
		// The elder button effect is off while the tip is shown; Fly1End turns it back on when the
		// second icon lands.
		UnitySingleton<UIManager>.Instance.SetElderBtnEffect(false);
        Init();
        base.Show();
        InitData();
    }

    private void InitData()
    {
        curData = UnitySingleton<DataManager>.Instance.GetSkillGuide(skillID);
        if (curData == null)
        {
            Hide();
        }
        else
        {
            // A CloseUI of 0 closes the other function windows first.
            if (curData.CloseUI == 0)
            {
                UnitySingleton<UIManager>.Instance.CloseSameTypeUI(UIClassType.FunctionUI);
            }

            UnitySingleton<UIManager>.Instance.ShowRoleBtn(false);
            UnitySingleton<UIManager>.Instance.SortRoleBtn_();

            // Pos is 1-based into itemSkills; a first-time guide hides the icon in that slot until
            // Hide shows it again.
            if (curData.isFirst == 1 && UnitySingleton<UIManager>.Instance.GetBR() != null && curData.Pos > 0)
            {
                UnitySingleton<UIManager>.Instance.GetBR().itemSkills[curData.Pos - 1].ShowIcon(false);
            }            

            icon.spriteName = curData.Icon;            
            icon1.spriteName = curData.Icon1;
            labDes.text = UnitySingleton<DataManager>.Instance.GetString(curData.StringID);
            ta.enabled = true;
        }
    }

    public void Fly()
    {
        Fly1();
        frame.SetActive(false);
		// The frame is hidden and the icon tweens from a fixed point to the skill slot, or to the
		// elder button when there is no slot or panel. Setting pos's world position and reading
		// its localPosition turns the target into the tween's local space. Hide runs when the
		// tween finishes.
		tp.from = new Vector3(-210, -20, 0); 

        if (curData.Pos > 0 && UnitySingleton<UIManager>.Instance.GetBR() != null)
        {
            pos.transform.position = UnitySingleton<UIManager>.Instance.GetBR().itemSkills[curData.Pos - 1].transform.position;
        }
        else
        {
            pos.transform.position = UnitySingleton<UIManager>.Instance.GetElderBtnPos();
        }

        tp.to = pos.transform.localPosition;
        tp.SetOnFinished(Hide);
        tp.duration = 0.5f;
        tp.ResetToBeginning();
        tp.enabled = true;
    }

    public void Fly1()
    {
		tp1.from = new Vector3(0, 66, 0);
        // Same world-to-local step as in Fly, aimed at the elder button.
        pos1.transform.position = UnitySingleton<UIManager>.Instance.GetElderBtnPos();
        tp1.to = pos1.transform.localPosition;
        tp1.SetOnFinished(Fly1End);
        tp1.duration = 0.5f;
        tp1.ResetToBeginning();
        tp1.enabled = true;
    }

    private void Fly1End()
    {
		UnitySingleton<UIManager>.Instance.SetElderBtnEffect(true);
    }


    public override void Hide()
    {
		skillID = 0;
        // The slot icon is restored whenever Pos and the panel exist and the player is not riding
        // a building, even when isFirst was not 1.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.RState != RoleState.STATE_RIDEBUILDING && curData != null && curData.Pos > 0 && UnitySingleton<UIManager>.Instance.GetBR() != null)
        {
            UnitySingleton<UIManager>.Instance.GetBR().itemSkills[curData.Pos - 1].ShowIcon(true);            
        }
        base.Hide();
    }
}
