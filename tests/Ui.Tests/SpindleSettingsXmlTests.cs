using System.Xml.Linq;
using Common.Configurations;
using Ui.IO;
using Ui.IO.Models;
using Ui.XmlConfiguration.Enums;
using Ui.XmlConfiguration.Models;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The spindle section of the server configuration: written by the export and read back by the
    /// import and from the controller.
    /// </summary>
    public class SpindleSettingsXmlTests
    {
        [Fact]
        public void EveryModeSurvivesTheRoundTrip()
        {
            var spindle = new SpindleSettings { ControlType = SpindleMode.Analog, SpinUpDelay = 2.5 };
            spindle.PwmSettings.RpmMax = 24000;
            spindle.PwmSettings.DefineSpindleSignal("pwm_cw", 5, true);
            spindle.StepDirSettings.StepsPerUnit = 10;
            spindle.DiscreteSettings.SetDiscreteModel(SignalConstants.SpindleOperateCcwSignalKey, 7);

            XElement element = SerializationOperations<SpindleSettings>.SerializeToXElement(spindle);
            var read = SerializationOperations<SpindleSettings>.DeserializeFromXElement(element);

            Assert.Equal(SpindleMode.Analog, read.ControlType);
            Assert.Equal(2.5, read.SpinUpDelay);
            Assert.Equal(24000, read.PwmSettings.RpmMax);
            Assert.Equal(5, read.PwmSettings.CwSignal.Index);
            Assert.True(read.PwmSettings.CwSignal.Inverted);
            Assert.Equal(10, read.StepDirSettings.StepsPerUnit);
            Assert.Equal(7, read.DiscreteSettings.CcwSignal.Index);
        }

        [Fact]
        public void ASignalOfAnotherNameIsNotTaken()
        {
            var element = XElement.Parse("<spindle type=\"Analog\"><pwm><pin signal=\"other\" idx=\"4\"/></pwm></spindle>");

            var read = SerializationOperations<SpindleSettings>.DeserializeFromXElement(element);

            Assert.Null(read.PwmSettings.CwSignal);
            Assert.Null(read.PwmSettings.PwmSignal);
        }

        [Fact]
        public void ASignalHiddenInTheDiagnosticsTabStaysHidden()
        {
            var spindle = new SpindleSettings();
            spindle.PwmSettings.DefineSpindleSignal("pwm_cw", 5, false);
            spindle.PwmSettings.CwSignal.HideInDiagnosticsTab = true;

            var read = SerializationOperations<SpindleSettings>.DeserializeFromXElement(
                SerializationOperations<SpindleSettings>.SerializeToXElement(spindle));

            Assert.True(read.PwmSettings.CwSignal.HideInDiagnosticsTab);
        }
    }
}
