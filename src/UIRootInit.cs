/*
 * Fits the NGUI root to the screen at a fixed 720 design width and sizes its ViewAnchor child to
 * match. It keeps a static instance and wraps calls on the current Android activity. Other methods
 * store the city name and position in UserAccountInformation, compute distances from the stored
 * position and show payment status messages.
 */
using UnityEngine;
using System;

public class UIRootInit : MonoBehaviour
{
    public static UIRootInit rootInstance = null;

    void Awake()
	{
		//手机显示屏初始化
        UIRoot ir = FindObjectOfType<UIRoot>();

        if (ir != null)
        {
            //屏高
            FrameConst.screenHeight = Screen.height * FrameConst.standardWidth / Screen.width;
			
            // The cast truncates any fraction of the computed height.
            ir.GetComponent<UIRoot>().manualHeight = (int)FrameConst.screenHeight;

            //获取子对象 ViewAnchor
            UIWidget viewAnchor = ir.gameObject.transform.FindChild("ViewAnchor").gameObject.GetComponent<UIWidget>();
            viewAnchor.width = (int)FrameConst.standardWidth;
            viewAnchor.height = (int)FrameConst.screenHeight;
        }

        // Assigned even when no UIRoot exists in the scene.
        rootInstance = this;
    }

	public void CallAndroidFunction(string functionName, string param)
    {
		// Any failure, such as running off Android, is only logged.
		try
        {
            //调用android
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call(functionName, param);
        }
        catch (System.Exception e)
        {
            Debug.LogWarning(e.Message);
        }
    }
    /// <summary>
    /// 调用android方式
    /// </summary>
    /// <param name="functionName"></param>
    public void CallAndroidFunction(string functionName, object[] param)
    {
        try
        {
            //调用android
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call(functionName, param);
        }
        catch (System.Exception e)
        {
            Debug.LogWarning(e.Message);
        }
    }
	 public void CallAndroidFunction(string functionName, string param, out string returnValue)
    {
		try
        {
            //调用android
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			returnValue = jo.Call<string>(functionName, param);
        }
        catch (System.Exception)
        {
			// Callers get null whenever the Java call throws.
			returnValue = null;
        }
    }
    /// <summary>
    /// 获取到定位服务，定位当前所在城市
    /// </summary>
    /// <param name="cityName"></param>
    public void PushMyCityNameFromAndroid(string cityName)
    {
        // Only the first reported city is applied; later calls are ignored once a name is set.
        if (UserAccountInformation.currentCityName == null)
        {
            UserAccountInformation.currentCityName = cityName;
         
            // The id is resolved only once the city list is loaded; otherwise cityId keeps its
            // previous value.
            if (UserAccountInformation.cityList != null && UserAccountInformation.cityList.Count > 0)
            {
                UserAccountInformation.cityId = ObletroTool.GetCityId(UserAccountInformation.currentCityName);
            }
            //刷新顶部栏的城市定位
            var topBtn = GameObject.Find("TopBtnCity(Clone)");
            if (topBtn != null)
            {
                topBtn.GetComponent<TopBtnCity>().SetCity(UserAccountInformation.currentCityName);
            }
        }
    }

    /// <summary>
    /// Spherical law of cosines with Earth radius 6371 km, measured from the stored position:
    /// points one degree apart on the equator give acos(cos 1°) ≈ 0.01745 rad × 6371 ≈ 111.2 km. A
    /// null argument returns 0.
    /// </summary>
    public double CalcDistance(double? longitude, double? latitude)
    {
        double Distance_R = 6371.0;
        //先转换为弧度
        if (longitude == null || latitude == null)
        {
            return 0.0;
        }
        double j1 = ((double)longitude) / 180 * Math.PI;
        double w1 = ((double)latitude) / 180 * Math.PI;
        double j2, w2;
        j2 = ((double)UserAccountInformation.longitude) / 180 * Math.PI;
        w2 = ((double)UserAccountInformation.latitude) / 180 * Math.PI;

        return (Math.Acos(Math.Sin(w1) * Math.Sin(w2) + Math.Cos(w1) * Math.Cos(w2) * Math.Cos(j2 - j1))) * Distance_R;
    }

    public void GetMyPositionJWD(string jwd)
    {
        // Expects "latitude,longitude": element 0 is latitude and element 1 is longitude; fewer
        // than two parts or a non-number throws.
        string[] Jd_Wd = jwd.Split(',');
        UserAccountInformation.longitude = Double.Parse(Jd_Wd[1]);
        UserAccountInformation.latitude = Double.Parse(Jd_Wd[0]);
    }


    //调用IOS方式打开地图
    public void OpenMapForIOS(string parm)
    {
        SdkToIos.MapInitSDK(parm);
    }

    //返回支付成功信息
    public void PaySuccessCallBack(string s)
    {
        YXFrame.Instanse().ShowMsgBox("支付成功");
    }

	public void PayingCallBack(string s)
    {
        YXFrame.Instanse().ShowMsgBox("正在支付");
    }

    public void PayFailCallBack(string s)
    {
        YXFrame.Instanse().ShowMsgBox("支付失败");
    }
}
