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
    
    
    public partial class SimSettingsWindow : FollowedWindow, System.Windows.Markup.IComponentConnector 
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static SimSettingsWindow() {
            InitializeRuntime();
        }

        public SimSettingsWindow() {
            this.InitializeComponent();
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
