/*
 * Hooks a close button that hides the button's parent. It also turns off drag-scrolling on Mask
 * and ClosedSprite once both carry a UIDragScrollView.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CloseWindow : MonoBehaviour
{
    public GameObject close_Btn;
    public GameObject Mask;
    public GameObject ClosedSprite;

    void OnEnable()
    {
        UIEventListener.Get(close_Btn).onClick = CloseApply;

        StartCoroutine("EnableScroll");

    }

    IEnumerator EnableScroll()
    {
        // Waits one fixed step at a time until both objects have the component, because the lines
        // after it need both to exist.
        while ((Mask.GetComponent<UIDragScrollView>() == null) || (ClosedSprite.GetComponent<UIDragScrollView>() == null))
        {
            yield return new WaitForFixedUpdate();
        }
        Mask.GetComponent<UIDragScrollView>().enabled = false;
        ClosedSprite.GetComponent<UIDragScrollView>().enabled = false;
    }

    void CloseApply(GameObject obj)
    {
        obj.transform.parent.gameObject.SetActive(false);
    }

}
