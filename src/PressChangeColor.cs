/*
 * Tints this object's NGUI widget while it is held: OnPress applies pressedColor (alpha 180 by
 * default) on press and unPressedColor when it is released.
 */
using UnityEngine;

public class PressChangeColor : MonoBehaviour {

    UIWidget tex;

    public Color32 pressedColor = new Color32(255, 255, 255, 180);
    public Color32 unPressedColor = new Color32(255, 255, 255, 255);
	// Use this for initialization
	void Start () {
        tex = GetComponent<UIWidget>();
	}

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            tex.color = pressedColor;
        }
        else
        {
            tex.color = unPressedColor;
        }
    }
}
