/*
 * Lets the user submit a work to an activity as text, an image, a video or an audio file. OnOpen
 * reads the activity and payment data and asks activity/role.do for the quota and work type; that
 * reply drives InitPage, which wires the bottom bar and shows the matching input panel. A picked
 * file path is stored through message into the shared FileUploadController. Update polls the
 * controller's httpStatus and progress each frame to move the progress bar and leave the page when
 * an upload finishes. Text is posted directly by the uploadtext coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using System.Threading;

public class UploadWork : YXPage
{
	public GameObject uploadText;
	public UIInput content;
	public UILabel hideLabel;
	public UIScrollView sc;
	public UIInput texttitle;
	public GameObject uploadPic;
	public GameObject openAlbum;
	public GameObject openFileManageForPic;
	public UILabel picPath;
	public UILabel uploadPicNumLabel;
	public GameObject uploadMovie;
	public GameObject openFileManageForMovie;
	public UILabel moviePath;
	public UILabel uploadMovieNumLabel;
	
	ActivityUploadWorkBottom bottomBar;
	List<string> returnlist = new List<string>();
	/// <summary>
	/// Ensures Update appends "activity/role.do" only once, the first time the controller reports
	/// status 2.
	/// </summary>
	bool firstaddbackfefore=true;
	
	ApplyStateEnum applyState;
	long activityId;
	/// <summary>
	/// Null until the role.do reply arrives; workNumLeft == null or 0 means no upload slots remain.
	/// </summary>
	int? type, workNumLeft, uploaded;
	string sn, title;
	float? amount;
	
	UILabel filePathLabel;
	
	string selectFilePath;
	public GameObject process;
	public UISlider sliderBar;
	bool showProcess;
	bool refreshPage;
	public override void OnOpen (Dictionary<string, object> data = null)
	{
		EnabledScrollView (false);
		// Renames the GameObject to "UploadWork", the same string passed to the Android photo
		// picker.
		name = "UploadWork";
		// data must be non-null and hold a boxed long under "activityId". "sn", "title" and
		// "amount" are read only for Pay or Both, and must then exist with those exact types.
		activityId = (long)data ["activityId"];
		if (data.ContainsKey ("applyState")) {
			applyState = (ApplyStateEnum)(int)data ["applyState"];
			P.LogGreen (applyState);
			if (applyState.Equals (ApplyStateEnum.Pay) || applyState.Equals (ApplyStateEnum.Both)) {
				sn = (string)data ["sn"];
				title = (string)data ["title"];
				amount = (float?)data ["amount"];
			}
		}
		AddTopBarChild ("TopBtnBack");
		AddTopBarChild ("TopTitle").GetComponent<TopTitle> ().SetTitle ("上传作品");
		bottomBar = AddBottomBarChild ("ActivityUploadWorkBottom").GetComponent<ActivityUploadWorkBottom> ();
	
		transform.parent.parent.parent.parent.FindChild ("Background").GetComponent<UISprite> ().spriteName = "背景-白色";
	
		getWorkNum ();
		// BeforeClose returns this list. UploadFilel appends another entry on every call, and
		// Update appends one more.
		returnlist.Add ("activity/signup");
	}
	
	void getWorkNum ()
	{
		Dictionary<string,object> data = new Dictionary<string, object> ();
		data.Add ("activityId", activityId);
		Http.Post<UserAuthorityModel> (string.Empty, "activity/role.do", data, UserAuthorSucessCallBack, FailCallback, ErrCallback);	
	}
	
	void UserAuthorSucessCallBack (UserAuthorityModel result)
	{
		workNumLeft = result.workNum;
		type = result.workType;
		uploaded = result.uploaded;
		
		// When reg is 0 and the controller holds a comma-separated id list, each listed id is
		// subtracted from the server's count: workNum 3 with "12,15" leaves 1.
		if (result.reg == 0 && !FileUploadController.Instanse ().existWorkListString.Equals (string.Empty)) {
			workNumLeft = result.workNum - FileUploadController.Instanse ().existWorkListString.Split (',').Length;
		}
		
		InitPage ();
	}
	
	void InitPage ()
	{
		// A null workNumLeft formats as an empty number in these labels.
		uploadPicNumLabel.text = string.Format ("您还可以上传{0}个作品", workNumLeft);
		uploadMovieNumLabel.text = string.Format ("您还可以上传{0}个作品", workNumLeft);
		bottomBar.ShowSignUp ();
		// Both upload buttons are disabled here, but the pickers and UploadFilel still check workNumLeft
		// themselves.
		if (workNumLeft == null || workNumLeft == 0) {
			bottomBar.SetGameObjectUnabel (bottomBar.uploadbtn);
			bottomBar.SetGameObjectUnabel (bottomBar.onlyUplaodBtn);
		}
		
		// In the Both state, upload and pay share the bar. Pay is enabled only after at least one
		// work is uploaded, and it opens the order page with the sn, title and amount read in
		// OnOpen.
		if (applyState.Equals (ApplyStateEnum.Both)) {
			bottomBar.ShowPayAndSignup (amount);
			UIEventListener.Get (bottomBar.uploadbtn).onClick = delegate(GameObject go) {
				UploadFilel ();
			};
			if (uploaded != null && uploaded > 0) {
				UIEventListener.Get (bottomBar.paybtn).onClick = delegate(GameObject go) {
					Dictionary<string,object> data = new Dictionary<string, object> ();
					data.Add ("type", 2);
					data.Add ("sn", sn);
					data.Add ("activityId", activityId);
					data.Add ("title", title);
					data.Add ("amount", amount);
					PageJump.ToPage ("Payment/OrderInfo", data, false, true);
				};
			} else {
				bottomBar.SetGameObjectUnabel (bottomBar.paybtn);
			}
		}
		
		UIEventListener.Get (bottomBar.onlyUplaodBtn).onClick = delegate(GameObject go) {
			UploadFilel ();
		};
		// An upload still running from an earlier visit (status 1) is picked up again so the
		// progress bar keeps moving; the text page has no file label to show it in.
		if (FileUploadController.Instanse ().httpStatus == 1 && type != 3) {
			showProcess = true;
		}
		// A finished upload from an earlier visit is reset before this page starts watching the
		// controller.
		if (FileUploadController.Instanse ().httpStatus == 2) {
			FileUploadController.Instanse ().ResetController ();
		}
		// 0 is image, 1 video and 2 audio (the last two share the movie panel), 3 text. A null or
		// any other value shows no panel and leaves filePathLabel unset.
		switch (type) {
		case 0:
			P.LogGreen ("图片类型");
			filePathLabel = picPath;
			
			filePathLabel.text = string.Empty;
			UploadPicPageInit ();
			break;
		case 1:
			P.LogGreen ("视频类型");
			filePathLabel = moviePath;
			filePathLabel.text = string.Empty;
			UploadMoviePageInit ();
			break;
		case 2:
			P.LogGreen ("音频类型");
			filePathLabel = moviePath;
			filePathLabel.text = string.Empty;
			UploadMoviePageInit ();
			break;
		case 3:
			P.LogGreen ("文字类型");
			UploadTextPageInit ();
			break;
		}
		// Set last, so the success branch in Update can only run after the page is set up, and at
		// most once.
		refreshPage = true;
	}
	
	void UploadTextPageInit ()
	{
		uploadText.SetActive (true);
		uploadPic.SetActive (false);
		uploadMovie.SetActive (false);
		// The text panel is anchored 100 units below the top bar and down to the bottom bar.
		sc.panel.topAnchor.target = pageRoot.YXTopbar.transform;
		sc.panel.topAnchor.Set (0, -100);
		sc.panel.bottomAnchor.target = pageRoot.YXBottombar.transform;
		sc.panel.bottomAnchor.Set (1, 0);
		
		content.gameObject.GetComponent<UIDragScrollView> ().scrollView = sc;
	}
	
	void UploadPicPageInit ()
	{
		uploadPic.SetActive (true);
		uploadMovie.SetActive (false);
		uploadText.SetActive (false);
		UIEventListener.Get (openAlbum).onClick = delegate(GameObject go) {
			// The pickers run 0.2 s after the tap through Invoke by method name, so these strings
			// must match the picker methods.
			Invoke ("OpenAlbumForPic", 0.2f);
		};
		UIEventListener.Get (openFileManageForPic).onClick = delegate(GameObject go) {
			writeLog ("点击了打开文件管理器按钮");
			Invoke ("OpenFileManageForPic", 0.2f);

		};
	}
	
	void UploadMoviePageInit ()
	{
		uploadMovie.SetActive (true);
		uploadText.SetActive (false);
		uploadPic.SetActive (false);
		UIEventListener.Get (openFileManageForMovie).onClick = delegate(GameObject go) {
			Invoke ("OpenFileManageForMovie", 0.2f);
		};
	}
	
	void Start ()
	{
	}
	
	void Update ()
	{
		// The hidden label mirrors the input so the input's label grows with the text and never
		// shrinks. The collider is resized every frame to cover the whole label, centred half the
		// label's height below its position.
		if (type == 3) {
			hideLabel.text = content.value;
			if (hideLabel.height > content.label.height) {
				content.label.height = hideLabel.height;
			}
			content.GetComponent<BoxCollider> ().size = new Vector3 (content.label.width, content.label.height, 0);
			content.GetComponent<BoxCollider> ().center = new Vector3 (0, -content.label.height / 2 + content.label.transform.localPosition.y, 0);
		}
		
		if (FileUploadController.Instanse ().httpStatus == 2 && firstaddbackfefore) {
			firstaddbackfefore = false;
			returnlist.Add ("activity/role.do");
		}
		
		if (showProcess) {
			process.SetActive (true);
			filePathLabel.text = FileUploadController.Instanse ().filePath;
			sliderBar.value = FileUploadController.Instanse ().progress;
			
		}
		
		if (FileUploadController.Instanse ().httpStatus == 2) {
			
			// The bar is topped up from the controller's progress. The message and Back run only
			// once the bar reaches 1 and refreshPage is still set.
			if (sliderBar.value < 1) {
				sliderBar.value = FileUploadController.Instanse ().progress;
			}
			showProcess = false;
			
			if (sliderBar.value >= 1 && refreshPage) {
				refreshPage = false;
				returnlist.Add ("activity/signup");
				P.LogGreen ("上传成功");
				YXFrame.Instanse ().ShowMsgBox ("上传成功");
				YXFrame.Instanse ().Back ();
			}
		}
		// Status 3 hides and empties the progress bar; the controller itself is not reset here.
		if (FileUploadController.Instanse ().httpStatus == 3) {
			showProcess = false;
			sliderBar.value = 0;
			process.SetActive(false);
		}
	}
	
	void OpenAlbumForPic ()
	{
		if (FileUploadController.Instanse ().httpStatus == 1) {
			YXFrame.Instanse ().ShowMsgBox ("正在上传中，请等待上传完成然后重新选择");
		} else if (workNumLeft == null || workNumLeft == 0) {
			YXFrame.Instanse ().ShowMsgBox ("上传数量已满");
		} else {
			// Clears the controller, the bar and filePathLabel before the picker opens.
			// filePathLabel is set for the file types, which are the only ones showing these
			// buttons.
			ResetUploadState ();
			UIRootInit.rootInstance.CallAndroidFunction ("openPhoto", "UploadWork");
		}
	}
	
	void OpenFileManageForPic ()
	{
		if (FileUploadController.Instanse ().httpStatus == 1) {
			YXFrame.Instanse ().ShowMsgBox ("正在上传中，请等待上传完成然后重新选择");
		} else if (workNumLeft == null || workNumLeft == 0) {
			YXFrame.Instanse ().ShowMsgBox ("上传数量已满");
		} else {
			ResetUploadState ();
			writeLog ("调用了openFileManage，参数=0");
			UIRootInit.rootInstance.CallAndroidFunction ("openFileManage", "0");
		}
	}
	
	void OpenFileManageForMovie ()
	{
		if (FileUploadController.Instanse ().httpStatus == 1) {
			YXFrame.Instanse ().ShowMsgBox ("正在上传中，请等待上传完成然后重新选择");
		} else if (workNumLeft == null || workNumLeft == 0) {
			YXFrame.Instanse ().ShowMsgBox ("上传数量已满");
		} else {
			ResetUploadState ();
			writeLog ("调用了openFileManage，参数=1");
			UIRootInit.rootInstance.CallAndroidFunction ("openFileManage", "1");
		}
	}
	
	void UploadFilel ()
	{
		
		// Appended on every call, including calls that return early on a validation message.
		returnlist.Add ("activity/role.do");
		
		// type and activityId go in the query string, and a null type leaves "type=" empty. For
		// text, the escaped content and title are appended below.
		string address = "http://" + Http.Instance ().host + "activity/uploadWork.do?type=" + type + "&activityId=" + activityId;
		try {
			if (type == 3) {
				if (content.value == null || content.value.Equals (string.Empty)) {
					YXFrame.Instanse ().ShowMsgBox ("请输入内容");
					return;
				}
				if (texttitle.value == null || texttitle.value.Equals (string.Empty)) {
					YXFrame.Instanse ().ShowMsgBox ("请输入标题");
					return;
				}
				address += "&content=" + WWW.EscapeURL (content.value) + "&title=" + WWW.EscapeURL (texttitle.value);
				
				StartCoroutine (uploadtext (address));
				
			} else {
				if (workNumLeft == null || workNumLeft == 0) {
					YXFrame.Instanse ().ShowMsgBox ("上传数量已满");
					return;
				}
				if (FileUploadController.Instanse ().filePath == null || FileUploadController.Instanse ().filePath.Equals (string.Empty)) {
					YXFrame.Instanse ().ShowMsgBox ("请先选择一个文件");
					return;
				}
				showProcess = true;
				FileUploadController.Instanse ().Init (address, null);
			}
		} catch (Exception ex) {
			P.LogGreen ("error:" + ex.Message);
			writeLog (ex.Message);
		}
	}
	
	IEnumerator uploadtext (string address)
	{
		WWWForm form = new WWWForm ();
		HTTP.Request postwww = new HTTP.Request ("post", address, form);
		// The request sends the session cookie held by the shared Http instance.
		postwww.AddHeader ("Cookie", Http.Instance ().session);
		postwww.Send ();
		while (!postwww.isDone) {
			yield return null;
		}
		// Only an HTTP 200 reply is parsed. A missing response or any other status is only logged.
		if ((postwww.response != null) && (postwww.response.status == 200)) {
			UploadWorkModel result = (UploadWorkModel)Newtonsoft.Json.JsonConvert.DeserializeObject (postwww.response.Text, typeof(UploadWorkModel));
			P.LogGreen ("result:" + postwww.response.Text);
			writeLog (postwww.response.Text);
			if (result.result == 1) {
				FileUploadController.Instanse ().resultData = result;
				// The new id is recorded so the quota subtraction in UserAuthorSucessCallBack
				// counts it next time.
				FileUploadController.Instanse ().AddWorkList (result.id.ToString ());
				YXFrame.Instanse ().Back ();
			} else {
				YXFrame.Instanse ().ShowMsgBox ("上传失败，请重新上传");
			}
		} else {
			P.LogGreen ("response is null");
		}
	}
	
	void ResetUploadState ()
	{
		FileUploadController.Instanse ().ResetController ();
		sliderBar.value = 0;
		filePathLabel.text = string.Empty;
	}
	
	/// <summary>
	/// Returns the same list object each time, with every name appended during this visit.
	/// </summary>
	public override List<string> BeforeClose ()
	{
		return returnlist;
	}
	void message (string path)
	{
		if (File.Exists (path)) {
			// The file is opened only to read its length and is closed before the path is stored.
			// 31457280 is 30 × 1024 × 1024 bytes, and images are not size-checked.
			using (FileStream file = new FileStream (path, FileMode.Open, FileAccess.Read)) {
				if (type == 1 || type == 2) {
					if (file.Length > 31457280) {
						YXFrame.Instanse ().ShowMsgBox ("上传文件不能超过30M");
						return;
					}
				}
			}
			filePathLabel.text = path;
			// The controller is reset before the new path is stored in it; UploadFilel later reads
			// this path.
			FileUploadController.Instanse ().ResetController ();
			FileUploadController.Instanse ().filePath = path;
		} else {
			YXFrame.Instanse ().ShowMsgBox ("文件获取失败，请重新获取");
		}
	}
	
	void log (string str)
	{
		writeLog (str);
	} 
	
	void writeLog (string text)
	{
		// Each call starts a new thread that appends one line to log.txt under persistentDataPath.
		// Both branches write the same way, and the second creates the file if it is missing.
		string localPath=Application.persistentDataPath + "/log.txt";
		
		if (File.Exists (localPath)) {
			Thread thread = new Thread (delegate() {
				
				FileStream fs = new FileStream (localPath, FileMode.Append);
				StreamWriter writer = new StreamWriter (fs, Encoding.Default);

				writer.WriteLine (text);
				writer.Close ();
				fs.Close ();
			});
			thread.Start ();
		} else {
			Thread thread = new Thread (delegate() {
				FileStream fs = new FileStream (localPath, FileMode.OpenOrCreate);
				StreamWriter writer = new StreamWriter (fs, Encoding.Default);
				writer.WriteLine (text);
				writer.Close ();
				fs.Close ();
			});
			thread.Start ();
		}
	}
}
