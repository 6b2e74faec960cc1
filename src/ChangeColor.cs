/*
 * Plays the attached color tween forward on each click and rewinds it one second after it
 * finishes.
 */
using UnityEngine;

public class ChangeColor : MonoBehaviour {
	private TweenColor tc;
	private UITexture t;
	private Color currentColor;

	void Start () {
		tc = GetComponent<TweenColor>();
		t = GetComponent<UITexture>();
		currentColor = t.color;
	}
	void OnClick()
	{
		// The reset handler is added only while the list is empty, so repeated clicks don't stack
		// callbacks.
		if (tc.onFinished == null||tc.onFinished.Count == 0) {
			tc.onFinished.Add(new EventDelegate(this,"Reset"));
		}
		tc.PlayForward();
	}
	private void Reset(){
		tc.Invoke("ResetToBeginning",1);
	}
}
