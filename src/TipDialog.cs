using UnityEngine;

/// <summary>
/// Message box shown by YXFrame.ShowMsgBox, the quit prompt and the start-up checks.
/// </summary>
public class TipDialog : MonoBehaviour
{
    public UILabel lab;
}
