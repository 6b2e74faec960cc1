/*
 * Shows the user's avatar with rank decorations and a six-step level bar, driven from outside. A
 * caller passes total study hours to SetLv, which turns them into a level and hours-to-next
 * through GetLv, then SetProcess paints the circles. Start must run first, since it resolves the
 * child widgets and the lvGames array the other methods use. Tapping the avatar opens the user's
 * space, the share button opens the share menu, and the avatar image downloads only when a face
 * image path exists.
 */
using UnityEngine;

public class PhotoAndProcess : MonoBehaviour {
	private UITexture Photo;
	private UISprite Olive;
	private UISprite Crown;
	private UILabel label_lv;

	private Transform m_transform;
	public UILabel label_days;
	public UILabel [] processLVs;

	public StudyHelper studyHelper;

	private GameObject [] lvGames;
	private int currentLv = 0;
	private int timeToNextLv = 0;

	public int Lv;
	private long LevelUpTime = 0;

	public GameObject btnShare;

	// Use this for initialization
	void Start () {
		
		m_transform = transform;
		
		Photo = m_transform.FindChild("Photo").GetComponent<UITexture>();
		Olive = Photo.transform.FindChild("Olive").GetComponent<UISprite>();
		Crown = Photo.transform.FindChild("Crown").GetComponent<UISprite>();
		label_lv = Photo.transform.FindChild("Label_LV").GetComponent<UILabel>();

		// Six step circles are cached, so processLVs needs at least six entries, each parented
		// under its circle object.
		lvGames = new GameObject[6];
		for (int i = 0; i < 6; i++) {

			lvGames[i] = processLVs[i].transform.parent.gameObject;
		}
		//分享   
		UIEventListener.Get(btnShare).onClick = ToShare;
		UIEventListener.Get(Photo.gameObject).onClick = ToSpace;
		if (UserAccountInformation.faceImg == null || UserAccountInformation.faceImg == string.Empty) {
			return;
		}
		StartCoroutine(DownLoadPic.GetImg(UserAccountInformation.faceImg, GetPhoto()));
	}

	#region UI事件
	void ToSpace(GameObject go){
		PageJump.ToPage("Mine/MySpace");
	}
	/// <summary>
	/// 用户点击分享按钮.
	/// </summary>
	/// <param name="go">Go.</param>
	void ToShare(GameObject go)
	{
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		GameObject.Find("Camera").GetComponent<Share>().QuXueShowShareMenu();
	}
	#endregion
	
	public UITexture GetPhoto()
	{
		return this.Photo;
	}

	public void ShowOrHideOlive(bool show){
		Olive.gameObject.SetActive(show);
	}

	public void SetCrownType(CrownType crownTypt){
		switch(crownTypt){
			case CrownType.Gold:
				Crown.gameObject.SetActive(true);
				Crown.spriteName = "金";
				break;
			case CrownType.Silver:
				Crown.gameObject.SetActive(true);
				Crown.spriteName = "银";
				break;
			case CrownType.Copper:
				Crown.gameObject.SetActive(true);
				Crown.spriteName = "铜";
				break;
			case CrownType.None:
				Crown.gameObject.SetActive(false);
				break;
		}
	}

	public void SetLv(int allHours){
		Lv = GetLv(allHours, out timeToNextLv);

		label_lv.text = "LV" + Lv.ToString();

		// The bar shows blocks of five levels: for Lv 7, LvPrefix is 1, the labels read LV5 to
		// LV10 and circle 2 is the current one.
		currentLv = Lv % 5;
		int LvPrefix = Lv / 5;

		for (int i = 0; i < processLVs.Length; i++) {
			processLVs[i].text = "LV" + (i + LvPrefix * 5).ToString();
		}

		SetProcess();
	}

	public void SetDays(int days){
		label_days.text = "趣学已伴随我学习" + days.ToString() + "天，加油加油!";
	}

	private void SetProcess(){

		for (int i = 0; i <= currentLv; i++) {

			GameObject Process_Cirlce_Red = lvGames[i].transform.FindChild("Circle_Red").gameObject;

			Process_Cirlce_Red.SetActive(true);
			lvGames[i].transform.FindChild("Circle_Grey").gameObject.SetActive(false);

			if (i < currentLv) {
				Process_Cirlce_Red.transform.FindChild("ProcessLine_Out").GetComponent<UISprite>().fillAmount = 1;
			} else {
				// Level L spans L+1 hours, so this is the fraction of the current level already
				// done: 5 hours gives Lv 2 with 1 hour to go, so (3-1)/3 ≈ 0.67.
				float processNum = (float)(Lv + 1-timeToNextLv) / (float)(Lv + 1);
				Process_Cirlce_Red.transform.FindChild("ProcessLine_Out").GetComponent<UISprite>().fillAmount = processNum;

				UISprite whotCircle = lvGames[i].GetComponent<UISprite>();
				whotCircle.spriteName = "进度-白圈-学助等级.png";
				whotCircle.width = 51;
				whotCircle.height = 51;

				UISprite SpriteMin = Process_Cirlce_Red.transform.FindChild("Sprite").GetComponent<UISprite>();
				SpriteMin.width = 23;
				SpriteMin.height = 23;

				UISprite ProcessCircleRedSprite = Process_Cirlce_Red.GetComponent<UISprite>();
				ProcessCircleRedSprite.width = 35;
				ProcessCircleRedSprite.height = 35;
			}
		}

		// Circles after the current level are switched back to grey, which undoes any earlier call
		// that had lit them.
		for (int i = currentLv + 1; i < 6; i++) {
			lvGames[i].transform.FindChild("Circle_Red").gameObject.SetActive(false);
			lvGames[i].transform.FindChild("Circle_Grey").gameObject.SetActive(true);
		}


	}

	/// <summary>
	/// Level L is reached at 0+1+…+L hours, so the loop subtracts 0, 1, 2… until the remainder goes
	/// negative or hits zero. Example: 5 hours leaves 5, 4, 2, -1, giving Lv 2 with 1 hour to next;
	/// exactly 3 hours hits zero at i=2, giving Lv 2 with 3 hours to next. Zero hours gives Lv 0
	/// with 1 hour to next.
	/// </summary>
	private int GetLv(int Hours,out int timeToNextLv){
		int Lv = 0;
		int timeCost = Hours;
		timeToNextLv = 0;
		for (int i = 0; i <= Hours; i++) {
			
			timeCost -= i;
			
			if(timeCost < 0)
			{
				Lv = i - 1;
				timeToNextLv = Mathf.Abs(timeCost);
				break;
			}
			else if(timeCost == 0)
			{
				Lv = i;
				timeToNextLv = i + 1;
				break;
			}
			else
			{
				continue;
			}
			
		}
		LevelUpTime = timeToNextLv * 3600 * 1000;
		return Lv;
	}
}
