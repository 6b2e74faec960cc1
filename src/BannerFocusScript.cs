using UnityEngine;
using System.Collections.Generic;

public class BannerFocusScript : MonoBehaviour
{
    public GameObject focusPrefab;
    public GameObject focusContainer;
    List<GameObject> focusList = new List<GameObject>();

    private float marginX = 30f;
    /// <summary>
    /// Adds count dots spaced 30 apart, only the first on, all in toggle group 1 so one is on at a
    /// time.
    /// </summary>
    public void SeFocus(int count)
    {
        for (int i = 0; i < count; i++)
        {

            GameObject dot = NGUITools.AddChild(focusContainer, focusPrefab);
            if (i == 0)
            {
                dot.GetComponent<UIToggle>().startsActive = true;
            }
            else
            {
                dot.GetComponent<UIToggle>().startsActive = false;
            }
            dot.GetComponent<UIToggle>().group = 1;
            dot.transform.localPosition = new Vector3(i * marginX, 0, 0);
            focusList.Add(dot);
        }
        // Centres the row: for three dots, -30*2/2 = -30, putting the middle dot at 0.
        focusContainer.transform.localPosition = new Vector3(-marginX * (count - 1) / 2, 0, 0);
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
