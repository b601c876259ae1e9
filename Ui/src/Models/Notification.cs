/*
 * Holds a notification's id, title and message for data binding, implementing
 * INotifyPropertyChanged by hand. Each setter compares the new value with the stored one and
 * raises PropertyChanged with the property's name only when it differs. Strings compare by value,
 * so assigning an equal string raises nothing.
 */
using System.ComponentModel;

namespace Ui.Models
{
    public class Notification : INotifyPropertyChanged
    {
        private string _message;
        private string _title;
        private int _id;

        public string Message
        {
            get { return _message; }
            set
            {
                if (_message == value)
                    return;

                _message = value;
                OnPropertyChanged("Message");
            }
        }

        public int Id
        {
            get { return _id; }
            set
            {
                if (_id == value)
                    return;

                _id = value;
                OnPropertyChanged("Id");
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                if (_title == value)
                    return;

                _title = value;
                OnPropertyChanged("Title");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no handler subscribed the event is null, and the check keeps the call from
        /// throwing.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
