/*
 * Shows one downloaded picture at full size under a loading indicator; closing hides the indicator
 * and destroys the object.
 */
using UnityEngine;


public class ShowBigPicturePrefab : MonoBehaviour {
		public GameObject btnClose;
		void Start () {
			UIEventListener.Get(btnClose).onClick = Close;
		}
		void Close(GameObject obj){

			YXFrame.Instanse().HideLoading();
			Destroy(this.gameObject);

		}
		
		public void SetImgPath (string path) {

				gameObject.SetActive(true);
				YXFrame.Instanse().ShowLoading("加载中");
				UITexture img = gameObject.GetComponentInChildren<UITexture>();
				
		     	StartCoroutine(DownLoadPic.GetImg(path,img,()=>{
									YXFrame.Instanse().HideLoading();
									ResetSize();
						}));

		}

		private void ResetSize () {
				UITexture img = gameObject.GetComponentInChildren<UITexture>();
				// Returns without resizing if the download left no texture.
				if (img.mainTexture == null) {
						return;
				}
				// Wider images are scaled to 720 pixels keeping their aspect, so 1440×900 becomes
				// 720×450; narrower ones keep their own size.
				if (img.mainTexture.width <= 720) {
						img.width = img.mainTexture.width;
						img.height = img.mainTexture.height;
				} else {
						img.width = 720;
						
						img.height = System.Convert.ToInt32(img.mainTexture.height / (img.mainTexture.width / 720.0f));
				}

				//刷新一下，让图片显示出来图片
				//强制刷新，不然图片出不来。。
				img.enabled = false;
				img.enabled = true;

		}


}
