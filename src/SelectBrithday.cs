/*
 * Lets the user pick a birth date from year and month wheels and a day wheel whose length follows
 * them. When the year wheel stops, it sets the leap flag and runs the month handler, which calls
 * SetDay with 28 to 31 days. Confim parses the three centre labels into a date and stores it in
 * UserAccountInformation.
 */
using UnityEngine;
using System;

public class SelectBrithday : MonoBehaviour {

	public UILabel Date;
	public UICenterOnChild Month;
	public UICenterOnChild Year;

	public GameObject DaySlider;
	public SlideSelect SelectYear;
	public SlideSelect SelectMonth;
	private SlideSelect Day;

	public enum DayEnum{
		D28,
		D29,
		D30,
		D31
	};

	private DayEnum LastDayType = DayEnum.D31;
	private DayEnum NowDayType = DayEnum.D31;
	
	/// <summary>
	/// Stays false until the year wheel first stops, so February shows 28 days before then.
	/// </summary>
	private Boolean isLeapYear; //是否是闰年




	void Start () {

		// The 31 days here match LastDayType's starting D31, so SetDay rebuilds the wheel only
		// once the length changes.
		Day = NGUITools.AddChild(this.gameObject,DaySlider).GetComponent<SlideSelect>();
		Day.MaxNum = 31;
		Day.ItemCount = 31;
		Day.transform.localPosition = new Vector3(429f, -228f, 0f);


		// The leap-year flag is set when the year wheel stops, and the month's day count is set
		// again for it. For example, 2000 is leap and 1900 is not.
		Year.onFinished = delegate() {
			int year = int.Parse(SelectYear.CenterLabel.text);

			//判断是否是润年
			if(year %400 == 0 || (year%100 != 0 && year%4 == 0)){
				isLeapYear = true;
			}else{
				isLeapYear = false;
			}
			Month.onFinished();
		};


		Month.onFinished = delegate() {
			int month = int.Parse(SelectMonth.CenterLabel.text);
			
			if(month == 1 || month == 3 || month == 5 || month == 7 || month == 8 || month == 10 || month == 12){
				SetDay(DayEnum.D31);
			}else if(month == 2){
				if(isLeapYear){
					SetDay(DayEnum.D29);
				}else{
					SetDay(DayEnum.D28);
				}
			}else{
				SetDay(DayEnum.D30);
			}
		};
	}
	
	public void SetDay(DayEnum dayType){
		NowDayType = dayType;
		// The wheel is replaced only on a change: going from January to March keeps it, and going
		// from March to April rebuilds it with 30 days.
		if(NowDayType != LastDayType){
			LastDayType = NowDayType;
			if(Day != null){				
				GameObject.Destroy(Day.gameObject);
				Day = NGUITools.AddChild(this.gameObject,DaySlider).GetComponent<SlideSelect>();
			}

			Day.transform.localPosition = new Vector3(429f, -228f, 0f);
			switch(dayType){
			case DayEnum.D28:
				Day.MaxNum = 28;
				Day.ItemCount = 28;
				break;
			case DayEnum.D29:
				Day.MaxNum = 29;
				Day.ItemCount = 29;
				break;
			case DayEnum.D30:
				Day.MaxNum = 30;
				Day.ItemCount = 30;
				break;
			case DayEnum.D31:
				Day.MaxNum = 31;
				Day.ItemCount = 31;
				break;
			default:
				Day.MaxNum = 31;
				Day.ItemCount = 31;
				break;
			}
		}
	}
	/// <summary>
	/// 确认
	/// </summary>
	public void Confim(){
		SelbeVexAudio.Instanse().Play( SelbeVexAudio.MusicType.Button);

		string year = SelectYear.CenterLabel.text;
		string month = SelectMonth.CenterLabel.text;
		string day = Day.CenterLabel.text;

		// int.Parse throws on a non-numeric label, and DateTime throws if the three values do not
		// form a real date.
		UserAccountInformation.applyBirth = TimeUtil.GetTimeStamp(new DateTime(int.Parse(year),int.Parse(month),int.Parse(day)));
		UserAccountInformation.birth = UserAccountInformation.applyBirth;
		UserAccountInformation.year = int.Parse(year);
		UserAccountInformation.month = int.Parse(month);
		UserAccountInformation.day = int.Parse(day);
		Date.text = year + "-" + month + "-" + day;

		this.gameObject.SetActive(false);
	}
}
