/// <summary>
/// Declares no fields, methods or base class beyond object.
/// </summary>
public class DetailsModel {

}
