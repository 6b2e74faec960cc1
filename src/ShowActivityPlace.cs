/*
 * Fills a place list once from the given items: each becomes a label row 70 units below the
 * previous, and tapping one writes its address into the sign-up page's place label and hides the
 * list. Later init calls are ignored once a list is stored.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 活动地点
/// </summary>
public class ShowActivityPlace : MonoBehaviour
{
    public GameObject activityPlacePrefab;
    private List<ActivityPlace> activityPlaceList;
    public ActivitySignUp pageScript;
    public void init(List<ActivityPlace> list)
    {

        if (activityPlaceList != null)
            return;
        activityPlaceList = list;

        for (int i = 0; i < activityPlaceList.Count; i++)
        {
            GameObject g = NGUITools.AddChild(gameObject, activityPlacePrefab);
            g.GetComponent<UILabel>().text = activityPlaceList[i].addr;
            // Copied to a local so each click handler keeps its own place, not the shared loop
            // index.
            ActivityPlace ap = activityPlaceList[i];
            UIEventListener.Get(g).onClick = (GameObject o) =>
            {
                pageScript.place.text = ap.addr;
                gameObject.SetActive(false);
            };
            Vector3 pos = new Vector3(-218, 0, 0);
            pos.y = -70 * i;
            g.transform.localPosition = pos;
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
