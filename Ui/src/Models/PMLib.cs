/*
 * Serializable data types for a command packet: a header with length, command and modifiers, an
 * immutable control descriptor, and an action that combines both with a numeric value. Each class
 * has the Serializable attribute, so runtime serialization can handle a NumValAction whose Header
 * and ControlInfo are set.
 */
using System;
using System.Collections.Concurrent;
using Shared.Enumerations;
using Shared.Models;

namespace Ui.Models
{
    [Serializable]
    public class CMDHeader
    {
        /// <summary>
        /// The header has no checks, so PacketLength does not have to match any real payload size.
        /// </summary>
        uint _packetLength;
        PMCommand _command;
        CMDModifiers _cmdModifiers;

        public uint PacketLength
        {
            get { return _packetLength; }
            set { _packetLength = value; }
        }

        public PMCommand Command
        {
            get { return _command; }
            set { _command = value; }
        }

        public CMDModifiers Modifiers
        {
            get { return _cmdModifiers; }
            set { _cmdModifiers = value; }
        }

        /// <summary>
        /// If modifiers is left out, it defaults to CMDModifiers.None.
        /// </summary>
        public CMDHeader(uint packetLength, PMCommand command, CMDModifiers modifiers = CMDModifiers.None)
        {
            PacketLength = packetLength;
            Command = command;
            Modifiers = modifiers;
        }

        /// <summary>
        /// Leaves every field at its default: a zero length and zero-valued enums. Set the
        /// properties before use.
        /// </summary>
        public CMDHeader()
        {
        }
    }

    // Descriptor
    [Serializable]
    public class ControlId
    {        
        /// <summary>
        /// These fields are readonly with no setters, so a descriptor cannot change after
        /// construction.
        /// </summary>
        readonly ushort _indexNumber;
        readonly bool _unitConversionNecessary;
        readonly PMControlType _type;

        public ushort IndexNumber => _indexNumber;
        public bool UnitConversionNecessary => _unitConversionNecessary;
        public PMControlType Type => _type;

        public ControlId(ushort indexNumber, PMControlType type, bool unitConversionNecessary)
        {
            _indexNumber = indexNumber;
            _unitConversionNecessary = unitConversionNecessary;
            _type = type;
        }
    }

    [Serializable]
    public class NumValAction
    {
        CMDHeader _header;
        ControlId _controlInfo;
        double _value;

        public CMDHeader Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public ControlId ControlInfo
        {
            get { return _controlInfo; }
            set { _controlInfo = value; }
        }

        public double Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public NumValAction(CMDHeader header, ControlId controlInfo, double value)
        {
            Header = header;
            ControlInfo = controlInfo;
            Value = value;
        }

        /// <summary>
        /// Leaves Header and ControlInfo null and Value at 0 until the setters are called.
        /// </summary>
        public NumValAction()
        {
        }
    }
}
