using System;
using System.IO;
using GalaSoft.MvvmLight.Ioc;
using Plugins.Pendant.Core;
using Plugins.Pendant.Persistence;
using Plugins.Pendant.UsbNotificationModule;
using Plugins.Pendant.XHCModule;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugins.Pendant.Tests
{
    internal static class TestSetup
    {
        public static string CreateWorkingDirectory()
        {
            var path = Path.Combine(Path.GetTempPath(), "PendantTests", Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Registers what the view model locator registers for the core, minus the WPF services,
        /// with the given pendant link in place of the HID one.
        /// </summary>
        public static void RegisterCoreServices(IShuttleInterface shuttle)
        {
            SimpleIoc.Default.Reset();
            SimpleIoc.Default.Register(() => shuttle);
            SimpleIoc.Default.Register<PendantControls>();
            SimpleIoc.Default.Register<XMLConfig>();
            SimpleIoc.Default.Register<PendantVisualState>();
            SimpleIoc.Default.Register<UsbNotification>();
            SimpleIoc.Default.Register<PendantDeviceManager>();
            SimpleIoc.Default.Register<PendantCore>();
        }
    }
}
