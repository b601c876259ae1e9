/*
 * Modeless dialog window whose constructor sets up logging: app-wide unhandled exceptions are
 * logged as fatal, and this window's construction and closing are logged.
 */
using Shared.Core;
using System;
using System.Windows;
using System.Windows.Controls;
using Wpf.DialogService.Abstract;

namespace Ui.Modbus.Views
{
    /// <summary>
    /// Interaction logic for ModbusMasterWindow.xaml
    /// </summary>
    public partial class ModbusMasterWindow : Window, IDialog, IModelessDialog
    {
        public ModbusMasterWindow()
        {
            // The handler is attached to the whole AppDomain, so it outlives this window, and each
            // new window adds one more.
            AppDomain.CurrentDomain.UnhandledException += (_, e) => Logger.Log((Exception)e.ExceptionObject, Logger.Level.Fatal);
            InitializeComponent();
            Closed += (s, o) => Logger.LogWindowClosed(this);
            // Runs after InitializeComponent, so a window whose markup fails to load is never
            // logged as constructed.
            Logger.LogWindowConstructed(this);
        }
    }
}
