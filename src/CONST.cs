/*
 * Shared compile-time limits, object names, transform paths, screen sizes and action and model
 * ids, plus two static readonly values that cannot be const.
 */
using UnityEngine;
public class CONST
{
	public const float SPEED_BASE = 4200f;
	
	public const string DynamicObjectName = "DynamicObject";
	
	public const string ManagerName = "_00_MANAGER";
	
	public const string SDKCallBack = "_01_SDKCallBack";
	
	public const string VoiceName = "_02_voice";
	
	public const string UIName = "_UIRoot";
	
	public const string MainModelName = "ModelPos";
	
	public const string RideModelName = "RidePos";
	
	public const string ScriptEffect = "ScriptEffect";
	
	public const float SkinWidth = 0.13f;
	
	public const float PosOffSet = 0.12f;
	
	/// <summary>
	/// N_SOCKET_PORTRANGE equals the maximum minus the minimum port (7999 - 7000 = 999), so these
	/// three values must change together.
	/// </summary>
	public const int N_SOCKET_MIN_PORTNUM = 7000;
	
	public const int N_SOCKET_MAX_PORTNUM = 7999;
	
	public const int N_SOCKET_PORTRANGE = 999;
	
	/// <summary>
	/// Slash-separated child paths from the model root. The left and right hand paths differ only
	/// in their L/R segments, so a change to the rig hierarchy must update both.
	/// </summary>
	public const string L_HAND_BIND = "BodyRig/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Spine1/Bip01_Neck/Bip01_L_Clavicle/Bip01_L_UpperArm/Bip01_L_Forearm/Bip01_L_Hand";
	
	public const string R_HAND_BIND = "BodyRig/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Spine1/Bip01_Neck/Bip01_R_Clavicle/Bip01_R_UpperArm/Bip01_R_Forearm/Bip01_R_Hand";
	
	public const string L_WEAPON_BIND = "Weapon_L";
	
	public const string R_WEAPON_BIND = "Weapon_R";
	
	public const string F_WEAPON_BIND = "BodyRig/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Spine1/Weapon_B";
	
	public const string WINGS_BIND = "BodyRig/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Spine1/WingRig";
	
	/// <summary>
	/// The ride path runs through a Bip02 chain rather than the Bip01 chain used by the hand and
	/// weapon paths. RIDE_BIND_BASE is only its last segment.
	/// </summary>
	public const string RIDE_BIND = "BodyRig/Bip02/Bip02_Pelvis/Bip02_Spine/Bip02_Spine1/Ride";
	
	public const string RIDE_BIND_BASE = "Ride";
	
	public const string WING_BIND = "BodyRig/Hips/Spine/Chest/Wing";
	
	public const string PACKAGE_POS = "UIMainMenu/UI_Package/Package_Box/Box_PackageItem";
	
	public const string WPN_TRAN = "MyWeapon";
	
	public const string WPN_EFFECT_TRAN = "MyWeapon/effect";
	
	public const string WING_NAME = "mYwING";
	
	public const int MAX_HONGBAO = 128;
	
	public const int MAX_ACCNAMESIZE = 48;
	
	public const int MAX_PASSWORD = 16;
	
	public const int MAX_NAMESIZE = 32;
	
	public const int MAX_CHARINFO = 3;
	
	public const int MAX_IP_LENGTH = 16;
	
	public const int MaX_PACKAGEPAGENUM = 16;
	
	public const int MAX_MAIL_TEXTSIZE = 512;
	
	public const int MAX_NUMPASSWORD = 32;
	
	public const int MAX_ORDERID = 64;
	
	public const int MAX_KFTRADEMESSAGE = 256;
	
	public const int Max_NameLength = 20;
	
	public const int MAX_FACEBOOKNAMESIZE = 128;

	public const int MAX_QUESTNAMESIZE = 64;

	/// <summary>
	/// Quest states start at 1, so 0 matches none of them.
	/// </summary>
	public const int NPCQUEST_STATE_ACCEPT = 1;

