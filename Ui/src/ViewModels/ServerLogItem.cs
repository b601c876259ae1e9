namespace Ui.ViewModels
{
    /// <summary>
    /// One record of the server log window: when it arrived and what the server said.
    /// </summary>
    public class ServerLogItem
    {
        public ServerLogItem(string date, string time, string text)
        {
            Date = date;
            Time = time;
            Text = text;
        }

        public string Date { get; }

        public string Time { get; }

        public string Text { get; }
    }
}
