/*
 * PracticeDetailHttpGetModel lists PracticeDetail rows with an st value; PracticeDetailGetModel
 * repeats the same four fields directly on a result.
 */
using System.Collections.Generic;

/// <summary>
/// practice detail.
/// </summary>
public class PracticeDetail
{
	public long id;
	public long personId;
	public long startTime;
	public long endTime;
}

public class PracticeDetailHttpGetModel : ResultModel
{
	public List<PracticeDetail> rows;
	//最近一次上传时间点
	public long st;

}

public class PracticeDetailGetModel : ResultModel
{
	public long id;
	public long personId;
	public long startTime;
	public long endTime;
}