	public const int NPCQUEST_STATE_FINISH = 2;

	public const int NPCQUEST_STATE_RUNNING = 3;

	public const int NPCQUEST_STATE_FAILED = 4;

    /// <summary>
    /// TTP values also start at 1 and run to 5 without gaps.
    /// </summary>
    public const int TTP_COMMON = 1;
    public const int TTP_ACCEPT_QUEST = 2;
    public const int TTP_FINISH_QUEST = 3;
    public const int TTP_DETAIL_QUEST = 4;
    public const int TTP_DISBAND_QUEST = 5;

    public const byte MAX_HEAD = 3;

    /// <summary>
    /// The members take the implicit values 0, 1 and 2 in declaration order, so reordering or
    /// inserting members changes their values.
    /// </summary>
    public enum SexType
    {
	    UNKONWN,
	    Male,
	    FeMale
    }
    public const byte DEFAULT_MALE_HEAD = 0;
    public const byte DEFAULT_FEMALE_HEAD = 100;
	/// <summary>
	/// Each width and height pair keeps its named ratio, for example 1024/768 = 4/3 and 1280/720 =
	/// 16/9. The 16x10 and 16x9 pairs share width 1280 and differ only in height.
	/// </summary>
	public const int SCREEN_W_4x3 = 1024;
	
	public const int SCREEN_H_4x3 = 768;
	
	public const int SCREEN_W_3x2 = 1080;
	
	public const int SCREEN_H_3x2 = 720;
	
	public const int SCREEN_W_16x10 = 1280;
	
	public const int SCREEN_W_16x9 = 1280;
	
	public const int SCREEN_H_16x10 = 800;
	
	public const int SCREEN_H_16x9 = 720;
	
	public const int SCREEN_W_MAX = 1600;
	
	public const int EmptyModel = 131;
	
	public const string CONST_KEY_GAT = "Key_Game_A_T_O_T";

	/// <summary>
	/// Vector3 is a struct that cannot be declared const, so it is static readonly. The same holds
	/// for the Encoding below.
	/// </summary>
	public static readonly Vector3 SHOW_POS = new Vector3(100f, 18.65f, 5.5f);
	public const string KEY_BC = "KEY_bc";

    public const string KEY_NOTENTER_THOUSAND = "KEY_Not_EnterThousand";
	
	public const int USER_NAME_LENGTH = 32;

	/// <summary>
	/// Shared text encoding. Being static readonly, its reference is fixed when the class is first
	/// initialized rather than at compile time.
	/// </summary>
	public static readonly System.Text.Encoding MyEncoding = System.Text.Encoding.UTF8;
	public const string AssetBundlesOutputPath = "myassets";
	public const string AssetBundleUpdateFilePath = "GameUpdate";
	/// <summary>
	/// Action ids are not contiguous. Stand, run and ride use 100 to 104, while the other group
	/// sits around 1200, and ActionJoin3 is lower than ActionJoin1.
	/// </summary>
	public const int ActionStand1 = 100;
	public const int ActionStand2 = 101;
	public const int ActionRun1 = 102;
	public const int ActionRun2 = 103;
	public const int ActionRide = 104;
	public const int ActionHurt = 1201;

	public const int ActionDeath = 1200;

	public const int ActionBorn = 1202;

	public const int ActionIdle = 1203;
    public const int ActionJoin1 = 1298;
    public const int ActionJoin2 = 1299;
    public const int ActionJoin3 = 1297;
    public const int ModelWuya = 599;

	public const uint Player_Clone = 6666;

	public const uint Arena_Statue = 7777;
	public const uint TradeCityOwner = 7778;
	public const uint Player_Package = 777;
	public const float Carriage_Distance = 10f;
	public const float MaxTouchDis = 4f;

	public const string SceneRoot = "SCENE";
	public const string MainTextName = "_MainTex";

}
