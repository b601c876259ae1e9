/*
 * Pairs an untyped content object with a WebResultType value; both stay settable.
 */
namespace Ui.Models
{
    public class WebResult
    {
        public WebResultType Type { get; set; }

        public object Content { get; set; }

        public WebResult(object content, WebResultType type)
        {
            Content = content;
            Type = type;
        }
    }
}
