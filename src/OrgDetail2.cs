/*
 * Shows one organization's detail page. OnOpen nearly hides the page and builds the top and bottom
 * bars in init, then posts the organization id to organization/listInfo.do. The success callback
 * starts GetOrgDetail, a coroutine that fills the brief section, the course and discount tabs and
 * three photo albums. It yields a fixed update between steps, so the work spreads over frames. The
 * reply also sets commentStatu, joined and httpFinished, which the button handlers read later. The
 * album lists are filled by download callbacks and passed to the photo viewer when the
 * environment, teacher or activity button is pressed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class OrgDetail2 : YXPage
{
    //机构详情,评论,我要入园.

    //右侧按钮集合.
    public GameObject Comment;
    public GameObject StudyIn;

    //0框四个按钮+1环境按钮+2师资+3活动.
    public GameObject environment;
    public GameObject teachers;
    public GameObject activity;

    //左侧按钮集合.
    public GameObject topBtnCollection;

    //简介课程优惠四个物体父级.
    public GameObject Tab;

    //简介七大div.
    /// <summary>
    /// 星星的长度.
    /// </summary>
    public GameObject Stars;

    /// <summary>
    /// 地址及地图div.
    /// </summary>
    public GameObject addressObj;

    /// <summary>
    /// 帮助按钮div.
    /// </summary>
    public GameObject helpText;

    /// <summary>
    /// 合作机构VIP特慧星星父级div.
    /// </summary>
    public GameObject Grid;

    /// <summary>
    /// VIP机构div.
    /// </summary>
    public GameObject VIP;

    /// <summary>
    /// 合作机构div.
    /// </summary>
    public GameObject Hui;

    /// <summary>
    /// 特惠机构div.
    /// </summary>
    public GameObject Star;

    public GameObject CourseItem;
    public GameObject OrgAcFreeItem;

    public GameObject tehuiKechenPrefab;

    public UITexture[] Album;
    public UITexture photo;
    public UILabel orgName;
    public UILabel addr;
    public UILabel click;
    public UILabel orgbrief;

    private OrgDetailsBottom odb;
    private long orgID;//机构ID.
    private string orgJwd;//机构经纬度.

    /// <summary>
    /// 存放下载图片用的List集合.
    /// </summary>
    public List<Texture> schoolalbum;
    public List<Texture> teacheralbum;
    public List<Texture> actalbum;

    private bool httpFinished = false;  //客户端需要的图片全部下载完成后再显示页面.
    public Texture textureDef;
    TopShare topShare;
    string commentStatu;
    bool joined;//是否加入了机构(可以打分).

    public override void OnOpen(Dictionary<string, object> data = null)
    {
        EnabledScrollView(false);
        // The page stays almost invisible until GetOrgDetail sets alpha back to 1, so the empty
        // layout is not shown while the request is pending.
        this.GetComponent<UIWidget>().alpha = 0.01f;
        // data must hold "id" as a boxed long; unboxing an int or another numeric type here throws
        // an InvalidCastException.
        orgID = (long)data["id"];
        // init must run before RequestOrg, because it creates odb and topShare, which GetOrgDetail
        // writes to.
        this.init();
        RequestOrg();
    }

    private void RequestOrg()
    {
        // Cleared so that GoComment ignores clicks until this reply has been processed.
        httpFinished = false;
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("orgId", orgID);
        // On success HGOrgDetail receives the parsed OrganizationModel; failures go to
        // FailCallback or ErrCallback.
        Http.Post<OrganizationModel>(string.Empty, "organization/listInfo.do", param, HGOrgDetail, FailCallback, ErrCallback);
        // The loading indicator shown here is hidden in HGOrgDetail.
        YXFrame.Instanse().ShowLoading();
    }

    /// <summary>
    /// The loading indicator is hidden right after the coroutine starts, while later parts of the
    /// page are still being filled over the following frames.
    /// </summary>
    public void HGOrgDetail(OrganizationModel result)
    {
        try
        {
            StartCoroutine(GetOrgDetail(result));
        }
        catch (System.Exception)
        {
        }
        YXFrame.Instanse().HideLoading();
    }

    IEnumerator GetOrgDetail(OrganizationModel result)//请求过程
    {
        this.GetComponent<UIWidget>().alpha = 1;

        // commentStatu is later sent with GoComment; joined is true only when regState is exactly
        // 1.
        this.commentStatu = result.status;   //获取更新评论的状态.
        joined = result.regState == 1;

        Tab.GetComponent<TabPrefbs>().InitStart();//初始化四个分选项.
        this.AddBtnClick();

        //简介部分All Data.
        //星星长度.
        if (result.org != null)
        {
            // gradeAve uses the server's 0–10 scale; SetStartLength halves it to fit five stars.
            Stars.GetComponent<SetStarts>().SetStartLength(result.org.gradeAve);//传入长度.
        }
        //门牌地址和地图.
        ObletroTool.InitMapScript(addressObj, result.org.latitude + "," + result.org.longitude, result.org.name);
        // Names shorter than 16 characters keep the label's default size; longer ones get width
        // 480 and a label that grows in height to wrap.
        if (result.org.name.Length < 16)   //标题部分.
        {
            orgName.text = result.org.name;
        }
        else
        {
            orgName.SetDimensions(480, 32);
            orgName.overflowMethod = UILabel.Overflow.ResizeHeight;
            orgName.text = result.org.name;
        }
        topShare.contentText = "艺讯推荐机构：" + result.org.name;
        addr.text = result.org.addr;      //地址.
        click.text = result.org.click + "人浏览";   //点击数.
        orgbrief.text = result.org.brief;   //简介.

        //合作机构以及VIP机构状态控制.
        if (result.org.labelVip == 0)
        {
            VIP.SetActive(true);
        }
        // countPre is nullable, so null, zero and negative counts all skip the badge. If the page
        // has left the hierarchy, the coroutine ends here before touching anything else.
        if (result.org.countPre != null && result.org.countPre > 0 && gameObject.activeInHierarchy)
        {
            NGUITools.AddChild(Grid, Hui);
        }
        else if (!gameObject.activeInHierarchy)
        {
            yield break;
        }
        // Waits one fixed update before deciding on the second badge.
        yield return new WaitForFixedUpdate();
        if (result.org.countStar != null && result.org.countStar > 0 && gameObject.activeInHierarchy)
        {
            NGUITools.AddChild(Grid, Star);
        }
        // repositionNow makes the UIGrid lay out whichever badges were added.
        Grid.GetComponent<UIGrid>().repositionNow = true;

        //底端的触发按钮栏.
        string phone = result.org.contact.Split(new char[] { ',' })[0];
        odb.telephonenumber = phone;
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("organizationId", orgID);
        // The bottom bar sends organizationId with an evaluation of this organization.
        odb.data = data;    //评价机构用到 机构ID.
        yield return new WaitForFixedUpdate();

        //课程部分Course All Data.
        for (int i = 0; i < result.courseBriefList.Count; i++)
        {
            GameObject grid = Tab.transform.GetChild(1).GetChild(0).gameObject;
            GameObject item = NGUITools.AddChild(grid, CourseItem);

            StartCoroutine(DownLoadPic.GetImg(result.courseBriefList[i].img, item.transform.GetChild(0).GetChild(0).GetComponent<UITexture>()));//课程图片.

            item.transform.GetChild(1).GetComponent<UILabel>().text = result.courseBriefList[i].name;//课程名字.

            item.transform.GetChild(2).GetChild(0).GetComponent<UILabel>().text = result.courseBriefList[i].addr;//门牌.

            item.transform.GetChild(3).GetComponent<UILabel>().text = result.courseBriefList[i].click + "人浏览";//浏览数.

            // As with the organization badge, a labelPre of 0 turns child 4 on.
            if (result.courseBriefList[i].labelPre == 0)   //香槟.
            {
                item.transform.GetChild(4).gameObject.SetActive(true);
            }

            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("id", result.courseBriefList[i].id);
            // Tapping the item's bg opens the course detail page, passing the course id.
            item.transform.FindChild("bg").GetComponent<PageJumpOnClick>().data = param;
            item.transform.FindChild("bg").GetComponent<PageJumpOnClick>().path = "Org/CourseDetail2.0/CourseDetail2.0";

            //添加地图脚本.
            GameObject mapObj = item.transform.FindChild("SpriteMap").gameObject;
            GameObject addrObj = mapObj.transform.FindChild("Addr").gameObject;
            // Every course item shows the organization's address and map location, not a location
            // of its own.
            addrObj.GetComponent<UILabel>().text = result.org.addr;
            string jwd = result.org.latitude + "," + result.org.longitude;
            ObletroTool.InitMapScript(mapObj, jwd, result.org.name);
            ObletroTool.InitMapScript(addrObj, jwd, result.org.name);
            // The grid is laid out again after each item and the coroutine waits a fixed update,
            // so items appear one per step.
            grid.GetComponent<UIGrid>().Reposition();
            yield return new WaitForFixedUpdate();
        }

        //优惠Activity All Data.
        if (result.disCourseBriefList != null)
        {
            for (int i = 0; i < result.disCourseBriefList.Count; i++)
            {
                GameObject grid = Tab.transform.GetChild(2).GetChild(0).gameObject;
                GameObject item = NGUITools.AddChild(grid, tehuiKechenPrefab);
                // Discount items are placed by hand 184 units apart; for example, the third item
                // (i = 2) sits at y = -368.
                item.transform.localPosition = new Vector3(0, -i * 184, 0);
                StartCoroutine(DownLoadPic.GetImg(result.disCourseBriefList[i].img, item.transform.FindChild("TextureKechen").GetComponent<UITexture>()));
                GameObject prefab = item;

                //课程名称
                ObletroTool.SetChildLabelText(prefab, "LabelKechenName", result.disCourseBriefList[i].name, false, 12);

                //价格
                ObletroTool.SetChildLabelText(prefab, "LabelPrice", "价格：" + result.disCourseBriefList[i].amount + "元", false, 16);

                //优惠360
                ObletroTool.SetChildLabelText(prefab, "LabelYouhuiDescription", ObletroTool.GetPriceYouhuiDescription((int)result.disCourseBriefList[i].discountType, (float)result.disCourseBriefList[i].discount), true, 14);

                //浏览人数
                ObletroTool.SetChildLabelText(prefab, "LabelNumSee", result.disCourseBriefList[i].click + "人浏览", true, 14);

                //特惠认证小标识
                GameObject smallflag = prefab.transform.FindChild("SpriteRenzhenFlag").gameObject;
                // The certified flag shows only when labelVip is present and equals 0.
                smallflag.SetActive(result.disCourseBriefList[i].labelVip != null && result.disCourseBriefList[i].labelVip == 0);

                //距离
                ObletroTool.SetChildLabelText(prefab, "LabelDistance", ObletroTool.GetOrgDistance(result.org.longitude, result.org.latitude), true, 14);

                Dictionary<string, object> param = new Dictionary<string, object>();

                param.Add("id", result.disCourseBriefList[i].id);
                // The detail page receives the location as "latitude,longitude", the reverse of
                // the order used in the line above.
                param.Add("jwd", result.org.latitude + "," + result.org.longitude);

                // The click handler is added at run time here, whereas the course items reuse a
                // PageJumpOnClick already on their bg child.
                PageJumpOnClick script = prefab.AddComponent<PageJumpOnClick>();
                script.data = param;
                script.path = "TehuiKechenXiangqin_Page";
                yield return new WaitForFixedUpdate();
            }
        }
        StartCoroutine(DownLoadPic.GetImg(result.org.img, photo));

        // The first school photo goes straight into the Album[0] thumbnail, or textureDef if it
        // fails. Every photo, the first included, is downloaded again into schoolalbum, which
        // fills in the order the downloads complete.
        if (result.schoolPhotoList.Count != 0)
        {
            // The list is replaced only when photos exist; with none, schoolalbum keeps whatever
            // value it had before.
            schoolalbum = new List<Texture>();
            StartCoroutine(DownLoadPic.GetImg(result.schoolPhotoList[0].img, Album[0], null, () =>
            {
                Album[0].mainTexture = textureDef;
                Debug.LogWarning("未能下载" + result.schoolPhotoList[0].img);
            }));
            for (int i = 0; i < result.schoolPhotoList.Count; i++)
            {
                StartCoroutine(DownLoadPic.GetImg(result.schoolPhotoList[i].img, (Texture t) =>
                {
                    schoolalbum.Add(t);
                }));
            }
        }


        // Same pattern as the school photos, using Album[1] and teacheralbum.
        if (result.TeacherPhotoList.Count != 0)
        {
            teacheralbum = new List<Texture>();
            StartCoroutine(DownLoadPic.GetImg(result.TeacherPhotoList[0].img, Album[1], null, () =>
            {
                Album[1].mainTexture = textureDef;
                Debug.LogWarning("未能下载" + result.TeacherPhotoList[0].img);
            }));
            for (int i = 0; i < result.TeacherPhotoList.Count; i++)
            {
                StartCoroutine(DownLoadPic.GetImg(result.TeacherPhotoList[i].img, (Texture t) =>
                {
                    teacheralbum.Add(t);
                }));
            }
        }

        // Same pattern again, using Album[2] and actalbum.
        if (result.ActivityPhotoList.Count != 0)
        {
            actalbum = new List<Texture>();
            StartCoroutine(DownLoadPic.GetImg(result.ActivityPhotoList[0].img, Album[2], null, () =>
            {
                Album[2].mainTexture = textureDef;
                Debug.LogWarning("未能下载" + result.ActivityPhotoList[0].img);
            }));
            for (int i = 0; i < result.ActivityPhotoList.Count; i++)
            {
                StartCoroutine(DownLoadPic.GetImg(result.ActivityPhotoList[i].img, (Texture t) =>
                {
                    actalbum.Add(t);
                }));
            }
        }

        // Set once every download has been started, not when they finish, so an album may still be
        // filling when GoComment or the viewer buttons are used.
        httpFinished = true;
    }

    //右侧按钮.
    private void AddBtnClick()
    {
        // GoEva is not wired here; only these six handlers are attached.
        UIEventListener.Get(Comment).onClick = GoComment;
        UIEventListener.Get(StudyIn).onClick = GoStudyIn;
        UIEventListener.Get(environment).onClick = Environment;
        UIEventListener.Get(teachers).onClick = Teachers;
        UIEventListener.Get(activity).onClick = Activity;
        UIEventListener.Get(helpText).onClick = ShowText;//帮助文本.
    }


    /// <summary>
    /// 所有的程序入口.
    /// </summary>
    public void init()
    {
        //禁用UIScrollView.
        this.transform.parent.parent.GetComponent<UIScrollView>().enabled = false;

        //添加顶部物体.
        topBtnCollection = AddTopBarChild("TopBtnCollection");
        //增加底部物体
        odb = AddBottomBarChild("OrgDetailsBottom").GetComponent<OrgDetailsBottom>();

        ////增加头部物体
        GameObject TopBtnBack = AddTopBarChild("TopBtnBack");

        // topShare is kept so that GetOrgDetail can set its share text.
        topShare = AddTopBarChild("TopShare").GetComponentInChildren<TopShare>();

        TopTitle topTitle = AddTopBarChild("TopTitle").GetComponent<TopTitle>();
        topTitle.SetTitle("机构详情");

        //锚点控制
        //简介div.
        Tab.transform.GetChild(0).GetComponent<UIPanel>().SetAnchor(odb.gameObject, 10, 80, -10, -640);
        //课程div.
        Tab.transform.GetChild(1).GetComponent<UIPanel>().SetAnchor(odb.gameObject, 10, 80, -10, -640);
        //优惠div.
        Tab.transform.GetChild(2).GetComponent<UIPanel>().SetAnchor(odb.gameObject, 10, 80, -10, -640);

        // The collection button is visible only to logged-in users. GetCollectionState uses orgID,
        // which OnOpen sets before calling init.
        topBtnCollection.SetActive(UserAccountInformation.isLogin);
        if (UserAccountInformation.isLogin)
        {
            //左侧收藏状态点击功能.
            topBtnCollection.transform.GetChild(0).GetComponent<TopBtnCollection>().GetCollectionState(orgID, 0);
        }
    }

    public void ShowText(GameObject go)
    {
        // Shows the help text in child 0; clicking that child hides it again through ColseText.
        helpText.transform.GetChild(0).gameObject.SetActive(true);
        UIEventListener.Get(helpText.transform.GetChild(0).gameObject).onClick = ColseText;
    }

    public void ColseText(GameObject go)
    {
        go.SetActive(false);
    }

    //评论机构.
    public void GoComment(GameObject go)
    {
        // Clicks are ignored until GetOrgDetail has finished.
        if (httpFinished)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("orgId", orgID);
            // status carries commentStatu, which UpdateInterface resets to "0".
            data.Add("status", commentStatu);    //参数 机构ID.
            PageJump.ToPage("Mine1.0/OrgComment", data, false, true);
        }
    }

    //给机构打分: 成功后星星显示新的平均分.
    public void GoEva(GameObject go)
    {
        // The int result is ignored. Once the rating dialog reports back, the organization is
        // fetched again and only the stars are redrawn from the new gradeAve.
        OrgEva.Open(MarkType.Org, orgID, joined, orgName.text, delegate(int result)
        {
            Http.Post<OrganizationModel>(string.Empty, "organization/listInfo.do", new Dictionary<string, object> { { "orgId", orgID } },
                delegate(OrganizationModel reply) { Stars.GetComponent<SetStarts>().SetStartLength(reply.org.gradeAve); });
        });
    }

    //申请入园.
    public void GoStudyIn(GameObject go)//入园申请请求.
    {
        // Logged-out users get a message and a button sound, and 0.2 s later the login page opens.
        // Invoke finds LevelInvoking by its name, so renaming that method stops it from running.
        if (!UserAccountInformation.isLogin)//未登录 -> 弹出登录框.
        {
            YXFrame.Instanse().ShowMsgBox("加入机构请先登录.");
            SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
            Invoke("LevelInvoking", 0.2f);
            return;
        }
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("type", 0);
        data.Add("id", orgID);
        // This handler opens no page itself; it sets the path and data on the button's
        // PageJumpOnClick.
        go.GetComponent<PageJumpOnClick>().path = "Org/ApplyOrg/ApplyOrg";
        go.GetComponent<PageJumpOnClick>().data = data;
    }

    void LevelInvoking()
    {
        ObletroTool.ShowLoginpage();
    }

    //活动/师资/环境.
    public void Environment(GameObject go)
    {
        // Passes the album as filled so far, starting the viewer at index 0.
        YXFrame.Instanse().ShowPhotoGround(schoolalbum, 0, true);
    }

    public void Teachers(GameObject go)
    {
        YXFrame.Instanse().ShowPhotoGround(teacheralbum, 0, true);
    }

    public void Activity(GameObject go)
    {
        YXFrame.Instanse().ShowPhotoGround(actalbum, 0, true);
    }

    public override List<string> BeforeClose()
    {
        // Returns null when the collection state is unchanged; otherwise returns a list holding
        // "my/colOrg.do".
        if (!topBtnCollection.transform.GetChild(0).GetComponent<TopBtnCollection>().CollectStatedChanged())
        {
            return null;
        }
        return new List<string>() { "my/colOrg.do" };
    }

    public override void UpdateInterface(List<string> list)
    {
        // A list that contains "organization/listInfo.do" resets the stored comment status to "0".
        if (list != null && list.Contains("organization/listInfo.do"))
        {
            commentStatu = "0";//更新成未评论状态.
        }
    }
}
