using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Common.Cloneable;
using Common.Helpers.Methods;

namespace Ui.Models
{
    /// <summary>
    /// User macro settings to be persisted by PM
    /// </summary>
    public class MacroSettings : IDeepCloneable<MacroSettings>, INotifyPropertyChanged
    {
        private List<UserMacro> userMacros;
        private bool showUserMacros;

        /// <summary>
        /// Whether any setting changed since the last save.
        /// </summary>
        public bool AreChanged { get; set; }

        /// <summary>
        /// The user macros in display order.
        /// </summary>
        public List<UserMacro> UserMacros
        {
            get => userMacros;
            set
            {
                if (userMacros != value)
                {
                    userMacros = value;
                    AreChanged = true;
                    PropertyChanged.Raise(this, nameof(UserMacros));
                }
            }
        }

        /// <summary>
        /// Whether the user macro panel is shown.
        /// </summary>
        public bool ShowUserMacros
        {
            get => showUserMacros;
            set
            {
                if (showUserMacros != value)
                {
                    showUserMacros = value;
                    AreChanged = true;
                    PropertyChanged.Raise(this, nameof(ShowUserMacros));
                }
            }
        }

        #region Constructors
        public MacroSettings()
        {
            userMacros = new List<UserMacro>();
            showUserMacros = true;
        }

        private MacroSettings(MacroSettings obj)
        {
            userMacros = obj.UserMacros.Select(m => m.Clone()).ToList();
            showUserMacros = obj.ShowUserMacros;
            AreChanged = false;
        }
        #endregion

        public MacroSettings DeepClone()
        {
            return new MacroSettings(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
