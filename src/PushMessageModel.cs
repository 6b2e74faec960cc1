/*
 * Lists PushMessageData rows whose fields match IOSMess member for member, though the two remain
 * distinct types.
 */
using System;
using System.Collections.Generic;

public class PushMessageModel : ResultModel{
	public List<PushMessageData>rows;
}

public class PushMessageData{
	public long id;
	public long personId;
	public long organizationId;
	public string title;
	public string content;
	public long type;
	public Nullable<long>	time;
}
