using UnityEngine;

public class ColockState : MonoBehaviour {

    private bool IsRunning;
    

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
