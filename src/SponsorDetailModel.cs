/// <summary>
/// Result payload with a sponsor's name, contact, address, brief and activity id.
/// </summary>
public class SponsorDetailModel : ResultModel
{
    public string name;
    public string contact;
    public long actId;
    public string address;
    public string brief;
}
