/*
 * Countdown ring. StartColock calls run once a second. Each call shrinks the sprite's fill by
 * 1/second, turns the bar by 360/second degrees and shows the remaining time as minutes:seconds.
 * It stops when i reaches second and the repeat is cancelled.
 */
using UnityEngine;

public class Filled : MonoBehaviour
{

    UISprite marsk;
    public float second;//运行时间
    public UILabel time;
    public Transform bar;
    bool isPause = false;
    int i = 0;

    // Use this for initialization
    void Start()
    {
        
        bar.localEulerAngles = new Vector3(0, 0, 0);
        marsk = this.GetComponent<UISprite>();
        marsk.fillAmount = 1;          
        
    }


    public void run()
    {
        if (!isPause)
        {
            if (second == 0) return;

            if (marsk.fillAmount <= 0) return;

            marsk.fillAmount -= 1 / second;
            
            //进度条的转动
            bar.Rotate(new Vector3(0, 0, 1), 360*(1/second));

            // Example: with second = 90, the first call (i = 0) shows 89 seconds left, as "1:29".
            int minute = (int)(second - i - 1) / 60;
            int miao = (int)(second - i - 1) % 60;
            time.text = minute.ToString() + ":" + miao.ToString();
            i++;
            if (i == second)   //计时走完就停止进度条走动
            {
                CancelInvoke("run");      
            }
        }
    }

    /// <summary>
    /// 开始计时
    /// </summary>
    public void StartColock() {
        InvokeRepeating("run",0, 1f);
    }
}
