/*
 * A trace listener whose Write and WriteLine overrides do nothing, so every message routed to it
 * is dropped.
 */
namespace Shared.Helpers
{
    #region Using Directives

    using System.Diagnostics;

    #endregion
    public class DebugTraceListener : TraceListener
    {
        #region Public Methods and Operators

        public override void Write(string message)
        {
        }

        public override void WriteLine(string message)
        {
        }

        #endregion
    }
}
