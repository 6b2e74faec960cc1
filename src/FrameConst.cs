/*
 * Shared layout constants; screenHeight starts at zero and is filled in by UIRootInit.Awake.
 */
using UnityEngine;

//常量类
public class FrameConst
{
	public static float screenHeight = 0.0f;
    //应用程序版本号
	public static string version = "版本：v1.0124.0110";

    //手机屏幕标准宽度
	public static float standardWidth = 720f;

    //topbar默认高度
	public static float topbarDefaultHeight = 91f;

    //bottombar默认高度
	public static float bottombarDefaultHeight = 100f;
}
