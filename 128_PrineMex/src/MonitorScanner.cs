/*
 * Collects the monitors attached to a scanned Windows asset and stores them as monitor rows,
 * monitor assets and computer-to-monitor relations. RunAssetScan lists display devices through
 * WMI, reads each device's EDID registry value, decodes the manufacturer id, product code and
 * manufacture date, and resolves serial and model from the EDID descriptors, with WmiMonitorID as
 * fallback. The Monitor list, with model suffixes stripped, then goes to RunMonitorScan.
 * RunMonitorScan synchronises tblmonitor, hands each monitor asset to IpScanner.ProcessAsset,
 * renames assets whose serial changed and upserts type 3 relations. Static helpers decide which
 * serials are unusable or placeholders and which stored serial an older agent's monitor keeps.
 */
using log4net;
using Miletra.EF.Toolkit;
using Miletra.FeatureToggles;
using Miletra.Scanning;
using Miletra.Scanning.Extensions;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.ExtendedDisplay;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.SerialNumbers;
using PrineMex.Utilities.Strings;
using PrineMex.Database;
using PrineMex.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Text;

    /// <summary>
    /// Handles gathering and processing monitor data for a given asset.
    /// </summary>
    internal sealed class MonitorScanner : IAssetMonitorScanner
    {
        /// <summary>
        /// Collaborators are injected once and checked for null in the constructor, so every method
        /// can use them without further null checks.
        /// </summary>
        private readonly IScanConfig _scanConfig;
        private readonly IDB _db;
        private readonly IScanningBase _scanningCore;
        private readonly IDateTimeService _dateTimeService;
        private readonly IAssetFactory _assetFactory;
        private readonly IExtendedDisplayManager _extendedDisplayManager;
        private readonly IDbContextFactory _dbContextFactory;

        public MonitorScanner(
            IScanConfig scanConfig,
            IDB db,
            IScanningBase scanningCore,
            IDateTimeService dateTimeService,
            IAssetFactory assetFactory,
            IExtendedDisplayManager extendedDisplayManager,
            IDbContextFactory dbContextFactory)
        {
            // Each dependency is mandatory: a null argument throws at construction instead of
            // failing later in the middle of a scan.
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _scanningCore = scanningCore ?? throw new ArgumentNullException(nameof(scanningCore));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _assetFactory = assetFactory ?? throw new ArgumentNullException(nameof(assetFactory));
            _extendedDisplayManager = extendedDisplayManager ?? throw new ArgumentNullException(nameof(extendedDisplayManager));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        }

        /// <summary>
        /// Four-byte headers matched with SequenceEqual against the start of an 18-byte EDID
        /// display descriptor, in the base block by GetEdidItems and in extension blocks by
        /// ReadSerialFromExtensionBlocks.
        /// </summary>
        private static readonly byte[] SerialNumberDescriptorId = { 0x00, 0x00, 0x00, 0xFF };
        private static readonly byte[] ProductNameId = { 0x00, 0x00, 0x00, 0xFC };
        private static readonly byte[] DataStringDescriptorId = { 0x00, 0x00, 0x00, 0xFE };

        // A monitor EDID carries at least the base 128-byte block.
        private const int MinimumEdidLength = 128;

        // New monitor assets are only created for LsPush agents of at least this version.
        private static readonly Version MinimumMonitorAssetVersion = new(9, 0, 0, 0);

        // Numeric serial numbers that monitors report instead of a real serial number.
        private static readonly HashSet<uint> InvalidSerialNumbers = new()
        {
            16780800u,
            16777216u,
            65536u,
            305419896u,
            2290649088u,
            507468089u,
            1735156332u,
            1634533376u,
            65441u,
            2230002u,
            20000080u,
            6666u,
            1025u,
            1001u
        };

        /// <summary>
        /// Entry point for one asset: gate on OkToScan, list monitors, decode each one, strip model
        /// suffixes, store everything, then record the scan time. A failure on one monitor only
        /// drops that monitor; any other exception goes to HandleConnectionError and the last scan
        /// time is not updated.
        /// </summary>
        public void RunAssetScan(ScanningAsset asset, string scanTypeTable, IDbConnection sqlCon)
        {
            if (!asset.OkToScan(scanTypeTable))
            {
                return;
            }

            // Taken before any WMI work, so the stored last scan time is the moment the scan
            // started.
            var currentDateTime = _dateTimeService.GetDatabaseDateTime();

            var monitors = new List<Monitor>();

            try
            {
                // An empty list is also what a failed WMI query returns, so both cases end here
                // without touching the database.
                var desktopMonitors = GetDesktopMonitorsAvailable(asset);

                if (desktopMonitors.Count == 0)
                {
                    // LastScanDate column in Scanning or Lan/UpdateLastScan will take care of handling last scan
                    return;
                }

                foreach (var desktopMonitor in desktopMonitors)
                {
                    try
                    {
                        // Monitors that pass every check are appended to the shared list; the call
                        // may also return without adding anything.
                        AppendMonitorInformation(asset, desktopMonitor, monitors);
                    }

                    catch (Exception ex)
                    {
                        // Logged at Info rather than treated as an error, so the scan of the
                        // remaining monitors and the database update still go ahead.
                        Logger.LogSection(LogSection.HWScanning, LogLevel.Info, asset,
                            $"Monitor {desktopMonitor.PNPDEviceID} left out of the scan: {ex.GetType().Name}: {ex.Message}");
                    }
                }

                // Runs after all monitors are appended; IsDuplicateMonitor compares serial,
                // manufacturer and device id, so stripping the model at this point does not change
                // which monitors count as duplicates.
                FixMonitorModels(monitors);

                // Called with its default flags, so KeepOlderMonitorsLinked is skipped and
                // IsLsPushNewEnough returns true for this path.
                RunMonitorScan(monitors, asset, sqlCon);

                asset.UpdateLastScan(scanTypeTable, currentDateTime, sqlCon, DB.Instance);
            }
            catch (Exception e)
            {
                _scanningCore.HandleConnectionError(e, asset, scanTypeTable, sqlCon);
            }
        }

        /// <summary>
        /// Returns one DesktopMonitor per WMI display entry, or an empty list when the query
        /// throws.
        /// </summary>
        private static List<DesktopMonitor> GetDesktopMonitorsAvailable(ScanningAsset asset)
        {
            var desktopMonitors = new List<DesktopMonitor>();

            // For Win2000 assets Win32_DesktopMonitor is queried; otherwise PnP entities whose
            // device id starts with DISPLAY\. The C# literal DISPLAY\\\\% becomes the WQL text
            // DISPLAY\\%, where the doubled backslash stands for one backslash.
            var query = asset.IsWin2000
                ? "select PNPDEviceID,name,monitormanufacturer from win32_desktopmonitor"
                : "select PNPdeviceid ,name,manufacturer  from Win32_PnPEntity where PNPdeviceid like 'DISPLAY\\\\%'";

            // The disposer owns the WMI objects returned by Get and releases them when the method
            // leaves, including on the early return in the catch block.
            using var wmiDisposer = new ManagementObjectDisposer();

            var enumerationOptions = ManagementObjectDisposer.DefaultEnumerationSettings;

            try
            {
                foreach (ManagementObject wmiObject in wmiDisposer.Get(query, asset.WmiInfo.OmsWMI, enumerationOptions)
                             .OfType<ManagementObject>())
                {
                    // Entries without a PNP device id are skipped because that id builds the
                    // registry path and the WmiMonitorID filter later; names containing
                    // hypervmonitor, in any case, are also left out.
                    if (wmiObject != null && !string.IsNullOrEmpty((string)wmiObject["PNPDEviceID"]) && !wmiObject["name"].ToString().CaseInsensitiveContains("hypervmonitor"))
                    {
                        desktopMonitors.Add(new DesktopMonitor
                        {
                            Model = (string)wmiObject["name"],
                            MonitorManufacturer = (string)wmiObject["manufacturer"],
                            PNPDEviceID = (string)wmiObject["PNPDEviceID"]
                        });
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is only logged at debug level, and the caller sees the same empty
                // list as when no monitor exists.
                Logger.DBG(asset, e);
                return new List<DesktopMonitor>();
            }

            return desktopMonitors;
        }

        /// <summary>
        /// Reads the EDID of one display device from the registry, decodes its fixed fields and
        /// appends a Monitor when a usable serial results. Nothing is added when the EDID is
        /// missing, too short, from a TeamViewer device without serial, or rejected by the second
        /// overload.
        /// </summary>
        private void AppendMonitorInformation(ScanningAsset asset, DesktopMonitor desktopMonitor,
            List<Monitor> monitors)
        {
            //
            //       Range    # of Bytes   Range    # of Bytes   Standard Usage   Field Name
            //------------------------------------------------------------------------------
            //       0-39         40        n/a         n/a    Yes              Header
            //      40-41          2        0           7      Yes              Day of Manufacture
            //      40-41          2        8           16     Yes              Year of Manufacture

            const string monitorRegistryPath = "SYSTEM\\CurrentControlSet\\Enum\\";

            // The PNP device id is used as a registry subpath, so its backslashes map directly
            // onto the Enum key hierarchy.
            var registryKey = monitorRegistryPath + desktopMonitor.PNPDEviceID + "\\";

            const RegHive currentMachineHive = RegHive.HKEY_LOCAL_MACHINE;
            const string edidSubKey = "\\Device Parameters\\";
            const string edidValueName = "EDID";

            // Reads the EDID binary value from HKEY_LOCAL_MACHINE through the asset's WMI
            // connection; a null result means the value could not be read.
            var edidBinaryValue = asset.WmiInfo.GetBinaryValue(currentMachineHive, registryKey + edidSubKey, edidValueName);

            //Edid is null or data (this is data from file. hardcoded in here for compare)
            if (edidBinaryValue is null || (System.Text.Encoding.ASCII.GetString(edidBinaryValue) == "EDID Not Available"))
            {
                return;
            }

            // Guard against truncated or malformed EDID blobs: the parsing below reads
            // fixed offsets within the 128-byte base block, so anything shorter
            // would throw and drop the monitor from the scan.
            if (!HasValidEdid(edidBinaryValue))
            {
                // Logged at Debug level only, since a short EDID is a normal reason to skip a
                // monitor rather than an error.
                Logger.LogSection(LogSection.HWScanning, LogLevel.Debug, asset,
                    $"Monitor {desktopMonitor.PNPDEviceID} skipped: its EDID has {edidBinaryValue.Length} bytes, less than the {MinimumEdidLength}-byte base block");
                return;
            }

            // Result is a tuple of string (serial number), string (model), string (previous serial number), bool (serial from edid text).
            // The previous serial number is only set when the serial came from an EDID extension block.
            var manufacturerInfoTuple = GetManufacturerInfoFromEdid(asset, desktopMonitor, edidBinaryValue);

            // Item1 to Item4 follow the tuple order of GetManufacturerInfoFromEdid: serial, model,
            // previous serial, serial taken from EDID text.
            var serialNumber = manufacturerInfoTuple.Item1;
            var modelNumber = manufacturerInfoTuple.Item2;
            var previousSerialNumber = manufacturerInfoTuple.Item3;
            var serialFromEdidText = manufacturerInfoTuple.Item4;

            // Bytes 15 down to 12 as two-digit hex, most significant first: bytes 12 to 15 holding
            // 78 56 34 12 give "12345678".
            var edidSerialNumber = "" + edidBinaryValue[15].ToString("X2") + edidBinaryValue[14].ToString("X2") + edidBinaryValue[13].ToString("X2") + edidBinaryValue[12].ToString("X2");
            // Values of 52 or more are clamped to 52, so the date computed below stays within the
            // manufacture year plus at most 364 days.
            var weekOfManufacture = edidBinaryValue[16] < 52 ? edidBinaryValue[16] : 52;
            // The EDID year byte counts from 1990: a byte value of 30 adds 30 years to 1990.
            var yearOfManufacture = edidBinaryValue[17] + 1990;

            // Despite their names, bytes 8 and 9 together hold the three packed manufacturer
            // letters decoded below.
            var mfg_manufacturer = edidBinaryValue[8];
            var mfg_productCode = edidBinaryValue[9];

            //First 2 bytes are combined into a big endian value
            //Most significant bit is always 0, the remaining 15 bits are the compressed code, coded in  3 x 5 bits
            var firstChar = (mfg_manufacturer & 0b11111100) >> 2;
            // The second letter straddles both bytes: its top two bits are the low bits of byte 8
            // and its low three bits the top bits of byte 9.
            var secondChar = ((mfg_manufacturer & 0b00000011) << 3) + ((mfg_productCode & 0b11100000) >> 5);
            // Example: bytes 8 and 9 of 0x04 and 0x43 give codes 1, 2 and 3, which the next line
            // turns into the letters A, B and C.
            var thirdChar = mfg_productCode & 0b00011111;

            // Adding 64 maps code 1 to 'A' up to code 26 to 'Z'; this three-letter id also becomes
            // the KeyManufacturer used in asset identities.
            var vesaManufacturerId = string.Empty + (char)(firstChar + 64) + (char)(secondChar + 64) + (char)(thirdChar + 64);

            // Byte 11 is the high byte and byte 10 the low byte: 0x12 and 0x34 give 0x1234.
            var edidProductCode = (edidBinaryValue[11] << 8) + edidBinaryValue[10];
            // Hex without padding, so product code 0x00A0 becomes "A0"; this string is the
            // DeviceId used by IsDuplicateMonitor.
            var deviceId = edidProductCode.ToString("X");

            Logger.LogSection(LogSection.HWScanning, LogLevel.Debug, asset,
                "Found monitor from manufacturer '" + vesaManufacturerId + "' with models '" + desktopMonitor.Model + "', '" + modelNumber + "' and serials '" + serialNumber + "', '" + edidSerialNumber + "'");

            // The resolved serial and the previous serial go through the same fix with the same
            // hex serial, VESA id and model, so both identities stay comparable in
            // GetIdentityChange.
            serialNumber = MonitorSerialNumberFixes.FixSerial(serialNumber, edidSerialNumber, vesaManufacturerId, modelNumber);
            previousSerialNumber = MonitorSerialNumberFixes.FixSerial(previousSerialNumber, edidSerialNumber, vesaManufacturerId, modelNumber);

            // Devices whose WMI manufacturer mentions teamviewer are dropped without a serial;
            // with one, their manufacturer is blanked so the second overload falls back to the
            // EDID model and VESA id.
            if (!string.IsNullOrWhiteSpace(desktopMonitor.MonitorManufacturer) && desktopMonitor.MonitorManufacturer.ToLowerInvariant().Contains("teamviewer"))
            {
                if (string.IsNullOrWhiteSpace(serialNumber))
                {
                    return;
                }

                desktopMonitor.MonitorManufacturer = string.Empty;
            }

            // Week w becomes January 1 of the year plus 7 * w days; a year byte of 30 and week
            // byte of 10 give 70 days into 1990 + 30. The result is never default(DateTime) here,
            // since the year is at least 1990.
            var manufacturedDate = new DateTime(yearOfManufacture, 1, 1).AddDays(7 * weekOfManufacture);

            // Calls the overload that filters, translates the serial, deduplicates and builds the
            // Monitor entry.
            AppendMonitorInformation(
                serialNumber,
                previousSerialNumber,
                serialFromEdidText,
                vesaManufacturerId,
                modelNumber,
                deviceId,
                manufacturedDate,
                desktopMonitor,
                monitors);
        }

        /// <summary>
        /// Strips a trailing parenthesised suffix from each model in place, before the models are
        /// stored or used as asset models.
        /// </summary>
        private static void FixMonitorModels(List<Monitor> monitors)
        {
            foreach (var monitor in monitors)
            {
                monitor.Model = StripModelSuffix(monitor.Model);
            }
        }

        /// <summary>
        /// Removes the last "(...)" group when the string ends with ')' and that group does not
        /// start at index 0. "Monitor X (a) (b)" becomes "Monitor X (a)", while "(Standard)" and
        /// null are returned unchanged.
        /// </summary>
        internal static string? StripModelSuffix(string? inputString)
        {
            if (inputString != null && inputString.EndsWith(')'))
            {
                const int parenthesisMinLocation = 0;

                var locationOfParenthesis = inputString.LastIndexOf('(');
                // Index 0 is excluded, so a name that is only a parenthesised text is kept instead
                // of becoming empty; -1, no '(' at all, is excluded as well.
                if (locationOfParenthesis > parenthesisMinLocation)
                {
                    return inputString.Remove(locationOfParenthesis).TrimEnd();
                }
            }

            return inputString;
        }

        // Serial and model resolution: the serial descriptor (0xFF) and the product name descriptor
        // (0xFC, else 0xFE) of the EDID base block come first, and WmiMonitorID fills in what is missing.
        // Without a usable base block serial, a serial descriptor in a CTA 861 extension block is used;
        // the numeric EDID serial is then returned as the previous serial, so existing asset identities can be renamed.
        private (string?, string?, string?, bool) GetManufacturerInfoFromEdid(ScanningAsset asset, DesktopMonitor desktopMonitor, byte[] edid)
        {
            // Item1 is the 0xFF descriptor text, Item2 the 0xFC text and Item3 the 0xFE text, each
            // still raw.
            var edidItems = GetEdidItems(edid);

            var edidSerialNumber = edidItems.Item1;
            var model = edidItems.Item2 ?? edidItems.Item3;

            if (edidSerialNumber != null)
            {
                // Formatting can turn the serial into null when it is unusable, which then allows
                // the extension block search and the WMI fallback below.
                edidSerialNumber = FormatSerialNumber(edidSerialNumber);
            }

            // Extension blocks are searched only when the base block gave no usable serial.
            var extensionSerialNumber = edidSerialNumber is null ? ReadSerialFromExtensionBlocks(edid) : null;

            if (model != null)
            {
                // Descriptor text ends at a line feed and the padding after it is dropped: "Model
                // A\n   " keeps "Model A".
                var lineBreakLocation = model.IndexOf('\n');

                if (lineBreakLocation >= 0)
                {
                    model = model.Substring(0, lineBreakLocation);
                }

                // Zero bytes are trimmed before whitespace, so a leading zero byte in front of the
                // text does not survive.
                model = model.Trim('\0');
                model = model.Trim();

                if (model.Length == 0)
                {
                    model = null;
                }
            }

            // Captured before the WMI fallback, so a serial that only WmiMonitorID supplies counts
            // as not coming from EDID text.
            var serialFromEdidText = edidSerialNumber != null;

            // Fills only the values that are still null, and leaves both unchanged when the WMI
            // query fails.
            GetSerialAndModelFromWmiScope(asset, desktopMonitor, ref edidSerialNumber, ref model);

            // An extension block serial wins over anything WMI supplied, and the numeric EDID
            // serial is returned alongside it as the previous serial.
            if (extensionSerialNumber != null)
            {
                return (extensionSerialNumber, model, ReadEdidNumericSerial(edid), true);
            }

            return (edidSerialNumber, model, null, serialFromEdidText);
        }

        // Escapes the characters that are significant in a WQL LIKE pattern, so a PNP device id is matched exactly.
        internal static string EscapeLikePattern(string value)
        {
            // Escapes backslash and quote for the WQL string literal and brackets LIKE wildcards,
            // then appends % so the id matches as a prefix: A\B_1 becomes A\\B[_]1%.
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]") + "%";
        }

        // Reads the 32bit serial number the monitor stores in bytes 12-15 of its EDID.
        internal static string? ReadEdidNumericSerial(byte[] edid)
        {
            // Sixteen bytes is the least that still holds bytes 12 to 15.
            if (edid.Length < 16)
            {
                return null;
            }

            // BitConverter follows machine byte order; on a little-endian machine bytes 01 00 00
            // 00 give "1". The decimal text is what IsNumericPlaceholderSerial later parses.
            return BitConverter.ToUInt32(new byte[] { edid[12], edid[13], edid[14], edid[15] }, 0).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the descriptor text cut at its first line feed and trimmed of zero bytes and
        /// whitespace, or null when IsUnusableSerial rejects the result.
        /// </summary>
        private static string? FormatSerialNumber(string serialNumber)
        {
            var lineBreakLocation = serialNumber.IndexOf('\n');

            if (lineBreakLocation >= 0)
            {
                serialNumber = serialNumber.Substring(0, lineBreakLocation);
            }

            // Zero bytes are trimmed first because string.Trim() does not treat '\0' as
            // whitespace.
            serialNumber = serialNumber.Trim('\0');
            serialNumber = serialNumber.Trim();

            return IsUnusableSerial(serialNumber) ? null : serialNumber;
        }

        // Searches the EDID extension blocks for serial number descriptors (tag 0xFF).
        internal static string? ReadSerialFromExtensionBlocks(byte[] edid)
        {
            // Without a full base block, byte 126 with the extension count is not available.
            if (edid.Length < 128)
            {
                return null;
            }

            // Byte 126 of the base block is the number of extension blocks that follow, each 128
            // bytes long.
            var extensionBlocks = edid[126];

            // Blocks are numbered from 1 because block 0 is the base block; a count of 0 skips the
            // loop.
            for (var block = 1; block <= extensionBlocks; block++)
            {
                // Stop with the blocks that are actually there instead of reading past the end of a truncated edid.
                if ((block + 1) * 128 > edid.Length)
                {
                    break;
                }

                // Block n starts at n * 128, so block 1 covers bytes 128 to 255 and needs an EDID
                // of at least 256 bytes.
                var blockOffset = block * 128;

                // Only CTA 861 extension blocks (tag 0x02) list detailed timing and display descriptors.
                if (edid[blockOffset] != 0x02)
                {
                    continue;
                }

                // Byte 3 of a CTA 861 extension holds the offset of the detailed timing descriptors.
                for (var offset = edid[blockOffset + 2]; offset >= 4 && offset + 18 < 128; offset += 18)
                {
                    // Offsets run 4, 22, 40 and so on while offset + 18 stays below 128, so a
                    // start offset of 4 gives six descriptors, the last at 94. An offset below 4,
                    // including 0, checks none.
                    var descriptor = edid.GetSlice(blockOffset + offset, 18).ToArray();

                    // Display descriptors start with three 0x00 bytes followed by the tag.
                    if (!SerialNumberDescriptorId.SequenceEqual(descriptor.GetSlice(0, 4)))
                    {
                        continue;
                    }

                    // The 14 bytes after the header are decoded as ASCII and go through the same
                    // cut, trim and usability check as base block serials.
                    var serialNumber = FormatSerialNumber(Encoding.ASCII.GetString(descriptor.GetSlice(4, 14).ToArray()));

                    // An unusable descriptor does not end the search; the next descriptor and
                    // block are still checked.
                    if (serialNumber != null)
                    {
                        return serialNumber;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the raw text of the 0xFF, 0xFC and 0xFE descriptors of the base block, or null
        /// for each kind that is absent.
        /// </summary>
        private (string?, string?, string?) GetEdidItems(byte[] edid)
        {
            // display descriptors are at 54-71, 72-89, 90-107 and 108-125
            byte[][] slices = {
                (edid.GetSlice(54, 18).ToArray()),
                (edid.GetSlice(72, 18).ToArray()),
                (edid.GetSlice(90, 18).ToArray()),
                (edid.GetSlice(108, 18).ToArray()) };

            // The names follow how the caller uses the values: the 0xFE text only serves as a
            // model fallback.
            string? serialNumber = null;
            string? weakSerialNumber = null;
            string? modelNumber = null;

            // When two slots carry the same tag, the later slot overwrites the earlier value.
            foreach (var slice in slices)
            {
                byte[] descriptorType = slice.GetSlice(0, 4).ToArray();
                // Everything after the 4-byte header is decoded, 14 bytes per slot, with padding
                // and line feeds removed later by the callers.
                string descriptorValueString = Encoding.ASCII.GetString(slice.GetSlice(4, slice.Length - 4).ToArray());

                if (SerialNumberDescriptorId.SequenceEqual(descriptorType))
                {
                    serialNumber = descriptorValueString;
                }

                if (ProductNameId.SequenceEqual(descriptorType))
                {
                    modelNumber = descriptorValueString;
                }

                if (DataStringDescriptorId.SequenceEqual(descriptorType))
                {
                    weakSerialNumber = descriptorValueString;
                }
            }

            return (serialNumber, modelNumber, weakSerialNumber);
        }

        /// <summary>
        /// Fills a missing serial and model from WmiMonitorID in the root\wmi namespace, matching
        /// instances whose InstanceName starts with the monitor's PNP device id. Values already
        /// known are never overwritten, and failures are only logged.
        /// </summary>
        private static void GetSerialAndModelFromWmiScope(ScanningAsset asset, DesktopMonitor desktopMonitor, ref string? serialNumber, ref string? model)
        {
            // Nothing to look up when both values are already known, which also avoids opening a
            // WMI scope.
            if (serialNumber != null && model != null)
            {
                return;
            }

            try
            {
                // Rewindable and return immediately flags tend to speed up
                // WMI enumeration depending on the query.

                var enumerationOptions = new EnumerationOptions
                {
                    Rewindable = true,
                    ReturnImmediately = true,
                    Timeout = ScanUtils.GetWmiQueryTimeoutFromSettingsOrDefaultTo3Minutes()
                };

                // The scope disposer reports connection problems through its Error flag instead of
                // throwing, so both values stay as they are in that case.
                using var scopeDisposer = new ManagementScopeDisposer("root\\wmi", asset.WmiInfo.OmsWMI,
                    asset.WmiInfo.Options, false, false);

                if (scopeDisposer.Error)
                {
                    return;
                }

                using var mqSerialandData = new ManagementObjectDisposer();

                // The PNP id goes through EscapeLikePattern, so backslashes, quotes, brackets and
                // wildcard characters in it match literally.
                foreach (ManagementBaseObject mo in mqSerialandData.Get(
                             "SELECT * FROM WmiMonitorID  WHERE InstanceName LIKE '" + EscapeLikePattern(desktopMonitor.PNPDEviceID) + "'",
                             scopeDisposer.Scope, enumerationOptions))
                {
                    // WMI serial numbers and friendly names can hold multiple mandatory null
                    // characters and whitespace, which are trimmed off.
                    // Stop as soon as both have been found so the monitors behind don't need to be looked up too.

                    serialNumber ??= GetPropertyFromManagementBaseObject(mo, "SerialNumberID");
                    // WMI stores these strings as arrays of UInt16 character codes, which
                    // GetPropertyFromManagementBaseObject turns into trimmed text or null.
                    model ??= GetPropertyFromManagementBaseObject(mo, "UserFriendlyName");

                    if (serialNumber != null && model != null)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Logged at Info with message and stack trace; the caller goes on with whatever
                // values were found before the exception.
                Logger.LogSection(LogSection.HWScanning, LogLevel.Info, "Exception during GetSerialAndModelFromWmiScope: " + e.Message + ", " + e.StackTrace);
            }
        }

        /// <summary>
        /// Builds the Monitor entry from the decoded values and adds it unless the serial is blank
        /// after translation or an entry with the same serial, VESA id and device id already exists
        /// in this scan.
        /// </summary>
        private void AppendMonitorInformation(string? serialNumber, string? previousSerialNumber, bool serialFromEdidText, string? vesaManufacturerId, string? modelNumber, string? deviceId, DateTime weekManufactured, DesktopMonitor desktopMonitor, List<Monitor> monitors)
        {
            if (vesaManufacturerId == "PRL")
            {
                // FIX for Purple shared display
                return;
            }

            // The serial is passed through the scan configuration's translation before the blank
            // check, so a translation to an empty value drops the monitor.
            serialNumber = _scanConfig.TranslateSerial(serialNumber);

            if (string.IsNullOrWhiteSpace(serialNumber))
            {
                return;
            }

            // Duplicates are compared with ordinal string equality, so serials differing only in
            // letter case count as different monitors.
            if (!IsDuplicateMonitor(serialNumber, vesaManufacturerId, deviceId, monitors))
            {
                var manufacturer = desktopMonitor.Model;
                var model = desktopMonitor.MonitorManufacturer;

                // When the WMI manufacturer is empty or starts with '(', the entry takes the EDID
                // model and the VESA id instead of the WMI name and manufacturer.
                if (string.IsNullOrEmpty(model) || model.Substring(0, 1) == "(")
                {
                    model = vesaManufacturerId;
                    manufacturer = modelNumber;
                }

                // KeyManufacturer always holds the decoded VESA id, while VesaManufacturer may
                // hold the WMI manufacturer text; asset identities use KeyManufacturer.
                monitors.Add(new Monitor
                {
                    Model = manufacturer,
                    SerialNumber = serialNumber,
                    PreviousSerialNumber = _scanConfig.TranslateSerial(previousSerialNumber),
                    SerialFromEdidText = serialFromEdidText,
                    VesaManufacturer = model,
                    KeyManufacturer = vesaManufacturerId,
                    ManufactureDate = weekManufactured,
                    DeviceId = deviceId,
                    PNPDEviceID = desktopMonitor.PNPDEviceID
                });
            }
        }

        /// <summary>
        /// Synchronises tblmonitor for the asset and creates monitor assets, then links them to the
        /// computer. Every monitor gets a tblmonitor row. An asset is only made for a non-blank
        /// serial that is not a suspect placeholder, and only when the agent version allows it or
        /// the asset already exists.
        /// </summary>
        public void RunMonitorScan(List<Monitor> monitors, ScanningAsset asset, IDbConnection sqlCon, bool usesLsPush = false, bool usesLsAgent = false)
        {
            // Collects each distinct monitor asset id from this run; the relation step runs only
            // when at least one id resolved.
            var monitorAssetIds = new List<int>();
            // With usesLsPush false this is always true, so only LsPush scans can skip creating
            // new monitor assets.
            var lsPushIsNewEnough = IsLsPushNewEnough(usesLsPush, asset.LsPushVersion);

            using (var monitorAdapter = _db.NewDbDataAdapter())
            {
                // Loads the rows stored for this asset; the adapter keeps this select command for
                // the update at the end.
                monitorAdapter.SelectCommand = _db.NewDbCommand("SELECT * FROM tblmonitor where AssetID = @assetId", sqlCon,
                    _db.NewDBParameter("@assetId", asset.AssetID));

                var monitorData = new DataTable();
                monitorAdapter.Fill(monitorData);

                // Clone copies only the schema, so the new rows have the same columns as the
                // loaded ones.
                var newMonitorData = monitorData.Clone();

                foreach (var monitor in monitors)
                {
                    // Runs before the row is built, since it may replace monitor.SerialNumber with
                    // a stored serial.
                    if (usesLsPush || usesLsAgent)
                    {
                        KeepOlderMonitorsLinked(monitor, monitors, monitorData, asset, sqlCon);
                    }

                    // The row is added before any asset work, so a monitor keeps its tblmonitor
                    // row even when no asset is created for it.
                    var monitorRow = newMonitorData.NewRow();
                    monitorRow["AssetID"] = asset.AssetID;
                    monitorRow["monitormodel"] = monitor.Model ?? "Not Found";
                    monitorRow["serialnumber"] = monitor.SerialNumber ?? "Not Found";
                    monitorRow["monitormanufacturer"] = monitor.VesaManufacturer;
                    monitorRow["PNPDEviceID"] = monitor.PNPDEviceID;

                    // default(DateTime) marks a missing manufacture date and is stored as NULL.
                    if (monitor.ManufactureDate == default)
                    {
                        monitorRow["ManufacturedDate"] = DBNull.Value;
                    }
                    else
                    {
                        monitorRow["ManufacturedDate"] = monitor.ManufactureDate;
                    }

                    newMonitorData.Rows.Add(monitorRow);

                    try
                    {
                        // Placeholder serials that did not come from EDID text get no asset,
                        // because many monitors share them.
                        if (!string.IsNullOrWhiteSpace(monitor.SerialNumber) && !IsSuspectEdidSerial(monitor))
                        {
                            var monitorAsset = _assetFactory.Create();

                            // AssetUnique comes from the VESA id and the serial, so the same
                            // monitor seen from another computer maps to the same asset.
                            SetAssetIdentity(monitorAsset, monitor);
                            monitorAsset.AssetType = AssetTypes.Monitor;
                            monitorAsset.Manufacturer = monitor.VesaManufacturer;
                            monitorAsset.Model = monitor.Model;
                            monitorAsset.Description = "Monitor on " + asset.AssetName;
                            monitorAsset.SerialNumber = monitor.SerialNumber;
                            monitorAsset.ScanMethod = asset.ScanMethod;
                            monitorAsset.ScanMethodDescription = asset.ScanMethodDescription;
                            monitorAsset.LoggedOn = asset.LoggedOn;
                            monitorAsset.AssetName = monitorAsset.Manufacturer + " " + monitorAsset.SerialNumber;

                            // An older LsPush agent still updates assets that exist; only new ones
                            // are skipped. The continue still runs the finally block and keeps the
                            // tblmonitor row.
                            if (!lsPushIsNewEnough && !MonitorAssetExists(monitorAsset.AssetUnique, sqlCon))
                            {
                                Logger.LogSection(LogSection.HWScanning, LogLevel.Debug, asset,
                                    $"No monitor asset created for {monitorAsset.AssetUnique}: LsPush {asset.LsPushVersion} is older than {MinimumMonitorAssetVersion}");
                                continue;
                            }

                            // Renames a stored asset from the previous serial before ProcessAsset
                            // runs with the new AssetUnique.
                            UpdateMonitorIdentity(monitor, sqlCon);

                            IpScanner.ProcessAsset(monitorAsset, sqlCon, _dateTimeService, usesLsPush, usesLsAgent, null, null);

                            // Reopens the connection for the lookup below, because ProcessAsset
                            // runs in between.
                            _ = _db.OpenConn(sqlCon);

                            // When ProcessAsset leaves no positive numeric AssetID, the id is read
                            // back from tblAssets by AssetUnique, and 0 means no asset.
                            if (!int.TryParse(monitorAsset.AssetID, out var monitorAssetId) || monitorAssetId <= 0)
                            {
                                var storedAssetId = _db.ExecuteScalar(sqlCon, "SELECT assetId FROM tblAssets WHERE AssetUnique=@unique",
                                    _db.NewDBParameter("unique", monitorAsset.AssetUnique)).FixDbNull<int>();

                                if (storedAssetId > 0)
                                {
                                    monitorAssetId = storedAssetId;
                                }
                            }

                            if (monitorAssetId > 0)
                            {
                                // Two monitors resolving to the same asset add a single id, so the
                                // relation step gets one row per asset.
                                if (!monitorAssetIds.Contains(monitorAssetId))
                                {
                                    monitorAssetIds.Add(monitorAssetId);
                                }

                                // Display data is only extended behind the productivity displays
                                // toggle, using a context built on the same connection.
                                if (FeatureTogglesProvider.IsProductivityDisplaysEnabled)
                                {
                                    using var dbContext = _dbContextFactory.Create(sqlCon);

                                    _extendedDisplayManager.ExtendDisplayData(monitorAsset.Model, monitorAsset.Manufacturer, monitorAssetId, dbContext);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any failure while creating a monitor asset ends the whole method here,
                        // so neither tblmonitor nor the relations are written in this run.
                        Logger.DBG(asset, e, "Monitor scanning asset creation");
                        return;
                    }
                    finally
                    {
                        // Runs for every monitor, including the continue path, so each iteration
                        // leaves the connection closed.
                        _ = _db.CloseConn(sqlCon);
                    }
                }

                // Old and new rows are matched on AssetID and PNPDeviceID, so a monitor seen again
                // on the same device path counts as the same row.
                var compareModel = new CompareDataSetsModel
                {
                    Section = "Monitor",
                    RstOriginal = monitorData,
                    RstNewScan = newMonitorData,
                    Table = "tblmonitor",
                    MyScanningAsset = asset,
                    SqlCon = sqlCon,
                    KeyColumns = new[] { "AssetID", "PNPDeviceID" }
                };

                DatasetSynchronizer.CompareDataSets(compareModel);
                // Writes monitorData through the adapter whose select loaded it, after the
                // comparison with the new scan rows.
                DataTableUpdater.UpdateTable(monitorAdapter, "MONITOR", monitorData, sqlCon, false, null);
            }

            if (monitorAssetIds.Count > 0)
            {
                using var relationAdapter = _db.NewDbDataAdapter();

                try
                {
                    // One parameter per id, named @monId0, @monId1 and so on; for two ids the IN
                    // lists read "@monId0, @monId1".
                    var monitorIdParameters = new Dictionary<string, object>();

                    for (var index = 0; index < monitorAssetIds.Count; index++)
                    {
                        monitorIdParameters["@monId" + index] = monitorAssetIds[index];
                    }

                    // Loads the type 3 relations that involve any of the found monitor assets,
                    // plus those linking this computer to assets of type 208, so the upsert below
                    // sees existing rows.
                    var relationQuery = "select RelationId,ParentAssetID,ChildAssetID,Type from tblAssetRelations\r\n" +
                                        "where type = 3 and\r\n" +
                                        "(  \r\n" +
                                        "ParentAssetID IN (" + string.Join(", ", monitorIdParameters.Keys) + ")\r\n" +
                                        "or\r\n" +
                                        "ChildAssetID IN (" + string.Join(", ", monitorIdParameters.Keys) + ")\r\n" +
                                        "or\r\n" +
                                        "(ParentAssetID = (@assetId) and ChildAssetID in (select assetid from tblassets where assettype = 208))\r\n" +
                                        "or \r\n" +
                                        "(ChildAssetID = (@assetId) and ParentAssetID in (select assetid from tblassets where assettype = 208))\r\n" +
                                        ")";

                    relationAdapter.SelectCommand = _db.NewDbCommand(relationQuery, sqlCon);
                    // @assetId uses the numeric asset id, while the new rows below take
                    // asset.AssetID as the parent.
                    _db.AddParameterWithValue(relationAdapter.SelectCommand, "@assetId", asset.AssetIdNumeric);

                    foreach (var parameter in monitorIdParameters)
                    {
                        _db.AddParameterWithValue(relationAdapter.SelectCommand, parameter.Key, parameter.Value);
                    }

                    var relationData = new DataTable();
                    relationAdapter.Fill(relationData);

                    var newRelationData = relationData.Clone();

                    // One type 3 row per monitor asset, always with this computer as parent and
                    // the monitor as child.
                    foreach (var childAssetId in monitorAssetIds)
                    {
                        var relationRow = newRelationData.NewRow();
                        relationRow["ParentAssetId"] = asset.AssetID;
                        relationRow["ChildAssetId"] = childAssetId;
                        relationRow["Type"] = 3;
                        newRelationData.Rows.Add(relationRow);
                    }

                    // Rows are matched on parent, child and type, so a link that already exists is
                    // not added a second time.
                    DatasetSynchronizer.UpsertRows(relationData, newRelationData, new[] { "ParentAssetID", "ChildAssetID", "Type" }, null);
                    DataTableUpdater.UpdateTable(relationAdapter, "monitorrelations", relationData, sqlCon, false, null);
                }
                catch (Exception e)
                {
                    // Relation failures are only logged; tblmonitor was already written above.
                    Logger.DBG(asset, e, "Monitor scanning relations");
                }
                finally
                {
                    _ = _db.CloseConn(sqlCon);
                }
            }
        }

        /// <summary>
        /// Sets the identity a monitor asset is stored under; RunMonitorScan, UpdateMonitorIdentity
        /// and KeepOlderMonitorsLinked build the same value from KeyManufacturer and serial.
        /// </summary>
        internal static void SetAssetIdentity(ScanningAsset monitorAsset, Monitor monitor)
        {
            monitorAsset.AssetUnique = Asset.FormatMonitorAssetUnique(monitor.KeyManufacturer, monitor.SerialNumber);
            monitorAsset.VesaManufacturerCode = monitor.KeyManufacturer;
        }

        // Renames the monitor asset stored under the previous serial, unless an asset with the new identity already exists.
        private void UpdateMonitorIdentity(Monitor monitor, IDbConnection sqlCon)
        {
            // Null when there is no previous serial, it equals the current one, or it is a
            // placeholder.
            var identityChange = GetIdentityChange(monitor);

            if (identityChange is null)
            {
                return;
            }

            var (previousUnique, newUnique) = identityChange.Value;

            _ = _db.OpenConn(sqlCon);

            // The NOT EXISTS check in the same statement stops the rename when the new identity is
            // already taken, leaving two assets apart rather than merging them.
            if (_db.ExecuteNonQuery(sqlCon, "UPDATE tblAssets SET AssetUnique = @newUnique WHERE AssetUnique = @previousUnique AND Assettype = @assetType AND NOT EXISTS (SELECT 1 FROM tblAssets WHERE AssetUnique = @newUnique)",
                    _db.NewDBParameter("@newUnique", newUnique),
                    _db.NewDBParameter("@previousUnique", previousUnique),
                    _db.NewDBParameter("@assetType", (int)AssetTypes.Monitor)) > 0)
            {
                Logger.LogSection(LogSection.HWScanning, LogLevel.Info, "Monitor asset " + previousUnique + " now has the identity " + newUnique);
                return;
            }

            // Zero rows updated has two causes; only the case where the old asset exists, so the
            // new identity must have been taken, is worth a warning.
            if (_db.ExecuteScalar(sqlCon, "SELECT COUNT(*) FROM tblAssets WHERE AssetUnique = @previousUnique AND Assettype = @assetType",
                    _db.NewDBParameter("@previousUnique", previousUnique),
                    _db.NewDBParameter("@assetType", (int)AssetTypes.Monitor)).FixDbNull<int>() > 0)
            {
                Logger.LogSection(LogSection.HWScanning, LogLevel.Warning,
                    $"Monitor asset {previousUnique} keeps its identity: an asset with the identity {newUnique} already exists");
            }
        }

        // Agents other than LsPush always qualify; LsPush must be at least the minimum version.
        internal static bool IsLsPushNewEnough(bool usesLsPush, string? lsPushVersion)
        {
            if (!usesLsPush)
            {
                return true;
            }

            return Version.TryParse(lsPushVersion?.Replace(',', '.'), out var version) && version >= MinimumMonitorAssetVersion;
        }

        // The previous and new asset unique when the monitor was known under a previous serial.
        internal static (string PreviousUnique, string NewUnique)? GetIdentityChange(Monitor monitor)
        {
            // The equality check is ordinal and case-sensitive, so serials differing only in
            // letter case still count as a change.
            if (string.IsNullOrWhiteSpace(monitor.PreviousSerialNumber) || monitor.PreviousSerialNumber == monitor.SerialNumber)
            {
                return null;
            }

            // Placeholder serials are shared by many monitors, so their assets are not renamed.
            if (IsNumericPlaceholderSerial(monitor.PreviousSerialNumber))
            {
                return null;
            }

            // Both identities use the same KeyManufacturer; only the serial part differs.
            return (
                Asset.FormatMonitorAssetUnique(monitor.KeyManufacturer, monitor.PreviousSerialNumber),
                Asset.FormatMonitorAssetUnique(monitor.KeyManufacturer, monitor.SerialNumber)
            );
        }

        // Whether a monitor with the same serial, manufacturer and device id was already found in this scan.
        internal static bool IsDuplicateMonitor(string serialNumber, string? vesaManufacturerId, string? deviceId, IEnumerable<Monitor> monitors)
        {
            // Ordinal equality on all three values; null device ids or manufacturers are equal to
            // each other.
            return monitors.Any(monitor =>
                monitor.SerialNumber == serialNumber &&
                monitor.KeyManufacturer == vesaManufacturerId &&
                monitor.DeviceId == deviceId);
        }

        /// <summary>
        /// Counts only assets of the monitor type, so an asset of another type with the same unique
        /// does not count.
        /// </summary>
        private bool MonitorAssetExists(string assetUnique, IDbConnection sqlCon)
        {
            _ = _db.OpenConn(sqlCon);

            return _db.ExecuteScalar(sqlCon, "SELECT COUNT(*) FROM tblAssets WHERE AssetUnique = @unique AND Assettype = @assetType",
                _db.NewDBParameter("@unique", assetUnique),
                _db.NewDBParameter("@assetType", (int)AssetTypes.Monitor)).FixDbNull<int>() > 0;
        }

        // When a monitor reported by its numeric EDID serial has no asset yet, the serial of the monitor
        // asset already linked to the computer is kept instead.
        private void KeepOlderMonitorsLinked(Monitor monitor, List<Monitor> monitors, DataTable monitorData, ScanningAsset asset, IDbConnection sqlCon)
        {
            // Only monitors reported by their numeric EDID serial, on a computer that already has
            // a numeric id and with a PNP device id, can take over a stored serial.
            if (!monitor.SerialIsEdidSerialNumber || asset.AssetIdNumeric <= 0 || string.IsNullOrWhiteSpace(monitor.PNPDEviceID))
            {
                return;
            }

            try
            {
                _ = _db.OpenConn(sqlCon);

                // The identity the monitor would get with its numeric serial; if that asset
                // exists, the numeric serial is already in use.
                var monitorUnique = Asset.FormatMonitorAssetUnique(monitor.KeyManufacturer, monitor.SerialNumber);

                // The numeric serial already has an asset, so there is nothing to keep.
                if (MonitorAssetExists(monitorUnique, sqlCon))
                {
                    return;
                }

                var activeMonitorUniques = new List<string>();

                // Collects the identities of monitor assets already linked to this computer
                // through type 3 relations.
                using (var activeMonitors = _db.ExecuteDataset(sqlCon, "SELECT a.AssetUnique FROM tblAssetRelations r INNER JOIN tblAssets a ON a.AssetID = r.ChildAssetID WHERE r.Type = 3 AND r.ParentAssetID = @computer AND a.Assettype = @assetType",
                           _db.NewDBParameter("@computer", asset.AssetIdNumeric),
                           _db.NewDBParameter("@assetType", (int)AssetTypes.Monitor)))
                {
                    foreach (DataRow row in activeMonitors.Rows)
                    {
                        activeMonitorUniques.Add(row["AssetUnique"].FixDbNull<string>());
                    }
                }

                // Identities of the other monitors in this scan; the query is lazy and is only
                // evaluated inside FindOlderAgentSerial.
                var reportedSerials = monitors
                    .Where(other => !ReferenceEquals(other, monitor) && !string.IsNullOrWhiteSpace(other.SerialNumber))
                    .Select(other => Asset.FormatMonitorAssetUnique(other.KeyManufacturer, other.SerialNumber));

                // The serial stored in tblmonitor for the same PNP device id, compared ignoring
                // case; the first matching row wins and null means no row.
                var previousUnique = monitorData.Rows.Cast<DataRow>()
                    .Where(row => string.Equals(row["PNPDeviceID"].FixDbNull<string>(), monitor.PNPDEviceID, StringComparison.OrdinalIgnoreCase))
                    .Select(row => row["SerialNumber"].FixDbNull<string>()).FirstOrDefault();

                var previousSerial = FindOlderAgentSerial(monitor, activeMonitorUniques, reportedSerials, previousUnique);

                if (previousSerial == null)
                {
                    return;
                }

                Logger.LogSection(LogSection.HWScanning, LogLevel.Info, asset,
                    "Monitor " + monitorUnique + " sent by an older agent keeps the linked monitor asset with serial " + previousSerial);

                // Changing the serial here makes the tblmonitor row and the asset identity built
                // later in RunMonitorScan use the stored serial.
                monitor.SerialNumber = previousSerial;
            }

            catch (Exception e)
            {
                // Failures only log and leave the monitor with its numeric serial.
                Logger.DBG(asset, e, "Monitor scanning older agent identity");
            }
            finally
            {
                _ = _db.CloseConn(sqlCon);
            }
        }

        // The stored serial to keep for a monitor now reported by its numeric EDID serial, or null.
        // It is only kept when its asset is linked to the computer and no other monitor in this scan reports it.
        internal static string? FindOlderAgentSerial(Monitor monitor, IEnumerable<string> activeMonitorUniques, IEnumerable<string> reportedMonitorUniques, string? storedSerialNumber)
        {
            if (!monitor.SerialIsEdidSerialNumber)
            {
                return null;
            }

            // Stored serials that are blank, unusable or equal to the current serial ignoring case
            // give nothing to keep.
            if (string.IsNullOrWhiteSpace(storedSerialNumber) || IsUnusableSerial(storedSerialNumber) || string.Equals(storedSerialNumber, monitor.SerialNumber, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            // Identities are compared ignoring case throughout.
            var activeUniques = new HashSet<string>(activeMonitorUniques, StringComparer.OrdinalIgnoreCase);

            // The numeric serial found an existing asset.
            if (activeUniques.Contains(Asset.FormatMonitorAssetUnique(monitor.KeyManufacturer, monitor.SerialNumber)))
            {
                return null;
            }

            var previousUnique = Asset.FormatMonitorAssetUnique(monitor.KeyManufacturer, storedSerialNumber);
            // The stored serial is kept only when its asset is linked to this computer and no
            // other monitor in this scan claims it. Example: numeric "12345678" with no linked
            // asset and stored "XYZ123" whose asset is linked returns "XYZ123".
            var belongsToThisMonitor = activeUniques.Contains(previousUnique) &&
                                       !reportedMonitorUniques.Contains(previousUnique, StringComparer.OrdinalIgnoreCase);

            return belongsToThisMonitor ? storedSerialNumber : null;
        }

        /// <summary>
        /// Only the length of the base block is checked; the contents of the block are not.
        /// </summary>
        internal static bool HasValidEdid(byte[]? edid)
        {
            return edid != null && edid.Length >= MinimumEdidLength;
        }

        /// <summary>
        /// A serial is unusable when blank, shorter than 4 characters, containing U+00FF or a zero
        /// character, or containing "reserved" or "not found" in any case. One that parses as the
        /// integer 0 is unusable too, so "0000" fails while "00001" passes.
        /// </summary>
        public static bool IsUnusableSerial(string? serialNumber)
        {
            if (string.IsNullOrWhiteSpace(serialNumber))
            {
                return true;
            }

            if (serialNumber.Length < 4)
            {
                return true;
            }

            if (serialNumber.Contains('\u00FF') || serialNumber.Contains('\0'))
            {
                return true;
            }

            if (serialNumber.ToLowerInvariant().Contains("reserved"))
            {
                return true;
            }

            if (serialNumber.ToLowerInvariant().Contains("not found"))
            {
                return true;
            }

            // int.TryParse accepts surrounding whitespace and a sign, so "-0" also counts as zero.
            return int.TryParse(serialNumber, out var number) && number == 0;
        }

        // A serial that did not come from the EDID text and looks like a placeholder numeric serial.
        internal static bool IsSuspectEdidSerial(Monitor monitor)
        {
            // A serial from EDID text is never suspect, even when it looks like a placeholder
            // number.
            return !monitor.SerialFromEdidText && IsNumericPlaceholderSerial(monitor.SerialNumber);
        }

        internal static bool IsNumericPlaceholderSerial(string? serialNumber)
        {
            // NumberStyles.None accepts digits only, so text with letters, signs or spaces is
            // never a placeholder.
            if (!uint.TryParse(serialNumber, NumberStyles.None, CultureInfo.InvariantCulture, out var serial))
            {
                return false;
            }

            // Serials made of a single repeated byte.
            var isGenericSerial = (int)serial == (byte)serial * 0x01010101;

            // Values below 1000, a single repeated byte such as 84215045 (0x05050505), and the
            // listed known values count as placeholders.
            return serial < 1000 || isGenericSerial || InvalidSerialNumbers.Contains(serial);
        }

        /// <summary>
        /// Finds the named property and converts its UInt16 character codes to a trimmed string, or
        /// null when the property is missing or the text is empty.
        /// </summary>
        private static string? GetPropertyFromManagementBaseObject(ManagementBaseObject baseObject, string propertyName)
        {
            if (baseObject is null)
            {
                return null;
            }

            foreach (var prop in baseObject.Properties)
            {
                if (prop.Name != propertyName)
                {
                    continue;
                }

                // Each UInt16 element is one character code: [65, 66, 0, 0] becomes "AB" after the
                // trimming below.
                var dat = (UInt16[])baseObject[propertyName];
                var chars = new char[dat.Length];

                Array.Copy(dat, chars, dat.Length);

                var retVal = new string(chars);

                // Zero characters are trimmed before whitespace, since WMI pads these arrays with
                // them.
                retVal = retVal.Trim('\0');
                retVal = retVal.Trim();

                return string.IsNullOrEmpty(retVal) ? null : retVal;
            }

            return null;
        }
    }
