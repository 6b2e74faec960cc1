/*
 * Holds an activity's id, and when its object is clicked opens the activity detail page passing
 * that id.
 */
using UnityEngine;
using System.Collections.Generic;


public class ActiviyData : MonoBehaviour
{
	[HideInInspector] public int index;
	[HideInInspector] public long id;
	[HideInInspector] public string img;

	void OnClick()
	{
		var pageParam= new Dictionary<string,object>();
		pageParam.Add("id",id);
		PageJump.ToPage("ActivityDetail/ActivityDetail2",pageParam);
	}
}
