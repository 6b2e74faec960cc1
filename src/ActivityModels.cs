/// <summary>
/// Result payload carrying a string sn and an integer joinState.
/// </summary>
public class ActivityModels : ResultModel
{
    public string sn;
    public int joinState;
}
