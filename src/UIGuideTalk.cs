/*
 * A speech bubble for guide steps: SetTalk loads a string into the label, sizes the background
 * sprite around the text and places the bubble. The static questID and groupID link the bubble to
 * a quest group. The static OnUIShow, OnUIHide and SetQuestRemove only set up_show_info and
 * needNeedShow, and Update turns those into a Show or Hide. Because these fields are static, every
 * instance shares them.
 */
using UnityEngine;

public class UIGuideTalk : MonoBehaviour {

    static int questID = 0;
    static int groupID = 0;

    UISprite spTalk;
    UILabel labTalk;

    /// <summary>
    /// Minimum label height, also added to the label height as vertical padding for the background.
    /// </summary>
    public static int height = 32;

    public void Init()
    {
        spTalk = transform.FindChild("bg").GetComponent<UISprite>();
        labTalk = transform.FindChild("Label_Tip").GetComponent<UILabel>();

        Hide();
    }

    public void Clear()
    {
        labTalk.text = string.Empty;
    }

    public void Hide()
    {
        spTalk.enabled = false;
        labTalk.enabled = false;
    }

    public void Show()
    {
        spTalk.enabled = true;
        labTalk.enabled = true;
    }

    public void SetTran( Transform parent )
    {
        // Moves the grandparent of the bg sprite under the new parent, so bg must sit two levels
        // below the object being moved.
        spTalk.transform.parent.parent = parent;
    }

    public void SetTalkQuest(int _questID, int _groupID)
    {
        questID = _questID;
        groupID = _groupID;
    }

    public void SetTalk(int id, int specialID, float posx, float posy, int isLeft)
    {
        // A new talk drops the quest link and any queued show or hide, so OnUIShow and OnUIHide do
        // nothing until SetTalkQuest is called again.
        questID = 0;
        groupID = 0;

        up_show_info = false;

        if (id == 0)
        {            
            Hide();
        }
        else
        {
            Show();
            // At a fixed width of 360, the label grows in height to fit wrapped text.
            labTalk.overflowMethod = UILabel.Overflow.ResizeHeight;
            labTalk.width = 360;
            labTalk.text = UnitySingleton<DataManager>.Instance.GetString(id);

            // For specialID 22, the text depends on occupation: occupation 1 keeps id, and 2 and 3
            // use their own ids; any other occupation leaves textID at 0.
            if (specialID == 22)
            {
                int textID = 0;
                switch (UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                {
                    case 1:
                        textID = id;
                        break;
                    case 2:
                        textID = 45191;
                        break;
                    case 3:
                        textID = 45198;
                        break;
                }
                labTalk.text = UnitySingleton<DataManager>.Instance.GetString(textID);
            }

            Vector2 size = labTalk.localSize;
            // A label no taller than 32 is set to 32 high. The background is then the label width
            // plus 50 wide and the label height plus 32 tall.
            if (size.y <= height)
            {
                labTalk.overflowMethod = UILabel.Overflow.ResizeFreely;
                labTalk.height = height;
            }

            transform.localPosition = new Vector3(posx, posy, 0);
            spTalk.width = (int)labTalk.localSize.x + 50;
            spTalk.height = (int)labTalk.localSize.y + height;
        }
    }

    public static void SetQuestRemove(int _questID, int _groupID)
    {
        // Hides the bubble only when both ids match and are nonzero, then drops the link so later
        // UI show or hide calls are ignored.
        if (questID == _questID && groupID == _groupID && questID != 0 && groupID != 0)
        {
            up_show_info = true;
            needNeedShow = false;

            questID = 0;
            groupID = 0;
        }
    }

    static bool up_show_info = false;
    static bool needNeedShow = false;

    public static void OnUIShow()
    {        
        // With a quest link, showing another UI queues a hide, and OnUIHide queues a show.
        if (questID != 0 && groupID != 0)
        {
            up_show_info = true;
            needNeedShow = false;
        }
    }

    public static void OnUIHide()
    {
        if (questID != 0 && groupID != 0)
        {
            up_show_info = true;
            needNeedShow = true;
        }
    }

    private void Update()
    {
        // Applies the queued state once and clears the flag; any instance whose Update runs first
        // consumes it.
        if (up_show_info)
        {
            up_show_info = false;
            if (needNeedShow)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }
    }
}
