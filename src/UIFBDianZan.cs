/*
 * A window with one action. TiaoZhuan asks DataManager to open its page, sends
 * MSGC2S_MISC_EVALUATE with type 2, and closes the window. FixedUpdate turns on the UIBg child's
 * UIBG component once, after a short delay on the map scene.
 */
using UnityEngine;

public class UIFBDianZan : UIWindow
{
    private bool UIBgIsSet = false;
    private int DlayFrame = 6;
	
    public override void Show()
    {
        base.Show();		
    }
	
	 public override void Hide()
    {
        base.Hide();
    }

    public void TiaoZhuan()
    {
        UnitySingleton<DataManager>.Instance.OpenFBDianZhan();
        MSGC2S_MISC_EVALUATE msg = new MSGC2S_MISC_EVALUATE();
        msg.type = 2;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        Hide();
    }	

    /// <summary>
    /// DlayFrame counts FixedUpdate calls made while the scene is SCENE_MAP, so the starting value
    /// of 6 means six physics steps. After the component is enabled, UIBgIsSet stops any further
    /// lookups.
    /// </summary>
    private void FixedUpdate()
    {
        if (UIBgIsSet == false && SceneManager.CurClientSceneType == ClientSceneType.SCENE_MAP)
        {
            --DlayFrame;
            if (DlayFrame <= 0)
            {
                UIBgIsSet = true;
                transform.FindChild("UIBg").GetComponent<UIBG>().enabled = true;
            }
        }
    }
}
