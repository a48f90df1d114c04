/*
 * Shows the notice window. It builds one clickable entry per notice from a hidden template, shows
 * the selected notice's text in a scrolling panel, and shows a page-down arrow while more text is
 * below the visible area. In the login scene it hides the login controller while open and shows it
 * again on close. Show runs Init, loads the notice config, builds the entries and then selects
 * notice 1.
 */
using UnityEngine;
public class UINotic : UIWindow
{
    GameObject sprCheck;                //选择标志
    GameObject notice;                  //公告控件
    GameObject drag;                    //拖框节点
    UIGrid uiGrid;                      //公告节点
    UIPanel toggles_Panel;              //拖框面板
    UILabel lab_NoticDes;               //公告详细介绍
    GameObject sprite_PageDown;         //向下翻页标志
    UIPanel lab_Panel;                  //文字面板
    /// <summary>
    /// Has no guard, so the child references are looked up again on every Show.
    /// </summary>
    void Init()
    {
        sprCheck = transform.FindChild("toggles_Panel/sprCheck").gameObject;
        notice = transform.FindChild("Notice").gameObject;
        drag = transform.FindChild("toggles_Panel/drag").gameObject;
        lab_NoticDes = transform.FindChild("lab_Panel/Lab_NoticDes").GetComponent<UILabel>();
        uiGrid = drag.GetComponent<UIGrid>();
        toggles_Panel = transform.FindChild("toggles_Panel").GetComponent<UIPanel>();
        sprite_PageDown = transform.FindChild("Sprite_PageDown").gameObject;
        lab_Panel = transform.FindChild("lab_Panel").GetComponent<UIPanel>();
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "btn_Sure":
                Hide();
                break;
            // Entry buttons are named "1", "2" and so on by ShowNoticTips, so int.Parse turns the
            // name back into the notice number. The check sprite moves to that entry's y position
            // plus 21.
            default:              //剩下的都是序号的对应提示                           
                sprCheck.transform.localPosition = new Vector3(sprCheck.transform.localPosition.x, transform.FindChild("toggles_Panel/drag/" + btnName).transform.localPosition.y + 21f, 0);
                ShowNoticDes(int.Parse(btnName));
                break;
        }
    }

    public override void Show()
    {
        Init();
        // The background collider is turned on only outside the login scene.
        transform.FindChild("BgCollider").gameObject.SetActive(SceneManager.CurClientSceneType != ClientSceneType.SCENE_LOGIN);
        if (SceneManager.CurClientSceneType == ClientSceneType.SCENE_LOGIN)
            UIManager.Instance.GetUILoginCtrl().gameObject.SetActive(false);  
        // The notice config is read first, so that GetNoticeCount and GetNoticeInfo work on loaded
        // data.
        DataManager.OnNoticeConfigRead();
        ShowNoticTips();
        ShowNoticDes(1);
    }
    public override void Hide()
    {
        // The login controller is shown again only if the UILogin window still exists.
        if(SceneManager.CurClientSceneType == ClientSceneType.SCENE_LOGIN && UIManager.Instance.HasThisUI(UI_ID_NAME.UILogin))
            UIManager.Instance.GetUILoginCtrl().Show();
        UIManager.Instance.CloseUIByID(UI_ID_NAME.UINotic);
    }

    void ShowNoticTips()
    {
        //根据公告文件行数显示公告控件数量
        int noticeCount = DataManager.GetNoticeCount();
        if (noticeCount == 0)
        {
            Debug.LogError("未获取到公告");
            return;
        }
        for (int d = 0; d < noticeCount; d++)
        {
            // Each clone of the template is named with its 1-based notice number, which _OnClick
            // later parses. It is placed under the drag node, so the UIGrid lays it out when
            // Reposition runs.
            GameObject noticeEntry = Instantiate(notice);
            noticeEntry.SetActive(true);
            noticeEntry.name = (d + 1).ToString();
            noticeEntry.transform.parent = drag.transform;
            noticeEntry.transform.localPosition = Vector3.zero;
            noticeEntry.transform.localScale = Vector3.one;
            noticeEntry.transform.FindChild("Lab_des").GetComponent<UILabel>().text = ItemNoticInfo(d + 1).NoticName;
        }
        // Resets the list panel's position and clip offset so the list starts scrolled to the top
        // before the grid is rearranged.
        toggles_Panel.transform.localPosition = new Vector3(-378,230,0);
        toggles_Panel.clipOffset = new Vector2(0,0);
        NGUITools.UpdateWidgetCollider(uiGrid.gameObject);
        uiGrid.Reposition();
    }

    /// <summary>
    /// 现实公告文件中的名字
    /// </summary>
    private NoticeInfo ItemNoticInfo(int noticeNo)
    {
        return DataManager.GetNoticeInfo(noticeNo);
    }

    /// <summary>
    /// 显示详细介绍
    /// </summary>
    void ShowNoticDes(int noticeNo)
    {
        lab_NoticDes.text = ItemNoticInfo(noticeNo).NoticDes;
        // Spring is turned off and the position and clip offset are reset, so a newly chosen
        // notice starts at the top and does not animate from the previous scroll position.
        lab_Panel.GetComponent<UIScrollView>().DisableSpring();
        lab_Panel.transform.localPosition = new Vector3(14f, 30f, 0);
        lab_Panel.clipOffset = new Vector2(0, -32f);
        WhetherSprite();
    }

    /// <summary>
    /// 判断是否应该激活翻页提示
    /// </summary>
    void WhetherSprite()
    {
        sprite_PageDown.SetActive(false);
        // The arrow and the Monitoring poll, which starts after 0.2 s and repeats every 0.3 s, are
        // used only when the label is taller than the panel's visible height. Otherwise any
        // running poll is cancelled.
        if (lab_NoticDes.localSize.y > lab_Panel.finalClipRegion.w)
        {
            sprite_PageDown.SetActive(true);
            NGUITools.UpdateWidgetCollider(lab_NoticDes.gameObject);
            InvokeRepeating("Monitoring", 0.2f, 0.3f);
        }
        else
        {
            CancelInvoke("Monitoring");
        }

    }
    //监控翻页提示的显示与否
    void Monitoring()
    {
        Vector2 lacli = lab_Panel.clipOffset;
        // Hides the arrow once the scroll distance plus the visible height is more than the text
        // height. For a 500-high label and a 300-high clip, an offset of -32 gives 332, so the
        // arrow shows. An offset of -210 gives 510, so it hides.
        if (Mathf.Abs(lacli.y) + Mathf.Abs(lab_Panel.finalClipRegion.w) > Mathf.Abs(lab_NoticDes.localSize.y))
        {
            sprite_PageDown.SetActive(false);
        }
        else
        {
            sprite_PageDown.SetActive(true);
        }
    }
}
