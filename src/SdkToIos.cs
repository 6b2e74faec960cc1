using System.Runtime.InteropServices;

/// <summary>
/// Calls into the iOS side of the app.
/// </summary>
public class SdkToIos
{
    [DllImport("__Internal")]
    private static extern void _mapInitSDK(string param);

    //调用IOS地图
    public static void MapInitSDK(string param)
    {
        _mapInitSDK(param);
    }
}
