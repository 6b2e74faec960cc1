/*
 * Serves as the single root for page navigation and overlays: Awake publishes the instance through
 * Instanse(), and Start opens mainPage. ToPage creates a page-root child keyed by a rising
 * pageKeyIndex in pageMap, and animates or hides the previous page. Back and BackToPage step the
 * key down, reshow that root, pass BeforeClose data to it and destroy the leaving page. Horizontal
 * moves of the frame's own transform reveal the left side bar or the message center, with one
 * no-background mask tracking which is open. Update drives cache expiry, click throttling and the
 * Escape key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YXFrame : MonoBehaviour
{
    /// <summary>
    /// Minimum seconds between navigations accepted by canJump; currentClickTime starts at 2, so
    /// the first jump passes.
    /// </summary>
    private const float clickTimeSpace = 0.4f;
    public GameObject YXPageRootPrefab;
    public GameObject YXMarkPrefab;
    public GameObject LoadingPrefab;
    private HttpLoading httpLoading;
    public GameObject YXMarkNoBgPrefab;
    [HideInInspector]
    public GameObject maskInstence;
    /// <summary>
    /// 每个key对应的YXPageRoot
    /// </summary>
    public Dictionary<int, GameObject> pageMap;
    /// <summary>
    /// 个人中心边栏预制件
    /// </summary>
    public GameObject leftSideBarPrefab;

    public GameObject MsgCenter;

    //初始化主页面
    public string mainPage;
    
    //pageKeyIndex 自增;currentPageKey; 当前显示的页面对应的key

    [HideInInspector]
    public GameObject msgCenter;

    public GameObject PhotoGroundPrefab;
    private GameObject photoGround;
	
	//码账号绑定
	public GameObject erWeima;


    private GameObject mineApply;


    /// <summary>
    /// Key of the newest page root. ToPage increments it before use, so the first page gets key 2;
    /// Back and BackToPage decrement it to the page being returned to.
    /// </summary>
    private int pageKeyIndex = 1;
    /// <summary>
    /// Key of the visible page root; it equals pageKeyIndex after each completed navigation.
    /// </summary>
    private int currentPageKey;

    //边栏
    private GameObject leftSideBar;

    //ymark
    private GameObject YXmark;

    private GameObject YXMarkNoBg;
    //YXFrame实例
    private static YXFrame instanse;

    private string currmentPagePath;

    public GameObject tipDialog;
    public GameObject tipDialogForComment;
    private GameObject commentDialog;
    public GameObject quit;
    private GameObject tipD;
    [HideInInspector]
    public Camera camera;
    private GameObject effectsCamera;
    [HideInInspector]
    public int pageCount = 0;

    [HideInInspector]
    public int loginPageCount = 0;

    /// <summary>
    /// Set by ShowMsgCenter and cleared only in HideMsgCenterDone, so it stays true while the frame
    /// slides back.
    /// </summary>
    public bool messageCenterOpened = false;

    private GameObject _selectPhotoCache;

    private bool firstOpen = true;

    public GameObject selectPhotoCache
    {
        get
        {
            return _selectPhotoCache;
        }
        set
        {
            _selectPhotoCache = value;
        }
    }

    public string GetCurrmentPagePath()
    {
        return currmentPagePath;
    }

    /// <summary>
    /// Returns the object set in Awake, or null before any YXFrame has woken.
    /// </summary>
    public static YXFrame Instanse()
    {
        return instanse;
    }

    /// <summary>
    /// Frame x when the message center is fully shown (-448) and when the side bar is fully shown.
    /// YXBodyScrollViewDrag uses both as drag limits and snap targets.
    /// </summary>
    public int pageMoveToLeftX = -620+172;
    public int pageMoveToRightX = 328;
    // Use this for initialization
    void Awake()
    {
        this.m_transform = transform; //记录transform对象，方便下文调用
        // A pending start path replaces the inspector's mainPage and is then cleared, so it
        // applies only once.
        if (UserAccountInformation.initPagePath != null)
        {
            mainPage = UserAccountInformation.initPagePath;
            UserAccountInformation.initPagePath = null;
        }
        camera = GetComponentInParent<Camera>();
        effectsCamera = GameObject.Find("BackGroundEffectsCamera");
        instanse = this;
        pageMap = new Dictionary<int, GameObject>();
        // Stored messages are restored only when the stored dictionary is non-empty, so an empty
        // store leaves UserAccountInformation.message untouched.
        var objMessage = NativeStorage.GetObject<Dictionary<int, List<string>>>("message");
        if (objMessage != null && objMessage.Count > 0)
        {
            UserAccountInformation.message = objMessage;
        }

        
    }

    /// <summary>
    /// The dialog is created on first use and reactivated afterwards; the text is set on every
    /// call.
    /// </summary>
    public void ShowMsgBox(string msg)
    {
        if (tipD == null)
        {
            tipD = NGUITools.AddChild(this.gameObject,tipDialog);
        }
        else
        {
            tipD.SetActive(true);
        }
        tipD.GetComponent<TipDialog>().lab.text = msg;
    }

    void Start()
    {
        PageJump.ToPage(mainPage);
        currmentPagePath = mainPage;
    }

    private float currentClickTime = 2;




    private Transform m_transform;
    private float holdTime = 0.5f;

    void Update()
    {
        // Shared countdown: when it reaches zero the whole cache is cleared and the timer restarts
        // at 600 seconds.
        Settings.timeForCacheRefresh -= Time.deltaTime;
        if (Settings.timeForCacheRefresh <= 0.0f)
        {
            Cache.Instanse().DeleteAll();
            Settings.timeForCacheRefresh = 600;
        }
        currentClickTime += Time.deltaTime;
        AndroidButtonBack();
        // Counts down the 0.5-second lockout that stops Escape from acting right after a
        // navigation or a previous Escape.
        holdTime -= Time.deltaTime;

        
    }

    void LateUpdate()
    {
        // The effects camera is active only while the frame is moved away from the origin, i.e.
        // while a side panel is open or animating.
        if (m_transform.transform.localPosition == Vector3.zero)
        {
            effectsCamera.SetActive(false);
        }
        else
        {
            effectsCamera.SetActive(true);
        }
    }

    /// <summary>
    /// 跳转到新页面
    /// </summary>
    /// <param name="path"></param>
    /// <param name="data">传送的数据</param>
    /// <param name="subPageNoEffect">是否关闭换页动画</param>
    public void ToPage(string path, Dictionary<string, object> data = null, bool subPageNoEffect = false)
    {
        // Loads are stopped before the throttle check, so even a rejected jump cancels requests in
        // flight.
        Http.StopAllLoad();
        if (!canJump())
        {
            return;
        }
        holdTime = 0.5f;

		//清空内存
		Resources.UnloadUnusedAssets();
		
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

        currmentPagePath = path;
        //每次换页，计数器加1
        pageKeyIndex++;
        pageCount++;
        //实例化一个页面管理器
        GameObject pageRootInstance = NGUITools.AddChild(this.gameObject, YXPageRootPrefab);
        // Back lowers pageKeyIndex without removing map entries, so a stale entry may hold this
        // key; it is removed first so that Add does not throw on the duplicate.
        if (pageMap.ContainsKey(pageKeyIndex))
        {
            pageMap.Remove(pageKeyIndex);
        }
        pageMap.Add(pageKeyIndex, pageRootInstance);
        var pageRoot = pageRootInstance.GetComponent<YXPageRoot>();
        pageRoot.AddPage(pageKeyIndex, path, data);
        //获得页面数据
        var info = pageRoot.GetPageInfo();
        //在切换一级页面时 要让进入的动画没有那么抢
        if (info.pageType == YXPage.PageType.FirstPage)
        {
            if (!firstOpen)
            {
                pageMap[currentPageKey].GetComponent<YXPageRoot>().DestroyPage();
                if (pageMap.ContainsKey(currentPageKey - 1))
                {
                    if (pageMap[currentPageKey - 1] != null)
                    {
                        pageMap[currentPageKey - 1].GetComponent<YXPageRoot>().DestroyPage();
                    }
                }
            }
            else
            {
                firstOpen = false;
            }
            GC.Collect();
        }
        else
        {
            // Sub pages slide in from the right while the old page slides left and is hidden but
            // kept for Back; with subPageNoEffect the old page is simply made invisible.
            if (!subPageNoEffect)
            {
                pageMap[currentPageKey].GetComponent<YXPageRoot>().MoveOut(YXPageRoot.MoveType.Left, YXPageRoot.MovedState.Hide);
                pageMap[pageKeyIndex].GetComponent<YXPageRoot>().MoveIn(YXPageRoot.MoveType.Right);
            }
            else
            {
                GC.Collect();
                pageMap[currentPageKey].GetComponent<YXPageRoot>().SetPageVisible(false);
            }
        }

        currentPageKey = pageKeyIndex;
    }


    //返回上一页
    public void Back()
    {
        try
        {
            GC.Collect();
            pageKeyIndex--;
            Http.StopAllLoad();
            StopAllCoroutines();
            // pageCount counts every navigation, backward ones included.
            pageCount++;
            //先关掉loading
            HideLoading();
            //显示返回到的页面
            pageMap[pageKeyIndex].SetActive(true);
            pageMap[pageKeyIndex].GetComponent<YXPageRoot>().MoveIn(YXPageRoot.MoveType.Left);
            //执行当前要关闭的页面的BeforeClose，回发数据给上一页
            var backData = pageMap[currentPageKey].GetComponentInChildren<YXPage>().BeforeClose();
            if (backData != null)
            {
                //有需要回发的数据则调用
                YXPage page = pageMap[pageKeyIndex].GetComponentInChildren<YXPage>();
                var type = page.GetType();
                Convert.ChangeType(page, type);
                page.UpdateInterface(backData);
            }


            // The leaving page slides out to the right and is destroyed by its root; its pageMap
            // entry stays until ToPage reuses the key.
            pageMap[currentPageKey].GetComponent<YXPageRoot>().MoveOut(YXPageRoot.MoveType.Right, YXPageRoot.MovedState.destroy);
            currentPageKey = pageKeyIndex;
            
        }
        catch(KeyNotFoundException e)
        {
            Debug.LogWarning(e.Message);
            currentPageKey = ++pageKeyIndex;
        }
        catch (MissingReferenceException e)
        {
            Debug.LogWarning(e.Message);
            currentPageKey = ++pageKeyIndex;
        }
    }
    //返回几个界面
    public void BackToPage(int fromThisPage)
    {
        //back pagekey
        for (int i = 0; i < fromThisPage; i++)
        {
            pageKeyIndex--;
        }
        GC.Collect();
        Http.StopAllLoad();
        StopAllCoroutines();
        pageCount++;
        //先关掉loading
        HideLoading();
        //显示返回到的页面
        pageMap[pageKeyIndex].SetActive(true);
        pageMap[pageKeyIndex].GetComponent<YXPageRoot>().MoveIn(YXPageRoot.MoveType.Left);
        //执行当前要关闭的页面的BeforeClose，回发数据给上一页
        var backData = pageMap[currentPageKey].GetComponentInChildren<YXPage>().BeforeClose();
        if (backData != null)
        {
            //有需要回发的数据则调用
            YXPage page = pageMap[pageKeyIndex].GetComponentInChildren<YXPage>();
            var type = page.GetType();
            Convert.ChangeType(page, type);
            page.UpdateInterface(backData);
        }

        pageMap[currentPageKey].GetComponent<YXPageRoot>().MoveOut(YXPageRoot.MoveType.Right, YXPageRoot.MovedState.destroy);
        for (int i = currentPageKey - 1; i > pageKeyIndex; i--)
        {
            Destroy(pageMap[i].gameObject);
        }
        currentPageKey = pageKeyIndex;
    }

    /// <summary>
    /// 展示一个遮罩
    /// </summary>
    /// <returns></returns>
    public GameObject AddMark()
    {
        // Each call adds a new mask, and nothing here keeps a reference to it, so the caller must
        // destroy it.
        return NGUITools.AddChild(this.gameObject, YXMarkPrefab);
    }


    /// <summary>
    /// 展示一个无背景的遮罩
    /// </summary>
    public void AddMarkNoBg(YXMarkType markType)
    {
        // At most one no-background mask exists; a call while one is present keeps the first mask
        // and its markType.
        if (maskInstence == null)
        {
            maskInstence = NGUITools.AddChild(this.gameObject, YXMarkNoBgPrefab);
            maskInstence.GetComponent<YXMark>().markType = markType;
            // The mask gets its own drag handler bound to the frame's first child scroll view, so
            // dragging on the mask moves the frame the same way dragging on the page does.
            maskInstence.AddComponent<YXBodyScrollViewDrag>().scrollView = GetComponentInChildren<UIScrollView>().gameObject;
        }
        
    }

    /// <summary>
    /// The loading widget is created once and reused, and null or empty text shows the default
    /// label. With a target it is placed at the target's world position, then offset in local
    /// space; needBoxclider sets whether its BoxCollider is enabled.
    /// </summary>
    public void ShowLoading(string txt = null, Transform target = null, Vector3? offset = null, bool needBoxclider = true)
    {

        if (httpLoading == null)
        {
            GameObject loading = NGUITools.AddChild(gameObject, LoadingPrefab);
            httpLoading = loading.GetComponent<HttpLoading>();
        }
        if (txt != null && txt != string.Empty)
            httpLoading.show(txt);
        else
            httpLoading.show("加载中");
        if (target != null)
        {
            if (offset != null)
            {
                httpLoading.transform.position = target.position;
                httpLoading.transform.localPosition += (Vector3)offset;
            }

            else
                httpLoading.transform.position = target.position;
        }
        httpLoading.gameObject.GetComponent<BoxCollider>().enabled = needBoxclider;
    }

    public void HideLoading()
    {
        if (httpLoading != null)
        {
            httpLoading.hide();

        }
    }

    /// <summary>
    /// 展示边栏
    /// </summary>
    public void ShowSideBar()
    {
        PageEffect.Instance().Execute_Pos(gameObject, transform.localPosition, new Vector3(pageMoveToRightX, 0, 0), 0.2f);
        // Matches the rect MoveYXFrame reaches at full travel (f = 1), so opening by tap or by
        // drag ends in the same view.
        camera.rect = new Rect(0.1f, 0.1f, 1, 0.8f);
        AddMarkNoBg(YXMarkType.LeftSideBar);
    }
    /// <summary>
    /// 收起边栏
    /// </summary>
    public void HideSideBar()
    {
        PageEffect.Instance().Execute_Pos(gameObject, transform.localPosition, new Vector3(0, 0, 0), 0.2f);
        camera.rect = new Rect(0, 0, 1, 1);
		
        if (maskInstence != null)
        {
            // The mask is destroyed after 0.15 s, before the 0.2 s slide back ends.
            Destroy(maskInstence, 0.15f);
        }
    }

    public void ShowPhotoGround(List<Texture> textures, int index, bool showSimpleView = true)
    {
        if (textures == null || textures.Count == 0)
        {
            Debug.Log(textures == null ? 0 : textures.Count);
            return;
        }
        // If the viewer already exists the call does nothing, so new textures and index are
        // ignored until HidePhotoGround destroys it.
        if (photoGround == null)
        {
            photoGround = NGUITools.AddChild(this.gameObject, PhotoGroundPrefab);
            var pg = photoGround.GetComponent<PhotoGround>();
            pg.showSimpleView = showSimpleView;
            pg.textures = textures;
            pg.index = index;
        }

        
    }

    /// <summary>
    /// 展示我的报名信息页面
    /// </summary>
    /// <param name="MineApply"></param>
    public void ShowMineEdit(GameObject MineApply)
    {
        if (mineApply == null)
        {
			// Parented to the object found by the name "YXFrame" and placed 96 units up.
			mineApply = NGUITools.AddChild(GameObject.Find("YXFrame"), MineApply);
            mineApply.transform.localPosition = new Vector3(0,96,0);
        }
    }

    public void HidePhotoGround()
    {
        Destroy(photoGround);
    }



    /// <summary>
    /// 展示个人中心，这里采用添加一个右侧使用的页面，这样效果较好
    /// </summary>
    public void ShowMsgCenter( EventDelegate OnFinishCallback = null)
    {
        // A call is ignored while the center is open or still closing.
        if (messageCenterOpened)
        {
            return;
        }
        messageCenterOpened = true;
        if (msgCenter == null)
        {

            msgCenter = (GameObject)Instantiate(MsgCenter, new Vector3(1000f,0,0), Quaternion.identity);
            msgCenter.transform.parent = transform;
            // Parked at x = 610 inside the frame, so it appears as the frame slides to pageMoveToLeftX.
            msgCenter.transform.localPosition = new Vector3(610f,0,0);
            msgCenter.transform.localScale = new Vector3(1, 1, 1);
        }
        // The slide always starts from the origin, not from the current position, so opening after
        // a partial drag restarts it from x = 0.
        PageEffect.Instance().Execute_Pos(gameObject, Vector3.zero, new Vector3(pageMoveToLeftX, 0, 0), 0.15f, OnFinishCallback);
        msgCenter.SetActive(true);
    }

    public void HideMsgCenter()
    {
        // Slides from the current position, so a half-open frame returns smoothly; the panel and
        // flag are reset only when the animation completes.
        Vector3 from = transform.localPosition;
        PageEffect.Instance().Execute_Pos(
            gameObject,
            from,
            new Vector3(0, 0, 0),
            0.2f,
            new EventDelegate(this, "HideMsgCenterDone"));
    }

    /// <summary>
    /// Invoked by name through the EventDelegate, so renaming it breaks the callback.
    /// </summary>
    void HideMsgCenterDone()
    {
        msgCenter.SetActive(false);
        messageCenterOpened = false;
    }

    public GameObject GetCurrentYXPageRoot()
    {
        // Throws KeyNotFoundException when currentPageKey has no entry.
        return pageMap[currentPageKey];
    }
    /// <summary>
    /// 交互限流
    /// </summary>
    /// <returns></returns>
    public bool canJump()
    {
        if (currentClickTime < clickTimeSpace)
        {
            return false;
        }
        currentClickTime = 0;
        return true;
    }

    public void AndroidButtonBack()
    {
        // Escape closes the topmost overlay in a fixed order (photo picker, photo viewer,
        // application editor, comment dialog) and navigates only when none is open.
        if (Input.GetKeyDown(KeyCode.Escape) && holdTime <= 0)
        {
            if (selectPhotoCache != null && selectPhotoCache.activeSelf)
            {
                selectPhotoCache.GetComponent<SelectPhoto>().Close(selectPhotoCache);
            }
            else if (photoGround != null)
            {
                Destroy(photoGround);
            }
            else if (mineApply != null)
            {
                Destroy(mineApply);
            }
            else if (commentDialog != null)
            {
                Destroy(commentDialog.gameObject);
                commentDialog = null;
            }
            else
            {
                holdTime = 0.5f;
                // Checks the page at pageKeyIndex; on sub pages a custom back handler on the top
                // bar takes precedence over Back.
                if (pageMap[pageKeyIndex].GetComponentInChildren<YXPageInfo>().pageType != YXPage.PageType.FirstPage)

                {
                    if (pageMap[pageKeyIndex].GetComponent<YXPageRoot>().YXTopbar.GetComponentInChildren<TopBtnBack>().OnBtnClik != null)
                    {
                        pageMap[pageKeyIndex].GetComponent<YXPageRoot>().YXTopbar.GetComponentInChildren<TopBtnBack>().OnBtnClik(null);
                    }
                    else
                    {
                        Back();
                    }
                }
                else
                {
                    // On a first-level page the first Escape shows the quit prompt and a second
                    // one while it is visible quits. holdTime is zeroed so the second press is not
                    // locked out.
                    if (quit.activeInHierarchy)
                    {
                        Application.Quit();
                    }
                    else
                    {
                        quit.GetComponent<TipDialog>().lab.text = "再次点击将退出应用";
                        quit.SetActive(true);
                        holdTime = 0;
                    }
                }
            }
        }
    }
    /// <summary>
    /// The pushed string's first character is a digit for the type and the rest is the body; e.g.
    /// "3hello" adds "hello" under type 3. It is consumed only while the center is open and
    /// otherwise stays pending.
    /// </summary>
    public void MsgCenterAddReceivedPushmessage()
    {
        if (messageCenterOpened)
        {
            if (PushMessage.currmentPushedMessage != null)
            {
                MsgCenter center = msgCenter.GetComponent<MsgCenter>();
                string m = PushMessage.currmentPushedMessage;
                center.AddMessage(int.Parse(m[0].ToString()), m.Substring(1, m.Length - 1));
                PushMessage.currmentPushedMessage = null;
            }
        }
    }
    /// <summary>
    /// Forwards only when the center exists, is active and is flagged open.
    /// </summary>
    public void MessageCenterOpenType()
    {
        if (msgCenter != null)
        {
            if (msgCenter.activeSelf)
            {
                if (messageCenterOpened)
                {
                    MsgCenter center = msgCenter.GetComponent<MsgCenter>();
                    center.OpenType();
                }
            }
        }
    }

    public void PageJumpFromAndroid()
    {
        if (currmentPagePath == "My_MainPage")
        {
            if (!messageCenterOpened)
            {
                ShowMsgCenter();
            }
        }
        else
        {
            // Away from My_MainPage, jumps there with an openMessageCenter flag in the page data.
            Dictionary<string, object> d = new Dictionary<string, object>();
            d.Add("openMessageCenter", true);
            PageJump.ToPage("My_MainPage", d, false, true);
        }
    }

    public void ResetNotSeePushmessageCount(int type, int count)
    {
        if (msgCenter != null)
        {
            if (msgCenter.activeSelf)
            {
                if (messageCenterOpened)
                {
                    MsgCenter center = msgCenter.GetComponent<MsgCenter>();
                    center.SetNewMessageCount(type, count);
                }
            }
        }
    }

    /// <summary>
    /// Both overloads reuse a single comment dialog and reactivate it if hidden; AndroidButtonBack
    /// destroys it and clears the field.
    /// </summary>
    public void ShowCommentDetail(OrgCommet comm)
    {
        if (commentDialog == null)
        {
            commentDialog = NGUITools.AddChild(gameObject, tipDialogForComment);
        }
        else
        {
            commentDialog.SetActive(true);
        }
        commentDialog.GetComponent<TipDialogForComment>().ShowCommentDetail(comm);
    }

    public void ShowCommentDetail(string name, string time, string content)
    {
        if (commentDialog == null)
        {
            commentDialog = NGUITools.AddChild(gameObject, tipDialogForComment);
        }
        else
        {
            commentDialog.SetActive(true);
        }
        commentDialog.GetComponent<TipDialogForComment>().ShowCommentDetail(name, time, content);
    }
}
