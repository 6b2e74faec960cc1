using UnityEngine;

/// <summary>
/// Sound effects for taps, pop-ups and list drags. It sits on the scene object "AudioSource" next to
/// DownloadText.
/// </summary>
public class SelbeVexAudio : MonoBehaviour
{
    public enum MusicType
    {
        Button, PopUp, DragList2
    }

    private static SelbeVexAudio instanse;
    public AudioSource audio;

    public static SelbeVexAudio Instanse()
    {
        return instanse;
    }

    void Awake()
    {
        instanse = this;
    }

    public void Play(MusicType type)
    {
    }
}
