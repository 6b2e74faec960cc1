/*
 * Study-helper page that fetches the user's practice summary from practice/my.do. It spreads the
 * result over the week's study time, the level bar in PhotoAndProcess, the top-ranked users and
 * the user's own rank. PreOpen triggers the fetch, and OnEnable skips its first call but refetches
 * after a short delay on returning from practice. The left and right buttons cycle three panels
 * (time, rank, honor title) through Show, and tapping a ranked photo opens that user's space.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StudyHelper : YXPage {
	
	private int index = 1;
	public GameObject LeftButton;
	public GameObject RightButton;
	public GameObject Grade;
	public GameObject Ranking;
	public GameObject Honor;
	public UILabel title;
	public HeadPhoto MyPhoto;
	public HeadPhoto Photo;
	public GameObject PracticeBtn;
	public GameObject[] listPhoto;
	public PhotoAndProcess photoAndProcess;
	private PracticeMyLast practiceMyLast;
	private long Duration;
	private int Hour;
	private long Time = 0;
	public long NextLevelTime = 0;
	private int Min;
	private int isFirst;
	public bool isLonding;
	private PracticeMyTop[] practiceTop;
	private static Dictionary<string, int> js;
	
	void Start () {

		AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("趣学");
		AddBottomBarChild("BottomMenuBar").GetComponent<BottomMenuBar>().select(BottomMenuBar.MenuBarItem.Helper);
		AddTopBarChild("TopBtnMenu");

		LeftButton.GetComponent<UIEventListener>().onClick = ChangeLeft;
		RightButton.GetComponent<UIEventListener>().onClick = ChangeRight;
		foreach (GameObject p in listPhoto)
		{
			UIEventListener.Get(p).onClick = JumpToSpace;
		}

        // Defaults to one hour in milliseconds, the time needed to reach level 1 from zero, until
        // a response replaces it.
        NextLevelTime = 3600000;
	}

	public override bool PreOpen (Dictionary<string, object> data = null)
	{
		isFirst = 0;
		PostHttp();

		return base.PreOpen (data);
	}
	
	public override void OnOpen(Dictionary<string,object> data = null)
	{

		MyPhoto.init();

	}
	
	void OnEnable (){

		// The first enable is skipped, because PreOpen already fetches the data. After that,
		// returning from practice refetches.
		if (isFirst++ < 1) {
			return;
		}	

		// isLonding is set only when the practice page is opened, so only that return triggers a
		// refetch; Show then redisplays the current panel.
		if (isLonding) {
			Invoke("PostHttp",0.4f);
			isLonding = false;
		}
		Show(index);
	}

	void PostHttp(){

		Dictionary<string,object > action = new Dictionary<string, object>();
		action.Add("id",UserAccountInformation.id);
		Http.Post<PracticeMyHttpGetModel>(string.Empty,
		                                  "practice/my.do",action,
		                                  MySuccCallback,FailCallback,ErrCallback,false);


	}

	void OnDisable () {
		// Only advances the counter that OnEnable checks and has no other effect.
		if (isFirst++ < 1) {
			return;
		}
	}

	private void PSuccCallback(PracticeWeekHistoryHttpGetModel result){
		
		 
	}
	
	private void MySuccCallback(PracticeMyHttpGetModel result)
	{
		if (PracticeBtn != null) {
			UIEventListener.Get(PracticeBtn).onClick = ToPratice;
		}
		if (Ranking != null) {
			UIEventListener.Get(Ranking).onClick = ToRankList;
		}


		
		#region 显示本周时长
		if (result.week != null) {
			Duration = result.week.duration;
			
			// Converts milliseconds to whole hours and leftover minutes: 5,430,000 ms gives 1 hour
			// and 30 minutes.
			Hour = (int)(Duration / 1000) / 3600;
			Min = (int)(Duration / 1000 / 60) % 60;
			try
			{
			Grade.transform.GetChild(0).GetComponent<UILabel>().text = Hour.ToString();
			Grade.transform.GetChild(1).GetComponent<UILabel>().text = Min.ToString();
			}
			catch(MissingReferenceException)
			{
				// If the labels were destroyed while the request was pending, the rest of the
				// response is dropped.
				return;
			}
		}
		#endregion
		
		#region 设置进度条
		if (result.step != null) {
			Time = result.step.time;
			
			// Hour is overwritten here with total hours, and Show's honor panel reads whichever
			// value was set last.
			Hour = (int)(Time / 1000) / 3600;
			photoAndProcess.SetLv(Hour);
            // Milliseconds left until the next level, whose threshold is (Lv+1)(Lv+2)/2 hours: at
            // Lv 2 that is 6 hours, so 21,600,000 ms minus Time.
            NextLevelTime = (photoAndProcess.Lv+1) * (photoAndProcess.Lv + 2)/2*3600*1000-Time;
			if(result.step.first != null && result.step.first != 0)
			{
				// Ticks divided by 10,000 give milliseconds. The elapsed time becomes whole days
				// plus one, so 30 hours since the first practice shows day 2.
				long time = (DateTime.Now.Ticks/10000)-TimeUtil.GetDateTime((long)result.step.first).Ticks/10000;
				int Hours = (int)(time / 1000) / 3600;
				int days = Hours / 24;
				photoAndProcess.SetDays(days+1);
			}
			else
			{
				// With no recorded first practice, zero days are shown.
				photoAndProcess.SetDays(0);
			}
		} else {
			photoAndProcess.SetLv(0);
		}
		#endregion


		#region 显示前5
		if (result.top != null) {
			practiceTop = result.top;

			// Fills listPhoto in order, so the response's top array must not be longer than
			// listPhoto.
			for(int i = 0;i < result.top.Length;i++)
			{
				if(result.top[i].img != null && result.top[i].img != string.Empty)
				{
					StartCoroutine(DownLoadPic.GetImg(result.top[i].img,
					                                  listPhoto[i].transform.FindChild("Photo").GetComponent<UITexture>()));

				}

				if(result.top[i].name != null && result.top[i].name != string.Empty)
				{
					listPhoto[i].transform.FindChild("Name").GetComponent<UILabel>().text = result.top[i].name;
				
				}else{
					listPhoto[i].transform.FindChild("Name").GetComponent<UILabel>().text = "暂无数据";
				}
			}
			
		}
		#endregion


		#region 我自己的排名
		if (result.last != null) {
			practiceMyLast = result.last;
			Photo.init();
			listPhoto[4].transform.FindChild("Name").GetComponent<UILabel>().text = UserAccountInformation.name;
			if (UserAccountInformation.faceImg != null && UserAccountInformation.faceImg != string.Empty) {
					StartCoroutine(DownLoadPic.GetImg(UserAccountInformation.faceImg,
					                                  listPhoto[4].transform.FindChild("Photo").GetComponent<UITexture>()));
				
			}

			// Only rank 1 shows the olive. Ranks 1 to 3 get a gold, silver or copper crown, and
			// any other rank removes the crown.
			switch(result.last.rank){

				case 1:
					photoAndProcess.ShowOrHideOlive(true);
					photoAndProcess.SetCrownType(CrownType.Gold);
					break;
				case 2:
					photoAndProcess.ShowOrHideOlive(false);
					photoAndProcess.SetCrownType(CrownType.Silver);
					break;
				case 3:
					photoAndProcess.ShowOrHideOlive(false);
					photoAndProcess.SetCrownType(CrownType.Copper);
					break;
				default:
					photoAndProcess.ShowOrHideOlive(false);
					photoAndProcess.SetCrownType(CrownType.None);
					break;
			}

			// For ranks 1 to 4, the fifth slot, which holds the user's own photo and name, is
			// hidden.
			if(result.last.rank <= 4 && result.last.rank >= 1)
			{
				listPhoto[4].SetActive(false);
			}


		}
		#endregion

	}


	#region UI事件
	
	void ToPratice(GameObject go)
	{

		isLonding = true;
		Dictionary<string,object> action = new Dictionary<string, object>();
        Debug.LogError("________1________"+NextLevelTime);
        action.Add("LevelUpTime",NextLevelTime);
        action.Add("AllTime",Time);
		YXFrame.Instanse().ToPage("ColockPritice/PracticeColock",action);
		
	}

	void ToRankList(GameObject go)
	{
		YXFrame.Instanse().ToPage("Mine/RankList");
	}
	
	public void ChangeLeft(GameObject go)
	{
		
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		// Left cycles 1→3→2→1 and ChangeRight goes the other way; any other index is ignored.
		switch (index) 
		{
		case 1:
			index = 3;
			Show (index);
			break;
		case 2:
			index = 1;
			Show (index);
			break;
		case 3:
			index = 2;
			Show (index);
			break;
		}
	}
	
	public void ChangeRight(GameObject go)
	{
		
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		switch (index) 
		{
		case 1:
			index = 2;
			Show (index);
			break;
		case 2:
			index = 3;
			Show (index);
			break;
		case 3:
			index = 1;
			Show (index);
			break;
		}
		
	}
	
	void Show(int temp)
	{
		switch (temp)
		{
		case 1:
			Grade.SetActive(true);
			if(Ranking.activeInHierarchy)
			{
				
				Ranking.SetActive(false);
				
			}
			if(Honor.activeInHierarchy)
			{
				
				Honor.SetActive(false);
				
			}
			break;
		case 2:
			Ranking.SetActive(true);
			// A missing or zero rank is shown as 0.
			if(practiceMyLast == null || practiceMyLast.rank == 0)
			{
				Ranking.transform.GetChild(0).GetComponent<UILabel>().text = "0";
			}
			else
			{
				Ranking.transform.GetChild(0).GetComponent<UILabel>().text = practiceMyLast.rank.ToString();
			}
			
			if(Grade.activeInHierarchy)
			{
				
				Grade.SetActive(false);
				
			}
			if(Honor.activeInHierarchy)
			{
				
				Honor.SetActive(false);
				
			}
			break;
		case 3:
			Honor.SetActive(true);
			// When Hour holds total hours, these steps match the hours at which levels 1, 6, 11,
			// 16, 21 and 26 begin, so the title changes every five levels; below one hour the
			// previous text stays.
			if(Hour >= 1 && Hour < 21)
			{
				title.text = "勤奋小标兵";
			}
			else if(Hour >= 21 && Hour < 66)
			{
				title.text = "奋勇小先锋";
			}
			else if(Hour >= 66 && Hour < 136)
			{
				title.text = "杰出小领导";
			}
			else if(Hour >= 136 && Hour < 231)
			{
				title.text = "强力小勇士";
			}
			else if(Hour >= 231 && Hour < 351)
			{
				title.text = "超级小英雄";
			}
			else if(Hour >= 351)
			{
				title.text = "无敌小超人";
			}
			if(Ranking.activeInHierarchy)
			{
				
				Ranking.SetActive(false);
				
			}
			if(Grade.activeInHierarchy)
			{
				
				Grade.SetActive(false);
				
			}
			break;
		}
		
	}
	
	void JumpToSpace(GameObject go)
	{
		Dictionary<string,object> action = new Dictionary<string, object>();
		switch (go.name) 
		{
		// Rank1 to Rank4 map to practiceTop entries 0 to 3, and Rank5 is the user's own slot; with
		// no data, the space page opens with an empty argument dictionary.
		case "Rank1":
			if(practiceTop != null && practiceTop[0] != null)
			{
				action.Add("id",practiceTop[0].id);
			}
			
			break;
		case "Rank2":
			if(practiceTop != null && practiceTop[1] != null)
			{
				action.Add("id",practiceTop[1].id);
			}
			break;
		case "Rank3":
			if(practiceTop != null && practiceTop[2] != null)
			{
				action.Add("id",practiceTop[2].id);
					
			}
			break;
		case "Rank4":
			if (practiceTop != null && practiceTop[3] != null) {
				action.Add("id",practiceTop[3].id);
			}
			break;
		case "Rank5":
			action.Add("id",UserAccountInformation.id);
			break;
		}
		PageJump.ToPage("Mine/MySpace",action);
	}
	#endregion
}
