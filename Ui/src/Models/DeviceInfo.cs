/*
 * Holds one device's identity, network settings and firmware details for data binding, with the
 * descriptor string fixed at construction as its only identity. Equality and hashing read just
 * that descriptor, so two instances with different names or addresses still compare equal. Most
 * setters skip an unchanged value, store it, then raise PropertyChanged through the Raise helper
 * for the property and for the computed names that read it. Display names are built on each read
 * from model name, serial, user-defined name, firmware and IP address.
 */
#pragma warning disable 1591

namespace Ui.Models {
	using System;
	using System.ComponentModel;

	using Common.Helpers.Methods;

	public class DeviceInfo : INotifyPropertyChanged, IEquatable<DeviceInfo> {
		string modelName;
		string serialNumber;
		string firmwareVersion;
		string buildTime;
		string versionGit;
		string ipAddress;
		string connectionType;
		string serverIpAddress;
		string serverIpMask;
		string ipMask;
		string ipGate;
		bool ipIsDynamic;
		string licenseState;
		string userDefinedName;
		string localizedDeviceName;
		/// <summary>
		/// Set only by the constructors and never null, since the descriptor constructor coalesces
		/// null to empty.
		/// </summary>
		readonly string originalDescriptor;
		string marker;
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// These fields start empty so later calls on them, such as ToUpperInvariant in
		/// SerialNumber or licenseState.Equals in LicenseState, do not run on null; the fields not
		/// listed here start as null.
		/// </summary>
		public DeviceInfo() {
			originalDescriptor = String.Empty;
			serialNumber = String.Empty;
			modelName = String.Empty;
			firmwareVersion = String.Empty;
			ipAddress = String.Empty;
			connectionType = String.Empty;
			ipMask = String.Empty;
			ipGate = String.Empty;
			licenseState = String.Empty;
		}

		public DeviceInfo(string originalDescriptor) : this() {
			this.originalDescriptor = originalDescriptor ?? String.Empty;
		}

		/// <summary>
		/// Only the descriptor feeds the hash, matching Equals, so changing any other property
		/// leaves an instance at the same place in a hash set or dictionary.
		/// </summary>
		public override int GetHashCode() {
			return OriginalDescriptor.GetHashCode();
		}

		public override bool Equals(object obj) {
			return Equals(obj as DeviceInfo);
		}

		public bool Equals(DeviceInfo obj) {
			return obj != null && obj.OriginalDescriptor.Equals(OriginalDescriptor);
		}

		/// <summary>
		/// Shares one field with LocalizedDeviceNameOrShort, so setting either raises both; a
		/// non-null value overrides both computed names, and null makes them fall back again.
		/// </summary>
		public string LocalizedDeviceName {
			get { return localizedDeviceName ?? DisplayNameFull; }
			set {
				localizedDeviceName = value;
				PropertyChanged.Raise(this, "LocalizedDeviceName");
				PropertyChanged.Raise(this, "LocalizedDeviceNameOrShort");
			}
		}

		public string LocalizedDeviceNameOrShort {
			get { return localizedDeviceName ?? DisplayNameShort; }
			set {
				localizedDeviceName = value;
				PropertyChanged.Raise(this, "LocalizedDeviceNameOrShort");
				PropertyChanged.Raise(this, "LocalizedDeviceName");
			}
		}

		/// <summary>
		/// Only "USB" or "Eth", in any letter case, count as physical; any other value, including
		/// null, does not.
		/// </summary>
		public bool IsPhysicalDevice { get { return String.Equals(connectionType, "USB", StringComparison.OrdinalIgnoreCase) || String.Equals(connectionType, "Eth", StringComparison.OrdinalIgnoreCase); } }

		public string OriginalDescriptor { get { return originalDescriptor; } }


		/// <summary>
		/// Plain storage that raises no change notification.
		/// </summary>
		public string Marker { get { return marker; } set { marker = value; } }

		public bool IpIsDynamic {
			get { return ipIsDynamic; }
			set {
				if (value == ipIsDynamic)
					return;
				ipIsDynamic = value;
				PropertyChanged.Raise(this, "IpIsDynamic");
			}
		}

		public string LicenseState {
			get { return licenseState; }
			set {
				if (licenseState.Equals(value))
					return;
				licenseState = value;
				PropertyChanged.Raise(this, "LicenseState");
			}
		}

		public string ServerIpAddress {
			get { return serverIpAddress; }
			set {
				if (value == serverIpAddress)
					return;
				serverIpAddress = value;
				PropertyChanged.Raise(this, "ServerIpAddress");
			}
		}

		public string ServerIpMask {
			get { return serverIpMask; }
			set {
				if (value == serverIpMask)
					return;
				serverIpMask = value;
				PropertyChanged.Raise(this, "ServerIpMask");
			}
		}

		public string IpGate {
			get { return ipGate; }
			set {
				if (value == ipGate)
					return;
				ipGate = value;
				PropertyChanged.Raise(this, "IpGate");
			}
		}

