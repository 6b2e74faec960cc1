/*
 * When disabled, empties the input and restores the label to msg.
 */
using UnityEngine;

public class ClearVaule : MonoBehaviour {
	public UIInput input;
	public UILabel label;
	public string msg;

	void OnDisable () {
		input.value = string.Empty;
		label.text = msg;
	}
}
