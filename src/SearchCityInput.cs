/*
 * Lets the user type a city name and keeps a stored history of matched cities. OnOpen loads the
 * saved list and flattens the passed city table. It then polls CheckInput every half second and
 * builds the first grid after half a second. Each exact match rebuilds the grid with the new entry
 * and a clear-history item. Shared flags decide whether the history is written back when the page
 * is disabled.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SearchCityInput : YXPage {


		public GameObject cityList;
		public GameObject inputValue;
		public GameObject city;
		public GameObject historycityItem;
		public GameObject _historycityItem;
		public GameObject __historycityItem;

		public GameObject CityGrid;
		public UIGrid mGrid;

		public Dictionary<int,string[]> allCity;
		public List<GameObject> historylist;
		List<string> _allCity;
		public List<string> historyCity;
		public int i;
		public bool IsCheckInput;
		public bool IsDelete;
		public bool IsCheck;
		public bool IsRead;

		
		public override void OnOpen(Dictionary<string,object> data)
		{
				if(PlayerPrefs.HasKey("historyCity") == false)
				{
					Debug.Log("No");	
					historyCity = new List<string>();

				}else{
					Debug.Log("Yes");
					historyCity = NativeStorage.GetObject<List<string>>("historyCity");
				}

				IsCheck = false;
				IsCheckInput = true;
				IsDelete = false;
				IsRead = false;
				_allCity = new List<string>();

				// The caller must pass an allCity table keyed 0 to 25, because init reads each of
				// those keys.
				allCity = (Dictionary<int,string[]>)data["allCity"];

				AddTopBarChild("TopBtnBack");
				GameObject go = AddTopBarChild("TopInputSearchCity");
				go.transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
				inputValue = go.transform.GetChild(0).gameObject;
				go.GetComponent<BoxCollider>().enabled = false;
				StartCoroutine("init");
				InvokeRepeating("CheckInput",0f,0.5f);
				Invoke("ReadHistoryCity",0.5f);

		}


	public void init() {
				for(int i = 0;i < 26;i++)
				{
					for(int j=0;j<allCity[i].Length;j++)
					{
						_allCity.Add(allCity[i][j]);
					}
					
				}

	}

	public void CheckInput() {
			string text = inputValue.transform.GetComponent<UIInput>().value;
			// Only an exact match against a known city counts. IsCheckInput then stops later polls
			// from re-adding the same text until the field is emptied, so a city can be added
			// again after clearing.
			if (_allCity.Contains(text)) {

					if(IsCheckInput)
					{
							// The old grid is destroyed and a new one built so the list includes
							// the appended city, newest first.
							Destroy(mGrid.gameObject);


							mGrid = NGUITools.AddChild(this.gameObject,CityGrid).GetComponent<UIGrid>();
							mGrid.transform.localPosition = new Vector3(0,-65,0);

							historyCity.Add(text);
							IsRead = true;
							
							IsCheckInput = false;
							IsCheck = true;			
							Restart();
							mGrid.repositionNow = true;
							Debug.LogWarning(mGrid.transform.GetChild(0).transform.localPosition);
					}


			} else {

					if(text == string.Empty)
						{
							if(city != null)
							{
								Destroy(city);
							}
							IsCheckInput = true;
						}
			}
	}

	public void ReadHistoryCity() {

			mGrid = NGUITools.AddChild(this.gameObject,CityGrid).GetComponent<UIGrid>();
			mGrid.transform.localPosition = new Vector3(0,-65,0);

			// Without a stored key the grid holds only a placeholder label and no clear-history
			// item.
			if(PlayerPrefs.HasKey("historyCity"))
			{
				// The list is walked backwards so the most recent city appears at the top.
				for(int i = historyCity.Count-1;i >=0 ; i--)
				{
					GameObject cityItem = NGUITools.AddChild(mGrid.gameObject,cityList);
					cityItem.GetComponent<UILabel>().text = historyCity[i];
                    cityItem.GetComponent<UILabel>().fontSize = 28;
				}
				CreateHistory();
			}else{
				__historycityItem = NGUITools.AddChild(mGrid.gameObject,historycityItem);
				__historycityItem.GetComponent<UILabel>().text = "暂无记录";
			}
	

					AddYXBodyScrollViewDrag(mGrid.GetComponentsInChildren<BoxCollider>());
	}

	public void Restart() {
				Debug.LogWarning(historyCity.Count);
				for(int i = historyCity.Count-1;i >=0 ; i--)
				{

					GameObject cityItem = NGUITools.AddChild(mGrid.gameObject,cityList);
					cityItem.GetComponent<UILabel>().text = historyCity[i];
                    cityItem.GetComponent<UILabel>().fontSize = 28;
				}
				
				CreateHistory();
				AddYXBodyScrollViewDrag(mGrid.GetComponentsInChildren<BoxCollider>());
	}
	public void DeleteHistory(GameObject go) {
				Debug.Log("Delete");
				for(int i = 0;i <historylist.Count;i++)
				{
					Destroy(historylist[i]);
				}

				historylist.Clear();
				// IsDelete keeps OnDisable from writing the list back after it has been removed.
				NativeStorage.DeleteKey("historyCity");
				IsDelete = true;
				YXFrame.Instanse().Back();

	}

	public void OnDisable() {
				// Saves only when a city was added during this visit and the history was not
				// cleared.
				if (IsDelete == false && IsCheck == true)
				{	
						NativeStorage.PutObject("historyCity",historyCity);	
				}

	}

	public void CreateHistory() {
			_historycityItem = NGUITools.AddChild(mGrid.gameObject,historycityItem);
			_historycityItem.GetComponent<UILabel>().fontSize = 30;
			UIEventListener.Get(_historycityItem).onClick = DeleteHistory;
	}
}
