/*
 * Shows the detail page of one audition course. PreOpen reads the course id (and an optional jwd
 * string) from the open data, shows the top-bar collection button only for logged-in users, and
 * posts the id to auditionCource/listInfo.do. When the reply arrives, AuditionCourceSuccess fills
 * the labels, the map and the teacher list, and keeps the course record in ac and the registration
 * flag in joined for GoEva. ShowTeachers builds one prefab per teacher and SetPosTeachers stacks
 * them with anchors. About 0.15 s later, ReSign toggles the page object and starts the banner and
 * teacher image downloads.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AuditionDetail : YXPage
{

    public GameObject addressObj;
    public GameObject teacherPrefab;
    public UISprite teachers;
    public UISprite courseSprite;

    /// <summary>
    /// Teacher instances created by ShowTeachers, in server order; SetPosTeachers chains their
    /// anchors in this same order.
    /// </summary>
    List<GameObject> teacherPrefabs;

    public UILabel courseName;//课程名称
    public UILabel orgName; //机构名称
    public UILabel address; //上课地址
    public UILabel sutForAge;//适合年龄
    public UILabel timePreCourse;//每节课时长
    public UILabel detail;//详情
    public UITexture[] bannarTexture;
    /// <summary>
    /// teacherImgs and teacherImgsPath are parallel arrays: index i holds the texture slot and the
    /// image path of teacher i. ShowTeachers fills them and ReSign reads them.
    /// </summary>
    UITexture[] teacherImgs;
    string[] teacherImgsPath;
    ActivityList ac;
    bool joined;//是否报名了该试听课(可以打分)

    GameObject topBtnCollection;

    /// <summary>
    /// Location string passed in under "jwd" and handed to the map script; it stays null when the
    /// open data lacks that key.
    /// </summary>
    string jwd;

    public override bool PreOpen(Dictionary<string, System.Object> data = null)
    {
        teacherPrefabs = new List<GameObject>();

        // The open data must hold a boxed long under "id"; a missing key or another boxed type
        // throws here, before any UI is built.
        long id = (long)data["id"];
        if (data.ContainsKey("jwd")) jwd = (string)data["jwd"];


        topBtnCollection = AddTopBarChild("TopBtnCollection");
        if (UserAccountInformation.isLogin)
        {
            topBtnCollection.SetActive(true);
            // Only logged-in users see the button and trigger the query for this id's collection
            // state.
            topBtnCollection.transform.GetChild(0).GetComponent<TopBtnCollection>().GetCollectionState(id, 3);
        }
        else
        {
            topBtnCollection.SetActive(false);
        }


        Dictionary<string, object> dic = new Dictionary<string, object> { { "acId", id} };

        // The reply drives the rest of the page: on success AuditionCourceSuccess fills the fields
        // that ReSign later depends on.
        Http.Post<AuditionCourceDetailModel>(string.Empty, "auditionCource/listInfo.do", dic, AuditionCourceSuccess, FailCallback, ErrCallback, false);

        // The base PreOpen receives null, so the open data is not passed on.
        return base.PreOpen(null);
    }



    public override void OnOpen(Dictionary<string, System.Object> data = null)
    {
        
        AddTopBarChild("TopBtnBack");
        AddTopBarChild("TopShare");
        AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("试听详情");
        AddBottomBarChild("OrgDetailsBottom");
    }

    void AuditionCourceSuccess(AuditionCourceDetailModel result)
    {
        // A colState of 1 swaps the collection button's sprite; topBtnCollection is created in
        // PreOpen, so PreOpen must have run before this callback.
        if (result.colState == 1)
        {
            topBtnCollection.GetComponentInChildren<UISprite>().spriteName = "图标-试听-收藏";
        }
        ac = result.ac;
        joined = result.regState == 1;
        ObletroTool.InitMapScript(addressObj, jwd, ac.organizationName);
        orgName.text = result.orgName;
        address.text = ac.addr;
        // The age range is shown only when minAge has a value; for example, 3 and 6 give "3-6岁".
        // maxAge is printed as it is.
        if (ac.minAge.HasValue)
            sutForAge.text = ac.minAge.ToString() + "-" + ac.maxAge.ToString() + "岁";
        if (ac.onceDuration != null)
            timePreCourse.text = ac.onceDuration + "分钟/课";
        detail.text = ac.content;
        // Anchoring the course sprite's bottom 12 units below the detail label lets the background
        // follow the content text; the disable/enable pair that follows re-runs the widget's
        // enable logic after the anchor change.
        courseSprite.bottomAnchor.target = detail.transform;
        courseSprite.bottomAnchor.Set(0f, -12f);
        this.courseSprite.enabled = false;
        this.courseSprite.enabled = true;
        if (result.list_tea != null)
        {
            ShowTeachers(result.list_tea);
        }

        // Image loading waits 0.15 s, until after this layout work; ac must be set before ReSign
        // runs.
        Invoke("ReSign", 0.15f);
    }
    //给试听课打分
    public void GoEva(GameObject go)
    {
        // Uses ac and joined from the latest detail reply; until that reply arrives, ac is null
        // and this call throws.
        OrgEva.Open(MarkType.AuditionCource, ac.id, joined, ac.title, null);
    }

    /// <summary>
    /// 授课老师
    /// </summary>
    void ShowTeachers(List<Teacher> ts)
    {
        // Both arrays are sized to the teacher count, so index i matches ts[i]; the images
        // themselves are fetched later in ReSign.
        teacherImgs = new UITexture[ts.Count];
        teacherImgsPath = new string[ts.Count];
        for (int i = 0; i < ts.Count; i++)
        {
            GameObject t = NGUITools.AddChild(teachers.gameObject, teacherPrefab);
            teacherImgs[i] = t.transform.FindChild("Texture").GetComponent<UITexture>();
            teacherImgsPath[i] = ts[i].img;
            t.transform.FindChild("Label_TeacherName").GetComponent<UILabel>().text = ts[i].name;
            // The prefab's LabelControl must hold at least two labels: index 0 takes
            // characteristics and index 1 takes aptitude.
            UILabel[] lbs = t.GetComponent<LabelControl>().labels;
            lbs[0].text = ts[i].characteristics;
            lbs[1].text = ts[i].aptitude;
            teacherPrefabs.Add(t);
        }
        SetPosTeachers(teacherPrefabs);
    }



    /// <summary>
    /// Stacks the teacher widgets vertically under the teachers sprite by their heights. It then
    /// anchors each widget to the one above it, and the container's bottom to the last one, so the
    /// container stretches to fit. It does nothing for an empty list.
    /// </summary>
    void SetPosTeachers(List<GameObject> teacherPrefabs)
    {
        if (teacherPrefabs.Count > 0)
        {
            List<int> width = new List<int>();
            foreach (GameObject g in teacherPrefabs)
            {
                width.Add(g.GetComponent<UIWidget>().height);
            }
            // The first item is centred half its height below the origin: a height of 200 gives y
            // = -100.
            teacherPrefabs[0].transform.localPosition = new Vector3(0f, -(width[0] / 2), 0f);
            UIWidget w = teacherPrefabs[0].GetComponent<UIWidget>();
            w.topAnchor.target = teachers.transform;
            w.topAnchor.Set(1f, 0f);
            for (int i = 1; i < teacherPrefabs.Count; i++)
            {
                // Each next centre sits half the previous height plus half its own height below
                // the previous centre. With heights 200 and 160 and the first item at -100, the
                // second lands at -100 - 100 - 80 = -280. Integer division drops odd halves.
                teacherPrefabs[i].transform.localPosition = new Vector3(0f, teacherPrefabs[i - 1].transform.localPosition.y - width[i - 1] / 2 - teacherPrefabs[i].GetComponent<UIWidget>().height / 2, 0f);
                w = teacherPrefabs[i].GetComponent<UIWidget>();
                w.topAnchor.target = teacherPrefabs[i - 1].transform;
                w.topAnchor.Set(0f, 0f);
            }
            // The container's bottom follows the last teacher, so the teachers block ends where
            // the list ends.
            teachers.bottomAnchor.target = teacherPrefabs[teacherPrefabs.Count - 1].transform;
            teachers.bottomAnchor.Set(0f, 0f);
        }
    }

    void ReSign()
    {
        // Deactivating and reactivating the page re-runs OnDisable and OnEnable on it and on its
        // active children before the images load.
        gameObject.SetActive(false);
        gameObject.SetActive(true);

        if (ac.imgs != null)
        {
            // ac.imgs is a comma-separated list, and banner i gets entry i. Entries beyond
            // bannarTexture.Length are ignored, and banners beyond the entry count are left
            // untouched.
            string[] imgs = ac.imgs.Split(',');
            for (int i = 0; i < bannarTexture.Length; i++)
            {
                // The try covers only starting the coroutine; errors inside the download happen
                // later and are not caught here.
                try
                {
                    if (i < imgs.Length)
                    {
                        StartCoroutine(DownLoadPic.GetImg(imgs[i], bannarTexture[i]));
                       
                    }

                }
                catch (Exception ex)
                {
                    Debug.LogWarning(ex.Message);
                }
            }

        }
        // teacherImgs is null when the reply had no teacher list, and then the teacher images are
        // skipped.
        if (teacherImgs != null)
        {
            for (int i = 0; i < teacherImgs.Length; i++)
            {
                StartCoroutine(DownLoadPic.GetImg(teacherImgsPath[i], teacherImgs[i]));
            }
        }
    }
}
