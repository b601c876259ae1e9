/*
 * Builds a ServerConfig for this application out of another CNC program's XML profile. The caller
 * first passes a file path to SelectTargetConfigurationFile, which loads the XML, re-serializes it
 * into a cached string and sets ConfigurationIsCorrect. Import then deserializes that string and
 * rebuilds motors, axes, input and output pins and spindle settings on a ServerConfig started from
 * DeepClone of the view model's local server settings; GetConfiguration returns that result. The
 * profile's axis slave settings decide two things: which axis each of the last three motors
 * drives, and which of the A, B and C axes are left out. Port and pin pairs are turned into flat
 * pin numbers by GetPinNumber, and Export writes nothing and always returns false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using Common.Configurations;
using GalaSoft.MvvmLight.Ioc;
using Shared.Core;
using Ui.Core;
using Ui.Helpers;
using Ui.IO;
using Ui.IO.Models;
using Ui.Models;
using Ui.ViewModels;
using Ui.XmlConfiguration.Enums;
using Ui.XmlConfiguration.Models;
using Logger = Shared.Core.Logger;

namespace Ui.HPTM
{
    partial class Mach3ConfigManager : Abstract.IConfigManager
    {
        #region Properties

        /// <summary>
        /// Resolved from the IoC container in the constructor; its ServerSettingsLocalCopy is the
        /// starting point for every import.
        /// </summary>
        private readonly ConfigurationDataViewModel _configurationDataViewModel;
        /// <summary>
        /// Supplies the peripheral descriptors (MotorPeriphs and Periphs) that each imported signal
        /// is attached to.
        /// </summary>
        private readonly PmControls _pmControls;
        /// <summary>
        /// Result of the last Import; null until UpdateExportedInformation has run, and replaced at
        /// the start of each run even if that run then fails.
        /// </summary>
        private ServerConfig _exportedConfiguration;
        /// <summary>
        /// Re-serialized XML of the selected profile, set by TryReadMach3ConfigFile and read by
        /// GetMachConfiguration; null when no file has been read successfully.
        /// </summary>
        private string _importedXMLConfigurationString;

        /// <summary>
        /// Returns a fixed key string and not a display text; whatever shows it must resolve it.
        /// </summary>
        public string Name => "Manager_Name_CNC";

        private string _cncSoftwarePath;

        /// <summary>
        /// Set once in the constructor and null when UtilityMethods reports that the other program
        /// is not installed.
        /// </summary>
        public string CNCSoftwarePath
        {
            get { return _cncSoftwarePath; }
            private set { _cncSoftwarePath = value; }
        }

        private bool _configurationIsCorrect;

        /// <summary>
        /// True only after the last SelectTargetConfigurationFile call read a file that has a
        /// Preferences element; every call resets it to false first.
        /// </summary>
        public bool ConfigurationIsCorrect
        {
            get { return _configurationIsCorrect; }
            private set { _configurationIsCorrect = value; }
        }

        /// <summary>
        /// Exposes the field itself, not a copy, so callers see whatever the last Import built, or
        /// null before any Import.
        /// </summary>
        public ServerConfig GetConfiguration => _exportedConfiguration;

        #endregion

        #region CTor

        /// <summary>
        /// Both dependencies come from SimpleIoc.Default, so ConfigurationDataViewModel and
        /// PmControls must be registered before this manager is created.
        /// </summary>
        public Mach3ConfigManager()
        {
            _configurationDataViewModel = SimpleIoc.Default.GetInstance<ConfigurationDataViewModel>();
            _pmControls = SimpleIoc.Default.GetInstance<PmControls>();

            // Asks for the directory only when the installation check succeeds, so the path lookup
            // never runs on a machine without the program.
            CNCSoftwarePath = UtilityMethods.IsMach3FoundInSystem() ? UtilityMethods.GetMach3DirectiryPath() : null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Validates and caches the profile at the given path; it must be called before Import,
        /// because Import only works from the string cached here. Failures are logged and never
        /// thrown.
        /// </summary>
        public void SelectTargetConfigurationFile(string xmlConfigurationPath)
        {
            try
            {
                // Reset before any check, so an empty path or an unreadable file never leaves the
                // result of an earlier successful selection in place.
                ConfigurationIsCorrect = false;

                // An empty or whitespace path is logged as a warning and returns with
                // ConfigurationIsCorrect still false and the cached XML left as it was.
                if (string.IsNullOrWhiteSpace(xmlConfigurationPath))
                {
                    Logger.LogMessage("Mach_XML_Config_Path_Empty", Logger.Level.Warn);
                    return;
                }

                // TryReadMach3ConfigFile also fills or clears _importedXMLConfigurationString, so
                // this one call updates both the flag and the cached content.
                if (TryReadMach3ConfigFile(xmlConfigurationPath))
                {
                    ConfigurationIsCorrect = true;
                }
                else
                {
                    Logger.LogMessage("Mach_Cant_Read_XML_Config_File", Logger.Level.Warn);
                }
            }
            catch (Exception e)
            {
                Logger.Log(e, Logger.Level.Error);
            }
        }

        /// <summary>
        /// Runs the conversion and reports success as a bool; exceptions that reach this level are
        /// logged and turned into false instead of propagating.
        /// </summary>
        public bool Import()
        {
            // Starts as true but is always overwritten, either by the conversion's result or by
            // false in the catch.
            var result = true;

            try
            {
                result = UpdateExportedInformation();
            }
            catch (Exception ex)
            {
                result = false;
                Logger.Log(ex, Logger.Level.Error);
            }

            return result;
        }

        /// <summary>
        /// This manager only reads the other program's profile; it writes none, so an export through
        /// it reports failure.
        /// </summary>
        public bool Export(ServerConfig exportedConfiguration, string path)
        {
            return false;
        }

        /// <summary>
        /// Fills _exportedConfiguration in a fixed order: motors, axes, input pins, output pins,
        /// spindle. It returns false only when the cached XML yields no Preferences or when a step
        /// throws past its own handler. Each helper catches and logs its own errors, so a helper
        /// that stops partway leaves a partly filled collection and this method still returns true.
        /// </summary>
        private bool UpdateExportedInformation()
        {
            // Starting from the view model's settings keeps every section this import does not
            // touch; without local settings a default ServerConfig is used instead.
            _exportedConfiguration = _configurationDataViewModel.ServerSettingsLocalCopy != null ? _configurationDataViewModel.ServerSettingsLocalCopy.DeepClone() : new ServerConfig();

            try
            {
                // Deserializes the cached string on every call, so importing twice after one
                // selection yields two fresh objects built from the same file.
                var machInformation = GetMachConfiguration();

                // The null-conditional also covers a null result when nothing was selected, so
                // both cases end in the same warning and a false return.
                if (machInformation?.Preferences != null)
                {
                    // The motor list on the configuration is cleared and refilled in place, not
                    // replaced, so references to that collection stay valid.
                    ExtractMotorInformationConfigurationFromMach(machInformation, _exportedConfiguration.Device.Motors);
                }
                else
                {
                    Logger.LogMessage("Mach_Preferences_Values_Not_Detected", Logger.Level.Warn);
                    return false;
                }

                // Axes also use the slave settings, so they must stay consistent with the motor
                // mapping built just before: a slaved slot becomes a second motor on X, Y or Z and
                // loses its own axis entry.
                ExtractAxesInformationConfigurationFromMach(machInformation, _exportedConfiguration.Device.Axes);
                // Input and output pin maps are replaced with new dictionaries, unlike motors and
                // axes, which are refilled in place.
                _exportedConfiguration.Device.InputPins = CreateInputPinsConfigurationFromMach(machInformation);

                _exportedConfiguration.Device.OutputPins = CreateOutputPinsConfigurationFromMach(machInformation);

                // A new SpindleSettings object replaces any spindle settings that came from the
                // cloned local copy.
                _exportedConfiguration.Spindle = CreateSpindleSettings(machInformation);
            }
            catch (Exception ex)
            {
                // Logged with a message key; the partially updated _exportedConfiguration stays in
                // the field and is what GetConfiguration returns afterwards.
                Logger.Log(ex, Logger.Level.Error, "Unable_Get_Mach3_Config_Warning");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null when nothing has been cached, which UpdateExportedInformation treats the
        /// same way as a profile without Preferences.
        /// </summary>
        private Models.Mach3XMLConfiguration GetMachConfiguration()
        {
            if (!string.IsNullOrWhiteSpace(_importedXMLConfigurationString))
            {
                // The string was produced by re-saving an XDocument in TryReadMach3ConfigFile, so
                // it already passed one parse before reaching this deserializer.
                return SerializationOperations<Models.Mach3XMLConfiguration>.DeserializeFromXMLString(_importedXMLConfigurationString);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Rebuilds the motor list from up to six motor slots plus an optional spindle motor. Slots
        /// 0 to 2 always drive axes 0 to 2. Slots 3 to 5 drive axis 3, 4 or 5 unless an X, Y or Z
        /// slave setting redirects them to that primary axis. Any exception is logged and leaves
        /// the motors added before it.
        /// </summary>
        private void ExtractMotorInformationConfigurationFromMach(Models.Mach3XMLConfiguration machinformation, ICollection<ConfigMotor> motorList)
        {
            // Cleared before the try, so even when reading the preferences fails the list ends up
            // empty or partly filled, never holding motors from a previous import.
            motorList.Clear();

            // Defaults: motor slots 3, 4 and 5 drive axes 3, 4 and 5. The names are used as they
            // stand: xMotorPlace is the axis for slot 3, yMotorPlace for slot 4 and zMotorPlace
            // for slot 5.
            var xMotorPlace = 3;
            var yMotorPlace = 4;
            var zMotorPlace = 5;

            try
            {
                // A value of 3 leaves the defaults, and so does any value that no case matches.
                // Values 0, 1 and 2 pick slot 3, 4 or 5 and send that slot to axis 0. Example:
                // AxisXSlavedAxis = 1 sets yMotorPlace = 0, so motor slot 4 drives axis 0 as a
                // second X motor.
                if (machinformation.Preferences.AxisXSlavedAxis != 3)
                {
                    switch (machinformation.Preferences.AxisXSlavedAxis)
                    {
                        case 0:
                            xMotorPlace = 0;
                            break;
                        case 1:
                            yMotorPlace = 0;
                            break;
                        case 2:
                            zMotorPlace = 0;
                            break;
                    }
                }

                // Same scheme for axis 1. The checks run X, then Y, then Z, so when two primaries
                // name the same slot the later one wins; X = 0 and Y = 0 leave xMotorPlace at 1.
                if (machinformation.Preferences.AxisYSlavedAxis != 3)
                {
                    switch (machinformation.Preferences.AxisYSlavedAxis)
                    {
                        case 0:
                            xMotorPlace = 1;
                            break;
                        case 1:
                            yMotorPlace = 1;
                            break;
                        case 2:
                            zMotorPlace = 1;
                            break;
                    }
                }

                // Same scheme for axis 2. The three switches here must match the three in
                // ExtractAxesInformationConfigurationFromMach, or a motor could be sent to an axis
                // that was dropped or kept wrongly.
                if (machinformation.Preferences.AxisZSlavedAxis != 3)
                {
                    switch (machinformation.Preferences.AxisZSlavedAxis)
                    {
                        case 0:
                            xMotorPlace = 2;
                            break;
                        case 1:
                            yMotorPlace = 2;
                            break;
                        case 2:
                            zMotorPlace = 2;
                            break;
                    }
                }

                // FindResource throws when the key is missing from the application resources; the
                // catch below logs that before any motor has been added.
                string motorNamePrefix = (string)Application.Current.FindResource("ViewModel_Add_Motors_Name_Prefix");

                // Convert.ToBoolean on an integer is true for any non-zero value, so any non-zero
                // enable flag counts, not only 1.
                if (Convert.ToBoolean(machinformation.Preferences.Motor0IsEnabled))
                {
                    // Step and direction pins are gated on the motor's own enable flag, while
                    // enable, home and limit pins use their own flags; a disabled feature gets pin
                    // -1 from GetPinNumber. Each signal's peripheral is looked up by key in
                    // MotorPeriphs.
                    motorList.Add(new ConfigMotor((machinformation.Preferences.Motor0ID))
                    {
                        MotorName = motorNamePrefix + machinformation.Preferences.Motor0ID,
                        MappedToAxis = 0, /* X */
                        StepSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor0StepPort, machinformation.Preferences.Motor0StepPin, machinformation.Preferences.Motor0IsEnabled), Convert.ToBoolean(machinformation.Preferences.Motor0StepNeg), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Step")),
                        DirSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor0DirPort, machinformation.Preferences.Motor0DirPin, machinformation.Preferences.Motor0IsEnabled), Convert.ToBoolean(machinformation.Preferences.Motor0DirNeg), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Dir")),
                        EnableSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor0EnablePort, machinformation.Preferences.Motor0EnablePin, machinformation.Preferences.Motor0EnableEnabled), Convert.ToBoolean(machinformation.Preferences.Motor0EnableInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Enable")),
                        HomeSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor0HomePort, machinformation.Preferences.Motor0HomePin, machinformation.Preferences.Motor0HomeEnabled), Convert.ToBoolean(machinformation.Preferences.Motor0HomeInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Home")),
                        LimitHighSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor0HighPort, machinformation.Preferences.Motor0HighPin, machinformation.Preferences.Motor0HighEnabled), Convert.ToBoolean(machinformation.Preferences.Motor0HighInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_High")),
                        LimitLowSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor0LowPort, machinformation.Preferences.Motor0LowPin, machinformation.Preferences.Motor0LowEnabled), Convert.ToBoolean(machinformation.Preferences.Motor0LowInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Low"))
                    });
                }

                // Slot 1 is fixed to axis 1 and built the same way as slot 0.
                if (Convert.ToBoolean(machinformation.Preferences.Motor1IsEnabled))
                {
                    motorList.Add(new ConfigMotor(machinformation.Preferences.Motor1ID)
                    {
                        MotorName = motorNamePrefix + machinformation.Preferences.Motor1ID,
                        MappedToAxis = 1, /* Y */
                        StepSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor1StepPort, machinformation.Preferences.Motor1StepPin, machinformation.Preferences.Motor1IsEnabled), Convert.ToBoolean(machinformation.Preferences.Motor1StepNeg), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Step")),
                        DirSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor1DirPort, machinformation.Preferences.Motor1DirPin, machinformation.Preferences.Motor1IsEnabled), Convert.ToBoolean(machinformation.Preferences.Motor1DirNeg), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Dir")),
                        EnableSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor1EnablePort, machinformation.Preferences.Motor1EnablePin, machinformation.Preferences.Motor1EnableEnabled), Convert.ToBoolean(machinformation.Preferences.Motor1EnableInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Enable")),
                        HomeSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor1HomePort, machinformation.Preferences.Motor1HomePin, machinformation.Preferences.Motor1HomeEnabled), Convert.ToBoolean(machinformation.Preferences.Motor1HomeInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Home")),
                        LimitHighSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor1HighPort, machinformation.Preferences.Motor1HighPin, machinformation.Preferences.Motor1HighEnabled), Convert.ToBoolean(machinformation.Preferences.Motor1HighInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_High")),
                        LimitLowSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor1LowPort, machinformation.Preferences.Motor1LowPin, machinformation.Preferences.Motor1LowEnabled), Convert.ToBoolean(machinformation.Preferences.Motor1LowInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Low"))
                    });
                }

                // Slot 2 is fixed to axis 2 and built the same way as slot 0.
                if (Convert.ToBoolean(machinformation.Preferences.Motor2IsEnabled))
                {
                    motorList.Add(new ConfigMotor(machinformation.Preferences.Motor2ID)
                    {
                        MotorName = motorNamePrefix + machinformation.Preferences.Motor2ID,
                        MappedToAxis = 2, /* Z */
                        StepSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor2StepPort, machinformation.Preferences.Motor2StepPin, machinformation.Preferences.Motor2IsEnabled), Convert.ToBoolean(machinformation.Preferences.Motor2StepNeg), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Step")),
                        DirSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor2DirPort, machinformation.Preferences.Motor2DirPin, machinformation.Preferences.Motor2IsEnabled), Convert.ToBoolean(machinformation.Preferences.Motor2DirNeg), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Dir")),
                        EnableSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor2EnablePort, machinformation.Preferences.Motor2EnablePin, machinformation.Preferences.Motor2EnableEnabled), Convert.ToBoolean(machinformation.Preferences.Motor2EnableInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Enable")),
                        HomeSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor2HomePort, machinformation.Preferences.Motor2HomePin, machinformation.Preferences.Motor2HomeEnabled), Convert.ToBoolean(machinformation.Preferences.Motor2HomeInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Home")),
                        LimitHighSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor2HighPort, machinformation.Preferences.Motor2HighPin, machinformation.Preferences.Motor2HighEnabled), Convert.ToBoolean(machinformation.Preferences.Motor2HighInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_High")),
                        LimitLowSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor2LowPort, machinformation.Preferences.Motor2LowPin, machinformation.Preferences.Motor2LowEnabled), Convert.ToBoolean(machinformation.Preferences.Motor2LowInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Low"))
                    });
                }

                // Slot 3 takes its axis from xMotorPlace: 3 by default, or 0, 1 or 2 when a
                // primary axis slaves to slot 3.
                if (Convert.ToBoolean(machinformation.Preferences.Motor3IsEnabled))
                {
                    motorList.Add(new ConfigMotor(machinformation.Preferences.Motor3ID)
                    {
                        MotorName = motorNamePrefix + machinformation.Preferences.Motor3ID,
                        MappedToAxis = xMotorPlace,
                        StepSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor3StepPort, machinformation.Preferences.Motor3StepPin, machinformation.Preferences.Motor3IsEnabled), Convert.ToBoolean(machinformation.Preferences.Motor3StepNeg), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Step")),
                        DirSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor3DirPort, machinformation.Preferences.Motor3DirPin, machinformation.Preferences.Motor3IsEnabled), Convert.ToBoolean(machinformation.Preferences.Motor3DirNeg), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Dir")),
                        EnableSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor3EnablePort, machinformation.Preferences.Motor3EnablePin, machinformation.Preferences.Motor3EnableEnabled), Convert.ToBoolean(machinformation.Preferences.Motor3EnableInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Enable")),
                        HomeSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor3HomePort, machinformation.Preferences.Motor3HomePin, machinformation.Preferences.Motor3HomeEnabled), Convert.ToBoolean(machinformation.Preferences.Motor3HomeInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Home")),
                        LimitHighSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor3HighPort, machinformation.Preferences.Motor3HighPin, machinformation.Preferences.Motor3HighEnabled), Convert.ToBoolean(machinformation.Preferences.Motor3HighInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_High")),
                        LimitLowSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor3LowPort, machinformation.Preferences.Motor3LowPin, machinformation.Preferences.Motor3LowEnabled), Convert.ToBoolean(machinformation.Preferences.Motor3LowInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Low"))
                    });
                }

                // Slot 4 takes its axis from yMotorPlace, which defaults to 4.
                if (Convert.ToBoolean(machinformation.Preferences.Motor4IsEnabled))
                {
                    motorList.Add(new ConfigMotor(machinformation.Preferences.Motor4ID)
                    {
                        MotorName = motorNamePrefix + machinformation.Preferences.Motor4ID,
                        MappedToAxis = yMotorPlace,
                        StepSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor4StepPort, machinformation.Preferences.Motor4StepPin, machinformation.Preferences.Motor4IsEnabled), Convert.ToBoolean(machinformation.Preferences.Motor4StepNeg), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Step")),
                        DirSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor4DirPort, machinformation.Preferences.Motor4DirPin, machinformation.Preferences.Motor4IsEnabled), Convert.ToBoolean(machinformation.Preferences.Motor4DirNeg), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Dir")),
                        EnableSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor4EnablePort, machinformation.Preferences.Motor4EnablePin, machinformation.Preferences.Motor4EnableEnabled), Convert.ToBoolean(machinformation.Preferences.Motor4EnableInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Enable")),
                        HomeSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor4HomePort, machinformation.Preferences.Motor4HomePin, machinformation.Preferences.Motor4HomeEnabled), Convert.ToBoolean(machinformation.Preferences.Motor4HomeInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Home")),
                        LimitHighSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor4HighPort, machinformation.Preferences.Motor4HighPin, machinformation.Preferences.Motor4HighEnabled), Convert.ToBoolean(machinformation.Preferences.Motor4HighInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_High")),
                        LimitLowSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor4LowPort, machinformation.Preferences.Motor4LowPin, machinformation.Preferences.Motor4LowEnabled), Convert.ToBoolean(machinformation.Preferences.Motor4LowInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Low"))
                    });
                }

                // Slot 5 takes its axis from zMotorPlace, which defaults to 5.
                if (Convert.ToBoolean(machinformation.Preferences.Motor5IsEnabled))
                {
                    motorList.Add(new ConfigMotor(machinformation.Preferences.Motor5ID)
                    {
                        MotorName = motorNamePrefix + machinformation.Preferences.Motor5ID,
                        MappedToAxis = zMotorPlace,
                        StepSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor5StepPort, machinformation.Preferences.Motor5StepPin, machinformation.Preferences.Motor5IsEnabled), Convert.ToBoolean(machinformation.Preferences.Motor5StepNeg), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Step")),
                        DirSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor5DirPort, machinformation.Preferences.Motor5DirPin, machinformation.Preferences.Motor5IsEnabled), Convert.ToBoolean(machinformation.Preferences.Motor5DirNeg), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Dir")),
                        EnableSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor5EnablePort, machinformation.Preferences.Motor5EnablePin, machinformation.Preferences.Motor5EnableEnabled), Convert.ToBoolean(machinformation.Preferences.Motor5EnableInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Enable")),
                        HomeSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor5HomePort, machinformation.Preferences.Motor5HomePin, machinformation.Preferences.Motor5HomeEnabled), Convert.ToBoolean(machinformation.Preferences.Motor5HomeInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Home")),
                        LimitHighSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor5HighPort, machinformation.Preferences.Motor5HighPin, machinformation.Preferences.Motor5HighEnabled), Convert.ToBoolean(machinformation.Preferences.Motor5HighInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_High")),
                        LimitLowSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.Motor5LowPort, machinformation.Preferences.Motor5LowPin, machinformation.Preferences.Motor5LowEnabled), Convert.ToBoolean(machinformation.Preferences.Motor5LowInverted), _pmControls.PeriphConfig.MotorPeriphs.FindPeriph("Mach_Axis_Low"))
                    });
                }

                // A spindle motor is added only for step/direction spindles, meaning spindle
                // active and PWM off. The same condition in
                // ExtractAxesInformationConfigurationFromMach adds the matching axis 9, so the two
                // tests must change together.
                if (Convert.ToBoolean(machinformation.Preferences.SpindleMotorActive) && !Convert.ToBoolean(machinformation.Preferences.IsPWMControl))
                {
                    // The id is one past the largest id already in the list; with motor ids 0, 1
                    // and 2 the spindle gets 3. Only step and direction signals are set, and their
                    // peripherals are created here instead of being looked up in MotorPeriphs.
                    motorList.Add(new ConfigMotor(motorList.Max(m => m.MotorId) + 1)
                    {
                        MotorName = Application.Current.FindResource("ViewModel_Add_Motors_Name_Spindle") as string,
                        MappedToAxis = 9, // Spindle
                        DirSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.SpindleDirPort, machinformation.Preferences.SpindleDirPin), Convert.ToBoolean(machinformation.Preferences.SpindleDirNeg), new MotorPeriph("Mach_Axis_Dir")),
                        StepSignal = new SignalDescriptor(GetPinNumber(machinformation.Preferences.SpindleStepPort, machinformation.Preferences.SpindleStepPin), Convert.ToBoolean(machinformation.Preferences.SpindleStepNeg), new MotorPeriph("Mach_Axis_Step"))
                    });
                }
            }
            catch (Exception ex)
            {
                // Logged only; the caller cannot tell from the return value that motors are
                // missing.
                Logger.Log(ex, Logger.Level.Error);
            }
        }

        /// <summary>
        /// Rebuilds the axis list: X, Y and Z always, then A, B and C only when no primary axis
        /// slaves to them, plus axis 9 for a step/direction spindle. Each axis reads its enabled
        /// state from the motor slot with the same position. Exceptions are logged, and the axes
        /// added so far are kept.
        /// </summary>
        private static void ExtractAxesInformationConfigurationFromMach(Models.Mach3XMLConfiguration machInformation, ICollection<ConfigAxis> axesList)
        {
            // Cleared outside the try for the same reason as the motor list: a failed import never
            // leaves axes from a previous run.
            axesList.Clear();

            try
            {
                // Home speeds are derived from a percentage of the axis velocity: 20 percent of
                // 1000 gives 200 forward and a tenth of that, 20, backward. The 100d and 10d
                // literals force floating-point division.
                axesList.Add(new ConfigAxis(machInformation.Preferences.AxisXID)
                {
                    IsEnabled = Convert.ToBoolean(machInformation.Preferences.Motor0IsEnabled),
                    Acceleration = machInformation.Preferences.AxisXAccel,
                    Velocity = machInformation.Preferences.AxisXVelMmMin,
                    StepsPerUnit = machInformation.Preferences.AxisXSteps,
                    HomePosition = machInformation.Preferences.AxisXHomeOffset,
                    HomeVelocityForward = machInformation.Preferences.AxisXHomeSpeedPercent * machInformation.Preferences.AxisXVelMmMin / 100d,
                    HomeVelocityBackward = machInformation.Preferences.AxisXHomeSpeedPercent * machInformation.Preferences.AxisXVelMmMin / 100d / 10d,
                    SoftLimitHigh = machInformation.Preferences.AxisXLimitHigh,
                    SoftLimitLow = machInformation.Preferences.AxisXLimitLow,
                    IsNegative = Convert.ToBoolean(machInformation.Preferences.AxisXHomeNeg),
                });

                axesList.Add(new ConfigAxis(machInformation.Preferences.AxisYID)
                {
                    IsEnabled = Convert.ToBoolean(machInformation.Preferences.Motor1IsEnabled),
                    Acceleration = machInformation.Preferences.AxisYAccel,
                    Velocity = machInformation.Preferences.AxisYVelMmMin,
                    StepsPerUnit = machInformation.Preferences.AxisYSteps,
                    HomePosition = machInformation.Preferences.AxisYHomeOffset,
                    HomeVelocityForward = machInformation.Preferences.AxisYHomeSpeedPercent * machInformation.Preferences.AxisYVelMmMin / 100d,
                    HomeVelocityBackward = machInformation.Preferences.AxisYHomeSpeedPercent * machInformation.Preferences.AxisYVelMmMin / 100d / 10d,
                    SoftLimitHigh = machInformation.Preferences.AxisYLimitHigh,
                    SoftLimitLow = machInformation.Preferences.AxisYLimitLow,
                    IsNegative = Convert.ToBoolean(machInformation.Preferences.AxisYHomeNeg),
                });

                axesList.Add(new ConfigAxis(machInformation.Preferences.AxisZID)
                {
                    IsEnabled = Convert.ToBoolean(machInformation.Preferences.Motor2IsEnabled),
                    Acceleration = machInformation.Preferences.AxisZAccel,
                    Velocity = machInformation.Preferences.AxisZVelMmMin,
                    StepsPerUnit = machInformation.Preferences.AxisZSteps,
                    HomePosition = machInformation.Preferences.AxisZHomeOffset,
                    HomeVelocityForward = machInformation.Preferences.AxisZHomeSpeedPercent * machInformation.Preferences.AxisZVelMmMin / 100d,
                    HomeVelocityBackward = machInformation.Preferences.AxisZHomeSpeedPercent * machInformation.Preferences.AxisZVelMmMin / 100d / 10d,
                    SoftLimitHigh = machInformation.Preferences.AxisZLimitHigh,
                    SoftLimitLow = machInformation.Preferences.AxisZLimitLow,
                    IsNegative = Convert.ToBoolean(machInformation.Preferences.AxisZHomeNeg),
                });

                // Set from the same three slave settings as the motor mapping; a slot used as a
                // second motor for X, Y or Z loses its own axis entry.
                var isAxisAActive = false;
                var isAxisBActive = false;
                var isAxisCActive = false;

                // Values 0, 1 and 2 mark A, B or C as taken; 3 or any other value marks nothing.
                // Example: AxisYSlavedAxis = 1 marks B, so no axis is built from the AxisB
                // preferences.
                if (machInformation.Preferences.AxisXSlavedAxis != 3)
                {
                    switch (machInformation.Preferences.AxisXSlavedAxis)
                    {
                        case 0:
                            isAxisAActive = true;
                            break;
                        case 1:
                            isAxisBActive = true;
                            break;
                        case 2:
                            isAxisCActive = true;
                            break;
                    }
                }

                if (machInformation.Preferences.AxisYSlavedAxis != 3)
                {
                    switch (machInformation.Preferences.AxisYSlavedAxis)
                    {
                        case 0:
                            isAxisAActive = true;
                            break;
                        case 1:
                            isAxisBActive = true;
                            break;
                        case 2:
                            isAxisCActive = true;
                            break;
                    }
                }

                if (machInformation.Preferences.AxisZSlavedAxis != 3)
                {
                    switch (machInformation.Preferences.AxisZSlavedAxis)
                    {
                        case 0:
                            isAxisAActive = true;
                            break;
                        case 1:
                            isAxisBActive = true;
                            break;
                        case 2:
                            isAxisCActive = true;
                            break;
                    }
                }

                // A is kept unless slaved, and its enabled state follows motor slot 3.
                if (!isAxisAActive)
                {
                    axesList.Add(new ConfigAxis(machInformation.Preferences.AxisAID)
                    {
                        IsEnabled = Convert.ToBoolean(machInformation.Preferences.Motor3IsEnabled),
                        Acceleration = machInformation.Preferences.AxisAAccel,
                        Velocity = machInformation.Preferences.AxisAVelMmMin,
                        StepsPerUnit = machInformation.Preferences.AxisASteps,
                        HomePosition = machInformation.Preferences.AxisAHomeOffset,
                        HomeVelocityForward = machInformation.Preferences.AxisAHomeSpeedPercent * machInformation.Preferences.AxisAVelMmMin / 100d,
                        HomeVelocityBackward = machInformation.Preferences.AxisAHomeSpeedPercent * machInformation.Preferences.AxisAVelMmMin / 100d / 10d,
                        SoftLimitHigh = machInformation.Preferences.AxisALimitHigh,
                        SoftLimitLow = machInformation.Preferences.AxisALimitLow,
                        IsNegative = Convert.ToBoolean(machInformation.Preferences.AxisAHomeNeg),
                    });
                }

                // B is kept unless slaved, and its enabled state follows motor slot 4.
                if (!isAxisBActive)
                {
                    axesList.Add(new ConfigAxis(machInformation.Preferences.AxisBID)
                    {
                        IsEnabled = Convert.ToBoolean(machInformation.Preferences.Motor4IsEnabled),
                        Acceleration = machInformation.Preferences.AxisBAccel,
                        Velocity = machInformation.Preferences.AxisBVelMmMin,
                        StepsPerUnit = machInformation.Preferences.AxisBSteps,
                        HomePosition = machInformation.Preferences.AxisBHomeOffset,
                        HomeVelocityForward = machInformation.Preferences.AxisBHomeSpeedPercent * machInformation.Preferences.AxisBVelMmMin / 100d,
                        HomeVelocityBackward = machInformation.Preferences.AxisBHomeSpeedPercent * machInformation.Preferences.AxisBVelMmMin / 100d / 10d,
                        SoftLimitHigh = machInformation.Preferences.AxisBLimitHigh,
                        SoftLimitLow = machInformation.Preferences.AxisBLimitLow,
                        IsNegative = Convert.ToBoolean(machInformation.Preferences.AxisBHomeNeg),
                    });
                }

                // C is kept unless slaved, and its enabled state follows motor slot 5.
                if (!isAxisCActive)
                {
                    axesList.Add(new ConfigAxis(machInformation.Preferences.AxisCID)
                    {
                        IsEnabled = Convert.ToBoolean(machInformation.Preferences.Motor5IsEnabled),
                        Acceleration = machInformation.Preferences.AxisCAccel,
                        Velocity = machInformation.Preferences.AxisCVelMmMin,
                        StepsPerUnit = machInformation.Preferences.AxisCSteps,
                        HomePosition = machInformation.Preferences.AxisCHomeOffset,
                        HomeVelocityForward = machInformation.Preferences.AxisCHomeSpeedPercent * machInformation.Preferences.AxisCVelMmMin / 100d,
                        HomeVelocityBackward = machInformation.Preferences.AxisCHomeSpeedPercent * machInformation.Preferences.AxisCVelMmMin / 100d / 10d,
                        SoftLimitHigh = machInformation.Preferences.AxisCLimitHigh,
                        SoftLimitLow = machInformation.Preferences.AxisCLimitLow,
                        IsNegative = Convert.ToBoolean(machInformation.Preferences.AxisCHomeNeg),
                    });
                }

                // Axis 9 is created with only its id; every other property keeps the ConfigAxis
                // defaults.
                if (Convert.ToBoolean(machInformation.Preferences.SpindleMotorActive) && !Convert.ToBoolean(machInformation.Preferences.IsPWMControl))
                {
                    axesList.Add(new ConfigAxis(9));
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Logger.Level.Error);
            }
        }

        /// <summary>
        /// Builds the input pin map keyed by each peripheral's ConfigName, covering four general
        /// inputs, probe and e-stop. A slot is read only when its Enabled flag equals exactly 1.
        /// Any other value, including other non-zero values, skips it.
        /// </summary>
        private Dictionary<string, SignalDescriptor> CreateInputPinsConfigurationFromMach(Models.Mach3XMLConfiguration machInformation)
        {
            var pins = new Dictionary<string, SignalDescriptor>();

            try
            {
                // Input slots call GetPinNumber without an enable flag, so its default of 1
                // applies and only a pin of 0 or below yields -1.
                if (machInformation.Preferences.Input1Enabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.Input1Port, machInformation.Preferences.Input1Pin), Convert.ToBoolean(machInformation.Preferences.Input1Inverted), _pmControls.PeriphConfig.Periphs["Input_Name_1"]);
                    pins.Add(signal.PeriphInfo.ConfigName, signal);
                }

                if (machInformation.Preferences.Input2Enabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.Input2Port, machInformation.Preferences.Input2Pin), Convert.ToBoolean(machInformation.Preferences.Input2Inverted), _pmControls.PeriphConfig.Periphs["Input_Name_2"]);
                    pins.Add(signal.PeriphInfo.ConfigName, signal);
                }

                if (machInformation.Preferences.Input3Enabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.Input3Port, machInformation.Preferences.Input3Pin), Convert.ToBoolean(machInformation.Preferences.Input3Inverted), _pmControls.PeriphConfig.Periphs["Input_Name_3"]);
                    pins.Add(signal.PeriphInfo.ConfigName, signal);
                }

                if (machInformation.Preferences.Input4Enabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.Input4Port, machInformation.Preferences.Input4Pin), Convert.ToBoolean(machInformation.Preferences.Input4Inverted), _pmControls.PeriphConfig.Periphs["Input_Name_4"]);
                    pins.Add(signal.PeriphInfo.ConfigName, signal);
                }

                // Probe and e-stop use the same pattern as the numbered inputs, each with its own
                // peripheral key.
                if (machInformation.Preferences.InputProbeEnabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.InputProbePort, machInformation.Preferences.InputProbePin), Convert.ToBoolean(machInformation.Preferences.InputProbeInverted), _pmControls.PeriphConfig.Periphs["Input_Name_Probe"]);
                    pins.Add(signal.PeriphInfo.ConfigName, signal);
                }

                // If two signals share a ConfigName, Dictionary.Add throws; the catch logs it and
                // the map keeps only the entries added before the duplicate.
                if (machInformation.Preferences.InputEstopEnabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.InputEstopPort, machInformation.Preferences.InputEstopPin), Convert.ToBoolean(machInformation.Preferences.InputEstopInverted), _pmControls.PeriphConfig.Periphs["Input_Name_EStop"]);
                    pins.Add(signal.PeriphInfo.ConfigName, signal);
                }
            }
            catch (Exception ex)
            {
                // Exceptions end the filling early, but the method still returns the partly built
                // dictionary instead of null.
                Logger.Log(ex, Logger.Level.Error);
            }

            return pins;
        }

        /// <summary>
        /// Builds the output pin map the same way as the inputs for slots 1 to 14, then always adds
        /// the mister and flood coolant outputs.
        /// </summary>
        private Dictionary<string, SignalDescriptor> CreateOutputPinsConfigurationFromMach(Models.Mach3XMLConfiguration machInformation)
        {
            var outputPinList = new Dictionary<string, SignalDescriptor>();

            try
            {
                // As with inputs, a slot counts only when its Enabled flag equals exactly 1.
                if (machInformation.Preferences.Output1Enabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.Output1Port, machInformation.Preferences.Output1Pin), Convert.ToBoolean(machInformation.Preferences.Output1Inverted), _pmControls.PeriphConfig.Periphs["OutPin_Name_1"]);
                    outputPinList.Add(signal.PeriphInfo.ConfigName, signal);
                }

                if (machInformation.Preferences.Output2Enabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.Output2Port, machInformation.Preferences.Output2Pin), Convert.ToBoolean(machInformation.Preferences.Output2Inverted), _pmControls.PeriphConfig.Periphs["OutPin_Name_2"]);
                    outputPinList.Add(signal.PeriphInfo.ConfigName, signal);
                }

                if (machInformation.Preferences.Output3Enabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.Output3Port, machInformation.Preferences.Output3Pin), Convert.ToBoolean(machInformation.Preferences.Output3Inverted), _pmControls.PeriphConfig.Periphs["OutPin_Name_3"]);
                    outputPinList.Add(signal.PeriphInfo.ConfigName, signal);
                }

                if (machInformation.Preferences.Output4Enabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.Output4Port, machInformation.Preferences.Output4Pin), Convert.ToBoolean(machInformation.Preferences.Output4Inverted), _pmControls.PeriphConfig.Periphs["OutPin_Name_4"]);
                    outputPinList.Add(signal.PeriphInfo.ConfigName, signal);
                }

                if (machInformation.Preferences.Output5Enabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.Output5Port, machInformation.Preferences.Output5Pin), Convert.ToBoolean(machInformation.Preferences.Output5Inverted), _pmControls.PeriphConfig.Periphs["OutPin_Name_5"]);
                    outputPinList.Add(signal.PeriphInfo.ConfigName, signal);
                }

                if (machInformation.Preferences.Output6Enabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.Output6Port, machInformation.Preferences.Output6Pin), Convert.ToBoolean(machInformation.Preferences.Output6Inverted), _pmControls.PeriphConfig.Periphs["OutPin_Name_6"]);
                    outputPinList.Add(signal.PeriphInfo.ConfigName, signal);
                }

                if (machInformation.Preferences.Output7Enabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.Output7Port, machInformation.Preferences.Output7Pin), Convert.ToBoolean(machInformation.Preferences.Output7Inverted), _pmControls.PeriphConfig.Periphs["OutPin_Name_7"]);
                    outputPinList.Add(signal.PeriphInfo.ConfigName, signal);
                }

                if (machInformation.Preferences.Output8Enabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.Output8Port, machInformation.Preferences.Output8Pin), Convert.ToBoolean(machInformation.Preferences.Output8Inverted), _pmControls.PeriphConfig.Periphs["OutPin_Name_8"]);
                    outputPinList.Add(signal.PeriphInfo.ConfigName, signal);
                }

                if (machInformation.Preferences.Output9Enabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.Output9Port, machInformation.Preferences.Output9Pin), Convert.ToBoolean(machInformation.Preferences.Output9Inverted), _pmControls.PeriphConfig.Periphs["OutPin_Name_9"]);
                    outputPinList.Add(signal.PeriphInfo.ConfigName, signal);
                }

                if (machInformation.Preferences.Output10Enabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.Output10Port, machInformation.Preferences.Output10Pin), Convert.ToBoolean(machInformation.Preferences.Output10Inverted), _pmControls.PeriphConfig.Periphs["OutPin_Name_10"]);
                    outputPinList.Add(signal.PeriphInfo.ConfigName, signal);
                }

                if (machInformation.Preferences.Output11Enabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.Output11Port, machInformation.Preferences.Output11Pin), Convert.ToBoolean(machInformation.Preferences.Output11Inverted), _pmControls.PeriphConfig.Periphs["OutPin_Name_11"]);
                    outputPinList.Add(signal.PeriphInfo.ConfigName, signal);
                }

                if (machInformation.Preferences.Output12Enabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.Output12Port, machInformation.Preferences.Output12Pin), Convert.ToBoolean(machInformation.Preferences.Output12Inverted), _pmControls.PeriphConfig.Periphs["OutPin_Name_12"]);
                    outputPinList.Add(signal.PeriphInfo.ConfigName, signal);
                }

                if (machInformation.Preferences.Output13Enabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.Output13Port, machInformation.Preferences.Output13Pin), Convert.ToBoolean(machInformation.Preferences.Output13Inverted), _pmControls.PeriphConfig.Periphs["OutPin_Name_13"]);
                    outputPinList.Add(signal.PeriphInfo.ConfigName, signal);
                }

                if (machInformation.Preferences.Output14Enabled == 1)
                {
                    var signal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.Output14Port, machInformation.Preferences.Output14Pin), Convert.ToBoolean(machInformation.Preferences.Output14Inverted), _pmControls.PeriphConfig.Periphs["OutPin_Name_14"]);
                    outputPinList.Add(signal.PeriphInfo.ConfigName, signal);
                }

                // Added whatever the profile says; when the mist output is disabled, GetPinNumber
                // returns -1, so the entry still exists with pin -1.
                var misterSignal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.SpindleMistPort, machInformation.Preferences.SpindleMistPin, machInformation.Preferences.SpindleMistOutputEnabled), Convert.ToBoolean(machInformation.Preferences.SpindleMistInverted), _pmControls.PeriphConfig.Periphs["Coolant_Mister"]);
                outputPinList.Add(misterSignal.PeriphInfo.ConfigName, misterSignal);

                // Flood follows the same rule as mist; both coolant keys are present in every map
                // that gets this far without an exception.
                var floodSignal = new SignalDescriptor(GetPinNumber(machInformation.Preferences.SpindleFloodPort, machInformation.Preferences.SpindleFloodPin, machInformation.Preferences.SpindleFloodOutputEnabled), Convert.ToBoolean(machInformation.Preferences.SpindleFloodInverted), _pmControls.PeriphConfig.Periphs["Coolant_Flood"]);
                outputPinList.Add(floodSignal.PeriphInfo.ConfigName, floodSignal);
            }
            catch (Exception ex)
            {
                // Logged only; the returned map may lack the slots after the one that failed.
                Logger.Log(ex, Logger.Level.Error);
            }

            return outputPinList;
        }

        /// <summary>
        /// Picks the spindle control type and fills all three settings groups (discrete, PWM and
        /// step/direction) from the profile, whichever type is chosen. Exceptions are logged and
        /// the partly filled object is returned.
        /// </summary>
        private static SpindleSettings CreateSpindleSettings(Models.Mach3XMLConfiguration machInformation)
        {
            var result = new SpindleSettings();

            try
            {
                // Spindle active with PWM gives Analog, spindle active without PWM gives StepDir,
                // and an inactive spindle gives Discrete.
                if (Convert.ToBoolean(machInformation.Preferences.SpindleMotorActive))
                {
                    result.ControlType = Convert.ToBoolean(machInformation.Preferences.IsPWMControl) ? SpindleMode.Analog : SpindleMode.StepDir;
                }
                else
                {
                    result.ControlType = SpindleMode.Discrete;
                }

                // The discrete and PWM settings both take the same CW and CCW pins.
                result.DiscreteSettings.SetDiscreteModel(SignalConstants.SpindleOperateCcwSignalKey, GetPinNumber(machInformation.Preferences.SpindleCCWPort, machInformation.Preferences.SpindleCCWPin), Convert.ToBoolean(machInformation.Preferences.SpindleCCWInverted));
                result.DiscreteSettings.SetDiscreteModel(SignalConstants.SpindleOperateCwSignalKey, GetPinNumber(machInformation.Preferences.SpindleCWPort, machInformation.Preferences.SpindleCWPin), Convert.ToBoolean(machInformation.Preferences.SpindleCWInverted));
                // The RPM range is copied unchanged into the PWM group; the step/direction group
                // derives its own range below.
                result.PwmSettings.RpmMax = machInformation.Preferences.SpindleRPMMax;
                result.PwmSettings.RpmMin = machInformation.Preferences.SpindleRPMMin;
                // The CW and CCW pins are registered under PWM names as well as the discrete keys
                // set just above, and the direction and step pins follow.
                result.PwmSettings.DefineSpindleSignal("pwm_cw", GetPinNumber(machInformation.Preferences.SpindleCWPort, machInformation.Preferences.SpindleCWPin), Convert.ToBoolean(machInformation.Preferences.SpindleCWInverted));
                result.PwmSettings.DefineSpindleSignal("pwm_ccw", GetPinNumber(machInformation.Preferences.SpindleCCWPort, machInformation.Preferences.SpindleCCWPin), Convert.ToBoolean(machInformation.Preferences.SpindleCCWInverted));
                result.PwmSettings.DefineSpindleSignal("pwm_dir", GetPinNumber(machInformation.Preferences.SpindleDirPort, machInformation.Preferences.SpindleDirPin), Convert.ToBoolean(machInformation.Preferences.SpindleDirNeg));
                result.PwmSettings.DefineSpindleSignal(Periph.DefaultSpindleSignalName, GetPinNumber(machInformation.Preferences.SpindleStepPort, machInformation.Preferences.SpindleStepPin), Convert.ToBoolean(machInformation.Preferences.SpindleStepNeg));
                // Step/direction values are scaled from per-revolution units to degrees:
                // acceleration times 360, steps divided by 360.
                result.StepDirSettings.AutoCalcDelay = true;
                result.StepDirSettings.Acceleration = machInformation.Preferences.SpindleStepDirAccel * 360d;
                result.StepDirSettings.StepsPerUnit = machInformation.Preferences.SpindleStepDirStepsCnt / 360d;
                // The cast applies before the multiplication, so a velocity of 10.7 is cut to 10
                // and gives 600.
                result.StepDirSettings.RpmMax = (int)machInformation.Preferences.SpindleStepDirVel * 60;
                // Scales the PWM minimum by the same ratio as the maxima: with RpmMax 600, RPM min
                // 100 and RPM max 1000 the result is 600 * 100 / 1000 = 60.
                result.StepDirSettings.RpmMin = result.StepDirSettings.RpmMax * machInformation.Preferences.SpindleRPMMin / machInformation.Preferences.SpindleRPMMax;
                // Both delays are copied without any unit conversion.
                result.SpinDownDelay = machInformation.Preferences.SpindleDownDelay;
                result.SpinUpDelay = machInformation.Preferences.SpindleUpDelay;
            }
            catch (Exception ex)
            {
                Logger.Log(ex, Logger.Level.Error);
            }

            return result;
        }

        /// <summary>
        /// Turns a port and pin pair into one zero-based pin index, with 17 positions per port, and
        /// returns -1 for a disabled or unset pin. Examples: port 1, pin 1 gives 0; port 2, pin 5
        /// gives 4 + 17 = 21; port 0, pin 3 gives 2.
        /// </summary>
        private static int GetPinNumber(int p, int pin, int enabled = 1)
        {
            // -1 is the result for disabled features and pin numbers of 0 or below; callers store
            // it in the SignalDescriptor unchanged.
            var result = -1;

            // Any non-zero enabled value counts; callers that pass no flag get the default 1.
            if (Convert.ToBoolean(enabled))
            {
                if (pin > 0)
                {
                    // Pins are one-based in the profile, so pin 1 becomes index 0.
                    result = pin - 1;

                    // A port of 0 or below adds no offset, so the pin is taken as if it were on
                    // the first port.
                    if (p > 0)
                    {
                        // Each port after the first shifts the index by 17: port 3, pin 2 gives 1
                        // + 34 = 35.
                        result += (p - 1) * 17;
                    }
                }
                else
                {
                    // Returns early with -1 for a pin of 0 or below; the result matches falling
                    // through to the final return.
                    return result;
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the file, runs it through UtilityMethods.SanitizeXmlString, parses it, and caches
        /// a re-serialized copy only when the root has a Preferences child. It returns true only in
        /// that case. Missing files, read errors and parse errors are logged and give false.
        /// </summary>
        private bool TryReadMach3ConfigFile(string xmlConfigurationPath)
        {
            // Cleared first, so every failed read leaves no cached profile and a later Import
            // reports that no preferences were found.
            _importedXMLConfigurationString = null;

            try
            {
                // Opened read-only with FileMode.Open, which throws for a missing file; the
                // exception is caught and logged below.
                using (var fileStream = new FileStream(xmlConfigurationPath, FileMode.Open, FileAccess.Read))
                using (var streamReader = new StreamReader(fileStream))
                {
                    var fileContents = streamReader.ReadToEnd();

                    // The raw text is sanitized before any XML parsing, so the parser sees only
                    // the sanitized string.
                    var sanitized = UtilityMethods.SanitizeXmlString(fileContents);

                    // CheckCharacters set to false lets the reader accept characters outside the
                    // XML character ranges instead of throwing on them.
                    var settings = new XmlReaderSettings();
                    settings.CheckCharacters = false;

                    using (var reader = XmlReader.Create(new StringReader(sanitized), settings))
                    {
                        // Moves past the declaration, comments and whitespace to the first content
                        // node before XDocument.Load reads from the reader.
                        reader.MoveToContent();

                        var document = XDocument.Load(reader);
                        var root = document.Root;

                        // Only a Preferences element directly under the root counts; a file
                        // without it returns false without logging anything here.
                        if (root?.Element("Preferences") != null)
                        {
                            using (var sb = new Utf8StringWriter())
                            {
                                // The writer also has character checking turned off, so content
                                // accepted on load can be written back, and indenting is off.
                                using (var writer = XmlWriter.Create(sb, new XmlWriterSettings { CheckCharacters = false, Indent = false }))
                                {
                                    document.Save(writer);
                                }

                                // The string is taken only after the XmlWriter is disposed, so its
                                // buffered output has reached the string writer.
                                _importedXMLConfigurationString = sb.ToString();
                            }

                            // Returned from inside the using blocks, so the reader, stream reader
                            // and file stream are all disposed first.
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with a message key; SelectTargetConfigurationFile then also logs its own
                // warning about the unreadable file.
                Logger.Log(ex, Logger.Level.Error, "Mach_Read_XML_Config_File_Error");
            }

            // Reached both after an exception and when the root has no Preferences element.
            return false;
        }
        #endregion
    }
}
