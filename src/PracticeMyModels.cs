/*
 * Groups step, week, top and last records, with top held as an array rather than a list. Only
 * PracticeMyStep.first is nullable, so the other numbers read 0 when unset.
 */
using System;

/// <summary>
/// practice my.
/// </summary>
public class PracticeMyHttpGetModel : ResultModel
{
	public PracticeMyStep step;
	public PracticeMyWeek week;
	public PracticeMyTop[] top;
	public PracticeMyLast last;
}
#region child class
public class PracticeMyStep
{
	public long time;
	public Nullable<long> first;
}

public class PracticeMyWeek
{
	public long duration;
}

public class PracticeMyTop
{
	public long id;
	public long personId;
	public long duration;
	public string name;
	public string img;
}

public class PracticeMyLast
{
	public long rank;
	public long rankUpdate;
	public long rate;
}

#endregion
