/*
 * Wraps a histories list rather than rows; every PracticeWeekHistory field is a nullable long, so
 * each can be null.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// practice week history.
/// </summary>
public class PracticeWeekHistory
{
	public Nullable<long> id;
	public Nullable<long> personId;
	public Nullable<long> duration;
	public Nullable<long> countPeriodId;
	public Nullable<long> rank;
	public Nullable<long> rankUpdate;
}

public class PracticeWeekHistoryHttpGetModel : ResultModel
{
	public List<PracticeWeekHistory> histories;
}
