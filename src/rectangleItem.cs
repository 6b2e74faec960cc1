/*
 * Component exposing a GameObject reference, rectObj, and a resetView method taking a height and a
 * description.
 */
using UnityEngine;


public class rectangleItem : MonoBehaviour
{
    public GameObject rectObj;
    public void resetView(float rectH,string des)
    {
    }
}
