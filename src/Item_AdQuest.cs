/*
 * Drives one adventure-NPC card. It caches child widgets on first use and fills them from an
 * AdventureNPC definition plus the player's adventure record kept by QuestManager. The player can
 * then ask the server to path to that NPC. A horizontal swipe over the card flips the page in
 * UIAdventureQuest. SetData must run before FindNpc, because FindNpc relies on the id and lock
 * flag that SetData stores.
 */
using UnityEngine;

public class Item_AdQuest : MonoBehaviour 
{
    /// <summary>
    /// Guards Init so the child lookups by path run only once per card; SetData calls Init before
    /// it touches any widget.
    /// </summary>
    bool bInit=false;
    UILabel labName;
    UILabel labLv;
    UILabel labPlace;
    UILabel labNum;
    UISprite sprStar;
    UITexture texture;
    UISlider slider;
    GameObject objLock;
    GameObject objDoing;
    GameObject objBtn;

    /// <summary>
    /// Id of the NPC last passed to SetData; FindNpc sends it to the server.
    /// </summary>
    int curID=0;
    /// <summary>
    /// True when the player's level is below the NPC's level limit; SetData sets it and FindNpc
    /// checks it.
    /// </summary>
    bool bLock = false;

    bool canMove = true;
    float DragX;
    bool IsDrag;

	public Item_AdQuest()
	{}

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("Function/LabName").GetComponent<UILabel>();
        labLv = transform.FindChild("Function/Lab_Lv").GetComponent<UILabel>();
        labPlace = transform.FindChild("Function/Lab_Place").GetComponent<UILabel>();
        labNum = transform.FindChild("Function/Lab_Num").GetComponent<UILabel>();
        sprStar = transform.FindChild("Function/star").GetComponent<UISprite>();
        texture = transform.FindChild("Function/Texture").GetComponent<UITexture>();
        slider = transform.FindChild("Slider").GetComponent<UISlider>();
        objLock = transform.FindChild("objLock").gameObject;
        objDoing = transform.FindChild("State_doing").gameObject;
        objBtn = transform.FindChild("Btn_Go").gameObject;
    }

    public void SetData(AdventureNPC info)
    {
        Init();
        if (info == null)
            return;
        // Cleared first because the texture loads asynchronously, so until SetTexture runs the
        // card shows no picture rather than the previous NPC's.
        texture.mainTexture = null;
        gameObject.SetActive(true);
        curID = info.id;
        // Started on the App singleton, so hiding this card does not stop the load, and SetTexture
        // can still run afterwards.
        UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(info.texture, SetTexture));
        labName.text = UnitySingleton<DataManager>.Instance.GetString(info.nameIndex);
        labLv.text = info.levellimit + UnitySingleton<DataManager>.Instance.GetString(150782);
        labPlace.text = UnitySingleton<DataManager>.Instance.GetString(info.placeIndex);
        AdventureInfo server = UnitySingleton<QuestManager>.Instance.GetAdventureInfo(info.id);
        if (server == null)
            return;
        // Each star is drawn 35 pixels wide, so three stars give a width of 105.
        sprStar.width = 35 * server.star;
        // A star count equal to the number of star steps means the last step is reached, so the
        // card shows the max text and a full bar.
        if (server.star == info.starList.Count)
        {
            labNum.text = UnitySingleton<DataManager>.Instance.GetString(150787);
            slider.value = 1;
        }
        else
        {
            // Shows progress toward the next step: with star 1, cohesion 30 and a next threshold
            // of 120, the label reads 30/120 and the slider is 0.25.
            labNum.text = server.cohesion + "/" + info.starList[server.star].cohesion;
            slider.value = server.cohesion * 1.0f / info.starList[server.star].cohesion;
        }
        objDoing.SetActive(false);
        objBtn.SetActive(true);
        // Assigns and tests in one step: bLock takes the comparison result, and a locked card
        // keeps the go button visible and the doing mark hidden.
        if (bLock = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < info.levellimit)
        {
            objLock.SetActive(true);
            server = null;
            return;
        }
        objLock.SetActive(false);
        // Only the adventure that QuestManager reports as under way shows the doing mark, in place
        // of the go button.
        bool b = UnitySingleton<QuestManager>.Instance.adventureID == info.id;
        objDoing.SetActive(b);
        objBtn.SetActive(!b);
        server = null;
    }

    public void SetTexture(AssetBundleLoadAssetOperation request)
    {
        // A failed load leaves the cleared texture in place.
        Texture mt = request.GetAsset<Texture>();
        if (mt != null)
            texture.mainTexture = mt;
    }

    public void FindNpc()
    {
        // Any non-zero adventureID blocks a new request with a tip, before the lock check is
        // reached.
        if (UnitySingleton<QuestManager>.Instance.adventureID != 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150789));
            return;
        }
        if (bLock)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170184));
            return;
        }
        MSGC2S_MISC_ADVENTURE_PATHWAYNPC send = new MSGC2S_MISC_ADVENTURE_PATHWAYNPC();
        send.id = curID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    //左右滑动
    //拖拽开始
    public void OnDragStart()
    {
        IsDrag = true;
        canMove = true;
    }

    //拖拽中
    public void OnDrag(Vector2 detail)
    {
        if (canMove)
        {
            // Sums horizontal movement across the whole drag; OnPress reads the sum and resets it
            // on release.
            DragX += detail.x;
        }
    }

    void OnPress(bool isPressed)
    {
        if (!isPressed && IsDrag)
        {
            IsDrag = false;
            // The swipe must pass 10 units in either direction; smaller movements leave the page
            // alone, and the sum is discarded either way.
            if (DragX > 10f)
            {
                UIAdventureQuest.changePage(true);
            }
            if (DragX < -10f)
            {
                UIAdventureQuest.changePage(false);
            }
            DragX = 0;
        }
    }
}
