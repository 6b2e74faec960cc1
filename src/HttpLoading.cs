/*
 * Shows a blocking loading overlay sized to the standard frame, with optional info text, a
 * spinning icon and a cycling row of dots, and hides it after 12 seconds. Both show and hide go
 * through Reset, so each showing starts with zeroed counters, no dots, an unrotated spinner and a
 * fresh timeout.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public class HttpLoading : MonoBehaviour
{
    private List<GameObject> cloudList = new List<GameObject>();
    private List<Vector3> posList = new List<Vector3>();

    private float topY = 220f;
    private float bottomY = -220f;

    private string symbol = String.Empty;

    public UILabel infoLabel;
    public UILabel textLabel;

    public GameObject loading;

    // 显示12秒后消失
    private float timeOut;
    private int frameCount;
    private float timeElasped;
    private int frameIndex;

    private int animationFPS = 30;
    private int frameLen = 10;

    private List<Texture2D> chickTextureList = new List<Texture2D>();

    void Start()
    {
        UIWidget widget = gameObject.GetComponent<UIWidget>();
        widget.width = (int)FrameConst.standardWidth;
        widget.height = (int)FrameConst.screenHeight;

        timeOut = 12f;
    }

    /* 显示阻塞提示*/
    public void show(string txt = null)
    {
        // A second show while visible is ignored, so it neither restarts the timeout nor replaces
        // the info text.
        if (gameObject.activeSelf)
        {
            return;
        }

        Reset();

        NGUITools.SetActive(gameObject, true);

        // A null txt keeps whatever infoLabel already shows, since Reset never clears infoLabel.
        if (txt != null)
        {
            infoLabel.text = txt;
        }
    }

    /* 隐藏阻塞提示*/
    public void hide()
    {
        Reset();
        NGUITools.SetActive(gameObject, false);
    }

    public bool isShow
    {
        get { return gameObject.activeSelf; }
    }

    /// <summary>
    /// Wraps before moving: at y = -221 the object jumps to y = 220, then drops by deltaSpeed in
    /// the same call.
    /// </summary>
    private void moveCloud(GameObject go, float deltaSpeed)
    {
        if (go.transform.localPosition.y < bottomY)
        {
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, topY, go.transform.localPosition.z);
        }

        go.transform.localPosition -= new Vector3(0, deltaSpeed, 0);
    }

    // 重置参数，恢复默认属性
    private void Reset()
    {
        frameCount = 0;
        timeOut = 12f;
        symbol = String.Empty;
        textLabel.text = String.Empty;
        frameIndex = 0;
        loading.transform.localEulerAngles = Vector3.zero;
    }

    void Update()
    {
        // Once timeOut falls below zero, hide deactivates the object, and that stops further
        // Update calls.
        if (timeOut >= 0)
        {
            timeOut -= Time.deltaTime;
        }
        else
        {
            hide();
        }

        frameCount++;
        // Every 9th frame adds one dot, up to three, then clears them: frames 9, 18, 27 and 36
        // give one, two, three, then none.
        if (frameCount % 9 == 0)
        {
            if (symbol.Length < 3)
            {
                symbol += "。";
            }
            else
            {
                symbol = String.Empty;
            }

            textLabel.text = symbol;
        }

          // Adds 30 degrees per frame regardless of deltaTime, so the spin speed follows the frame
          // rate.
          loading.transform.localEulerAngles += new Vector3(0, 0, 30);
    }
}
