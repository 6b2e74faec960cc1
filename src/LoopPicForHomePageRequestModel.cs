/*
 * Holds rows for a rotating picture list; every LoopPic field is nullable or a string, so any of
 * them may be empty.
 */
using System;
using System.Collections.Generic;


//首页和附近轮播图
public class LoopPicForHomePageRequestModel : ResultModel{
	public List<LoopPic> rows;
	public class  LoopPic{
		public Nullable<long> id ;
		public Nullable<long>	informationId;
		public string title;
		public string img;
		public Nullable<long> publishTime;
		public Nullable<int> sort ;
		public Nullable<long>	relationId;
		public Nullable<int>	type;
		public string url;
	}
}
