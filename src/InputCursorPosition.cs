/*
 * While the attached UIInput is selected, moves its cursor to the end of the label text every
 * frame, so it cannot stay mid-text.
 */
using UnityEngine;

public class InputCursorPosition : MonoBehaviour {

	private UIInput input;

	void Start () {
		input = GetComponent<UIInput>();
	}
	
	// Update is called once per frame
	void Update () {
	    if (input != null && input.isSelected)
        {
            // Text length puts the cursor after the last character; for example, "abc" gives
            // position 3.
            input.cursorPosition = input.label.text.Length;
        }
	}
}
