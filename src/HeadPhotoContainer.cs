/*
 * Lets the user change their avatar. Tapping the default image or the current photo opens a
 * SelectPhoto panel shared through YXFrame, and its finish callback receives a file name in
 * persistentDataPath. That file is posted as multipart form data, with the person id and the
 * session cookie, to savePortrait.do. On a 200 response the returned image name becomes the user's
 * face image, the local texture is cached under that name, and DownLoadPic.GetImg is started for
 * the HeadPhoto texture.
 */
using UnityEngine;
using System.Collections;

public class HeadPhotoContainer : MonoBehaviour
{
    public GameObject HeadPhotoDefault;
    public UITexture HeadPhoto;
    public GameObject SelectPhotoPrefab;
    private GameObject selectPhotoCache;
    public Vector3 initLocationPos = new Vector3(0,0,0);
    public static TextureFormat ImgFormat = TextureFormat.ETC_RGB4;	

    void Start()
    {        
        UIEventListener.Get(HeadPhotoDefault).onClick = selectPhoto;
        UIEventListener.Get(HeadPhoto.gameObject).onClick = selectPhoto;
    }

    /// <summary>
    /// Selects the photo.
    /// </summary>
    /// <param name="go">Go.</param>
    public void selectPhoto(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.PopUp);
        // One SelectPhoto panel is shared through YXFrame and reused, so repeated taps do not
        // stack panels.
        if (YXFrame.Instanse().selectPhotoCache == null)
        {
            GameObject selectPhotoPanel = NGUITools.AddChild(GameObject.Find("YXFrame"), SelectPhotoPrefab);
            selectPhotoPanel.name = "SelectPhoto";
            this.selectPhotoCache = selectPhotoPanel;

            YXFrame.Instanse().selectPhotoCache = selectPhotoPanel;
        } 
        else
        {
            selectPhotoCache = YXFrame.Instanse().selectPhotoCache;
        }

        selectPhotoCache.transform.localPosition = initLocationPos;
        selectPhotoCache.SetActive(true);

        // SelectPhoto forwards the "headPhoto" parameter to its native camera and album calls, and
        // selectFinish receives the name of the chosen file.
        selectPhotoCache.GetComponent<SelectPhoto>().Init(selectFinish, "headPhoto");
    }


    public void selectFinish(string name)
    {
        // The photo object is shown before the upload finishes.
        HeadPhoto.gameObject.SetActive(true);
        StartCoroutine (uploadHeadPhoto (name));
    }
    /// <summary>
    /// 加载接近原图的图片
    /// </summary>
    /// <param name="name">Name.</param>
    private void loadtexture(string name)
    {
        // Uses the same path rule as uploadHeadPhoto. A missing file leaves the texture unchanged.
        string path = Application.persistentDataPath + "//" + name;
        if (System.IO.File.Exists(path))
        {
            byte[] bytes = System.IO.File.ReadAllBytes(path);
            Texture2D t2d = new Texture2D(HeadPhoto.width, HeadPhoto.height, ImgFormat, false);
            t2d.LoadImage(bytes);
            HeadPhoto.mainTexture = t2d;            
        }
    }
    /// <summary>
    /// 上传头像
    /// </summary>
    /// <returns>The head photo.</returns>
    /// <param name="name">Name.</param>
    IEnumerator uploadHeadPhoto(string name)
    {
        string path = Application.persistentDataPath+"//"+name;
        // No file means no upload and no change to the user's image.
        if (!System.IO.File.Exists(path))
        {
            yield break;
        }
        byte[] imageData = System.IO.File.ReadAllBytes(path); 
        // This decoded copy is what goes into the cache after a successful upload, while the
        // request itself sends the raw file bytes.
        Texture2D t = new Texture2D (HeadPhoto.width, HeadPhoto.height, ImgFormat, false);
        t.LoadImage (imageData);
        WWWForm form = new WWWForm();
        form.AddField("personId" , UserAccountInformation.id.ToString());
        form.AddBinaryData("file", imageData, name, "image/png");	
        string url = "http://"+Http.Instance().host+"savePortrait.do";
        HTTP.Request postwww = new HTTP.Request("post" , url, form);
        postwww.AddHeader("Cookie", Http.Instance().session);
        postwww.Send();
        float? timeOut = null;
        while (!postwww.isDone) {
            if(timeOut != null) {
                timeOut -= Time.deltaTime;
                if(timeOut <= 0) {
                    YXFrame.Instanse().StopAllCoroutines();
                    postwww.Send();
                }
            }
			yield return null;
		}
		// Any other status, or no response at all, leaves the user's image as it was.
		if (postwww.response != null && postwww.response.status == 200)
        {            
            UploadHeadPhotoHttpPostModel result = (UploadHeadPhotoHttpPostModel)Newtonsoft.Json.JsonConvert.DeserializeObject(postwww.response.Text, typeof(UploadHeadPhotoHttpPostModel));
            // The server's person.img name replaces faceImg, which HeadPhoto also checks before
            // loading.
            UserAccountInformation.faceImg = result.person.img;            
            Cache.Instanse().PutPictureInCache(UserAccountInformation.faceImg, t);
            StartCoroutine(DownLoadPic.GetImg(UserAccountInformation.faceImg,HeadPhoto));
		}
    }
}
