/*
 * WOrderModel keeps seven strings, timestamp included; AliOrderModel holds one msg and
 * OrderStateModel one joinState; JoinActModel groups ActivityHashMap entries into three separate
 * lists.
 */
using System.Collections.Generic;


public class WOrderModel : ResultModel
{
	public string appid;
	public string noncestr;
	public  string package;
	public string partnerid;
	public string prepayid;
	public string sign;
	public string timestamp;
}

public class AliOrderModel : ResultModel{
	public string msg;
}
public class OrderStateModel :ResultModel
{
	public string joinState;
}
public class ActivityHashMap{
	public long id;
	public string title;
	public string img;
}

public class JoinActModel:ResultModel
{
	public List<ActivityHashMap> dream;
	public List<ActivityHashMap> star;
	public List<ActivityHashMap> practice;

}
