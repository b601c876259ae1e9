/*
 * Holds a device's configuration as bindable properties: network address strings, timing and
 * frequency values, input and output pin maps, axes, motors, and MPG, spindle encoder, THC and
 * wire-drawing options. Each settable property goes through the observable base's Set, which
 * stores the value and raises change notification for binding. CanAddMotor depends on both the
 * motor count and MotorsMax, so it is re-announced whenever the motor collection changes and
 * whenever MotorsMax is set. The copy constructor, which DeepClone calls, copies every backing
 * field and clones each pin value, axis and motor into new collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Runtime.Versioning;

using System.Collections.Specialized;

using Shared;

using Common.Cloneable;

namespace Ui.XmlConfiguration.Models
{
    public partial class DeviceSettings : GalaSoft.MvvmLight.ObservableObject , IDeepCloneable<DeviceSettings>

    {
        /// <summary>
        /// Default limit of 24 motors, which CanAddMotor compares the motor count against.
        /// </summary>
        int motorsMax = 24;

        public bool CanAddMotor
        {
            // Example: with the default limit, 23 motors gives true; after one more is added the
            // count is 24 and this becomes false.
            get { return Motors.Count < MotorsMax; }
        }

        public Dictionary<string, SignalDescriptor> OutputPins
        {
            get { return outputPins; }
            set { Set(() => OutputPins, ref outputPins, value); }
        }

        public Dictionary<string, SignalDescriptor> InputPins
        {
            get { return inputPins; }
            set { Set(() => InputPins, ref inputPins, value); }
        }

        public double StepsMaxFrequency
        {
            get { return stepsMaxFrequency; }
            set { Set(() => StepsMaxFrequency, ref stepsMaxFrequency, value); }
        }

        public double ChargePumpFreqHz
        {
            get { return chargePumpFreqHz; }
            set { Set(() => ChargePumpFreqHz, ref chargePumpFreqHz, value); }
        }

        public string CurDeviceGate
        {
            get { return curDeviceGate; }
            set { Set(() => CurDeviceGate, ref curDeviceGate, value); }
        }

        public string CurDeviceMask
        {
            get { return curDeviceMask; }
            set { Set(() => CurDeviceMask, ref curDeviceMask, value); }
        }

        public string CurDeviceIp
        {
            get { return curDeviceIp; }
            set { Set(() => CurDeviceIp, ref curDeviceIp, value); }
        }

        public double TimeSlice
        {
            get { return timeSlice; }
            set { Set(() => TimeSlice, ref timeSlice, value); }
        }

        /// <summary>
        /// Axes has no setter and is a plain List, so adding or removing axes raises no change
        /// notification.
        /// </summary>
        public List<ConfigAxis> Axes
        {
            get { return axes; }
        }

        public ObservableCollection<ConfigMotor> Motors
        {
            get { return motors; }
        }

        public int MotorsMax
        {
            get { return motorsMax; }
            set
            {
                Set(() => MotorsMax, ref motorsMax, value);
                // CanAddMotor is computed rather than stored, so it must be re-announced here, or
                // bound views would keep the old answer after the limit changes.
                RaisePropertyChanged(() => CanAddMotor);
            }
        }

        /// <summary>
        /// True when any motor is flagged IsRollgangMotor and false when there are no motors.
        /// </summary>
        public bool HasRollgangMotors
        {
            get
            {
                if (Motors != null)
                    return Motors.Any(m => m.IsRollgangMotor);

                return false;
            }
        }

        /// <summary>
        /// The constructors write these fields directly, and the public setters write them through
        /// Set.
        /// </summary>
        double timeSlice = 0;

        string curDeviceIp = "";
        string curDeviceMask = "";
        string curDeviceGate = "";

        double stepsMaxFrequency = 0.0;
        double chargePumpFreqHz = 0.0;

        /// <summary>
        /// Both pin maps are created empty by the constructors.
        /// </summary>
        Dictionary<string, SignalDescriptor> inputPins = null;
        Dictionary<string, SignalDescriptor> outputPins = null;

        /// <summary>
        /// Readonly: each constructor creates these collections once, so callers change their
        /// contents rather than replacing them.
        /// </summary>
        readonly List<ConfigAxis> axes;
        readonly ObservableCollection<ConfigMotor> motors;

        bool useMpg = false;
        public bool UseMpg
        {
            get { return useMpg; }
            set { Set(() => UseMpg, ref useMpg, value); }
        }

        /// <summary>
        /// ushort.MinValue is 0, so both encoder pulse counts start at zero until they are set.
        /// </summary>
        ushort mpgEncoderPpr = ushort.MinValue;
        public ushort MpgEncoderPpr
        {
            get { return mpgEncoderPpr; }
            set { Set(() => MpgEncoderPpr, ref mpgEncoderPpr, value); }
        }

        bool mpgSupported = false;
        public bool MpgSupported
        {
            get { return mpgSupported; }
            set { Set(() => MpgSupported, ref mpgSupported, value); }
        }

        ushort spindleEncoderPpr = ushort.MinValue;
        public ushort SpindleEncoderPpr
        {
            get { return spindleEncoderPpr; }
            set { Set(() => SpindleEncoderPpr, ref spindleEncoderPpr, value); }
        }

        bool spindleEncoderSupported = false;
        public bool SpindleEncoderSupported
        {
            get { return spindleEncoderSupported; }
            set { Set(() => SpindleEncoderSupported, ref spindleEncoderSupported, value); }
        }

        bool useThcAcc = false;
        public bool UseThcAcc
        {
            get { return useThcAcc; }
            set { Set(() => UseThcAcc, ref useThcAcc, value); }
        }

        double thcRegAcc = 0.05;
        public double ThcRegAcc
        {
            get { return thcRegAcc; }
            set { Set(() => ThcRegAcc, ref thcRegAcc, value); }
        }


        bool wireDrawingModeOn = false;
        public bool WireDrawingModeOn
        {
            get { return wireDrawingModeOn; }
            set { Set(() => WireDrawingModeOn, ref wireDrawingModeOn, value); }
        }

        public DeviceSettings()
        {
            inputPins = new Dictionary<string, SignalDescriptor>();
            outputPins = new Dictionary<string, SignalDescriptor>();
            axes = new List<ConfigAxis>();
            motors = new ObservableCollection<ConfigMotor>();
            // Hooking this handler makes Add, Remove and Clear on Motors refresh CanAddMotor.
            motors.CollectionChanged += OnMotorsCollectionChanged;
        }

        /// <summary>
        /// A deep copy of other device settings.
        /// </summary>
        public DeviceSettings(DeviceSettings other)
        {
            // Fields are assigned directly rather than through the properties, so no change
            // notifications fire while the copy is built.
            motorsMax = other.motorsMax;
            timeSlice = other.timeSlice;
            curDeviceIp = other.curDeviceIp;
            curDeviceMask = other.curDeviceMask;
            curDeviceGate = other.curDeviceGate;
            stepsMaxFrequency = other.stepsMaxFrequency;
            chargePumpFreqHz = other.chargePumpFreqHz;
            // Null-conditional operators keep a null map null in the copy and keep a null pin
            // value null; the string keys are reused as they are.
            inputPins = other.inputPins?.ToDictionary(pin => pin.Key, pin => pin.Value?.DeepClone());
            outputPins = other.outputPins?.ToDictionary(pin => pin.Key, pin => pin.Value?.DeepClone());
            // Each element is cloned through DeepClone into a new list, so a null axis or motor in
            // the source would throw here.
            axes = other.axes.Select(axis => axis.DeepClone()).ToList();
            motors = new ObservableCollection<ConfigMotor>(other.motors.Select(motor => motor.DeepClone()));
            // The copy needs its own subscription because the handler is bound to the new
            // instance; without it CanAddMotor would not refresh on the clone.
            motors.CollectionChanged += OnMotorsCollectionChanged;
            useMpg = other.useMpg;
            mpgEncoderPpr = other.mpgEncoderPpr;
            mpgSupported = other.mpgSupported;
            spindleEncoderPpr = other.spindleEncoderPpr;
            spindleEncoderSupported = other.spindleEncoderSupported;
            useThcAcc = other.useThcAcc;
            thcRegAcc = other.thcRegAcc;
            wireDrawingModeOn = other.wireDrawingModeOn;
        }

        /// <summary>
        /// Implements IDeepCloneable by passing this instance to the copy constructor.
        /// </summary>
        public DeviceSettings DeepClone() => new DeviceSettings(this);

        void OnMotorsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Runs for every kind of collection change, including ones that leave the count
            // unchanged, so listeners simply re-read the current value.
            RaisePropertyChanged(() => CanAddMotor);
        }
    }
}
