/// <summary>
/// Plain container of eight public string fields with no behavior of its own.
/// </summary>
public class IpSettings
{
	public string v;
	public string wi;
	public string wp;
	public string wn;
	public string pi;
	public string pp;
	public string u;
	public string st;
}
