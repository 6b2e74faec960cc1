/*
 * Turns the centering component on one second after activation; deactivation switches it off and
 * cancels any pending switch-on.
 */
using UnityEngine;

public class CenterChild : MonoBehaviour {
	public UICenterOnChild centerChild;
	void OnDisable()
	{
		centerChild.enabled = false;
		CancelInvoke ("SetEnable");
	}
	void OnEnable()
	{
		Invoke ("SetEnable", 1f);
	}

	void SetEnable()
	{
		centerChild.enabled = true;
	}
}
