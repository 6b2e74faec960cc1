/*
 * Sets the countdown length. A preset button or the hour and minute picker writes the seconds into
 * the ColockRunningState under Step2, shows the length as minutes:seconds, and switches from Step0
 * or Step1 to Step2. The eighth button opens the picker in Step1 instead. Cancelling the countdown
 * later turns Step0 back on.
 */
using UnityEngine;

public class ConfirmTime : MonoBehaviour {
    public UILabel time;
    public GameObject Hour;
    public GameObject Min;
    public GameObject Step0;
    public GameObject Step1;
    public GameObject Step2;
    public GameObject Prompt;

    public void ComfrmButton()
    {
        ButtonAudio.Instanse().Play();
        // Convert.ToInt32 throws on label text that is not an integer, so the picker labels must
        // hold plain numbers.
        int hour = System.Convert.ToInt32(Hour.transform.GetComponent<UIZoom>().lable0.transform.GetComponent<UILabel>().text);
        int min = System.Convert.ToInt32(Min.transform.GetComponent<UIZoom>().lable0.transform.GetComponent<UILabel>().text);
        // A zero total shows Prompt and leaves the steps as they are. Example: 1 hour 30 minutes
        // is 5400 seconds, shown as 90:00.
        if (hour + min != 0)
        {
            time.text = Todate(hour * 60 * 60 + min * 60);
            // Step2 is activated before the lookup because GetComponentInChildren skips inactive
            // objects. Activating it also runs ColockRunningState.OnEnable, which resets the ring
            // before second is set.
            Step2.SetActive(true);
            Step2.transform.GetComponentInChildren<ColockRunningState>().second = hour * 60 * 60 + min * 60;
            Step1.SetActive(false);
        }
        else
        {
            Prompt.SetActive(true);
        }
    }
    public void ChooseTimeBtn_1()
    {
        ButtonAudio.Instanse().Play();
        Step2.SetActive(true);
        // Presets 1 to 7 are 5, 10, 20, 30, 60, 120 and 180 minutes, and all follow this order of
        // steps.
        time.text = Todate(5 * 60);
        Step2.transform.GetComponentInChildren<ColockRunningState>().second = 5 * 60;

        Step0.SetActive(false);
    }
    public void ChooseTimeBtn_2()
    {
        ButtonAudio.Instanse().Play();
        Step2.SetActive(true);
        time.text = Todate(10 * 60);
        Step2.transform.GetComponentInChildren<ColockRunningState>().second = 10 * 60;

        Step0.SetActive(false);
    }
    public void ChooseTimeBtn_3()
    {
        ButtonAudio.Instanse().Play();
        Step2.SetActive(true);
        time.text = Todate(20 * 60);
        Step2.transform.GetComponentInChildren<ColockRunningState>().second = 20 * 60;

        Step0.SetActive(false);
    }
    public void ChooseTimeBtn_4()
    {
        ButtonAudio.Instanse().Play();
        Step2.SetActive(true);
        time.text = Todate(30 * 60);
        Step2.transform.GetComponentInChildren<ColockRunningState>().second = 30 * 60;

        Step0.SetActive(false);
    }
    public void ChooseTimeBtn_5()
    {
        ButtonAudio.Instanse().Play();
        Step2.SetActive(true);
        time.text = Todate(60 * 60);
        Step2.transform.GetComponentInChildren<ColockRunningState>().second = 60 * 60;

        Step0.SetActive(false);
    }
    public void ChooseTimeBtn_6()
    {
        ButtonAudio.Instanse().Play();
        Step2.SetActive(true);
        time.text = Todate(120 * 60);
        Step2.transform.GetComponentInChildren<ColockRunningState>().second = 120 * 60;

        Step0.SetActive(false);
    }
    public void ChooseTimeBtn_7()
    {
        ButtonAudio.Instanse().Play();
        Step2.SetActive(true);
        time.text = Todate(180 * 60);
        Step2.transform.GetComponentInChildren<ColockRunningState>().second = 180 * 60;

        Step0.SetActive(false);
    }
    public void ChooseTimeBtn_8()
    {
        ButtonAudio.Instanse().Play();
        Step1.SetActive(true);
        Step0.SetActive(false);

    }

    public string Todate(float second)
    {
        // Minutes are not folded into hours, so 7200 seconds gives 120:00.
        int minute = (int)second / 60;
        int Second = (int)second % 60;
        if (Second == 0)
        {
            return minute.ToString() + ":" + Second.ToString() + "0";
        }
        else
        {
            return minute.ToString() + ":" + Second.ToString();

        }
    }
}
