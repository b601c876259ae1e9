namespace Ui.Models
{
    using System.Threading;
    using System.Windows;

    using GalaSoft.MvvmLight.Messaging;

    /// <summary>
    /// The window message.
    /// </summary>
    public class WindowMessage : MessageBase
    {
        /// <summary>
        /// The caption res key.
        /// </summary>
        public string CaptionResKey;

        /// <summary>
        /// The owner.
        /// </summary>
        public Window Owner;

        /// <summary>
        /// The close trigger.
        /// </summary>
        public CancellationToken CloseTrigger;
    }
}
