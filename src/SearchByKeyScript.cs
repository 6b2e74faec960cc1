/*
 * Fills the hot-key and history containers with one keyTemplate per word, flows the copies left to
 * right into rows within WidthLimit, and grows each container to the height returned; ClearHistory
 * destroys every history child.
 */
using UnityEngine;
using System.Collections.Generic;

public class SearchByKeyScript : YXPage {

	public GameObject hotKeyContainer;
	public GameObject historyContainer;
	public GameObject keyTemplate;
	public float WidthLimit;
	GameObject inputObj;
	float marginX = 49f;
	/// <summary>
	/// keyCount must not exceed the length of keys, 11, or the loops index past its end.
	/// </summary>
	int keyCount = 11;
	float lineHeight = 60f;

	string[] keys = new string[]{ "动态","优惠","机构活动",
		"活动", "家长课","家长课堂家长课堂","家长课",
		"课堂", "家长课堂","机构",
		"机构"
	};
	// Use this for initialization
	void Start ()
	{
		AddTopBarChild("TopBtnBack");
		AddTopBarChild("TopBtnSearch");
		inputObj = AddTopBarChild("TopSearchInput");
		inputObj.transform.localPosition = new Vector3(0f, -50f, 0f);
	}

	 
	
	public override void OnOpen (Dictionary<string, object> data)
	{
		SetHotSearch();
		SetHistory();
	}
	private void SetHotSearch()
	{
		List<GameObject> lists = new List<GameObject>();
		for (int i = 0; i < keyCount; i++) {
			var key = NGUITools.AddChild(hotKeyContainer, keyTemplate);
			key.GetComponent<SearchKeySet>().SetKey(keys[i]);
			lists.Add(key);
		}
		float height = SetKeyList(lists);
		if (hotKeyContainer.GetComponent<UIWidget>().height < height) {
			hotKeyContainer.GetComponent<UIWidget>().height = (int)height;
		}
	}

	private void SetHistory()
	{
		List<GameObject> lists = new List<GameObject>();
		for (int i = 0; i < keyCount; i++) {
			var key = NGUITools.AddChild(historyContainer, keyTemplate);
			key.GetComponent<SearchKeySet>().SetKey(keys[i]);
			lists.Add(key);
		}
		float height = SetKeyList(lists);
		if (historyContainer.GetComponent<UIWidget>().height < height) {
			historyContainer.GetComponent<UIWidget>().height = (int)height;
		}
	}

	private float SetKeyList(List<GameObject> list)
	{
		// A zero limit logs an error and returns 10 without positioning anything.
		if (WidthLimit == 0f) {
			P.LogError(" WidthLimit == null || WidthLimit == 0");
			return 10f;
		}
	 

		int hang = 0;
		float lastX = 0;
		for (int i = 0; i < list.Count; i++) {
			// Wraps when the next item would cross WidthLimit. For example, with a limit of 500
			// and widths of 200, items go at x 0 and 249, and the third wraps because 498 + 200 >
			// 500.
			if (lastX + list[i].GetComponent<UIWidget>().width > WidthLimit) {
				lastX = 0f;
				hang++;
			}

			list[i].transform.localPosition = new Vector3(lastX, -hang * 39f - 16f, 0);
			lastX += list[i].GetComponent<UIWidget>().width + marginX;
		}
		// A single row returns 0, so the container keeps its height; two rows return 60.
		return hang * lineHeight;
	}

	public void ClearHistory()
	{
		var list = new List<GameObject>();
		// Children are copied first so that destroying them cannot disturb this index loop.
		for (int i = 0; i < historyContainer.transform.childCount; i++) {
			list.Add(historyContainer.transform.GetChild(i).gameObject);
		}
		foreach (var item in list) {
			NGUITools.Destroy(item);
		}
	}
}
