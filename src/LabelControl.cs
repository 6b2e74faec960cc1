/*
 * Shortens long labels and pairs each with a button that expands or collapses the full text. Start
 * sets the button captions by system language and caches each label's text and height. Later
 * clicks alternate between ShowAllText and HideMoreText by swapping the button's onClick handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class LabelControl : MonoBehaviour
{
	public UILabel[] labels;
	public List<GameObject> buttons;
	private string[] texts;
	private int[] labelsHeight;

	private bool isChinese;

	// Use this for initialization
	void Start ()
	{
		if (Application.systemLanguage.ToString () == "Chinese") {
			isChinese = true;
			foreach (var b in buttons) {
				b.GetComponent<UILabel> ().text = "更多...";
			}
		} else {
			foreach (var b in buttons) {
				b.GetComponent<UILabel> ().text = "More...";
			}
		}
		texts = new string[labels.Length];
		labelsHeight = new int[labels.Length];
		for (int i = 0; i < labels.Length; i++) {
			texts [i] = labels [i].text;
			labelsHeight [i] = labels [i].height;
			// A 60-character text becomes its first 46 characters plus "...", 49 in all; texts of
			// 48 or fewer are left as they are.
			if (labels [i].text.Length > 48) {
				labels [i].text = labels [i].text.Substring (0, 46) + "...";
				buttons [i].gameObject.SetActive (true);
				UIEventListener.Get (buttons [i].gameObject).onClick = ShowAllText;
			}
		}
	}

	void ShowAllText (GameObject go)
	{
		// buttons[i] pairs with labels[i], so the clicked button's position picks the label and
		// its cached text.
		int index = buttons.IndexOf (go);
		labels [index].overflowMethod = UILabel.Overflow.ResizeHeight;
		labels [index].text = texts [index];
		if (isChinese) {
			go.GetComponent<UILabel> ().text = "收起...";
		} else {
			go.GetComponent<UILabel> ().text = "Close...";
		}
		UIEventListener.Get (go).onClick = HideMoreText;
	}

	void HideMoreText (GameObject go)
	{
		int index = buttons.IndexOf (go);
		labels [index].overflowMethod = UILabel.Overflow.ClampContent;
		labels [index].text = labels [index].text.Substring (0, 46) + "...";
		if (isChinese) {
			go.GetComponent<UILabel> ().text = "更多...";
		} else {
			go.GetComponent<UILabel> ().text = "More...";
		}
		UIEventListener.Get (go.gameObject).onClick = ShowAllText;
		// Restores the cached height after ClampContent, undoing the growth caused by
		// ResizeHeight.
		labels [index].height = labelsHeight [index];
	}
}
