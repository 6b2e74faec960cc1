// Stand-in for NGUI's UICamera (the touch dispatcher) and UIRoot (the UI's scaling root). Touches
// reach objects as OnPress/OnClick/OnDrag messages from the engine; currentTouch holds the touch
// being handled (position, last movement, pressed object).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public GameObject pressed;
	}

	public static MouseOrTouch currentTouch = new MouseOrTouch();

	public static bool IsPressed(GameObject go)
	{
		return go != null && currentTouch != null && currentTouch.pressed == go;
	}
}

public class UIRoot : MonoBehaviour
{
	/// <summary>Height of the UI in virtual pixels whatever the screen (0: the screen's height).</summary>
	public int manualHeight;

	public int activeHeight { get { return manualHeight > 0 ? manualHeight : Screen.height; } }

	// As NGUI's, the root is scaled so that the UI's height is two world units.
	void Start() { float s = 2f / activeHeight; transform.localScale = new Vector3(s, s, s); }
}
