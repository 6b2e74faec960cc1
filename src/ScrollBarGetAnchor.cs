/*
 * On Start, anchors this sprite's top edge to the bottom of the top bar (relative 0) and its
 * bottom edge to the top of the bottom bar (relative 1), then toggles the object off and on.
 */
using UnityEngine;

public class ScrollBarGetAnchor : MonoBehaviour
{
    Transform m_transform;
    public GameObject YXTopbar;
    public GameObject YXBottombar;
    UIRect rect;
    void Start()
    {
        m_transform = transform;
        rect = GetComponent<UISprite>();

        rect.topAnchor.target = YXTopbar.transform;
        rect.topAnchor.Set(0, 0);


        rect.bottomAnchor.target = YXBottombar.transform;
        rect.bottomAnchor.Set(1, 0);
	
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
}
