namespace Shared.Abstract
{
    using System;
    #region Using Directives

    using Common.EventArgs;

    using Models;

    #endregion

    /// <summary>
    /// Interface implemented by all plugins.
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// Carries the plugin's new PluginState wrapped in EventArgs&lt;T&gt;.
        /// </summary>
        event EventHandler<EventArgs<PluginState>> PluginStateChanged;

        /// <summary>
        /// Activation method - will be called by Plugin-framework when plugin will be enabled.
        /// <param name="args">Activate method parameters.</param>
        /// </summary>
        bool Activate(object[] args);

        /// <summary>
        /// Execute method - will be called by Plugin-framework when plugin have to do some job.
        /// <param name="args">Execute method parameters.</param>
        /// </summary>
        bool Execute(object[] args);

        /// <summary>
        /// Deactivation method - will be called by Plugin-framework when plugin will be disabled.
        /// </summary>
        bool Deactivate();

        /// <summary>
        /// Informational method to process <see cref="HostInfoContext"/>.
        /// </summary>
        /// <param name="context">Current application context.</param>
        bool UpdateHostInfo(HostInfoContext context);

        /// <summary>
        /// Identity and descriptive strings are exposed as methods, not properties.
        /// </summary>
        string GetName();
        string GetDescription();
        string GetPluginID();
        string GetPluginVersion();

        bool GetIsExecutable();
    }
}
