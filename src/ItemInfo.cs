/*
 * Data for one selectable filter entry: id, string value, label and select/unselect colours.
 */
using UnityEngine;

public class ItemInfo : MonoBehaviour {
	public int ItemId;//点击需要比较
	public bool isSelect;//是不是选中
	public GameObject Select;
	public GameObject UnSelect;
	public UILabel name;
	public Color32 selectColor;
	public Color32 unSelectColor;
	public string value;
}
