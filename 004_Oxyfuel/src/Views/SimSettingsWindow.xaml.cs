namespace Oxyfuel.Views
{
    using System;
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows.Markup;
    using Wpf.DialogService;
    using Wpf.DialogService.Models;
    
    
    public class SimSettingsWindow : FollowedWindow, System.Windows.Markup.IComponentConnector 
    {
        internal System.Windows.Controls.Grid GdThcSimulationSettings;
        internal System.Windows.Controls.GroupBox GbSimulationParams;
        internal System.Windows.Controls.Grid GdSimulationParams;
        internal System.Windows.Controls.TextBlock LabelSimulationHeight;
        internal System.Windows.Controls.TextBox TbSimulationHeight;
        internal System.Windows.Controls.TextBlock LabelSimulationFeed;
        internal System.Windows.Controls.TextBox TbSimulationFeed;
        internal System.Windows.Controls.TextBlock LabelSimulationFeedAlternate;
        internal System.Windows.Controls.TextBox TbSimulationFeedAlternate;
        internal System.Windows.Controls.TextBlock LabelUseSimFeedPrimary;
        internal System.Windows.Controls.RadioButton RbutUseSimFeedPrimary;
        internal System.Windows.Controls.TextBlock LabelUseSimFeedAlternate;
        internal System.Windows.Controls.RadioButton RbutUseSimFeedAlternate;
        internal System.Windows.Controls.GroupBox GbThcMarking;
        internal System.Windows.Controls.Grid GdMarkingParams;
        internal System.Windows.Controls.CheckBox CheckBoxSetMarking;

        private bool _contentLoaded;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static SimSettingsWindow() {
            InitializeRuntime();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCodeAttribute()]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
        switch (connectionId)
        {
        case 1:
                this.GdThcSimulationSettings = ((System.Windows.Controls.Grid)(target));
            break;
        case 2:

                this.GbSimulationParams = ((System.Windows.Controls.GroupBox)(target));
            break;
        case 3:
                this.GdSimulationParams = ((System.Windows.Controls.Grid)(target));
            break;
        case 4:
                this.LabelSimulationHeight = ((System.Windows.Controls.TextBlock)(target));
            break;
        case 5:
                this.TbSimulationHeight = ((System.Windows.Controls.TextBox)(target));
            break;
        case 6:
                this.LabelSimulationFeed = ((System.Windows.Controls.TextBlock)(target));
            break;
        case 7:
                this.TbSimulationFeed = ((System.Windows.Controls.TextBox)(target));
            break;
        case 8:

                this.LabelSimulationFeedAlternate = ((System.Windows.Controls.TextBlock)(target));
            break;
        case 9:

                this.TbSimulationFeedAlternate = ((System.Windows.Controls.TextBox)(target));
            break;
        case 10:

                this.LabelUseSimFeedPrimary = ((System.Windows.Controls.TextBlock)(target));
            break;
        case 11:
                this.RbutUseSimFeedPrimary = ((System.Windows.Controls.RadioButton)(target));
            break;
        case 12:
                this.LabelUseSimFeedAlternate = ((System.Windows.Controls.TextBlock)(target));
            break;
        case 13:
                this.RbutUseSimFeedAlternate = ((System.Windows.Controls.RadioButton)(target));
            break;
        case 14:
                this.GbThcMarking = ((System.Windows.Controls.GroupBox)(target));
            break;
        case 15:
                this.GdMarkingParams = ((System.Windows.Controls.Grid)(target));
            break;
        case 16:
                this.CheckBoxSetMarking = ((System.Windows.Controls.CheckBox)(target));
            return;
        default:
                this._contentLoaded = true;
            break;
        }
        return;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (this._contentLoaded) {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = new System.Uri((string)GetString(110), UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key == Key.Escape) {
                this.Close();
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static object GetString(int id) {
            return MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL.OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(id);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime() {
            KFDGFBNMJJIMJDKOBMKFBHECJDGILGPIILFD.JNJLPMLFMCIKPPICECLDJIDJHDGFFCMHAHCG.kLjw4iIsCLsZtxc4lksN0j();
        }
    }
}
