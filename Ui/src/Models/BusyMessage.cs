/*
 * Carries resource keys for a busy message and caption, an owner window and a cancellation token,
 * setting the caption, owner and token members inherited from WindowMessage.
 */
namespace Ui.Models
{
    using System.Threading;
    using System.Windows;

    public class BusyMessage : WindowMessage
    {
        public string MessageResKey;

        public BusyMessage(string messageResKey, string captionResKey, Window owner, CancellationToken closeTrigger)
        {
            this.MessageResKey = messageResKey;
            this.CaptionResKey = captionResKey;
            this.Owner = owner;
            this.CloseTrigger = closeTrigger;
        }
    }
}
