/*
 * Shows the versus screen before an arena fight. Show activates the object, caches the widgets,
 * takes DataManager.arenaMatchInfo and starts two coroutine texture loads: one for the main
 * player's occupation and one for the opponent's. Only the opponent load's callback, SetTexture_,
 * fills the labels and icons and starts the slide-in tweens and VS effect, so the main player's
 * texture may appear before or after the rest. The player side reads score and rank from
 * DataManager.arenaRankInfo, which must already be set.
 */
using UnityEngine;
public class UIArenaLoading : MonoBehaviour
{
    bool bInit = false;
    //我
    UITexture texture1;
    //敌人
    UITexture texture2;
    UILabel labName1;
    UILabel labName2;
    UILabel labPower1;
    UILabel labPower2;
    UILabel labScore1;
    UILabel labScore2;
    UISprite icon1;
    UISprite icon2;
    TweenPosition tp1;
    TweenPosition tp2;
    GameObject objEffect;
    /// <summary>
    /// Holds the opponent data between Show and the SetTexture_ callback. SetData clears it after
    /// use.
    /// </summary>
    MSGS2C_NEWARENA_MATCHRESULT curInfo;
    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        texture1 = transform.FindChild("player1/Texture").GetComponent<UITexture>();
        texture2 = transform.FindChild("player2/Texture").GetComponent<UITexture>();
        labName1 = transform.FindChild("player1/Lab_Name").GetComponent<UILabel>();
        labName2 = transform.FindChild("player2/Lab_Name").GetComponent<UILabel>();
        labPower1 = transform.FindChild("player1/Lab_Power").GetComponent<UILabel>();
        labPower2 = transform.FindChild("player2/Lab_Power").GetComponent<UILabel>();
        labScore1 = transform.FindChild("player1/Lab_Score").GetComponent<UILabel>();
        labScore2 = transform.FindChild("player2/Lab_Score").GetComponent<UILabel>();
        icon1 = transform.FindChild("player1/Icon").GetComponent<UISprite>();
        icon2 = transform.FindChild("player2/Icon").GetComponent<UISprite>();
        tp1 = transform.FindChild("player1").GetComponent<TweenPosition>();
        tp2 = transform.FindChild("player2").GetComponent<TweenPosition>();
        objEffect = transform.FindChild("VS_effect").gameObject;
    }
    public void Show()
    {
        gameObject.SetActive(true);
        Init();
        curInfo = UnitySingleton<DataManager >.Instance.arenaMatchInfo ;
        // Without match data nothing is loaded, and the screen stays active showing whatever it
        // held before.
        if (curInfo == null)
            return;
        StartCoroutine(AssetBundleManager.loader.LoadTexture(Occupation.GetOccTexture(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation), SetTexture));
        StartCoroutine(AssetBundleManager.loader.LoadTexture(Occupation.GetOccTexture(curInfo.occ), SetTexture_));
    }
    public void SetTexture(AssetBundleLoadAssetOperation request)
    {
        Texture _tex = request.GetAsset<Texture>();
        texture1.mainTexture = _tex;
    }
    public void SetTexture_(AssetBundleLoadAssetOperation request)
    {
        Texture _tex = request.GetAsset<Texture>();
        texture2.mainTexture = _tex;
        SetData();
    }
   
    void SetData()
    {
        labName1.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.DisName;

        int pet_power = 0;
        PetData selpet = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPetData(UnitySingleton<PlayerManager>.Instance.MainPlayer.petShowData.PetID);
        
        if (selpet !=null)
        {
            pet_power = selpet.GetFightPower();
        }
        labPower1.text = UnitySingleton<PlayerManager>.Instance.MainPlayer .PowerValue .ToString ();
        labScore1.text = UnitySingleton<DataManager>.Instance.GetString(150257) + " " + UnitySingleton<DataManager>.Instance.arenaRankInfo.score;
        icon1.spriteName = UnitySingleton<DataManager>.Instance.GetArenaLevelIcon(UnitySingleton<DataManager>.Instance.arenaRankInfo.score, UnitySingleton<DataManager>.Instance.arenaRankInfo.rank);

        labName2.text = curInfo.name;
        labPower2.text = curInfo.fightpower.ToString ();
        // The text order differs from the player side: here the number comes first and string
        // 150257 second, while labScore1 puts the string first.
        labScore2.text = curInfo.score + " " + UnitySingleton<DataManager>.Instance.GetString(150257);
        icon2.spriteName = UnitySingleton<DataManager>.Instance.GetArenaLevelIcon(curInfo.score, curInfo.rank);
        DoEffect();
        curInfo = null;
    }
    /// <summary>
    /// Each tween is rewound before it is enabled, so it plays from its start value on every match.
    /// Turning the effect object off and then on re-activates it even when it is already active.
    /// </summary>
    void DoEffect()
    {
        tp1.ResetToBeginning();
        tp1.enabled = true;
        tp2.ResetToBeginning();
        tp2.enabled = true;
        objEffect.SetActive(false);
        objEffect.SetActive(true);
    }
    /// <summary>
    /// Init runs here too, so the widget references are cached even if Show was never called.
    /// </summary>
    public void Hide()
    {
        Init();
        this.gameObject.SetActive(false);
    }
}
