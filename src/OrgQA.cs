/*
 * Shows the tips page: OnOpen adds the back button and title and creates an empty item list, and
 * setPosition stacks the items down the page.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
///  温馨提示界面显示
/// </summary>
public class OrgQA : YXPage {
	public GameObject QAItem;           // 温馨提示界面预设
	private List<GameObject>list_item;  // 温馨提示界面的列表（趟数）
	private List<Q_A>list;			   // 趟数包含的数据
	/// <summary>
	///  打开第二阶段添加顶部
	/// </summary>
	/// <param name="data"></param>
	public override void OnOpen(Dictionary<string, object> data = null)
	{
		AddTopBarChild("TopBtnBack");            //添加返回按钮
		AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("温馨提示");  //添加顶部标题
		list_item = new List<GameObject>();
	}


	/// <summary>
	/// 界面Item位置调整
	/// </summary>
	private void setPosition()
	{
		for (int i = 0; i < list_item.Count; i++)
		{
			if (i == 0)
			{
				// The first item sits at y = -34.
				Vector3 v3 = list_item[i].transform.localPosition;
				v3.y = -34;
				list_item[i].transform.localPosition = v3;
			}
			else
			{
				// Each later item goes below the previous one: its y is the previous y plus that
				// sprite's drawingDimensions.y, minus 64.
				Vector3 v3 = list_item[i - 1].transform.localPosition;
				v3.y = v3.y + list_item[i - 1].GetComponent<UISprite>().drawingDimensions.y -
                    30 - 34;
				list_item[i].transform.localPosition = v3;
			}
		}
	}
	
	void Update(){
		
	}
}
