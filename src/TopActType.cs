/*
 * Builds a dropdown of activity types from UserAccountInformation.actTypeList, with the first type
 * shown and selected at start. The selected id is kept as a string and read through GetID. Picking
 * an entry updates the label, hides the list and calls OnChangeSelect.
 */
using UnityEngine;

public class TopActType : MonoBehaviour
{
    public GameObject container;
    public GameObject Item;
	public UISprite BG;

    UILabel icon;

	public UIEventListener.VoidDelegate OnChangeSelect;

    /// <summary>
    /// Holds the selected type id, taken from the name of the clicked entry.
    /// </summary>
    string id="0";
    /// <summary>
    /// Indexes actTypeList[0], so the list must be loaded and non-empty before this runs.
    /// </summary>
    void Awake()
    {
        icon = GetComponentInChildren<UILabel>();
        icon.text = UserAccountInformation.actTypeList[0].name;
        for (int i = 0; i < UserAccountInformation.actTypeList.Count; i++)
        {
            GameObject go = NGUITools.AddChild(container, Item);
         
            go.GetComponent<UILabel>().text = UserAccountInformation.actTypeList[i].name;
            // Entries sit 55 units apart downward: the entry at index 3 is at y = -165.
            go.transform.localPosition = new Vector3(0, -55 * i, 0);
            go.SetActive(true);
            // The GameObject name carries the type id; SetId and ShowContainer read it back from
            // there.
            go.name = UserAccountInformation.actTypeList[i].id.ToString();
            if (i == 0) {
                go.GetComponent<UILabel>().color = new Color32(81, 210, 190, 255);
            }
            UIEventListener.Get(go).onClick = SetId;
			// The background's bottom edge is anchored to the last entry, 10 units below it, so it
			// grows with the list.
			if(i == UserAccountInformation.actTypeList.Count - 1) {
				BG.bottomAnchor.target = go.transform;
				BG.bottomAnchor.Set(0,-10);
			}
        }
		id = UserAccountInformation.actTypeList[0].id.ToString ();
        UIEventListener.Get(icon.gameObject).onClick = ShowContainer;
    }

    /// <summary>
    /// OnChangeSelect is called without a null check and must be assigned before any entry is
    /// clicked.
    /// </summary>
    void SetId(GameObject go)
    {
        icon.text = go.GetComponent<UILabel>().text;
        id = go.name;
        container.SetActive(false);
		OnChangeSelect (go);
    }

    /// <summary>
    /// Opens the list and recolours every entry, highlighting the one whose name equals the current
    /// id.
    /// </summary>
    void ShowContainer(GameObject go)
    {
        container.SetActive(true);
        for (int i = 0; i < container.transform.childCount; i++ )
        {
            // The child named "BG" is skipped because it is not an entry label.
            if (container.transform.GetChild(i).name == "BG")
            {
                continue;
            } 
            else
            {
                if (container.transform.GetChild(i).name == id)
                {
                    container.transform.GetChild(i).GetComponent<UILabel>().color = new Color32(81, 210, 190, 255);
                } 
                else
                {
                    container.transform.GetChild(i).GetComponent<UILabel>().color = new Color32(255, 255, 255, 255);
                }
            }
        }
    }

	/// <summary>
	/// Returns the id as text, not a number.
	/// </summary>
	public string GetID() {
		return id;
	}
}
