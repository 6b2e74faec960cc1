/*
 * Lists Mianfeitiyan rows; id, times, click and coordinates are non-nullable and read 0 when
 * unset, while labelStar and labelVip may be null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class MianfeitiyanModel : ResultModel {

	public List<Mianfeitiyan> rows;

	#region 子item

	public class Mianfeitiyan{
		public long id ;
		public string title ;
		public string img ;
	


		public Nullable<int> labelStar;

	public long startTime ;
	public long endTime;
	public long click;
	public double longitude;
	public double latitude;
		public string orgName;
		public Nullable<int> labelVip ;
	}
	
	#endregion
}
