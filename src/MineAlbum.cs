using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Page "Mine2.0/MineAlbum" (data "personId", "personName"): the album of a person. Its back button
/// sits in the top bar, where the frame's back key looks for it.
/// </summary>
public class MineAlbum : YXPage
{
    public override void OnOpen(Dictionary<string, object> data = null)
    {
        AddTopBarChild("TopBtnBack");
    }
}
