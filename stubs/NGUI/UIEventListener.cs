// Stand-in for NGUI's UIEventListener: delegates on a GameObject, fired by the OnClick
// and OnDrag messages that the touch (here: the `tap` command) sends to the object. A disabled
// collider takes no touches.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public VectorDelegate onDrag;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}

	void OnClick()
	{
		if (onClick != null && NGUITools.IsColliderEnabled(gameObject)) onClick(gameObject);
	}

	void OnDrag(Vector2 delta)
	{
		if (onDrag != null && NGUITools.IsColliderEnabled(gameObject)) onDrag(gameObject, delta);
	}
}
