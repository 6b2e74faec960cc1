using System.Collections.Generic;

/// <summary>
/// Jumps to a page through the frame.
/// </summary>
public class PageJump
{
    /// <summary>
    /// subPageNoEffect hides the current page at once instead of sliding it out. Fifteen callers pass
    /// a fourth argument of true; nothing in the app shows a use for it, so it changes nothing.
    /// </summary>
    public static void ToPage(string path, Dictionary<string, object> data = null, bool subPageNoEffect = false, bool unused = false)
    {
        YXFrame.Instanse().ToPage(path, data, subPageNoEffect);
    }
}
