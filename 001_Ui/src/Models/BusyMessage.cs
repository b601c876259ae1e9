namespace Ui.Models
{
    /// <summary>
    /// Window message that carries a resource key rather than literal text.
    /// </summary>
    public class BusyMessage : WindowMessage
    {
        public string MessageResKey;
    }
}
