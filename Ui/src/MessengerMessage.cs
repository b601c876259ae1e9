/*
 * Pairs a PMCommand with an untyped payload so both travel together as one object; the constructor
 * fills both through the properties.
 */
using System.Windows;

using Shared;
using Shared.Enumerations;
using Common;
using GalaSoft.MvvmLight.Messaging;

namespace Ui
{
    class  MessengerMessage
    {
        object       _content;
        PMCommand _command;

        /// <summary>
        /// Typed as object, so a reader must cast it, and nothing here checks it against Command.
        /// </summary>
        internal object  Content
        {
            get { return _content; }
            set { _content = value; }
        }

        internal PMCommand Command
        {
            get { return _command; }
            set { _command = value; }
        }

        internal  MessengerMessage (PMCommand  command, object  contents)
        {
            this.Command = command;
            this.Content = contents;
        }
    }
}
