using UnityEngine;

/// <summary>
/// Register form: while one of its inputs is being edited the form moves up by moveupY so the
/// keyboard does not cover it; ClearValue empties the inputs and puts their hints back.
/// </summary>
public class InputLabelMoveupScript : MonoBehaviour
{
    public UIInput[] inputs;
    public float moveupY = 200f;
    private string[] hints;
    private Vector3 startPosition;

    void Awake()
    {
        if (inputs == null || inputs.Length == 0)
        {
            inputs = GetComponentsInChildren<UIInput>(true);
        }
        // Each input's first child is its hint label.
        hints = new string[inputs.Length];
        for (int i = 0; i < inputs.Length; i++)
        {
            hints[i] = inputs[i].transform.GetChild(0).GetComponent<UILabel>().text;
        }
        startPosition = transform.localPosition;
    }

    void Update()
    {
        bool editing = false;
        for (int i = 0; i < inputs.Length; i++)
        {
            editing |= inputs[i].isSelected;
        }
        transform.localPosition = editing ? startPosition + new Vector3(0, moveupY, 0) : startPosition;
    }

    public void ClearValue()
    {
        for (int i = 0; i < inputs.Length; i++)
        {
            inputs[i].value = string.Empty;
            inputs[i].transform.GetChild(0).GetComponent<UILabel>().text = hints[i];
        }
    }
}
