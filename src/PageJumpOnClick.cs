using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Opens the page at path with data when its object is tapped; without a path (a button whose
/// handler sets it only when the jump may go ahead, as OrgDetail2.GoStudyIn) it does nothing.
/// </summary>
public class PageJumpOnClick : MonoBehaviour
{
    public string path;
    public Dictionary<string, object> data;

    void OnClick()
    {
        if (!string.IsNullOrEmpty(path))
        {
            PageJump.ToPage(path, data);
        }
    }
}
