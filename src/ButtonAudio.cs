/*
 * Button sound holder: Instanse returns the static instance, or a new object when it is null, and
 * Play has an empty body.
 */
using UnityEngine;

public class ButtonAudio : MonoBehaviour {
    private static ButtonAudio instanse;
	public AudioSource  audio;
	
    public static ButtonAudio Instanse()
    {
        if (instanse == null)
        {
            return new ButtonAudio(); ;
        }
        else return instanse;
    }
	void Awake()
	{
	}

	public void Play()
	{
	}

	
}
