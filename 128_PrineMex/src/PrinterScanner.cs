/*
 * Reads printer status, serial number, page counters and per-supply toner levels over SNMP, and
 * stores them on the asset's printer record. ScanPrinter first clears the old status, page count
 * and toner list. It then sends two batched gets: one for fixed OIDs, and one for page-counter
 * OIDs chosen from the asset's object ID. Next it walks five supply columns whose base OIDs depend
 * on the manufacturer. Supplies are matched across the walks by appending each supply's index to
 * every column base. GetTonerColor turns color text or a toner name into a numeric code.
 * Exceptions are logged rather than rethrown, so a failed scan can leave the record partly filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.BL.SNMP;
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using SnmpSharpNet;

internal sealed class PrinterScanner
{
    /// <summary>
    /// Fixed OIDs read in the first batched get; the five serial-number OIDs are tried as fallbacks
    /// in the order used below.
    /// </summary>
    private static readonly Oid OidStatus = new(".1.3.6.1.2.1.43.16.5.1.2.1.1");
    private static readonly Oid OidPrintedPages1 = new(".1.3.6.1.2.1.43.10.2.1.4.1.1");
    private static readonly Oid OidSerialNumberMlb = new(".1.3.6.1.2.1.43.5.1.1.17.1");
    private static readonly Oid OidSerialNumberHpMlb = new(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.3.0");
    private static readonly Oid OidSerialNumberRicoh = new(".1.3.6.1.4.1.1602.1.2.1.4.0");
    private static readonly Oid OidSerialNumberLexmark = new(".1.3.6.1.4.1.1602.1.2.1.8.1.3.1.1");
    private static readonly Oid OidSerialNumberKyocera = new(".1.3.6.1.4.1.367.3.2.1.2.1.4.0");

    /// <summary>
    /// Scans a printer for supply information.
    /// </summary>
    public static void ScanPrinter(SnmpProvider provider, ScanningAsset gatherAssetInfo)
    {
        try
        {
            // The printer record is changed in place. Status, page count and toners are reset so
            // stale values cannot survive, but Serialnumber is not reset and serves as the last
            // fallback.
            Printer mprinter = gatherAssetInfo.MyPrinterInfo;
            mprinter.PrinterStatus = string.Empty;
            mprinter.PrintedPages = string.Empty;
            mprinter.Toners.Clear();

            // Both helpers return null for object IDs without a known prefix, so the second
            // request can end up with no OIDs in it.
            Oid oidTotalPages = GetOidTotalPrinterPages(gatherAssetInfo.ObjectID);
            Oid oidMonochromePages = GetOidMonochromePages(gatherAssetInfo.ObjectID);

            var wanted = new FixedPdu();
            wanted.VbList.Add(OidStatus);
            wanted.VbList.Add(OidPrintedPages1);
            wanted.VbList.Add(OidSerialNumberMlb);
            wanted.VbList.Add(OidSerialNumberHpMlb);
            wanted.VbList.Add(OidSerialNumberRicoh);
            wanted.VbList.Add(OidSerialNumberLexmark);
            wanted.VbList.Add(OidSerialNumberKyocera);

            Dictionary<Oid, AsnType> result = provider.Get(wanted);

            wanted = new FixedPdu();
            if (oidTotalPages is not null)
            {
                wanted.VbList.Add(oidTotalPages);
            }

            if (oidMonochromePages is not null)
            {
                wanted.VbList.Add(oidMonochromePages);
            }

            // The second request is sent even when neither page OID was added.
            var result2 = provider.Get(wanted);

            // The method returns early only when both replies are null or empty; one usable reply
            // is enough to go on.
            if (result == null || result.Count == 0)
            {
                if (result2 == null || result2.Count == 0)
                {
                    return;
                }
            }

            if (result != null)
            {
                // The first non-null string wins. The indexer is used without ContainsKey, so
                // every requested OID has to be present as a key; a missing one throws into the
                // outer handler.
                mprinter.Serialnumber = result[OidSerialNumberMlb].GetSnmpString() ??
                                                result[OidSerialNumberHpMlb].GetSnmpString() ??
                                                result[OidSerialNumberRicoh].GetSnmpString() ??
                                                result[OidSerialNumberLexmark].GetSnmpString() ??
                                                result[OidSerialNumberKyocera].GetSnmpString()  ??
                                                mprinter.Serialnumber;

                mprinter.PrinterStatus = result[OidStatus].GetSnmpString() ?? mprinter.PrinterStatus;
                mprinter.PrintedPages = result[OidPrintedPages1].GetSnmpString() ?? mprinter.PrintedPages;
            }

            if (result2 != null)
            {
                // The second reply is checked by key because either page OID may be null or absent
                // from the reply.
                if (oidTotalPages is not null && result2.ContainsKey(oidTotalPages))
                {
                    mprinter.PrintedColorPages = result2[oidTotalPages].GetSnmpString() ?? mprinter.PrintedColorPages;
                }

                if (oidMonochromePages is not null && result2.ContainsKey(oidMonochromePages))
                {
                    mprinter.PrintedMonoPages = result2[oidMonochromePages].GetSnmpString() ?? mprinter.PrintedMonoPages;
                }
            }

            // Manufacturer flags are case-insensitive prefix tests; the Xerox B210 test reads the
            // description instead of the manufacturer.
            var isLexmark = gatherAssetInfo.Manufacturer.StartsWith("lexmark", StringComparison.InvariantCultureIgnoreCase);
            var isRicoh = gatherAssetInfo.Manufacturer.StartsWith("ricoh", StringComparison.InvariantCultureIgnoreCase);
            var isMicroc = gatherAssetInfo.Manufacturer.StartsWith("microc", StringComparison.InvariantCultureIgnoreCase);
            var isBrotherB210 = gatherAssetInfo.Manufacturer.StartsWith("brother industries, ltd.", StringComparison.InvariantCultureIgnoreCase);
            var isXeroxB210 = gatherAssetInfo.Description.StartsWith("xerox b210", StringComparison.InvariantCultureIgnoreCase);

            // Remove everything behind "-" and the "-" itself for Lexmark specifically,
            // due to bug in the Lexmark SNMP default serials.
            if (isLexmark && !string.IsNullOrEmpty(mprinter.Serialnumber) && mprinter.Serialnumber.Contains('-') && !(mprinter.Serialnumber[0] == '-'))
            {
                Logger.LogSection(LogSection.SCANNERPRINTER, LogLevel.DEBUG, gatherAssetInfo, "Removing everything after the hyphen from Lexmark serialnumber " + mprinter.Serialnumber, type: LoggingType.Analysis);
                // The serial is cut at the first hyphen and trimmed, so "ABC123-01" becomes
                // "ABC123". A serial starting with a hyphen is left as it is, because the cut
                // would empty it.
                mprinter.Serialnumber = mprinter.Serialnumber.Substring(0, mprinter.Serialnumber.IndexOf('-')).Trim();
            }

            Logger.LogSection(LogSection.SCANNERPRINTER, LogLevel.DEBUG, gatherAssetInfo, "Starting " + (isLexmark ? "Lexmark" : isRicoh ? "Ricoh" : isMicroc ? "MicroC Design SLR" : isBrotherB210 ? "Brother Industries, Ltd." : isXeroxB210 ? "Xerox B210" : "") + " printer scan.", type: LoggingType.Analysis);
            Logger.LogSection(LogSection.SCANNERPRINTER, LogLevel.DEBUG, gatherAssetInfo, $"Serial: {mprinter.Serialnumber}, Status: {mprinter.PrinterStatus}, Pages: {mprinter.PrintedPages}", type: LoggingType.Analysis);

            string oidColorIndex;
            string oidSupplyDescription;
            string oidMaximumSupply;
            string oidRemainingSupply;
            string oidSupplyColor;

            // Ricoh uses its own supply table, which has no maximum-size column, so the size walk
            // is skipped for Ricoh.
            if (isRicoh)
            {
                oidColorIndex = ".1.3.6.1.4.1.367.3.2.1.2.24.1.1.4";
                oidSupplyDescription = ".1.3.6.1.4.1.367.3.2.1.2.24.1.1.3";
                oidMaximumSupply = null;
                oidRemainingSupply = ".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5";
                oidSupplyColor = ".1.3.6.1.4.1.367.3.2.1.2.24.1.1.2";
            }
            else
            {
                oidColorIndex = ".1.3.6.1.2.1.43.11.1.1.3";
                oidSupplyDescription = ".1.3.6.1.2.1.43.11.1.1.6";
                oidMaximumSupply = ".1.3.6.1.2.1.43.11.1.1.8";
                oidRemainingSupply = ".1.3.6.1.2.1.43.11.1.1.9";
                oidSupplyColor = ".1.3.6.1.2.1.43.12.1.1.4";
            }

            // The description walk drives the toner loop: one toner is built per entry, and its
            // count is passed to the other four walks.
            Dictionary<Oid, AsnType> supplyDescription = provider.Walk(oidSupplyDescription, string.Empty, 20);
            LogSnmpResults(gatherAssetInfo, "Toner names", supplyDescription);

            // For Ricoh this is an empty dictionary, which the loop ignores because Ricoh maxima
            // are fixed.
            Dictionary<Oid, AsnType> supplyOption = isRicoh ? new() : provider.Walk(oidMaximumSupply, string.Empty, supplyDescription.Count);
            LogSnmpResults(gatherAssetInfo, "Supply sizes", supplyOption);

            Dictionary<Oid, AsnType> remainingSupply = provider.Walk(oidRemainingSupply, string.Empty, supplyDescription.Count);
            LogSnmpResults(gatherAssetInfo, "Supply levels", remainingSupply);

            Dictionary<Oid, AsnType> supplyColor = provider.Walk(oidColorIndex, string.Empty, supplyDescription.Count);
            LogSnmpResults(gatherAssetInfo, "Color indices", supplyColor);

            Dictionary<Oid, AsnType> supplyColorString = provider.Walk(oidSupplyColor, string.Empty, supplyDescription.Count);
            LogSnmpResults(gatherAssetInfo, "Color names", supplyColorString);

            // Second attempt in case the snmpwalk doesn't work and we have an empty dictionary
            if (isBrotherB210 || isXeroxB210)
            {
                if (supplyDescription.Count == 0) supplyDescription = ReadPrinterProperty(provider, oidSupplyDescription);
                if (supplyOption.Count == 0) supplyOption = ReadPrinterProperty(provider, oidMaximumSupply);
                if (remainingSupply.Count == 0) remainingSupply = ReadPrinterProperty(provider, oidRemainingSupply);
                if (supplyColor.Count == 0) supplyColor = ReadPrinterProperty(provider, oidColorIndex);
                if (supplyColorString.Count == 0) supplyColorString = ReadPrinterProperty(provider, oidSupplyColor);
            }

            // A suffix is appended so the supply index can be concatenated directly. For supply 3
            // the remaining-level key becomes base+".3" on Ricoh, base+".0.3" on MicroC and
            // base+".1.3" otherwise.
            if (isRicoh)
            {
                oidMaximumSupply += ".";
                oidRemainingSupply += ".";
                oidSupplyColor += ".";
                oidColorIndex += ".";
            }
            // The microc printer asks for an extra 0
            else if (isMicroc)
            {
                oidMaximumSupply += ".0.";
                oidRemainingSupply += ".0.";
                oidSupplyColor += ".0.";
                oidColorIndex += ".0.";
            }
            else
            {
                oidMaximumSupply += ".1.";
                oidRemainingSupply += ".1.";
                oidSupplyColor += ".1.";
                oidColorIndex += ".1.";
            }

            Logger.LogSection(LogSection.SCANNERPRINTER, LogLevel.DEBUG, gatherAssetInfo, $"Found {supplyDescription.Count} toners.", type: LoggingType.Analysis);

            foreach (var toner in supplyDescription)
            {
                try
                {
                    var name = toner.Value.GetSnmpString() ?? string.Empty;
                    // The supply index is the last sub-identifier of the description OID, so a key
                    // ending in ".1.2" gives 2.
                    var number = (int)toner.Key.Last();

                    int max;
                    if (isRicoh)
                    {
                        // Ricoh levels are treated as percentages of a fixed 100.
                        max = 100;
                    }
                    else
                    {
                        // A size that is not an Integer32 gives 0. A missing size gives 100 when
                        // the size walk returned nothing at all, or -2 when other sizes came back.
                        if(supplyOption.ContainsKey(new Oid(oidMaximumSupply + number)))
                        {
                            max = supplyOption[new Oid(oidMaximumSupply + number)] as Integer32 is { } maxNum ? (int)maxNum : 0;
                        }
                        else
                        {
                            max = supplyOption.Count == 0 ? 100 : -2;
                        }
                    }

                    int remaining;
                    // A missing level counts as full (100); a level that is not an Integer32 gives
                    // 0.
                    if (remainingSupply.ContainsKey(new Oid(oidRemainingSupply + number)))
                    {
                        remaining = remainingSupply[new Oid(oidRemainingSupply + number)] as Integer32 is { } remainingNum ? (int)remainingNum : 0;
                    }
                    else
                    {
                        remaining = 100;
                    }

                    if (isRicoh && remaining == -100)
                    {
                        // 5 percent is a good value for when the toner is low on ricoh printers.
                        remaining = 5;
                    }

                    // Lexmark reports -3 for a low level; use 5 percent of the maximum instead.
                    if (isLexmark && remaining == -3)
                    {
                        // For example, a maximum of 2000 gives 100. A maximum of -2 gives 0,
                        // because integer division truncates -10/100 toward zero.
                        remaining = 5 * max / 100;
                    }

                    // Ricoh uses the supply number itself as the color index. Other printers read
                    // the color-index column, where a missing or non-integer value gives 0 and
                    // skips the color-name lookup.
                    int colorNumber = isRicoh
                                          ? number
                                          : supplyColor.ContainsKey(new Oid(oidColorIndex + number)) && supplyColor[new Oid(oidColorIndex + number)] as
                                                Integer32 is { } colorNum
                                              ? (int)colorNum
                                              : 0;

                    // Check supply color
                    string color;
                    if (colorNumber > 0)
                    {
                        // The color name is looked up by color index, not by supply number, so
                        // several supplies can share one color row.
                        color = supplyColorString.ContainsKey(new Oid(oidSupplyColor + colorNumber)) ? supplyColorString[new Oid(oidSupplyColor + colorNumber)].GetSnmpString() ?? string.Empty : string.Empty;
                    }
                    else
                    {
                        color = string.Empty;
                    }

                    // Check if the color name mentions a color
                    var colorNr = GetTonerColor(color);

                    // If it doesn't mention a color then check the toner name
                    if (colorNr <= 0)
                    {
                        // For example, an empty color with the name "Black Toner Cartridge" gives
                        // 1.
                        colorNr = GetTonerColor(name);
                    }

                    var printerToner = new Printer.Toner
                    {
                        Name = name,
                        Number = number,
                        MaximumTonerLevel = max,
                        RemainingTonerLevel = remaining,
                        Color = color,
                        ColorNr = colorNr
                    };

                    Logger.LogSection(LogSection.SCANNERPRINTER,
                        LogLevel.DEBUG,
                        gatherAssetInfo,
                        $"Found toner. Name: {printerToner.Name}, number: {printerToner.Number}, toner: {printerToner.RemainingTonerLevel}/{printerToner.MaximumTonerLevel}, color: {printerToner.Color}, color nr:{printerToner.ColorNr}",
                        type: LoggingType.Analysis);

                    // Toners with a negative maximum or level are dropped unless the level is -3
                    // or -2. For example, max -2 with level 50 is dropped, while max 100 with
                    // level -3 on a non-Lexmark printer is kept.
                    if ((printerToner.MaximumTonerLevel >= 0 && printerToner.RemainingTonerLevel >= 0) || (printerToner.RemainingTonerLevel == -3 || printerToner.RemainingTonerLevel == -2))
                    {
                        // We're going to accept -3 or -2 to mean 'low', that's what the printer says.
                        mprinter.Toners.Add(printerToner);
                    }
                }
                catch (Exception e)
                {
                    // A failure on one toner is logged and the loop moves on to the next supply.
                    Logger.DBG(gatherAssetInfo, e, $"Toner scanning for {toner.Key} - {toner.Value}");
                }
            }
        }
        catch (Exception e)
        {
            Logger.DBG(gatherAssetInfo, e, "Printer scanning");
        }
    }

    /// <summary>
    /// Gets base.1.1 through base.1.21 one by one and keeps only values that are non-null and whose
    /// text is not "null". The keys use the same ".1.i" form that the standard suffix expects
    /// later.
    /// </summary>
    private static Dictionary<Oid, AsnType> ReadPrinterProperty(
        SnmpProvider provider,
        string oidBase)
    {
        var result = new Dictionary<Oid, AsnType>();
        for (int i = 1; i < 22; i++)
        {
            string oidString = $"{oidBase}.1.{i}";
            AsnType value = provider.Get(oidString);

            if (value is not null &&
                !string.Equals(value.ToString(), "null", StringComparison.InvariantCultureIgnoreCase))
            {
                result.Add(new Oid(oidString), value);
            }
        }

        return result;
    }

#pragma warning disable MA0051
    
    /// <summary>
    /// Maps the enterprise prefix of the asset's object ID to a vendor total-page OID, trying
    /// prefixes in order; unknown prefixes return null.
    /// </summary>
    private static Oid GetOidTotalPrinterPages(string objectId)
    {
        if (objectId.StartsWith("1.3.6.1.4.1.11."))
        {
            return new Oid("1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.7.0");
        }

        if (objectId.StartsWith("1.3.6.1.4.1.674."))
        {
            return new Oid("1.3.6.1.4.1.641.2.1.5.3.0");
        }

        if (objectId.StartsWith("1.3.6.1.4.1.1602."))
        {
            return new Oid("1.3.6.1.4.1.1602.1.11.1.3.1.4.108");
        }

        if (objectId.StartsWith("1.3.6.1.4.1.253."))
        {
            return new Oid("1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.33");
        }

        if (objectId.StartsWith("1.3.6.1.4.1.367"))
        {
            return new Oid("1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.13");
        }

        return null;
    }

    /// <summary>
    /// Uses the same prefixes as GetOidTotalPrinterPages but returns the monochrome-page OID.
    /// </summary>
    private static Oid GetOidMonochromePages(string objectId)
    {
        if (objectId.StartsWith("1.3.6.1.4.1.11."))
        {
            return new Oid("1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.6.0");
        }

        if (objectId.StartsWith("1.3.6.1.4.1.674."))
        {
            return new Oid("1.3.6.1.4.1.641.2.1.5.2.0");
        }

        if (objectId.StartsWith("1.3.6.1.4.1.1602."))
        {
            return new Oid("1.3.6.1.4.1.1602.1.11.1.3.1.4.109");
        }

        if (objectId.StartsWith("1.3.6.1.4.1.253."))
        {
            return new Oid("1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.34");
        }

        if (objectId.StartsWith("1.3.6.1.4.1.367"))
        {
            return new Oid("1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.14");
        }

        return null;
    }
#pragma warning restore MA0051

    /// <summary>
    /// Strips NUL characters and lowercases the text, then returns the first matching code in the
    /// order tested. Bare digits "1" to "6" map directly, and any name starting with "toner" counts
    /// as black. Because green is tested before blue, "Blue-Green" gives 2.
    /// </summary>
    private static int GetTonerColor(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return 0;
        }

        name = name.Replace("\0", string.Empty).ToLowerInvariant();

        if (name.Contains("black") || name == "1" || name.StartsWith("toner"))
        {
            return 1;
        }

        if (name.Contains("green") || name == "2")
        {
            return 2;
        }

        if (name.Contains("cyan") || name == "3")
        {
            return 3;
        }

        if (name.Contains("yellow") || name == "4")
        {
            return 4;
        }

        if (name.Contains("magenta") || name == "5")
        {
            return 5;
        }

        if (name.Contains("blue") || name == "6")
        {
            return 6;
        }

        if (name.Contains("orange"))
        {
            return 7;
        }

        if (name.Contains("red"))
        {
            return 8;
        }

        if (name.Contains("grey") || name.Contains("gray"))
        {
            return 9;
        }

        return 0;
    }

    /// <summary>
    /// Writes one debug line of key = value pairs; an empty dictionary logs only the label and
    /// colon.
    /// </summary>
    private static void LogSnmpResults(ScanningAsset gatherAssetInfo, string name, Dictionary<Oid, AsnType> results)
    {
        Logger.LogSection(
            LogSection.SCANNERPRINTER,
            LogLevel.DEBUG,
            gatherAssetInfo,
            name + ": " + string.Join(", ", results.Select(kv => $"{kv.Key} = {kv.Value}")),
            type: LoggingType.Analysis);
    }
}
