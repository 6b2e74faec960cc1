/*
 * Holds Fan rows and an int hasNext; each Fan keeps a non-nullable Id and isAtt beside nullable
 * person, time, rank and duration fields.
 */
using System;
using System.Collections.Generic;

public class MineFansModel : ResultModel  {
	public int hasNext;
	public List<Fan> rows;
}
public class Fan{
	public long Id;
	public Nullable<long> personId;
	public Nullable<long> time;
	public string img;
	public string name;
	public string yiAge;
	public Nullable<long> rank;
	public Nullable<long> duration;
	public Nullable<int> type;
	public int isAtt;
	public string speciality;
}
