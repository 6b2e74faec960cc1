/*
 * Binds Fan records to FanItem rows for a recycling UIList, and tells it how many rows fit the
 * screen and when to load more.
 */
using UnityEngine;

public class FansItemList : UIList {

	private Fan info;
	public MineFans mineFansScript;
	//列表使用，所以这个由它自身获取的
	public float posy;
	public int type;
	
	
	protected override int GetScreenCanShowRowCount()
	{
		var frame = this.gameObject.transform.parent.GetComponent<YXPageInfo>();
		var localY = this.panel.transform.localPosition.y;
		float screenhight =  FrameConst.screenHeight - posy - frame.bottombarHeight;
		// Rows are the space left divided by the row stride, plus one if the remainder exceeds 15:
		// 1000 over 120 is 8 rows with 40 left, so 9.
		int rowcnt = (int)(screenhight/(oneItemHeight + oneItemVDistance));
		if(Mathf.Abs( screenhight - rowcnt*(oneItemHeight + oneItemVDistance)) > 15f)
			rowcnt++;
		return rowcnt;
	}
	
	protected override bool PreRefreshCondition(int screenShowStartIndex)
	{
		// True when fewer than two screens of rows remain: 20 rows, 9 per screen and start 3 give
		// 17 < 18.
		return this.GetMaxRowLines(requestDatas.Count) - screenShowStartIndex < this.GetScreenCanShowRowCount()*2;
	}
	
	protected override bool PreRefreshPriorityCondition()
	{
		return true;
	}
	
	protected override void InitItemData(GameObject itemFrefab,object data)
	{
		info = (Fan)data;
		if (pageScript == null) {
			P.LogGreen("pageScroipt is null");
			return;
		}
		itemFrefab.GetComponent<FanItem> ().SetInfo (info, mineFansScript);
	}
	
	protected override UITexture ItemPrefabGetTexture(GameObject itemPrefab)
	{
		return itemPrefab.GetComponent<FanItem>().PhotoTexture;
	}

}
