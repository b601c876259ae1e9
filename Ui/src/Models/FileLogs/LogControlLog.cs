namespace Ui.Models.FileLogs
{
    /// <summary>
    /// Log of what happens on the client that the server side should see. Nothing writes to it yet.
    /// </summary>
    public class LogControlLog
    {
    }
}
