using System.IO.Ports;
using System.Linq;
using Common.Configurations;
using Ui.Modbus.Models;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The Modbus configuration the client sends to the controller (ModbusConfig id) and reads
    /// back from it, and the status lists the controller reports.
    /// </summary>
    public class ModbusConfigTests
    {
        private static ModbusConfig MakeConfig()
        {
            var master = new ModbusMaster("COM3") { Baudrate = 9600, DataBits = 8, Parity = Parity.Even, StopBits = StopBits.Two };
            var config = new ModbusConfig();
            config.Settings.IsEnabled = true;
            config.Settings.Masters.Add(master);
            config.Settings.Registers.Add(new ModbusRegister("Pressure")
            {
                Master = master,
                SlaveAddr = 2,
                Number = 40,
                Direction = Direction.Output,
                ReadFunctionCode = ReadFunctionCode.ReadInputRegisters
            });
            return config;
        }

        [Fact]
        public void ConfigReadsBackAsWritten()
        {
            string xml = SerializationOperations<ModbusConfig>.SerializeToXMLString(MakeConfig());

            ModbusSettings settings = SerializationOperations<ModbusConfig>.DeserializeFromXMLString(xml).Settings;

            Assert.True(settings.IsEnabled);
            ModbusMaster master = Assert.Single(settings.Masters);
            Assert.Equal(new object[] { "COM3", 9600, 8, Parity.Even, StopBits.Two },
                         new object[] { master.Port.Name, master.Baudrate, master.DataBits, master.Parity, master.StopBits });
            ModbusRegister register = Assert.Single(settings.Registers);
            Assert.Equal("Pressure", register.Name);
            Assert.Same(master, register.Master);
            Assert.Equal(new object[] { 2, 40, Direction.Output, ReadFunctionCode.ReadInputRegisters },
                         new object[] { register.SlaveAddr, register.Number, register.Direction, register.ReadFunctionCode });
        }

        [Fact]
        public void CopyKeepsItsRegistersOnItsOwnMasters()
        {
            ModbusConfig original = MakeConfig();

            ModbusConfig copy = original.DeepClone();

            Assert.Same(copy.Settings.Masters.Single(), copy.Settings.Registers.Single().Master);
            Assert.NotSame(original.Settings.Masters.Single(), copy.Settings.Masters.Single());
        }

        [Fact]
        public void StatusesNameTheirMasterByPort()
        {
            var statuses = SerializationOperations<ModbusMasterStatusConfig>.DeserializeFromXMLString(
                "<masters_status><master name=\"COM3\" active=\"true\" error_message=\"\" /><master name=\"COM4\" active=\"false\" /></masters_status>");

            Assert.Equal(new[] { "COM3:True", "COM4:False" },
                         statuses.Statuses.Select(s => s.Master.Port.Name + ":" + s.IsActive));
            Assert.Equal(new ModbusMaster("COM3"), statuses.Statuses[0].Master);
        }
    }
}
