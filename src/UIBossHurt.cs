/*
 * A damage leaderboard window for a boss fight, with five rows and a row for the local player. New
 * data arrives through the static hurtInfo, and FixedUpdate copies it into worldbossMsg, redraws
 * and clears hurtInfo, so each message is drawn once and the last one is kept for the next Show.
 * Bars are scaled against the first entry's damage, and MoveUI slides the panel between x 0 and x
 * -350 with a tween.
 */
using UnityEngine;

public class UIBossHurt : UIWindow 
{
    Item_BossHurt[] items = new Item_BossHurt[5];
    UILabel labMyHurt;
    UISprite sprMyHurt;
    bool bInit = false;

    bool bOutUI = false;
    UISprite sprBtn;
    TweenPosition tp;

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labMyHurt = transform.FindChild("Item_My/Label_Hurt").GetComponent<UILabel>();
        sprMyHurt = transform.FindChild("Item_My/SprHurt").GetComponent<UISprite>();
        for (int i = 0; i < 5; ++i)
        {
            items[i] = transform.FindChild("Item_BossHurt" + (i + 1).ToString()).GetComponent<Item_BossHurt>();
        }
        sprBtn = transform.FindChild("btn_Move").GetComponent<UISprite>();
        tp = GetComponent<TweenPosition>();
    }

    /// <summary>
    /// Set by other code when new damage data arrives. Null means nothing is pending.
    /// </summary>
    public static MSGS2C_LEADERWAR_HURTINFO hurtInfo;
    
    public override void Show()
    {
        base.Show();
        InitComponent();
        _SetWorldBossData(worldbossMsg);
    }

    /// <summary>
    /// The last message drawn, redrawn on Show. ClearAllMsgData drops it together with any pending
    /// one.
    /// </summary>
    static MSGS2C_LEADERWAR_HURTINFO worldbossMsg;
    public static void ClearAllMsgData()
    {
        hurtInfo = null;
        worldbossMsg = null;
    }
    private void ShowEmpty()
    {
        InitComponent();
        for (int i = 0; i < 5; i++)
        {
            items[i].ShowEmpty();
        }
        labMyHurt.text = "0";
        sprMyHurt.fillAmount = 0;
    }

    void _SetWorldBossData(MSGS2C_LEADERWAR_HURTINFO hurtMsg) 
    {

        if (hurtMsg != null && hurtMsg.data != null)
        {
            // Starts at 1 so an empty list still has a non-zero divisor. Otherwise the first
            // entry's damage is a full bar: 5000 first and 2500 third gives the third row half a
            // bar.
            int maxHurt = 1;
            if (hurtMsg.data.Length > 0)
            {
                maxHurt = (int)hurtMsg.data[0].damageoutput_value;
            }
            for (int i = 0; i < 5; i++)
            {
                // With fewer than five entries, the remaining rows are shown empty.
                if (i >= hurtMsg.data.Length)
                {
                    items[i].ShowEmpty();
                    continue;
                }
                items[i].SetData(hurtMsg.data[i].roleid, (int)hurtMsg.data[i].damageoutput_value, 1f * hurtMsg.data[i].damageoutput_value / maxHurt);
            }
            labMyHurt.text = hurtMsg.self_damageoutput_value.ToString();
            sprMyHurt.fillAmount = 1f * hurtMsg.self_damageoutput_value / maxHurt;
        }
        else
        {
            ShowEmpty();
        }
    }

    void UpdateHurtInfo()
    {
        if (hurtInfo != null)
        {
            worldbossMsg = hurtInfo;
            _SetWorldBossData(worldbossMsg);
            hurtInfo = null;
        }
    }

    void FixedUpdate()
    {
        UpdateHurtInfo();
    }

    public override void Hide()
    {
        // While MyScriptController.startScript is set, the window is only deactivated instead of
        // going through the base Hide.
        if (MyScriptController.startScript)
        {
            gameObject.SetActive(false);
        }
        else
        {
            base.Hide();
        }
    }

    /// <summary>
    /// 左右移动
    /// </summary>
    public void MoveUI()
    {
        // Each call flips the state. The tween starts from the current x and goes either back to 0
        // or out to -350, and the button sprite is flipped to match.
        if (bOutUI)
        {
            tp.from = new Vector3(transform.localPosition.x, 0, 0);
            tp.to = new Vector3(0, 0, 0);
            // Resetting before enabling makes the tween restart from the new from value instead of
            // where an earlier run stopped.
            tp.ResetToBeginning();

            tp.enabled = true;
            sprBtn.flip = UIBasicSprite.Flip.Nothing;
            bOutUI = false;
        }
        else
        {
            bOutUI = true;
            sprBtn.flip = UIBasicSprite.Flip.Horizontally;
            tp.from = new Vector3(transform.localPosition.x, 0, 0);
            tp.to = new Vector3(-350, 0, 0);
            tp.ResetToBeginning();

            tp.enabled = true;
        }
    }
}
