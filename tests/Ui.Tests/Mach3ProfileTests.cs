using Common.Configurations;
using Ui.Models;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The profile of the other CNC program, read by the settings import into its model.
    /// </summary>
    public class Mach3ProfileTests
    {
        private const string Profile =
            "<profile><Preferences>" +
            "<Motor0Active>1</Motor0Active><Motor0StepPort>1</Motor0StepPort><Motor0StepPin>2</Motor0StepPin><Motor0StepNeg>1</Motor0StepNeg>" +
            "<Slave1>0</Slave1><SpinCW>8</SpinCW><SPEED4>24000</SPEED4><Acc6>1.5</Acc6>" +
            "</Preferences></profile>";

        [Fact]
        public void ProfileValuesReachThePreferences()
        {
            var profile = SerializationOperations<Mach3XMLConfiguration>.DeserializeFromXMLString(Profile);

            Assert.Equal(1, profile.Preferences.Motor0IsEnabled);
            Assert.Equal(1, profile.Preferences.Motor0StepPort);
            Assert.Equal(2, profile.Preferences.Motor0StepPin);
            Assert.Equal(1, profile.Preferences.Motor0StepNeg);
            Assert.Equal(0, profile.Preferences.AxisYSlavedAxis);
            Assert.Equal(8, profile.Preferences.SpindleCWOutput);
            Assert.Equal(24000, profile.Preferences.SpindleRPMMax);
            Assert.Equal(1.5, profile.Preferences.SpindleStepDirAccel);
        }

        [Fact]
        public void AFileThatIsNoProfileGivesNothing()
        {
            Assert.Null(SerializationOperations<Mach3XMLConfiguration>.DeserializeFromXMLString("<settings/>"));
        }
    }
}
