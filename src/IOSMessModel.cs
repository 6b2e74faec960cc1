/*
 * Lists IOSMess rows; only time is nullable, so the other numeric fields read 0 when unset.
 */
using System;
using System.Collections.Generic;

public class IOSMessModel:ResultModel{
	public List<IOSMess> rows;
}

public class IOSMess{
	public long id;
	public long personId;
	public long organizationId;
	public string title;
	public string content;
	public long type;
	public Nullable<long> time;
}
