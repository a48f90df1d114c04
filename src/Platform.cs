/*
 * Provides static startup settings and platform-dependent paths. AssetsBundleFolder names the
 * bundle folder for the running platform. StreamingPath, PersistenPath and PersistenPathSave pick
 * a root for the editor, web, mobile/console or desktop, and the Asset_* properties append
 * "/myassets/<folder>/" to those roots. Start movie names differ between mobile/console and
 * everything else.
 */
using System;  
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using System.Security.Cryptography;


//--------------------------------------------------------------
public class Platform
{
    const string StartMovieBaseName = "Start";
    static string _AssetPersistenSavePath;
    static string _AssetLocalPath;

    /// <summary>
    ///  any script or singer or view only have this one time. no two times, and no any other.
    /// </summary>
	public static void BaseSetting()
	{
		// Sets the frame rate cap to 28 and lets the app keep running while unfocused.
		Application.targetFrameRate = 28;
		
		Application.runInBackground = true;
    }


    public static string AssetsBundleFolder()
    {
        return AssetsBundleFolder(Application.platform);
    }

    static string AssetsBundleFolder(RuntimePlatform platform)
    {
        switch (platform)
        { 
            case RuntimePlatform.Android:
               return "android";
            case RuntimePlatform.IPhonePlayer:
                return "ios";
            case RuntimePlatform.OSXWebPlayer:
            case RuntimePlatform.WindowsWebPlayer:
                return "web";
            case RuntimePlatform.WindowsPlayer:
                return "windows";
            case RuntimePlatform.OSXPlayer:
                return "osx";
            default:
                // Unlisted platforms, including editor platforms, return null. Concatenated into
                // the paths below, null becomes empty, giving ".../myassets//".
                if (LOG.LogError)
                { 
						Debug.LogError("RuntimePlatform error: " + platform);
				} 
				return null;
        }
    }

    /// <summary>
    /// Gets the streaming path.
    /// </summary>
    /// <value>The streaming path.</value>
    public static string StreamingPath
    {
        get
        {
            if (Application.isEditor)
            {
                return "file://" + Environment.CurrentDirectory.Replace("\\", "/");
            }
            else if (Application.isWebPlayer)
            {
                return Path.GetDirectoryName(Application.absoluteURL).Replace("\\", "/") + "/StreamingAssets";
            }
            else if (Application.isMobilePlatform || Application.isConsolePlatform)
            {
                return Application.streamingAssetsPath;
            }
            else
                return "file://" + Application.streamingAssetsPath;
        }
    }

    /// <summary>
    /// Gets the persisten path.
    /// </summary>
    /// <value>The persisten path.</value>
    public static string PersistenPath
    {
        get
        {
            if (Application.isEditor)
            {
                return "file://" + Environment.CurrentDirectory.Replace("\\", "/");
            }
            else if (Application.isWebPlayer)
            {
                return Path.GetDirectoryName(Application.absoluteURL).Replace("\\", "/") + "/StreamingAssets";
            }
            else if (Application.isMobilePlatform || Application.isConsolePlatform)
            {
                // Differs from StreamingPath only on mobile and console, where it uses the
                // persistent data folder.
                return MobilePersistentPath();
            }
            else
                return "file://" + Application.streamingAssetsPath;
        }
    }

    /// <summary>
    /// Gets the persisten path.
    /// </summary>
    /// <value>The persisten path.</value>
	public static string PersistenPathSave
	{
		get
		{
			if (Application.isEditor)
			{
				return "C:/AHZL/";
			}
			else if (Application.isWebPlayer)
			{
				return Path.GetDirectoryName(Application.absoluteURL).Replace("\\", "/") + "/StreamingAssets";
			}
			else if (Application.isMobilePlatform || Application.isConsolePlatform)
			{
				return MobilePersistentPath();
			}
			else
				return Application.streamingAssetsPath;
		}
	}

    /// <summary>
    /// android persistent_path is sdcard/Android/data/package-name/files/, this method must call in unity ioLoop thread.
    /// </summary>
    /// <returns></returns>
    public static string MobilePersistentPath()
    {
        return Application.persistentDataPath;
    }

    public static string Asset_PersistenSavePath
	{
		get
		{
			// Cached on first access. On Android this gives persistentDataPath +
			// "/myassets/android/".
			if (_AssetPersistenSavePath == null)
			{
                _AssetPersistenSavePath = Platform.PersistenPathSave + "/myassets/" + AssetsBundleFolder() + "/";
            }
			return _AssetPersistenSavePath;
		}
	} 

	public static string Asset_PersistenSoucePath
	{
		get
		{
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
			return "file:///c:/AHZL/myassets/" + AssetsBundleFolder() + "/";
            }
			return "file://" + Asset_PersistenSavePath;
		}
	}

	public static string Asset_LocalPath
	{
		get
		{
			if (_AssetLocalPath == null)
			{
                _AssetLocalPath = StreamingPath + "/myassets/" + AssetsBundleFolder() + "/";
			}
			return _AssetLocalPath;
		}
	}

    public static String StartMovieName 
    {
        get
        { 
            // ".ogv" is used in the editor and desktop players, ".MP4" on mobile and console.
            if (Application.isEditor)
            {
                return StartMovieBaseName + ".ogv"; 
            }
            else if (Application.isMobilePlatform || (Application.isConsolePlatform))
            {
                return StartMovieBaseName + ".MP4";
            }
            else
            {
                return StartMovieBaseName + ".ogv"; 
            }
        }
    }

    public static String StartMovieName_ForEditorTool 
    {
        get
        { 
            // Returns the ".MP4" name on every platform, unlike StartMovieName.
            return StartMovieBaseName + ".MP4";
        }
    }
 
}
