/*
 * Stores an arbitrary object on a prefab instance and wires its click handler, so the handler can
 * read that object back through GetClickParam.
 */
using UnityEngine;

public class PreFabClickParamScript : MonoBehaviour {

    private object param;
	void Start ()
    {
       
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void SetClickParam(object param, UIEventListener.VoidDelegate d)
    {
        this.param = param;
        UIEventListener.Get(this.gameObject).onClick = d;
    }

    public object GetClickParam()
    {
        return param;
    }
}
