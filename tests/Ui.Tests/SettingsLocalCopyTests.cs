using System.Collections;
using System.Linq;
using System.Reflection;
using Shared.Enumerations;
using Shared.Models;
using Ui.Core;
using Ui.Enumerations;
using Ui.IO.Models;
using Ui.Models;
using Ui.XmlConfiguration.Enums;
using Ui.XmlConfiguration.Models;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The settings window edits a copy of the applied server settings: opening it and Cancel take
    /// a deep copy of PmControls.ServerSettings, Apply stores a deep copy of the edited one
    /// (ConfigurationDataViewModel.UpdateServerSettings and ApplyHandler). That view model can't
    /// load under Mono (its LocalizationManager field holds WPF types), so these rules are checked
    /// on the settings model and PmControls it rests on.
    /// </summary>
    public class SettingsLocalCopyTests
    {
        private static ServerConfig Applied()
        {
            var config = new ServerConfig();
            config.Device.StepsMaxFrequency = 100;
            config.Device.CurDeviceIp = "10.0.0.7";
            config.Device.UseMpg = true;
            config.Device.Axes.Add(new ConfigAxis(1) { Velocity = 6000, Acceleration = 500, StepsPerUnit = 200, SoftLimitHigh = 300, IsNegative = true });
            config.Device.Motors.Add(new ConfigMotor(2)
            {
                MotorName = "Motor 3",
                MappedToAxis = 1,
                HomingCorrection = 0.5,
                StepSignal = new SignalDescriptor(4, true, new Periph("step")),
                DirSignal = new SignalDescriptor(5, false, new Periph("dir"))
            });
            config.Device.InputPins.Add("home_x", new SignalDescriptor(9, true, new Periph("home_x")));
            config.Server.SafeZHeight = 15;
            config.Server.PrepMoveOrder = "210";
            config.Server.HomingType = HomeType.ZSequential;
            config.Server.GeneralProbePos.X = 12;
            config.Spindle.ControlType = SpindleMode.Analog;
            config.Spindle.SpinUpDelay = 2;
            config.Spindle.PwmSettings.RpmMax = 24000;
            config.Spindle.StepDirSettings.StepsPerUnit = 10;
            return config;
        }

        [Fact]
        public void EditsReachTheAppliedSettingsOnlyThroughApply()
        {
            var controls = new PmControls { ServerSettings = Applied() };

            // The window opens (and Cancel reloads) with a copy that shows every applied value.
            var local = controls.ServerSettings.DeepClone();
            AssertSameValues(controls.ServerSettings, local, "ServerSettings");

            // Edits stay in the copy until Apply.
            local.Device.Axes[0].StepsPerUnit = 400;
            local.Device.Motors[0].StepSignal.Index = 6;
            local.Device.InputPins["home_x"].Inverted = false;
            local.Server.GeneralProbePos.X = 30;
            local.Spindle.PwmSettings.RpmMax = 12000;
            AssertSameValues(Applied(), controls.ServerSettings, "ServerSettings");

            // Apply keeps its own copy, so later edits and a Cancel don't reach it.
            controls.ServerSettings = local.DeepClone();
            local.Device.Axes[0].StepsPerUnit = 800;
            local.Device.Motors.Clear();
            Assert.Equal(400, controls.ServerSettings.Device.Axes[0].StepsPerUnit);
            Assert.Equal(6, controls.ServerSettings.Device.Motors.Single().StepSignal.Index);
            Assert.Equal(12000, controls.ServerSettings.Spindle.PwmSettings.RpmMax);
        }

        [Fact]
        public void AShortcutEditedInTheCopyStaysOutOfTheAppliedSettings()
        {
            // The client settings are copied the same way (ClientConfig.DeepClone takes Input.DeepClone).
            var id = new CompositeID(PMControlType.Button, 5);
            var applied = new InputSettings();
            applied.Shortcuts.Add(id, new KeyboardShortcutInfo(null, ModuleType.Plasma));

            var local = applied.DeepClone();
            local.Shortcuts[id].ModuleRequired = ModuleType.Oxyfuel;

            Assert.Equal(ModuleType.Plasma, applied.Shortcuts[id].ModuleRequired);
        }

        /// <summary>
        /// Compares the public values of two settings graphs, which must not share a settings object;
        /// getters that need the WPF application (display names, unit minimums) are skipped.
        /// </summary>
        private static void AssertSameValues(object expected, object actual, string path)
        {
            // Values, and the objects the copies share (periphs, hardware pins), are compared as they are.
            if (expected == null || actual == null || expected is string || expected.GetType().IsValueType
                || !(expected is IEnumerable) && expected.GetType().Namespace != typeof(ServerConfig).Namespace)
            {
                Assert.True(Equals(expected, actual), path + ": " + expected + " <> " + actual);
                return;
            }

            Assert.False(ReferenceEquals(expected, actual), path + " is shared");
            if (expected is IDictionary expectedMap)
            {
                var actualMap = (IDictionary)actual;
                Assert.Equal(expectedMap.Count, actualMap.Count);
                foreach (var key in expectedMap.Keys)
                    AssertSameValues(expectedMap[key], actualMap[key], path + "[" + key + "]");
                return;
            }

            if (expected is IEnumerable expectedItems)
            {
                var actualItems = ((IEnumerable)actual).Cast<object>().ToList();
                var index = 0;
                foreach (var item in expectedItems)
                    AssertSameValues(item, actualItems[index], path + "[" + index++ + "]");
                Assert.Equal(index, actualItems.Count);
                return;
            }

            foreach (var property in expected.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                         .Where(p => p.GetIndexParameters().Length == 0 && !typeof(System.Windows.Input.ICommand).IsAssignableFrom(p.PropertyType)))
            {
                object expectedValue, actualValue;
                try
                {
                    expectedValue = property.GetValue(expected);
                    actualValue = property.GetValue(actual);
                }
                catch (TargetInvocationException)
                {
                    continue;
                }
                catch (System.TypeLoadException)
                {
                    continue;
                }

                AssertSameValues(expectedValue, actualValue, path + "." + property.Name);
            }
        }
    }
}
