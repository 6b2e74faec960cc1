using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Contestant detail response. vote 0 means voting is allowed, and the other fields fill the labels
/// on the detail page.
/// </summary>
public class Activity_XuanshouXiangqinModel : ResultModel
{
	public string about;
	public string addr;
	public long? age;
	public string aname;
	public long? end_time;
	public string lat;
	public string lng;
	public string name;
	public int? phase;
	public long? regDate;
	public int? sex;
	public long? start_time;
	public int? state;
	public int? vote;
	public int? voteCount;
	
	public string img;	//头像
	public long personId;
	public string rate;
	public string title;
}

public class Activity_XuanshouZuopinListModel : ResultModel
{
	public List<Zuopin> rows;

	public class Zuopin
	{
		public string img;
		public string title;
		/// <summary>
		/// Cast to ActivityProductionType and used as the bucket index. It must not be null and
		/// must be from 0 to 3.
		/// </summary>
		public int? type;//作品类型
		public int? click;
		public int? id;
		public string name;
		public string content;
	}
}

public class GetUrlModel : ResultModel
{
	public string Html;
}
