/*
 * Groups a source anchor, a destination anchor and the ConnectionLine between them into one
 * bindable item. Each setter raises PropertyChanged with its own name, and only when the reference
 * changes. The entity only stores the three references and never links them: setting SourceAnchor
 * or DestinationAnchor does not re-point Line, which keeps the anchors it was built with.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace Plugins.Pendant.Drawing
{
    public class ConnectionLineEntity : INotifyPropertyChanged
    {
        #region Members

        private AnchorPoint _sourceAnchor;
        private AnchorPoint _destinationAnchor;
        private ConnectionLine _line;

        #endregion

        #region Properties

        public ConnectionLine Line 
        {
            get
            {
                return _line;
            }
            set
            {
                // Reference comparison: assigning the same line instance again raises nothing.
                if (_line != value)
                {
                    _line = value;
                    RaisePropertyChanged("Line");
                }
            }
        }

        public AnchorPoint DestinationAnchor
        {
            get
            {
                return _destinationAnchor;
            }
            set
            {
                // Changing this does not change the Destination of Line.
                if (_destinationAnchor != value)
                {
                    _destinationAnchor = value;
                    RaisePropertyChanged("DestinationAnchor");
                }
            }
        }
        public AnchorPoint SourceAnchor
        {
            get
            {
                return _sourceAnchor;
            }
            set
            {
                // Changing this does not change the Source of Line.
                if (_sourceAnchor != value)
                {
                    _sourceAnchor = value;
                    RaisePropertyChanged("SourceAnchor");
                }
            }
        }

        #endregion

        /// <summary>
        /// Fields are written directly, so no notifications are raised during construction.
        /// </summary>
        public ConnectionLineEntity(AnchorPoint source, AnchorPoint destination, ConnectionLine line)
        {
            _sourceAnchor = source;
            _destinationAnchor = destination;
            _line = line;
        }

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Helpers

        /// <summary>
        /// Without subscribers the event is null, and the call does nothing.
        /// </summary>
        private void RaisePropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(property));
            }
        }

        #endregion
    }
}
