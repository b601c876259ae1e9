namespace Ui.Models
{
    using Shared.Enumerations;

    /// <summary>
    /// Data handed from the controller link to the core: what arrived and its contents.
    /// </summary>
    public class ClientActionData
    {
        public ClientActionData(PMCommand command, object content)
        {
            this.Command = command;
            this.Content = content;
        }

        public PMCommand Command { get; }

        public object Content { get; }
    }
}
