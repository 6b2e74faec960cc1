using UnityEngine;
using System.Collections.Generic;

public class CityList : YXPage {
	public GameObject SeracheCity;
	public GameObject item;
	public GameObject cityName;

	public List<Serachcity> _Serachcity;
	private int toPage;
	private SearchCityScript searchCityScript;
	public Dictionary<string,long> cityRealition;
	private long id;
	void Start(){
		// 查看是从哪个页面跳转过来的
		searchCityScript = GetComponentInParent<SearchCityScript>();
		if (searchCityScript == null) {
			// On the type-ahead page the city page is no parent: it waits below it in the frame (the newest one).
			SearchCityScript[] below = YXFrame.Instanse().GetComponentsInChildren<SearchCityScript>(true);
			searchCityScript = below[below.Length - 1];
		}
		toPage = searchCityScript.toPage;
	}
	//设置所在城市，切换页面跳赚到主页或者直接返回到搜索页面
	public void TurntoHome(){
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		string cityname = item.GetComponent<UILabel>().text;//拿到搜索结果里面点击的对应城市名字
		cityRealition = UserAccountInformation.cityList;
		// City names are stored with a city or district suffix; the city suffix is tried first. If
		// neither matches, id keeps its previous value, or 0 on first use.
		if(cityRealition.ContainsKey(cityname+"市")){
			id = cityRealition[cityname+"市"];
		}else if(cityRealition.ContainsKey(cityname+"区")){
			id = cityRealition[cityname+"区"];
		}
		UserAccountInformation.cityId = id;
		UserAccountInformation.currentCityName = cityname; 
		// toPage below 2 means entry from the search box; 2 means the home search results.
		if (toPage<2) {
			// 如果是从搜索框进入切换城市，则跳到首页
			if (searchCityScript.isMenu) {
				PageJump.ToPage("Home/Home");
			}else{//否则返回上一页（还是搜索框的页面）
				if (GetComponentInParent<SearchCityScript>() == null) {
					YXFrame.Instanse().Back();// the type-ahead page first
				}
				YXFrame.Instanse().Back();
			}
		
		}else {//如果是首页（2）搜索结果跳转过来的，则跳回搜索结果页
			Dictionary<string,object> data=new Dictionary<string,object> ();
			data.Add("ToPage",2);
			PageJump.ToPage("Home/SearchResultPage",data);
		}
	}
}
