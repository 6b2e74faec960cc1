using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads from Resources once per path and keeps what it loaded. Pages live under "Pages/", the
/// children of the top and bottom bars under "TopBar/" and "BottomBar/".
/// </summary>
public class ResourcesManager
{
    private static Dictionary<string, Object> resources = new Dictionary<string, Object>();

    public static T LoadResource<T>(string path) where T : Object
    {
        Object res;
        // A destroyed or unloaded asset compares equal to null and is loaded again.
        if (!resources.TryGetValue(path, out res) || res == null)
        {
            res = Resources.Load(path);
            resources[path] = res;
        }
        return res as T;
    }

    //页面预制件
    public static GameObject GetPagePrefab(string name)
    {
        return LoadResource<GameObject>("Pages/" + name);
    }
}
