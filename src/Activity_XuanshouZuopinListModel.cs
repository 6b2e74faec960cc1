/*
 * Holds a list-level type plus Zuopin rows, each with its own nullable type, click count and text
 * fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Activity_XuanshouZuopinListModel : ResultModel {

		public List<Zuopin> rows ;
		public Nullable<int> type ;
	#region 子item
		 
	public class Zuopin {
		public Nullable<int> type ;
		public string title;
		public Nullable<long> click ;
		public string content;
		public string name;
		public string img;
		public Nullable<int> id ;
	}
	
	#endregion
}
