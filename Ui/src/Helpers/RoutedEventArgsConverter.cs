using GalaSoft.MvvmLight.Command;
using System;

namespace Ui.Helpers
{
    /// <summary>
    /// Used as an event-to-command converter: the bound parameter, when set, replaces the event
    /// arguments.
    /// </summary>
    public class RoutedEventArgsConverter : IEventArgsConverter
    {
        public object Convert(object value, object parameter)
        {
            return parameter != null ? parameter : value;
        }
    }
}
