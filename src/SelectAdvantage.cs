/*
 * Picks a speciality from a tree kept as one flat list linked by parentId, with 0 marking the top
 * level. Level 1 is built from the roots. Tapping a root rebuilds level 2 as either a picture grid
 * or a text grid, and tapping a text entry builds a picture grid at level 3. Tapping a picture at
 * level 2 or 3 records it as the pending choice, and Confirm copies that choice into
 * UserAccountInformation and hides the panel. SearchProfession refills the shared
 * list_childProfession on each call, so each grid is built right after the search that fed it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectAdvantage : MonoBehaviour {
	public GameObject LevelArea1;									//1级列表区
	public GameObject LevelArea2_1;								//2级列表区1
	public GameObject LevelArea2_2;								//2级列表区2
	public GameObject LevelArea3;									//3级列表区

	public GameObject LevelItem1;									//1级列表框
	public GameObject LevelItem2_1;								//2级列表框1
	public GameObject LevelItem2_2;								//2级列表框2
	public GameObject LevelItem3;									//3级列表框
	public GameObject LevelPanl2_1;								//二级菜单mesh1
	public GameObject LevelPanl2_2;								//二级菜单mesh2
	public GameObject LevelPanl3;									//三级菜单mesh

	public UILabel AdvantageLabel;
	public UIGrid LeftGrid;
	
	public GameObject LevelGrid2;
	public GameObject LevelGrid3;
	
	private UIGrid Grid2;
	private UIGrid Grid3;

	/// <summary>
	/// One list per level holds the built item objects, so setIsSelect can find and clear the
	/// previous pick on that level.
	/// </summary>
	private List<GameObject> LevelList1;
	private List<GameObject> LevelList2;
	private List<GameObject> LevelList3;

	private ItemInfo itemInfo;
	private UILabel label;

	/// <summary>
	/// Holds the last picture item tapped at level 2 or 3. If its grid has been destroyed since,
	/// Unity's overloaded null check makes Confirm treat it as unset.
	/// </summary>
	private GameObject ConfirmItem;

	private List<Profession> list_profession;

	/// <summary>
	/// Scratch list holding the children found by the latest SearchProfession.
	/// </summary>
	private List<Profession> list_childProfession;

	private int AdvantageId;
	private string Advantage;

	void Start () {
		LevelList1 = new List<GameObject>();
		LevelList2 = new List<GameObject>();
		LevelList3 = new List<GameObject>();
		list_childProfession = new List<Profession>();
		list_profession = new List<Profession>();
		// The profession list is cached in UserAccountInformation, so the request is sent only
		// while that cache is empty.
		if(UserAccountInformation.listProfession == null){
			Http.Post<ProfessionModel> (string.Empty, "profession/appQuery.do", null, ProSuccCallback, FailCallback, ErrCallback);
		}else{
			list_profession = UserAccountInformation.listProfession;
		}
		// ShowArt runs right after the Post call, so if the list is still being fetched it
		// searches an empty list and level 1 comes out empty; the success callback fills the list
		// and draws level 1 then.
		ShowArt();
	}

	void ProSuccCallback(ProfessionModel result){
		// Filling the shared cache lets later instances of this panel skip the request.
		UserAccountInformation.listProfession = result.rows;
		list_profession = UserAccountInformation.listProfession;
		ShowArt();
	}

	/// <summary>
	/// Both failure callbacks do nothing, so the picker keeps whatever level 1 it has already
	/// drawn.
	/// </summary>
	void FailCallback(string msg){
	}

	void ErrCallback(string msg){
	}

	/// <summary>
	/// 查找儿子节点
	/// </summary>
	/// <param name="parentId">Parent identifier.</param>
	private void SearchProfession(int parentId){
		// Clearing first means the result holds only this parent's children, in the order of
		// list_profession.
		list_childProfession.Clear();
		for (int i=0; i<list_profession.Count; i++) {
			if(list_profession[i].parentId == parentId){
				list_childProfession.Add(list_profession[i]);
			}
		}
	}
	
	
	private void ForTest(){
		Profession profession1 = new Profession();
		profession1.id = 1;
		profession1.isLeaf = 1;
		profession1.name = "舞蹈";
		profession1.parentId = 0;
		list_profession.Add(profession1);
		Profession profession2 = new Profession();
		profession2.id = 2;
		profession2.isLeaf = 1;
		profession2.name = "声乐a";
		profession2.parentId = 0;
		list_profession.Add(profession2);
		Profession profession3 = new Profession();
		profession3.id = 3;
		profession3.isLeaf = 1;
		profession3.name = "器乐";
		profession3.parentId = 0;
		list_profession.Add(profession3);
		
		Profession profession4 = new Profession();
		profession4.id = 4;
		profession4.isLeaf = 0;
		profession4.parentId = 1;
		list_profession.Add(profession4);
		Profession profession5 = new Profession();
		profession5.id = 5;
		profession5.isLeaf = 0;
		profession5.parentId = 1;
		list_profession.Add(profession5);
		Profession profession6 = new Profession();
		profession6.id = 6;
		profession6.isLeaf = 0;
		profession6.parentId = 1;
		list_profession.Add(profession6);
		Profession profession7 = new Profession();
		profession7.id = 7;
		profession7.isLeaf = 0;
		profession7.parentId = 1;
		list_profession.Add(profession7);
		
		Profession profession8 = new Profession();
		profession8.id = 8;
		profession8.isLeaf = 0;
		profession8.parentId = 2;
		list_profession.Add(profession8);
		Profession profession9 = new Profession();
		profession9.id = 9;
		profession9.isLeaf = 0;
		profession9.parentId = 2;
		list_profession.Add(profession9);
		Profession profession10 = new Profession();
		profession10.id = 10;
		profession10.isLeaf = 0;
		profession10.parentId = 2;
		list_profession.Add(profession10);
		
		Profession profession11 = new Profession();
		profession11.id = 11;
		profession11.isLeaf = 1;
		profession11.name = "西洋乐";
		profession11.parentId = 3;
		list_profession.Add(profession11);
		Profession profession12 = new Profession();
		profession12.id = 12;
		profession12.isLeaf = 1;
		profession12.name = "民乐";
		profession12.parentId = 3;
		list_profession.Add(profession12);
		
		
		Profession profession13 = new Profession();
		profession13.id = 13;
		profession13.isLeaf = 0;
		profession13.parentId = 11;
		list_profession.Add(profession13);
		Profession profession14 = new Profession();
		profession14.id = 14;
		profession14.isLeaf = 0;
		profession14.parentId = 11;
		list_profession.Add(profession14);
		Profession profession15 = new Profession();
		profession15.id = 15;
		profession15.isLeaf = 0;
		profession15.parentId = 12;
		list_profession.Add(profession15);
	}

	private void ShowArt(){
		// Each call appends items to LeftGrid and LevelList1 without removing earlier ones.
		SearchProfession(0);
		LevelArea1.SetActive(true);
		for(int i = 0; i< list_childProfession.Count; ++i){
			GameObject item1 = NGUITools.AddChild(LeftGrid.gameObject,LevelItem1);
			UIEventListener data = item1.GetComponent<UIEventListener>();
			data.onClick = ShowRight;
			item1.transform.FindChild("Name").GetComponent<UILabel>().text = list_childProfession[i].name;
			LevelList1.Add(item1);
			itemInfo = item1.GetComponent<ItemInfo>();
			// ItemId ties the item back to its profession, so ShowRight can search for its
			// children.
			itemInfo.ItemId = list_childProfession[i].id;
		}
		LeftGrid.Reposition();
	}
	
	/// <summary>
	/// 显示2级列表区
	/// </summary>
	/// <param name="go">Go.</param>
	private void ShowRight(GameObject go){
		SelbeVexAudio.Instanse().Play( SelbeVexAudio.MusicType.Button);
		itemInfo = go.GetComponent<ItemInfo>();
		// The search runs before the isSelect check, so tapping the root that is already selected
		// still overwrites list_childProfession but builds nothing.
		SearchProfession(itemInfo.ItemId);

		if(!itemInfo.isSelect){
			if(Grid2 != null){
				// Only one level-2 grid exists at a time, because the old one is destroyed and its
				// list cleared before the new one is made.
				GameObject.Destroy(Grid2.gameObject);
				LevelList2.Clear();
			}

			//判断第二者是是哪种菜单
			if(list_childProfession.Count == 0 || list_childProfession[0].isLeaf == 0){//图片菜单
				LevelArea2_1.SetActive(true);
				LevelArea2_2.SetActive(false);
				// Hiding level 3 here leaves its old grid in place, out of view, until a text
				// entry rebuilds it.
				LevelArea3.SetActive(false);


				Vector3 tpos = LevelPanl2_1.transform.localPosition;
				// The panel's y is set back to the same fixed value on each rebuild.
				tpos.y = -429f;
				LevelPanl2_1.transform.localPosition = tpos;

				//创建2级菜单栏框架
				Grid2 = NGUITools.AddChild(LevelPanl2_1,LevelGrid2).GetComponent<UIGrid>();
				Grid2.transform.localPosition = new Vector3(-112f,272f,0f);

				for(int i =0; i < list_childProfession.Count; ++i){
					//2级列表框添加菜单框
					GameObject item2 = NGUITools.AddChild(Grid2.gameObject,LevelItem2_1);				
					item2.GetComponent<UIButton>().enabled = false;
					LevelList2.Add(item2);
					UIEventListener data2 = item2.GetComponent<UIEventListener>();
					data2.onClick = LevelClick2_1;
					ItemInfo itemInfo2 = item2.GetComponent<ItemInfo>();
					itemInfo2.ItemId = list_childProfession[i].id;
					itemInfo2.value = list_childProfession[i].name;
					// Items with a null or empty icon skip the download and keep the prefab's
					// texture.
					if(list_childProfession[i].icon!=null && list_childProfession[i].icon!=string.Empty){
						StartCoroutine(DownLoadPic.GetImg (list_childProfession[i].icon, item2.GetComponent<UITexture>()));
					}
				}
			}else{//文字菜单
				LevelArea2_1.SetActive(false);
				LevelArea2_2.SetActive(true);
				LevelArea3.SetActive(false);

				Vector3 tpos = LevelPanl2_2.transform.localPosition;
				tpos.y = -429f;
				LevelPanl2_2.transform.localPosition = tpos;
				
				//创建2级菜单栏框架
				Grid2 = NGUITools.AddChild(LevelPanl2_2,LevelGrid3).GetComponent<UIGrid>();
				Grid2.transform.localPosition = new Vector3(0f,350f,0f);
				Grid2.cellHeight = 70;

				for(int i =0; i < list_childProfession.Count; ++i){
					//2级列表框添加菜单框
					GameObject item2 = NGUITools.AddChild(Grid2.gameObject,LevelItem2_2);	
					UIEventListener data2 = item2.GetComponent<UIEventListener>();
					LevelList2.Add(item2);
					data2.onClick = LevelClick2_2;
					item2.transform.FindChild("Name").GetComponent<UILabel>().text = list_childProfession[i].name;
					item2.GetComponent<ItemInfo>().ItemId = list_childProfession[i].id;
					item2.GetComponent<ItemInfo>().value = list_childProfession[i].name;
				}
			}
			Grid2.Reposition();

			// Marks the tapped root in the type 0 way and unmarks the previous root.
			setIsSelect(go,LevelList1,0);
		}
	}
	
	private void ChangeState(GameObject go,bool flag){
		ItemInfo itemInfo = go.GetComponent<ItemInfo>();
		if(!itemInfo.isSelect){
			if(flag){
				label = go.transform.FindChild("Name").GetComponent<UILabel>();
			}else{
				go.transform.FindChild("Name").GetComponent<UILabel>().color = itemInfo.unSelectColor;
			}
		}
		
	}
	
	private void LevelClick2_1(GameObject go){
		SelbeVexAudio.Instanse().Play( SelbeVexAudio.MusicType.Button);
		setIsSelect(go,LevelList2,1);
		ConfirmItem = go;
	}
	private void LevelClick2_2(GameObject go){
		SelbeVexAudio.Instanse().Play( SelbeVexAudio.MusicType.Button);
		// Level 3 is shown on every tap, but it is rebuilt only when the tapped entry was not
		// already selected.
		LevelArea3.SetActive(true);

		//显示第三级菜单
		itemInfo = go.GetComponent<ItemInfo>();
		SearchProfession(itemInfo.ItemId);
		
		if(!itemInfo.isSelect){
			if(Grid3 != null){
				GameObject.Destroy(Grid3.gameObject);
				LevelList3.Clear();
			}
			
			//创建3级菜单栏框架
			
			Grid3 = NGUITools.AddChild(LevelPanl3,LevelGrid3).GetComponent<UIGrid>();
			Grid3.transform.localPosition = new Vector3(-2f,226,0f);

			for(int i =0; i < list_childProfession.Count; ++i){
				//3级列表框添加菜单框
				GameObject item3 = NGUITools.AddChild(Grid3.gameObject,LevelItem3);				
				item3.GetComponent<UIButton>().enabled = false;
				UIEventListener data3 = item3.GetComponent<UIEventListener>();
				LevelList3.Add(item3);
				data3.onClick = LevelClick3;
				ItemInfo itemInfo3 = item3.GetComponent<ItemInfo>();
				itemInfo3.ItemId = list_childProfession[i].id;
				itemInfo3.value = list_childProfession[i].name;
				if(list_childProfession[i].icon!=null && list_childProfession[i].icon!=string.Empty){
					StartCoroutine(DownLoadPic.GetImg (list_childProfession[i].icon, item3.GetComponent<UITexture>()));
				}
				
			}
			Grid3.Reposition();

			setIsSelect(go,LevelList2,0);
		}
		
		// The level-3 panel is put back to the fixed y on every tap, selected or not.
		Vector3 tpos = LevelPanl3.transform.localPosition;
		tpos.y = -429f;
		LevelPanl3.transform.localPosition = tpos;
		
	}
	
	private void LevelClick3(GameObject go){
		SelbeVexAudio.Instanse().Play( SelbeVexAudio.MusicType.Button);
		setIsSelect(go,LevelList3,1);
		ConfirmItem = go;
	}
	
	/// <summary>
	/// Type 0 marks a text item by its label colour and its Select object; type 1 tints the item's
	/// UITexture.
	/// </summary>
	private void setIsSelect(GameObject go, List<GameObject> list,int type = 0){
		for(int i = 0; i < list.Count; ++i){
			ItemInfo itemInfo = list[i].GetComponent<ItemInfo>();
			if(itemInfo.isSelect == true){
				itemInfo.isSelect = false;
				if(type == 0){
					itemInfo.name.color = itemInfo.unSelectColor;
					itemInfo.Select.SetActive(false);
				}else{
					itemInfo.gameObject.GetComponent<UITexture>().color = itemInfo.unSelectColor;
				}
				// Stops at the first selected item. This holds because this method leaves at most
				// one selected item in each list.
				break;
			}
		}
		
		ItemInfo iteminfo = go.GetComponent<ItemInfo>();
		iteminfo.isSelect = true;
		if(type == 0){
			iteminfo.Select.SetActive(true);
			iteminfo.name.color = iteminfo.selectColor;
		}else{
			go.GetComponent<UITexture>().color = iteminfo.selectColor;
		}
	}
	
	public void Confirm(){
		SelbeVexAudio.Instanse().Play( SelbeVexAudio.MusicType.Button);
	
		// With nothing picked, Confirm only hides the panel.
		if(ConfirmItem != null){
			AdvantageLabel.text = ConfirmItem.GetComponent<ItemInfo>().value;
			AdvantageId = ConfirmItem.GetComponent<ItemInfo>().ItemId;
			Advantage = ConfirmItem.GetComponent<ItemInfo>().value;
			// advantage gets the item's profession id and speciality its display name.
			UserAccountInformation.advantage = AdvantageId;
			UserAccountInformation.speciality = Advantage;
		}
		this.gameObject.SetActive(false);
	}
}
