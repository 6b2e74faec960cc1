/*
 * Tints the widget and optional mask with a highlight colour after a 0.3 s press, and restores
 * white on release or on a drag step larger than 0.5 vertically.
 */
using UnityEngine;

public class PrefabPressColor : MonoBehaviour
{
	public enum ObjType
	{
		Sprite,
		Texture
	}
	private UIWidget sprite;
	public UITexture maskT;
	
	public ObjType type;
	// Use this for initialization
	void Start()
	{
		if (type == ObjType.Sprite) {
			// type chooses which component is read; the chosen one must exist on this object.
			sprite = GetComponent<UISprite>();
		} else {
			sprite = GetComponent<UITexture>();
		}
		UIEventListener.Get(gameObject).onDrag = OnKey;
	}

	void OnPress(bool press)
	{
		if (press) {
			Invoke("InvokingChangeColor", 0.3f);
		} else {
			CancelInvoke("InvokingChangeColor");
			sprite.color = new Color32(255, 255, 255, 255);
			if (maskT != null)
			{
				maskT.color = new Color32(255, 255, 255, 255);
			}
			
		}
	}

	void InvokingChangeColor()
	{
		sprite.color = new Color32(185, 237, 229, 255);
		if (maskT != null)
		{
			maskT.color = new Color32(185, 237, 229, 255);
		}
	}

	void OnKey(GameObject obj, Vector2 v2)
	{
		// Small vertical movement keeps the pending tint; larger movement cancels it as a scroll.
		if (Mathf.Abs(v2.y) > 0.5f) {
			CancelInvoke("InvokingChangeColor");
			sprite.color = new Color32(255, 255, 255, 255);
			if (maskT != null)
			{
				maskT.color = new Color32(255, 255, 255, 255);
			}
		}
	}
}
