/*
 * Fills in a scanning asset from DNS-SD data for its IP address. ApplyScanConfig takes the data
 * the scanner already holds when there is some, otherwise queries the client, and passes only
 * successful results to ApplyScanData. ApplyScanData writes name, manufacturer, serial number and
 * model only into fields that are still empty. It also replaces the service list, appends a
 * validated MAC address and stores a JSON dump of the raw result as debug output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using Miletra.Protocols.DnsSd;
using Miletra.Protocols.DnsSd.Model;
using PrineMex.BL;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using PrineMex.BaseClasses;
using Newtonsoft.Json;

internal sealed class DnsSdAssetEnricher : IScanConfigApplier
{
    private static readonly JsonSerializerSettings DebugSerializerSettings = new()
    {
        Converters = { new IPAddressJsonConverter() }
    };

    private readonly IDnsSdClient _dnsSdClient;

    private readonly IDnsSdScanner _probeTracker;

    public DnsSdAssetEnricher(IDnsSdClient dnsSdClient, IDnsSdScanner probeTracker)
    {
        _dnsSdClient = dnsSdClient;
        _probeTracker = probeTracker;
    }

    public void ApplyScanConfig(IScanningAsset scanningAsset, IScanConfig scanConfig)
    {
        if (!IPAddress.TryParse(scanningAsset.IpAddress, out var ipAddress))
            return;

        // Data already collected by the scanner is reused, and a fresh query is made only when
        // none is held; that query blocks until it completes.
        if (!_probeTracker.TryGetDnsSdData(ipAddress, out var result))
        {
            result = _dnsSdClient.Query(ipAddress).GetAwaiter().GetResult();
        }

        // A failed query leaves the asset untouched.
        if (!result.Success)
            return;

        ApplyScanData(result, scanningAsset, scanConfig);
    }

    internal static void ApplyScanData(DnsSdScanData result, IScanningAsset scanningAsset, IScanConfig scanConfig)
    {
        string? model = result.Model;
        string? manufacturer = result.Manufacturer;

        // A PS4 match always overwrites the asset type. Its model and manufacturer still only fill
        // empty fields, through FirstNonEmpty below.
        if (IsPlaystation4(result))
        {
            scanningAsset.AssetType = AssetTypes.Playstation;
            model = "Playstation 4";
            manufacturer = "Sony, inc.";
        }

        scanningAsset.AssetName = FirstNonEmpty(scanningAsset.AssetName, result.AssetName);
        // The service list is replaced, not merged, with whatever this result holds.
        scanningAsset.DnsSdServices = ExtractBonjourServices(result);
        scanningAsset.Manufacturer = FirstNonEmpty(scanningAsset.Manufacturer, manufacturer);
        scanningAsset.SerialNumber = FirstNonEmpty(scanningAsset.SerialNumber, result.SerialNumber);
        scanningAsset.Model = FirstNonEmpty(scanningAsset.Model, model);

        var macAddress = GetValidatedPhysicalAddress(result.PhysicalAddress);

        if (macAddress != null)
        {
            scanningAsset.MacAddresses.AddLast(macAddress);

            // The MAC-based manufacturer lookup runs only when neither the asset nor the DNS-SD
            // result supplied one.
            if (string.IsNullOrEmpty(scanningAsset.Manufacturer))
            {
                scanningAsset.Manufacturer =
                    DeviceScanHelpers.GetManufacturerNoAkzMan(macAddress.ToUpperInvariant(), scanConfig);
            }
        }

        string debugOutput;
        // A serialization failure must not abort enrichment, so the exception message becomes the
        // debug output instead.
        try
        {
            debugOutput = JsonConvert.SerializeObject(result, DebugSerializerSettings);
        }
        catch (Exception ex) // defensive: any Newtonsoft.Json serialize failure
        {
            Logger.DBG(ex, "Error serializing DNS-SD scan data for debug output");
            debugOutput = $"<DNS-SD debug serialization failed: {ex.Message}>";
        }

        scanningAsset.DebugInfo.CustDNSSDOutput =
            ExtraDebugInfoEx.SetDebugField(scanningAsset.DebugInfo.CustDNSSDOutput, debugOutput, scanConfig);
    }

    /// <summary>
    /// Returns the input string unchanged when it parses to a non-empty MAC that is not all zeros.
    /// For example, "00-00-00-00-00-00" parses, but every byte is zero, so null is returned.
    /// </summary>
    private static string? GetValidatedPhysicalAddress(string? physicalAddress)
    {
        if (string.IsNullOrWhiteSpace(physicalAddress))
            return null;

        if (!PhysicalAddress.TryParse(physicalAddress, out var parsed))
            return null;

        if (parsed.Equals(PhysicalAddress.None))
            return null;

        var bytes = parsed.GetAddressBytes();
        if (bytes.Length == 0 || bytes.All(static b => b == 0))
            return null;

        return physicalAddress;
    }


    /// <summary>
    /// Both conditions must hold: a name starting with "PS4-" in any case, and a Spotify Connect
    /// service advertised on port 41800.
    /// </summary>
    private static bool IsPlaystation4(DnsSdScanData result)
    {
        return result.AssetName != null && result.AssetName.StartsWith("PS4-", StringComparison.OrdinalIgnoreCase) &&
               result.Services.Any(e => "_spotify-connect._tcp.local.".Equals(e.Name, StringComparison.OrdinalIgnoreCase)
                                        && e.Port == 41800);
    }

    private static List<PrineMex.Domain.Bonjour.BonjourService> ExtractBonjourServices(DnsSdScanData data)
    {
        return data.Services
            .Select(e => new PrineMex.Domain.Bonjour.BonjourService
                { Name = e.Name, Txt = e.Txt.ToList() })
            .ToList();
    }

    /// <summary>
    /// The existing value wins. Only null or empty counts as missing, so a whitespace-only value is
    /// kept.
    /// </summary>
    private static string? FirstNonEmpty(string? first, string? second)
    {
        if (!string.IsNullOrEmpty(first))
            return first;

        return second;
    }
}
