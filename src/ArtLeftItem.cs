/*
 * Plain data holder: two counts, item names, a grid and a selection flag.
 */
using UnityEngine;

public class ArtLeftItem : MonoBehaviour {
	public int ItemCount;
	public int Count;
	public string[] ItemName;
	public UIGrid grid;
	public bool isSelect;
}
