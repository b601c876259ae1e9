/*
 * Turns an XML configuration string into a new ServerConfig. It reads the device element's
 * attributes and children, then an optional server element, then a spindle element. Pins go
 * through GetSignal, motors through GetMotor and axes through GetAxis. Numeric settings are parsed
 * with a sentinel fallback (PMConstants.DoubleDefaultValue, Int32DefaultValue or
 * Int64DefaultValue), so that a value left at its sentinel keeps whatever the new ServerConfig
 * already holds. Length settings of the server section are converted through the shared
 * m_pmControls from StoredDistanceUnits into the client's current distance units.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Common.Constants;
using Common.Helpers.Methods;
using Common.ExtensionMethods;
using Ui.Constants;
using Ui.Enumerations;
using Ui.Helpers;
using Ui.IO;
using Ui.XmlConfiguration.Models;
using Common.Configurations;


namespace Ui.XmlConfiguration {

	public partial class XmlConfig  {
		#region Methods

		#region Public

		#region Config
		
		/// <summary>
		/// Builds a fresh ServerConfig on every call and does not modify any earlier result. The
		/// string must be well-formed XML, because XDocument.Load throws an XmlException on
		/// malformed input before any setting is read.
		/// </summary>
		public ServerConfig GetServerConfig(string configString) {
			var result = new ServerConfig();
			// With CheckCharacters off, the reader does not reject characters that fall outside
			// the XML character range, so such text in values is loaded instead of aborting the
			// whole parse.
			var xmlReaderSettings = new XmlReaderSettings { CheckCharacters = false };
			XDocument xmlParse;
			using (var xmlTextReader = XmlReader.Create(new StringReader(configString), xmlReaderSettings)) {
				// Positions the reader on the first content node, skipping the declaration,
				// comments and whitespace before the root, and XDocument.Load then builds the tree
				// from there.
				xmlTextReader.MoveToContent();
				xmlParse = XDocument.Load(xmlTextReader);
			}
			var deviceNode = xmlParse.Root.ElementOrEmpty(Xml.Device);

			// Returns true only when v lies farther than
			// CommonSharedConstants.DoubleValueDifference from the sentinel. A parse that fell
			// back to the sentinel therefore leaves the target property unchanged, as does a value
			// within that tolerance of the sentinel.
			bool DiffersFromDefault(double v) => Math.Abs(v - PMConstants.DoubleDefaultValue) > CommonSharedConstants.DoubleValueDifference;

			// Shared by every integer read below, for both int.TryParse and GetInt32 results; each
			// block overwrites it before use.
			int intValue;

			#region Server Device

			#region Motors max
			// When the attribute is absent or not an integer, TryParse fails and MotorsMax keeps
			// its initial value.
			if (int.TryParse(deviceNode.AttributeValueOrEmpty(Xml.MotorInstancesMax), out intValue)) {
				result.Device.MotorsMax = intValue;
			}
			#endregion Motors max

			#region Timeslice
			var value = HelperMethods.GetDouble(deviceNode.AttributeValueOrEmpty(Xml.TimeSlice), PMConstants.DoubleDefaultValue);
			if (DiffersFromDefault(value)) {
				result.Device.TimeSlice = value;
			}
			#endregion Timeslice

			#region Network
			// Each network string is chosen by GetValidatedIpString from the attribute text and
			// the matching PMConstants default for address, mask and gate.
			result.Device.CurDeviceIp = UtilityMethods.GetValidatedIpString(deviceNode.AttributeValueOrEmpty(Xml.Ip), PMConstants.DefaultIpAddress);
			result.Device.CurDeviceMask = UtilityMethods.GetValidatedIpString(deviceNode.AttributeValueOrEmpty(Xml.Mask), PMConstants.DefaultIpMask);
			result.Device.CurDeviceGate = UtilityMethods.GetValidatedIpString(deviceNode.AttributeValueOrEmpty(Xml.Gate), PMConstants.DefaultIpGate);
			#endregion Network

			#region Steps max frequency
			value = HelperMethods.GetDouble(deviceNode.AttributeValueOrEmpty(Xml.StepsMaxFrequency), PMConstants.DoubleDefaultValue);
			if (DiffersFromDefault(value)) {
				// The file value is divided by 1000 before it is stored, so an attribute of 25000
				// becomes 25.
				result.Device.StepsMaxFrequency = value / 1000d;
				// Resetting value to the sentinel matters for the Prep Move Feedrate and Probing
				// speed blocks, which test value even when their element is absent; a leftover
				// number from here would otherwise be written into those settings.
				value = PMConstants.DoubleDefaultValue;
			}
			#endregion Steps max frequency

			#region Charge Pump
			value = HelperMethods.GetDouble(deviceNode.AttributeValueOrEmpty(Xml.ChargePumpFrequency), PMConstants.DoubleDefaultValue);
			if (DiffersFromDefault(value)) {
				result.Device.ChargePumpFreqHz = value;
				value = PMConstants.DoubleDefaultValue;
			}
			#endregion Charge Pump

			#region THC moment of Acceleration/Deceleration
			value = HelperMethods.GetDouble(deviceNode.ElementValueOrEmpty(Xml.ThcRegAccelleration), PMConstants.DoubleDefaultValue);
			if (DiffersFromDefault(value)) {
				result.Device.ThcRegAcc = value;
				value = PMConstants.DoubleDefaultValue;
			}
			#endregion THC moment of Acceleration/Deceleration

			#region Device   Pins
			// Pins are the direct Pin children of the device element only, read in document order.
			var outputsList = deviceNode.Elements(Xml.Pin).ToList();
			var pinCount = outputsList.Count;
			for (var i = 0; i < pinCount; i++) {
				// A pin whose periph is unknown is skipped, and the other pins are still read.
				var signalDescriptor = GetSignal(outputsList[i]);
				if (signalDescriptor == null) {
					continue;
				}
				// An Input or Output pin is added under its PeriphInfo.ConfigName, a pin of
				// Unknown direction is dropped, and any other SignalDirection value aborts the
				// whole read with an exception.
				switch (signalDescriptor.PeriphInfo.Direction) {
					case SignalDirection.Output:
						result.Device.OutputPins.Add(signalDescriptor.PeriphInfo.ConfigName, signalDescriptor);
						break;

					case SignalDirection.Unknown:
						break;

					case SignalDirection.Input:
						result.Device.InputPins.Add(signalDescriptor.PeriphInfo.ConfigName, signalDescriptor);
						break;

					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			#endregion Device   Pins

			#region Device   MotorData : axes
			// Descendants searches the entire document rather than only the device element, so
			// motor and axis elements are collected wherever they appear, in document order.
			var motorNodes = xmlParse.Descendants(Xml.MotorInstance).ToList();
			// Clearing first makes the motor list hold exactly the parsed motors, whatever a new
			// ServerConfig started with; the axis list is cleared the same way.
			result.Device.Motors.Clear();
			foreach (var motor in motorNodes) {
				result.Device.Motors.Add(GetMotor(motor));
			}

			var axisNodes = xmlParse.Descendants(Xml.Axis).ToList();
			result.Device.Axes.Clear();
			foreach (var axis in axisNodes) {
				result.Device.Axes.Add(GetAxis(axis));
			}
			#endregion Device   MotorData : axes

			#region MPG
			result.Device.MpgSupported = HelperMethods.StringToBoolean(deviceNode.ElementOrEmpty(Xml.MpgSupported).Value);
			result.Device.UseMpg = HelperMethods.StringToBoolean(deviceNode.ElementOrEmpty(Xml.Mpg).Value);
			result.Device.MpgEncoderPpr = HelperMethods.GetUShort(deviceNode.ElementOrEmpty(Xml.MpgEncoderPpr).Value);
			#endregion MPG

			#region Spindle encoder
			result.Device.SpindleEncoderSupported = HelperMethods.StringToBoolean(deviceNode.ElementOrEmpty(Xml.SpindleEncoderSupported).Value);
			result.Device.SpindleEncoderPpr = HelperMethods.GetUShort(deviceNode.ElementOrEmpty(Xml.SpindleEncoderPpr).Value);
			#endregion Spindle encoder

			#region Using thc
			result.Device.UseThcAcc = HelperMethods.StringToBoolean(deviceNode.ElementOrEmpty(Xml.ThcUsingThcAccelleration).Value);
			#endregion Using thc

			#region Disable HD
			result.Device.WireDrawingModeOn = HelperMethods.StringToBoolean(deviceNode.ElementOrEmpty(Xml.WireDrawingMode).Value);
			#endregion

			#endregion Server Device

			#region Server
			// Element returns null when there is no server child, and then the whole server
			// section is skipped, leaving result.Server with its initial values.
			var serverNode = xmlParse.Root.Element(Xml.Server);
			if (serverNode != null) {

				#region Distance Units
				// Read from the client settings once, this is the target unit for every length
				// conversion in the server section.
				var unit = m_pmControls.ClientSettings.System.DistanceUnits;
				#endregion Distance Units

				#region Lookahead
				// The Any check comes before Element(...).Value, because Element returns null for
				// a missing child and reading Value would then throw.
				if (serverNode.Elements(Xml.LookAhead).Any()) {
					if (int.TryParse(serverNode.Element(Xml.LookAhead).Value, out intValue)) {
						result.Server.LookAhead = intValue;
					}
				}
				#endregion Lookahead

				#region Device last used
				if (serverNode.Elements(Xml.LastUsedPluginName).Any()) {
					result.Server.DeviceLastUsed = serverNode.Element(Xml.LastUsedPluginName).Value;
				}
				#endregion Device last used

				#region Client port
				if (serverNode.Elements(Xml.ClientPort).Any()) {
					if (int.TryParse(serverNode.Element(Xml.ClientPort).Value, out intValue)) {
						result.Server.ClientPort = intValue;
					}
				}
				#endregion Client port

				#region Device pins
				if (serverNode.Elements(Xml.DevicePins).Any()) {
					result.Server.DevicePins = serverNode.Element(Xml.DevicePins).Value;
				}
				#endregion Device pins

				#region Gcode init string
				if (serverNode.Elements(Xml.GCodeInitString).Any()) {
					result.Server.GCodeInitString = serverNode.Element(Xml.GCodeInitString).Value;
				}
				#endregion Gcode init string

				#region Server Name
				if (serverNode.Elements(Xml.SrvName).Any()) {
					result.Server.SrvName = serverNode.Element(Xml.SrvName).Value;
				}
				#endregion Server Name

				#region License Key
				if (serverNode.Elements(Xml.LicenseRequestKey).Any()) {
					result.Server.CurDevLicenseRequestKey = serverNode.Element(Xml.LicenseRequestKey).Value;
				}
				#endregion License Key

				#region Reorder prep moves
				if (serverNode.Elements(Xml.PrepPathRowOrder).Any()) {
					result.Server.PrepMoveOrder = serverNode.Element(Xml.PrepPathRowOrder).Value;
				}
				#endregion Reorder prep moves

				#region Prep Move Feedrate
				if (serverNode.Elements(Xml.PrepMoveFeed).Any()) {
					value = HelperMethods.GetDouble(serverNode.Element(Xml.PrepMoveFeed).Value, PMConstants.DoubleDefaultValue);
				}
				// This check sits outside the Any block. When the element is missing, value still
				// holds the sentinel-range value left by the device section, and the check fails.
				if (DiffersFromDefault(value)) {
					// The feedrate is converted from StoredDistanceUnits to the client unit.
					// Probing speed, safe Z height, plate height and tip diameter use the same
					// call.
					result.Server.PrepMoveFeedrate = m_pmControls.ConvertControlValue(StoredDistanceUnits, unit, value, false);
					// Reset for the same reason as in the device section, because the Probing
					// speed check below also runs without its element.
					value = PMConstants.DoubleDefaultValue;
				}
				#endregion Prep Move Feedrate

				#region Probing speed
				if (serverNode.Elements(Xml.ProbingSpeed).Any()) {
					value = HelperMethods.GetDouble(serverNode.Element(Xml.ProbingSpeed).Value, PMConstants.DoubleDefaultValue);
				}
				if (DiffersFromDefault(value)) {
					result.Server.ProbingSpeed = m_pmControls.ConvertControlValue(StoredDistanceUnits, unit, value, false);
					value = PMConstants.DoubleDefaultValue;
				}
				#endregion

				#region Ignore G/M codes
				result.Server.IgnoreUnknownCodes = HelperMethods.StringToBoolean(serverNode.ElementOrEmpty(Xml.IgnoreUnknownGCodes).Value);
				#endregion Ignore G/M codes

				#region Stop On Toolchange
				result.Server.StopOnToolChange = HelperMethods.StringToBoolean(serverNode.ElementOrEmpty(Xml.StopOnToolChange).Value);
				#endregion Stop On Toolchange

				#region Ignore Z moves
				result.Server.IgnoreZMoves = HelperMethods.StringToBoolean(serverNode.ElementOrEmpty(Xml.IgnoreZMoves).Value);
				#endregion Ignore Z moves

				#region Gcode caching
				result.Server.UseGCodeCaching = HelperMethods.StringToBoolean(serverNode.ElementOrEmpty(Xml.UseGcodeFilesCaching).Value);
				#endregion

				#region Last used thc
				if (serverNode.Elements(Xml.LastUsedThc).Any()) {
					result.Server.ThcLastUsed = serverNode.Element(Xml.LastUsedThc).Value;
				}
				#endregion Last used thc

				#region Autoprobing
				result.Server.OxyAutoprobing = HelperMethods.StringToBoolean(serverNode.ElementOrEmpty(Xml.OxyAutoprobing).Value);
				#endregion Autoprobing

				#region PrepPathStrategy
				if (serverNode.Elements(Xml.PrepPathStrategy).Any()) {
					// A parsed integer is cast straight to PrepMoveStrategy, while the sentinel
					// keeps the initial strategy. Safe Z type and Homing type follow the same
					// pattern.
					intValue = HelperMethods.GetInt32(serverNode.ElementOrEmpty(Xml.PrepPathStrategy).Value, PMConstants.Int32DefaultValue);
					if (intValue != PMConstants.Int32DefaultValue) {
						result.Server.PrepMoveStrategy = (PrepMoveStrategy)intValue;
					}
				}
				#endregion PrepPathStrategy

				#region Use SafeZ
				result.Server.UseSafeZ = HelperMethods.StringToBoolean(serverNode.ElementOrEmpty(Xml.UseSafeZ).Value);
				#endregion Use SafeZ

				#region Safe Z Value
				if (serverNode.Elements(Xml.SafeZValue).Any()) {
					value = HelperMethods.GetDouble(serverNode.Element(Xml.SafeZValue).Value, PMConstants.DoubleDefaultValue);
					// This check is inside the Any block, so a missing SafeZValue element cannot
					// reuse an earlier value.
					if (DiffersFromDefault(value)) {
						result.Server.SafeZHeight = m_pmControls.ConvertControlValue(StoredDistanceUnits, unit, value, false);
						value = PMConstants.DoubleDefaultValue;
					}
				}
				#endregion Safe Z Value

				#region Ignore thc
				result.Server.IgnoreToolchange = HelperMethods.StringToBoolean(serverNode.ElementOrEmpty(Xml.IgnoreThc).Value);
				#endregion

				#region Firing Spark Prep Delay
				if (serverNode.Elements(Xml.FiringSparkPrepDelay).Any()) {
					value = HelperMethods.GetDouble(serverNode.Element(Xml.FiringSparkPrepDelay).Value, PMConstants.DoubleDefaultValue);
					// Firing delays are stored as read, with no unit conversion, and value is not
					// reset afterwards. This is harmless only because every later double read
					// assigns value before checking it.
					if (DiffersFromDefault(value)) {
						result.Server.FiringSparkPrepDelay = value;
					}
				}
				#endregion Firing Spark Prep Delay

				#region Firing Spark Delay
				if (serverNode.Elements(Xml.FiringDelay).Any()) {
					value = HelperMethods.GetDouble(serverNode.Element(Xml.FiringDelay).Value, PMConstants.DoubleDefaultValue);
					if (DiffersFromDefault(value)) {
						result.Server.FiringSparkDelay = value;
					}
				}
				#endregion Firing Spark Delay

				#region Stat reporting
				// SendStat passes true as the second argument to StringToBoolean, as do
				// G92Persistence and InitOnM30. Most other flags use the single-argument form, and
				// a few pass false explicitly.
				result.Server.SendStat = HelperMethods.StringToBoolean(serverNode.ElementOrEmpty(Xml.SendStat).Value, true);
				#endregion Stat reporting

				#region Probing plate height
				if (serverNode.Elements(Xml.PlateHeight).Any()) {
					value = HelperMethods.GetDouble(serverNode.Element(Xml.PlateHeight).Value, PMConstants.DoubleDefaultValue);
					if (DiffersFromDefault(value)) {
						result.Server.ProbingPlateHeight = m_pmControls.ConvertControlValue(StoredDistanceUnits, unit, value, false);
					}
				}
				#endregion

				#region G92 persistence
				result.Server.G92Persistence = HelperMethods.StringToBoolean(serverNode.ElementOrEmpty(Xml.G92Persistence).Value, true);
				#endregion G92 persistence

				#region Safe Z type
				if (serverNode.Elements(Xml.SafeZType).Any()) {
					intValue = HelperMethods.GetInt32(serverNode.Element(Xml.SafeZType).Value, PMConstants.Int32DefaultValue);
					if (intValue != PMConstants.Int32DefaultValue) {
						result.Server.SafeZType = (SafeZType)intValue;
					}
				}
				#endregion Safe Z type

				#region Max Cache Size
				if (serverNode.Elements(Xml.MaxCacheSize).Any()) {
					// The cache size is parsed as a 64-bit integer and compared against its own
					// Int64 sentinel.
					var cacheSize = HelperMethods.GetInt64(serverNode.Element(Xml.MaxCacheSize).Value, PMConstants.Int64DefaultValue);
					if (cacheSize != PMConstants.Int64DefaultValue) {
						result.Server.MaxCacheSize = cacheSize;
					}
				}
				#endregion Max Cache Size

				#region AutoSpindleStop
				result.Server.AutoSpindleStop = HelperMethods.StringToBoolean(serverNode.ElementOrEmpty(Xml.AutoSpindleStop).Value);
				#endregion

				#region Autoref forced
				result.Server.AutoRefForced = HelperMethods.StringToBoolean(serverNode.ElementOrEmpty(Xml.ToolHeightCurPlaneRefPoint).Value);
				#endregion

				#region Probing tip diameter
				if (serverNode.Elements(Xml.TipDiameter).Any()) {
					value = HelperMethods.GetDouble(serverNode.Element(Xml.TipDiameter).Value, PMConstants.DoubleDefaultValue);
					// From here on, the comparisons with the sentinel use the DifferentFrom
					// extension instead of the local DiffersFromDefault.
					if (value.DifferentFrom(PMConstants.DoubleDefaultValue)) {
						result.Server.ProbingTipDiameter = m_pmControls.ConvertControlValue(StoredDistanceUnits, unit, value, false);
					}
				}
				#endregion

				#region Init on M30
				result.Server.InitOnM30 = HelperMethods.StringToBoolean(serverNode.ElementOrEmpty(Xml.InitOnM30).Value, true);
				#endregion Init on M30

				#region Delay inputs
				if (serverNode.Elements(Xml.DelayInputs).Any()) {
					value = HelperMethods.GetDouble(serverNode.Element(Xml.DelayInputs).Value, PMConstants.DoubleDefaultValue);
					if (value.DifferentFrom(PMConstants.DoubleDefaultValue)) {
						result.Server.InputStartDelay = value;
					}
				}
				#endregion Delay inputs

				#region Fixed Motors
				result.Server.IsFixedMotors = HelperMethods.StringToBoolean(serverNode.ElementOrEmpty(Xml.FixedMotors).Value, false);
				#endregion Fixed motors

				#region General probe position (Z probe pos default position)
				result.Server.UseGeneralProbePos = HelperMethods.StringToBoolean(serverNode.ElementOrEmpty(Xml.UseGeneralPos).Value, false);
				#endregion

				#region Probing sensor type
				// Enum.IsDefined lets through only integers that name a ProbeSensorType member.
				// Any other number, or a failed parse, leaves the sensor type unchanged.
				intValue = HelperMethods.GetInt32OrDefault(serverNode.ElementOrEmpty(Xml.SensorType).Value);
				if (Enum.IsDefined(typeof(ProbeSensorType), intValue)) {
					result.Server.ProbeSensorType = (ProbeSensorType)intValue;
				}
				#endregion

				#region General probe position values
				var generalPositionNode = serverNode.ElementOrEmpty(Xml.GeneralPos);
				// X and Y are written only when the GeneralPos element carries at least one
				// attribute. Whether a missing coordinate gets a default is then decided by
				// GetDoubleOrDefault.
				if (generalPositionNode.HasAttributes) {
					var positionX = generalPositionNode.AttributeValueOrEmpty(Xml.GeneralPosX);
					var positionY = generalPositionNode.AttributeValueOrEmpty(Xml.GeneralPosY);
					result.Server.GeneralProbePos.X = HelperMethods.GetDoubleOrDefault(positionX);
					result.Server.GeneralProbePos.Y = HelperMethods.GetDoubleOrDefault(positionY);
				}
				#endregion

				#region Multiplexer
				result.Server.MultiplexerEnable = HelperMethods.StringToBoolean(serverNode.ElementOrEmpty(Xml.MultiplexerEnable).Value, false);
				#endregion Multiplexer

				#region AutoCalc Time
				result.Server.AutoCalcTime = HelperMethods.StringToBoolean(serverNode.ElementOrEmpty(Xml.AutoCalcTime).Value, false);
				#endregion AutoCalc Time

				#region Homing type
				if (serverNode.Elements(Xml.HomingType).Any()) {
					intValue = HelperMethods.GetInt32(serverNode.ElementOrEmpty(Xml.HomingType).Value, PMConstants.Int32DefaultValue);
					if (intValue != PMConstants.Int32DefaultValue) {
						result.Server.HomingType = (HomeType)intValue;
					}
				}
				#endregion Homing type

				#region Probing search height
				if (serverNode.Elements(Xml.ProbingHeight).Any()) {
					value = HelperMethods.GetDouble(serverNode.Element(Xml.ProbingHeight).Value, PMConstants.DoubleDefaultValue);
					// If the element is present but unparsable, the height becomes 10; for
					// example, the text abc falls back to the sentinel and then yields 10d. If the
					// element is absent, the initial height stays.
					result.Server.GeneralProbingHeight = value.DifferentFrom(PMConstants.DoubleDefaultValue) ? value : 10d;
				}
				#endregion

				#region Search distance
				if (serverNode.Elements(Xml.SearchingStep).Any()) {
					value = HelperMethods.GetDouble(serverNode.Element(Xml.SearchingStep).Value, PMConstants.DoubleDefaultValue);
					if (value.DifferentFrom(PMConstants.DoubleDefaultValue)) {
						result.Server.ProbingSearchingStep = value;
					}
				}
				#endregion
			}
			#endregion Server

			#region Spindle value
			// The spindle settings are taken from the Spinlde element. When the node is non-null,
			// the deserialized object replaces result.Spindle as a whole rather than merging into
			// it.
			var spindleNode = xmlParse.Root.ElementOrEmpty(Xml.Spinlde);
			if (spindleNode != null) {
				result.Spindle = SerializationOperations<SpindleSettings>.DeserializeFromXElement(spindleNode);
			}
			#endregion Spindle value

			// Returns the assembled configuration; anything not found or not parsed above still
			// holds its initial value.
			return result;
		}
		#endregion

		#endregion Public

		#endregion Methods
	}
}
