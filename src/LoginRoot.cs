using UnityEngine;

public class LoginRoot : MonoBehaviour
{
    public GameObject loginPanel;
    private GameObject loginInstance;

    // Use this for initialization
    private void Start()
    {
        // Instantiates the login panel prefab under this object once, at start.
        this.loginInstance = NGUITools.AddChild(this.gameObject, this.loginPanel);
        Debug.Log("LoginRoot");
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
