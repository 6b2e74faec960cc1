using UnityEngine;

/// <summary>
/// Sound effects for taps, pop-ups and list drags. It sits on the scene object "AudioSource" next to
/// DownloadText; clips holds one clip per MusicType, in the enum's order.
/// </summary>
public class SelbeVexAudio : MonoBehaviour
{
    public enum MusicType
    {
        Button, PopUp, DragList2
    }

    private static SelbeVexAudio instanse;
    public AudioSource audio;
    public AudioClip[] clips;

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
        int index = (int)type;
        if (audio != null && clips != null && index < clips.Length && clips[index] != null)
        {
            audio.PlayOneShot(clips[index]);
        }
    }
}
