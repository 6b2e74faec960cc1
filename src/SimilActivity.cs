/*
 * Plain data shapes: a result listing similar activities with optional start and end times and
 * counts, a result carrying an sn string, a result of user flags with optional limits, and a named
 * start-end time range.
 */
using System.Collections.Generic;

public class SimilaActrivityModel : ResultModel {
    public List<SimilaAct> rows;
}

public class ActivitySnModel : ResultModel
{
    public string sn;
}

public class UserAuthorityModel:ResultModel{
    public int reg;
    public int work;
    public int vote;
    public int pay;
    public int? regState;
    public int? workType;
    public int? workNum;
    public int? uploaded;
    public int? regLimit;
}

public class SimilaAct
{
    public long id;
    public string title;
    public string phase;
    public long? startTime;
    public long? endTime;
    public int? newsCount;
    public int? videoCount;
    public string img;  
}

public class TimeList {
    public long? start;         //开始时间
    public long? end;           //结束时间
    public string name;         //显示格式
}
