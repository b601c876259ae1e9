/*
 * Holds the fixed values for Modbus serial settings: the slave address bounds, the accepted baud
 * rates and data bits, two-way string mappings for stop bits, parity and direction, and the XML
 * element and attribute names. Each reverse table is built from its forward table by swapping keys
 * and values. Static initializers run in textual order, so each reverse table must stay below its
 * source; otherwise ToDictionary receives null and type initialization fails. Forward values must
 * also stay unique, or the swap throws on a duplicate key.
 */
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using Ui.Modbus.Models;

namespace Ui.Modbus.Constants
{
    internal static class ModbusConstants
    {
        /// <summary>
        /// Slave address limits as plain numbers; whether they are inclusive is up to the code that
        /// checks against them.
        /// </summary>
        public const int SlaveAddrMinValue = 1;
        public const int SlaveAddrMaxValue = 32;

        /// <summary>
        /// A set gives fast membership checks for a requested rate, but its enumeration order is
        /// not guaranteed, so sort it before showing it as a list.
        /// </summary>
        public static readonly HashSet<int> Baudrates = new HashSet<int>
        {
            110, 300, 600, 1200, 2400, 4800, 9600, 14400, 19200, 38400, 56000, 57600, 115200, 128000, 256000
        };

        /// <summary>
        /// Only 8 data bits is accepted.
        /// </summary>
        public static readonly HashSet<int> DataBits = new HashSet<int>
        {
            8
        };

        /// <summary>
        /// The empty string maps to StopBits.None. Lookups use the default ordinal, case-sensitive
        /// string comparer.
        /// </summary>
        internal static readonly Dictionary<string, StopBits> StringToStopBitsMapping = new Dictionary<string, StopBits>
        {
            { "", StopBits.None },
            { "1", StopBits.One },
            { "2", StopBits.Two },
            { "1.5", StopBits.OnePointFive }
        };

        /// <summary>
        /// None has no entry, so indexing this table with StopBits.None throws
        /// KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<StopBits, string> StopBitsToDisplayStringMapping = new Dictionary<StopBits, string>
        {
            { StopBits.One, "1" },
            { StopBits.OnePointFive, "1.5" },
            { StopBits.Two, "2" }
            // no need for None
        };

        /// <summary>
        /// Built by swapping the forward table, so StopBits.None maps back to the empty string.
        /// </summary>
        internal static readonly Dictionary<StopBits, string> StopBitsToStringMapping =
            StringToStopBitsMapping.ToDictionary(kvp => kvp.Value, kvp => kvp.Key);

        /// <summary>
        /// Keys are case-sensitive: "odd" finds no entry, only "Odd" does.
        /// </summary>
        internal static readonly Dictionary<string, Parity> StringToParityMapping = new Dictionary<string, Parity>
        {
            { "Odd", Parity.Odd },
            { "Even", Parity.Even },
            { "None", Parity.None },
            { "Mark", Parity.Mark },
            { "Space", Parity.Space }
        };

        internal static readonly Dictionary<Parity, string> ParityToStringMapping =
            StringToParityMapping.ToDictionary(kvp => kvp.Value, kvp => kvp.Key);
        
        internal static readonly Dictionary<string, Direction> StringToDirectionMapping = new Dictionary<string, Direction>
        {
            { "Input", Direction.Input },
            { "Output", Direction.Output },
            { "InputOutput", Direction.InputOutput }
        };

        internal static readonly Dictionary<Direction, string> DirectionToStringMapping =
            StringToDirectionMapping.ToDictionary(kvp => kvp.Value, kvp => kvp.Key);

        /// <summary>
        /// Element names of the register XML; ModbusSettings reads registers as "r".
        /// </summary>
        internal static class Elements
        {
            public const string Register = "r";
        }

        /// <summary>
        /// Attribute names of the register XML; ModbusSettings reads the owning master as "master".
        /// </summary>
        internal static class Attributes
        {
            public const string Name = "name";
            public const string Master = "master";
            public const string SlaveAddress = "slave";
            public const string RegisterNumber = "number";
            public const string Direction = "direction";
            public const string ReadWrite = "readonly";
            public const string AutoPoll = "autopoll";
            public const string ReadFunctionCode = "function";
        }
    }

    /// <summary>
    /// Element and attribute names of the master XML; ModbusSettings reads masters as "m" elements
    /// named by "name".
    /// </summary>
    internal static class ModbusXmlTags
    {
        public const string Port = "m";
        public const string Name = "name";
        public const string Baudrate = "baudrate";
        public const string DataBits = "databits";
        public const string Parity = "parity";
        public const string StopBits = "stopbits";
    }
}
