using System;
using System.Collections.Generic;
using Common.Configurations;
using Ui.IO.Batching;
using Ui.IO.Models;
using Ui.Models;
using Ui.XmlConfiguration.Models;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The pin-state blob the controller sends: a header of sizes, then the analog inputs, the
    /// digital input bits and the motor bits, each block in 4-byte words.
    /// </summary>
    public class StateDataParserTests
    {
        private static readonly PeriphConfig Periphs = SerializationOperations<PeriphConfig>.DeserializeFromXMLString(
            "<periph_config><periphs><periph type=\"home_x\" id=\"3\" direction=\"input\"/></periphs><motor_periphs/></periph_config>");

        private static PinStates Parse(byte[] blob)
        {
            var inputs = new Dictionary<string, SignalDescriptor> { { "home_x", new SignalDescriptor(Periphs.Periphs["home_x"]) } };
            return new StateDataParser().Parse(blob, new List<MotorMappingData>(), inputs, new Dictionary<string, SignalDescriptor>(), Periphs.MotorPeriphs);
        }

        private static byte[] Blob(byte totalWords)
        {
            // 1 analog input, 4 digital inputs (1 word), 1 motor bit array of 7 (1 word).
            var blob = new byte[20];
            blob[0] = totalWords;
            blob[1] = 1;
            blob[2] = 7;
            blob[3] = 4;
            blob[4] = 1;
            Array.Copy(BitConverter.GetBytes(2.5f), 0, blob, 8, 4);
            blob[12] = 1 << 3;
            return blob;
        }

        [Fact]
        public void InputBitsAndAnalogValuesBecomePinStates()
        {
            var states = Parse(Blob(5));

            Assert.True(states.InputPins[0].IsActive);
            Assert.Equal(2.5, states.InputPins[1].AnalogValue);
        }

        [Fact]
        public void ABlobWhoseSizesDisagreeGivesNoState()
        {
            var states = Parse(Blob(4));

            Assert.False(states.InputPins[0].IsActive);
            Assert.Single(states.InputPins);
        }
    }
}
