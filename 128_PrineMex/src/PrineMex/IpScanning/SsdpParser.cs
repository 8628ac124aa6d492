/*
 * Maps UPnP deviceType values from SSDP output to an asset type. The public ParseDeviceType cuts
 * each sub-device's "devicetype" detail down to its bare type name, records all names in the
 * asset's debug info, and checks them against a fixed priority list. FormatXml pretty-prints XML
 * for that debug output.
 */
namespace PrineMex.IpScanning;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using PrineMex.BL;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Strings;
using Protocols;

public static class SsdpParser
{
    /// <summary>
    /// Parse SSDP device type from a list of information
    /// </summary>
    /// <param name="ssdpOutputList">Device output</param>
    /// <param name="scanningAsset">Scanning asset</param>
    /// <param name="scanConfig">Scan configuration object</param>
    /// <returns>Found device type</returns>
    public static AssetTypes ParseDeviceType(List<SsdpOutput> ssdpOutputList, IScanningAsset scanningAsset, IScanConfig scanConfig)
    {
        var debugParsedDeviceTypeList = new List<string>();
        var debugDevices = string.Empty;
        string debugParsedDeviceType;

        // Sub-devices without a devicetype detail are skipped.
        foreach (var ssdpOutput in ssdpOutputList)
        {
            if (ssdpOutput.DeviceDetails.ContainsKey("devicetype"))
            {
                debugParsedDeviceType = ParseDeviceType(ssdpOutput.DeviceDetails["devicetype"]);
                debugParsedDeviceTypeList.Add(debugParsedDeviceType);
                debugDevices += " " + debugParsedDeviceType;
            }
        }

        // When no sub-device had a type, the debug field is left untouched.
        if (!debugParsedDeviceTypeList.Any())
        {
            return AssetTypes.NoDeviceType;
        }

        // Add debuginfo once formatted
        scanningAsset.DebugInfo.CustSSDPDevices = BaseClasses.ExtraDebugInfoEx.SetDebugField(scanningAsset.DebugInfo.CustSSDPDevices, debugDevices.Trim(), scanConfig);

        // Checks run in this fixed priority, not in list order: gateway names beat access points,
        // then HVAC, AV, media and printer, so ["printer", "wandevice"] gives Gateway. Names must
        // match exactly after lower-casing.
        if (debugParsedDeviceTypeList.Contains("internetgatewaydevice"))
        {
            return AssetTypes.Gateway;
        }
        else if (debugParsedDeviceTypeList.Contains("wandevice"))
        {
            return AssetTypes.Gateway;
        }
        else if (debugParsedDeviceTypeList.Contains("landevice"))
        {
            return AssetTypes.Gateway;
        }
        else if (debugParsedDeviceTypeList.Contains("wanconnectiondevice"))
        {
            return AssetTypes.Gateway;
        }
        else if (debugParsedDeviceTypeList.Contains("wlanaccesspointdevice"))
        {
            return AssetTypes.WirelessAccessPoint;
        }
        else if (debugParsedDeviceTypeList.Contains("wfadevice"))
        {
            return AssetTypes.WirelessAccessPoint;
        }
        else if (debugParsedDeviceTypeList.Contains("hvac_system"))
        {
            return AssetTypes.Hvac;
        }
        else if (debugParsedDeviceTypeList.Contains("maintvserver2")) // AV
        {
            return AssetTypes.AvDevice;
        }
        else if (debugParsedDeviceTypeList.Contains("maintvserver")) // AV
        {
            return AssetTypes.AvDevice;
        }
        else if (debugParsedDeviceTypeList.Contains("mediarenderer")) // AV
        {
            return AssetTypes.AvDevice;
        }
        else if (debugParsedDeviceTypeList.Contains("mediaserver")) // Media
        {
            return AssetTypes.MediaServer;
        }
        else if (debugParsedDeviceTypeList.Contains("zoneplayer")) // Media
        {
            return AssetTypes.MediaRenderer;
        }
        else if (debugParsedDeviceTypeList.Contains("printer"))
        {
            return AssetTypes.Printer;
        }

        // Any other names give NoDeviceType, which makes the caller keep the asset's current type.
        return AssetTypes.NoDeviceType;
    }

    /// <summary>
    /// Keeps the field between the last two colons:
    /// "urn:schemas-upnp-org:device:InternetGatewayDevice:1" is cut before its last colon, then
    /// after the new last colon, giving "internetgatewaydevice". Null or empty input is returned as
    /// is.
    /// </summary>
    private static string ParseDeviceType(string devicetypeType)
    {
        if (string.IsNullOrEmpty(devicetypeType)) return devicetypeType;

        // Parse, get:          urn :schemas-upnp-org :device :internetgatewaydevice :1
        var positionColon = devicetypeType.LastIndexOf(":", StringComparison.Ordinal);
        devicetypeType = MyStrings.Mid(devicetypeType, 1, positionColon - 1);

        // Parse, get(final):   urn :schemas-upnp-org :device :internetgatewaydevice :1
        positionColon = devicetypeType.LastIndexOf(":", StringComparison.Ordinal);
        devicetypeType = MyStrings.Mid(devicetypeType, positionColon + 1);

        return devicetypeType.ToLowerInvariant();
    }

    /// <summary>
    /// Format XML in a parsed device
    /// </summary>
    /// <param name="xml">xml</param>
    /// <returns>Formatted xml, or initial string if failed</returns>
    public static string FormatXml(string xml)
    {
        try
        {
            // XDocument.ToString returns indented XML without the XML declaration.
            return XDocument.Parse(xml).ToString();
        }
        catch (Exception)
        {
            return xml;
        }
    }
}
