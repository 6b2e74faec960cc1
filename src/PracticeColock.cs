using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PracticeColock : YXPage 
{
	public GameObject StratBtn;
	public GameObject EndBtn;
	public GameObject Point;
	public GameObject Center;
	public GameObject ColockMask;
	public GameObject[] Weeks;
	public GameObject[] SelectWeek;
	public GameObject[] line;
	public GameObject Left;
	public GameObject Right;
	public GameObject JumpChicken;
	public GameObject jumpChicken;
	public GameObject LevelUp;
	public GameObject levelUp;
	public UILabel[] ui_day;
	public UILabel[] ui_week;
	public UILabel Date;
	public UILabel ShowTime;
	public UILabel Titletime;
	public UILabel starttime_ui;
	public UILabel endtime_ui;
	public List<BoxCollider> WeekBtns;
	public Dictionary<int,List<weekst_et>> durlist;
	public List<weekst_et> showdur;
	public int Time;
	public int today;
	public int numcircles = 3;
	public int titletime;
	public int index_max;
	public int index_ui;
	public int selectDay;
	public long nextleveldur ;
	public long practice_id;
	public long lost_Stime;
	public long lost_Etime;
	string orangeCode = "ef83a2";
	string grayCode = "777777";

	bool isStart;

	long allTime;

	long startparticetime;
	long endparticetime;

	public override void OnOpen(Dictionary<string, object> data){
		//当前界面常亮
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		if(data["AllTime"]!=null){
			allTime = (long)data["AllTime"];
		}

		// 获取下一个等级所需时长
		nextleveldur = GetNextLevelTime((int)(allTime/1000/3600));

		Init();
	}

	public void Init(){	  		
			AddTopBarChild("TopBtnBack");
			AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("趣学");

			UIEventListener.Get(StratBtn).onClick = StartTime;
			UIEventListener.Get(EndBtn).onClick = EndTime;
			UIEventListener.Get(Left).onClick = TurnLeft;
			UIEventListener.Get(Right).onClick = TurnRight;
		
			for(int i = 0;i<7;i++){
				UIEventListener.Get(WeekBtns[i].gameObject).onClick = perWeekBtn;	
			}

			durlist = new Dictionary<int, List<weekst_et>>();
			// Keys 1..7 are Monday..Sunday to match today; key 0 is created but never indexed by
			// the day buttons.
			for(int i=0;i<=7;i++){
				durlist[i] = new List<weekst_et>();
			}
			
			DateTime Nowtime = System.DateTime.Now;

			string currnet_week = string.Empty;

			switch((int)Nowtime.DayOfWeek){
			case 0:	currnet_week = "周日"; 
				break;
			case 1: currnet_week = "周一";
				break;
			case 2: currnet_week = "周二";				
				break;
			case 3: currnet_week = "周三";					
				break;
			case 4: currnet_week = "周四";			
				break;
			case 5: currnet_week = "周五";			
				break;
			case 6: currnet_week = "周六";			
				break;
			default:
				break;
			}

			Date.text = Nowtime.Month+"月"+Nowtime.Day+"日 "+currnet_week;

			today = (int)Nowtime.DayOfWeek;

			// DayOfWeek puts Sunday at 0; remapping to 7 keeps Monday..Sunday at 1..7 so index
			// today-1 addresses the seven week slots.
			if(today == 0){
				today = 7;
			}
				
			//根据星期展示状态
			SwitchState(today);

			//发送KeepSession请求
			if(Settings.st!=null){
				// Settings.st is parsed as the repeat interval in seconds; a non-numeric value
				// throws here.
				InvokeRepeating("KeepSession",0f,float.Parse(Settings.st));
			}
			else{
				YXFrame.Instanse().ShowMsgBox("请等待KeepSession时间");
			}
	}

	public void StartTime(GameObject go){
		StratBtn.SetActive(false);
		EndBtn.SetActive(true);

		Dictionary<string, object> data=new Dictionary<string,object> ();
		data.Add("personId",UserAccountInformation.id);
		Http.Post<PracticeDetailGetModel>(string.Empty,"practice/start.do",data,STCallback,STFailCallback,STFailCallback);
	}

	// The start was not confirmed: the Start button comes back so the user can try again.
	void STFailCallback(string message){
		FailCallback(message);
		StratBtn.SetActive(true);
		EndBtn.SetActive(false);
	}

	public void STCallback(PracticeDetailGetModel result){
		isStart = true;
		if(result!=null){
			practice_id = result.id;

			SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

			// Init creates every day key, so this branch only runs if an entry was explicitly set
			// to null; Add would throw on an existing key.
			if(durlist[today]==null){
				showdur = new List<weekst_et>();
				durlist.Add(today,showdur);
			}

			// Clock ticks once a second only after the server confirms the start, so practice_id
			// is set before End can be sent.
			InvokeRepeating("RoundColock",1,1);
		}
		else{
			STFailCallback("请链接网络!");
		}
		
	}

	public void EndTime(GameObject go){
		// Sessions of two seconds or less are ignored, so an accidental double tap does not post
		// an end request.
		if (Time<=2) {
			return;
		}
		isStart = false;

		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

		Dictionary<string, object> data = new Dictionary<string, object> ();
		data.Add("id", practice_id);
		Http.Post<PracticeDetailGetModel>(string.Empty, "practice/end.do", data, ETCallback, FailCallback, ErrCallback);

		//生成跳跳活力鸡
		StartCoroutine(CreateJumpChicken(0.0f));
		
		// Stop ticking before resetting Time, otherwise a pending tick could advance the clock
		// after the reset.
		CancelInvoke("RoundColock");				

		StratBtn.SetActive(true);
		EndBtn.SetActive(false);
					
		// Puts the hand back at the top of the dial; the hand is rotated around Center, not set
		// from Time.
		Point.transform.localPosition = new Vector3(0,217,0);

		Time = 0;	

		ColockMask.GetComponent<UISprite>().fillAmount = 0;
	}

	void LUSuccCallback(ResultModel result)
	{
		LevelUpChicken();
	}
	public void ETCallback(PracticeDetailGetModel result){
		startparticetime = JavaTimeToCSharpTime(result.startTime);
		endparticetime = JavaTimeToCSharpTime(result.endTime);
 
		index_max = durlist[today].Count;

		if(index_max == 0){
			Left.SetActive(false);
			Right.SetActive(false);
			index_max++;
		}
		else{
			index_max++;
			Left.SetActive(true);
			Right.SetActive(false);
			index_ui++;
		}

		// Points the pager at the session about to be appended, which will be the last one after
		// the Add below.
		index_ui = index_max -1;

		DateTime dt1 = new DateTime(startparticetime);

		DateTime dt2 = new DateTime(endparticetime);
		
		starttime_ui.text = "[40a89d]"+UITimeTranstrom(dt1.Hour)+":"+UITimeTranstrom(dt1.Minute)+"[-]:"+UITimeTranstrom(dt1.Second);
	 	endtime_ui.text = "[40a89d]"+UITimeTranstrom(dt2.Hour)+":"+UITimeTranstrom(dt2.Minute)+"[-]:"+UITimeTranstrom(dt2.Second);
			
		if(selectDay!=today){
			selectDay = today;
			JugeSelectSprit(selectDay);
			JugeLine();
		}

		weekst_et temp = new weekst_et();
		temp.starttime = startparticetime;
		temp.endtime = endparticetime;
	
		showdur = durlist[today];
		showdur.Add(temp);
		durlist[today] = showdur;

		WeekBtns[today-1].enabled = true;
	}


	// 计算下一等级所需时间 h小时
	private long GetNextLevelTime(int hour)
	{
		// Level L is reached after 1+2+...+L = L(L+1)/2 hours, so the next level needs
		// (L+1)(L+2)/2 hours; subtracting allTime gives the milliseconds still missing, in seconds.
		// Example: 4 hours gives level 2, next at 6 hours, so 2 hours (7200 s) remain.
		return ((GetLv(hour)+1)*(GetLv(hour)+2)/2*3600*1000 - allTime)/1000;
	}

	/// <summary>
	/// Returns the largest L with L(L+1)/2 &lt;= Hours by subtracting 1, 2, 3... until the
	/// remainder goes negative or hits zero. Examples: 0 or 1 hour gives 0 until 1, 3 gives 2, 5
	/// gives 2, 6 gives 3.
	/// </summary>
	private int GetLv(int Hours)
	{
		int LV = 0;
		int tmp = Hours;
		for (int i = 0; i <= Hours; i++)
		{
			tmp -= i;
			if (tmp < 0)
			{
				LV = i - 1;
				break;
			}
			else if (tmp == 0)
			{
				LV = i;
				break;
			}
		}
		return LV;
	}

	public void SendMessageRecordTime(string param){
		string[] str = param.Split(new char[]{','});
		string key = str[0];

		if(key == "Pause" && isStart){
			lost_Stime = long.Parse(str[1]);
		}
			
		if(key == "Resume" && isStart){
			lost_Etime = long.Parse(str[1]);

			// Pause and Resume carry millisecond timestamps after a comma; the gap is added in
			// whole seconds so the clock catches up time spent in the background.
			int lost = (int)(lost_Etime- lost_Stime)/1000;

			Time += lost;
			nextleveldur -= lost;

			if(numcircles%2!=0){
				// 0.00027777778 is 1/3600, so one full sweep of the mask is 3600 seconds, one
				// hour.
				ColockMask.GetComponent<UISprite>().fillAmount += 0.00027777778F*lost;
			}
			else{
				ColockMask.GetComponent<UISprite>().fillAmount -= 0.00027777778F*lost;
			}
		}
	}

	//离开该页面时，恢复手机正常设置
	protected override void OnDestroy()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		Destroy(levelUp);

		Destroy(jumpChicken);
		base.OnDestroy();
	}

	public void RoundColock() {

		// 0.1 degree per second makes the hand turn 360 degrees in 3600 seconds, matching the
		// mask.
		Point.transform.RotateAround(Center.transform.position, Vector3.forward, -0.1f);

		Time = Time+1;

		nextleveldur = nextleveldur-1;

		if(nextleveldur<0)
		{
			Dictionary<string, object> data=new Dictionary<string,object> ();
			// Total hours include the stored total plus this session's seconds; e.g. allTime
			// 3600000 and Time 7200 give 3 hours.
			int hours = (int)(allTime/1000 + Time)/3600;
			data.Add("value",GetLv(hours));
			Http.Post<ResultModel>(string.Empty,"growingUp/LevelUpApp.do",data,LUSuccCallback,FailCallback,ErrCallback);
			nextleveldur = GetNextLevelTime(hours);
		}

		ShowTime.text = TimeTranstrom(Time);
		titletime = Time/60;
			
		// The mask alternates direction each hour: on even circles it empties, on odd ones it
		// fills, flipping invert when it reaches 0 or 1.
		if(numcircles%2==0){
			ColockMask.GetComponent<UISprite>().fillAmount -= 0.00027777778F;
			if (ColockMask.GetComponent<UISprite> ().fillAmount == 0) {
				numcircles++;
				ColockMask.GetComponent<UISprite> ().invert = true;
				ColockMask.GetComponent<UISprite> ().fillAmount += 0.00027777778F;
			}

			if(titletime%60==0){
				Titletime.text = titletime+ string.Empty;
			}
			else{
				Titletime.text = "["+orangeCode+"]" + titletime/10 + "[-]" + titletime%10 + string.Empty;
			}
		}
			
		else{
			ColockMask.GetComponent<UISprite>().fillAmount += 0.00027777778F;
			if (ColockMask.GetComponent<UISprite> ().fillAmount == 1) {
				numcircles++;
				ColockMask.GetComponent<UISprite> ().invert = false;
				ColockMask.GetComponent<UISprite> ().fillAmount -= 0.00027777778F;
			}

			if(titletime==0){
				Titletime.text = titletime+ string.Empty;
			}
			else if(titletime%60==0){
				Titletime.text = "[" + orangeCode+"]"  + titletime + "[-]";
			}
			else if(titletime>=10){
				Titletime.text = titletime/10+ "[" + orangeCode + "]" + titletime%10 + "[-]";
			}
			else if(titletime>0){
				Titletime.text = "[" + orangeCode+"]" + titletime + "[-]";
			}
		}

	}
		
	public string TimeTranstrom(int time){
		int h = time/3600;
		int mm = (time/60)%60;
		int ss = (time%60)%60;

		string second = string.Empty+ss;
		string min = string.Empty+mm;
		string hour = string.Empty+h;

		// Format depends on the field Time, not the parameter; the parameter only supplies the
		// digits.
		if(Time<10)
		{
			return "["+ grayCode +"]0"+hour+":0"+min+":0[-][" + orangeCode + "]"+second+"[-]";
		}
		else if(Time<60)
		{
			return "["+ grayCode +"]0"+hour+":0"+min+":[-][" + orangeCode + "]"+second+"[-]";
		}
		else if(Time<600)
		{
			if (ss<10) 
			{
				return "["+ grayCode +"]0"+hour+":0["+orangeCode+"]"+min+":0"+second+"[-]";
			}
			else
			{
				return "["+ grayCode +"]0"+hour+":0["+orangeCode+"]"+min+":"+second+"[-]";
			}
		}
		else if(Time<3600)
		{
			if (ss<10) 
			{
				return "["+ grayCode +"]0"+hour+":["+orangeCode+"]"+min+":0"+second+"[-]";
			}
			else
			{
				return "["+ grayCode +"]0"+hour+":["+orangeCode+"]"+min+":"+second+"[-]";
			}
		}
		else if(Time<36000)
		{
			if(ss<10){
				if(mm<10){
					return "["+ grayCode +"]0[-][" + orangeCode + "]"+hour+":0"+min+":0"+second+"[-]";
				}
				else{
					return "["+ grayCode +"]0[-][" + orangeCode + "]"+hour+":"+min+":0"+second+"[-]";
				}
			}
			else if(mm<10){
				return "["+ grayCode +"]0[-][" + orangeCode + "]"+hour+":0"+min+":"+second+"[-]";
			}
			else{
				return "["+ grayCode +"]0[-][" + orangeCode + "]"+hour+":"+min+":"+second+"[-]";
			}
		}

		else{
			return "[" + orangeCode + "]" + hour + ":" + min + ":" + second + "[-]";		
		}
	}
		
	public string UITimeTranstrom(int time){
		if(time<10)
		return "0"+time;
		else
		return time.ToString();
	}
		
	public void SwitchState(int today){
		int J = 0;

		for(int i = 1;i<=7;i++){
			if(i<=today){
				SendRuquest(ReturnWeekSecond(i));
			}
			else{
				J = J +1;

				// Future days of this week are labelled with dates counted forward from today and
				// their buttons disabled.
				DateTime dt = new DateTime(DateTime.Today.AddDays(J).Ticks);

				Weeks[i-1].transform.Find("Day").GetComponent<UILabel>().text = dt.Day.ToString();
				Weeks[i-1].transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
				WeekBtns[i-1].enabled = false;
			}
		}
	}

	public weekst_et ReturnWeekSecond(int dayofweek){
		DateTime dt = DateTime.Today;
		weekst_et weektime = new weekst_et();

		// Returns midnight-to-midnight bounds for the given weekday relative to today; a later
		// weekday falls to default and leaves both bounds at 0.
		switch(today-dayofweek){
		case 0:	
			weektime.starttime = dt.Ticks;
			weektime.endtime = dt.AddDays(1).Ticks;
			break;
		case 1:
			weektime.starttime= dt.AddDays(-1).Ticks;
			weektime.endtime= dt.AddDays(0).Ticks;
			break;
		case 2:
			weektime.starttime= dt.AddDays(-2).Ticks;
			weektime.endtime= dt.AddDays(-1).Ticks;
			break;
		case 3:
			weektime.starttime= dt.AddDays(-3).Ticks;
			weektime.endtime= dt.AddDays(-2).Ticks;
			break;
		case 4:
			weektime.starttime= dt.AddDays(-4).Ticks;
			weektime.endtime= dt.AddDays(-3).Ticks;
			break;
		case 5:
			weektime.starttime= dt.AddDays(-5).Ticks;
			weektime.endtime= dt.AddDays(-4).Ticks;
			break;
		case 6:
			weektime.starttime= dt.AddDays(-6).Ticks;
			weektime.endtime= dt.AddDays(-5).Ticks;
			break;
		default:
			break;
		}
		return weektime;
	}
		
	public void SendRuquest(weekst_et wt){
		Dictionary<string, object> data = new Dictionary<string, object> ();
		data.Add("id",UserAccountInformation.id);
		data.Add("st",CSharpTimeToJavaTime(wt.starttime));
		data.Add("et",CSharpTimeToJavaTime(wt.endtime));
		Http.Post<PracticeDetailHttpGetModel>(string.Empty, "practice/dur.do", data, PDSuccCallback, FailCallback, ErrCallback);
	}

	public void PDSuccCallback(PracticeDetailHttpGetModel result){
		DateTime dt;
		// A day with no sessions only gets its date label and highlight; durlist keeps the empty
		// list from Init.
		if(result.rows.Count==0){

			dt = new DateTime(JavaTimeToCSharpTime(result.st));
			
			int dayofweek = (int)dt.DayOfWeek;

			if(dayofweek == 0){
				dayofweek = 7;
			}
			Weeks[dayofweek-1].transform.Find("Day").GetComponent<UILabel>().text = dt.Day.ToString();

			if(dayofweek==today){
				Weeks[dayofweek-1].transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
				Weeks[dayofweek-1].transform.GetChild(0).GetChild(2).GetChild(0).gameObject.SetActive(true);
				Weeks[dayofweek-1].transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
				Weeks[dayofweek-1].transform.GetChild(0).GetChild(3).GetComponent<UISprite>().color = new Color32(81,210,190,255);
				ui_day[dayofweek-1].color = new Color32(255,255,255,255);
				ui_week[dayofweek-1].color = new Color32(255,255,255,255);
				selectDay = today;
				JugeLine();
				WeekBtns[dayofweek-1].enabled = true;
			}
			else{
				Weeks[dayofweek-1].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
				WeekBtns[dayofweek-1].enabled = false;
			}
			
		}
		else{
			List<weekst_et> tempdur = new List<weekst_et>();
			for(int i = 0;i<result.rows.Count;i++){
				weekst_et weektemp = new weekst_et();
				weektemp.starttime = JavaTimeToCSharpTime(result.rows[i].startTime);
				weektemp.endtime = JavaTimeToCSharpTime(result.rows[i].endTime);
				tempdur.Add(weektemp);
			}	

			dt = new DateTime(JavaTimeToCSharpTime(result.st));
			
			int dayofweek = (int)dt.DayOfWeek;

			if(dayofweek == 0){
				dayofweek = 7;
			}
			Weeks[dayofweek-1].transform.Find("Day").GetComponent<UILabel>().text = dt.Day.ToString();

			Debug.LogError(dayofweek+":"+result.rows.Count);

			// Server rows replace any local list for that day, since responses can arrive in any
			// order.
			if(durlist.ContainsKey(dayofweek))
			durlist[dayofweek] = tempdur;
			else
			durlist.Add(dayofweek,tempdur);

			if(dayofweek==today){
				Weeks[dayofweek-1].transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
				Weeks[dayofweek-1].transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
				Weeks[dayofweek-1].transform.GetChild(0).GetChild(3).GetComponent<UISprite>().color = new Color32(81,210,190,255);
				ui_day[dayofweek-1].color = new Color32(255,255,255,255);
				ui_week[dayofweek-1].color = new Color32(255,255,255,255);
				ShowTodayDur(today);
				JugeLine();
			}
			else{
				Weeks[dayofweek-1].transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
			}

			WeekBtns[dayofweek-1].enabled = true;
		}
	}

	public void ShowTodayDur(int SwitchtToday){
		selectDay = SwitchtToday;

		if(durlist[SwitchtToday].Count!=0){
			showdur = durlist[SwitchtToday];
			index_max = durlist[SwitchtToday].Count;

			if(index_max>1){
				Right.SetActive(true);
			}

			DateTime dt1 = new DateTime(showdur[0].starttime);
			DateTime dt2 = new DateTime(showdur[0].endtime);
			
			starttime_ui.text = "[40a89d]"+UITimeTranstrom(dt1.Hour)+":"+UITimeTranstrom(dt1.Minute)+"[-]:"+UITimeTranstrom(dt1.Second);
			endtime_ui.text = "[40a89d]"+UITimeTranstrom(dt2.Hour)+":"+UITimeTranstrom(dt2.Minute)+"[-]:"+UITimeTranstrom(dt2.Second);	
		}
	}

	public void perWeekBtn(GameObject go){
		
		// Buttons are ordered Monday first, so list position plus one is the durlist key.
		int index_date =WeekBtns.IndexOf(go.GetComponent<BoxCollider>())+1;

		selectDay = index_date;
		showdur = durlist[index_date];
		index_max = durlist[index_date].Count;

		JugeSelectSprit(selectDay);
		JugeLine();

		index_ui = 0;
		Right.SetActive(false);
		Left.SetActive(false);
	
		if(index_max >1){
			Right.SetActive(true);
		}
	
		// An empty day makes showdur[0] throw; the catch shows zeros instead.
		try{
			DateTime dt1 = new DateTime(showdur[0].starttime);

			DateTime dt2 = new DateTime(showdur[0].endtime);
			
			starttime_ui.text = "[40a89d]"+UITimeTranstrom(dt1.Hour)+":"+UITimeTranstrom(dt1.Minute)+"[-]:"+UITimeTranstrom(dt1.Second);
			endtime_ui.text = "[40a89d]"+UITimeTranstrom(dt2.Hour)+":"+UITimeTranstrom(dt2.Minute)+"[-]:"+UITimeTranstrom(dt2.Second);	
		}
		catch{
			starttime_ui.text = "[40a89d]00:00[-]:00";
			endtime_ui.text = "[40a89d]00:00[-]:00";	
		}
		
	}
		
	public void TurnLeft(GameObject go){
		index_ui--;

		if(index_ui == 0){
			Left.SetActive(false);
		}

		DateTime dt1 = new DateTime(showdur[index_ui].starttime);
			
		DateTime dt2 = new DateTime(showdur[index_ui].endtime);
			
		starttime_ui.text = "[40a89d]"+UITimeTranstrom(dt1.Hour)+":"+UITimeTranstrom(dt1.Minute)+"[-]:"+UITimeTranstrom(dt1.Second);
		endtime_ui.text = "[40a89d]"+UITimeTranstrom(dt2.Hour)+":"+UITimeTranstrom(dt2.Minute)+"[-]:"+UITimeTranstrom(dt2.Second);
		
		Right.SetActive(true);		
	}
		
	public void TurnRight(GameObject go){
		index_ui++;

		// index_ui runs 0..index_max-1; the arrows are hidden at each end so the indexer stays in
		// range.
		if(index_ui == index_max-1){
			Right.SetActive(false);
		}
		
		DateTime dt1 = new DateTime(showdur[index_ui].starttime);
			
		DateTime dt2 = new DateTime(showdur[index_ui].endtime);
			
		starttime_ui.text = "[40a89d]"+UITimeTranstrom(dt1.Hour)+":"+UITimeTranstrom(dt1.Minute)+"[-]:"+UITimeTranstrom(dt1.Second);
		endtime_ui.text = "[40a89d]"+UITimeTranstrom(dt2.Hour)+":"+UITimeTranstrom(dt2.Minute)+"[-]:"+UITimeTranstrom(dt2.Second);
		
		Left.SetActive(true);
	}

	public IEnumerator CreateJumpChicken(float waittime)
	{
		int _Time = Time;
		// Sessions under five minutes show the plain chicken; longer ones show the minutes
		// practised. _Time is captured first because EndTime resets Time to 0 right after starting
		// this coroutine.
		if (Time/60<5)
		{
			yield return new WaitForSeconds(waittime);
			jumpChicken = NGUITools.AddChild(GameObject.Find("YXFrame"), JumpChicken);
			//跳跳活力鸡01
			jumpChicken.transform.GetChild(0).gameObject.SetActive(true);
			Invoke("DeleteChicken", 3f);
		}
		else
		{
			yield return new WaitForSeconds(waittime);
			jumpChicken = NGUITools.AddChild(GameObject.Find("YXFrame"), JumpChicken);
			jumpChicken.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = "练习了"+_Time/60+"分钟，";
			//跳跳活力鸡02
			jumpChicken.transform.GetChild(1).gameObject.SetActive(true);
			Invoke("DeleteChicken", 3f);
		}
	}

	public void JugeSelectSprit(int day){
		for(int i = 1;i<=SelectWeek.Length;i++){
			if(i==day)
			{
				SelectWeek[i-1].SetActive(true);
				ui_day[i-1].color = new Color32(255,255,255,255);
				ui_week[i-1].color = new Color32(255,255,255,255);
			}
			else
			{
				SelectWeek[i-1].SetActive(false);
				ui_day[i-1].color = new Color32(108,107,107,255);
				ui_week[i-1].color = new Color32(184,184,184,255);
			}
		}
	}
	public void JugeLine(){
		// Runs one past the end so the last separator is hidden when the last day is selected;
		// separators touching the selected day are hidden.
		for(int i = 0;i<=line.Length;i++){
			if(i == line.Length){
				if(i+1==selectDay){
					line[i-1].SetActive(false);
				}
			}
			else if(i == 0){
				if(i+1==selectDay){
					line[i].SetActive(false);
				}
				else{
					line[i].SetActive(true);
				}
			}
			else if(i+1==selectDay){
				line[i].SetActive(false);
				line[i-1].SetActive(false);
			}
			else{
				line[i].SetActive(true);
			}
		}
	}

	//按钮：   1生成活力鸡  2移除活力鸡
	public void LevelUpChicken()
	{
		levelUp = NGUITools.AddChild(GameObject.Find("YXFrame"), LevelUp);	
	}

	public void DeleteChicken()
	{
		if(jumpChicken != null){
			Destroy(jumpChicken);
		}
	}

	//发送KeepSession请求
	public void KeepSession()
	{
		// Only keeps the server session alive; the response is ignored.
		Http.Get<PracticeDetailHttpGetModel>(string.Empty, "keepSession.do", null, null, FailCallback, ErrCallback);
	}

	//将网络时间转换为c#时间
	public long JavaTimeToCSharpTime(long java_time)
	{
		DateTime dt = new DateTime (1970, 1, 1, 0, 0, 0);
		long cal = dt.Ticks;
		// Ticks are 100 ns, so milliseconds times 10000 gives ticks; 288000000000 ticks is 8
		// hours, which shifts the epoch time into UTC+8 local wall time.
		DateTime add_8 =new DateTime(cal+java_time*10000 + 288000000000);
		return  add_8.Ticks;
	}
	
	public long CSharpTimeToJavaTime(long cs_time)
	{
		DateTime dt = new DateTime (1970, 1, 1, 0, 0, 0);
		long cal = dt.Ticks;
		// The inverse removes the same 8-hour shift.
		DateTime dd = new DateTime(cs_time - cal - 288000000000);
		return dd.Ticks / 10000;
	}

}

public class weekst_et{
	public long starttime;
	public long endtime;
}
