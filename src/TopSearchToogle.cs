/*
 * On each enable, makes the two toggles mutually exclusive, takes the first toggle's current value
 * as the choice and records it in isToggleLeft.
 */
using UnityEngine;

public class TopSearchToogle : MonoBehaviour {
	public UIToggle[] toggles;
	private bool isToggleLeft = true;
	void OnEnable()
	{
		SetToogle ();
		if (isToggleLeft) {
			toggles[0].value=true;
		}
		else{
			toggles[0].value=false;
		}
	}
	void SetToogle()
	{
		if (toggles [0].value) {
			toggles[0].value=true;
			toggles[1].value=false;
			isToggleLeft=true;
		}
		else{
			toggles[0].value=false;
			toggles[1].value=true;
			isToggleLeft=false;
		}
	}
}
