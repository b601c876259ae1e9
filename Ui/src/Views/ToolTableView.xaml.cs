/*
 * Lets a dialog service drive this view as either a modal or a modeless dialog through the IDialog
 * and IModelessDialog abstractions. Each interface member is implemented explicitly and forwards
 * to the view's own member of the same name, so callers holding only the interface get the window
 * behaviour unchanged. No state is kept here beyond what the view itself holds.
 */
namespace Ui.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows;

    using Wpf.DialogService.Abstract;

    /// <summary>
    /// Interaction logic for ToolTableView.xaml
    /// </summary>
    public partial class ToolTableView : IDialog, IModelessDialog
    {
        public ToolTableView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the dialog result value.
        /// </summary>
        bool? IDialog.DialogResult
        {
            get
            {
                return this.DialogResult;
            }

            set
            {
                // Writes straight through to the view's own DialogResult, so whatever that
                // property does on assignment also happens when a dialog service sets it.
                this.DialogResult = value;
            }
        }

        /// <summary>
        /// Displays a modal page.
        /// </summary>
        bool? IDialog.ShowDialog()
        {
            // Blocks until the view closes and returns the DialogResult it ended with.
            return this.ShowDialog();
        }

        event CancelEventHandler IModelessDialog.Closing
        {
            add
            {
                // Handlers attach to the view's own event, so a handler that sets Cancel can stop
                // the close.
                this.Closing += value;
            }

            remove
            {
                this.Closing -= value;
            }
        }

        event EventHandler IModelessDialog.Closed
        {
            add
            {
                this.Closed += value;
            }

            remove
            {
                this.Closed -= value;
            }
        }

        object IModelessDialog.DataContext
        {
            get
            {
                return this.DataContext;
            }

            set
            {
                this.DataContext = value;
            }
        }

        Window IModelessDialog.Owner
        {
            get
            {
                return this.Owner;
            }

            set
            {
                // Passes the owner straight through, so the view's own handling of its owner
                // applies.
                this.Owner = value;
            }
        }

        void IModelessDialog.Close()
        {
            this.Close();
        }

        void IModelessDialog.Show()
        {
            this.Show();
        }
    }
}
