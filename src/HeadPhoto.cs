/*
 * Loads the user's avatar into the attached UITexture, but only when a face image is set. If
 * image.jpg exists in persistentDataPath, it is read from disk. Otherwise a coroutine downloads
 * DownLoadPic.path plus the face image name, shows the picture and writes it back to the same path
 * as PNG, so later loads come from disk.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class  HeadPhoto : MonoBehaviour {
	private string headPhotoName = "image.jpg";//即将读取的本地图片
	private string path;//图片在本地的路径
	public static TextureFormat ImgFormat = TextureFormat.ETC_RGB4;
	// Use this for initialization
	void Start () {
		
	}
	/// <summary>
	/// 初始化头像
	/// </summary>
	
	public void init(){
		// path is set only here, so init must run before LoadHeadPhoto is called directly.
		path = Application.persistentDataPath + "//"+headPhotoName;
		try
		{
			// Exceptions thrown by the synchronous load are only logged, and the texture stays as
			// it was.
			LoadHeadPhoto(gameObject.GetComponent<UITexture>());
		}
		catch(System.Exception e)
		{
			Debug.LogError(e.Message);
		}
	}
	
	/// <summary>
	/// 加载头像图片
	/// </summary>
	/// <param name="uiTexture">绑定上传头像的UITexture</param>
	public void LoadHeadPhoto(UITexture uiTexture)
	{
		if(UserAccountInformation.faceImg == null)
			return;
		if (File.Exists(path))
		{
			byte[] bytes = File.ReadAllBytes(path);
			Texture2D t2d = new Texture2D(uiTexture.width,uiTexture.height,ImgFormat,false);
			t2d.LoadImage(bytes);
			uiTexture.mainTexture = t2d;
		}
		else
		{
			StartCoroutine(GetHeadPhoto(uiTexture));
		}
		
	}
	
	/// <summary>
	/// 通过Url获取头像图片
	/// </summary>
	/// <returns>The head photo.</returns>
	/// <param name="uiTexture">绑定上传头像的UITexture</param>
	IEnumerator GetHeadPhoto(UITexture uiTexture)
	{
		string dir = Application.persistentDataPath;
		string pathUrl = DownLoadPic.path + UserAccountInformation.faceImg;
		if (!Directory.Exists(dir))
		{
			Directory.CreateDirectory(dir);
		}
		
		WWW myWWW = new WWW(pathUrl);
		while (!myWWW.isDone)
		{
			yield return null;
		}
		if (myWWW.error != null)
		{
			yield return null;
		}
		else
		{
			Texture2D t = myWWW.texture;
			uiTexture.mainTexture = t;
			
			byte[] byt = t.EncodeToPNG();
			File.WriteAllBytes(path, byt);			
		}
		myWWW.Dispose();
	}
}
