/*
 * Shows a search keyword and sizes this widget to match the label's width.
 */
using UnityEngine;

public class SearchKeySet : MonoBehaviour {
    public GameObject Label;
    public void SetKey(string text) {
        Label.GetComponent<UILabel>().text = string.Empty + text;
        gameObject.GetComponent<UIWidget>().width = Label.GetComponent<UILabel>().width;
    }
}
