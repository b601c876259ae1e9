using System.Collections.Generic;
using System.ComponentModel;
using Common.Cloneable;
using Common.Helpers.Methods;
using Shared.Abstract;

namespace Ui.Models
{
    /// <summary>
    /// Plugin activity settings to be persisted by PM
    /// </summary>
    public class PluginSettings : IDeepCloneable<PluginSettings>, INotifyPropertyChanged
    {
        private Dictionary<IPluginContext, bool> pluginsActivity;

        /// <summary>
        /// Whether any setting changed since the last save.
        /// </summary>
        public bool AreChanged { get; set; }

        /// <summary>
        /// Known plugins and whether each one is switched on.
        /// </summary>
        public Dictionary<IPluginContext, bool> PluginsActivity
        {
            get => pluginsActivity;
            set
            {
                if (pluginsActivity != value)
                {
                    pluginsActivity = value;
                    AreChanged = true;
                    PropertyChanged.Raise(this, nameof(PluginsActivity));
                }
            }
        }

        #region Constructors
        public PluginSettings()
        {
            pluginsActivity = new Dictionary<IPluginContext, bool>();
        }

        private PluginSettings(PluginSettings obj)
        {
            pluginsActivity = new Dictionary<IPluginContext, bool>(obj.PluginsActivity);
            AreChanged = false;
        }
        #endregion

        public PluginSettings DeepClone()
        {
            return new PluginSettings(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
