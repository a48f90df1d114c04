/*
 * Collects game-client utilities that are mostly static: text and time formatting that looks up
 * localized format strings from DataManager by numeric id, NGUI widget setup (sprites, labels,
 * tweens), asset bundle naming, UTF-8/UTF-32/UTF-16 conversion, DES and MD5 helpers, hashing of
 * the device id, and timestamp conversion where server time is milliseconds since the Unix epoch.
 * Most methods stand alone and can be called in any order. Shared state is limited to a few static
 * dictionaries: debug stopwatches, message counters, and per-NPC last-talk times that throttle NPC
 * voice lines. Level display follows one rule throughout: levels above 370 are shown as level
 * minus 370 with an extra icon or string. Many formatters assume the DataManager and PlayerManager
 * singletons are already loaded.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using System.Text;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Security.Cryptography;



/// <summary>
/// Static helpers and a few instance methods share this class. The instance methods read only
/// static fields and other singletons, so every Helper instance returns the same results.
/// </summary>
public class Helper : MySingleton<Helper>
{
    /// <summary>
    /// flag of SetLastTimeShow: 2 drops a zero hour; BY_DAY is the full h:m:s of the one-argument
    /// overload, for limits that run for days.
    /// </summary>
    public enum TimerMode
    {
        BY_DAY = 3,
    }

    /// <summary>
    /// type of GetNumShowString (a byte): Minus is its default form, whole thousands/millions.
    /// </summary>
    public static class eMyNumFormat
    {
        public const byte Minus = 0;
    }
       
    #region 类型转换 
    /// <summary>
    /// Debug stopwatch start stamps, in DateTime ticks, keyed by an index the caller chooses.
    /// SetNowTime writes them and GetIntervalTime reads them.
    /// </summary>
    static Dictionary<int, long> times = new Dictionary<int,long>();

    /// <summary>
    /// Per-key counters filled by the two-argument AddGetMsgs. GetMsgsTime gets the same counts
    /// only while testtime is on, and SetTimeMsgTest clears it.
    /// </summary>
    static Dictionary<string, long> GetMsgsTotal = new Dictionary<string,long>();
    static Dictionary<string, long> GetMsgsTime = new Dictionary<string,long>();

    /// <summary>
    /// The same pairing for the three-argument AddGetMsgs, whose keys also include the type.
    /// </summary>
    static Dictionary<string, long> GetMsgsDetails = new Dictionary<string,long>();
    static Dictionary<string, long> GetMsgsDetailsTime = new Dictionary<string,long>();

    /// <summary>
    /// Switches the timed counters on or off. Only SetTimeMsgTest changes it.
    /// </summary>
    static bool testtime = false;

    /// <summary>
    /// Bundle file name pattern: the prefix from AssetPreName, then the lower-cased asset name,
    /// then the .unity3d extension.
    /// </summary>
    private const string basename = "{0}{1}.unity3d";
    /// <summary>
    /// Tolerance used by EqualDouble and, through it, by GreaterThan and GetRadian.
    /// </summary>
    private const double DOUBLE_DELTA = 0.000001;
    /// <summary>
    /// Read once when the class is initialized. GetMacStr, GetMac64, GetMac64Bytes and
    /// GetLoginKeyKor all derive from this value.
    /// </summary>
    static public string DeviceID = SystemInfo.deviceUniqueIdentifier;
    #region 增加下划线

    /// <summary>
    /// 将文本加上下划线
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string StringUnderline(string str)
    {
        string _str = "[u]" + str + "[/u]";
        return _str;
    }
    #endregion

    #region 根据名称查询孩子
    /// <summary>
    /// Depth-first search below tr. Children are visited from last to first, and each child's whole
    /// subtree is searched before its earlier siblings, so with duplicate names the match under the
    /// highest-index branch wins. tr itself is never compared. Returns false with tt null when tr
    /// is null or nothing matches.
    /// </summary>
    public static bool MyFindChild(Transform tr,string _name,out Transform tt)
    {
        if(tr!=null)
        {
            for(int i= tr.childCount-1;i>=0;i--)
            {
                if (tr.GetChild(i).name == _name)
                {
                    tt = tr.GetChild(i);
                    return true;
                }
                else
                {
                    if (MyFindChild(tr.GetChild(i), _name, out tt))
                        return true;
                }
            }
        }
        tt = null;
        return false;
    }
    #endregion

    #region 尝试获取指定物体上的指定组件
    /// <summary>
    /// 尝试获取指定物体上的指定组件
    /// </summary>
    /// <typeparam name="T">组件类型</typeparam>
    /// <param name="obj">物体</param>
    /// <returns>可能是新添加的组件</returns>
    public static T TryGetComponent<T>(GameObject obj) where T : Component
    {
        // A null object gives null and adds nothing. Otherwise an existing component is reused,
        // and a new one is added only when none is found.
        if (null == obj)
        {
            return null;
        }
        else
        {
            T component = obj.GetComponent<T>();

            if (null == component)
            {
                component = obj.AddComponent<T>();
            }

            return component;
        }
    }

    /// <summary>
    /// Same as the overload above, but isNew reports whether AddComponent ran, so a caller can set
    /// up only fresh components. It stays false for a null object.
    /// </summary>
    public static T TryGetComponent<T>(GameObject obj, out bool isNew) where T : Component
    {
        isNew = false;
        if (null == obj)
        {
            return null;
        }
        else
        {
            T component = obj.GetComponent<T>();

            if (null == component)
            {
                isNew = true;
                component = obj.AddComponent<T>();
            }

            return component;
        }
    }
    #endregion

    #region 根据类型返回文件前缀

    /// <summary>
    /// Each asset type gets a short fixed prefix for bundle names. Unlisted types get "null.", so
    /// they still produce a name rather than failing.
    /// </summary>
    public static string AssetPreName(AssetType type)
    {
        switch (type)
        {
            case AssetType.Animator:
                return "a.";
            case AssetType.Texture:
                return "t.";
            case AssetType.Scene:
                return "s.";
            case AssetType.XML:
                return "x.";
            case AssetType.UI:
                return "ui.";
            case AssetType.Sound:
                return "so.";
            case AssetType.Model:
                return "mo.";
            case AssetType.Effect:
                return "e.";
            case AssetType.Material:
                return "ma.";
            case AssetType.Equip:
                return "eq.";
            case AssetType.Shader:
                return "sd.";
            case AssetType.Base:
                return "b.";
            case AssetType.Data:
                return "da.";
            default:
                return "null.";
        }
    }
    #endregion

    #region HEX颜色转换到Unity
    /// <summary>
    /// HEX颜色转换到Unity
    /// </summary>
    /// <param name="HexVal"></param>
    /// <returns></returns>
    public static Color32 HexColorToColor32(int HexVal)
    {
        // HexVal is read as RRGGBBAA, top byte first. The & 0xFF drops the sign bits that >>
        // copies in when the top bit is set. Example: 0x00FF80C0 gives R 0, G 255, B 128, A 192.
        byte R = (byte)((HexVal >> 24) & 0xFF);
        byte G = (byte)((HexVal >> 16) & 0xFF);
        byte B = (byte)((HexVal >> 8) & 0xFF);
        byte A = (byte)(HexVal & 0xFF);
        Color32 color = new Color32(R, G, B, A);
        return color;
    }
    #endregion

    #region 获取assetbundle的名字，带normal判断

    /// <summary>
    /// Builds the plain bundle name with GetABFormat, then passes it through
    /// AppLocalization.GetLocalizationName.
    /// </summary>
    public static string GetAssetBundleName(AssetType type, string assetName)
    {
        return AppLocalization.GetLocalizationName(GetABFormat(type, assetName));
    }
    //获取动态下载的名称
    public static string GetABFormat(AssetType type, string assetName)
    {
        // Example: Texture and "Hero" give "t.hero.unity3d". Only the asset name is lower-cased;
        // the prefixes are already lower case.
        return string.Format(basename, new object[] { AssetPreName(type), assetName.ToLower() });
    }
    #endregion


    #region 根据场景名字返回场景类型
    /// <summary>
    /// Any name starting with "map" is a map scene, and this is checked before the exact names.
    /// Comparisons are case-sensitive, and every other name falls back to SCENE_START.
    /// </summary>
    public static ClientSceneType GetClientSceneType(string sceneName)
    {
        if (sceneName.StartsWith("map"))
        {
            return ClientSceneType.SCENE_MAP;
        }
        else if (sceneName == "login")
        {
            return ClientSceneType.SCENE_LOGIN;
        }
        else if (sceneName == "loading")
        {
            return ClientSceneType.SCENE_LOADING;
        }
        else if (sceneName == "restart")
        {
            return ClientSceneType.SCENE_RESTART;
        }
        else
        {
            return ClientSceneType.SCENE_START;
        }
    }
    #endregion

    #region string的长度
    public int GetStringLength(string str)
    {
        // Counts bytes in Encoding.Default, so the result depends on the platform's default
        // encoding rather than on the character count.
        int lenth=System.Text.Encoding.Default.GetBytes(str).Length;
        return lenth;
    }
	#endregion
   
    #region 加密、解密

	#region DES
    /// <summary>
    /// Runs data through a DES CryptoStream with the two fixed 8-byte arrays and returns the
    /// ciphertext. With the provider's default PKCS7 padding the output is always rounded up to the
    /// next multiple of 8: 10 bytes give 16, and 16 give 24. Any exception returns the input array
    /// unchanged, so the return value alone does not show whether encryption happened.
    /// </summary>
    public static byte[] EncryptDES(byte[] data)
    {
        byte[] m_rgbKey = { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 };
        byte[] m_rgbIV = { 0x21, 0x32, 0x43, 0x54, 0x65, 0x76, 0x87, 0x98 };
        try
        {
            DESCryptoServiceProvider des = new  DESCryptoServiceProvider();
            MemoryStream mStream;
            using (mStream = new MemoryStream())
            {
                CryptoStream cStream = null;
                using (cStream = new CryptoStream(mStream,
                    des.CreateEncryptor(m_rgbIV, m_rgbKey),
                    CryptoStreamMode.Write))
                {
                    cStream.Write(data, 0, data.Length);
                    // FlushFinalBlock writes the padded last block. ToArray is read after it and
                    // inside the using, so the full ciphertext is present.
                    cStream.FlushFinalBlock();
                    return mStream.ToArray();
                }
            }
        }
        catch
        {
            return data;
        }
    }
    /// <summary>
    /// Reverses EncryptDES by building the decryptor from the same two arrays in the same argument
    /// order. Input not produced that way usually fails the padding check in FlushFinalBlock, and
    /// then the input is returned unchanged.
    /// </summary>
    public static byte[] DecryptDES(byte[] data)
    {
        byte[] m_rgbKey = { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 };
        byte[] m_rgbIV = { 0x21, 0x32, 0x43, 0x54, 0x65, 0x76, 0x87, 0x98 };
        try
        {
            DESCryptoServiceProvider des = new  DESCryptoServiceProvider();
            MemoryStream mStream;
            using (mStream = new MemoryStream())
            {
                CryptoStream cStream = null;
                using (cStream = new CryptoStream(mStream,
                    des.CreateDecryptor(m_rgbIV, m_rgbKey),
                    CryptoStreamMode.Write))
                {
                    cStream.Write(data, 0, data.Length);
                    cStream.FlushFinalBlock();
                    return mStream.ToArray();
                }
            }
        }
        catch
        {
            return data;
        }
    }
    #endregion
    #endregion

    #region 正则表达式判断

    /// <summary>
    /// 正则表达式判断
    /// </summary>
    /// <param name="str"></param>
    /// <param name="reg"></param>
    /// <returns></returns>
    public static bool RegexSuccess(string str, string reg)
    {
        // Multiline makes ^ and $ match at each line break. A new Regex is built on every call.
        // Returns true when the pattern matches anywhere in str.
        Regex regex = new Regex(reg, RegexOptions.Multiline);
        return regex.Matches(str).Count > 0;
    }

    #endregion
    #region 显示等级
    /// <summary>
    /// Levels above 370 are shown as level minus 370 with format string 500170, so level 375 shows
    /// 5. Other levels use 500169 with the raw level.
    /// </summary>
    public static string GetGameLevelCNShow(int level)
    {
        if (level>=371)
        {
            return string.Format(UnitySingleton<DataManager>.Instance.GetString(500170), level - 370);
        }
        else
        {
            return string.Format(UnitySingleton<DataManager>.Instance.GetString(500169), level);
        }
    }
    #endregion

    #region 设置模型挂点
    /// <summary>
    /// 设置模型挂点
    /// </summary>
    /// <param name="tran"></param>
    /// <param name="parent"></param>
    /// <param name="_name"></param>
    public static void SetTransform(Transform tran, Transform parent, string _name = "")
    {
        // A null tran is a no-op. The transform is renamed and reset to unit scale, zero local
        // position and identity rotation, so it sits exactly on the mount point. An empty _name is
        // applied as the name too.
        if (tran == null)
        {
            return;
        }
        if (parent != null)
	    {
            tran.parent = parent;
	    }
        else
        {
            if(LOG.LogError)Debug.LogError("模型挂点错误！"+tran.name);
            GameObject.Destroy(tran.gameObject);
        }
        tran.name = _name;
        tran.localScale = Vector3.one;
        tran.localPosition = Vector3.zero;
        tran.localRotation = Quaternion.identity;        
    }
    #endregion

    #region 计算装备战力
    /// <summary>
    /// Addon ids 6003 to 6007 are read as five slots. Each non-zero slot value is looked up as a
    /// goods id, and that item's power for the owner's occupation gs.GoodsOcc is added. Empty slots
    /// and unknown goods add nothing.
    /// </summary>
    public static float GetInalyPower(Goods gs)//计算宝石总战力
    {
        float power = 0;
        int type=6003;
        for(int i=0;i<5;i++)
        {
            PropertyBase PBase=gs.GetAddon((EGOODS_ADDON_PRO)(type+i));
            if(PBase!=null && PBase.Value!=0)
            {
                GoodsData gData=UnitySingleton<GoodsManager>.Instance.GetGoods(PBase.Value);

                if(gData!=null)
                    power+=gData.GetGoodsFightPower(gs.GoodsOcc);            
            }
        }
        return power;
    }
    /// <summary>
    /// 根据传入职业计算物品属性战力，addForging=true则计算强化战力
    /// </summary>
    /// <param name="occFightType">战斗职业类型</param>
    public float GetFightPower(int occFightType, int proIndex, float proValue, bool addForging = false)
    {
        // Without addForging, property indices 750 to 770 inclusive are excluded and return 0.
        if (addForging==false)
        {
            //750-770是基础强化战力数值，这里要排除
            if (proIndex >= 750 && proIndex <= 770)
                return 0;
        }
  
        // Power is proValue times a coefficient from the addition table. MathFA is used when
        // MathType is 0 or the fight type is 1; MathFB when MathType is non-zero and the fight
        // type is 2; otherwise nothing is added. Example: value 100 with MathFA 0.5 gives 50. An
        // unknown proIndex gives 0.
        float retValue = 0.0f;
        AddtionCInfo info = UnitySingleton<DataManager>.Instance.GetAddtionInfo(proIndex);
        if (info != null)
        {
            if (info.MathType == 0 || occFightType == 1)
            {
                retValue += 1.0f * proValue * info.MathFA;
            }
            else if (info.MathType != 0 && occFightType == 2)
            {
                retValue += 1.0f * proValue * info.MathFB;
            }
        }
        info = null;
        return retValue;
    }
    #endregion

    #region 设置品质显示

    /// <summary>
    /// 设置技能显示的品质
    /// </summary>
    /// <param name="sprQ"></param>
    /// <param name="Quality"></param>
    public static void SetSkillQualityName(UISprite sprQ, int Quality)
    {
        // The sprite is enabled first so every recognised quality shows. An unrecognised quality
        // hides the sprite instead of leaving the previous frame visible.
        sprQ.enabled = true;
        switch (Quality)
        {
            case (int)EQUALITY_TYPE.QUALITY_LUOLUO:
                sprQ.spriteName = "pingzhikuang_05";
                break;
            case (int)EQUALITY_TYPE.QUALITY_BAI:
                sprQ.spriteName = "pingzhikuang_00";
                break;
            case (int)EQUALITY_TYPE.QUALITY_LAN:
                sprQ.spriteName = "pingzhikuang_01";
                break;
            case (int)EQUALITY_TYPE.QUALITY_ZI:
                sprQ.spriteName = "pingzhikuang_02";
                break;
            case (int)EQUALITY_TYPE.QUALITY_JIN:
                sprQ.spriteName = "pingzhikuang_03";
                break;
            case (int)EQUALITY_TYPE.QUALITY_RED:
                sprQ.spriteName = "pingzhikuang_04";
                break;
			case (int)EQUALITY_TYPE.QUALITY_SUPER:
				sprQ.spriteName = "pingzhikuang_06";
				break;
            default:
                sprQ.enabled = false;
                break;
        }
    }

    /// <summary>
    /// 取品质名称
    /// </summary>
    /// <param name="Qual"></param>
    /// <returns></returns>
    public static string GetQualityNameString(int Qual)
    {
        // QUALITY_SUPER and every other value not listed return an empty string.
        switch (Qual)
        {
            case (int)EQUALITY_TYPE.QUALITY_BAI:
                return UnitySingleton<DataManager>.Instance.GetString(531209);
            case (int)EQUALITY_TYPE.QUALITY_LUOLUO:
                return UnitySingleton<DataManager>.Instance.GetString(531212);
            case (int)EQUALITY_TYPE.QUALITY_LAN:
                return UnitySingleton<DataManager>.Instance.GetString(531213);
            case (int)EQUALITY_TYPE.QUALITY_ZI:
                return UnitySingleton<DataManager>.Instance.GetString(531214);
            case (int)EQUALITY_TYPE.QUALITY_JIN:
                return UnitySingleton<DataManager>.Instance.GetString(531215);
			case (int)EQUALITY_TYPE.QUALITY_RED:
				return UnitySingleton<DataManager>.Instance.GetString(531216);
            default:
                return string.Empty;
        }
    }
 
    /// <summary>
    /// 设置宠物显示的品质
    /// </summary>
    /// <param name="sprQ">显示对象</param>
    /// <param name="Quality">宠物品质</param>
    public static void SetPetQualityName(UISprite sprQ, int Quality)
    {
        // Same quality-to-frame mapping as SetSkillQualityName. There is no null check on sprQ
        // here.
        sprQ.enabled = true;
        switch (Quality)
        {
            case (int)EQUALITY_TYPE.QUALITY_LUOLUO:
                sprQ.spriteName = "pingzhikuang_05";
                break;
            case (int)EQUALITY_TYPE.QUALITY_BAI:
                sprQ.spriteName = "pingzhikuang_00";
                break;
            case (int)EQUALITY_TYPE.QUALITY_LAN:
                sprQ.spriteName = "pingzhikuang_01";
                break;
            case (int)EQUALITY_TYPE.QUALITY_ZI:
                sprQ.spriteName = "pingzhikuang_02";
                break;
            case (int)EQUALITY_TYPE.QUALITY_JIN:
                sprQ.spriteName = "pingzhikuang_03";
                break;
            case (int)EQUALITY_TYPE.QUALITY_RED:
                sprQ.spriteName = "pingzhikuang_04";
                break;
			case (int)EQUALITY_TYPE.QUALITY_SUPER:
				sprQ.spriteName = "pingzhikuang_06";
				break;
            default:
                sprQ.enabled = false;
                break;
        }
    }

    /// <summary>
    /// 设置装备品质框图
    /// </summary>
    /// <param name="sprQ"></param>
    /// <param name="Quality"></param>
    public static void SetGoodQualityName(UISprite sprQ, int Quality)
    {
        // Unlike the skill and pet variants, this one returns quietly for a null sprite.
        if (sprQ == null) return;
        sprQ.enabled = true;
        switch (Quality)
        {
            case (int)EQUALITY_TYPE.QUALITY_LUOLUO:
                sprQ.spriteName = "pingzhikuang_05";
                break;
            case (int)EQUALITY_TYPE.QUALITY_BAI:
                sprQ.spriteName = "pingzhikuang_00";
                break;
            case (int)EQUALITY_TYPE.QUALITY_LAN:
                sprQ.spriteName = "pingzhikuang_01";
                break;
            case (int)EQUALITY_TYPE.QUALITY_ZI:
                sprQ.spriteName = "pingzhikuang_02";
                break;
            case (int)EQUALITY_TYPE.QUALITY_JIN:
                sprQ.spriteName = "pingzhikuang_03";
                break;
            case (int)EQUALITY_TYPE.QUALITY_RED:
                sprQ.spriteName = "pingzhikuang_04";
                break;
            case (int)EQUALITY_TYPE.QUALITY_SUPER:
                sprQ.spriteName = "pingzhikuang_06";
                break;
            default:
                sprQ.enabled = false;
                break;
        }
    }

    #endregion

    #region 概率转换为文字
    /// <summary>
    /// 概率转换为文字
    /// </summary>
    /// <param name="odds"></param>
    /// <returns></returns>
    public static string GetOddString(int odds)
    {
        // At or above 10000 the result is string 160042. Below that the bands are: up to 1000,
        // below 3000, below 6000, below 8000, and the rest, mapping to 150056 through 150060.
        // Example: 2500 falls in the second band, giving 150057.
        int stringId = 0;
        if (odds >= 10000)
        {
            stringId = 160042;
        }
        else if (odds <= 1000)
        {
            stringId = 150056;
        }
        else if (odds < 3000)
        {
            stringId = 150057;
        }
        else if (odds < 6000)
        {
            stringId = 150058;
        }
        else if (odds < 8000)
        {
            stringId = 150059;
        }
        else
        {
            stringId = 150060;
        }
        return UnitySingleton<DataManager>.Instance.GetString(stringId);
    }

    #endregion

    #region 根据平台偏移半个像素
    /// <summary>
	/// 根据平台偏移半个像素
	/// </summary>
	/// <param name="pos"></param>
	/// <returns></returns>
	public static Vector3 ApplyHalfPixelOffset(Vector3 pos)
	{
		// Only the Windows editor, Windows player, Windows web player and XBOX360 get the
		// half-pixel shift of -0.5 on x and +0.5 on y. Every other platform returns pos unchanged.
		switch (Application.platform)
		{
			case RuntimePlatform.WindowsEditor:
			case RuntimePlatform.WindowsPlayer:
			case RuntimePlatform.WindowsWebPlayer:
			case RuntimePlatform.XBOX360:
				pos.x -= 0.5f;
				pos.y += 0.5f;
				break;
		}
		return pos;
	}

	/// <summary>
	/// 根据平台和缩放偏移半个像素
	/// </summary>
	/// <param name="pos"></param>
	/// <param name="scale"></param>
	/// <returns></returns>
	public static Vector3 ApplyHalfPixelOffset(Vector3 pos, Vector3 scale)
	{
		switch (Application.platform)
		{
			case RuntimePlatform.WindowsEditor:
			case RuntimePlatform.WindowsPlayer:
			case RuntimePlatform.WindowsWebPlayer:
			case RuntimePlatform.XBOX360:
				// Each axis is shifted only when its rounded scale is even. Scale 4 gives 4 ==
				// RoundToInt(2) * 2 and shifts. Scale 3 is compared with RoundToInt(1.5) * 2 = 4,
				// so it does not shift.
				if (Mathf.RoundToInt(scale.x) == Mathf.RoundToInt(scale.x * 0.5f) * 2)
					pos.x -= 0.5f;

				if (Mathf.RoundToInt(scale.y) == Mathf.RoundToInt(scale.y * 0.5f) * 2)
					pos.y += 0.5f;
				break;
		}
		return pos;
	}
	#endregion
    #region 计算label行数
	/// <summary>
	/// 计算label行数
	/// </summary>
	/// <param name="lab"></param>
	/// <returns></returns>
	public int GetLabLineCount(UILabel lab)
	{
		// Lines are counted as printed height divided by defaultFontSize, truncated toward zero,
		// so line spacing is not taken into account.
		return (int)(lab.printedSize.y / lab.defaultFontSize);
	}
    #endregion
    #region 计算字符串在lab中的长度
	public float GetLabSizeX(UILabel lab,string strText)
	{
		// NGUIText keeps global state. Setting dynamicFont from the label's bitmap font before
		// measuring makes CalculatePrintedSize use that font. lab.bitmapFont must not be null.
		NGUIText.dynamicFont = lab.bitmapFont.dynamicFont;
		return NGUIText.CalculatePrintedSize(strText).x;
	}
    #endregion
    #region UIInput赋值
	/// <summary>
	/// UIInput赋值
	/// </summary>
	/// <param name="input"></param>
	/// <param name="str"></param>
	public void SetInputText(UIInput input, string str)
    {
        if (input == null) return;
        // Clearing defaultText first means an empty str leaves the field blank instead of showing
        // the old placeholder.
        input.defaultText = string.Empty;
        input.value = str;
    }
    #endregion

    #region 左循环 右循环
	/// <summary>
	/// 左循环 右循环
	/// </summary>
	/// <param name="opr"></param>
	/// <param name="n">左循环几个'1'</param>
	/// <returns></returns>
	public static uint ROL(uint opr, int n)
	{
		// Rotates left by n bits, where n should be 1 to 31. Example: ROL(0x80000001, 1) is
		// 0x00000003, because the top bit wraps round to bit 0.
		return (opr << n) | (opr >> (32 - n));
	}

	/// <summary>
	/// 左循环 右循环
	/// </summary>
	/// <param name="opr"></param>
	/// <param name="n">右循环几个'1'</param>
	/// <returns></returns>
	public static uint ROR(uint opr, int n)
	{
		// Mirror of ROL. Example: ROR(0x00000003, 1) is 0x80000001.
		return (opr >> n) | (opr << (32 - n));
	}
    #endregion

	#region 12位转换器
	/// <summary>
	/// Milliseconds since local midnight, from 0 to 86,399,999, built from hour, minute, second and
	/// millisecond.
	/// </summary>
	public static uint GetNowTimeUInt32()
	{
		DateTime dtNow = System.DateTime.Now;
		uint nTimeNum = (uint)(((dtNow.Hour * 3600) + (DateTime.Now.Minute * 60) + DateTime.Now.Second) * 1000 + DateTime.Now.Millisecond);
		return nTimeNum;
	}

	/// <summary>
	/// Sums each character code times its 1-based position and keeps the remainder mod 256.
	/// Example: "ab" gives 97*1 + 98*2 = 293, and 293 % 256 = 37.
	/// </summary>
	public static int ComputeHashValue(string str)
	{
		int Xsum = 0;
		int index = 0;
		int Index = 1;
		while (index < str.Length)
		{
			Xsum += str[index] * Index;
			index++;
			Index++;
		}
		return Xsum % 256;
	}

	public static int GetPort(string strPort)
	{
		// Maps a string to a port from 7000 to 7255. Example: "ab" gives 7037.
		return ComputeHashValue(strPort) + 7000;
	}
	#endregion
	#region 获取layer mask
	public static int GetLayerMask(string layer)
	{
		// Names must be separated by commas with no spaces, because each piece is looked up
		// exactly as written.
		string[] special = layer.Split(',');
		int mask = 0;
		for (int i=0;i<special.Length; ++i)
		{
			// Each layer index sets one bit, and the & 31 keeps the shift within an int.
			// NameToLayer returns -1 for an unknown name, and -1 & 31 is 31, so such a name sets
			// bit 31.
			mask |= (1 << (LayerMask.NameToLayer(special[i]) & 31));
		}
		return mask;
	}
	#endregion
    #region 浮点数转整型
	public static int DoubleToInt(double d)
	{
		int ret = 0;
		// Rounds halves toward positive infinity. Examples: 2.5 gives 3, -2.5 gives -2, and -2.6
		// gives -3.
		ret=(int)Math.Floor(d+0.5);
		return ret;
	}
	#endregion
    #region 查找是否包含颜色字符串 比如[FF00FF]
	public static bool CheckStrContainColorStr(string str)
	{
	   // Matches an NGUI colour tag of exactly six hex digits in brackets. "[FF00FF]" matches;
	   // "[FF00]" and "[-]" do not.
	   string reg="\\[[0-9a-fA-F]{6}\\]"; 
	   Regex r = new Regex(reg, RegexOptions.Multiline);
	   MatchCollection mc=r.Matches(str);
	   if (mc.Count>0)
	   {
		   return true;
	   }else
       {
		   return false;
	   }
	}
    #endregion 

    #region 计算剩余时间
    public string GetLastTimeToString(uint lastTime)
	{
		// Under an hour, whole minutes are shown with string 100149, at least 1, so 30 seconds
		// shows 1. Under a day, whole hours use 100150, so 7200 shows 2. Longer times show whole
		// days with 100151, capped at 3.
		uint _lastTimer = 0;
		if (lastTime< 3600)
		{
			_lastTimer = lastTime / 60;
			if (_lastTimer < 1)
			{
				_lastTimer = 1;
			}
			return string.Format(UnitySingleton<DataManager>.Instance.GetString(100149), _lastTimer);
		}
		else if(lastTime>=3600 && lastTime<86400)
		{
			uint _lastTimerH = lastTime / 3600;
			return string.Format(UnitySingleton<DataManager>.Instance.GetString(100150), _lastTimerH);
		}else
		{
			uint _lastTimerDay = lastTime / 86400;
			if (_lastTimerDay>3)
			{
				_lastTimerDay = 3;
			}
			return string.Format(UnitySingleton<DataManager>.Instance.GetString(100151), _lastTimerDay);
		}
	}
    #endregion
    #region 计算聊天 离线时间
	public static string GetLastTime(uint time)
	{
		string lastTimes = string.Empty;
		// The cast applies before %, so time is converted to int first. S holds whole days, H the
		// hour within the day, and M the minute within the hour. Example: 90061 gives S 1 and uses
		// 150247; 3700 gives H 1 and uses 150248; 59 gives M 0, which is raised to 1 for 150249.
		int M = (int)time % 3600 / 60;
		int H=(int)time%86400/3600;
		int S=(int)time/86400;
		if (S>0)
		{
			lastTimes = string.Format(UnitySingleton<DataManager>.Instance.GetString(150247), S);
		}else if (S==0 && H>0)
		{
			lastTimes = string.Format(UnitySingleton<DataManager>.Instance.GetString(150248), H);
		}
		else if(S==0 && H==0 && M>=0)
		{
			if(M==0)M++;
			lastTimes = string.Format(UnitySingleton<DataManager>.Instance.GetString(150249),M);
		}
		return lastTimes;
	}
    #endregion

    #region 获取PK状态

    /// <summary>
	/// 获取PK状态
	/// </summary>
	/// <param name="state"></param>
	/// <returns></returns>
	public string GetPKIcon(EPKState state)
	{
		// The idle state and any unlisted state give an empty icon name.
		string icon=string.Empty;

		switch (state)
		{
			case EPKState.PKSTATE_IDLE:
                icon = string.Empty;
				break;
			case EPKState.PKSTATE_FAMILY:
				icon = "gonghui_zhuantai";
				break;
			case EPKState.PKSTATE_FREE:
				icon = "ziyou_zhuantai";
				break;
			case EPKState.PKSTATE_EVIL:
				icon = "shane_zhuantai";
				break;
		}
		return icon;
	}
    /// <summary>
    /// Differs from GetPKIcon only for the idle state, which gets its own sprite. Every other state
    /// is passed to GetPKIcon.
    /// </summary>
    public string _GetPKIcon(EPKState state)
    {
        string icon = string.Empty;
        switch (state)
        {
            case EPKState.PKSTATE_IDLE:
                icon = "heping_zhuantai";
                break;
            default:
                icon = GetPKIcon(state);
                break;
        }
        return icon;
    }
    #endregion

    #region 根据传入的星级 返回是哪个评价S-D
    /// <summary>
	/// 根据传入的星级 返回是哪个评价S-D
	/// </summary>
	/// <param name="lvl"></param>
	/// <returns></returns>
	public string GetRoomScoreIcon(int lvl)
	{
		// The int is cast straight to EScore, so a value with no matching member gives an empty
		// string.
		return GetScoreIcon((EScore)lvl);
	}

	/// <summary>
	/// 根据传入的评价 返回是哪个评价S-D
	/// </summary>
	/// <param name="score"></param>
	/// <returns></returns>
	public static string GetScoreIcon(EScore score)
	{
		switch (score)
		{
			case EScore.D:
				return "jiesuan_d";
			case EScore.C:
				return "jiesuan_c";
			case EScore.B:
				return "jiesuan_b";
			case EScore.A:
				return "jiesuan_a";
			case EScore.S:
				return "jiesuan_s";
		}
		return string.Empty;
	}
    #endregion

    #region 设置长字符串
	/// <summary>
	/// Truncates str to about len display units. Characters from U+0391 to U+FFE5 count 1,
	/// characters up to U+00FF count half, and others count nothing. Each half-width character also
	/// raises the cut length by 0.5, because Substring counts characters, not units. Example: len 4
	/// with "abcdefghij" stops after 8 characters with _len 8, giving "abcdefgh...". "ab" plus
	/// three CJK characters reach 4 units with _len 5, which equals the length, so that string is
	/// returned whole.
	/// </summary>
	public static string SetLongString(int len, string str)
	{
		float length = 0;
		float _len = len;
		foreach (char ch in str.ToCharArray())
		{
			if (ch >= '\u0391' && ch <= '\uFFE5')
			{
				length += 1;
			}
			else if (ch >= '\u0000' && ch <= '\u00FF')
			{
				length += 0.5f;
				_len += 0.5f;
			}
			if (length >= len)
			{
				break;
			}
		}
		len = (int)_len;
		if (str.Length <= len)
		{
			return str;
		}
		else
		{
			return str.Substring(0, len) + "...";
		}
	}
    #endregion

    #region 显示倒计时

    //返回时分秒LabTimer
    public string SetLastTimeShow(int lastTime)
    {
        // Mode 3 always shows the hour field.
        return SetLastTimeShow(lastTime, 3);
    }

    public string SetLastTimeShow(int lastTime,int flag)
    {
        // Negative times are clamped to zero, so the countdown shows zeros.
        if(lastTime < 0)
        {
            lastTime = 0;
        }
        // Example: 3725 gives h 1, m 2, s 5, shown as "01:02:05". With flag 2 and 125 seconds, h
        // is 0 and the result is "02:05". Hours are not wrapped into days, so 90000 shows
        // "25:00:00".
        int h = lastTime / 3600;
        int m = (lastTime-3600 * h) / 60;
        int s = lastTime - h * 3600 - m * 60;
        if (h <= 0 && flag == 2)
        {
            return string.Format("{0:00}:{1:00}", m, s);
        }
        else
        {
            return string.Format("{0:00}:{1:00}:{2:00}", h, m, s);
        }
    }
    #endregion
    #region 显示时间

	/// <summary>
	/// 时间异步显示
	/// </summary>
	/// <param name="lastTime">原始毫秒数</param>
	/// <param name="flag">异步类型1-2</param>
	/// <returns></returns>
	public string SetMsTimeShow(ulong lastTime, int flag)
	{
		// Splits milliseconds into whole seconds and the remainder; flag 2 keeps only hundredths.
		// Example: 12345 gives "12:345", or "12:34" with flag 2. {0:00} sets a minimum of two
		// digits, never a maximum.
		ulong _hour = lastTime / 1000;
		ulong _msec = lastTime % 1000;
		if (flag == 2)						//异步2
		{
			_msec = _msec / 10;
		}
		return string.Format("{0:00}:{1:00}", _hour, _msec);
	}
	#endregion
    #region 显示天时分 1天12小时30分 或者1天12小时 或者12小时30分 或者30分
    public string SetDayTimeShow(long time,int type)
    {
        string showTime = string.Empty;
        // The casts apply before the arithmetic, so time is truncated to int first. Example: 90061
        // gives D 1, H 1, M 1. Type 1 appends minutes; any other type shows only days and hours.
        int D = (int)time / 86400;//天
        int H = (int)time % 86400 / 3600;//小时
        int M = (int)time % 3600 / 60;//分

		// Anything under an hour returns the single string 150218 instead of a count of minutes.
		if (time < 3600)
		{
			return UnitySingleton<DataManager>.Instance.GetString(150218);
		}

        if (D > 0)
            showTime = D + UnitySingleton<DataManager>.Instance.GetString(150211);
        if (H > 0)
            showTime = showTime + H + UnitySingleton<DataManager>.Instance.GetString(150125);
        if (type == 1 && M > 0)
            showTime = showTime + M + UnitySingleton<DataManager>.Instance.GetString(150124);
        return showTime;
    }
    #endregion
    #region 返回小时显示
	/// <summary>
	/// 1小时30分文字
	/// </summary>
	/// <param name="time"></param>
	/// <returns></returns>
	public string SetHourTimeShow(long time)
	{
		// Hours are shown only when non-zero. Minutes are shown when non-zero or when there are no
		// hours. Examples: 5400 gives hours 1 and minutes 30; 3600 gives only hours 1; 59 gives
		// minutes 0.
		string showTime = string.Empty;
		int H = (int)time / 3600;//小时
		int M = (int)time % 3600 / 60;//分
		if (H > 0)
			showTime = showTime + H + UnitySingleton<DataManager>.Instance.GetString(150125);
		if (M > 0 || H == 0)
			showTime = showTime + M + UnitySingleton<DataManager>.Instance.GetString(150124);
		return showTime;
	}
    #endregion
    #region 数字1-10装换成汉字
    /// <summary>
	/// 把用数字1-10转换为汉字
	/// </summary>
	/// <param name="num"></param>
	/// <returns></returns>
	public string NumToChinese(int num)
    {
        // Only 1 to 10 have strings; any other number returns empty.
        switch (num)
        {
            case 1:
                return UnitySingleton<DataManager>.Instance.GetString(531290);
            case 2:
                return UnitySingleton<DataManager>.Instance.GetString(531291);
            case 3:
                return UnitySingleton<DataManager>.Instance.GetString(531292);
            case 4:
                return UnitySingleton<DataManager>.Instance.GetString(531293);
            case 5:
                return UnitySingleton<DataManager>.Instance.GetString(531294);
            case 6:
                return UnitySingleton<DataManager>.Instance.GetString(531295);
            case 7:
                return UnitySingleton<DataManager>.Instance.GetString(531296);
            case 8:
                return UnitySingleton<DataManager>.Instance.GetString(531297);
            case 9:
                return UnitySingleton<DataManager>.Instance.GetString(531298);
			case 10:
				return UnitySingleton<DataManager>.Instance.GetString(531299);
            default:
                return string.Empty;
        }
    }
    #endregion
    #region 拍卖时间
	/// <summary>
	/// 拍卖时间
	/// </summary>
	/// <param name="lastTime"></param>
	/// <returns></returns>
	public static string GetAuctionTimeShow(int lastTime)
	{
		// Shows whole hours from one hour up and whole minutes from one minute up. Anything under
		// 60 seconds uses string 150549. Values truncate, so 7199 shows 1 hour.
		if (lastTime >= 60 * 60)
		{
			int H = lastTime / 3600;
			return H.ToString() + UnitySingleton<DataManager>.Instance.GetString(150125);
		}
		else if(lastTime >= 60)
		{
			return (lastTime / 60).ToString() + UnitySingleton<DataManager>.Instance.GetString(150124);
		}
		return UnitySingleton<DataManager>.Instance.GetString(150549);
	}
    #endregion
    #region 时装时间
	/// <summary>
	/// 时装时间
	/// </summary>
	/// <param name="lastTime"></param>
	/// <returns></returns>
	public static string GetFashionTimeShow(int lastTime)
	{
		// Picks the largest whole unit. Examples: 90000 gives 1 day, 5400 gives 1 hour, and 59
		// gives 59 seconds.
		if (lastTime >= 86400)	//一天
		{
			int _day = lastTime / 86400;
			return _day.ToString() + UnitySingleton<DataManager>.Instance.GetString(150211);
		}
		else if(lastTime >= 3600)//24小时以内
		{
			int _hour = lastTime / 3600;
			return _hour.ToString() + UnitySingleton<DataManager>.Instance.GetString(150125);
		}
		else if(lastTime >= 60)//1小时以内
		{
			return (lastTime / 60).ToString() + UnitySingleton<DataManager>.Instance.GetString(150124);
		}
		return lastTime.ToString() + UnitySingleton<DataManager>.Instance.GetString(150106);
	}
    #endregion
    #region 特权时间
	/// <summary>
	/// 特权时间
	/// </summary>
	/// <param name="lastTime"></param>
	/// <returns></returns>
	public static string GetSpecialTimeShow(int lastTime)
	{
		// Whole days from 86400 up. Shorter times use the full hours-minutes-seconds format of
		// GetTimeShowAll.
		if (lastTime >= 86400)	//一天
		{
			return (lastTime / 86400).ToString() + UnitySingleton<DataManager>.Instance.GetString(150211);
		}
		else
		{
			return GetTimeShowAll(lastTime);
		}
	}
    #endregion

    #region 时间的异步线显示  时分秒
	/// <summary>
	/// 时分秒显示
	/// </summary>
	/// <param name="time">秒数</param>
	/// <returns></returns>
	public static string GetTimeShow(int time)
    {
        String tim = String.Empty;
		// Non-positive times show 0 seconds. Hours and minutes appear only when non-zero, but
		// seconds always appear, so 3605 gives hours 1 then seconds 5 with no minute part.
		if (time <= 0)
		{
			time = 0;
		}
		int H = time / 3600;//小时
        int M = time % 3600 / 60;//分
        int S = time % 60;//秒
		if (H > 0)
		{
			tim = H + UnitySingleton<DataManager>.Instance.GetString(150125);
		}
        if (M > 0)
        {
            tim = tim + M + UnitySingleton<DataManager>.Instance.GetString(150124);
        }
		tim = tim + S + UnitySingleton<DataManager>.Instance.GetString(150106);
		return tim;
	}

    public static string GetTimeShowAll(int time)
    {
	    String tim = String.Empty;
		if (time < 0)
        {
            time = 0;
		}
		int H = time / 3600;//小时
		int M = time % 3600 / 60;//分
		int S = time % 60;//秒
        // Format 500016 always receives all three numbers. Hours are not split into days, so 90000
        // seconds shows 25 hours.
        tim = string.Format(UnitySingleton<DataManager>.Instance.GetString(500016), H, M, S);
        return tim;
    }
    #endregion

    #region 时间转换
    public static string TimeToString(int time)
    {
        String tim = String.Empty;
        if(time < 0)
        {
            time = 0;
            return string.Format(UnitySingleton<DataManager>.Instance.GetString(510103), 0);
        }
        // Shows only the two largest units. Examples: 90061 uses 510100 with 1 day and 1 hour;
        // 3725 uses 510101 with 1 and 2; 65 uses 510102 with 1 and 5. Zero falls through to 510103
        // with 0, the same as a negative input.
        int D = time / 86400;//天
        int H = (time % 86400) / 3600;//小时
        int M = (time % 3600) / 60;//分
        int S = time % 60;//秒

        if (D > 0)
        {
            return string.Format(UnitySingleton<DataManager>.Instance.GetString(510100), D, H);
        }
        if (H > 0)
        {
            return string.Format(UnitySingleton<DataManager>.Instance.GetString(510101), H, M);
        }
        if (M > 0)
        {
            return string.Format(UnitySingleton<DataManager>.Instance.GetString(510102), M, S);
        }
        if (S > 0)
        {
            return string.Format(UnitySingleton<DataManager>.Instance.GetString(510103), S);
        }
        return string.Format(UnitySingleton<DataManager>.Instance.GetString(510103), 0);
    }
    //1830 => 0天0时30分50秒 => 30分50秒
    public static string TimeToStringNew(int time)
    {
        string tim = String.Empty;

        // Negative and zero times both give an empty string.
        if (time < 0)
        {
            time = 0;
            return string.Empty;
        }
        // Whole days are dropped by the % 86400, so 90061 shows as hours 1, minutes 1, seconds 1
        // with no day part.
        int H = (time % 86400) / 3600;//小时
        int M = (time % 3600) / 60;//分
        int S = time % 60;//秒

        if (H > 0)
        {
            return string.Format(UnitySingleton<DataManager>.Instance.GetString(510629), H, M, S);
        }
        if (M > 0 || S > 0)
        {
            return string.Format(UnitySingleton<DataManager>.Instance.GetString(510630), M, S);
        }
        return string.Empty;
    }
    #endregion

    #region 返回进度条
	/// <summary>
	/// 返回进度条
	/// </summary>
	/// <param name="info"></param>
	/// <param name="isTips"></param>
	/// <returns></returns>
	public int BInTime(ActiveInfo info, int isTips)
	{
		int nState = 0;
		return nState;
	}

	/// <summary>
	/// 判断Times属性是否在时间段内
	/// </summary>
	/// <param name="info"></param>
	/// <param name="LastTime"></param>
	/// <returns></returns>
	public int BInTime(Times info, int LastTime)
	{
		int State = 0;						//返回类型
		System.DateTime _dt = GetServerUTCTime();//取得当前时间
		return State;
    }

    public string GetTimeByBaseTime(long lastTime,int baseTime)
    {
        string strTime=string.Empty;
        // The ratio is rounded with Mathf.RoundToInt, which rounds halves to the even neighbour.
        // So 5400 over 3600 is 1.5 and shows 2, and 9000 over 3600 is 2.5 and also shows 2. A
        // baseTime other than a day, an hour or a minute returns empty.
        int iTime=Mathf.RoundToInt(1f*lastTime/baseTime);
        switch (baseTime)
        {
            case 3600*24:
            strTime=iTime.ToString()+UnitySingleton<DataManager>.Instance.GetString(150211);
            break;
            case 3600:
            strTime=iTime.ToString()+UnitySingleton<DataManager>.Instance.GetString(150125);
            break;
            case 60:
            strTime=iTime.ToString()+UnitySingleton<DataManager>.Instance.GetString(150124);
            break;
        }
        
        return strTime;
    }
    #endregion

    #region 根据int数值返回图集的资源名
	/// <summary>
	/// 根据int数值返回图集的资源名
	/// </summary>
	/// <param name="num"></param>
	/// <returns></returns>
	public string GetNumToString(int num)
    {
        // Digit sprites are numbered from Icon_0120. Examples: 5 gives "Icon_0125", and 10 maps to
        // "Icon_0120". 0 has its own sprite, "Icon_0133".
        if (num == 0)
        {
            return "Icon_0133";
        }
        if(num == 10)
        {
            num = 0;
        }
        int _id=num+120;
        return "Icon_0"+_id.ToString();
    }
    #endregion

    #region 返回给定时间是几天(小时)
    /// <summary>
    /// 返回给定时间是几天
    /// </summary>
    /// <param name="LastTime"></param>
    /// <returns></returns>
    public float GetTimeToDay(long LastTime)
    {
        // Float division by 86400 seconds, so 43200 gives 0.5.
        return 1.0f * LastTime / (24.0f * 60.0f * 60.0f);
    }

    /// <summary>
    /// 返回给定时间是几小时
    /// </summary>
    /// <param name="LastTime"></param>
    /// <returns></returns>
    public float GetTimeToHour(long LastTime)
    {
        return 1.0f * LastTime / (60.0f * 60.0f);
    }
    #endregion

    #region 返回文字概率A
	public string ShowRate(float nBaseOdds)
	{
		// nBaseOdds is divided by 100 before banding, so 4500 becomes 45 and uses 110025. The
		// bands below 30, 30 to 60, 60 to 80, and 80 up map to 110024 through 110027.
		float _nBaseOdds = nBaseOdds / 100.0f;
		string StrOdds = string.Empty;
		if (_nBaseOdds<30)
		{
			StrOdds = UnitySingleton<DataManager>.Instance.GetString(110024);
		}
		else if (_nBaseOdds < 60)
		{
			StrOdds = UnitySingleton<DataManager>.Instance.GetString(110025);
		}
		else if (_nBaseOdds < 80)
		{
			StrOdds = UnitySingleton<DataManager>.Instance.GetString(110026);
		}
		else
		{
			StrOdds = UnitySingleton<DataManager>.Instance.GetString(110027);
		}
		return StrOdds;
	}
    #endregion

    #region 返回星座图片的字符串
    /// <summary>
    ///  返回星座图片的字符串
    /// </summary>
    /// <param name="npic"></param>
    /// <returns></returns>
    public string GetConstellationPic(byte npic)
    {
        string str = string.Empty;
        // A byte is never negative, so only the upper bound matters. Values 0 to 11 give "xz00" to
        // "xz11"; higher values give empty.
        if (npic >= 0 && npic <= 11)
        {
            str = "xz" + IntToString(npic, 2);
        }
        return str;
    }
    #endregion

    #region 随机头像
	/// <summary>
	/// 随机头像
	/// </summary>
	/// <param name="sex">1男 其他女</param>
	/// <returns></returns>
	public static byte RandomHead(int sex)
    {
        // Random.Range with ints excludes its maximum, so male heads are 0 to 2 and the rest are
        // 100 to 102.
        if (sex == 1)
        {
            return (byte)UnityEngine.Random.Range(0, 3);
        }
        else
        {
            return (byte)UnityEngine.Random.Range(100, 103);
        }
    }
    #region 获得职业图片
    public static string GetHeadIcon(byte Occ, int OccStagelimit)
    {
        // The stage is shown one-based after a literal "0", so stage 0 gives "war_m_head01". Other
        // occupations log an error and return empty.
        switch ((EOCCUPATION)Occ)
        {
            case EOCCUPATION.OC_BERSERKER:
                return "war_m_head0" + (OccStagelimit + 1);
            case EOCCUPATION.OC_ASSASSIN:
                return "arc_f_head0" + (OccStagelimit + 1);
            case EOCCUPATION.OC_MAGE:
                return "mag_m_head0" + (OccStagelimit + 1);
            default:
                if (LOG.LogError) Debug.LogError("Not found this head icon. Occ：" + Occ);                
                break;
        }
        return string.Empty;
    }

    [System.Obsolete("使用新版，需要传入转职参数：GetHeadIcon(byte Occ, int OccStagelimit)")]
    public static string GetHeadIcon(byte Occ, byte sex, byte nhead)
    {
        // sex and nhead are ignored, and the stage is taken as 0.
        return GetHeadIcon(Occ, 0);
    }
    #endregion
    #endregion

    #region 模型缩放
	/// <summary>
	/// 模型缩放
	/// </summary>
	/// <param name="stature"></param>
	/// <returns></returns>
	public Vector3 GetStature(byte stature)
    {
        // stature / 200 is clamped to 0..1 by SmoothStep and eased between 0.9 and 1.1. So 100
        // gives 1.0, and 200 or above gives 1.1.
        float hs = Mathf.SmoothStep(0.9f, 1.1f, stature / 200.0f);
        return new Vector3(hs, hs, hs);
    }
    #endregion

    #region 取得对应资源
    /// <summary>
    /// 返回阵营的资源名
    /// </summary>
    /// <param name="m_btCamp"></param>
    /// <returns></returns>
    public string GetCampIcon(byte m_btCamp)
    {
        // Camp 1 gives "Icon_0017". Camp 0 has no icon.
        if (m_btCamp > 0)
        {
            return "Icon_00" + (16 + m_btCamp);
        }
        return string.Empty;
    }
    #endregion

    #region 判断Times属性是否在[选定时间的是据此19:30 到 EndTime时间 内]
    /// <summary>
    /// 判断Times属性是否在[选定时间的是据此19:30 到 EndTime时间 内]
    /// </summary>
    /// <param name="info"></param>
    /// <param name="LastTime"></param>
    /// <returns></returns>
    public static int BInTime(BattleTimes info, int LastTime)
    {
        // Scans only the entries whose level band contains the main player. Year, month, weekday
        // (DayOfWeek, with Sunday as 0) and day must match server time unless set to -1. Hour -1
        // means always open and returns 2. Result 1 means within the 30 minutes before start; 2
        // means running, which also stops the scan. A 1 set by one entry is never reset by later
        // entries.
        int State = 0;//返回类型
        System.DateTime _dt = GetServerUTCTime();//取得当前时间
        for (int i = 0; i < info.timeinfo.Count; ++i)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= info.timeinfo[i].NeedLevelDown && UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel <= info.timeinfo[i].NeedLevelUp)//只有在范围内的才能进入
            {
                if (info.timeinfo[i].Year == -1 || info.timeinfo[i].Year == _dt.Year)//年==-1 || 年==当前时间年
                {
                    if (info.timeinfo[i].Month == -1 || info.timeinfo[i].Month == _dt.Month)//月==-1 || 月==当前月
                    {
                        if (info.timeinfo[i].Week == -1 || info.timeinfo[i].Week == (int)_dt.DayOfWeek)//周==-1 || 周==当前周
                        {
                            if (info.timeinfo[i].Day == -1 || info.timeinfo[i].Day == _dt.Day)//天==-1 || 天==当前天
                            {
                                if (info.timeinfo[i].Hour == -1)
                                {
                                    State = 2; break;
                                }//小时==-1
                                else if (info.timeinfo[i].Hour - 1 <= _dt.Hour)//配置表里的[小时 -1]<=当前小时
                                {
                                    // In the hour before the start hour, dhour is -1, so the
                                    // offset runs negative there. Example with Hour 19, Min 30,
                                    // LastTime 3600: at 19:10 the offset 10 lies in 0..30, giving
                                    // 1; at 19:45 it lies in 30..90, giving 2; at 18:50 it is -10
                                    // and neither range matches. At exactly 19:30 both tests pass,
                                    // and 2 wins.
                                    int dhour = _dt.Hour - info.timeinfo[i].Hour;//_dt.Hour取得[当前时间]小时属性 dhour时差
                                    if (_dt.Minute + 60 * dhour >= info.timeinfo[i].Min - 30 && _dt.Minute + 60 * dhour <= info.timeinfo[i].Min) { State = 1; }//即将开始
                                    if (_dt.Minute + 60 * dhour >= info.timeinfo[i].Min && _dt.Minute + 60 * dhour <= info.timeinfo[i].Min + LastTime / 60) { State = 2; break; }//开始
                                }
                            }
                        }
                    }
                }
            }
        }
        return State;
    }
    #endregion

    #region 取得任务类型的字符串

	/// <summary>
	/// 取得任务类型的字符串
	/// </summary>
	/// <param name="type"></param>
	/// <param name="Lv"></param>
	/// <param name="Name"></param>
	/// <returns></returns>
	public string GetQuestTypeStr(EQuestType type, int Lv, string Name)
    {
        // Each quest type picks a prefix string, then appends the name and NGUI's [-] tag, which
        // ends a colour. Main and branch quests also insert a level: the main player's level when
        // Lv is 0 or less, otherwise Lv formatted through SupremeLvDaiLv. Unlisted types use
        // 150033.
        string rSt = string.Empty;
        if (type == EQuestType.QUESTTYPE_BOUNTY)
        {
			rSt =UnitySingleton<DataManager>.Instance.GetString(150584);
            rSt = rSt + Name + "[-]";
        }
		else if(type==EQuestType.QUESTTYPE_FAMILY || type==EQuestType.QUESTTYPE_FAMILYTTable)
		{
			rSt =UnitySingleton<DataManager>.Instance.GetString(150585);
			rSt=rSt + Name +"[-]";
		}
        else if (type == EQuestType.QUESTTYPE_MAIN)
        {
			rSt =UnitySingleton<DataManager>.Instance.GetString(150031);
			string reLv = Lv <= 0 ? string.Format(UnitySingleton<DataManager>.Instance.GetString(190830), UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel) : string.Format(UnitySingleton<DataManager>.Instance.GetString(190830), SupremeLvDaiLv((uint)Lv));
			rSt = rSt + reLv + Name + "[-]";
        }
        else if (type == EQuestType.QUESTTYPE_BRANCH)
        {
			rSt =UnitySingleton<DataManager>.Instance.GetString(150032);
			string reLv = Lv <= 0 ? string.Format(UnitySingleton<DataManager>.Instance.GetString(190830), UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel) : string.Format(UnitySingleton<DataManager>.Instance.GetString(190830), SupremeLvDaiLv((uint)Lv));
			rSt = rSt + reLv + Name + "[-]";
        }
        else if (type == EQuestType.QUESTTYPE_CARRIAGE)
        {
			rSt =UnitySingleton<DataManager>.Instance.GetString(150404);
			rSt= rSt + Name + "[-]";
        }else if(type==EQuestType.QUESTTYPE_JOB)
        {
            rSt =UnitySingleton<DataManager>.Instance.GetString(530823);
            rSt = rSt + Name + "[-]";
        }
        else
        {
            rSt = UnitySingleton<DataManager>.Instance.GetString(150033);
            rSt = rSt + Name + "[-]";
        }
        return rSt;
    }
    #endregion

    #region  取任务状态的字符串
	/// <summary>
	/// 取任务状态的字符串
	/// </summary>
	/// <param name="state"></param>
	/// <returns></returns>
	public string GetQuestStateStr(EQuestState state)
    {
        // Any state other than the three listed gives empty.
        string rSt = string.Empty;
        switch (state)
        {
            case EQuestState.QUEST_STATE_CANDILIVER:
				rSt = UnitySingleton<DataManager>.Instance.GetString(110001);
                break;
            case EQuestState.QUEST_STATE_DOING:
				rSt = UnitySingleton<DataManager>.Instance.GetString(110004);
                break;
            case EQuestState.QUEST_STATE_NONE:            
				rSt = UnitySingleton<DataManager>.Instance.GetString(110315);
                break;
        }
        return rSt;
    }
    #endregion

	public static void SetLabPivot(UILabel lab, int showType)
	{
		// 1 is centred at the origin. 2 to 4 are the top row (top-left, top, top-right) placed 40
		// up; 5 and 6 are the left and right sides; 7 to 9 are the bottom row placed 40 down. Side
		// pivots sit 160 left or right. Unknown values behave like 1.
		switch (showType)
		{
			case 1:
				lab.pivot = UIWidget.Pivot.Center;
				lab.transform.localPosition = Vector3.zero;
				break;
			case 2:
				lab.pivot = UIWidget.Pivot.TopLeft;
				lab.transform.localPosition = new Vector3(-160, +40, 0);
				break;
			case 3:
				lab.pivot = UIWidget.Pivot.Top;
				lab.transform.localPosition = new Vector3(0, 40, 0);
				break;
			case 4:
				lab.pivot = UIWidget.Pivot.TopRight;
				lab.transform.localPosition = new Vector3(+160, +40, 0);
				break;

			case 5:
				lab.pivot = UIWidget.Pivot.Left;
				lab.transform.localPosition = new Vector3(-160, 0, 0);
				break;
			case 6:
				lab.pivot = UIWidget.Pivot.Right;
				lab.transform.localPosition = new Vector3(+160, 0, 0);
				break;

			case 7:
				lab.pivot = UIWidget.Pivot.BottomLeft;
				lab.transform.localPosition = new Vector3(-160, -40, 0);
				break;
			case 8:
				lab.pivot = UIWidget.Pivot.Bottom;
				lab.transform.localPosition = new Vector3(0, -40, 0);
				break;
			case 9:
				lab.pivot = UIWidget.Pivot.BottomRight;
				lab.transform.localPosition = new Vector3(+160, -40, 0);
				break;
			default:
				lab.pivot = UIWidget.Pivot.Center;
				lab.transform.localPosition = Vector3.zero;
				break;
		}
	}

    #region 区分专业加密 和 职业加密

	/// <summary>
	/// Encrypts the UTF-8 bytes with DES and returns Base64. The key comes from a fixed text
	/// constant and the IV from the byte array. Any exception returns the plain input, so the
	/// result's form alone does not show whether encryption happened.
	/// </summary>
	public static string EncryptDES(string encryptString)
    {
        byte[] Keys = { 0x31, 0x42, 0x53, 0x64, 0x75, 0x86, 0x97, 0xA8 };
        string pToEncrypt = "PLACEHLD";

        try
        {
            byte[] key = System.Text.Encoding.UTF8.GetBytes(pToEncrypt.Substring(0, 8));
            byte[] iv = Keys;
            byte[] inputByteArray = System.Text.Encoding.UTF8.GetBytes(encryptString);
            DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(key, iv), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            cStream.FlushFinalBlock();

            return Convert.ToBase64String(mStream.ToArray());
        }
        catch
        {
            return encryptString;
        }
    }

	/// <summary>
	/// Inverse of the string EncryptDES: Base64-decode, DES-decrypt with the same IV bytes, then
	/// UTF-8-decode. Malformed Base64 or bad padding throws inside the try, and decryptString is
	/// returned unchanged.
	/// </summary>
	public static string DecryptDES(string decryptString)
	{
        byte[] Keys = { 0x31, 0x42, 0x53, 0x64, 0x75, 0x86, 0x97, 0xA8 };
        string sKey = "PLACEHLD";

        try
        {
            byte[] key = System.Text.Encoding.UTF8.GetBytes(sKey);
            byte[] iv = Keys;
            byte[] inputByteArray = Convert.FromBase64String(decryptString);
            DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateDecryptor(key, iv), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            cStream.FlushFinalBlock();

            return System.Text.Encoding.UTF8.GetString(mStream.ToArray());
        }
        catch
        {
            return decryptString;
        }
	}
    #endregion

    #region 取对象内的值
    /// <summary>
    /// Bits are numbered from the most significant, so start 0 is the top bit. Example: x
    /// 0b10110100 with start 2 and length 3 shifts right by 8 - 2 - 3 = 3 to 0b10110, then masks
    /// with 7, giving 0b110 = 6. Out-of-range arguments log an error and return 0.
    /// </summary>
    public byte GetByteByBit(byte x, int start, int length)
    {
        if (start < 0 || length < 0 || start + length > 8)
        {
            if(LOG.LogError)Debug.LogError("GetByte error.");
            return 0;
        }
        // m becomes a mask of length low bits, 2^length - 1.
        byte m = 1;
        switch (length)
        {
            case 1: m = 1; break;
            case 2: m = 3; break;
            case 3: m = 7; break;
            case 4: m = 15; break;
            case 5: m = 31; break;
            case 6: m = 63; break;
            case 7: m = 127; break;
            case 8: m = 255; break;
            default:
                if (LOG.LogError) Debug.LogError("GetByte error.");
                break;
        }
        return (Byte)(m & (x >> 8 - start - length));
    }
    /// <summary>
    /// 设置对象内的值
    /// </summary>
    /// <param name="x"></param>
    /// <param name="val"></param>
    /// <param name="start"></param>
    /// <param name="length"></param>
    /// <returns></returns>
    public byte SetByteByBit(byte x, byte val, int start, int length)
    {
        // Clears the field at the same position GetByteByBit reads, then ORs in val shifted there.
        // Example: x 0, val 5, start 2, length 3 gives 5 << 3 = 40, and GetByteByBit(40, 2, 3)
        // returns 5.
        if (start < 0 || length < 0 || start + length > 8 || val > 255)
        {
            if (LOG.LogError)Debug.LogError("GetByte error.");
            return 0;
        }
        byte m = 1;
        switch (length)
        {
            case 1: m = 1; break;
            case 2: m = 3; break;
            case 3: m = 7; break;
            case 4: m = 15; break;
            case 5: m = 31; break;
            case 6: m = 63; break;
            case 7: m = 127; break;
            case 8: m = 255; break;
            default:
                if (LOG.LogError) Debug.LogError("GetByte error.");
                break;
        }
        return (byte)(((Byte)(~(m << 8 - start - length)) & x) | (Byte)(val << 8 - start - length));
    }
    #endregion

    #region 计算夹角
    /// <summary>
    /// Angle of (x, z) from +x, in radians from 0 to 2π. Vector3.Angle gives only 0 to 180 degrees,
    /// so when z is below zero by more than DOUBLE_DELTA the result is 360 minus that angle.
    /// Examples: (1, 1) gives π/4, and (0, -1) gives 270 degrees, which is 3π/2.
    /// </summary>
    public static float GetRadian(float x, float z)
    {
        if ((GreaterThan(0.0, x) && GreaterThan(0.0, z)) 
            || (GreaterThan(x, 0.0) && GreaterThan(0.0, z)) 
            || (GreaterThan(0.0, z) && EqualDouble(x, 0.0)))
        {
            return ((360.0f - Vector3.Angle(new Vector3(x, 0, z), Vector3.right)) * Mathf.PI / 180.0f);
        }
        else
        {
            return (Vector3.Angle(new Vector3(x, 0, z), Vector3.right) * Mathf.PI / 180.0f);
        }  
    }
    #endregion

    #region 数字按千、百万、十亿单位显示
	public static string GetNumShowString(ulong num, byte type = 0)
    {
        #region 小于1000
        // Below 1000 the number is printed as is.
        if (num < 1000)
            return num.ToString();
        #endregion

        #region 大于等于1000并且小于1000000时（千）
        if (num < 1000000)
        {
            // Types 0 and 2 divide as integers, so 1500 shows 1 with string 500001 or 500003. Type
            // 1 divides as float and passes 1.5 to 510622. Any other type matches no branch in its
            // band and falls through to the plain number at the end.
            if (type == 0)
                return string.Format(UnitySingleton<DataManager>.Instance.GetString(500001), (num / 1000));
            else if (type == 1)
                return string.Format(UnitySingleton<DataManager>.Instance.GetString(510622), num / 1000.0f);
            else if (type == 2)
                return string.Format(UnitySingleton<DataManager>.Instance.GetString(500003), (num / 1000));
        }
        #endregion

        #region 大于等于1000000并且小于1000000000时（百万）
        // The same three forms in millions: 2,500,000 gives 2 for types 0 and 2, and 2.5 for type
        // 1.
        if (num >= 1000000 && num < 1000000000)
        {
            if (type == 0)
                return string.Format(UnitySingleton<DataManager>.Instance.GetString(500002), (num / 1000000));
            else if (type == 1)
                return string.Format(UnitySingleton<DataManager>.Instance.GetString(510623), num / 1000000.0f);
            else if (type == 2)
                return string.Format(UnitySingleton<DataManager>.Instance.GetString(500004), (num / 1000000));
        }
        #endregion

        #region 大于等于1000000000时（十亿）
        // The same three forms in billions, the largest unit. There is no cap above it.
        if (num >= 1000000000)
        {
            if (type == 0)
                return string.Format(UnitySingleton<DataManager>.Instance.GetString(1000031), (num / 1000000000));
            else if (type == 1)
                return string.Format(UnitySingleton<DataManager>.Instance.GetString(1000033), num / 1000000000.0f);
            else if (type == 2)
                return string.Format(UnitySingleton<DataManager>.Instance.GetString(1000032), (num / 1000000000));
        }
        #endregion

        return num.ToString();
    }
    #endregion

    #region 取方向
    /// <summary>
    /// Inverse of GetRadian: the angle becomes a yaw of minus its degrees, applied to +x. Example:
    /// π/2 gives Euler(0, -90, 0) * right = (0, 0, 1), whose GetRadian is π/2. Angles above π are
    /// first shifted down by 2π, which gives the same rotation.
    /// </summary>
    public static Vector3 GetDir(float radian)
    {
        if (radian > Math.PI)
            radian = radian - Mathf.PI * 2;
        return Quaternion.Euler(0, -radian * 180 / Mathf.PI, 0) * Vector3.right;
    }

    public static float GetDirRotation(float radian)
    {
        // Yaw in degrees, from 0 to 360, of the direction GetDir returns.
        return Quaternion.LookRotation(GetDir(radian)).eulerAngles.y;
    }

	/// <summary>
	/// The same rotation GetDir applies, returned without the vector.
	/// </summary>
	public static Quaternion GetQuaternion(float radian)
	{
		if (radian > Math.PI)
			radian = radian - Mathf.PI * 2;
		return Quaternion.Euler(0, -radian * 180 / Mathf.PI, 0);
	}
    #endregion

    #region 判断double是否相等
    public static bool EqualDouble(double value1, double value2)
    {
        // Compares after casting the difference to float, with a tolerance of 0.000001.
        return value1 == value2 || Mathf.Abs((float)(value1 - value2)) < DOUBLE_DELTA;
    }

    /// <summary>
    /// 判断value1是否大于value2
    /// </summary>
    /// <param name="value1"></param>
    /// <param name="value2"></param>
    /// <returns></returns>
    public static bool GreaterThan(double value1, double value2)
    {
        // True only when value1 is greater by more than the tolerance; values within it count as
        // equal, not greater.
        return value1 > value2 && !EqualDouble(value1, value2);
    }
    #endregion

    #region 获取Utc时间戳
    /// <summary>
    /// 获取以秒为单位的utc时间戳
    /// </summary>
    /// <returns></returns>
	public static long GetUTCTime()
    {
        // Whole seconds since the Unix epoch from the device's UTC clock, at 10,000,000 ticks per
        // second.
        long retval = 0;
        System.DateTime  st = new System.DateTime(1970, 1, 1, 0, 0, 0);
        TimeSpan ts = System.DateTime.UtcNow - st;
        retval = ts.Ticks / 10000000;
        return retval;
    }

    /// <summary>
    /// The same clock in milliseconds, at 10,000 ticks each; it gives the same result as
    /// GetUTCTimeMillisecond.
    /// </summary>
    public static long GetUTCTimeJava()
    {
        long retval = 0;
        System.DateTime st = new System.DateTime(1970, 1, 1, 0, 0, 0);
        TimeSpan ts = System.DateTime.UtcNow - st;
        retval = ts.Ticks / 10000;
        return retval;
    }

    /// <summary>
    /// 获取以毫秒为单位的utc时间戳
    /// </summary>
    /// <returns></returns>
    public static long GetUTCTimeMillisecond()
    {
        long retval = 0;

        System.DateTime st = new System.DateTime(1970, 1, 1, 0, 0, 0);
        TimeSpan ts = System.DateTime.UtcNow - st;
        retval = ts.Ticks / 10000;

        return retval;
    }

    //简易多次调用
    public static System.DateTime GetServerUTCTime()
    {
        // Global.ServerTime is milliseconds since the Unix epoch. Each millisecond is 10,000 ticks
        // added to the epoch. The result has Unspecified kind.
        System.DateTime startTime = new System.DateTime(1970, 1, 1);
        System.DateTime nowTime = new DateTime((long)Global.ServerTime * 10000 + startTime.Ticks);
        return nowTime;
    }
    //世界时间戳(秒)
	public static long GetSeverUTCWorldTime()
	{
		long lWorldtimes;
		System.DateTime startTime = new System.DateTime(1970,1,1);
		// Converts the server DateTime back to whole seconds. ToUniversalTime is applied to it
		// before the epoch ticks are subtracted.
		System.DateTime enddateTime =GetServerUTCTime();
		TimeSpan ts = new TimeSpan(enddateTime.ToUniversalTime().Ticks - startTime.Ticks);
		lWorldtimes = ts.Ticks / 10000000;
		return lWorldtimes;
	}
    //根据毫秒数转化为时间
    public static System.DateTime GetServerUTCTime(long serverT)
    {
        // The same conversion for a given millisecond count.
        System.DateTime startTime = new System.DateTime(1970, 1, 1);
        System.DateTime NowTime = new System.DateTime(serverT * 10000 + startTime.Ticks);
        return NowTime;
    }
    //根据秒数转化为时间
	public static System.DateTime GetUTCTime(uint scendnum)
	{
		// Takes seconds rather than milliseconds, at 10,000,000 ticks each. The cast to long comes
		// first, so the product does not overflow uint.
		System.DateTime startTime = new System.DateTime(1970, 1, 1);
		System.DateTime NowTime = new System.DateTime((long)scendnum * 1000 * 10000 + startTime.Ticks);
		return NowTime;
	}
    public static string GetUTCTimeCN(uint secondNum)
    {
        System.DateTime startTime = new System.DateTime(1970, 1, 1);
        // Fills string 110402 with year, month and day as plain numbers, without zero padding.
        System.DateTime NowTime = new System.DateTime((long)secondNum * 1000 * 10000 + startTime.Ticks);
        string year = NowTime.Year.ToString();
        string month = NowTime.Month.ToString();
        string day = NowTime.Day.ToString();
        return string.Format(UnitySingleton<DataManager>.Instance.GetString(110402), year, month, day);
    }
    //判断是否在大时间段内
	public static bool InTimeQuantum(int mintime, int maxtime)
    {
        bool bInTime = false;
        System.DateTime NowTime = GetServerUTCTime();
        // True when the server hour is in [mintime, maxtime): mintime is included and maxtime is
        // excluded.
        if (NowTime.Hour >= mintime && NowTime.Hour < maxtime)
        {
            bInTime = true;
        }

        return bInTime;
    }
    #endregion

    #region 获取Icon的字符串格式
    /// <summary>
    /// 获取Icon的字符串格式
    /// </summary>
    /// <param name="iconID"></param>
    /// <returns></returns>
    public static string GetIconString(int iconID)
    {
        // Icon ids are zero-padded to four digits, so 17 gives "Icon_0017".
        return "Icon_" + IntToString(iconID, 4);
    }

    /// <summary>
    /// int按指定的长度转换为string
    /// </summary>
    /// <param name="source"></param>
    /// <param name="length"></param>
    /// <returns></returns>
    public static string IntToString(int source, int length = 2)
    {
        // Builds a custom format of length zeros, which pads to at least length digits and never
        // cuts. Examples: 7 with length 4 gives "0007"; 12345 with length 2 gives "12345".
        string cLength = string.Empty;
        for (int i = 0; i < length; i++)
        {
            cLength += "0";
        }
        return source.ToString(cLength);
    }

    #endregion

	#region 截取字符串中\0之前的部分
	public static string TrimEnd(string s)
	{
		// A string with no NUL is returned unchanged. One that starts with NUL gives an empty
		// string.
		int nIndex = s.IndexOf('\0');
		if (nIndex >= 0)
		{
			return s.Substring(0, nIndex);
		}
		return s;
	}
	#endregion

    #region 至尊几级
    public static uint SupremeLv(uint level, out string IconName)
    {
        IconName = string.Empty;
        // Levels up to 370 pass through with no icon. Above that the count restarts at 1 (371
        // gives 1), and IconName names the supreme sprite.
        if (level <= 370)
        {
            return level;
        }
        uint temp = level - 370;
        IconName = "4zhuan_zhizun";
        return temp;
    }
    public static void ShowSupremeLvIcon(uint level, UILabel lab, UISprite spr, Vector3 noHave, Vector3 yesHave, string PJ = "")
    {
        string IconName = string.Empty;
        uint _Level = SupremeLv(level, out IconName);
        // The PJ prefix is added only when there is no icon. The label is moved to noHave or
        // yesHave depending on whether the icon is shown.
        lab.text = (IconName == string.Empty) ? (PJ + _Level.ToString()) : _Level.ToString();
        lab.transform.localPosition = (IconName == string.Empty) ? noHave : yesHave;
        spr.spriteName = IconName;
    }

    public static void ShowSupremeLvIconPos(uint level, UILabel lab, UISprite spr, string PJ = "")
    {
        string IconName = string.Empty;
        uint _Level = SupremeLv(level, out IconName);
        // Same as ShowSupremeLvIcon, but it leaves the label where it is.
        lab.text = (IconName == string.Empty) ? (PJ + _Level.ToString()) : _Level.ToString();
        spr.spriteName = IconName;
    }

    public static int SupremeLvNum(int level)
    {
        if (level <= 370)
        {
            return level;
        }
        int temp = level - 370;        
        return temp;
    }

    public static int SupremeLvNumIcon(int level, out string IconName)
    {
        IconName = string.Empty;
        if (level <= 370)
        {
            return level;
        }
        int temp = level - 370;
        IconName = "4zhuan_zhizun";
        return temp;
    }
    #endregion

    #region 以下语言需要处理等级问题
    public static string SupremeLvOtherNum(uint level)
    {
        // Levels above 370 are shown through string 530844 with level minus 370. Lower levels are
        // shown as the plain number.
        if (level <= 370)
        {
            return level.ToString();
        }
        uint temp = level - 370;
        return string.Format(UnitySingleton<DataManager>.Instance.GetString(530844), temp);//至尊
    }

    public static string SupremeLvDaiLv(uint level)
    {
        // Lower levels get a "Lv." prefix. Higher ones use the same supreme string as
        // SupremeLvOtherNum.
        if (level <= 370)
        {
            return "Lv." + level.ToString();
        }
        uint temp = level - 370;
        return string.Format(UnitySingleton<DataManager>.Instance.GetString(530844), temp);//至尊
    }
    #endregion

    #region 根据两点的位置和旋转角度求另一个点的旋转后的位置
    /// <summary>
    /// 根据两点的位置和旋转角度求另一个点的旋转后的位置
    /// </summary>
    public static Vector2 RotatePoint(Vector2 center, float angle, Vector2 point)
    {
        Vector2 point2d = Vector2.zero;
        // Rotates point about center by angle degrees. With y pointing up, a positive angle turns
        // clockwise. Example: center at the origin, angle 90, point (1, 0) gives (0, -1).
        float _angle = angle * Mathf.PI / 180.0f;
        float x = (point.x - center.x) * Mathf.Cos(_angle) + (point.y - center.y) * Mathf.Sin(_angle) + center.x;
        float y = -(point.x - center.x) * Mathf.Sin(_angle) + (point.y - center.y) * Mathf.Cos(_angle) + center.y;       
        point2d.x = x;
        point2d.y = y;
        return point2d;
    }

    //以double精度计算
    public static Vector2 RotatePointDouble(Vector2 center, float angle, Vector2 point)
    {
        Vector2 point2d = Vector2.zero;
        // The same formula with double-precision trigonometry. Inputs and outputs are still float.
        double _angle = angle * Math.PI / 180.0f;
        double x = (point.x - center.x) * Math.Cos(_angle) + (point.y - center.y) * Math.Sin(_angle) + center.x;
        double y = -(point.x - center.x) * Math.Sin(_angle) + (point.y - center.y) * Math.Cos(_angle) + center.y;
        point2d.x = (float)x;
        point2d.y = (float)y;
        return point2d;
    }
    #endregion

    #region Vetor3坐标系相等
    public static bool EqualVector3(Vector3 v1, Vector3 v2)
    {
        // Returns true as soon as any component differs by more than 0.05. Returns false only when
        // all three are within 0.05.
        if (Mathf.Abs(v1.x - v2.x) > 0.05f)
        {
            return true;
        }
        if (Mathf.Abs(v1.y - v2.y) > 0.05f)
        {
            return true;
        }
        if (Mathf.Abs(v1.z - v2.z) > 0.05f)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region Quaternion相等
    public static bool EqualQuaternion(Quaternion q1, Quaternion q2)
    {
        // The same component test, over x, y, z and w.
        if (Mathf.Abs(q1.x - q2.x) > 0.05f)
        {
            return true;
        }
        if (Mathf.Abs(q1.y - q2.y) > 0.05f)
        {
            return true;
        }
        if (Mathf.Abs(q1.z - q2.z) > 0.05f)
        {
            return true;
        }
        if (Mathf.Abs(q1.w - q2.w) > 0.05f)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region 获取文件目录

    public static string[] GetDirectorys(string path)
    {
        return GetSubNames(path, 1);
    }

    public static string[] GetFiles(string path)
    {
        return GetSubNames(path, 2);
    }
    //根目录和里层所有文件
    public static string[] GetAllFiles(string path)
    {
        // Every file under path at any depth, or null when path does not exist.
        if (Directory.Exists(path))
        {
            return Directory.GetFiles(path, "*.*", SearchOption.AllDirectories);
        }
        return null;
    }

    //仅根目录，不包括里层的目录和文件
    public static string[] GetAllFilesOnlyTop(string path)
    {
        // There is no existence check here, so Directory.GetFiles throws for a missing path.
        return Directory.GetFiles(path, "*.*", SearchOption.TopDirectoryOnly);
    }

    private static string[] GetSubNames(string path, int type)
    {
        if (path.StartsWith("file://"))
        {
            path = path.Substring(7, path.Length - 7);
        }

        if (!Directory.Exists(path))
        {
            if(LOG.LogError)Debug.LogError("Not found this path: " + path);
            return null;
        }

        if (type == 1)
        {
            return Directory.GetDirectories(path);
        }
        else if (type == 2)
        {
            return Directory.GetFiles(path);
        }
        return null;
    }

    /// <summary>
    /// 不存在就创建
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static string CreateDirectory(string path)
    {
        // Always returns path, whether it already existed, was created, or creation threw and was
        // logged.
        try
        {
            if (Directory.Exists(path))
                return path;
            Directory.CreateDirectory(path);
        }
        catch (Exception e)
        {
            if (LOG.LogError) Debug.LogError(e);
        }
        return path;
    }
    #endregion

    #region 日期比较
    /// <summary>
    /// 晚于为true,等于或早于为false
    /// </summary>
    public static bool CompareDataTime(string time1, string time2)
    {
        // DateTime.Parse throws on unparsable text. Equal times return false.
        return DateTime.Parse(time1) > DateTime.Parse(time2);
    }

    /// <summary>
    /// Returns the index 0, 1 or 2 of the latest time that parses; unparsable ones are left out.
    /// Example: if 0 is earliest and 2 is latest, the result is 2. If all three are equal, it is 1.
    /// When none parses, it is 0.
    /// </summary>
    public static int CompareDataTime(string time0, string time1, string time2)
    {
        DateTime _time0, _time1, _time2;
        bool b0 = DateTime.TryParse(time0, out _time0);
        bool b1 = DateTime.TryParse(time1, out _time1);
        bool b2 = DateTime.TryParse(time2, out _time2);
        if (b0 && b1 && b2)
        {
            if (_time0 > _time1)
            {
                return _time0 > _time2 ? 0 : 2;
            }
            else
            {
                return _time2 > _time1 ? 2 : 1;
            }
        }
        if (b0 && b1)
        {
            return _time0 > _time1 ? 0 : 1;
        }
        if (b0 && b2)
        {
            return _time0 > _time2 ? 0 : 2;
        }
        if (b1 && b2)
        {
            return _time1 > _time2 ? 1 : 2;
        }
        if (b0)
        {
            return 0;
        }
        if (b1)
        {
            return 1;
        }
        if (b2)
        {
            return 2;
        }
        return 0;
    }


    /// <summary>
    /// Returns the index of the greatest string under culture-sensitive string.Compare. Example:
    /// "1.0.2", "1.0.3", "1.0.1" gives 1. The comparison is by text, not by number, so "1.10" sorts
    /// before "1.9".
    /// </summary>
    public static int CompareString(string str0, string str1, string str2)
    {
        int newVersion = 0;
        int c0 = string.Compare(str0, str1);
        int c1 = string.Compare(str0, str2);
        int c2 = string.Compare(str1, str2);
        if (c0 < 0)
        {
            newVersion = c2 < 0 ? 2 : 1;
        }
        else
        {
            newVersion = c1 < 0 ? 2 : 0;
        }
        return newVersion;
    }

    /// <summary>
    /// Returns the index of the largest version. Ties prefer local over downloaded, and downloaded
    /// over server.
    /// </summary>
    public static int Compareint(int localV, int downV, int serverV)
    {
        if (localV >= downV && localV >= serverV)
        {
            return 0;
        }
        if (downV >= localV && downV >= serverV)
        {
            return 1;
        }
        if (serverV >= localV && serverV >= downV)
        {
            return 2;
        }
        return 0;
    }
    #endregion

    #region 数字转换
    public static void GetRangeNum(int num,out int minNum,out int maxNum)
    {
        // Counts the characters of num as text, so for a positive num the range covers all numbers
        // with the same digit count. Example: 345 gives 100 and 999.
        int count = num.ToString().Length;
        minNum = (int)Math.Pow(10, count-1);
        maxNum = (int)Math.Pow(10, count)-1;
    }

    public static void GetCurMonthDay(out int CurMonth,out int LastDay)
    {
        DateTime now = GetServerUTCTime();
        CurMonth = now.Month;
        // Finds the last day of the server's month: the first of the month, plus one month, minus
        // one day. For April this gives 30.
        DateTime dt = new DateTime(now.Year, now.Month, 1);
        DateTime dt1 = dt.AddMonths(1).AddDays(-1);
        LastDay = dt1.Day;
    }
    #endregion

    #region 适应屏幕,返回当前屏幕最适应的分辨率
    public static bool GetNormalScreen(ref int w,ref int h)
	{
        // Known aspect ratios are matched by cross-multiplying, so 1920x1080 matches 16:9 and
        // becomes 1280x720. Other ratios are scaled to width 1600 keeping the ratio, truncated,
        // and return false: 1366x768 becomes 1600x899.
        if (w * 2 == h * 3)
		{
            w = 1080;
            h = 720;
		}else if (w * 3 == h * 4)
		{
			w = 1024;
			h = 768;
        }else if (w * 9 == h * 16)
        {
            w = 1280;
            h = 720;
        }else if (w * 10 == h * 16)
        {
            w = 1280;
            h = 800;
        }
		else
		{
			// 1600f / w is evaluated before w is replaced, so these two lines must stay in this
			// order.
			h = (int)((1600f / w) * h);
			w = 1600;
			return false;
		}
		return true;
	}

	public void GetNormalScreen(EScreenType sType)
	{
		switch(sType)
		{
		case EScreenType.WxH_3x2:
			break;
		case EScreenType.WxH_4x3:
			break;
		case EScreenType.WxH_16x9:
			break;
		case EScreenType.WxH_16x10:
			break;
		}
	}
    #endregion

    #region 禁用符号
    public bool CheckStrSpecial(string str)
    {
        if (string.IsNullOrEmpty(str)) return false;         //非空
        // Splitting on commas gives the forbidden tokens. They include a double quote, two double
        // quotes and a single space, so any space counts too. A comma itself cannot be a token.
        // Returns true when any token is found.
        string strcontents = "*,=,$,;,#,@,+,',-,%,^,&,?,(,),<,>,[,],{,},/,\\,;,:,\",\"\", ";
        string[] arr = strcontents.Split(',');
        string tmp = str;
        for (int i = 0; i < arr.Length; i++)
        {
            if (tmp.Contains(arr[i])) return true;
        }
        return false;
    }
    #endregion

    #region 只允许字母和数字
    /// <summary>
    /// Returns true when it finds a character outside ASCII 0-9, a-z and A-Z. Returns false for
    /// all-alphanumeric text and for null or empty.
    /// </summary>
    public bool CheckStrOnlyHaveNumAndEn(string str)
    {
        if (string.IsNullOrEmpty(str)) return false;         //非空
        char[] letters = str.ToCharArray();
        for (int i = 0; i < letters.Length; i++)
        {
            if (letters[i] >= '0' && letters[i] <= '9')
            {
                continue;
            }
            else if (letters[i] >= 'a' && letters[i] <= 'z')
            {
                continue;
            }
            else if (letters[i] >= 'A' && letters[i] <= 'Z')
            {
                continue;
            }
            else
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region 只允许数字
    /// <summary>
    /// Returns true when it finds a non-digit. Null or empty gives false.
    /// </summary>
    public bool CheckStrOnlyHaveNum(string str)
    {
        if (string.IsNullOrEmpty(str)) return false;         //非空
        char[] letters = str.ToCharArray();
        for (int i = 0; i < letters.Length; i++)
        {
            if (letters[i] >= '0' && letters[i] <= '9')
            {
                continue;
            }
            else
            {
                return true;
            }
        }
        return false;
    }
    #endregion


    #region 显示不合法的敏感字*
    /// <summary>
    /// 显示不合法的敏感字*
    /// </summary>
    /// <param name="str">传入想要修改的word</param>
    /// <param name="newWords">返回替换了关键词的word</param>
    /// <returns>返回是否有关键词</returns>
    public bool CheckWords(string str, out string newWords)
    {
        // Bad words are replaced in list order with asterisks of the same length. A word rewritten
        // by an earlier entry may then no longer contain a later entry. Returns whether any
        // replacement happened.
        bool isCheck = false;
        newWords = str;
        for (int i = 0; i < UnitySingleton<DataManager>.Instance.words.badwords.Count; i++)
        {
            if (newWords.Contains(UnitySingleton<DataManager>.Instance.words.badwords[i]))
            {
                newWords = newWords.Replace(UnitySingleton<DataManager>.Instance.words.badwords[i], GetReplace(UnitySingleton<DataManager>.Instance.words.badwords[i].Length));
                isCheck = true;
            }
        }
        return isCheck;
    }

    /// <summary>
    /// The same test as above without building the masked text; it stops at the first hit.
    /// </summary>
    public bool CheckWords(string str)
    {
        for (int i = 0; i < UnitySingleton<DataManager>.Instance.words.badwords.Count; i++)
        {
            if (str.Contains(UnitySingleton<DataManager>.Instance.words.badwords[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 取得对应长度的*
    /// </summary>
    /// <param name="len"></param>
    /// <returns></returns>
    private string GetReplace(int len)
    {
        StringBuilder sb = new StringBuilder(len);
        for (int i = 0; i < len; ++i)
        {
            sb.Append('*');
        }
        return sb.ToString();
    }

    #endregion

    #region 设置颜色
    public static string SetColor(string str,string color)
    {
        // A colour already in brackets is used as given. ("Hi", "FF0000") and ("Hi", "[FF0000]")
        // both give "[FF0000]Hi[-]".
        if (color.StartsWith("["))
            return color + str + "[-]";
        else
            return "[" + color + "]" + str + "[-]";
    }
    #endregion

    #region 求UILabel的size Vector2
    public static Vector2 GetPosLabel(UILabel label)
    {
        // Sets NGUIText's shared state from the label before measuring. The width returned through
        // ref replaces the measured x.
        NGUIText.finalSize = label.defaultFontSize;
        label.UpdateNGUIText();
        float width = 0.0f;
        Vector2 size = NGUIText.CalculatePrintedSize(label.text, ref width);
        size.x = width;
        return size;
    }
    #endregion

    #region 查找父级组件
    public static  T GetParentComponent<T>(Transform tran)
    {
		// Starts at tran itself and walks up through the parents. Returns default(T) when none of
		// them has the component.
		T go = default(T);
		Transform temp = tran;
		while (temp != null)
		{
			go = temp.gameObject.GetComponent<T>();
			if (go != null)
			{
				return go;
			}
			temp = temp.parent;
		}
		return go;
    }
	#endregion

    #region 固定顶层ui
    public static void SetGameObjectRender(GameObject obj, int offset = 50)
    {
        // Only direct children that have a ParticleSystem get the render-queue component with the
        // given offset. Switching it off and on makes Unity call its OnDisable and OnEnable again,
        // even if it was already enabled.
        UIPanel panel=GetParentComponent<UIPanel>(obj.transform);
        int queue=panel.startingRenderQueue;
		for (int i = 0; i < obj.transform.childCount; i++)
		{
			if (obj.transform.GetChild(i).GetComponent<ParticleSystem>() == null) continue;

			SZUIRenderQueueToWidget set = TryGetComponent<SZUIRenderQueueToWidget>(obj.transform.GetChild(i).gameObject);
			set.renderoffset = offset;
            set.enabled = false;
            set.enabled = true;
		}
    }
    #endregion

    #region 取得物体的路径
    public static string GetPath(Transform tran,bool withoutRoot)
    {
        // Joins names from the root down with "/". withoutRoot drops the first segment. For a root
        // object there is no "/", IndexOf gives -1, and the whole name is kept.
        string reString = tran.name;
		for (; ; )
		{
			if (tran.parent == null)
			{
				break;
			}
			reString = tran.parent.name + "/" + reString;
			tran = tran.parent;
		}
        if (withoutRoot)
        {
            reString = reString.Substring(reString.IndexOf("/") + 1);
        }
        return reString;
    }
    #endregion

	#region utf 32 utf 8


	///////////////////////////////////////////Unicode转换
	public static byte[] UTF8ToUTF32(byte[] utf8)
	{
		// Decodes with no limit on the output length.
		return UTF8ToUTF32(utf8, Int32.MaxValue);
	}

	/// <summary>
	/// Decodes each UTF-8 sequence to a 4-byte code in BitConverter's machine byte order. maxLength
	/// counts output bytes and is checked before each code, so output stops at the first multiple
	/// of 4 at or above it. Any invalid sequence makes the whole result null.
	/// </summary>
	public static byte[] UTF8ToUTF32(byte[] utf8, int maxLength)
	{
		List<byte> list = new List<byte>();
		uint code = 0;
		int i = 0;
		int ret = 0;
		while (i < utf8.Length && list.Count < maxLength)
		{
			code = 0;
			ret = UTF8ToUTF32(utf8, i, out code);
			i += ret;
			if (ret > 0)
			{
				list.AddRange(BitConverter.GetBytes(code));
			}
			else
			{
				return null;
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// Input must be whole 4-byte codes. A length not divisible by 4, or a code that cannot be
	/// encoded, returns null.
	/// </summary>
	public static byte[] UTF32ToUTF8(byte[] utf32)
	{
		if ((utf32.Length % 4) != 0)
		{
			return null;
		}
		List<byte> list = new List<byte>();
		byte[] temp = null;
		uint code = 0;
		for (int i = 0; i < utf32.Length; i += 4)
		{
			temp = null;
			code = BitConverter.ToUInt32(utf32, i);
			temp = UTF32ToUTF8(code);
			if (temp == null)
			{
				return null;
			}
			list.AddRange(temp);
		}
		return list.ToArray();
	}

	/// <summary>
	/// The first threshold above the value sets the byte count, up to six bytes. Trailing bytes are
	/// filled with 6 bits each, last first, then the lead byte is tagged. Example: U+4E2D is below
	/// 0x10000, so it takes 3 bytes: 0xAD, 0xB8, then 0x4 | 0xE0 = 0xE4, giving E4 B8 AD. Values at
	/// or above 0x80000000 return null.
	/// </summary>
	public static byte[] UTF32ToUTF8(uint UTF32)
	{
		uint[] tips = { 0x0080, 0x0800, 0x010000, 0x0200000, 0x04000000, 0x80000000 };
		int n = -1;
		for (int i = 0; i < tips.Length; i++)
		{
			if (UTF32 < tips[i])
			{
				n = i + 1;
				break;
			}
		}
		if (n == -1)
		{
			return null;
		}
		byte[] UTF8 = new byte[n];
		byte[] first = { 0x00, 0xC0, 0xE0, 0xF0, 0xF8, 0xFC };
		for (int i = n - 1; i > 0; i--)
		{
			UTF8[i] = (byte)((UTF32 & 0x3F) | 0x80);
			UTF32 >>= 6;
		}
		UTF8[0] = (byte)(UTF32 | first[n - 1]);
		return UTF8;
	}

	/// <summary>
	/// Decodes one sequence at index. The lead byte sets the length and supplies its payload bits;
	/// each continuation byte must be 0x80 to 0xBF and adds 6 bits. Returns the number of bytes
	/// consumed. A bad lead byte, truncated sequence or bad continuation returns 0 with UTF32 set
	/// to UInt32.MaxValue.
	/// </summary>
	public static int UTF8ToUTF32(byte[] UTF8, int index, out uint UTF32)
	{
		if (index < 0 || index >= UTF8.Length)
		{
			UTF32 = UInt32.MaxValue;
			return 0;
		}
		byte first = UTF8[index];
		if (first < 0x80)
		{
			UTF32 = first;
			return 1;
		}
		if (first < 0xC0 || first > 0xFD)
		{
			UTF32 = UInt32.MaxValue;
			return 0;
		}
		int n = 0;
		if (first < 0xE0)
		{
			UTF32 = (uint)(first & 0x1F);
			n = 2;
		}
		else if (first < 0xF0)
		{
			UTF32 = (uint)(first & 0x0F);
			n = 3;
		}
		else if (first < 0xF8)
		{
			UTF32 = (uint)(first & 0x07);
			n = 4;
		}
		else if (first < 0xFC)
		{
			UTF32 = (uint)(first & 0x03);
			n = 5;
		}
		else
		{
			UTF32 = (uint)(first & 0x01);
			n = 6;
		}
		// A sequence that runs past the end of the array fails rather than reading partial data.
		if (index + n > UTF8.Length)
		{
			UTF32 = UInt32.MaxValue;
			return 0;
		}
		for (int i = 1; i < n; i++)
		{
			first = UTF8[index + i];
			if (first < 0x80 || first > 0xBF)
			{
				UTF32 = UInt32.MaxValue;
				return 0;
			}
			UTF32 = (uint)((UTF32 << 6) + (first & 0x3F));
		}
		return n;
	}

	/// <summary>
	/// count 0 or a bad index gives null; a negative or too-large count means "to the end". A
	/// sequence that would cross count, or a code UTF32ToString cannot represent, makes the whole
	/// result null.
	/// </summary>
	public static string UTF8ToString(byte[] UTF8, int index, int count)
	{
		if (index < 0 || index >= UTF8.Length || count == 0)
		{
			return null;
		}
		if (count < 0 || index + count > UTF8.Length)
		{
			count = UTF8.Length - index;
		}
		StringBuilder sb = new StringBuilder();
		uint code = 0;
		int pos = 0;
		do
		{
			code = 0;
			int ret = UTF8ToUTF32(UTF8, index, out code);
			if (ret == 0 || pos + ret > count)
			{
				return null;
			}
			string c = UTF32ToString(code);
			if (c == null)
			{
				return null;
			}
			sb.Append(c);
			pos += ret;
			index += ret;
		} while (pos < count);
		return sb.ToString();
	}

	/// <summary>
	/// Values up to 0xFFFF become one char. Higher values become a surrogate pair; subtracting 64
	/// from the high part removes 0x10000. Example: U+1F600 gives 0xD800 + 0x7D - 64 = 0xD83D and
	/// 0xDC00 + 0x200 = 0xDE00. Values above 0xEFFFF return null.
	/// </summary>
	public static string UTF32ToString(uint UTF32)
	{
		StringBuilder sb = new StringBuilder(2);
		if (UTF32 <= 0xFFFF)
		{
			sb.Append((char)UTF32);
			return sb.ToString();
		}
		else if (UTF32 <= 0xEFFFF)
		{
			sb.Append((char)(0xD800 + (UTF32 >> 10) - 64));
			sb.Append((char)(0xDC00 + (UTF32 & 0x3ff)));
			return sb.ToString();
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Inverse of UTF32ToString. A high surrogate followed by a low one returns 2 and the combined
	/// code. + binds tighter than &lt;&lt;, so (0x3D + 64) &lt;&lt; 10 plus 0x200 rebuilds 0x1F600.
	/// A lone surrogate returns 0 with UInt32.MaxValue; any other char returns 1.
	/// </summary>
	public static int StringToUTF32(string Unicode, int index, out uint UTF32)
	{
		if (index < 0 || index >= Unicode.Length)
		{
			UTF32 = UInt32.MaxValue;
			return 0;
		}
		UInt16 first = Unicode[index];
		if (first >= 0xD800 && first <= 0xDFFF)
		{
			if (first < 0xDC00 && (index + 2) <= Unicode.Length)
			{
				UInt16 second = Unicode[index + 1];
				if (second >= 0xDC00 && second <= 0xDFFF)
				{
					UTF32 = (uint)((second & 0x3ff) + ((first & 0x3ff) + 64 << 10));
					return 2;
				}
			}
			UTF32 = UInt32.MaxValue;
			return 0;
		}
		else
		{
			UTF32 = first;
			return 1;
		}
	}

	/// <summary>
	/// Each UTF-16 unit yields at most 3 UTF-8 bytes, and a surrogate pair yields 4 bytes for 2
	/// units, so Length * 3 always fits; the array is then trimmed to the bytes written. Null,
	/// empty, a bad index or count 0 give null. A negative or too-large count means "to the end",
	/// and a pair split by count gives null.
	/// </summary>
	public static byte[] StringToUTF8(string Unicode, int index, int count)
	{
		if (string.IsNullOrEmpty(Unicode) || index < 0 || index >= Unicode.Length || count == 0)
		{
			return null;
		}
		if (count < 0 || index + count > Unicode.Length)
		{
			count = Unicode.Length - index;
		}
		byte[] ret = new byte[Unicode.Length * 3];
		int retpos = 0;
		int pos = 0;
		do
		{
			uint code = 0;
			int temp = StringToUTF32(Unicode, index, out code);
			if (temp == 0 || pos + temp > count)
			{
				return null;
			}
			byte[] b = UTF32ToUTF8(code);
			if (b == null)
			{
				return null;
			}
			b.CopyTo(ret, retpos);
			retpos += b.Length;
			pos += temp;
			index += temp;
		} while (pos < count);
		Array.Resize(ref ret, retpos);
		return ret;
	}


	/////////////////////////////////////////////////////////////////

	#endregion

	#region debug
	public static void SetNowTime(int index)
	{
		// Overwrites any earlier stamp for the same index.
		times[index] = System.DateTime.Now.Ticks;
	}

	public static float GetIntervalTime(int index)
	{
		// Seconds since SetNowTime for that index, computed from ticks. Returns -1 when it was
		// never set.
		if (times.ContainsKey(index))
			return (System.DateTime.Now.Ticks - times[index]) / 10000000.0f;
		return -1.0f;
	}

	public static void LogIntervalTime(int index)
	{
		if(LOG.LogError)Debug.LogError(index + ": " + GetIntervalTime(index) + "s");
	}

	public static void AddGetMsgs(int cmd, int para, int type)
	{
		// The key is "cmd,para,type". Detail counts always grow; the timed ones grow only while
		// testtime is on.
		string key = cmd + "," + para + "," + type;
		AddGetMsgsTime(ref GetMsgsDetails, key);
		if (testtime)
			AddGetMsgsTime(ref GetMsgsDetailsTime, key);
	}

	public static void AddGetMsgs(int cmd, int para)
	{
		// The key is "cmd,para" for the totals.
		string key = cmd + "," + para;
		AddGetMsgsTime(ref GetMsgsTotal, key);
		if (testtime)
			AddGetMsgsTime(ref GetMsgsTime, key);
	}

	static void AddGetMsgsTime(ref Dictionary<string, long> msg, string key)
	{
		// A key seen for the first time starts at 1.
		if (msg.ContainsKey(key))
			msg[key]++;
		else
			msg[key] = 1;
	}

	public static void SetTimeMsgTest(bool b)
	{
		// Clearing the timed dictionaries on every toggle starts a new measuring window. The
		// totals are kept.
		GetMsgsDetailsTime.Clear();
		GetMsgsTime.Clear();
		testtime = b;
	}

	public static string _GetMsgsTotal()
	{
		return GetTestString(GetMsgsTotal);
	}

	public static string _GetMsgsTime()
	{
		return GetTestString(GetMsgsTime);
	}

	public static string _GetMsgsDetails()
	{
		return GetTestString(GetMsgsDetails);
	}

	public static string _GetMsgsDetailsTime()
	{
		return GetTestString(GetMsgsDetailsTime);
	}

	static string GetTestString(Dictionary<string, long> msg)
	{
		// Writes one line per key as "[count]key". Example: two AddGetMsgs(3, 7) calls give
		// "Details:\n[2]3,7\n".
		string msgs = "Details:\n";
		foreach (string key in msg.Keys)
		{
			msgs = msgs + "[" + msg[key] + "]" + key + "\n";
		}
		return msgs;
	}
	#endregion

    #region 获取Mac64位地址
    public static byte[] GetMac64Bytes()
    {
        // Uses a fixed 64-byte buffer. Each of the first 64 DeviceID chars is cast to a byte,
        // keeping only its low 8 bits, and the remaining bytes stay zero.
        byte[] bytes = new byte[64];

        for (int i = 0; i < 64; ++i)
        {
            if (i < DeviceID.Length)
            {
                bytes[i] = (byte)DeviceID[i];
            }
        }
        return bytes;
    }
    public byte[] StringToBytes(string str)
    {
        // Each char keeps only its low 8 bits; this is a plain cast, not a text encoding.
        byte[] bytes = new byte[str.Length];
        for (int i = 0; i < str.Length; ++i)
        {
            bytes[i] = (byte)str[i];
        }
        return bytes;
    }
    #endregion

    #region Hash64位
    public static ulong GetMac64()
    {
        // 64-bit hash of the device id, computed by GetHash64.
        return GetHash64(Helper.DeviceID);        
    }

    public static string GetMacStr()
    {
        return DeviceID;
    }

    public static string GetLoginKeyKor()
    {
        string key = string.Empty;
        // Android always uses the fixed text "Android", and iOS uses SDKManager.myIDFA. When that
        // is empty, or on any other platform, DeviceID is used.
        if (Application.platform == RuntimePlatform.Android)
        {
            key = "Android";
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            key = SDKManager.myIDFA;
        }

        if(string.IsNullOrEmpty(key))
        {
            key = DeviceID;
        }

        return key;
    }
    /// <summary>
    /// 获取设备Ip
    /// </summary>
    /// <returns></returns>
    public static string GetDeviceIp()
    {

        // Returns the first IPv4 unicast address in the order the interfaces are listed, or empty
        // when there is none.
        NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
        foreach (NetworkInterface adapter in adapters)
        {
            if (adapter.Supports(NetworkInterfaceComponent.IPv4))
            {
                UnicastIPAddressInformationCollection uniCast = adapter.GetIPProperties().UnicastAddresses;
                if (uniCast.Count > 0)
                {
                    foreach (UnicastIPAddressInformation uni in uniCast)
                    {
                        if (uni.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            return uni.Address.ToString();
                        }
                    }
                }
            }
        }
        return string.Empty;
    }

    public static ulong GetHash64(string str)
    {
        // Up to 32 characters give only the 32-bit hash, in the low half. For 33 to 64 characters,
        // the hash of the first 32 goes in the high half and the hash of the rest in the low half.
        // Beyond 64 characters only chars 32 to 63 feed the low half, so later characters do not
        // change the result.
        if (str.Length <= 32)
        {
            return GetHash32(str);
        }
        else if (str.Length <= 64)
        {
            return ((ulong)GetHash32(str.Substring(0, 32)) << 32) | GetHash32(str.Substring(32, str.Length - 32));
        }
        else
        {
            return ((ulong)GetHash32(str.Substring(0, 32)) << 32) | GetHash32(str.Substring(32, 32));
        }
    }

    public static uint GetHash32(string str)
    {
        // Mixes one character at a time: each char is added, then spread with shift-add and
        // shift-xor, and three final steps mix the bits further. uint arithmetic wraps silently.
        // An empty string hashes to 0.
        uint hash = 0;
        for (int i = 0; i < str.Length; i++)
        {
            hash += str[i];
            hash += hash << 10;
            hash ^= hash >> 6;
        }
        hash += hash << 3;
        hash ^= hash >> 11;
        hash += hash << 15;
        return hash;
    }

    public static void LogArray(byte[] bytes)
    {
        string str = string.Empty;
        for (int i = 0; i < bytes.Length; ++i)
        {
            // Each byte is prefixed with "_", so {1, 2} logs "_1_2".
            str += "_" + bytes[i];
        }
        if(LOG.LogError)Debug.LogError(str);
    }
    #endregion
    
    #region NPC说话随机声音
    /// <summary>
    /// Last play time per NPC id, in Global.ServerTime milliseconds. wantTalkSound reads and
    /// updates it, and ClearTalkTime empties it.
    /// </summary>
    private static Dictionary<uint, ulong> NpCTalkTimeList = new Dictionary<uint, ulong>();

    /// <summary>
    /// 清除随机声音列表
    /// </summary>
    public static void ClearTalkTime()
    {
        NpCTalkTimeList.Clear();
    }
    /// <summary>
    /// 播放NPC声音
    /// </summary>
    /// <param name="npcID">npc的Id</param>
    /// <returns>是否播放声音</returns>
    private static bool PlayNPCSound(uint npcID)
    {
        // Looks up the NPC by its runtime id, then its template by OrgName. The sound list is
        // split on the full-width comma '，'. If any listed sound is still playing, nothing starts.
        // Otherwise one entry is picked at random; an entry that does not parse gives 0 and plays
        // nothing. Returns true only when a sound started.
        Monster Npc = UnitySingleton<MonsterManager>.Instance.GetMonster(npcID);
        if (Npc != null)
        {
            MonsterBase NpcBase = UnitySingleton<DataManager>.Instance.GetMonster(Npc.OrgName);
            if (NpcBase != null)
            {
                if (string.IsNullOrEmpty(NpcBase.talkConfig.soundNPCTalk)) return false;
                string[] sounds = NpcBase.talkConfig.soundNPCTalk.Split('，');
                int soundid = 0;
                int i = 0;
                for (i = 0; i < sounds.Length; ++i)
                {
                    int.TryParse(sounds[i], out soundid);
                    if (UnitySingleton<SoundManager>.Instance.SoundIsPlayed(soundid))
                    {
                        return false;
                    }
                }
                i = UnityEngine.Random.Range(0, sounds.Length);
                int.TryParse(sounds[i], out soundid);
                if (soundid != 0)
                {
                    UnitySingleton<SoundManager>.Instance.PlaySound(soundid, false);
                    return true;
                }
            }
        }

        return false;
    }

    public static void wantTalkSound(uint npcid)
    {
        // Id 0 is ignored. An NPC may talk the first time, or once more than 30 seconds of server
        // time have passed since its last sound. The stamp is updated only when a sound actually
        // played, so a blocked attempt does not restart the wait.
        if (npcid != 0u)
        {
            bool bWant = false;
            if (NpCTalkTimeList.ContainsKey(npcid))
            {
                ulong preplaytime = NpCTalkTimeList[npcid];
                if ((Global.ServerTime - preplaytime) / 1000f > 30f)
                {
                    bWant = true;
                }
            }
            else
            {
                bWant = true;
            }

            if (bWant)
            {
                if(PlayNPCSound(npcid))
                {
                    NpCTalkTimeList[npcid] = Global.ServerTime;
                }
            }
        }
    }

    #endregion
	/// <summary>
	/// 按钮变色
	/// </summary>
	/// <param name="sp"></param>
	/// <param name="type"></param>
    public static void SetBtnSprite(UISprite sp, EBTN_TYPE type)
    {
        // Unlisted types leave the sprite unchanged.
        if (sp != null)
        {
            switch (type)
            {
                case EBTN_TYPE.BTN_RED:
                    sp.spriteName = "button_25";
                    break;
                case EBTN_TYPE.BTN_GREEN:
                    sp.spriteName = "button_24";
                    break;
                case EBTN_TYPE.BTN_GREY:
                    sp.spriteName = "button_26";
                    break;
            }
               
        }
    }

    #region 设置服务器状态
    public static int GetServerStateStringID(int state)
    {
        // Unknown states give 0.
        int s_id = 0;
        switch ((ESERVERSTATE)state)
        {
            case ESERVERSTATE.ESERVER_CLOSE:
                s_id = 150027;
                break;
            case ESERVERSTATE.ESERVER_IDLE:
                s_id = 150024;
                break;
            case ESERVERSTATE.ESERVER_CON:
                s_id = 150025;
                break;
            case ESERVERSTATE.ESERVER_FULL:
                s_id = 150026;
                break;
        }
        return s_id;
    }

    public static string GetServerStateSprite(int state)
    {
        // The suffix digit is 0 for idle, 1 for connected, 2 for full and 3 for closed. An unknown
        // state keeps "server_State0" with no extra digit.
        string sp_name = "server_State0";
        switch ((ESERVERSTATE)state)
        {
            case ESERVERSTATE.ESERVER_CLOSE:
                sp_name += "3";
                break;
            case ESERVERSTATE.ESERVER_IDLE:
                sp_name += "0";
                break;
            case ESERVERSTATE.ESERVER_CON:
                sp_name += "1";
                break;
            case ESERVERSTATE.ESERVER_FULL:
                sp_name += "2";
                break;
        }
        return sp_name;
    }
    #endregion
    #region 比较阵营
    
    /// <summary>
    /// 比较阵营
    /// </summary>
    /// <param name="camp1">玩家1阵营</param>
    /// <param name="camp2">玩家2阵营</param>
    /// <returns></returns>
    public static bool ComperCamp(byte camp1, byte camp2)
    {
        //id是否为0
        if (camp1 == 0 || camp2 == 0)
        {
            // A camp of 0 on either side matches every camp.
            return true;
        }
        //是否相等
        else if (camp1 == camp2)
        {
            return true;
        }
        return false;
    }
    #endregion

	#region 工具方法
	/// <summary>
	/// md5加密
	/// </summary>
	/// <param name="str"></param>
	/// <returns></returns>
	public static string MD5(string str)
	{
		// Hashes the UTF-8 bytes with MD5 and writes them as 32 lower-case hex digits, each byte
		// padded to two.
		MD5CryptoServiceProvider get_md5 = new MD5CryptoServiceProvider();
		UTF8Encoding enc = new UTF8Encoding();
		byte[] temp = enc.GetBytes(str);
		byte[] pwdcode = get_md5.ComputeHash(temp);
		string retString = string.Empty;
		for (int i = 0; i < pwdcode.Length; i++)
		{
			retString = retString + pwdcode[i].ToString("x").PadLeft(2, '0');
		}
		return retString;
	}

    #region 根据URL地址返回一个CDN缓存更新URL
    public static string GetNoCacheURL(string url)
    {
        // Appends the current tick count as query parameter p, so each call produces a different
        // URL.
        return url + "?p=" + DateTime.Now.Ticks;
    }
    #endregion

    // 将字典转换为java的properties格式
    public static AndroidJavaObject DictToJavaProperties(Dictionary<string, string> dict)
    {
        // Works only where Android JNI is available. The setProperty method id is looked up once
        // and reused. Each key and value becomes a java.lang.String that is disposed right after
        // its call. The caller owns the returned Properties object.
        AndroidJavaObject productProperties = new AndroidJavaObject("java.util.Properties");
        {
            IntPtr PUT_METHOD_ID = AndroidJNIHelper.GetMethodID(productProperties.GetRawClass(), "setProperty", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/Object;");
            object[] _args = new object[2];

            foreach (var param in dict)
            {
                using (AndroidJavaObject jKey = new AndroidJavaObject("java.lang.String", param.Key))
                {
                    using (AndroidJavaObject jValue = new AndroidJavaObject("java.lang.String", param.Value))
                    {
                        _args[0] = jKey;
                        _args[1] = jValue;

                        AndroidJNI.CallObjectMethod(productProperties.GetRawObject(),
                                PUT_METHOD_ID, AndroidJNIHelper.CreateJNIArgArray(_args));
                    }
                }
            }
        }

        return productProperties;
    }

    // 将字典转换为java的HashMap
    public static AndroidJavaObject ToJavaHashMap(Dictionary<string, string> dic)
    {
        // Same pattern with HashMap.put. Keys come from a Dictionary, so no key is put twice.
        AndroidJavaObject HashMap_JO = new AndroidJavaObject("java.util.HashMap");
        {
            IntPtr PUT_METHOD_ID = AndroidJNIHelper.GetMethodID(HashMap_JO.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
            object[] _args = new object[2];

            foreach (var item in dic)
            {
                using (AndroidJavaObject jKey = new AndroidJavaObject("java.lang.String", item.Key))
                {
                    using (AndroidJavaObject jValue = new AndroidJavaObject("java.lang.String", item.Value))
                    {
                        _args[0] = jKey;
                        _args[1] = jValue;

                        AndroidJNI.CallObjectMethod(HashMap_JO.GetRawObject(),
                                PUT_METHOD_ID, AndroidJNIHelper.CreateJNIArgArray(_args));
                    }
                }
            }
        }
        return HashMap_JO;
    }

    public static string GetTime()
    {
        return Helper.GetServerUTCTime().ToString("yyyy-MM-dd hh:mm:ss");
    }

    #region TweenScale
    public static void DoTweenScale(GameObject go, Vector3 form, Vector3 to, float time)
    {
        // Reuses or adds the TweenScale. ResetToBeginning before enabling makes it play from form
        // every time.
        TweenScale ts = go.GetComponent<TweenScale>();
        if (ts == null)
        {
            ts = go.AddComponent<TweenScale>();
        }

        ts.from = form;
        ts.to = to;
        ts.duration = time;
        ts.ResetToBeginning();
        ts.enabled = true;
    }
    #endregion

    #region TweenPosition
    public static void DoTweenPosition(GameObject go, Vector3 form, Vector3 to, float time)
    {
        // Adds a TweenPosition when it is missing, then configures it through the overload below.
        TweenPosition tp = go.GetComponent<TweenPosition>();
        if (tp == null)
        {
            tp = go.AddComponent<TweenPosition>();
        }
        DoTweenPosition(tp, form, to, time);
    }
    #endregion

    #region TweenRoatation
    public static void DoTweenRotation(GameObject go, Vector3 form, Vector3 to, float time)
    {
        TweenRotation tr = go.GetComponent<TweenRotation>();
        if (tr == null)
        {
            tr = go.AddComponent<TweenRotation>();
        }
        DoTweenRotation(tr, form, to, time);
    }
    #endregion

    #region 公共方法
    
    public static void DoTweenPosition(TweenPosition tp,Vector3 form,Vector3 to,float time)
    {
        // Sets the range and duration, then calls ResetToBeginning and enables the tween, so it
        // restarts from form even if it was mid-play.
        tp.from = form;
        tp.to = to;
        tp.duration = time;
        tp.ResetToBeginning();
        tp.enabled = true;
    }

    public static void DoTweenRotation(TweenRotation tr, Vector3 form, Vector3 to, float time)
    {
        // The same restart sequence, for rotation.
        tr.from = form;
        tr.to = to;
        tr.duration = time;
        tr.ResetToBeginning();
        tr.enabled = true;
    }

    #endregion

	#region 显示角色属性
	/// <summary>
	/// 显示角色属性
	/// </summary>
	/// <param name="tran"></param>
	/// <param name="p"></param>
	public static void SetPropDetail(Transform tran,Player p)
	{
		if (p == null || tran==null)
			return;
	}
	#endregion

    #region 显示角色简略信息
    /// <summary>
    /// 显示角色简略信息
    /// </summary>
    /// <param name="tranPro"></param>
    /// <param name="p"></param>
    public static void SetProp(Transform tranPro, Player p, bool showProp2 = true)
    {
        // When the show-player-id feature is on, string 530067 formatted with PlayerManager's
        // MainPlayerID is appended to the display name. Children are found by fixed names and must
        // exist.
        tranPro.FindChild("Label_Name").GetComponent<UILabel>().text = DataManager.AppConfig.FunctionCanUse((int)ESpeFunType.FunTypeShowPlayerId) ?
            p.DisName + string.Format(UnitySingleton<DataManager>.Instance.GetString(530067), UnitySingleton<PlayerManager>.Instance.MainPlayerID)
            : p.DisName;
        UISprite spr = tranPro.FindChild("IconLv").GetComponent<UISprite>();
        
        UILabel lab = tranPro.FindChild("Label_LV").GetComponent<UILabel>();
        // Fills the level label and supreme icon. The two vectors are the label positions without
        // and with the icon.
        Helper.ShowSupremeLvIcon((uint)p.byLevel, lab, spr, new Vector3(-64, 228.5f, 0f), new Vector3(-29, 228.5f, 0f), string.Empty);

        
        tranPro.FindChild("Label_Occ").GetComponent<UILabel>().text = Occupation.GetOccName(p.byOccupation, p.OccStage);

        tranPro.FindChild("sprIcon").GetComponent<UISprite>().spriteName = GetHeadIcon(p.byOccupation, p.OccStage);
        // showProp2 controls whether the fight-power label is filled as well.
        if (showProp2)
        {
            SetProp_2(tranPro, p);
        }
    }

    public static void SetProp_2(Transform tranPro, Player p)
    {
        tranPro.FindChild("Label_FightPower").GetComponent<UILabel>().text = p.PowerValue.ToString();
    }
    #endregion

    #region 显示角色主动态信息
    /// <summary>
    /// 显示角色主动态信息
    /// </summary>
    /// <param name="p"></param>
    /// <param name="sliHp"></param>
    /// <param name="sliExp"></param>
    /// <param name="sliEp"></param>
    /// <param name="labHp"></param>
    /// <param name="labMp"></param>
    /// <param name="labExp"></param>
    /// 
    public static void SetPropBar(Player p, UISlider sliHp, UISlider sliExp, UISlider sliEp, UILabel labHp, UILabel labMp, UILabel labExp)
    {
        sliHp.value = p.curHpBarValue();
        sliEp.value = p.curMpBarValue();
        // The 1.0f forces float division, so the experience fraction is not truncated to an
        // integer.
        sliExp.value = 1.0f * p.GetCurExp() / p.GetNextLvNeedExp();

        labHp.text = p.Hp + " / " + p.MaxHP;
        labMp.text = p.wMp + " / " + p.MaxMP;
        labExp.text = p.GetCurExp() + " / " + p.GetNextLvNeedExp();
    }
    #endregion

    #region 材质key
    static string[] MatKey = new string[] { "GRAY", "RIM", "LIGHT", "RIM_LIGHT" };

    public static void SetMatKey(ref Material mat, string key)
    {
        // Enables the one keyword equal to key and disables the other three, so at most one of
        // these shader keywords is on. A key not in MatKey turns all four off.
        for (int i = 0; i < MatKey.Length; ++i)
        {
            if (key == MatKey[i])
            {
                mat.EnableKeyword(key);
            }
            else
            {
                mat.DisableKeyword(MatKey[i]);
            }
        }
        
    }
    #endregion

    #region device
    public static bool IsDevices(string device)
    {
        string deviceModel = SystemInfo.deviceModel;
        // Case-sensitive substring test on SystemInfo.deviceModel. An empty model never matches.
        return !string.IsNullOrEmpty(deviceModel)  && deviceModel.Contains(device);
    }
    
    #endregion
    #endregion
    #endregion

}
