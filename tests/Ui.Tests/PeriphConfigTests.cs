using Common.Configurations;
using Ui.IO;
using Ui.IO.Models;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The periph configuration the controller sends (the periph control's value).
    /// </summary>
    public class PeriphConfigTests
    {
        private const string Config =
            "<periph_config>" +
            "<periphs>" +
            "<periph type=\"home_x\" id=\"3\" name=\"Home X\" direction=\"input\" module_used_mask=\"Plasma6Axis\"/>" +
            "<periph type=\"coolant_flood\" id=\"7\" name=\"Flood\" direction=\"output\" virtual=\"true\"/>" +
            "<periph id=\"9\" name=\"No type\"/>" +
            "</periphs>" +
            "<motor_periphs><motor id=\"MAINTAIN\"><motor_periph id=\"2\" name=\"Maintain\"/></motor></motor_periphs>" +
            "</periph_config>";

        [Fact]
        public void PeriphsAndMotorFunctionsAreReadByName()
        {
            var config = SerializationOperations<PeriphConfig>.DeserializeFromXMLString(Config);

            Assert.Equal(2, config.Periphs.PeriphDictionary.Count);
            Assert.Equal(SignalDirection.Input, config.Periphs["home_x"].Direction);
            Assert.Equal("Home X", config.Periphs["home_x"].DisplayName);
            Assert.Equal(3, config.Periphs["home_x"].Id);
            Assert.True(config.Periphs["coolant_flood"].Virtual);
            Assert.NotNull(config.MotorPeriphs.FindPeriph("MAINTAIN"));
            Assert.Null(config.MotorPeriphs.FindPeriph("PREMOVE"));
        }
    }
}
