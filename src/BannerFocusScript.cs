using UnityEngine;
using System.Collections.Generic;

public class BannerFocusScript : MonoBehaviour
{
    public GameObject focusPrefab;
    public GameObject focusContainer;
    List<GameObject> focusList = new List<GameObject>();

    private float marginX = 30f;
    /// <summary>
    /// Adds num dots spaced 30 apart, only the first on, all in toggle group 1 so one is on at a
    /// time.
    /// </summary>
    public void SeFocus(int num)
    {
        for (int i = 0; i < num; i++)
        {

            GameObject ob = NGUITools.AddChild(focusContainer, focusPrefab);
            if (i == 0)
            {
                ob.GetComponent<UIToggle>().startsActive = true;
            }
            else
            {
                ob.GetComponent<UIToggle>().startsActive = false;
            }
            ob.GetComponent<UIToggle>().group = 1;
            ob.transform.localPosition = new Vector3(i * marginX, 0, 0);
            focusList.Add(ob);
        }
        // Centres the row: for three dots, -30*2/2 = -30, putting the middle dot at 0.
        focusContainer.transform.localPosition = new Vector3(-marginX * (num - 1) / 2, 0, 0);
    }
    public void ChangeStatus(int index)
    {
        // Out-of-range indexes are ignored, including -1 from IndexOf.
        if (index >= 0 && index < focusList.Count)
        {
            focusList[index].GetComponent<UIToggle>().value = true;
        }
    }
}
