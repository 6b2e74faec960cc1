/*
 * Destroys its own game object three seconds after Start runs.
 */
using UnityEngine;

public class DelteLevelUp : MonoBehaviour {

	void Start () {
        Invoke("Delte", 3f);
    }
    public void  Delte()
    {
        Destroy(this.gameObject);
    }
}
