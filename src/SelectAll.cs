/*
 * Sends the select-all checkbox's current toggle value to the checkBox delegate on each click.
 */
using UnityEngine;

public class SelectAll : MonoBehaviour
{

		public GameObject checkBoxBtn;

		public checkBoxDele checkBox;

		// Use this for initialization
		private void Start ()
		{
				UIEventListener.Get (checkBoxBtn).onClick = checkBoxHandler;
		}
		
		public void checkBoxHandler (GameObject go)
		{
				// The clicked object must carry a UIToggle.
				bool check = go.GetComponent<UIToggle> ().value;
				checkBox (check);
		}
		
		public delegate void checkBoxDele (bool value);
}
