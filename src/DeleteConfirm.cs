/*
 * Backs a delete confirmation bar. Both buttons get fixed names and pass the clicked object to the
 * click delegate, while setView enables the confirm button and shows the selected count.
 */
using UnityEngine;

public class DeleteConfirm : MonoBehaviour
{

		public GameObject cancelBtn;

		public GameObject confirmBtn;

		public ClickDele click;
	
		private UILabel confirmUILable;
		
		private UIButton confirmUIButton;

		// Use this for initialization
		private void Awake ()
		{
				cancelBtn.name = "cancelBtn";
				confirmBtn.name = "confirmBtn";
				confirmUILable = confirmBtn.GetComponent<UILabel> ();
				confirmUIButton = confirmBtn.GetComponent<UIButton> ();
				
				UIEventListener.Get (cancelBtn).onClick += clickHandler;
				UIEventListener.Get (confirmBtn).onClick += clickHandler;
		}
		
		/// <summary>
		/// With count 3 the label reads 删除(3) in red and the button is clickable; zero or less
		/// greys it and disables it.
		/// </summary>
		public void setView (int count)
		{
				if (count > 0) {
						confirmUIButton.isEnabled = true;
						confirmUILable.text = "[ff2400]删除(" + count + ")[-]";
						
				} else {
						confirmUIButton.isEnabled = false;
						confirmUILable.text = "[c0c0c0]删除(0)[-]";
				}
		}
		
		public void clickHandler (GameObject go)
		{
				// click must be assigned before either button is pressed.
				click (go);
		}
		
		public delegate void ClickDele (GameObject go);
}
