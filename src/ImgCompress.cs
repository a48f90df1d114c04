/*
 * Exposes a native image-compression call taking a path, target size, JPEG flag and quality.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class ImgCompress{
	[DllImport("UnityImageCompress")]
	public static extern void Img_Compress(string imagePath,int width,int heigth,bool isJpg,int quality);
}
