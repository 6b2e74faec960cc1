/*
 * Runs a countdown ring. StartColock schedules run once a second, and each tick shrinks the fill,
 * turns the bar and shows the time left. Pausing only makes ticks skip their work, while the
 * repeat keeps going. At the end, or on cancel, the elapsed ticks are added to
 * TimeControler.OreadyTime, the total is shown, and buttons and steps reset to Step0.
 */
using UnityEngine;

public class ColockRunningState : MonoBehaviour {
	
	UISprite marsk;
	public float second;
	public UILabel olreadytime;
	public UILabel time;
    public Transform bar;
	public GameObject BackButtonPanel;
	public GameObject ColockMain;
	public GameObject FinishWindow;
    public GameObject Step0;
    public GameObject Step1;
    public GameObject Step2;
    public GameObject StartButton;
    public GameObject PauseButton;
    public GameObject CancleButton;
    public GameObject GoonButton;
	private bool isPause;
    /// <summary>
    /// Counts the ticks completed since StartColock. This is the amount added to the total on
    /// cancel.
    /// </summary>
    public int    i ;
    void OnEnable()
	{
        // While this object is enabled, the player keeps running when the app loses focus, so
        // ticks are not held back.
        Application.runInBackground = true;
        bar.localEulerAngles = new Vector3(0, 0, 0);
		marsk = GetComponent<UISprite>();
		marsk.fillAmount = 1;
	}
	public void run()
	{
       
        if (!isPause)
        {
            if(second==0||marsk.fillAmount <= 0 )return;
                // Each tick removes 1/second of the fill and turns the bar 360/second degrees, so
                // both complete after second ticks.
                marsk.fillAmount -= 1 / second;
                bar.Rotate(new Vector3(0,0,1), 360 * (1 / second));
                // Time left after this tick. With second 300, the first tick (i 0) shows 4:59, and
                // tick i 299 shows 0:00 and ends the count.
                int minute = (int)(second - i - 1) / 60;
                int Second = (int)(second - i - 1) % 60;
                if (Second < 10)
                {
                    time.text = minute + ":0" + Second;
                }
                else
                {
                    time.text = minute + ":" + Second;
                }
                if (i + 1 == second)
                {
                    CancleColock();
                }
                else
                {
                    i++;
                }
	    }
    }

    public  string Todate(float second)
    {
        int minute = (int)second / 60;
        int Second = (int)second % 60;
        if(Second ==0)
        {
             return minute.ToString() + ":" + Second.ToString()+"0";
        }
        else
        {
             return minute.ToString() + ":" + Second.ToString();
        
        }
    }
    public void StartColock()
    {
        ButtonAudio.Instanse().Play();
        i = 0;
		InvokeRepeating("run", 1, 1);
        StartButton.SetActive(false); 
        PauseButton.SetActive(true);
        CancleButton.SetActive(true);
        GoonButton.SetActive(false);
        BackButtonPanel.SetActive(true);
    }
	public void CancleColock()
    {
        ButtonAudio.Instanse().Play();
        // After a full run, i is second - 1 here, e.g. 299 for 300 seconds.
        ColockMain.GetComponent<TimeControler>().OreadyTime += i;
        ShowOlreadyTime(ColockMain.GetComponent<TimeControler>().OreadyTime);
		CancelInvoke("run");
		isPause=false;
		BackButtonPanel.SetActive(false);
        StartButton.SetActive(true);
        PauseButton.SetActive(false);
        CancleButton.SetActive(false);
        GoonButton.SetActive(false);
        Step0.SetActive(true);
        Step1.SetActive(false);
        Step2.SetActive(false);
	}
   
	public void ShowOlreadyTime(int time)
	{
        // Adds one before converting, so a total of 299 shows as 0 hours and 5 minutes.
        olreadytime.text = ((time + 1) / 60 / 60) + "小时" + ((time + 1) / 60 %60) + "分钟";
         FinishWindow.SetActive(true);
        
        
	}
	public void PauseColock()
    {
        ButtonAudio.Instanse().Play();
		isPause=true;
        GoonButton.SetActive(true);
        PauseButton.SetActive(false);
	}
	public void GoonColock()
    {
        ButtonAudio.Instanse().Play();
        isPause=false;
        GoonButton.SetActive(false);
        PauseButton.SetActive(true);
	}
   
    public void OnDisable()
    {
        Application.runInBackground = false;
        Debug.LogError("OnDisable!!!!!!!!!!!!!");
    }
}
