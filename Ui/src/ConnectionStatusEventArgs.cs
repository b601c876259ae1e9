/*
 * Event arguments that carry one ConnectionStatus value; the constructor sets it through the
 * public property, so handlers can still replace it afterward.
 */
using System;

namespace Ui
{
    public class ConnectionStatusEventArgs : System.EventArgs
    {
        private ConnectionStatus status;
        public ConnectionStatus Status {
            get {
                return status;
            }
            set {
                status = value;
            }
        }

        public ConnectionStatusEventArgs(ConnectionStatus status)
        {
            Status = status;
        }
    }
}
