/// <summary>
/// Type 1 means a common question and 2 a consultation reply.
/// </summary>
public class Q_A{
	public long id;
	public long organizationId;
	public int type; // 类型 1.常见问题 2咨询回复
	public string title;
	public string content;
}
