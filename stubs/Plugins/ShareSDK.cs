// Stand-in for the ShareSDK for Unity plug-in (sign-in with and sharing to social platforms). No
// platform is reachable here: sign-in (getUserInfo) answers Fail; a share is printed as a device
// action (the platform picked from the menu, title, text, link) and answered Success, as when the user
// completes it.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
	public enum PlatformType { SinaWeibo, TencentWeibo, QZone, WeChat, WeChatMoments, QQ }

	public enum ContentType { Image = 1, News = 2 }

	public enum MenuArrowDirection { Up }

	public enum ResponseState { Success, Fail, Cancel }

	public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

	public delegate void GetUserInfoResultEvent(ResponseState state, PlatformType type, Hashtable user, Hashtable error);

	public class ShareSDK : MonoBehaviour
	{
		public static void open(string appKey) { }

		public static void setCallbackObjectName(string objectName) { }

		public static void setPlatformConfig(PlatformType type, Hashtable configInfo) { }

		public static void showShareMenu(PlatformType[] types, Hashtable content, int x, int y, MenuArrowDirection direction, ShareResultEvent resultHandler)
		{
			PlatformType chosen = types != null && types.Length > 0 ? types[0] : PlatformType.WeChat;
			Host.Print("device: share " + chosen + " " + content["title"] + " " + content["content"] + " " + content["url"]);
			if (resultHandler != null) resultHandler(ResponseState.Success, chosen, content, null, true);
		}

		public static void getUserInfo(PlatformType type, GetUserInfoResultEvent resultHandler)
		{
			Host.Print("device: getUserInfo " + type);
			Hashtable error = new Hashtable();
			error["error_msg"] = "sign-in with " + type + " is not available";
			if (resultHandler != null) resultHandler(ResponseState.Fail, type, null, error);
		}

		public static void cancelAuthorie(PlatformType type) { Host.Print("device: cancelAuthorie " + type); }
	}
}
