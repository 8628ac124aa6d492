/*
 * Probes one scanned asset over SNMP with a list of credentials and fills in the asset's identity,
 * network, serial, model and type fields from the device's answers. ScanCredentials tries the
 * credentials in order. Each one goes to a v1/v2c or v3 provider through
 * TryApplyCredentialAndScan, and the loop stops at the first success. The outcome is recorded on
 * the asset's CredentialsUsed and CredentialsTried lists and, on success, with the shared
 * credential manager. The reading is done either by a custom-OID pass through the injected OID
 * manager or by the built-in ScanSnmp pass; ScanSnmp reads the sysObjectID first and most later
 * steps branch on asset.ObjectID. Vendor-specific helpers then run in a fixed order, and most of
 * them fill only fields that are still blank.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Collections;
using Miletra.EF.Toolkit;
using Miletra.FeatureToggles;
using Miletra.Lookups.EnterpriseNumbers;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.DL;
using PrineMex.Utilities;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Strings;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using PrineMex.BaseClasses;
using SnmpSharpNet;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.BL.SNMP;
using PrineMex.IpScanning.Hardware;

namespace PrineMex.SnmpScanning;

// We cannot use source generation due to ApplicationContext and EF7 https://github.com/dotnet/efcore/issues/26057
#pragma warning disable ConfigureDbContextLambdaSerialization

internal sealed class SnmpScanner : ICredentialScanner
{
    /// <summary>
    /// The three injected dependencies are used only by ScanCustomSnmpByOid; the static ScanSnmp
    /// path and its helpers never touch them.
    /// </summary>
    private readonly IOidManager _oidManager;
    private readonly IDbContextFactory _dbContextFactory;
    private readonly IAssetRepository _assetRepository;

    /// <summary>
    /// Each dependency is null-checked here, so a missing service fails at construction instead of
    /// partway through a scan.
    /// </summary>
    public SnmpScanner(IOidManager oidManager, IDbContextFactory dbContextFactory, IAssetRepository assetRepository)
    {
        _oidManager = oidManager ?? throw new ArgumentNullException(nameof(oidManager));
        _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
    }

    /// <summary>
    /// Read once when the type is initialised; the default of 4000 matches the millisecond timeout
    /// hard-coded for the v1/v2c providers below.
    /// </summary>
    private static readonly int SnmpV3Timeout = ConfigurationReader.GetIntSetting("SnmpV3Timeout", 4000);
    /// <summary>
    /// Compared in ReadSerialNumber with the enterprise number that ParseEnterpriseNumber extracts
    /// from the sysObjectID; a match enables one extra serial lookup.
    /// </summary>
    private static readonly HashSet<int> _hpEnterpriseNumbers = [11, 232, 47196]; // Content of "1.3.6.1.4.1"
    /// <summary>
    /// Placeholder values that IsValidModelName rejects after trimming, case-insensitively, so "
    /// n/a " or "UNKNOWN" count as no model.
    /// </summary>
    private static readonly HashSet<string> _invalidModelStrings = new(StringComparer.OrdinalIgnoreCase)
    {
        "0", "-", "N/A", "NA", "None", "null", "Unknown", "Default"
    };

    /// <summary>
    /// Generic component words: a model equal to one of these after trimming is rejected by
    /// IsNonProductName and logged as not being a product name.
    /// </summary>
    private static readonly HashSet<string> _knownModelTokens = new(StringComparer.OrdinalIgnoreCase)
    {
        "Chassis", "System", "Switch", "Router"
    };

    /// <summary>
    /// Types other than the two SNMP kinds are skipped. scanSnmp reaches only the v1/v2c path,
    /// because TryScanV3 always passes false for it. With an empty list nothing is probed and no
    /// error is added, because All on an empty sequence is true.
    /// </summary>
    public void ScanCredentials(ScanningAsset asset, IEnumerable<ICredential> originalCredentials,
        IDbConnection factDB, IDbContext context, bool pingOnly = false, bool scanSnmp = false)
    {
        // Materialised once so the two counts and the loop do not enumerate the caller's sequence
        // several times.
        var credentials = originalCredentials.ToList();
        var snmpV1V2Count = credentials.Count(x => x.Type == CredentialType.Snmp);
        var snmpV3Count = credentials.Count(x => x.Type == CredentialType.SnmpV3);

        Logger.LogSection(LogSection.Snmp, LogLevel.Debug,
            $"Scanning SNMP for {asset.IpAddress} with {credentials.Count} credentials ({snmpV1V2Count}x v1/v2, {snmpV3Count}x v3)");

        foreach (var credential in credentials)
        {
            try
            {
                var completed = credential.Type switch
                {
                    CredentialType.Snmp => TryScanV1V2(asset, credential, factDB, context, pingOnly, scanSnmp),
                    CredentialType.SnmpV3 => TryScanV3(asset, credential, factDB, context, pingOnly),
                    _ => false
                };
                // The first credential that reports success ends the loop, so later credentials
                // are never probed once one works.
                if (completed) { break; }
            }
            catch (Exception ex) when (ex is not OutOfMemoryException and not StackOverflowException)
            {
                // A failure with one credential is logged and the loop moves on to the next; only
                // out-of-memory and stack-overflow escape the filter.
                Logger.LogSection(LogSection.Snmp, LogLevel.Error, ex,
                    $"Error scanning SNMP for {asset.IpAddress} with credential (Id={credential.Id}, Type={credential.Type})");
                // The failed credential is still recorded as tried, because the exception skipped
                // the bookkeeping inside TryApplyCredentialAndScan.
                if (!pingOnly) asset.CredentialsTried.Add(credential);
            }
        }

        // Runs after all attempts so it sees the final ObjectID, whichever credential produced it.
        if (!pingOnly) ReportSnmpResponseIssues(asset, credentials);
    }

    /// <summary>
    /// Adds one read-failure error when no usable sysObjectID was obtained, but only if at least
    /// one credential is not global; an asset probed only with global credentials gets no error.
    /// </summary>
    private static void ReportSnmpResponseIssues(ScanningAsset asset, IEnumerable<ICredential> credentials)
    {
        if (!IsObjectIdMissing(asset.ObjectID) || credentials.All(c => c.IsGlobal))
            return;

        asset.AssetErrors.Add(new AssetError
        {
            Errortype = AssetErrorType.ClassFailedToRead,
            ErrorText = "SNMP response could not be read, verify that your SNMP settings are correct and retry scanning"
        });
    }

    /// <summary>
    /// The literal text "null", in any casing, counts as missing just like null, empty or
    /// whitespace.
    /// </summary>
    private static bool IsObjectIdMissing(string? objectId)
        => string.IsNullOrWhiteSpace(objectId) || string.Equals(objectId, "null", StringComparison.InvariantCultureIgnoreCase);

    /// <summary>
    /// Only the two low bits of Flags choose versions: 0 tries v2c then v1, 2 only v2c, 1 only v1,
    /// and 3 tries neither and returns false. The community string comes from Password, with a 4000
    /// ms timeout and port 161.
    /// </summary>
    private bool TryScanV1V2(ScanningAsset scanningAsset, ICredential credential, IDbConnection connection,
        IDbContext context, bool pingOnly, bool scanSnmp)
    {
        var flags = credential.Flags & 0x3;

        // v2c is attempted before v1, so a device that answers both is recorded as working with
        // v2c.
        if (flags is 0 or 2) // Try v2c
        {
            var snmpProvider = new SnmpV1V2Provider(SnmpVersion.Ver2, scanningAsset.IpAddress,
                credential.Password.SecureStringToString(), 4000, 161);
            if (TryApplyCredentialAndScan(scanningAsset, connection, context, pingOnly, scanSnmp, snmpProvider, credential))
                return true;
        }

        if (flags is 0 or 1) // Try v1
        {
            var snmpProvider = new SnmpV1V2Provider(SnmpVersion.Ver1, scanningAsset.IpAddress,
                credential.Password.SecureStringToString(), 4000, 161);
            if (TryApplyCredentialAndScan(scanningAsset, connection, context, pingOnly, scanSnmp, snmpProvider, credential))
                return true;
        }

        if (flags is 4) // v3
        {
            Logger.DBG($"Invalid Version for SNMP credential {credential}");
        }

        return false;
    }

    /// <summary>
    /// Builds one v3 provider from the credential's username, both secrets, context, digest and
    /// privacy settings, using the configured timeout. Custom-OID scanning is never requested on
    /// this path.
    /// </summary>
    private bool TryScanV3(ScanningAsset scanningAsset, ICredential credential, IDbConnection connection,
        IDbContext context, bool pingOnly)
    {
        var snmpProvider = new SnmpV3Provider(
            scanningAsset.IpAddress,
            credential.Username,
            credential.Password.SecureStringToString(),
            credential.Password2.SecureStringToString(),
            credential.Context,
            SnmpV3Timeout,
            credential.AuthenticationDigest,
            credential.PrivacyProtocol,
            161
        );

        try
        {
            return TryApplyCredentialAndScan(scanningAsset, connection, context, pingOnly, false, snmpProvider, credential);
        }
        finally
        {
            // Disposing in finally releases the provider whether the scan returns normally or
            // throws back to ScanCredentials.
            snmpProvider.Dispose();
        }
    }

    /// <summary>
    /// Chooses the reading pass and keeps the bookkeeping. With scanSnmp and a license that grants
    /// feature access, only the custom-OID pass runs. With scanSnmp but without that access,
    /// ScanSnmp runs and counts as success only outside ping-only mode. Without scanSnmp, ScanSnmp
    /// alone decides.
    /// </summary>
    private bool TryApplyCredentialAndScan(ScanningAsset scanningAsset,
        IDbConnection connection, IDbContext context, bool pingOnly,
        bool scanSnmp, SnmpProvider snmp, ICredential credential)
    {
        var snmpVersion = snmp.Version.ToString();
        var logMessage = $"Scanning {snmpVersion} for {scanningAsset.IpAddress} with {credential}";

        Logger.LogSection(LogSection.Snmp, LogLevel.Debug, logMessage);

        // Stays Retry unless the custom-OID pass actually runs; the check before the return
        // depends on this value.
        var scanCustomResponse = CustomSnmpByOidResponse.Retry;
        var success = false;

        // An invalid provider skips all reading, so success stays false and only the "not valid"
        // message is logged.
        if (snmp.Valid)
        {
            if (scanSnmp) // Check for custom OID's
            {
                if (ServiceStart.ScanConfig.LicenseCache.License.HasAccessToFeatures())
                {
                    scanCustomResponse = ScanCustomSnmpByOid(scanningAsset, snmp, context);
                    if (scanCustomResponse == CustomSnmpByOidResponse.Success)
                        success = true;
                }
                else
                {
                    Logger.LogSection(LogSection.Snmp, LogLevel.Debug, "Skipping Custom OID scan due to outdated unlimited asset license...");
                    var (scanSuccess, _) = ScanSnmp(scanningAsset, snmp, connection);
                    success = !pingOnly && scanSuccess;
                }
            }
            else
            {
                var (scanSuccess, _) = ScanSnmp(scanningAsset, snmp, connection);
                success = scanSuccess;
            }

            if (success)
            {
                Logger.LogSection(LogSection.Snmp, LogLevel.Debug, $"{logMessage}: success");
                scanningAsset.CredentialsUsed.Add(credential);

                // The working credential is remembered per address: keyed by MAC when the asset is
                // on the same subnet, otherwise by IP address.
                ServiceStart.ScanConfig.CredentialManager.SetCorrectCredentialForIpMacAddress(scanningAsset.SameSubnet
                    ? scanningAsset.Mac
                    : scanningAsset.IpAddress, CredentialFamily.SNMP, credential.Id);
            }
            else if (!scanSnmp || pingOnly)
            {
                // The failure message is suppressed when scanSnmp was requested outside ping-only
                // mode.
                Logger.LogSection(LogSection.Snmp, LogLevel.Debug, $"{logMessage}: failed");
            }
        }
        else
        {
            Logger.LogSection(LogSection.Snmp, LogLevel.Debug, $"{logMessage}: not valid");
        }

        // The credential counts as tried unless scanSnmp was set and the custom response is still
        // Retry. For example, a custom pass returning Error records it, a Retry result does not,
        // and neither does the unlicensed fallback branch.
        if (!scanSnmp || scanCustomResponse != CustomSnmpByOidResponse.Retry)
        {
            scanningAsset.CredentialsTried.Add(credential);
        }

        return success;
    }

    /// <summary>
    /// Returns (success, reason), where the reason is empty on success. Requests are made in
    /// stages: sysObjectID, then a batch of system values, then optional vendor-specific extras. An
    /// exception outside the inner try blocks yields (false, "SNMP error"), possibly after some
    /// asset fields were already written.
    /// </summary>
    private static (bool, string?) ScanSnmp(ScanningAsset asset, SnmpProvider snmp , IDbConnection connection)
    {
        Oid oidNoDomainName = new("1.3.6.1.2.1.1.5.0"); //System Name = Hostname (can include domain)
        Oid oidAsset = new("1.3.6.1.2.1.1.1.0");
        Oid oidObject = new("1.3.6.1.2.1.1.2.0");
        Oid oidUptime = new("1.3.6.1.2.1.1.3.0");
        Oid oidContact = new("1.3.6.1.2.1.1.4.0");
        Oid oidLocation = new("1.3.6.1.2.1.1.6.0");
        Oid oidPrinter = new("1.3.6.1.2.1.25.3.2.1.3.1"); //Only for printers
        Oid oidIpForwarding = new("1.3.6.1.2.1.4.1.0"); //routers have ip forwarding enabled.
        Oid oidWindowsId = new("1.3.6.1.4.1.311.1.1.3.1.1");
        Oid oidLinuxId = new("1.3.6.1.4.1.311.1.1.3.1.2");
        Oid oidMacOsId = new("1.3.6.1.4.1.311.1.1.3.1.3");
        Oid specialOidForSwitch = new("1.3.6.1.4.1.311.1.1.3.3");

        Oid oidDomainName = new("1.3.6.1.4.1.77.1.4.1.0"); //Lanman domain name

        try
        {
            // Try to scan for device by SysObjectID
            var fixedPdu = new FixedPdu { Type = PduType.Get };
            fixedPdu.VbList.Add(oidObject);

            if (snmp.GetType() != typeof(SnmpV3Provider))
            {
                //Oid 1.2.3 is only added for v1/v2 (SNMPv3 gives null, so avoid it)
                fixedPdu.VbList.Add("1.2.3");
            }
            // If the combined request fails or lacks the sysObjectID, a plain Pdu carrying only
            // that OID is tried once more before giving up.
            var snmpData = snmp.Get(fixedPdu, "");
            if (snmpData == null || !snmpData.ContainsKey(oidObject))
            {
                var pdu = new Pdu { Type = PduType.Get };
                pdu.VbList.Add(oidObject);
                snmpData = snmp.Get(pdu, "");

                if (snmpData == null || !snmpData.ContainsKey(oidObject))
                {
                    Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, "Object OID could not be retrieved.");
                    return (false, $"{"Object OID could not be retrieved."} for OID {oidObject}");
                }
            }

            // Written before the emptiness check, so a blank or "null" answer still lands on the
            // asset where ReportSnmpResponseIssues looks for it.
            asset.ObjectID = snmpData[oidObject].GetSnmpString() ?? string.Empty;
            Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, $"OID: {asset.ObjectID}");

            if (IsObjectIdMissing(asset.ObjectID))
            {
                return (false, "Object OID is empty");
            }

            // An exact match with any of these three identifiers selects the domain lookup below
            // instead of the enterprise-number vendor lookup.
            asset.IsWindowsSnmp = asset.ObjectID == oidWindowsId.ToString() || asset.ObjectID == oidMacOsId.ToString() || asset.ObjectID == oidLinuxId.ToString();

            //Try to scan for device by other info
            fixedPdu = new FixedPdu();
            fixedPdu.VbList.Add(oidNoDomainName);
            fixedPdu.VbList.Add(oidAsset);
            fixedPdu.VbList.Add(oidUptime);
            fixedPdu.VbList.Add(oidContact);
            fixedPdu.VbList.Add(oidLocation);
            fixedPdu.VbList.Add(oidPrinter);
            fixedPdu.VbList.Add(oidIpForwarding);
            snmpData = snmp.Get(fixedPdu, "");
            // A reply with any value counts; individual missing OIDs are handled later by
            // ContainsKey checks.
            if (snmpData == null || snmpData.Count == 0)
            {
                return (false, "SNMP response is empty, no results found.");
            }

            // The SNMP flag is set only after both the sysObjectID read and the batch read have
            // returned data.
            asset.SNMP = true;
            if (!asset.IsWindowsSnmp)
            {
                // Vendor and network flag come from the enterprise number. This runs only for
                // non-matching agents, so matched agents keep their current IsNetwork value.
                asset.Manufacturer = GetVendorFromOid(asset.ObjectID, out var isNetwork) ?? string.Empty;
                asset.IsNetwork = isNetwork;
            }
            else if (string.IsNullOrWhiteSpace(asset.Domain))
            {
                // Runs only when no domain is known yet, and queries the domain OID in a separate
                // request.
                Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, "Windows detected");

                var fixedPduLm = new FixedPdu();
                fixedPduLm.VbList.Add(oidDomainName);  //LanmanDomain
                var lmDomainData = snmp.Get(fixedPduLm, "");

                if (lmDomainData != null && lmDomainData.ContainsKey(oidDomainName) &&
                    snmpData.ContainsKey(oidNoDomainName))
                {
                    var domain = lmDomainData[oidDomainName].GetSnmpString() ?? string.Empty;

                    if (!string.IsNullOrEmpty(domain))
                    {
                        asset.Domain = domain;
                        var assetName = snmpData[oidNoDomainName].GetSnmpString() ?? string.Empty;

                        // The name is cut at the first dot: "host.example.local" becomes "host". A
                        // name that starts with a dot is left unchanged, because the position must
                        // be above 0.
                        var posPointer = assetName.IndexOf('.');
                        if (posPointer > 0)
                        {
                            assetName = assetName.Remove(posPointer);
                        }

                        asset.AssetName = assetName;

                        if (!string.IsNullOrEmpty(asset.AssetName))
                        {
                            // The unique key joins domain, short name and site id with
                            // backslashes; for example, domain CORP, name host and site 5 give
                            // "CORP\host\5".
                            asset.AssetUnique = asset.Domain + '\\' + asset.AssetName + '\\' +
                                                ServiceStart.ScanConfig.SiteId;
                        }
                    }
                }
                Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, $"Windows: {asset.Domain}\\{asset.AssetName}");
            }

            if (asset.IsNetwork)
            {
                // IsCisco follows IsNetwork here; ScanInterfaces later uses IsCisco to decide
                // whether to scan the wireless tables.
                asset.IsCisco = true;
                Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, "Cisco detected");
            }

            // Scan for SNMP info
            asset.SnmpInfo = new Snmp
            {
                Sysoid = asset.ObjectID,
                Name = snmpData.ContainsKey(oidNoDomainName) ? snmpData[oidNoDomainName].GetSnmpString() : null,
                Description = snmpData.ContainsKey(oidAsset) ? snmpData[oidAsset].GetSnmpString() : null,
                Location = snmpData.ContainsKey(oidLocation) ? snmpData[oidLocation].GetSnmpString() : null,
                Contact = snmpData.ContainsKey(oidContact) ? snmpData[oidContact].GetSnmpString() : null
            };
            // Missing values become empty strings on the asset, while SnmpInfo keeps them as null.
            asset.Hostname = asset.SnmpInfo.Name ?? string.Empty;
            asset.Contact = asset.SnmpInfo.Contact ?? string.Empty;
            asset.Description = asset.SnmpInfo.Description ?? string.Empty;
            asset.Location = asset.SnmpInfo.Location ?? string.Empty;

            try
            {
                // TimeTicks milliseconds are converted to seconds, so 90000 ms gives 90. A missing
                // key or a value of another type throws here and is mapped to 0.
                asset.Uptime = ((TimeTicks)snmpData[oidUptime]).Milliseconds;
                asset.Uptime /= 1000;
            }
            catch
            {
                asset.Uptime = 0;
            }

            // Forwarding is set only when the value's text is exactly "1"; any other value leaves
            // IpForwarding as it was.
            if (snmpData.ContainsKey(oidIpForwarding) && snmpData[oidIpForwarding] is not null && snmpData[oidIpForwarding].ToString() == "1")
            {
                asset.IpForwarding = true;
            }

            // The serial is read before the printer and vendor steps, so their "only when blank"
            // checks see what was found here.
            ReadSerialNumber(asset, snmp);

            // A printer-name value is ignored for this one sysObjectID.
            if (snmpData.ContainsKey(oidPrinter) && asset.ObjectID != specialOidForSwitch.ToString())
            {
                asset.MyPrinterInfo.PrinterName = snmpData[oidPrinter].GetSnmpString() ?? string.Empty;
                Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, $"Printer name: {asset.MyPrinterInfo.PrinterName}");
            }

            // The chassis model found here sets Model early. ScanJuniper, which fills Model only
            // when blank, keeps it; ScanZebra overwrites it when it reads a model.
            ReadDeviceReportedModel(asset, snmp);

            // Order matters. ScanPaloAlto clears PrinterName before DetermineAssetType and
            // SetDefaultModel read it. ScanZebra may set AssetType to Printer, which skips the UPS
            // branch below and makes DetermineAssetType return early.
            ScanPaloAlto(asset);
            ScanJuniper(asset, snmp);
            ScanZebra(asset, snmp);

            // Description[19..] skips the 18-character prefix plus one separator, then keeps the
            // text up to the first space, trimmed of commas and brackets. For example, the prefix
            // followed by ", X100 Software" yields "X100".
            if (asset.IsNetwork && !string.IsNullOrWhiteSpace(asset.Description) && string.Equals(asset.Description.Left(18), "cisco ios software", StringComparison.InvariantCultureIgnoreCase))
            {
                var ciscoName = asset.Description[19..].Trim();
                var posPointer = ciscoName.IndexOf(" ", StringComparison.Ordinal);
                if (posPointer >= 0)
                {
                    asset.CiscoName = ciscoName.Left(posPointer).Trim().Trim(',', '[', ']');
                    Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, $"Cisco name: {asset.CiscoName}");
                }
            }

            // Runs while the type is still Unknown as well as for assets already typed as UPS.
            if (asset.AssetType is AssetTypes.Unknown or AssetTypes.UPS)
            {
                Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, "Getting UPS info");
                Ups.UpsSnmp(asset, snmp);
            }

            // Triggered either by the type or by a sysObjectID prefix; the prefix test also
            // catches devices whose type is still Unknown.
            if (asset.AssetType is AssetTypes.RemoteManagementUnit ||
                asset.ObjectID.StartsWith("1.3.6.1.4.1.674.10892.")) //Dell DRAC 4
            {
                Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, "Getting DRAC info");
                DeviceScanHelpers.DellDracSnmp(snmp, asset, connection);
            }

            //Get extra info from SNMP
            try
            {
                // Interface-scan failures are only logged at debug level and do not fail the scan,
                // but SnmpInfo.Model is then left unset.
                ScanInterfaces(asset, snmp);

                asset.SnmpInfo.Model = asset.Model ?? string.Empty;
            }
            catch (Exception ex)
            {
                Logger.DBG(asset, ex);
            }

            return (true, string.Empty);
        }
        catch (Exception ex)
        {
            Logger.Info(asset, ex, "SNMP error");
            return (false, "SNMP error");
        }
    }

    /// <summary>
    /// Flows from interfaces through optional ARP filtering to MAC collection, MAC-based
    /// manufacturer, asset type, printer details and the default model. The 60-second timeout set
    /// here stays on the provider for every later request made through it.
    /// </summary>
    private static void ScanInterfaces(ScanningAsset asset, SnmpProvider snmp)
    {
        Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, "Scanning interfaces");
        snmp.Timeout = 60000; // timeout in ms
        asset.SnmpInterfaceInfo = SnmpInterfaceScanner.GetSnmpInterfaces(snmp);

        // ARP and wireless tables are collected only when connected-device discovery is switched
        // on.
        if (FeatureTogglesProvider.IsConnectedDeviceDiscoveryEnabled)
        {
            Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, "Scanning ARP table");
            asset.SnmpArpTable = SnmpInterfaceScanner.GetArpTable(snmp);
            if (asset.SnmpArpTable.Count > 0)
            {
                Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, $"Found {asset.SnmpArpTable.Count} ARP table entries");

                // Save counts before filtering so we can measure the effect
                var totalConnectedBefore = asset.SnmpInterfaceInfo?.Sum(i => i.connectedDevices?.Count ?? 0) ?? 0;

                // Remove MACs from connectedDevices that are learned on routed interfaces.
                SnmpInterfaceScanner.RemoveRoutedMacsFromConnectedDevices(asset.SnmpInterfaceInfo, asset.SnmpArpTable);

                // The before and after totals feed only this log message; the filtering itself
                // happens in the call above.
                var totalConnectedAfter = asset.SnmpInterfaceInfo?.Sum(i => i.connectedDevices?.Count ?? 0) ?? 0;
                if (totalConnectedBefore != totalConnectedAfter)
                {
                    Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset,
                        $"ARP filter removed {totalConnectedBefore - totalConnectedAfter} MAC(s) from connected devices (learned on routed interfaces)");
                }
            }

            // Relies on IsCisco, which ScanSnmp set from the enterprise number before this method
            // ran.
            if (asset.IsCisco) CiscoWirelessScanner.ScanWirelessTables(asset, snmp);
        }

        // MAC collection must run before the blank-MAC fallback and the MAC-based manufacturer
        // lookup below.
        CollectMacAddresses(asset);
        // For this one sysObjectID, when no MAC was found, a MAC is read from a device-specific
        // OID and placed first.
        if (string.IsNullOrWhiteSpace(asset.Mac) && asset.ObjectID == "1.3.6.1.4.1.2021.250.10") // Yealink Phone
        {
            Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, "Detected Yealink");
            var mac = snmp.Get("1.3.6.1.2.1.37459.2.1.8.0").GetSnmpString();
            if (!string.IsNullOrWhiteSpace(mac))
            {
                asset.MacAddresses.AddFirst(mac);
            }
        }

        if (!string.IsNullOrWhiteSpace(asset.Mac) && string.IsNullOrWhiteSpace(asset.Manufacturer))
        {
            // The manufacturer comes from the MAC only when the sysObjectID lookup produced none.
            asset.Manufacturer = DeviceScanHelpers.ScanMAC(asset.Mac, ServiceStart.ScanConfig);
        }

        // For this sysObjectID, when the manufacturer matches the Like pattern, model and serial
        // are read from device OIDs; GetSnmpStringOrDefault keeps any existing non-blank value.
        if (asset.ObjectID == "1.3.6.1.4.1.8072.3.2.10" && MyStrings.Like(asset.Manufacturer, "Synology%")) //Synology
        {
            asset.Model = GetSnmpStringOrDefault("1.3.6.1.4.1.6574.1.5.1.0", asset.Model, snmp);
            asset.SerialNumber = GetSnmpStringOrDefault("1.3.6.1.4.1.6574.1.5.2.0", asset.SerialNumber, snmp);
        }

        // Runs after the MAC and vendor steps; a type already set earlier, for instance by
        // ScanZebra, is preserved.
        DetermineAssetType(asset);

        if (asset.AssetType == AssetTypes.Printer) // Add printer details.
        {
            ScanPrinterDetails(asset, snmp);
        }

        // Runs last, so it only supplies a model when none of the earlier steps found one.
        SetDefaultModel(asset);
    }

    /// <summary>
    /// Builds MacAddresses so that the MAC of the interface carrying the scanned IP comes first and
    /// the others follow in interface order. Virtual-interface MACs are stored separately first.
    /// </summary>
    internal static void CollectMacAddresses(ScanningAsset asset)
    {
        if (asset.SnmpInterfaceInfo is null)
        {
            return;
        }

        // Store virtual interface MACs directly from interface info.
        asset.SviMacAddresses = SnmpInterfaceScanner.GetVirtualInterfaceMacs(asset.SnmpInterfaceInfo);

        foreach (var interFaceInfo in asset.SnmpInterfaceInfo)
        {
            try
            {
                Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, $"Found interface {interFaceInfo.Index}, IP: {interFaceInfo.IpAddress}, MAC: {interFaceInfo.PhysAddress}");

                //Check if ip is not localhost
                if (!string.IsNullOrWhiteSpace(interFaceInfo.IpAddress) && interFaceInfo.IpAddress.StartsWith("127."))
                {
                    continue;
                }

                var mac = interFaceInfo.PhysAddress;

                if (!string.IsNullOrEmpty(mac))
                {
                    // An interface IpAddress may hold several addresses separated by ';';
                    // AddressListContains matches any of them against the scanned IP, and a match
                    // makes this MAC the primary one.
                    if (!string.IsNullOrWhiteSpace(interFaceInfo.IpAddress) && AddressListContains(interFaceInfo.IpAddress, asset.IpAddress))
                    {
                        asset.MacAddresses.AddFirst(mac);
                        Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, $"Set primary MAC: {interFaceInfo.PhysAddress}");
                    }
                    else
                    {
                        asset.MacAddresses.AddLast(mac);
                    }
                }

                // Logged even when the MAC was empty and nothing was added.
                Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, $"Added MAC: {mac}");
            }
            catch (Exception ex)
            {
                // A failure on one interface is logged and the loop continues with the next.
                Logger.LogSection(LogSection.Snmp, LogLevel.Error, ex, "Error adding mac to device");
            }
        }
    }

    /// <summary>
    /// Changes only assets still typed Unknown. Description keywords are checked first, then the
    /// fallbacks in order. For example, an asset with no keyword, no printer name, no forwarding
    /// and four interfaces becomes Switch; with three interfaces it falls through to the imm2 and
    /// idrac checks.
    /// </summary>
    private static void DetermineAssetType(ScanningAsset asset)
    {
        if (asset.AssetType != AssetTypes.Unknown)
        {
            return;
        }

        if (!SetAssetTypeFromDescription(asset))
        {
            if (!string.IsNullOrWhiteSpace(asset.MyPrinterInfo.PrinterName))
            {
                // IsPrinter is set together with the type because ScanPrinterDetails checks
                // IsPrinter, not AssetType.
                asset.IsPrinter = true;
                asset.AssetType = AssetTypes.Printer;
            }
            else if (asset.IpForwarding)
            {
                asset.AssetType = AssetTypes.Router;
            }
            else if (asset.SnmpInterfaceInfo != null && asset.SnmpInterfaceInfo.Count > 3)
            {
                asset.AssetType = AssetTypes.Switch;
            }
            else if (!string.IsNullOrWhiteSpace(asset.Description) && asset.Description.ToLowerInvariant().Contains("imm2"))
            {
                // These two fallbacks also set Model, so SetDefaultModel will not replace it.
                asset.AssetType = AssetTypes.RemoteManagementUnit;
                asset.Model = "IMM";
            }
            else if (!string.IsNullOrWhiteSpace(asset.Description) && asset.Description.ToLowerInvariant().Contains("idrac"))
            {
                asset.AssetType = AssetTypes.RemoteManagementUnit;
                asset.Model = "iDRAC";
            }
        }

        Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, $"Set type to {asset.AssetType}");
    }

    /// <summary>
    /// Case-insensitive checks in a fixed order; the first match wins. A description containing
    /// both "switch" and "vmware" becomes Switch. Any description containing "aes" anywhere skips
    /// the vmware branch but can still match "esx".
    /// </summary>
    private static bool SetAssetTypeFromDescription(ScanningAsset asset)
    {
        if (string.IsNullOrWhiteSpace(asset.Description))
        {
            return false;
        }

        var description = asset.Description;

        if (description.Contains("firewall", StringComparison.InvariantCultureIgnoreCase) &&
            description.Contains("palo alto", StringComparison.InvariantCultureIgnoreCase))
        {
            asset.AssetType = AssetTypes.Firewall;
            Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, $"Set type to {asset.AssetType} because the description contains firewall and Palo Alto: {description.ToLowerInvariant()}");
            return true;
        }

        if (description.Contains("switch", StringComparison.InvariantCultureIgnoreCase))
        {
            asset.AssetType = AssetTypes.Switch;
            Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, $"Set type to {asset.AssetType} because the description contains switch: {description.ToLowerInvariant()}");
            return true;
        }

        if (description.Contains("vmware", StringComparison.InvariantCultureIgnoreCase) &&
            !description.Contains("aes", StringComparison.InvariantCultureIgnoreCase) &&
            !description.Contains("application enablement service", StringComparison.InvariantCultureIgnoreCase))
        {
            asset.AssetType = AssetTypes.VMware;
            Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, $"Set type to {asset.AssetType} because the description contains Vmware: {description.ToLowerInvariant()}");
            return true;
        }

        if (description.Contains("esx", StringComparison.InvariantCultureIgnoreCase))
        {
            asset.AssetType = AssetTypes.VMware;
            Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, $"Set type to {asset.AssetType} because the description contains ESX: {description.ToLowerInvariant()}");
            return true;
        }

        return false;
    }

    /// <summary>
    /// Fills only a blank model. A non-empty printer name wins unless the type is VMware or
    /// Hyper-V; otherwise network devices get CiscoName, which may itself be unset.
    /// </summary>
    private static void SetDefaultModel(ScanningAsset asset)
    {
        if (!string.IsNullOrWhiteSpace(asset.Model))
        {
            return;
        }

        // Compares with string.Empty exactly, unlike the whitespace checks used elsewhere.
        if (asset.MyPrinterInfo.PrinterName != string.Empty)
        {
            if (asset.AssetType != AssetTypes.VMware && asset.AssetType != AssetTypes.HyperV)
            {
                asset.Model = asset.MyPrinterInfo.PrinterName;
            }
        }
        else if (asset.IsNetwork)
        {
            asset.Model = asset.CiscoName;
        }
    }

    public static bool AddressListContains(string addresses, string address)
    {
        if (string.IsNullOrWhiteSpace(addresses) || string.IsNullOrWhiteSpace(address))
        {
            return false;
        }

        if (addresses.Contains(';'))
        {
            return addresses.Split([';'], StringSplitOptions.RemoveEmptyEntries)
                .Any(entry => entry.Trim().Equals(address.Trim()));
        }

        return addresses.Trim().Equals(address.Trim());
    }

    /// <summary>
    /// Requires IsPrinter, so an asset typed Printer by ScanZebra, which sets IsPrinter to false,
    /// is skipped here.
    /// </summary>
    private static void ScanPrinterDetails(ScanningAsset asset, SnmpProvider snmp)
    {
        if (!asset.IsPrinter)
        {
            return;
        }

        // DNS is resolved only when DNSName is exactly empty, and the hostname falls back to the
        // printer name only when both the hostname and the DNS name are empty.
        if (asset.DNSName == string.Empty)
        {
            asset.DNSName = DnsNameResolver.ResolveDnsName(asset);
        }

        if (asset.Hostname == string.Empty && string.IsNullOrEmpty(asset.DNSName))
        {
            asset.Hostname = asset.MyPrinterInfo.PrinterName;
        }

        Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, "Scanning printer info of " + asset.MyPrinterInfo.PrinterName);
        PrinterScanner.ScanPrinter(snmp, asset);

        // A printer-reported serial replaces any serial found earlier and is then passed through
        // the per-device corrections.
        if (!string.IsNullOrWhiteSpace(asset.MyPrinterInfo.Serialnumber))
        {
            asset.SerialNumber = asset.MyPrinterInfo.Serialnumber;
            CorrectPrinterSerial(asset, snmp);
        }

        // Chosen by a case-insensitive printer-name prefix, overriding the manufacturer from
        // earlier steps.
        if (asset.MyPrinterInfo?.PrinterName != null &&
            asset.MyPrinterInfo.PrinterName.StartsWith("brother ", StringComparison.InvariantCultureIgnoreCase))
        {
            asset.Manufacturer = "Brother Industries, Ltd.";
        }
    }

    /// <summary>
    /// Each rule applies to one exact sysObjectID. The number of characters removed equals the
    /// suffix length: "-99-13" and "-86-13" have 6, "-131-13" has 7, so "ABC123-99-13" becomes
    /// "ABC123".
    /// </summary>
    private static void CorrectPrinterSerial(ScanningAsset asset, SnmpProvider snmp)
    {
        if (asset.ObjectID == "1.3.6.1.4.1.674.10898.2.100.100.51.1094473267" && asset.SerialNumber.EndsWith("-99-13"))
        {
            asset.SerialNumber = asset.SerialNumber.Remove(asset.SerialNumber.Length - 6);
        }

        if (asset.ObjectID == "1.3.6.1.4.1.674.10898.1.1.1094472485" && asset.SerialNumber.EndsWith("-86-13"))
        {
            asset.SerialNumber = asset.SerialNumber.Remove(asset.SerialNumber.Length - 6);
        }

        if (asset.ObjectID == "1.3.6.1.4.1.674.10898.2.100.100.51.1094473270" && asset.SerialNumber.EndsWith("-131-13"))
        {
            asset.SerialNumber = asset.SerialNumber.Remove(asset.SerialNumber.Length - 7);
        }

        if (asset.ObjectID == "1.3.6.1.4.1.18334.1.1.1.1.1.30.1.1")
        {
            // For this sysObjectID the serial is replaced by a value from another OID, but only
            // when that value is usable.
            var serial = snmp.Get("1.3.6.1.4.1.641.2.1.2.1.6.1").GetSnmpString();
            if (!string.IsNullOrWhiteSpace(serial) &&
                !string.Equals(serial, "null", StringComparison.InvariantCultureIgnoreCase))
            {
                asset.SerialNumber = serial;
                Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, "KONICA MINOLTA bizhub 4700P serial: " + asset.SerialNumber);
            }
        }
    }

    /// <summary>
    /// Runs only for one enterprise prefix. Serial, model and description are each queried only
    /// when blank and accepted only when non-blank and not the text "null".
    /// </summary>
    private static void ScanJuniper(ScanningAsset asset, SnmpProvider snmp)
    {
        if (!asset.ObjectID.StartsWith("1.3.6.1.4.1.2636."))
        {
            return;
        }

        Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, "Juniper detected");

        if (string.IsNullOrWhiteSpace(asset.SerialNumber))
        {
            var serial = snmp.Get("1.3.6.1.4.1.2636.3.1.3.0").GetSnmpString();
            if (!string.IsNullOrWhiteSpace(serial) &&
                !string.Equals(serial, "null", StringComparison.InvariantCultureIgnoreCase))
            {
                asset.SerialNumber = serial;
            }
        }

        if (string.IsNullOrWhiteSpace(asset.Model))
        {
            var model = snmp.Get("1.3.6.1.4.1.2636.3.40.1.4.1.1.1.8.0").GetSnmpString();
            if (!string.IsNullOrWhiteSpace(model) &&
                !string.Equals(model, "null", StringComparison.InvariantCultureIgnoreCase))
            {
                asset.Model = model;
            }
        }

        if (string.IsNullOrWhiteSpace(asset.Description))
        {
            var description = snmp.Get("1.3.6.1.4.1.2636.3.1.2.0").GetSnmpString();
            if (!string.IsNullOrWhiteSpace(description) &&
                !string.Equals(description, "null", StringComparison.InvariantCultureIgnoreCase))
            {
                asset.Description = description;
            }
        }
    }

    /// <summary>
    /// Clearing the printer name stops DetermineAssetType's printer fallback and SetDefaultModel's
    /// printer-name default for these devices.
    /// </summary>
    private static void ScanPaloAlto(ScanningAsset asset)
    {
        if (!asset.ObjectID.StartsWith("1.3.6.1.4.1.25461."))
        {
            return;
        }

        Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, "Palo Alto detected");
        asset.MyPrinterInfo.PrinterName = string.Empty;
    }

    /// <summary>
    /// Two sysObjectID prefixes select the OID set. A non-blank model reply makes this overwrite
    /// model, manufacturer, type and serial; the serial is assigned straight from the reply.
    /// </summary>
    internal static void ScanZebra(ScanningAsset asset, SnmpProvider snmp)
    {
        // The null guard is needed because StartsWith is called on ObjectID below.
        if (asset.ObjectID == null) return;
        if (!asset.ObjectID.StartsWith("1.3.6.1.4.1.10642.") && !asset.ObjectID.StartsWith("1.3.6.1.4.1.683.6."))
        {
            return;
        }

        string modelOid = "";
        string serialOid = "";
        string friendlyNameOid = "";
        const string descOid = "1.3.6.1.4.1.10642.1.3.0";

        // If Zebra company OID
        if (asset.ObjectID.StartsWith("1.3.6.1.4.1.10642."))
        {
            modelOid = "1.3.6.1.4.1.10642.1.1.0";
            serialOid = "1.3.6.1.4.1.10642.1.9.0";
            friendlyNameOid = "1.3.6.1.4.1.10642.20.3.5.0"; // Friendly device name
        }

        // The second prefix takes its serial OID and descOid from the first prefix's arc and
        // leaves friendlyNameOid empty, so hostname replacement applies only to the first prefix.
        if (asset.ObjectID.StartsWith("1.3.6.1.4.1.683.6."))
        {
            modelOid = "1.3.6.1.4.1.683.6.2.3.2.1.15.1";
            serialOid = "1.3.6.1.4.1.10642.200.19.28.0";
        }

        var model = snmp.Get(modelOid).GetSnmpString();

        if (!string.IsNullOrWhiteSpace(model))
        {
            // IsPrinter is false while the type is Printer, so ScanPrinterDetails later skips
            // generic printer scanning for these devices.
            asset.IsPrinter = false;
            asset.Model = model;
            asset.Manufacturer = "Zebra Technologies Corporation";
            asset.AssetType = AssetTypes.Printer;
            asset.SerialNumber = snmp.Get(serialOid).GetSnmpString();

            // Zebra sysName is often the model — use friendly name as hostname when available
            if (friendlyNameOid != string.Empty && HostnameMatchesModel(asset.Hostname, model))
            {
                var friendlyName = snmp.Get(friendlyNameOid).GetSnmpString();
                if (!string.IsNullOrEmpty(friendlyName))
                {
                    Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset,
                        $"Zebra sysName '{asset.Hostname}' is the model, using friendly name '{friendlyName}' as hostname");
                    asset.Hostname = friendlyName;
                }
            }

            // Appended with a ';' separator to SnmpInfo.Description, not to asset.Description.
            asset.SnmpInfo.Description += ";" + snmp.Get(descOid).GetSnmpString();
        }
    }

    /// <summary>
    /// True when the trimmed hostname equals the whole name or any segment split on spaces and
    /// dashes, ignoring case. Hostname "ab12" with name "Label AB12-300" gives segments Label, AB12
    /// and 300, which is a match.
    /// </summary>
    internal static bool HostnameMatchesModel(string? hostname, string? name)
    {
        if (string.IsNullOrWhiteSpace(hostname) || string.IsNullOrWhiteSpace(name)) return false;
        var trimmedHostname = hostname.Trim();
        return string.Equals(trimmedHostname, name.Trim(), StringComparison.OrdinalIgnoreCase)
               || name.Split([' ', '-'], StringSplitOptions.RemoveEmptyEntries)
                      .Any(segment => string.Equals(segment, trimmedHostname, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Resets DeviceReportedModel first, so it stays empty unless a valid chassis model is found,
    /// while asset.Model keeps any earlier value. The first valid chassis entry wins.
    /// </summary>
    internal static void ReadDeviceReportedModel(ScanningAsset asset, SnmpProvider snmp)
    {
        asset.DeviceReportedModel = string.Empty;

        try
        {
            // Walk the ENTITY-MIB physical class column and look for the chassis entry (class 3).
            foreach (var (oid, value) in snmp.Walk("1.3.6.1.2.1.47.1.1.1.1.5", "", 50, 100))
            {
                if (value is not Integer32 type || type.Value != 3) continue;

                // Read the model name of the chassis entry directly by its index.
                var model = snmp.Get("1.3.6.1.2.1.47.1.1.1.1.13." + oid.Last()).GetSnmpString();
                if (!IsValidModelName(model))
                {
                    // Log generic component names that are rejected as product names.
                    if (IsNonProductName(model))
                        Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, $"Ignoring device reported model '{model!.Trim()}': not a product name");
                    continue;
                }

                asset.Model = model!.Trim();
                asset.DeviceReportedModel = asset.Model;
                Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, $"Device reported model: {asset.Model}");
                return;
            }
        }
        catch (Exception ex)
        {
            // Some devices expose ENTITY-MIB only partially.
            Logger.DBG(asset, ex, null);
        }
    }

    /// <summary>
    /// " N/A " and "Chassis" are rejected, while " XY-200 " is accepted and later stored trimmed.
    /// </summary>
    internal static bool IsValidModelName(string? value) => !string.IsNullOrWhiteSpace(value) && !_invalidModelStrings.Contains(value.Trim()) && !IsNonProductName(value);

    internal static bool IsNonProductName(string? value) => !string.IsNullOrWhiteSpace(value) && _knownModelTokens.Contains(value.Trim());

    /// <summary>
    /// Fills a blank serial from a chain of sources, each tried only while the serial is still
    /// blank. CorrectSerial comes first, then the enterprise-number lookup, then three prefix
    /// lookups; the first usable value wins.
    /// </summary>
    internal static void ReadSerialNumber(ScanningAsset asset, SnmpProvider snmp)
    {
        if (!string.IsNullOrWhiteSpace(asset.SerialNumber))
        {
            return;
        }
        Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, "Scanning serial");
        CorrectSerial(asset, snmp);

        if (string.IsNullOrWhiteSpace(asset.SerialNumber))
        {
            var enterpriseNumber = ParseEnterpriseNumber(asset.ObjectID);
            // HP SN
            if (enterpriseNumber is not null && _hpEnterpriseNumbers.Contains(enterpriseNumber.Value))
            {
                var serial = snmp.Get("1.3.6.1.4.1.232.2.2.2.1.0").GetSnmpString();
                if (!string.IsNullOrWhiteSpace(serial) &&
                    !string.Equals(serial, "null", StringComparison.InvariantCultureIgnoreCase))
                {
                    asset.SerialNumber = serial;
                    Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, "HP serial: " + asset.SerialNumber);
                }
            }
        }

        if (string.IsNullOrWhiteSpace(asset.SerialNumber))
        {
            ScanSerialByObjectId(asset, snmp, "1.3.6.1.4.1.318.", "1.3.6.1.4.1.318.1.1.4.1.5.0", "APC");
        }

        if (string.IsNullOrWhiteSpace(asset.SerialNumber))
        {
            ScanSerialByObjectId(asset, snmp, "1.3.6.1.4.1.714.", "1.3.6.1.4.1.714.1.2.6.2.1.0", "Wyse");
        }

        if (string.IsNullOrWhiteSpace(asset.SerialNumber))
        {
            ScanSerialByObjectId(asset, snmp, "1.3.6.1.4.1.12740.", "1.3.6.1.4.1.12740.2.1.11.1.8.0", "EqualLogic");
        }
    }

    /// <summary>
    /// The lookup runs only when ObjectID starts with the prefix; vendorName is used only in the
    /// log line.
    /// </summary>
    private static void ScanSerialByObjectId(ScanningAsset asset, SnmpProvider snmp, string objectIdPrefix, string serialOid, string vendorName)
    {
        if (asset.ObjectID.StartsWith(objectIdPrefix))
        {
            var serial = snmp.Get(serialOid).GetSnmpString();
            if (!string.IsNullOrWhiteSpace(serial) &&
                !string.Equals(serial, "null", StringComparison.InvariantCultureIgnoreCase))
            {
                asset.SerialNumber = serial;
                Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, $"{vendorName} serial: " + asset.SerialNumber);
            }
        }
    }

    /// <summary>
    /// Despite its name, this is the first serial source. Enterprise 674 merges two walks into one
    /// dictionary, where later keys overwrite earlier ones; any other device walks one ENTITY-MIB
    /// column. The first value whose ToString is non-blank and not "null" is taken.
    /// </summary>
    private static void CorrectSerial(ScanningAsset asset, SnmpProvider snmp)
    {
        Dictionary<Oid, AsnType>? serialData = null;

        var enterpriseNumber = ParseEnterpriseNumber(asset.ObjectID);

        if (enterpriseNumber is 674)
        {
            // Dell
            serialData =  [];

            foreach (var kvp in snmp.Walk("1.3.6.1.4.1.674.10895.3000.1.2.100.8.1.4", null, 1, int.MaxValue))
            {
                serialData[kvp.Key] = kvp.Value;
            }
            foreach (var kvp in snmp.Walk("1.3.6.1.4.1.674.10892.1.300.10.1.11", null, 1, int.MaxValue))
            {
                serialData[kvp.Key] = kvp.Value;
            }
        }
        else
        {
            serialData = snmp.Walk("1.3.6.1.2.1.47.1.1.1.1.11", "", 20, int.MaxValue);
        }

        var serial = serialData.Select(static kvp => kvp.Value?.ToString())
            .FirstOrDefault(static value => !string.IsNullOrWhiteSpace(value) &&
                                           !string.Equals(value, "null", StringComparison.InvariantCultureIgnoreCase));

        if (!string.IsNullOrWhiteSpace(serial))
        {
            asset.SerialNumber = serial;
            Logger.LogSection(LogSection.Snmp, LogLevel.Debug, asset, "Default or Dell serial: " + serial);
        }
    }

    /// <summary>
    /// Runs the custom-OID processor for a stored asset using scanned type, manufacturer and model.
    /// Values the stored record has locked replace the scanned ones first.
    /// </summary>
    private CustomSnmpByOidResponse ScanCustomSnmpByOid(IScanningAsset asset, SnmpProvider snmp, IDbContext context)
    {
        try
        {
            if (asset.AssetIdNumeric > 0)
            {
                using var ctxWrap = new ContextManager(_dbContextFactory, context);
                var snmpAssetType = asset.AssetType;
                var snmpManufacturer = asset.Manufacturer;
                var snmpModel = asset.Model;

                var assetForLocks = _assetRepository.GetAssetWithAssetCustom(asset.AssetIdNumeric, ctxWrap.Context);
                var assetCustomForLocks = assetForLocks?.AssetCustom?.FirstOrDefault();

                if (assetForLocks != null)
                {
                    if (assetForLocks.AssetTypeLock == true)
                        snmpAssetType = assetForLocks.Assettype;

                    if (assetCustomForLocks != null)
                    {
                        if (assetCustomForLocks.ManufacturerLock == true)
                            snmpManufacturer = assetCustomForLocks.Manufacturer;

                        if (assetCustomForLocks.ModelLock == true)
                            snmpModel = assetCustomForLocks.Model;
                    }
                }

                var returnCode = _oidManager.Process(asset.AssetIdNumeric, snmpAssetType, snmpManufacturer, snmpModel, 2,
                    snmp, asset.IpAddress, ServiceStart.ScanConfig.ThisServer, ctxWrap.Context);
                // Saved after processing so changes made through ctxWrap.Context persist; ctxWrap
                // is disposed when the block ends.
                ctxWrap.SaveChanges();

                return returnCode;
            }

            // A non-positive numeric id returns Error, which TryApplyCredentialAndScan treats as a
            // finished attempt and records the credential as tried.
            Logger.LogSection(LogSection.Snmp, LogLevel.Debug, "ScanCustomSnmpByOid: Invalid AssetID: " + asset.AssetID);
            return CustomSnmpByOidResponse.Error;
        }
        catch (Exception ex)
        {
            Logger.Info(asset, ex, "SNMP error");
            return CustomSnmpByOidResponse.Error;
        }
    }

    /// <summary>
    /// A non-blank default is returned without any network request. Otherwise the queried value is
    /// returned unless it is blank or "null", in which case the blank default comes back.
    /// </summary>
    public static string GetSnmpStringOrDefault(string oid, string? defaultValue, SnmpProvider snmp)
    {
        if (!string.IsNullOrWhiteSpace(defaultValue))
        {
            return defaultValue;
        }

        var result = snmp.Get(oid).GetSnmpString();
        if (!string.IsNullOrWhiteSpace(result) &&
            !string.Equals(result, "null", StringComparison.InvariantCultureIgnoreCase))
        {
            return result;
        }

        return defaultValue;
    }

    /// <summary>
    /// Returns the number right after the 1.3.6.1.4.1. prefix: "1.3.6.1.4.1.9.1.5" gives 9 and
    /// "1.3.6.1.4.1.674" gives 674. A missing prefix, an empty segment or an unparsable or
    /// overflowing segment gives null.
    /// </summary>
    internal static int? ParseEnterpriseNumber(string? objectId)
    {
        if (objectId is null) return null;

        const string prefix = "1.3.6.1.4.1.";

        if (!objectId.StartsWith(prefix, StringComparison.Ordinal))
            return null;

        // Avoid allocations: take segment right after prefix
        var rest = objectId.AsSpan(prefix.Length);
        var dotIndex = rest.IndexOf('.');

        var segment = dotIndex >= 0 ? rest[..dotIndex] : rest;

        return int.TryParse(segment, out var result) ? result : null;
    }

    /// <summary>
    /// Reads the seventh dot-separated part as the enterprise number, so "1.3.6.1.4.1.9.1" gives 9.
    /// Unlike ParseEnterpriseNumber, it does not check the prefix. Fewer than seven parts or a
    /// non-numeric part give an empty vendor.
    /// </summary>
    private static string GetVendorFromOid(string oid, out bool isNetwork)
    {
        isNetwork = false;
        try
        {
            var oid_parts = oid.Split('.');
            if (oid_parts.Length <= 6 || !int.TryParse(oid_parts[6], out var enterpriseNumber))
            {
                return string.Empty;
            }

            // Numbers 9 and 43 mark the device as network, which ScanSnmp turns into IsCisco.
            isNetwork = enterpriseNumber is 9 or 43;

            Lookup.TryGetEnterprise(enterpriseNumber, out var translatedVendor);

            // An unknown number yields an empty string; a known vendor name goes through the
            // configured manufacturer translation.
            return string.IsNullOrWhiteSpace(translatedVendor) ? string.Empty : ServiceStart.ScanConfig.TranslateManufacturer(translatedVendor);
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "Error during get vendor from oid");
            return string.Empty;
        }
    }
}
#pragma warning restore ConfigureDbContextLambdaSerialization
