/*
 * Builds the organisation detail page in stages. PreOpen reads the organisation id and optional
 * coordinates from the open data and adds the collection and bottom bars. OnOpen adds the rest of
 * the top bar and schedules RequestOrg. The organisation response fills the info block, photo
 * wall, map link and banner, then fires two further requests whose callbacks each fill a course
 * grid and call ReSize. The two responses can arrive in either order, so ReSize lays out both
 * sections each time. Fields set in PreOpen (PhotosInGrid, textures, bannerTextures, odb) must
 * exist before any callback runs.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 机构详情内页
/// </summary>
public class OrgDetailInner : YXPage
{
	public GameObject addressObj;					// 跳转地图场景用到的组件
	public UIWidget BannerWidget;					// 图片
	public UIWidget CourseIntroductions;			// 课程介绍1
	public UIWidget Audition;						// 课程介绍2
	public UIWidget Photos;							// 图片墙
	public UISprite orgInfor;						// 机构信息
	public UISprite OrgIntroduction;				// 机构信息包含的机构介绍
	private OrgInfor orgInformation;
	public GameObject PhotoPrefab;					// 图片布局排序每张图片的预设对象
	public GameObject CoursePrefab;					// 课程布局排序每个课程的预设对象
	public GameObject AuditionPrefab;				// 试听课预设对象
	private UITexture[] bannerTextures;
	private List<UITexture> PhotosInGrid;
	private List<Texture> textures;
	private GameObject topBtnCollection;
	private GameObject grid;
	private Organization org;
	private List<Photo> photos;					// 现实照片列表
	private List<CourseBrief> courseBriefs;			// 课程简介列表
	private List<ActivityList> auditionCources;	// 试听课程列表
	private OrgDetailsBottom odb;
	
	//	机构的id
	private long orgID;
	private string	telephone;
	private string orgJwd;                   //机构经纬度
	
	/// <summary>
	/// 打开前加载顶部、底部、内容
	/// </summary>
	/// <param name="data">包含了机构的id</param>
	public override bool PreOpen (Dictionary<string, object>data = null)
	{
		PhotosInGrid = new List<UITexture>();
		// The open data must hold "id" boxed as a long: a boxed int makes this unboxing cast
		// throw, and so does a null dictionary.
		orgID = (long)data["id"];               //机构id
		// Coordinates are optional; without them orgJwd stays null and is still handed to the map
		// script later.
		if (data.ContainsKey("jwd"))            //机构经纬度
		{
			orgJwd = (string)data["jwd"];
		}
		topBtnCollection = AddTopBarChild("TopBtnCollection");
		odb = AddBottomBarChild("OrgDetailsBottom").GetComponent<OrgDetailsBottom>();
		// The banner slots are the child textures fixed in the prefab; only as many images as
		// there are slots are ever loaded.
		bannerTextures = BannerWidget.GetComponentsInChildren<UITexture>();    //图片轮播
		textures = new List<Texture>();
		// The base class is given null, not the open data.
		return base.PreOpen(null);
	}
	
	
	/// <summary>
	/// 打开第二阶段添加顶部子级、请求机构数据
	/// </summary>
	/// <param name="data">Data.</param>
	public override void OnOpen (Dictionary<string, object>data = null)
	{
		AddTopBarChild("TopBtnBack");                                  //返回按钮
		AddTopBarChild("TopShare");                                    //分享
		AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("机构详情");          //顶部标题
		// Invoke finds RequestOrg by its name string, so renaming that method stops the page from
		// loading without any compile error.
		Invoke("RequestOrg", 0.05f);                                 //延时进行机构请求
	}
	
	
	/// <summary>
	/// 请求机构详情信息成功后回调，显示机构详细内容
	/// </summary>
	/// <param name="result">返回的机构详情数据Model</param>
	private void GetOrgSuccess (OrganizationModel result)
	{
		//判断用户是否登录，收藏按钮的显示和隐藏
		if (UserAccountInformation.isLogin)
		{
			// The collection state is only queried when logged in; this page passes type 0, while
			// the special-offer page passes 1 for the same button.
			topBtnCollection.SetActive(true);
			topBtnCollection.transform.GetChild(0).GetComponent<TopBtnCollection>().GetCollectionState(orgID, 0);
		}
		else
		{
			topBtnCollection.SetActive(false);
		}
		//收藏状态为1时显示已收藏图标
		if (result.colState == 1)
		{
			// This runs whatever the login state is, so the icon can change on a button that has
			// just been hidden.
			topBtnCollection.GetComponentInChildren<UISprite>().spriteName = "图标-试听-收藏";
		}
		//请求成功时，对机构内容显示的方法
		org = result.org;               //返回的机构详情中对应的机构model
		SetOrg();                       //显示机构介绍，机构信息（机构名称，机构电话，机构地址等）
		
		// photo只在这个页面显示，所以不用全域变量做数据持久化
		// The wall holds the school, teacher and activity photos; each shows its group.
		photos = new List<Photo>(result.schoolPhotoList);
		// The combined order (school, teacher, activity) is the order of the wall, and it is also
		// the order the photo viewer uses to find the tapped photo.
		photos.AddRange(result.TeacherPhotoList);
		photos.AddRange(result.ActivityPhotoList);
		ShowPhotos(photos); 			 //显示机构照片墙  
		
		//机构地址经纬度坐标  转跳地图场景的脚本调用。
		InitMapScript(addressObj, orgJwd, org.name);
		// orgJwd here comes from the open data, not from the response. The same dictionary object
		// is passed to both requests below.
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("organizationId", org.id);       //含有机构id
		data.Add("page", 1);                      //第一页
		// Page 1 with 3 rows asks for at most three items for each section.
		data.Add("rows", 3);                      //含三条课程简介
		//请求课程课简略信息
		Http.Post<CourseBriefModel>(string.Empty, "courseBrief/coursebriefbyorg.do",
                                    data, GetCourseBriefSuccess, FailCallback, ErrCallback, false);
		//请求试听课简略信息
		Http.Post<AuditionCourceModel>(string.Empty, "auditionCource/auditioncourcebyorg.do",
                                       data, GetAuditionCourceSuccess, FailCallback, ErrCallback, false);
		//对banner图请求网络图片
		string[] imgs = org.imgs.Split(new char[]{','});
		// Example: imgs "a,b" with three slots loads a and b into the first two slots and leaves
		// the third untouched; URLs beyond the slot count are ignored.
		for (int i = 0; i < bannerTextures.Length; i++)
		{
			if (i < imgs.Length)
			{
				StartCoroutine(DownLoadPic.GetImg(imgs[i], bannerTextures[i], null, null));
			}
		}
	}
	
	
	/// <summary>
	/// 机构地址经纬度坐标  转跳地图场景的脚本调用。
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="jwd">Jwd.</param>
	/// <param name="name">Name.</param>
	private void InitMapScript (GameObject obj, string jwd, string name)
	{
		if (obj != null)
		{
			OpenMap mapScript = obj.GetComponent<OpenMap>();
			if (mapScript)
			{
				mapScript.SetData(jwd, name);
			}
		}
	}
	
	/// <summary>
	/// 请求课程简略信息成功后的回调方法，并显示简略信息列表
	/// </summary>
	/// <param name="result">返回的课程简略信息Model.</param>
	private void GetCourseBriefSuccess (CourseBriefModel result)
	{
		courseBriefs = result.rows;
		if (CourseIntroductions == null)
		{
			P.LogError("CourseIntroductions null");
			return;
		}
		// Cards go under the child named Grid; ReSetWidgetSize counts the children of this same
		// object to work out the section height.
		Transform parent = CourseIntroductions.transform.FindChild("Grid");
		GameObject go = parent.gameObject;
		for (int i = 0; i < courseBriefs.Count; i++)
		{
			GameObject item = NGUITools.AddChild(go, CoursePrefab);             //课程解释
			// When there is no duration, the label keeps the text it has in the prefab.
			if (courseBriefs[i].onceDuration != null)
			{
				item.transform.FindChild("Label_TimePre").GetComponent<UILabel>().text =
                    courseBriefs[i].onceDuration + "分钟/课";                          //显示每节课时长
			}
			StartCoroutine(DownLoadPic.GetImg(courseBriefs[i].img,
                                              item.transform.FindChild("Texture").GetComponent<UITexture>(), null, null));
			// Each card becomes a link that opens the course detail page with this course's id.
			PageJumpOnClick pj = item.AddComponent<PageJumpOnClick>();
			pj.data = new Dictionary<string, object>();
			pj.data.Add("id", courseBriefs[i].id);               //点击课程，进入课程详情
			pj.path = "Course/CourseDetail";                     //课程详情路径
			// The collider is sized to the card's widget so the whole card reacts to taps.
			BoxCollider boxCollider = item.GetComponent<BoxCollider>();
			boxCollider.size = new Vector3(item.GetComponent<UIWidget>().width,
                                           item.GetComponent<UIWidget>().height, 0);  //重计算课程大小
		}
		// This must come after the cards are added, because the height is taken from the current
		// child count.
		ReSize();
		// Registering the card colliders lets a drag that starts on a card still scroll the page
		// body.
		AddYXBodyScrollViewDrag(go.GetComponentsInChildren<BoxCollider>());   //单项选择时让body对应父类YXBodyScrollViewDrag里的scrollView滑动
	}
	
	/// <summary>
	/// 请求试听课程简略信息成功后的回调方法，并显示简略信息列表
	/// </summary>
	/// <param name="result">返回的课程简略信息Model.</param>
	private void GetAuditionCourceSuccess (AuditionCourceModel result)
	{
		// Same flow as the course list, but with the audition prefab and the audition detail path;
		// ReSize lays out both sections again.
		auditionCources = result.rows;
		if (Audition == null)
		{
			P.LogError("Audition null");
			return;
		}
		GameObject go = Audition.transform.FindChild("Grid").gameObject;    //课程theGrid父级
		for (int i = 0; i < auditionCources.Count; i++)
		{
			GameObject item = NGUITools.AddChild(go, AuditionPrefab);             //课程解释
			if (auditionCources[i].onceDuration != null)
			{
				item.transform.FindChild("Label_TimePre").GetComponent<UILabel>().text =
                    auditionCources[i].onceDuration + "分钟/课";                          //显示每节课时长
			}
			StartCoroutine(DownLoadPic.GetImg(auditionCources[i].img,
                                              item.transform.FindChild("Texture").GetComponent<UITexture>(), null, null));
			PageJumpOnClick pj = item.AddComponent<PageJumpOnClick>();
			pj.data = new Dictionary<string, object>();
			pj.data.Add("id", auditionCources[i].id);               //点击课程，进入课程详情
			pj.path = "Org/AuditionDetail";                     //课程详情路径
			BoxCollider boxCollider = item.GetComponent<BoxCollider>();
			boxCollider.size = new Vector3(item.GetComponent<UIWidget>().width,
                                           item.GetComponent<UIWidget>().height, 0);  //重计算课程大小
		}
		ReSize();
		AddYXBodyScrollViewDrag(go.GetComponentsInChildren<BoxCollider>());   //单项选择时让body对应父类YXBodyScrollViewDrag里的scrollView滑动
	}
	
	//显示机构简介和相关信息
	private void SetOrg()
	{
		// The organisation name and address are written before the phones and introduction; the
		// anchor work at the end depends on the introduction text already being set.
		orgInformation = orgInfor.GetComponent<OrgInfor>();
		orgInformation.SetOrgName(org.name);
		orgInformation.SetOrgAddress(org.addr);     //机构地址
		// Example: contact "a,b" fills the phone labels with a and b, and the bottom bar dials a.
		// When contact is null or empty, the bottom bar's number is not set here.
		if (org.contact != null && org.contact != string.Empty)
		{
			string[]telephones = org.contact.Split(new char[]{','});
			orgInformation.SetOrgTels(telephones);         //机构电话
			odb.telephonenumber = telephones[0];
		}
		
		//部分机构的简介可能在显示后再刷新
		orgInformation.SetOrgIntroduction(org.brief);
		
		// Anchoring the background's bottom to the introduction label lets the background follow
		// the text height, with an offset of -11.
		OrgIntroduction.bottomAnchor.target = OrgIntroduction.transform.FindChild("Label_OrgIntroduce");
		OrgIntroduction.bottomAnchor.Set(0, -11);               //介绍靠下的左右距离
		// Turning the object off and on again re-enables it after its anchor has changed.
		OrgIntroduction.gameObject.SetActive(false);
		OrgIntroduction.gameObject.SetActive(true);
	}
	
	
	/// <summary>
	/// 显示机构照片墙
	/// </summary>
	/// <param name="ps">Ps.</param>
	private void ShowPhotos (List<Photo> ps)
	{
		// The grid is looked up before the null check, so it is set even when there are no photos.
		grid = Photos.GetComponentInChildren<UIGrid>().gameObject;
		if (ps == null)
		{
			return;
		}
		for (int i = 0; i < ps.Count; i++)
		{
			// Every photo is added to PhotosInGrid in wall order, and the viewer later relies on
			// that order.
			GameObject go = NGUITools.AddChild(grid, PhotoPrefab);
			StartCoroutine(DownLoadPic.GetImg(ps[i].img, go.GetComponent<UITexture>(), null, null));
			Debug.LogWarning(PhotosInGrid.ToString());
			PhotosInGrid.Add(go.GetComponent<UITexture>());
			// The caption shows the photo's group_id number.
			go.transform.FindChild("Label").GetComponent<UILabel>().text = ps[i].group_id.ToString();
			UIEventListener.Get(go).onClick = ShowPhotoGound;
		}
		// Reposition lays out the grid after all photos have been added.
		Photos.GetComponentInChildren<UIGrid>().Reposition();
	}
	
	/// <summary>
	/// 点击图片墙上某一张图片时弹出大图浏览界面 YXFrame类有这个方法弹出
	/// </summary>
	/// <param name="go">Go.</param>
	private void ShowPhotoGound (GameObject go)
	{
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.PopUp);
		//图片墙上的每一张图片的最原始文档是个List<UITexture>这里将其转换成List<Texture>形式
		if (textures.Count == 0)
		{
			// The texture list is built once, on the first tap, from each photo's mainTexture at
			// that moment, and is reused on later taps. The tapped photo's position in
			// PhotosInGrid is its index in this list, because both lists have the same order.
			foreach (UITexture t in PhotosInGrid)
			{
				textures.Add(t.mainTexture);
			}
		}
		// 计算选项卡的UITexture 在 UITexture列表 textures 里的位置
		int initIndex = PhotosInGrid.IndexOf(go.GetComponent<UITexture>());
		//插件PhotoGround的使用，点击哪张图片就显示哪张，是预设对象的显示
		YXFrame.Instanse().ShowPhotoGround(textures, initIndex, true);
	}
	
	/// <summary>
	/// 对课程简要介绍和试听课的尺寸计算
	/// </summary>
	/// <param name="Widget">课程简要介绍和试听课</param>
	private void ReSetWidgetSize (UIWidget Widget)
	{
		int childCount = Widget.transform.FindChild("Grid").transform.childCount;
		// Each card counts as 204 units tall, so three cards give a section height of 612 and an
		// empty grid gives 0.
		Widget.height = childCount * 204;
	}
	
	
	/// <summary>
	/// 尺寸计算
	/// </summary>
	private void ReSize ()
	{
		ReSetWidgetSize(CourseIntroductions);
		CourseIntroductions.topAnchor.target = Photos.transform;
		// The course section sits 56 units below the photo wall.
		CourseIntroductions.topAnchor.Set(0, -56);                           //课程介绍左右边距及上下距离
		CourseIntroductions.GetComponentInChildren<UIGrid>().Reposition();
		ReSetWidgetSize(Audition);
		Audition.topAnchor.target = CourseIntroductions.transform;
		Audition.topAnchor.Set(0, -56);
		Audition.bottomAnchor.target = CourseIntroductions.transform;
		// The audition section's top and bottom are both anchored to the course section, with the
		// bottom offset by its own height. Example: a height of 612 gives a bottom offset of -56 -
		// 612 = -668.
		Audition.bottomAnchor.Set(0, -56 - Audition.height);
		Audition.GetComponentInChildren<UIGrid>().Reposition();               //试听课程的左右边距及上下距离
		// Toggling each section off and on re-enables it after its anchors and height have
		// changed.
		CourseIntroductions.gameObject.SetActive(false);
		CourseIntroductions.gameObject.SetActive(true);
		Audition.gameObject.SetActive(false);
		Audition.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// 请求机构的具体信息
	/// </summary>
	private void RequestOrg()
	{
		Dictionary<string, object>data = new Dictionary<string, object>();
		// Only the id from PreOpen is sent; the response is handled by GetOrgSuccess.
		data.Add("orgId", orgID);
		//清求机构信息 orgId
		Http.Post<OrganizationModel>(string.Empty,"organization/listInfo.do", data, GetOrgSuccess, FailCallback, ErrCallback, false);
	}
}
