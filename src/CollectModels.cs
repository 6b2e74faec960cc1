/*
 * CollectHttpGetModel lists Collect rows; ActCollectModel adds only an int state to the
 * ResultModel members.
 */
using System;
using System.Collections.Generic;

public class CollectHttpGetModel : ResultModel{
	public List<Collect> rows;	
}

public class ActCollectModel : ResultModel{
	public int state;
}

public class Collect{
	public int id;
	public Nullable<long> personId;
	public Nullable<long> relationId;
	public Nullable<byte> type;
}
