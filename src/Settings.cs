/// <summary>
/// App-wide settings: the built-in version compared with the server's at start, the keep-session
/// interval from the server config, and the countdown to the next clearing of the data cache.
/// </summary>
public class Settings
{
    //应用程序内置版本号，与服务器配置的v比较
    public static string vision = "1.0124.0110";

    //保持会话的间隔(秒)，来自服务器配置的st
    public static string st;

    //距下次清空缓存的秒数
    public static float timeForCacheRefresh = 600;
}
