using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Opens the page at path with data when its object is tapped.
/// </summary>
public class PageJumpOnClick : MonoBehaviour
{
    public string path;
    public Dictionary<string, object> data;

    void OnClick()
    {
        PageJump.ToPage(path, data);
    }
}
