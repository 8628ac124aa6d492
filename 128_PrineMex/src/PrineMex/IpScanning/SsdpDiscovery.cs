/*
 * Discovers devices on the local network over SSDP. For each IPv4 address of this machine it sends
 * one M-SEARCH multicast and collects replies until a deadline, grouping them by the host part of
 * each LOCATION header. DiscoverOnce builds a fresh dictionary and swaps it into
 * scanConfig.SsdpDevices under scanConfig.LockSsdpDevices, the same lock GetSsdpForIp takes when
 * CheckSsdp looks up an asset's IP. GetAssetInfo turns each stored sub-device into an SsdpOutput,
 * lets SsdpParser choose the asset type, and fills name, manufacturer, model and similar fields
 * from the first sub-device's details. FirstSsdpRun is a flag that WaitForFirstDiscovery polls;
 * this class never clears it.
 */
namespace PrineMex.IpScanning;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PrineMex.BL;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.Logging;
using Protocols;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.IpScanning;
using PrineMex.Utilities.Strings;

public class SsdpDiscovery(
    IScanConfig scanConfig,
    IDateTimeService dateTimeService)
    : ISsdpDiscovery
{
    private readonly IScanConfig scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
    private readonly IDateTimeService dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));

    // ReSharper disable once InconsistentNaming
    private bool firstSSDPRun = true;

    /// <summary>
    /// Starts true, and WaitForFirstDiscovery blocks until some other code sets it to false.
    /// </summary>
    public bool FirstSsdpRun
    {
        get => firstSSDPRun;
        set => firstSSDPRun = value;
    }

    /// <summary>
    /// Discover devices once, by broadcasting for N seconds
    /// </summary>
    /// <param name="searchTimeSeconds">Amount of time (seconds) to search for devices</param>
    public void DiscoverOnce(int searchTimeSeconds = 30)
    {
        // Results are collected into a new local dictionary, not the shared one, so readers under
        // the lock never see a half-filled set; devices from earlier runs that don't answer again
        // are dropped.
        var newSsdpDevices = new Dictionary<string, SsdpDevice>();

        FindDevices(newSsdpDevices, searchTimeSeconds);

        lock (scanConfig.LockSsdpDevices)
        {
            // The whole shared dictionary is replaced under the lock that GetSsdpForIp also takes,
            // with a copy so the local instance is not the one stored.
            scanConfig.SsdpDevices = new Dictionary<string, SsdpDevice>(newSsdpDevices);
        }
    }

    /// <summary>
    /// Wait for the first discovery to run
    /// </summary>
    public void WaitForFirstDiscovery()
    {
        while (FirstSsdpRun)
        {
            // Polls every two seconds with no timeout, so this call never returns if the flag is
            // never cleared.
            Thread.Sleep(2000);
        }
    }

    /// <summary>
    /// Find devices
    /// </summary>
    /// <param name="ssdpDevices">Existing SsdpDevices to update or add</param>
    /// <param name="searchTimeSeconds">Amount of time (seconds) to search for devices</param>
    private void FindDevices(
        Dictionary<string, SsdpDevice> ssdpDevices,
        int searchTimeSeconds)
    {
        // keyValuePairs is replaced with a new dictionary for each reply, so each sub-device keeps
        // its own Headers instance.
        Dictionary<string, string> keyValuePairs = null;
        string address;
        var mainInfo = string.Empty;

        try
        {
            var computerName = Environment.GetEnvironmentVariable("COMPUTERNAME");
            // Without a COMPUTERNAME variable the method returns with no devices found and nothing
            // logged.
            if (string.IsNullOrEmpty(computerName)) return;

            // mainInfo gathers the machine name and addresses only for the error log in the outer
            // catch.
            mainInfo += "ComputerName: " + computerName + " " + Environment.NewLine;

            var hostAddress = System.Net.Dns.GetHostAddresses(computerName);
            Socket socket;

            // One socket per IPv4 address so the search goes out on each local interface; IPv6
            // addresses are skipped. Interfaces are searched one after another, so two addresses
            // with the default 30 seconds take about 60 seconds.
            foreach (var hostIpAddress in hostAddress.Where(address => address.AddressFamily == AddressFamily.InterNetwork))
            {
                mainInfo += "IP: " + hostIpAddress.ToString() + " " + Environment.NewLine;
                var ipEndPoint = new IPEndPoint(hostIpAddress, 0);
                var multicastEndPoint = new IPEndPoint(IPAddress.Parse("239.255.255.250"), 1900);
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                // Port 0 lets the OS pick a free local port, and unicast replies come back to that
                // port.
                socket.Bind(ipEndPoint);
                // Search request: ST ssdp:all asks every device and service to answer, MX:3 lets
                // responders wait up to 3 seconds, and the empty line ends the header block.
                var discovery = "M-SEARCH * HTTP/1.1\r\n" +
                                "HOST:239.255.255.250:1900\r\n" +
                                "MAN:\"ssdp:discover\"\r\n" +
                                "ST:ssdp:all\r\n" +
                                "MX:3\r\n" +
                                "\r\n";

                socket.SendTo(Encoding.UTF8.GetBytes(discovery), SocketFlags.None, multicastEndPoint);

                // One buffer is reused for every datagram; each Receive overwrites it and only the
                // first bytes-received bytes are decoded.
                const int bufferSize = 64000;
                var buffer = new byte[bufferSize];
                // The deadline is this start time plus searchTimeSeconds, both read from
                // dateTimeService.GetDatabaseDateTime.
                var searchStartTime = dateTimeService.GetDatabaseDateTime();

                // Polls Available with 5 ms sleeps instead of a blocking Receive, so the loop ends
                // at the deadline even when no reply arrives.
                while (dateTimeService.GetDatabaseDateTime() < searchStartTime.AddSeconds(searchTimeSeconds))
                {
                    if (socket.Available > 0)
                    {
                        var bytes = socket.Receive(buffer);
                        if (bytes > 0)
                        {
                            var response = Encoding.UTF8.GetString(buffer, 0, bytes);

                            if (!string.IsNullOrEmpty(response))
                            {
                                try
                                {
                                    // The first line is the status line, so lineIndex makes the
                                    // loop skip it and parse only header lines.
                                    var lineIndex = 0;
                                    keyValuePairs = new Dictionary<string, string>();
                                    foreach (var line in response.Split(["\r\n"], StringSplitOptions.RemoveEmptyEntries))
                                    {
                                        lineIndex += 1;
                                        if (lineIndex <= 1) continue;

                                        var lineParts = line.Split(new[] { ':' }, 2);

                                        if (lineParts.Length > 1 && !keyValuePairs.ContainsKey(lineParts[0].ToUpperInvariant()))
                                        {
                                            keyValuePairs.Add(lineParts[0].ToUpperInvariant(), lineParts[1].Trim());
                                        }
                                    }

                                    if (keyValuePairs.ContainsKey("LOCATION"))
                                    {
                                        var locationParts = keyValuePairs["LOCATION"].Split([':'], 3);
                                        address = string.Empty;

                                        if (locationParts.Length == 1)
                                        {
                                            address = keyValuePairs["LOCATION"];
                                            keyValuePairs["LOCATION"] = "http://" + address;
                                        }
                                        else if (locationParts.Length > 1)
                                        {
                                            address = MyStrings.Mid(locationParts[1], 2);
                                        }

                                        // Devices are keyed by that address; Server is taken from
                                        // the first reply seen for an address only.
                                        if (!ssdpDevices.ContainsKey(address))
                                        {
                                            ssdpDevices.Add(address, new SsdpDevice());
                                            ssdpDevices[address].IpAddress = address;

                                            if (keyValuePairs.ContainsKey("SERVER"))
                                            {
                                                ssdpDevices[address].Server = keyValuePairs["SERVER"];
                                            }
                                        }

                                        // Sub-devices are keyed by lower-cased LOCATION, so
                                        // repeated replies for the same description URL (one per
                                        // advertised type) collapse into one entry holding the
                                        // first reply's headers.
                                        if (!ssdpDevices[address].Subdevices.ContainsKey(keyValuePairs["LOCATION"].ToLowerInvariant()))
                                        {
                                            ssdpDevices[address].Subdevices.Add(keyValuePairs["LOCATION"].ToLowerInvariant(), new SsdpSubDevice());
                                            ssdpDevices[address].Subdevices[keyValuePairs["LOCATION"].ToLowerInvariant()].Location = keyValuePairs["LOCATION"];
                                            ssdpDevices[address].Subdevices[keyValuePairs["LOCATION"].ToLowerInvariant()].Headers = keyValuePairs;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A parse failure drops only this reply; the receive loop goes
                                    // on.
                                    Logger.Info(ex, "Error SSDP parsing line: " + response);
                                }
                            }
                        }
                    }

                    Thread.Sleep(5);
                }

                socket.Close();
            }
        }
        catch (Exception ex)
        {
            // Any exception outside the per-reply parsing ends the search for all remaining
            // addresses too; devices found so far stay in the dictionary.
            Logger.Info(ex, "Error SSDP during broadcast " + Environment.NewLine + " " + mainInfo);
        }
    }

    /// <summary>
    /// Check SSDP responses and get asset details
    /// </summary>
    /// <param name="scanningAsset">Asset object</param>
    public void CheckSsdp(IScanningAsset scanningAsset)
    {
        // The asset's IP string must match the address key exactly as it was cut from LOCATION.
        var ssdpDevice = GetSsdpForIp(scanningAsset.IpAddress, scanConfig);

        GetAssetInfo(scanningAsset, ssdpDevice);
    }

    /// <summary>
    /// Update the asset type, model, manufacturer based on SSDP device
    /// </summary>
    /// <param name="scanningAsset"></param>
    /// <param name="ssdpInfo"></param>
    public void GetAssetInfo(IScanningAsset scanningAsset, SsdpDevice ssdpInfo)
    {
        // Devices whose replies had no SERVER header get no enrichment at all.
        if (ssdpInfo == null) return;
        if (string.IsNullOrEmpty(ssdpInfo.Server)) return;

        var ssdpOutputList = new List<SsdpOutput>();
        SsdpOutput ssdpOutput;

        foreach (var subdevice in ssdpInfo.Subdevices)
        {
            ssdpOutput = new SsdpOutput(subdevice.Value);
            ssdpOutputList.Add(ssdpOutput);
        }

        if (ssdpOutputList.Any())
        {
            // Raw output reaches the debug info only when scanConfig.WWWHeaders is set.
            FormatAndAddRawOutput(scanningAsset, ssdpInfo, ssdpOutputList, scanConfig);

            var newDeviceType = SsdpParser.ParseDeviceType(ssdpOutputList, scanningAsset, scanConfig);

            // An unrecognised type leaves the asset's current AssetType in place.
            if (newDeviceType != AssetTypes.NoDeviceType)
            {
                scanningAsset.AssetType = newDeviceType;
            }

            // Only the first sub-device in enumeration order is used. Manufacturer and AssetName
            // use the default preferOverwrites, so a non-empty SSDP value replaces the current
            // one; the later fields keep any value the asset already has.
            scanningAsset.Manufacturer = DetectInfo(scanningAsset.Manufacturer, ssdpOutputList[0].DeviceDetails, "manufacturer"); // Prefer overwrites
            scanningAsset.AssetName = DetectInfo(scanningAsset.AssetName, ssdpOutputList[0].DeviceDetails, "friendlyName");
            scanningAsset.Model = DetectInfo(scanningAsset.Model, ssdpOutputList[0].DeviceDetails, "modelName", false);
            scanningAsset.Description = DetectInfo(scanningAsset.Description, ssdpOutputList[0].DeviceDetails, "modelDescription", false);
            if (scanningAsset.Description == scanningAsset.Model) scanningAsset.Description = string.Empty; // If description is putting the model again, remove
            scanningAsset.DeviceVersion = DetectInfo(scanningAsset.DeviceVersion, ssdpOutputList[0].DeviceDetails, "modelNumber", false);
            scanningAsset.SerialNumber = DetectInfo(scanningAsset.SerialNumber, ssdpOutputList[0].DeviceDetails, "serialNumber", false);

            // Passing null as the current value with preferOverwrites false yields the raw detail,
            // or null when the key is missing.
            scanningAsset.UpnpInfo = new BaseClasses.Upnp
            {
                DeviceType = DetectInfo(null, ssdpOutputList[0].DeviceDetails, "devicetype", false),
                FriendlyName = DetectInfo(null, ssdpOutputList[0].DeviceDetails, "friendlyName", false),
                Manufacturer = DetectInfo(null, ssdpOutputList[0].DeviceDetails, "manufacturer", false),
                ModelName = DetectInfo(null, ssdpOutputList[0].DeviceDetails, "modelName", false),
                SerialNumber = DetectInfo(null, ssdpOutputList[0].DeviceDetails, "serialNumber", false),
                ServiceTypeList = ssdpOutputList[0].ServiceTypes
            };
        }

        // The SERVER header serves as a fallback model, including when there were no sub-devices.
        if (string.IsNullOrEmpty(scanningAsset.Model))
        {
            scanningAsset.Model = ssdpInfo.Server;
        }
    }

    /// <summary>
    /// Detect correct information from details
    /// </summary>
    /// <param name="scanningAssetValue">Value to overwrite</param>
    /// <param name="details">Details to search</param>
    /// <param name="detailKey">Detail to find</param>
    /// <param name="preferOverwrites">True if overwrites are possible, false if value is ignored if one has been given</param>
    /// <returns>Details</returns>
    private static string DetectInfo(string scanningAssetValue, IReadOnlyDictionary<string, string> details, string detailKey, bool preferOverwrites = true)
    {
        var info = string.Empty;

        // The key is lower-cased before lookup, so "friendlyName" reads the "friendlyname" detail.
        // With overwrites, current "Acme" and detail "" gives "Acme", detail "Beta" gives "Beta";
        // without, current "X100" and detail "X200" gives "X100", and an empty current value gives
        // the detail.
        if (!details.ContainsKey(detailKey.ToLowerInvariant()))
        {
            return scanningAssetValue;
        }

        info = details[detailKey.ToLowerInvariant()];

        if (preferOverwrites)
        {
            if (string.IsNullOrEmpty(info)) return scanningAssetValue;
            else return info;
        }
        else
        {
            // Model number is not a good value to overwrite
            if (!string.IsNullOrEmpty(scanningAssetValue)) return scanningAssetValue;
        }

        return info;
    }

    /// <summary>
    /// Format and add raw output to debuginfo if enabled
    /// </summary>
    /// <param name="scanningAsset">Scanningasset</param>
    /// <param name="ssdpInfo">Info about the ssdp device that has been discovered</param>
    /// <param name="ssdpOutputList">List with output of headers and xml</param>
    /// <param name="scanConfig">Scan configuration object</param>
    private static void FormatAndAddRawOutput(
        IScanningAsset scanningAsset,
        SsdpDevice ssdpInfo,
        List<SsdpOutput> ssdpOutputList,
        IScanConfig scanConfig
    )
    {
        // Debug output is written only when scanConfig.WWWHeaders is on.
        if (!scanConfig.WWWHeaders) return;

        scanningAsset.DebugInfo.CustSSDPOutput = BaseClasses.ExtraDebugInfoEx.SetDebugField(scanningAsset.DebugInfo.CustSSDPOutput, ssdpInfo.Server, scanConfig);

        var output = new StringBuilder();

        foreach (var ssdpOutput in ssdpOutputList)
        {
            output.AppendLine(ssdpOutput.Location);
            output.AppendLine(ssdpOutput.HeadersFull);
            output.AppendLine(ssdpOutput.Xml);
            output.AppendLine();
        }

        // FormatXml parses the whole concatenated text as one XML document and falls back to the
        // text unchanged if that fails.
        scanningAsset.DebugInfo.CustSSDPXML = BaseClasses.ExtraDebugInfoEx.SetDebugField(scanningAsset.DebugInfo.CustSSDPXML, SsdpParser.FormatXml(output.ToString()), scanConfig);
    }

    /// <summary>
    /// Gets the ssdpdevice for an ip address out of the dictionary in scanconfig
    /// </summary>
    /// <param name="ipAddress">Ipaddress to check for ssdp device</param>
    /// <param name="scanConfig">Scan configuration object</param>
    /// <returns>Ssdp device</returns>
    private static SsdpDevice GetSsdpForIp(string ipAddress, IScanConfig scanConfig)
    {
        lock (scanConfig.LockSsdpDevices)
        {
            // Returns null when the IP was not seen in the latest discovery.
            return scanConfig.SsdpDevices.ContainsKey(ipAddress) ? scanConfig.SsdpDevices[ipAddress] : null;
        }
    }
}