		public string IpMask {
			get { return ipMask; }
			set {
				if (value == ipMask)
					return;
				ipMask = value;
				PropertyChanged.Raise(this, "IpMask");
			}
		}



		public string DisplayNameFull {
			get {
				if (!IsPhysicalDevice)
					return modelName;

				string nameSuffix;
				// The user name is added only when it is non-empty and differs from the model
				// name, so it is never shown twice.
				if (String.IsNullOrEmpty(userDefinedName) || modelName.Equals(userDefinedName))
					nameSuffix = "";
				else
					nameSuffix = String.Format(" - {0}", userDefinedName);

				// model+description+serial(hex)+firmware+ipaddress
				return modelName + nameSuffix + SerialNumberHexStr + firmwareVersion + ipAddress;
			}
		}
		public string DisplayNameShort {
			get {
				// An empty serial or the literal "0" gives just the model name; otherwise serial
				// "1a" on model "M" gives "M - 1A".
				if (String.IsNullOrEmpty(serialNumber) || String.Equals(serialNumber, "0"))
					return modelName;
				else
					return modelName + " - " + SerialNumberHexStr;
			}
		}

		public string ConnectionType {
			get { return connectionType; }
			set {
				// Notifies DisplayNameFull too, because the connection type decides which branch
				// of that getter runs.
				if (String.Equals(connectionType, value))
					return;
				connectionType = value;
				PropertyChanged.Raise(this, "ConnectionType");
				PropertyChanged.Raise(this, "DisplayNameFull");
			}
		}

		public string IpAddress {
			get { return ipAddress; }
			set {
				if (String.Equals(ipAddress, value))
					return;
				ipAddress = value;
				PropertyChanged.Raise(this, "IpAddress");
			}
		}

		public string VersionGit {
			get { return versionGit; }
			set {
				if (value == versionGit)
					return;
				versionGit = value;
				PropertyChanged.Raise(this, "VersionGit");
				PropertyChanged.Raise(this, "FullFirmwareVersion");
			}
		}

		public string BuildTime {
			get { return buildTime; }
			set {
				if (value == buildTime)
					return;
				buildTime = value;
				PropertyChanged.Raise(this, "BuildTime");
			}
		}

		public string FirmwareVersion {
			get { return firmwareVersion; }
			set {
				if (value == firmwareVersion)
					return;
				firmwareVersion = value;
				PropertyChanged.Raise(this, "FirmwareVersion");
				PropertyChanged.Raise(this, "FullFirmwareVersion");
			}
		}

		public string ModelName {
			get { return modelName; }
			set {
				if (String.Equals(modelName, value))
					return;
				modelName = value;
				PropertyChanged.Raise(this, "ModelName");
				PropertyChanged.Raise(this, "DisplayNameShort");
				PropertyChanged.Raise(this, "DisplayNameFull");
			}
		}

		public string SerialNumber {
			// Read back in upper case, and the setter compares without case, so a change in letter
			// case alone is neither stored nor announced.
			get { return serialNumber.ToUpperInvariant(); }
			set {
				if (String.Equals(serialNumber, value, StringComparison.InvariantCultureIgnoreCase))
					return;
				serialNumber = value;
				PropertyChanged.Raise(this, "SerialNumber");
				PropertyChanged.Raise(this, "SerialNumberInt");
				PropertyChanged.Raise(this, "SerialNumberDisplayStr");
				PropertyChanged.Raise(this, "DisplayNameShort");
				PropertyChanged.Raise(this, "DisplayNameFull");
			}
		}

		/// <summary>
		/// Parses the stored serial as hexadecimal, so "1a" gives 26; Convert.ToInt32 throws on
		/// text that is not hex.
		/// </summary>
		public int SerialNumberInt { get { return System.String.IsNullOrEmpty(serialNumber) ? 0 : Convert.ToInt32(serialNumber, 16); } }

		/// <summary>
		/// Round-trips through the integer, so "001a" becomes "1A", and a zero value yields an
		/// empty string.
		/// </summary>
		public string SerialNumberHexStr { get { return SerialNumberInt != 0 ? SerialNumberInt.ToString("X") : ""; } }
		public string UserDefinedName {
			get { return userDefinedName; }
			set {
				// With two arguments this binds to the static object.Equals, which handles null
				// and compares the strings by value.
				if (Equals(userDefinedName, value))
					return;
				userDefinedName = value;
				PropertyChanged.Raise(this, "UserDefinedName");
				PropertyChanged.Raise(this, "DisplayNameFull");
			}
		}

		/// <summary>
		/// Returns full firmware version including build time
		/// </summary>
		public string FullFirmwareVersion {
			get {
				// Starts from the firmware version, then appends the git release text and the
				// build time, each only when it is non-empty.
				string res = firmwareVersion;
				if (!String.IsNullOrEmpty(versionGit))
					res += "release: " + versionGit;
				if (!String.IsNullOrEmpty(buildTime))
					res += " (" + buildTime;
				return res;
			}
		}
	}
}
#pragma warning restore 1591
