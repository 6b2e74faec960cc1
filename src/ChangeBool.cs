/*
 * On start, finds the scene object named Mine_content(Clone) and registers BtnOnclick as this
 * object's NGUI click handler.
 */
using UnityEngine;

public class ChangeBool : MonoBehaviour {
    public GameObject Mine_content;//获取content引用

    // Use this for initialization
    public void Start() {
        Mine_content = GameObject.Find("Mine_content(Clone)");
        UIEventListener.Get(this.gameObject).onClick = BtnOnclick;
    }

    public void BtnOnclick(GameObject go) {
        
    }
}
