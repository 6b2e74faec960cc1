/*
 * On submit with a non-empty value, logs the key and opens the classify search page; the value
 * itself is not passed on.
 */
using UnityEngine;

public class TopSearchInput : MonoBehaviour {

	public void OnSubmit ()
    {
        if (!string.IsNullOrEmpty(gameObject.GetComponent<UIInput>().value))
        {

            P.Log("---------------search key === " + gameObject.GetComponent<UIInput>().value);

            PageJump.ToPage("Home/SearchByClassify", null);
        }
	}
}
