/*
 * Adds ten copies of resultTemplate to listContainer when opened, stacked 235 apart starting at y
 * −120, each showing a texture loaded from Resources.
 */
using UnityEngine;
using System.Collections.Generic;

public class SearchByClassifyScript : YXPage {

	public GameObject resultTemplate;
	public GameObject listContainer;
	private float marginY = 35;
	private float height = 235;//选项高度
	private List<GameObject> resultList = new List<GameObject>();

	/// <summary>
	/// Number of rows built on each OnOpen; a second open adds ten more rows.
	/// </summary>
	private int resultCount = 10;
	// Use this for initialization
	void Start ()
	{
		AddTopBarChild("TopBtnBack");
		AddTopBarChild("TopBtnSearch");
		AddTopBarChild("TopSearchInput").transform.localPosition = new Vector3(0f, -45f, 0f);
	}
	
 
	
 
	public override void OnOpen (Dictionary<string, object> data)
	{
		
		string texturePath = "Textures/tempData/OrgClassifyTexture/";
		
		for (int i = 0; i < resultCount; i++) {
			
			GameObject findObj = NGUITools.AddChild(listContainer, resultTemplate);
			findObj.transform.localPosition = new Vector3(0f, -i * height - 120f);
			// (i % 4) + 1 cycles the file names 1, 2, 3, 4; for example, i = 5 loads "2".
			findObj.transform.FindChild("content").FindChild("Img").GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load(texturePath + ((i % 4) + 1));
			
			UIEventListener.Get(findObj).onClick = ToDetail;
			resultList.Add(findObj);
		}
	}
	
	private void UpdateList()
	{
		
	}
	
	private void ToDetail(GameObject obj)
	{
		
	}
}
