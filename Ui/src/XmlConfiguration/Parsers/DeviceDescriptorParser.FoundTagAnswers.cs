/*
 * Turns device search responses made of "Found <Tag> [<value>]" headers into DeviceInfo objects.
 * One lazily created instance holds two compiled regexes: one finds each tagged header, and the
 * other cleans each bracketed value before it is stored. ParseDeviceInfo walks every header in one
 * response and copies known tags onto a device. ParseAllDevices runs it over many responses and
 * drops those that contain no header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Common.ExtensionMethods;
using Shared.Core;
using Ui.Models;
using Ui.XmlConfiguration.Abstracts;

namespace Ui.XmlConfiguration.Parsers
{
  internal class DeviceDescriptorParser : IDeviceDecscriptorParser
  {
    #region Private Static fields

    /// <summary>
    /// With its default mode, Lazy&lt;T&gt; builds the instance only once, even when several
    /// threads read Instance at the same time.
    /// </summary>
    private static readonly Lazy<DeviceDescriptorParser> Singleton;

    #endregion

    #region Other Private fields

    private readonly Regex m_headerParser;
    private readonly Regex m_nameValueParse;

    #endregion

    #region Instance access

    public static DeviceDescriptorParser Instance
    {
      get { return Singleton.Value; }
    }

    #endregion

    #region Constructors
    static DeviceDescriptorParser()
    {
      Singleton = new Lazy<DeviceDescriptorParser>(() => new DeviceDescriptorParser());
    }

    private DeviceDescriptorParser()
    {
      // Named groups are numbered in order, so Groups[1] is Tag and Groups[2] is Key. For example,
      // "Found ModelName [X1]" gives Tag "ModelName" and Key "X1". Key stops at the first closing
      // bracket or line break.
      m_headerParser = new Regex(@"Found\s+(?<Tag>\w+)\s+\[(?<Key>[^\]\r\n]+)\]", RegexOptions.Compiled);
      m_nameValueParse = new Regex(@"\s*(?<Name>.+):\s+(?<Value>.+)", RegexOptions.Compiled);
    }

    #endregion

    public DeviceInfo ParseDeviceInfo(string strResponse)
    {
      // strResponse must not be null, and DeviceInfo is built from this trimmed text.
      var sText = strResponse.Trim();
      var match = m_headerParser.Match(sText);

      if (!match.Success)
      {
        // Text with no header at all yields null, which ParseAllDevices filters out.
        return null;
      }

      var device = new DeviceInfo(sText)
                   {
                     Marker = " (*FULL MATCH*)"
                   };

      // Each NextMatch resumes after the previous header, so every header in the text is visited,
      // and a repeated tag overwrites the earlier value.
      while (match.Success)
      {
        var marker = match.Groups[1].Value;

        switch (marker)
        {
          case "SearchResponse":
            device.IpAddress = CleanupStringForCompatibilityWithOlderDeviceFirmware(match.Groups[2].Value);
            break;

          case "ModelName":
            device.ModelName = CleanupStringForCompatibilityWithOlderDeviceFirmware(match.Groups[2].Value);
            break;

          case "SerialNumber":
            device.SerialNumber = CleanupStringForCompatibilityWithOlderDeviceFirmware(match.Groups[2].Value);
            break;

          case "FirmwareVersion":
            device.FirmwareVersion = CleanupStringForCompatibilityWithOlderDeviceFirmware(match.Groups[2].Value);
            break;

          case "UserDefinedName":
            device.UserDefinedName = CleanupStringForCompatibilityWithOlderDeviceFirmware(match.Groups[2].Value);
            break;

          case "ConnectionType":
            device.ConnectionType = CleanupStringForCompatibilityWithOlderDeviceFirmware(match.Groups[2].Value);
            break;

          case "IpServerAddress":
            device.ServerIpAddress = CleanupStringForCompatibilityWithOlderDeviceFirmware(match.Groups[2].Value);
            break;

          case "IpServerMask":
            device.ServerIpMask = CleanupStringForCompatibilityWithOlderDeviceFirmware(match.Groups[2].Value);
            break;

          case "BuildTime":
            device.BuildTime = CleanupStringForCompatibilityWithOlderDeviceFirmware(match.Groups[2].Value);
            break;

          case "VersionGit":
            device.VersionGit = CleanupStringForCompatibilityWithOlderDeviceFirmware(match.Groups[2].Value);
            break;

          default:
            // An unrecognised tag is only logged, so the remaining headers are still read.
            Logger.LogMessage($"Unknown search response tag {match.Groups[1].Value}", Logger.Level.INFO, "");

            // Tag not parsed...
            break;
        }

        match = match.NextMatch();
      }

      return device;
    }

    public IEnumerable<DeviceInfo> ParseAllDevices(IEnumerable<string> devicesDescriptors)
    {
      var devices = new List<DeviceInfo>();
      // The input is enumerated only once here, and the result is always a new list, empty when
      // there are no descriptors.
      var lDevices = devicesDescriptors.ToList();

      if (lDevices.IsEmpty())
      {
        return devices;
      }

      devices.AddRange(lDevices.Select(ParseDeviceInfo)
                               .Where(device => device != null));

      return devices;
    }

    private string CleanupStringForCompatibilityWithOlderDeviceFirmware(string value)
    {
      // Null or empty values come back unchanged, as does any value with no colon followed by
      // whitespace.
      return string.IsNullOrEmpty(value) ? value : m_nameValueParse.Replace(value, "$1");
    }
  }
}
