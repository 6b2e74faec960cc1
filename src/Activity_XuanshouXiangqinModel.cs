/*
 * One flat result with profile, place, time and vote fields; the nullable members keep null apart
 * from zero, while personId reads 0 when unset.
 */
using UnityEngine;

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
