using System;
using UnityEngine;

/// <summary>
/// Activity_XuanshouXiangqinModel.
/// </summary>
public class Activity_XuanshouXiangqinModel : ResultModel {

	public string img;
	public string name;
	public string  phase ;
	public Nullable<long> voteCount;
	public Nullable<int> sex ;
	public Nullable<long>	regDate;
	public Nullable<long>	age;
	public Nullable<int> vote;
	public string aname;
	public long  personId ;
}
