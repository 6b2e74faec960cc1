/*
 * Bottom sheet for picking a photo. Init stores the finish callback in a static event, dims the
 * mask and slides the buttons from downIndex to upIndex. Close slides them back and deactivates
 * the panel. Camera and album requests go to the native side after 0.2 seconds. A native call to
 * message hides the panel and passes the resulting string to the callback.
 */
using UnityEngine;
using System.Runtime.InteropServices;
public class SelectPhoto : MonoBehaviour {
	public UIWidget Mask;
    
    [DllImport("__Internal")]
    private static extern void _iosSelectImageFromCamera(string str);
    [DllImport("__Internal")]
    private static extern void _iosSelectImageFromAlbum(string str);
    public delegate void SelectPhotoFinish(string str);
    /// <summary>
    /// The event is static, so the latest Init on any instance decides which callback message
    /// invokes.
    /// </summary>
    public static event SelectPhotoFinish selectFinish;
    public GameObject Btns;
	public GameObject CancelLabel;
	private bool tpIsRunning = false;
    private string _param = string.Empty;
    public float downIndex=-350f, upIndex;
	void Start () {
		UIEventListener.Get(Mask.gameObject).onClick = Close;
		UIEventListener.Get(CancelLabel).onClick = Close;
	}

	public void Init(SelectPhotoFinish dele)
    {		
		// Assignment replaces any earlier callback rather than adding one.
		selectFinish = dele;
		Mask.alpha = 0.5f;
		TweenPosition tp = Btns.AddComponent<TweenPosition>();
		tp.from = new Vector3(0,downIndex,0);
		tp.to = new Vector3(0,upIndex,0);
		tp.duration = 0.5f;
		tp.PlayForward();
		tpIsRunning = true;
        EventDelegate.Set(tp.onFinished, delegate ()
        {
            Destroy(tp);            
			tpIsRunning = false;
		});
	}


    /// <summary>
    /// Same as the other overload, but it also keeps param, which is forwarded to the native camera
    /// and album calls.
    /// </summary>
    public void Init(SelectPhotoFinish dele,string param)
    {
        selectFinish = dele;
        Mask.alpha = 0.5f;
        _param = param;
        TweenPosition tp = Btns.AddComponent<TweenPosition>();
        tp.from = new Vector3(0, downIndex, 0);
        tp.to = new Vector3(0, upIndex, 0);
        tp.duration = 0.5f;
        tp.PlayForward();
        tpIsRunning = true;
        EventDelegate.Set(tp.onFinished, delegate ()
        {
            Destroy(tp);
            tpIsRunning = false;
        });
    }


    public void Close(GameObject obj)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		// Taps during a slide are ignored, so the closing tween never overlaps a running one.
		if(tpIsRunning) return;
		TweenPosition tp = Btns.AddComponent<TweenPosition>();
		tp.from = new Vector3(0,upIndex,0);
		tp.to = new Vector3(0,downIndex,0);
		tp.duration = 0.5f;
		tp.PlayForward();
		tpIsRunning = true;
		
		EventDelegate.Set(tp.onFinished, delegate {
			Destroy(tp);
			tpIsRunning = false;
			// The panel is deactivated only after the slide down ends.
			gameObject.SetActive(false);
		});
		
	}
    public void OpenCamera()
    {        
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        Invoke("CameraInvoking", 0.2f);
    }

    private void CameraInvoking()
    {
        // Together with the 0.2-second delay, this check drops a request made while the sheet is
        // still moving.
        if (!tpIsRunning)
        {
            UIRootInit.rootInstance.CallAndroidFunction("openCamera", _param);
        }
    }

    public void OpenPhoto()
    {		
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        Invoke("PhotoInvoking", 0.2f);
    }

    private void PhotoInvoking() {
        if (!tpIsRunning)
        {
            UIRootInit.rootInstance.CallAndroidFunction("openPhoto", _param);     
        }      
    }

    void message(string str)
    {
        gameObject.SetActive(false);
        if (selectFinish != null)
            selectFinish(str);
    }

    void show(string str)
    {
        YXFrame.Instanse().ShowMsgBox(str);
    }
}
