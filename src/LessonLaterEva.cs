using UnityEngine;

/// <summary>
/// Close button for a lesson evaluation panel; CloseEva must be assigned before Start runs.
/// </summary>
public class LessonLaterEva : MonoBehaviour
{
	public GameObject btnClose;
	public UIEventListener.VoidDelegate CloseEva;
	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get (btnClose).onClick = CloseEva;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
