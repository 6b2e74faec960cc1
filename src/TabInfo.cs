/*
 * Holds inspector-set references and flags for one expandable tab section.
 */
using UnityEngine;

public class TabInfo : MonoBehaviour {
	public int ItemCount;
	public UIGrid grid;
	public GameObject Select;
	public bool isOpen;
	public bool isFirst;
	public UISprite ArrowsDown;
}
