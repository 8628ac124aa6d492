/*
 * Recognizes particular devices from scan evidence: the HTTP page title, the HTTP Server header
 * and lines of certificate information, one vendor per method. Each TryIdentify method checks its
 * signals in a fixed order and stops at the first hit. On a hit it writes AssetType, and usually
 * Model and Manufacturer, straight onto the asset and returns true. On no match it returns false
 * and leaves the asset unchanged. The methods share no state, so a caller can try them in any
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Strings;

internal static class DeviceFingerprints
{
    /// <summary>
    /// All three title prefixes are matched ignoring case, and a match overwrites the model and
    /// manufacturer even if they are already set.
    /// </summary>
    public static bool TryIdentifyHpIlo(IScanningAsset scanningAsset)
    {
        if (!string.IsNullOrEmpty(scanningAsset.HttpTitle))
        {
            if (scanningAsset.HttpTitle.StartsWith("hp integrated lights-out", StringComparison.InvariantCultureIgnoreCase) ||
                scanningAsset.HttpTitle.StartsWith("integrated lights-out", StringComparison.InvariantCultureIgnoreCase) ||
                scanningAsset.HttpTitle.StartsWith("ilo", StringComparison.InvariantCultureIgnoreCase))
            {
                scanningAsset.AssetType = AssetTypes.OutOfBand;
                scanningAsset.Model = "HP Integrated Lights-Out";
                scanningAsset.Manufacturer = "Hewlett Packard";
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Searches the certificate lines for one whose Mid(13, 7) text equals "linksys", ignoring
    /// case. The first such line supplies the model, and the manufacturer is recorded as Cisco
    /// Systems.
    /// </summary>
    public static bool TryIdentifyCisco(IScanningAsset scanningAsset, List<string> certInformation)
    {
        if (certInformation.IsNullOrEmpty())
        {
            return false;
        }

        string matchingLine = certInformation.FirstOrDefault(a => string.Equals(a.Mid(13, 7), "linksys", StringComparison.InvariantCultureIgnoreCase));
        if (matchingLine == null)
        {
            return false;
        }

        scanningAsset.AssetType = AssetTypes.Firewall;
        // The model is what Mid(13) returns for that line, trimmed, with double-quote characters
        // replaced by an empty string.
        scanningAsset.Model = MyStrings.Replace(matchingLine.Mid(13).Trim(), @"""", string.Empty);
        scanningAsset.Manufacturer = "Cisco Systems";
        return true;
    }

    public static bool TryIdentifyIbmImm(IScanningAsset scanningAsset, List<string> certInformation)
    {
        // The trimmed title is tried before the certificate lines, so leading spaces do not block
        // a match, and a title hit returns without reading the certificates.
        if (!string.IsNullOrEmpty(scanningAsset.HttpTitle) && scanningAsset.HttpTitle.Trim().StartsWith("imm", StringComparison.InvariantCultureIgnoreCase))
        {
            scanningAsset.AssetType = AssetTypes.OutOfBand;
            scanningAsset.Model = "IBM Integrated Management Module";
            scanningAsset.Manufacturer = "IBM";
            return true;
        }

        if (!certInformation.IsNullOrEmpty())
        {
            // Fallback: any certificate line containing cn=imm, in any case, gives the same result
            // as the title match.
            if (certInformation.Any(a => a.CaseInsensitiveContains("cn=imm")))
            {
                scanningAsset.AssetType = AssetTypes.OutOfBand;
                scanningAsset.Model = "IBM Integrated Management Module";
                scanningAsset.Manufacturer = "IBM";
                return true;
            }
        }

        return false;
    }

    public static bool TryIdentifySynology(IScanningAsset scanningAsset, List<string> certInformation)
    {
        // Certificate evidence is tried before the title. Neither branch sets Model, so an
        // existing model is kept.
        if (!certInformation.IsNullOrEmpty())
        {
            if (certInformation.Any(a => a.CaseInsensitiveContains("CN=Synology Inc. CA,")))
            {
                scanningAsset.AssetType = AssetTypes.Nas;
                scanningAsset.Manufacturer = "Synology Incorporated";
                return true;
            }
        }

        if (!string.IsNullOrEmpty(scanningAsset.HttpTitle))
        {
            // The title must contain the HTML entity &nbsp; written out literally, so a title with
            // an ordinary space between the two words does not match.
            if (scanningAsset.HttpTitle.CaseInsensitiveContains("Synology&nbsp;DiskStation"))
            {
                scanningAsset.AssetType = AssetTypes.Nas;
                scanningAsset.Manufacturer = "Synology Incorporated";
                return true;
            }
        }

        return false;
    }

    public static bool TryIdentifyChromecast(IScanningAsset scanningAsset, List<string> certInformation)
    {
        // Only the certificate lines are consulted. A null or empty list, or no line containing
        // CN=Chromecast, returns false, and Model is never touched.
        if (certInformation.IsNullOrEmpty() || !certInformation.Any(o => o.CaseInsensitiveContains("CN=Chromecast")))
        {
            return false;
        }

        scanningAsset.AssetType = AssetTypes.MediaDevice;
        scanningAsset.Manufacturer = "Google, Inc.";
        return true;
    }

    /// <summary>
    /// Tries three signals in order: the title prefix, then the Server header prefix, then a
    /// certificate line with cn=idrac. Each hit sets the asset type but fills Manufacturer only
    /// when it is blank, so a manufacturer found earlier survives. Model is never set.
    /// </summary>
    public static bool TryIdentifyDellIdrac(IScanningAsset scanningAsset, List<string> certInformation)
    {
        if (!string.IsNullOrEmpty(scanningAsset.HttpTitle))
        {
            if (scanningAsset.HttpTitle.StartsWith("remote access controller", StringComparison.InvariantCultureIgnoreCase))
            {
                scanningAsset.AssetType = AssetTypes.OutOfBand;
                if (string.IsNullOrWhiteSpace(scanningAsset.Manufacturer))
                {
                    scanningAsset.Manufacturer = "Dell";
                }

                return true;
            }
        }

        if (scanningAsset.HttpServer.StartsWith("rac_one_http", StringComparison.InvariantCultureIgnoreCase))
        {
            scanningAsset.AssetType = AssetTypes.OutOfBand;
            if (string.IsNullOrWhiteSpace(scanningAsset.Manufacturer))
            {
                scanningAsset.Manufacturer = "Dell";
            }

            return true;
        }

        if (!certInformation.IsNullOrEmpty())
        {
            if (certInformation.Any(a => a.CaseInsensitiveContains("cn=idrac")))
            {
                scanningAsset.AssetType = AssetTypes.OutOfBand;
                if (string.IsNullOrWhiteSpace(scanningAsset.Manufacturer))
                {
                    scanningAsset.Manufacturer = "Dell";
                }

                return true;
            }
        }

        return false;
    }

    public static bool TryIdentifyXenServer(IScanningAsset scanningAsset)
    {
        if (!string.IsNullOrEmpty(scanningAsset.HttpTitle) && (scanningAsset.HttpTitle.CaseInsensitiveContains("xenserver") || scanningAsset.HttpTitle.CaseInsensitiveContains("citrix hypervisor")))
        {
            scanningAsset.AssetType = AssetTypes.Hypervisor;
            // A blank Model is cut from the title starting at the first case-insensitive match of
            // the keyword, and xenserver is preferred when both keywords appear. For example,
            // "Welcome to XenServer 7.1" gives "XenServer 7.1". An existing model is kept.
            if (string.IsNullOrWhiteSpace(scanningAsset.Model))
            {
                if (scanningAsset.HttpTitle.CaseInsensitiveContains("xenserver"))
                {
                    scanningAsset.Model = scanningAsset.HttpTitle.Substring(scanningAsset.HttpTitle.IndexOf("xenserver", StringComparison.InvariantCultureIgnoreCase)).Trim();
                }
                else if (scanningAsset.HttpTitle.CaseInsensitiveContains("citrix hypervisor"))
                {
                    scanningAsset.Model = scanningAsset.HttpTitle.Substring(scanningAsset.HttpTitle.IndexOf("citrix hypervisor", StringComparison.InvariantCultureIgnoreCase)).Trim();
                }
            }

            return true;
        }

        return false;
    }

    public static bool TryIdentifyWindowsCe(IScanningAsset scanningAsset)
    {
        // The Server header is checked before the title, and either match gives the same asset
        // type, model and manufacturer.
        if (scanningAsset.HttpServer.StartsWith("microsoft-wince", StringComparison.InvariantCultureIgnoreCase))
        {
            scanningAsset.AssetType = AssetTypes.MobilePhone;
            scanningAsset.Model = "Windows CE";
            scanningAsset.Manufacturer = "Microsoft";
            return true;
        }

        if (!string.IsNullOrEmpty(scanningAsset.HttpTitle) && scanningAsset.HttpTitle.StartsWith("windows ce", StringComparison.InvariantCultureIgnoreCase))
        {
            scanningAsset.AssetType = AssetTypes.MobilePhone;
            scanningAsset.Model = "Windows CE";
            scanningAsset.Manufacturer = "Microsoft";
            return true;
        }

        return false;
    }

    public static bool TryIdentifyNetApp(IScanningAsset scanningAsset)
    {
        // Unlike the other checks, this prefix test is case-sensitive and uses the current
        // culture, so "netapp/" does not match. Only AssetType is changed.
        if (!scanningAsset.HttpServer.StartsWith("NetApp/"))
        {
            return false;
        }

        scanningAsset.AssetType = AssetTypes.Disk;
        return true;
    }

    public static bool TryIdentifyAmxSpx(IScanningAsset scanningAsset)
    {
        if (string.IsNullOrEmpty(scanningAsset.HttpTitle) || !scanningAsset.HttpTitle.Trim().StartsWith("is-spx", StringComparison.InvariantCultureIgnoreCase))
        {
            return false;
        }

        scanningAsset.AssetType = AssetTypes.Accessory;
        // The # is searched for in the untrimmed title, and the model is the trimmed text before
        // it, so "IS-SPX-1000 #5" gives "IS-SPX-1000". A title with no #, or with # as its last
        // character, gets the fixed model IS-SPX.
        int index = scanningAsset.HttpTitle.IndexOf('#');
        if (index < 0 || index >= scanningAsset.HttpTitle.Length - 1)
        {
            // title is not what is expected, just default to something to prevent exceptions
            scanningAsset.Model = "IS-SPX";
        }
        else
        {
            scanningAsset.Model = scanningAsset.HttpTitle.Remove(index).Trim();
        }

        scanningAsset.Manufacturer = "AMX";
        return true;
    }

    public static bool TryIdentifyHpBladeOa(IScanningAsset scanningAsset, List<string> certInformation)
    {
        // Matches when any certificate line contains ou=onboard administrator, ignoring case. The
        // model and manufacturer are overwritten.
        if (!certInformation.IsNullOrEmpty() && certInformation.Any(a => a.CaseInsensitiveContains("ou=onboard administrator")))
        {
            scanningAsset.AssetType = AssetTypes.OutOfBand;
            scanningAsset.Model = "BladeSystem Onboard Administrator";
            scanningAsset.Manufacturer = "HP";
            return true;
        }
        return false;
    }
}
