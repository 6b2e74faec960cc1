/*
 * Result shapes for an order's amount and registrant details, and for a list of activity types,
 * each with id, name, image and an optional enable flag.
 */
using System.Collections.Generic;

public class OrderModel : ResultModel
{
    public float amount;
    public string regName;
    public long birth;
    public int sex;
    public string speciality;
    public string name;
    public string yiAge;
    public string contact;
    public string aname;
}

public class ActivityTypeModel : ResultModel
{
    public List<ActivityType> rows;
}

public class ActivityType
{
    public long id;
    public string name;
    public string img;
    public int? enable;
}
