/*
 * Fills and sizes the rows of the activity timeline list. GetScreenCanShowRowCount works out how
 * many rows fit between the top and bottom bars, and PreRefreshCondition decides when more data
 * should be requested. InitItemData binds one ActivityNews to a reused row: title, image layout,
 * day and month, and the highlighted timeline point. It also copies url, title and detail text
 * onto the row's TimerShaftItemClick.
 */
using UnityEngine;
using LitJson;
using System;

//时光轴优化
public class TimerShaftUIList : UIList {
	private ActivityNews activityNews;	//消息通知模型
	
	protected override int GetScreenCanShowRowCount(){
		int ScreenCanShowRowCount = 0;
		YXPageInfo pageInfo = gameObject.transform.parent.GetComponent<YXPageInfo> ();
		float panelDistance = panel.transform.localPosition.y;
		float screenCanshowHeight = FrameConst.screenHeight - pageInfo.topbarHeight - pageInfo.bottombarHeight;
		screenCanshowHeight = FrameConst.screenHeight - pageInfo.topbarHeight - pageInfo.bottombarHeight;
		// If oneItemHeight is 185 with no spacing and the visible height is 1000, this truncates
		// to 5 rows covering 925. The 75 left over exceeds 15, so the next step adds a sixth,
		// partly visible row.
		ScreenCanShowRowCount = (int)(screenCanshowHeight / (oneItemHeight + oneItemVDistance));
		
		if (Mathf.Abs (screenCanshowHeight - ScreenCanShowRowCount * (oneItemHeight + oneItemVDistance)) > 15) {//解决由于高度关系出现的问题
			ScreenCanShowRowCount++;
		}
		
		return ScreenCanShowRowCount;
	}
	
	protected override bool PreRefreshCondition(int screenShowStartIndex)
	{	
		// Requests more when fewer than half a search page of loaded items lie beyond the first
		// visible row. With 40 items, one item per line and searchRows 40, a start row of 20
		// leaves 19 < 20.
		return (requestDatas.Count - 1 - screenShowStartIndex * lineItemCount) < searchRows / 2; 
	}
	
	
	protected override void InitItemData (GameObject itemFrefab, object data)
	{
		activityNews = (ActivityNews)data;
		 
		UILabel title = itemFrefab.transform.FindChild ("ItemValue").FindChild ("Title").GetComponent<UILabel> ();//标题
		title.text = activityNews.title;
		
		UILabel details = itemFrefab.transform.FindChild ("ItemValue").FindChild ("Details").GetComponent<UILabel> ();//活动详情文字描述
		
		TimerShaftItemClick timer=itemFrefab.transform.parent.GetComponent<TimerShaftItemClick> ();//详情描述
		timer.DetailsTxt=activityNews.detail;
		timer.url=activityNews.detailUrl;
		timer.title=activityNews.title;
		
		GameObject img=itemFrefab.transform.FindChild ("ItemValue").FindChild ("Img").gameObject;	//活动图片
					
		
		// Without an image, the image is hidden, the title and details shift to a 20-unit left
		// margin, and the click component's length becomes 56 instead of 46.
		if (activityNews.img==null||activityNews.img==string.Empty) {
			
			img.SetActive (false);
			title.leftAnchor.Set (1, 20);
			details.leftAnchor.Set (0,20);
			itemFrefab.transform.parent.GetComponent<TimerShaftItemClick> ().length=56;
		} else {
			img.SetActive (true);
			title.leftAnchor.Set (1, 161);
			details.leftAnchor.Set (0,0);
			itemFrefab.transform.parent.GetComponent<TimerShaftItemClick> ().length=46;
		}
		
		
		
		DateTime time=TimeUtil.GetDateTime(activityNews.createTime);	//时间
		
		UILabel day=itemFrefab.transform.FindChild ("ItemTimerShaft").FindChild ("day").GetComponent<UILabel> ();//日
		day.text=time.Day.ToString();
		UILabel month=itemFrefab.transform.FindChild ("ItemTimerShaft").FindChild ("month").GetComponent<UILabel> ();//月
		month.text=time.Month.ToString()+"月";
		
		// Rows are reused, so a row that once showed the first item is switched back to the
		// unselected look. Rows never selected are left untouched.
		ItemInfo infoList = itemFrefab.transform.parent.GetComponent<ItemInfo>();//时光轴原点
		if(activityNews.isFirst){
			infoList.isSelect=true;
			infoList.Select.SetActive(true);
			infoList.UnSelect.SetActive(false);
			day.color=infoList.selectColor;
		}else if(infoList.isSelect){
			infoList.Select.SetActive(false);
			infoList.UnSelect.SetActive(true);
			day.color=infoList.unSelectColor;
		}
	}
	
	
}
