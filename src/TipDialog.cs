using UnityEngine;

/// <summary>
/// Message box shown by YXFrame.ShowMsgBox, the quit prompt and the start-up checks; a tap closes it.
/// </summary>
public class TipDialog : MonoBehaviour
{
    public UILabel lab;

    void OnClick()
    {
        gameObject.SetActive(false);
    }
}
