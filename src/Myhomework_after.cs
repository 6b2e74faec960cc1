/*
 * Page that only adds a back button and a fixed title to the top bar when opened.
 */
using UnityEngine;
using System.Collections.Generic;

public class Myhomework_after : YXPage {

	public override void OnOpen(Dictionary<string, object> data = null)
	{
        AddTopBarChild("TopBtnBack");
		AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("课后作业");
	}
}
