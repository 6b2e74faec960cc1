using UnityEngine;

/// <summary>
/// Turns the input's submit event into a newline, so pressing Enter keeps editing instead of ending
/// input.
/// </summary>
public class UiInputNewLine : MonoBehaviour 
{

    public GameObject inputObj;             

	// Use this for initialization
	void Start () 
	{
        UIInput input = inputObj.GetComponent<UIInput>();
        input.onSubmit.Add(new EventDelegate(this, "OnEnter"));
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
    public void OnEnter()
    {
        UIInput input = inputObj.GetComponent<UIInput>();
        input.value += "\n";
        // Selection is restored so typing continues after the newline.
        input.isSelected = true;
    }
}
