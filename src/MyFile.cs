/*
 * Opens a file's contents as a StreamReader over an in-memory copy, optionally decrypted by
 * Helper.DecryptDES, and writes bytes encrypted by Helper.EncryptDES. Paths containing "://" are
 * fetched with WWW, other paths are read from disk, and both routes end in the byte-array
 * overload.
 */
using System;
using System.IO;
using UnityEngine;

public class MyFile
{
	public static StreamReader LoadFile(string path, bool isEncryption = false)
	{
		FileStream fileStream = null;

		try
		{
			if (path.Contains("://"))
			{
				WWW www = new WWW(path);
				// Blocks the calling thread until the download completes; an error is logged but
				// the bytes are still passed on.
				while (!www.isDone)
				{
				}
				if (null != www.error)
				{
					if (LOG.LogError)
					{
						Debug.LogError(path + " : " + www.error);
					}
				}
				return LoadFile(www.bytes, isEncryption);
			}

			if (!File.Exists(path))
			{
				if (LOG.LogError)
				{
					Debug.LogError("File does not exist : " + path);
				}
				return null;
			}
			using (fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				if (null == fileStream)
				{
					if (LOG.LogError)
					{
						Debug.LogError("stream error.");
					}
					return null;
				}
				byte[] buffer = new byte[fileStream.Length];
				fileStream.Read(buffer, 0, buffer.Length);
				
				return LoadFile(buffer, isEncryption);
			}
		}
		catch (Exception e)
		{
			// Any exception, including one from decryption, is logged and turns into a null
			// result.
			if (null != fileStream)
			{
				fileStream.Close();
			}
			if (LOG.LogError)
			{
				Debug.LogError("load " + path + " error.");
			}
			if (LOG.LogError)
			{
				Debug.LogError(e.GetType());
			}
			if (LOG.LogError)
			{
				Debug.LogError(e.Data);
			}
			return null;
		}
	}

	public static StreamReader LoadFile(byte[] bytes, bool isEncryption = false)
	{
		if (isEncryption)
		{
			bytes = Helper.DecryptDES(bytes);
		}
		// Disposing the returned reader also disposes this MemoryStream.
		MemoryStream ms = new MemoryStream(bytes);
		return new StreamReader(ms);
	}

	public static void SaveFileEncryption(byte[] data, string path)
	{
		try
		{
			data = Helper.EncryptDES(data);
			using (FileStream f = File.Create(path))
			{
				f.Write(data, 0, data.Length);
			}
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}
}
