/*
 * Full-screen photo viewer that shows one texture from a list. The user can step through the
 * pictures with the left and right arrows, jump to one from a strip of thumbnails, pinch to zoom
 * and drag with one finger to pan, and a label shows "n/total". Start reads textures and index, so
 * the caller must fill both before Start runs. Every picture switch resets the picture's position
 * and scale, fits the size through ResetSize and rewrites the counter. Taps restart the fade
 * tweens on the arrows and the close button. Update handles touches only while the OnPress flag
 * says this object is held.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PhotoGround : MonoBehaviour
{
    private UITexture uiTexture;
    [HideInInspector]
    public List<Texture> textures;                              // 图片list
    private Vector2 startPos;
    [HideInInspector]
    public int index;                                           // 序号
    public GameObject left;                                     // 箭头
    public GameObject right;
    public GameObject Grid;                                     // 显示节点
    public GameObject TextureViewPrefab;                        // 下面缩略图界面的prefab预制件
    public GameObject btnClose;                                 // 左上角关闭按钮
    public GameObject simpleView;                               // 缩略图显示节点
    List<UITexture> simpleViews;
    [HideInInspector]
    public bool showSimpleView = true;                          // 是否显示缩略图
    TweenAlpha Tleft;
    TweenAlpha Tright;
    TweenAlpha TcloseBtn;
    GameObject mask;                                            // 阻挡物
    public UILabel sign;                                        // 显示个数
    /// <summary>
    /// Finger spread measured on the previous pinch frame; 0 means no pinch baseline has been taken
    /// yet.
    /// </summary>
    float lastDistence = 0;
    float speed = 0.1f;
    // Use this for initialization
    void Start()
    {
        mask = gameObject;
        uiTexture = transform.FindChild("Picture").GetComponent<UITexture>();
        uTransform = uiTexture.transform;
        m_transform = transform;
        // Shows the picture chosen by the caller before any of the navigation is wired.
        uiTexture.mainTexture = textures[index];
        ResetSize();
        // With only one picture the arrows are hidden, and SimpleView also returns early, so no
        // thumbnail strip is built.
        if (textures.Count == 1)
        {
            left.SetActive(false);
            right.SetActive(false);
        }

        // These bound children are read in Update to decide in which directions the picture may
        // still be dragged.
        left_transform = m_transform.FindChild("leftBound");
        right_transform = m_transform.FindChild("rightBound");
        top_transform = m_transform.FindChild("topBound");
        bottom_transform = m_transform.FindChild("bottomBound");

        // Both arrows share NextPicture, which tells the direction apart by comparing the sender
        // with left.
        UIEventListener.Get(left).onClick = NextPicture;
        UIEventListener.Get(right).onClick = NextPicture;
        UIEventListener.Get(btnClose).onClick = HideThis;
        
        UIEventListener.Get(uiTexture.gameObject).onClick = TextureOnClick;
        Tleft = left.GetComponent<TweenAlpha>();
        Tright = right.GetComponent<TweenAlpha>();
        TcloseBtn = btnClose.GetComponent<TweenAlpha>();
        TweenPlay();
        if (showSimpleView)
        {
            SimpleView();
        }
        else
        {
            simpleView.SetActive(false);
        }
        // Counter is 1-based, e.g. index 0 of 5 pictures shows "1/5".
        sign.text = (index + 1).ToString() + "/" + textures.Count.ToString();
    }

    private void TextureOnClick(GameObject go)
    {
        TweenSetToBeginning();
    }

    /// <summary>
    /// 压下
    /// </summary>
    /// <param name="pressed"></param>
    void OnPress(bool pressed)
    {
        // The press flag gates all of the touch handling in Update.
        if (pressed)
        {
            press = true;
        }
        else
        {
            press = false;

        }
    }
    // Update is called once per frame

    float touchTime;
    bool press;
    void Update()
    {
        if (press)
        {
            if (Input.touchCount > 0)
            {
                touchTime += Time.deltaTime;
            }
            // Pinch case: exactly two touches, with the first one moving this frame.
            if (Input.touchCount > 0 && Input.touches.Length == 2 && Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 firstTouchPos = Input.GetTouch(0).position;
                Vector2 secondTouchPos = Input.GetTouch(1).position;
                float distence = Vector2.Distance(firstTouchPos, secondTouchPos);
                // On the first pinch frame the baseline equals the current spread, so that frame
                // adds nothing to the zoom.
                if (lastDistence == 0)
                {
                    lastDistence = distence;
                }
                // Every 300 pixels of change in finger spread adds 1 to the zoom offset, e.g.
                // fingers going from 200 to 500 apart add 1.0.
                theWholeDistence += (distence - lastDistence) / 300;
                // Scale is 1 plus the offset, clamped to 0.5 at an offset of -0.5 or less and to 2
                // at 1 or more; the offset itself keeps accumulating past those limits.
                if (theWholeDistence > -0.5f && theWholeDistence < 1f)
                {
                    uTransform.localScale = Vector3.one + new Vector3(theWholeDistence, theWholeDistence, 0);
                }
                else if (theWholeDistence <= -0.5f)
                {
                    uTransform.localScale = new Vector3(0.5f, 0.5f, 1);
                }
                else if (theWholeDistence >= 1f)
                {
                    uTransform.localScale = new Vector3(2f, 2f, 1);
                }
                lastDistence = distence;
            }
            else if (Input.touchCount == 0)
            {
                // Once every finger is lifted, the timer, zoom offset and baseline are cleared for
                // the next gesture.
                touchTime = 0;
                theWholeDistence = 0;
                lastDistence = 0;
            }
            else if (Input.touches.Length == 1 && Input.touchCount > speed)
            {
                // One-finger drag pans the picture by the touch's movement this frame.
                float vx = Input.GetTouch(0).deltaPosition.x;
                float vy = Input.GetTouch(0).deltaPosition.y;
                // A rightward drag is applied only while leftBound's local x is below 0, and a
                // leftward drag only while rightBound's local x is above 0.
                if (vx > 0 && left_transform.localPosition.x < 0 || vx < 0 && right_transform.localPosition.x > 0)
                {
                    uTransform.localPosition += new Vector3(vx, 0, 0);
                }
                // Same rule vertically: upward moves need bottomBound below 0, downward moves need
                // topBound above 0.
                if (vy > 0 && bottom_transform.localPosition.y < 0 || vy < 0 && top_transform.localPosition.y > 0)
                {
                    uTransform.localPosition += new Vector3(0, vy, 0);
                }
            }
        }
    }

    //左右切换
    void NextPicture(GameObject go)
    {
        
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        if (go == left)
        {
            ToLast();
        }
        else { ToNext(); }
        // Any arrow press also replays the fade-in of the controls.
        TweenSetToBeginning();
    }
    /// <summary>
    ///  尺寸重置
    /// </summary>
    public void ResetSize()
    {
        if (uiTexture.mainTexture == null)
        {
            return;
        }
        // Pictures up to 720 wide keep their native size; wider ones are scaled to width 720 with
        // the aspect ratio kept, e.g. 1440x960 becomes 720x480.
        if (uiTexture.mainTexture.width <= 720f)
        {
            uiTexture.width = uiTexture.mainTexture.width;
            uiTexture.height = uiTexture.mainTexture.height;
        }
        else
        {
            uiTexture.width = 720;
            uiTexture.height = Convert.ToInt32(uiTexture.mainTexture.height / (uiTexture.mainTexture.width / 720f));
        }
        // The widget is disabled and re-enabled right after its size changes.
        uiTexture.enabled = false;
        uiTexture.enabled = true;
    }

    //点击灰色部分隐藏
    void OnClick()
    {
        // NGUI sends OnClick for taps on this object itself (the mask); here that only restarts
        // the control tweens.
        TweenSetToBeginning();
    }
    /// <summary>
    ///  到下一个图片
    /// </summary>
    void ToNext()
    {
        // Zoom and pan are cleared before the picture changes, so the next picture starts centred
        // at scale 1.
        uTransform.localPosition = Vector3.zero;
        uTransform.localScale = Vector3.one;
        index++;
        // Wraps from the last picture to the first.
        if (textures.Count == index) { index = 0; }
        uiTexture.mainTexture = textures[index];
        ResetSize();
        sign.text = (index + 1).ToString() + "/" + textures.Count.ToString();
    }
    /// <summary>
    ///  到上一个图片
    /// </summary>
    void ToLast()
    {
        uTransform.localPosition = Vector3.zero;
        uTransform.localScale = Vector3.one;
        index--;
        // Wraps from the first picture to the last.
        if (index < 0) { index = textures.Count - 1; }
        uiTexture.mainTexture = textures[index];
        ResetSize();
        sign.text = (index + 1).ToString() + "/" + textures.Count.ToString();
    }
    /// <summary>
    /// 动画系列
    /// </summary>
    void TweenPlay()
    {
        Tleft.PlayForward();
        Tright.PlayForward();
        TcloseBtn.PlayForward();
    }

    void TweenSetToBeginning()
    {
        // Rewinding before TweenPlay makes every tap run the fade from its start.
        Tleft.ResetToBeginning();
        Tright.ResetToBeginning();
        TcloseBtn.ResetToBeginning();
        TweenPlay();
    }

    void HideThis(GameObject g)
    {
        // Closing is delegated to YXFrame, which owns this viewer.
        YXFrame.Instanse().HidePhotoGround();
    }

   
    /// <summary>
    /// 下方缩略图初始化
    /// </summary>
    void SimpleView()
    {

        // For a single picture no strip is built and simpleViews stays null.
        if (textures.Count == 1) { return; }
        simpleViews = new List<UITexture>();
        int i = 0;
        int t = 0;

        for (i = 0; i < textures.Count; i++)
        {
            GameObject g = NGUITools.AddChild(Grid, TextureViewPrefab);
            UITexture thumbnail = g.GetComponent<UITexture>();
            simpleViews.Add(thumbnail);
            thumbnail.width = 196;
            thumbnail.height = 140;
            // Thumbnails are 196 wide and placed 215 apart, e.g. the third one sits at x = 430.
            g.transform.localPosition = new Vector3(t * 215, 0, 0);
            thumbnail.mainTexture = textures[i];
            UIEventListener.Get(g).onClick = OnClickSimpleView;
            t++;
        }
    }

    /// <summary>
    ///  点击缩略图事件
    /// </summary>
    /// <param name="t"></param>
    void OnClickSimpleView(GameObject t)
    {
        uTransform.localPosition = Vector3.zero;
        uTransform.localScale = Vector3.one;
        UITexture ut = t.GetComponent<UITexture>();
        uiTexture.mainTexture = ut.mainTexture;
        ResetSize();
        // index is recovered by looking up the texture, so if one texture appears twice in the
        // list the first match wins.
        index = textures.IndexOf(ut.mainTexture);
        sign.text = (index + 1).ToString() + "/" + textures.Count.ToString();

        TweenSetToBeginning();
    }

    /// <summary>
    /// Running zoom offset of the current pinch, applied in Update as 1 plus this value.
    /// </summary>
    private float theWholeDistence;
    Transform uTransform, m_transform;
    Transform left_transform;
    Transform right_transform;
    Transform top_transform;
    Transform bottom_transform;
}
