/*
 * Builds the activity page's bars and, a tenth of a second later, requests the list of activity
 * types. The success callback puts each known type's image into a fixed texture slot, stores the
 * type id in that slot's name and wires a click that reads the id back and opens the list page
 * with it. Slots the request doesn't fill get fixed images. The file also holds a click component
 * that opens an activity's detail once it has an id, and a comparer that orders list items by
 * phase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivityMainPage : YXPage
{
    /// <summary>
    /// Must hold at least eight entries, since indices up to 7 are used.
    /// </summary>
    public List<UITexture> listTexture;
    private List<ActivityType> listRows;

    public ActivityMainPage()
    {

    }

    public override bool PreOpen(Dictionary<string, object> data = null)
    {
        AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("活动");
        AddTopBarChild("TopBtnMenu");
        AddBottomBarChild("BottomMenuBar").GetComponent<BottomMenuBar>().select(BottomMenuBar.MenuBarItem.Activity);
        // Invoke finds the method by its name string, so renaming DoPost stops the request without
        // a compile error.
        Invoke("DoPost", 0.1f);
        return base.PreOpen(data);
    }

    private void DoGetTexture()
    {
        StartCoroutine(DownLoadPic.GetImg("activityType/a1.png", listTexture[1]));
        StartCoroutine(DownLoadPic.GetImg("activityType/a2.png", listTexture[4]));
        StartCoroutine(DownLoadPic.GetImg("activityType/a3.png", listTexture[5]));
        StartCoroutine(DownLoadPic.GetImg("activityType/a4.png", listTexture[7]));
    }

    private void DoPost()
    {
        Http.Post<ActivityTypeModel>(string.Empty,
          "activityType/all.do",
          null,
          ActTypeSuccCallback,
          FailCallback,
          ErrCallback);
    }

    private void ActTypeSuccCallback(ActivityTypeModel result)
    {
        listRows = result.rows;

        // Only ids 1, 4, 3 and 5 are used, going to slots 0, 2, 3 and 6; for example, id 4 lands
        // in slot 2. Other ids are ignored, and a repeated id rewrites the same slot.
        for (int i = 0; i < result.rows.Count; i++)
        {
            if (result.rows[i].id == 1)
            {
                StartCoroutine(DownLoadPic.GetImg(result.rows[i].img, listTexture[0]));
                // TextureClick reads the id back from this name.
                listTexture[0].name = result.rows[i].id.ToString();
                UIEventListener.Get(listTexture[0].gameObject).onClick = TextureClick;
            }
            else if (result.rows[i].id == 4)
            {
                StartCoroutine(DownLoadPic.GetImg(result.rows[i].img, listTexture[2]));
                listTexture[2].name = result.rows[i].id.ToString();
                UIEventListener.Get(listTexture[2].gameObject).onClick = TextureClick;
            }
            else if (result.rows[i].id == 3)
            {
                StartCoroutine(DownLoadPic.GetImg(result.rows[i].img, listTexture[3]));
                listTexture[3].name = result.rows[i].id.ToString();
                UIEventListener.Get(listTexture[3].gameObject).onClick = TextureClick;
            }
            else if (result.rows[i].id == 5)
            {
                StartCoroutine(DownLoadPic.GetImg(result.rows[i].img, listTexture[6]));
                listTexture[6].name = result.rows[i].id.ToString();
                UIEventListener.Get(listTexture[6].gameObject).onClick = TextureClick;
            }
        }

        // Slots 1, 4, 5 and 7 get fixed images and no click handler.
        DoGetTexture();
       
    }

    private void TextureClick(GameObject go)
    {
        // Works only on slots whose name the success callback set to a number.
        UserAccountInformation.tempActType = int.Parse(go.name);

        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("actType", UserAccountInformation.tempActType);

        YXFrame.Instanse().ToPage("ActivityListPage", data);
    }
}


//-------------------------------------------------------------
public class ActivityPictureListItemClick : MonoBehaviour
{
    /// <summary>
    /// Stays null until SetId runs, so earlier clicks do nothing.
    /// </summary>
    long? id = null;

	void Start ()
	{
        UIEventListener.Get(this.gameObject).onClick = Click;
	}

    public void SetId(long id)
    {
        this.id = id;
    }

    private void Click(GameObject obj)
    {
        if (id != null)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("id", id);
            YXFrame.Instanse().ToPage("ActivityDetail/ActivityDetail2", data);
            P.LogGreen(id);
        }
    }
}

public class ActivityListSortRegular : IComparer<ActivityListModel.ActivityListItemData>
{
    public int Compare(ActivityListModel.ActivityListItemData x, ActivityListModel.ActivityListItemData y)
    {
        // Sorts in ascending phase order. Equal phases compare as 0, so their relative order
        // depends on the sort used.
        if (x.phase < y.phase)
        {
            return -1;
        }
        else if (x.phase == y.phase)
        {
            return 0;
        }
        return 1;
    }
}
