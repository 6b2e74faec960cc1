/*
 * Lists Serachcity rows, each with ids, code, name and a non-nullable parentid.
 */
using System.Collections.Generic;


public class Serachcity {
	public long	id ;
	public long data_dic_id;
	public string code;
	public string name;
	public long parentid;


	 
}

public class SearcityHttpGetModel:ResultModel{
	public List<Serachcity> rows;
}
