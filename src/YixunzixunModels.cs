/*
 * Yixunzixun is shared by a list result and a detail result whose field named rows holds one item,
 * not a list; the content result nests its own row class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//一讯专家

public class Yixunzixun{
	public long? id ;
	public string title;
	public long? publish_time;
	public string type ;
	public string path;
	public long category ;
	public int sort ;
}

public class YixunzixunListRequestModel : ResultModel{
	public List<Yixunzixun> rows;
}
public class YixunzixunDetialModel : ResultModel{
	public Yixunzixun rows;
}

public class YixunzixunContentRequestModel : ResultModel{

	public List<YixunzixunContent> rows;

	public class YixunzixunContent{
		public long id;
		public string title;
		public string img;
		public string description;
		public Nullable<long> publishTime;
		public Nullable<long> zixunId;
	}

}
