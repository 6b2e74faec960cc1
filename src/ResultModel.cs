using System;

/// <summary>
/// Common part of every server reply. result 1 means ok (FileUploadController also reads 2 as a
/// failed upload and 3 as an expired login); total is the number of rows a list query matches.
/// </summary>
public class ResultModel
{
    public int result;
    public Nullable<int> total;
}
