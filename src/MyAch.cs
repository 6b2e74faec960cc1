/*
 * Weekly-ranking achievements page. OnOpen moves the page to y 75, adds the title and back button,
 * starts an empty pwlist, and posts the user's id to practice/week.do. AchSuccCallback keeps the
 * histories that have a personId and shows a message when none remain. Otherwise it builds one
 * AchItem per entry under Grid with its rank, rank badge, weekly practice hours and week number,
 * then repositions the grid and registers the new colliders for scroll dragging.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class MyAch : YXPage {
    public GameObject AchItem;
    public GameObject[] Grids;
    public GameObject[] Modules;
    public int index = 0;
    public bool []isShow;
    public GameObject Grid;
    public List<PracticeWeekHistory> pwlist;
    public override void OnOpen(Dictionary<string, object> data)
    {
        init();
        var form = new Dictionary<string, object>();
        form.Add("id", UserAccountInformation.id);
        Http.Post<PracticeWeekHistoryHttpGetModel>(string.Empty,"practice/week.do", form, AchSuccCallback, FailCallback, ErrCallback, false, null);
    }
    public void init()
    {
        gameObject.transform.localPosition = new Vector3(0, 75, 0);
        AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("周排名成就");
        AddTopBarChild("TopBtnBack");
        // Recreated on each open, so entries from an earlier response are not kept.
        pwlist = new List<PracticeWeekHistory>();
    }
    public void AchSuccCallback(PracticeWeekHistoryHttpGetModel result){
        // A MissingReferenceException thrown while building, as when a Unity object is destroyed
        // meanwhile, is caught and ignored; items already added stay.
        try
        {
        for(int i = 0 ; i < result.histories.Count;i++)
        {
            // While the page is inactive every entry is skipped, so pwlist stays empty and the
            // no-achievements message follows.
            if (gameObject.activeInHierarchy == false)
            {
                continue;
            }
            if(result.histories[i].personId != null)
            {
                pwlist.Add(result.histories[i]);
            }

        }
        Debug.Log(pwlist.Count);
        if(pwlist.Count == 0)
        {
            YXFrame.Instanse().ShowMsgBox("抱歉，您还没有成就。");
        }
        else
        {
            for (int i = 0; i < pwlist.Count; i++)
            {
                if (gameObject.activeInHierarchy == false)
                {
                    // Stops mid-build if the page is deactivated, leaving the items already added
                    // and skipping the reposition.
                    return;
                }
                GameObject aitem = NGUITools.AddChild(Grid, AchItem);
                aitem.transform.FindChild("Level").GetComponent<UILabel>().text = "第" + pwlist[i].rank + "名";
                // Badge child by rank: 1, 2 and 3 use children 0 to 2; up to 10 uses 3, 25 uses 4,
                // 50 uses 5, 100 uses 6, 1000 uses 7; anything else, including 0 or below, uses 8.
                // Rank 30 shows child 5.
                switch (pwlist[i].rank)
                {
                    case 1:
                        {
                            aitem.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                            break;
                        }
                    case 2:
                        {
                            aitem.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
                            break;
                        }
                    case 3:
                        {
                            aitem.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
                            break;
                        }
                    default:
                        {
                            if (pwlist[i].rank <= 10)
                            {
                                aitem.transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
                            }
                            else if (pwlist[i].rank <= 25)
                            {
                                aitem.transform.GetChild(0).GetChild(4).gameObject.SetActive(true);
                            }
                            else if (pwlist[i].rank <= 50)
                            {
                                aitem.transform.GetChild(0).GetChild(5).gameObject.SetActive(true);
                            }
                            else if (pwlist[i].rank <= 100)
                            {
                                aitem.transform.GetChild(0).GetChild(6).gameObject.SetActive(true);
                            }
                            else if (pwlist[i].rank <= 1000)
                            {
                                aitem.transform.GetChild(0).GetChild(7).gameObject.SetActive(true);
                            }
                            else
                            {
                                aitem.transform.GetChild(0).GetChild(8).gameObject.SetActive(true);
                            }

                            break;
                        }
                }

                // Treats duration as milliseconds, 3,600,000 per hour; e.g. 7,200,000 shows as 2
                // hours.
                aitem.transform.FindChild("PracticeTime").GetComponent<UILabel>().text = "一周累计练习" + pwlist[i].duration / (1000*60*60) + "小时";

                aitem.transform.FindChild("Weeks").GetComponent<UILabel>().text = "第" + pwlist[i].countPeriodId + "周";

            }
            Grid.GetComponent<UIGrid>().repositionNow = true;
            // Runs after all items exist, so every BoxCollider under the page, the new items'
            // included, is passed on for scroll dragging.
            AddYXBodyScrollViewDrag(GetComponentsInChildren<BoxCollider>());
        }
        }catch(MissingReferenceException)
        {

        }


    }
}
