/*
 * Checks whether a scanned network asset answers as a cast device, and if so fills in its identity
 * from the device's JSON. It checks TCP port 8008, fetches the device info over HTTP on that port,
 * and requires the keys cast_build_revision, mac_address and name. It then copies manufacturer,
 * type, MAC, serial number, name, model, build revision, timezone and uptime onto the asset. It
 * returns true only on that full path, and any exception is logged at debug level and yields
 * false. ParseJsonObject turns missing tokens into empty strings, so the assignments never receive
 * null.
 */
using System;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.IpScanning;
using Newtonsoft.Json.Linq;

internal static class ChromecastProbe
{
    public static bool TryReadChromecast(IScanningAsset asset)
    {
        try
        {
            // The port is checked first so that no HTTP request is made when port 8008 is closed.
            if (!asset.PortScanner.CheckOpenPortTcp(8008))
            {
                return false;
            }

            var json = HttpUtils.DownloadString("http://" + asset.IpAddress + ":8008" +
                                                "/setup/eureka_info?options=detail");
            if (json == null || string.IsNullOrEmpty(json))
            {
                return false;
            }

            var req = JObject.Parse(json);

            // All three keys must be present, or the response is not treated as a cast device and
            // the asset is left untouched.
            if (req["cast_build_revision"] == null || req["mac_address"] == null || req["name"] == null)
            {
                return false;
            }

            // A missing manufacturer becomes an empty string, so the test below fails and the
            // asset becomes SmartSpeakerAsset. For example, "Google Inc." lowercases to contain
            // "google", so the asset becomes ChromecastAsset and gets the fixed manufacturer name.
            asset.Manufacturer = ParseJsonObject(req["detail"]?["manufacturer"]);
            if (asset.Manufacturer.ToLowerInvariant().Contains("google"))
            {
                asset.AssetType = AssetTypes.ChromecastAsset;
                asset.Manufacturer = "Google, Inc.";
            }
            else
            {
                asset.AssetType = AssetTypes.SmartSpeakerAsset;
            }

            asset.MacAddresses.AddLast(ParseJsonObject(req["mac_address"]));
            // The serial number is filled with the same MAC value.
            asset.SerialNumber = ParseJsonObject(req["mac_address"]);
            asset.AssetName = ParseJsonObject(req["name"]);
            asset.Model = ParseJsonObject(req["detail"]?["model_name"]);
            if (asset.Model == "Eureka Dongle" && asset.AssetType == AssetTypes.ChromecastAsset)
            {
                asset.Model = "Chromecast";
            }

            asset.HardwareVersion = ParseJsonObject(req["cast_build_revision"]).Trim();
            if (asset.AssetType == AssetTypes.ChromecastAsset)
            {
                asset.Location = ParseJsonObject(req["timezone"]);
            }

            try
            {
                // The value is parsed as a double and truncated, so "1234.9" gives 1234. An empty
                // or non-numeric value throws here and leaves Uptime as it was, without failing
                // the probe.
                asset.Uptime = (long)Convert.ToDouble(ParseJsonObject(req["uptime"]));
            }
            catch
            {
                // ignore
            }

            return true;
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "Error during check chromecast");
        }

        return false;
    }


    /// <summary>
    /// A null token gives an empty string, and anything else gives its trimmed string form.
    /// </summary>
    private static string ParseJsonObject(object o)
    {
        if (o == null)
        {
            return string.Empty;
        }

        return o.ToString().Trim();
    }
}
