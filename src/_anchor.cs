/*
 * On Awake pins this widget's bottom anchor to the scene's UI Root at highFromBottom, and on
 * disable asks the assigned table to reposition.
 */
using UnityEngine;

public class _anchor : MonoBehaviour {
	private Transform uiRoot;
	public UITable table;
	public float highFromBottom;			

	private UIWidget widget;


	void Awake () {
		uiRoot = GameObject.Find("UI Root").transform;
		this.widget = this.gameObject.transform.GetComponent<UIWidget>();
		this.widget.bottomAnchor.target = uiRoot;
		this.widget.bottomAnchor.Set(0, highFromBottom);
	}
	void OnDisable(){
		table.Reposition();
	}
}
