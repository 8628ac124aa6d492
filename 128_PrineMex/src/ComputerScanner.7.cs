/*
 * Connects to a scanned asset over WMI and checks what it reports. CheckWMI builds an ordered list
 * of host targets (FQDN, short name, IP) from the asset. It tries the WMI credentials against each
 * target through TestWmiConnection and runs a caller-supplied check on the first connection
 * without an RPC error. On success it stores the working credential; otherwise it logs a database
 * error that classifies the failure. CheckWMIInitialAccessOK opens the registry and cimv2 scopes
 * on ScanDestination and caches StdRegProv parameter objects in asset.WmiInfo.
 * ValidateComputerSystem then reads Win32_ComputerSystem to fill in a missing name and domain,
 * rebuild AssetUnique and reject a host whose name differs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Sockets;
using PrineMex.DL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Wmi;
using PrineMex.Interfaces;

internal sealed partial class ComputerScanner : IComputerScanning
{
    /// <summary>
    /// Connect with WMI and perform check
    /// </summary>
    /// <param name="method">WMI scan type and method</param>
    /// <param name="asset">Asset to check</param>
    /// <param name="dbc">Database connection</param>
    /// <param name="CheckWMIMethod">
    /// Check method to perform on the asset
    /// </param>
    /// <returns>
    /// true if asset gave answer on 'CheckWMIMethod', otherwise false
    /// </returns>
    public bool CheckWMI(string method, IScanningAsset asset, IDbConnection dbc, Func<IScanningAsset, bool> CheckWMIMethod)
    {
        Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Starting WMI connection");

        try
        {
            // An asset with no current, IPv6 or previous address cannot be reached, so this is
            // logged as a CanConnectWithWmi error and the check stops before any credential is
            // tried.
            if (
                string.IsNullOrWhiteSpace(asset.IpAddress)
                && string.IsNullOrWhiteSpace(asset.IpAddressV6)
                && string.IsNullOrWhiteSpace(asset.OldIpAddress)
            )
            {
                Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "IP Unresolvable");
                DbLogging.LogAssetError(AssetErrorType.CanConnectWithWmi, asset.AssetIdNumeric, asset.AssetName, dbc);
                return false;
            }

            // Targets are tried in list order for each credential, so the order built below
            // decides which host form is attempted first.
            var targets = new List<string>();

            // Receives the error text returned by CompareIpAddressFromFQDNAndName, which is empty
            // on success and stays null when that comparison is not run. It is written to the
            // asset error log if the check method later throws.
            string WMIDomain = null;
            // IP scans put the address first and add at most one name: the first for which
            // NameResolvesToCorrectIP returns true, with FQDN checked before AssetName.
            if (asset.ScanOnIP)
            {
                Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Scanning on IP");
                targets.Add(asset.IpAddress);
                if (NameResolvesToCorrectIP(asset.FQDN, asset.IpAddress))
                    targets.Add(asset.FQDN);
                else if (NameResolvesToCorrectIP(asset.AssetName, asset.IpAddress))
                    targets.Add(asset.AssetName);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(asset.FQDN))
                {
                    Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Regular scan");
                    targets.Add(asset.FQDN);
                    (bool addresMatch, WMIDomain) = CompareIpAddressFromFQDNAndName(asset.FQDN, asset.AssetName);
                    if (!addresMatch)
                    {
                        targets.Add(asset.AssetName);
                    }
                }
                else
                {
                    Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Regular scan, no FQDN");
                    targets.Add(asset.AssetName);
                }
                // The current IP is appended last; the previous IP is used only when no current
                // one exists.
                if (!string.IsNullOrWhiteSpace(asset.IpAddress))
                {
                    targets.Add(asset.IpAddress);
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(asset.OldIpAddress))
                    {
                        targets.Add(asset.OldIpAddress);
                    }
                }
            }

            Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Targets: " + string.Join(", ", targets));

            // With no WMI credentials nothing can be tried, so a Credentials error is logged and
            // false is returned before the connection is opened.
            var possibleCredentials = asset.Credentials.Get(CredentialFamily.Wmi);
            if (possibleCredentials.Count == 0)
            {
                DbLogging.LogAssetError(
                    AssetErrorType.Credentials,
                    asset.AssetIdNumeric,
                    "No valid credentials found. Check encryption file",
                    dbc
                );
                return false;
            }

            Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Credentials: " + string.Join(", ", possibleCredentials));

            database.OpenConn(dbc);

            // Set once any attempt returns without an RPC error; after the loops it selects
            // between an access-denied error and the WMI/RPC-unavailable errors.
            bool wrongCredentials = false;
            foreach (var credential in possibleCredentials)
            {
                Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Trying credential: " + credential);
                // The credential is copied into the WMI connection options and into the asset's
                // Login/Password before testing, so the last credential tried stays on the asset
                // if all fail.
                asset.CredentialsTried.Add(credential);
                asset.WmiInfo.Options.Username = credential.Username;
                asset.WmiInfo.Options.SecurePassword = credential.Password;
                asset.Login = credential.Username;
                asset.Password = credential.Password;

                // Credentials form the outer loop: every target is tried with one credential
                // before the next credential is used.
                foreach (var target in targets)
                {
                    Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Trying target: " + target);

                    bool rpcError;
                    bool generalError;
                    bool connected = TestWmiConnection(asset, target, method, out generalError, out rpcError, dbc);
                    Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Test done");
                    // Example: two attempts, the first with rpcError true and the second false,
                    // leave wrongCredentials true, so the final error is WmiAccessDenied.
                    wrongCredentials |= !rpcError;

                    // A general error ends the whole check at once, skipping the remaining targets
                    // and credentials as well as the failure logging below.
                    if (generalError)
                    {
                        Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "General error");
                        return false;
                    }

                    if (!connected)
                    {
                        Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Wrong credentials");
                    }
                    else
                    {
                        // A connection reporting an RPC error does not run the check method; the
                        // loop moves on to the next target.
                        if (rpcError)
                        {
                            Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "RPC error");
                        }
                        else
                        {
                            try
                            {
                                // The caller's check decides success. An exception from it is
                                // logged as a WMIERROR asset error and treated as a failed attempt
                                // rather than ending the loops.
                                connected = CheckWMIMethod(asset);
                                Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, (connected ? string.Empty : "not ") + "working");
                            }
                            catch (Exception e)
                            {
                                var message = e.Message + " | AssetName: " + asset.AssetName + " ( ScanDestination: " + asset.ScanDestination + ") \\root\\cimv2";
                                // The DNS comparison error text is logged only when the FQDN path
                                // produced a non-blank one.
                                if (!string.IsNullOrWhiteSpace(WMIDomain))
                                {
                                    Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, WMIDomain);
                                    DbLogging.LogAssetError(
                                        AssetErrorType.UnKnownError,
                                        asset.AssetIdNumeric,
                                        WMIDomain,
                                        dbc,
                                        type: "WMIERROR"
                                    );
                                }
                                Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Not working: " + message);
                                DbLogging.LogAssetError(
                                    AssetErrorType.UnKnownError,
                                    asset.AssetIdNumeric,
                                    Logger.UnQuote(message),
                                    dbc,
                                    type: "WMIERROR"
                                );
                                connected = false;
                            }
                            // On the first success the credential is added to CredentialsUsed and
                            // stored in the credential manager as the WMI credential for this
                            // AssetUnique. No further targets or credentials are tried.
                            if (connected)
                            {
                                Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Found working host");
                                asset.CredentialsUsed.Add(credential);
                                scanConfig.CredentialManager.SetCorrectCredentialForAssetUnique(asset.AssetUnique, CredentialFamily.Wmi, credential.Id);
                                return true;
                            }
                        }
                    }
                }
            }
            // When the only credential has Id -1, a dedicated credentials error is logged instead
            // of the access or availability errors below.
            if (possibleCredentials.Count == 1 && possibleCredentials[0].Id == -1)
            {
                DbLogging.LogAssetError(
                    AssetErrorType.Credentials,
                    asset.AssetIdNumeric,
                    "No valid credentials found, service credential invalid. Check encryption file",
                    dbc
                );
                return false;
            }
            // Classifies the failure after all attempts have run without success.
            if (targets.Count > 0 && possibleCredentials.Count > 0)
            {
                if (wrongCredentials)
                {
                    try
                    {
                        // The connection is reopened inside its own try, so a failure to open it
                        // is only logged and the method still returns false.
                        database.OpenConn(dbc);
                        DbLogging.LogAssetError
                        (
                            AssetErrorType.WmiAccessDenied,
                            asset.AssetIdNumeric,
                            string.Join(", ", possibleCredentials.Select(x => x.ToString())),
                            dbc
                        );
                    }
                    catch (Exception e)
                    {
                        Logger.DBG(e, "Error opening sql connection during check WMI");
                    }
                }
                else
                {
                    // When no attempt was free of RPC errors, the targets are logged as
                    // WMI-unavailable with the notice email flag set.
                    DbLogging.LogAssetError(
                        AssetErrorType.WmiUnavailable,
                        asset.AssetIdNumeric,
                        string.Join(", ", targets),
                        dbc,
                        logNoticeEmail: true
                    );
                    // The loop stops at the first target for which DeviceScanHelpers.gej returns
                    // true; only when none does is an RpcUnavailable error added.
                    bool portCanConnect = false;
                    foreach (var target in targets)
                    {
                        portCanConnect |= DeviceScanHelpers.gej(target, 10, out _);
                        if (portCanConnect)
                            break;
                    }
                    if (!portCanConnect)
                    {
                        DbLogging.LogAssetError(
                            AssetErrorType.RpcUnavailable,
                            asset.AssetIdNumeric,
                            string.Join(", ", targets),
                            dbc,
                            logNoticeEmail: true
                        );
                    }

                    // Both are set whatever gej returned, leaving the full target list in
                    // FallBackTargets for later steps.
                    asset.IsRPCUnavailable = true;
                    asset.FallBackTargets = targets;
                }
            }
        }
        catch (Exception e)
        {
            // Any unexpected exception is logged and turned into a false result.
            Logger.Info(e, "Error checking WMI");
        }
        return false;
    }

    /// <summary>
    /// Checks whether the hostname matches to WMI
    /// </summary>
    /// <param name="asset"></param>
    /// <returns></returns>
    private bool VerifyEventLogOnlyComputer(IScanningAsset asset)
    {
        // Only the first Win32_ComputerSystem row is read; a null result falls through to the
        // exception below.
        var result = WmiUtils.GetForwardOnlyObjectCollection("Select name,domain,domainrole from Win32_ComputerSystem", asset.WmiInfo.OmsWMI).FirstOrDefault();
        if (result != null)
        {
            // The WMI name is trimmed and compared ignoring case. On a match, the asset's domain
            // (or the WMI domain when the asset's equals the empty string) builds AssetUnique as
            // domain\name\siteId.
            if (asset.AssetName.ToLower() == result["name"]?.ToString()?.Trim().ToLowerInvariant())
            {
                string domain = asset.Domain == string.Empty ? result["domain"]?.ToString()?.Trim() : asset.Domain;
                asset.AssetUnique = domain + "\\" + asset.AssetName + "\\" + scanConfig.SiteId;
                // Domain roles 0 and 2 mark the asset as not part of a domain; other roles leave
                // PartOfDomain unchanged.
                if (result["domainrole"]?.ToString() == "0" || result["domainrole"]?.ToString() == "2")
                    asset.PartOfDomain = false;

                return true;
            }
        }
        // Reached when there is no row or the name differs, so a redirected host fails with an
        // exception rather than false.
        throw new CustomException("CheckWMIAccessEventLogOnly - DNS redirected to '" + result?["name"] + "' but expected computer " + asset.AssetName + " (EventlogOnly)");
    }

    /// <summary>
    /// Checks if we can make an asset object on the asset extracted from db
    /// </summary>
    /// <param name="asset">The asset</param>
    /// <returns>True on success</returns>
    public bool CheckWMIInitialAccessOK(IScanningAsset asset)
    {
        // Registry setup is best effort: a failure here is only logged, and the cimv2 connection
        // below still runs.
        try
        {
            Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Checking access");

            // Example: ScanDestination host1 gives \\host1\root\default, the namespace holding
            // StdRegProv.
            var scope = "\\\\" + asset.ScanDestination + "\\root\\default";
            asset.WmiInfo.OmsRegistry = new ManagementScope(scope, asset.WmiInfo.Options);

            asset.WmiInfo.OmsRegistry.Connect();

            var objpath = new ManagementPath("StdRegProv");
            asset.WmiInfo.Objregistry = new ManagementClass(asset.WmiInfo.OmsRegistry, objpath, null);

            asset.WmiInfo.Objregistry.Options.Timeout = ScanUtils.GetWmiConnectTimeoutFromSettingsOrDefaultTo1Minute();

            // Each method's parameter object is fetched in its own try, so one unavailable method
            // leaves only its own field unset.
            try
            {
                asset.WmiInfo.MboParamsString = asset.WmiInfo.Objregistry.GetMethodParameters("GetStringValue");
            }
            catch
            {
                Logger.DBG(asset.AssetUnique + " GetMethodParameters(GetStringValue)");
            }
            try
            {
                asset.WmiInfo.MboParamsDword = asset.WmiInfo.Objregistry.GetMethodParameters("GetDWORDValue");
            }
            catch
            {
                Logger.DBG(asset.AssetUnique + " GetMethodParameters(GetDWORDValue)");
            }
            try
            {
                asset.WmiInfo.MboParamsQword = asset.WmiInfo.Objregistry.GetMethodParameters("GetQWORDValue");
            }
            catch
            {
                Logger.DBG(asset.AssetUnique + " GetMethodParameters(GetQWORDValue)");
            }
            try
            {
                asset.WmiInfo.MboParamsEnumValues = asset.WmiInfo.Objregistry.GetMethodParameters("EnumValues");
            }
            catch
            {
                Logger.DBG(asset.AssetUnique + " GetMethodParameters(EnumValues)");
            }
            try
            {
                asset.WmiInfo.MboParamsEnumKey = asset.WmiInfo.Objregistry.GetMethodParameters("EnumKey");
            }
            catch
            {
                Logger.DBG(asset.AssetUnique + " GetMethodParameters(EnumKey)");
            }
            try
            {
                asset.WmiInfo.MboParamsMulti = asset.WmiInfo.Objregistry.GetMethodParameters("GetMultiStringValue");
            }
            catch
            {
                Logger.DBG(asset.AssetUnique + " GetMethodParameters(GetMultiStringValue)");
            }
            try
            {
                asset.WmiInfo.MboParamsBIN = asset.WmiInfo.Objregistry.GetMethodParameters("GetBinaryValue");
            }
            catch
            {
                Logger.DBG(asset.AssetUnique + " GetMethodParameters(GetBinaryValue)");
            }
            try
            {
                asset.WmiInfo.MboParamsExpanded = asset.WmiInfo.Objregistry.GetMethodParameters("GetExpandedStringValue");
            }
            catch
            {
                Logger.DBG(asset.AssetUnique + " GetMethodParameters(GetExpandedStringValue)");
            }
        }
        catch (Exception e)
        {
            Logger.Info(asset, e, "Error during check wmi initial access ok");
        }
        Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Connecting check wmi initial access ok");

        // Unlike the registry scope, this connect is outside any try, so a cimv2 connection
        // failure propagates to the caller.
        asset.WmiInfo.OmsWMI = new ManagementScope("\\\\" + asset.ScanDestination + "\\root\\cimv2", asset.WmiInfo.Options);
        asset.WmiInfo.OmsWMI.Connect();
        Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Connected check wmi initial access ok");
        return ValidateComputerSystem(asset);
    }

    /// <summary>
    /// Checks if we can make an asset object on the asset extracted from db
    /// </summary>
    /// <param name="asset">The asset</param>
    /// <returns>True on success</returns>
    private bool ValidateComputerSystem(IScanningAsset asset)
    {
        // Stays false when the query returns no rows; each row that passes the name check sets it
        // to true.
        var retVal = false;
        foreach (var mo in WmiUtils.GetForwardOnlyObjectCollection("Select name, domain, domainrole, systemtype, workgroup from Win32_ComputerSystem", asset.WmiInfo.OmsWMI))
        {
            var wmiName = MyStrings.Trim(mo["name"]);
            var wmiDomain = MyStrings.Trim(mo["domain"]);
            var wmiWorkgroup = MyStrings.Trim(mo["workgroup"]);
            var domainRole = MyStrings.Trim(mo["domainrole"]);
            // True for a role other than 0 or 2 with an empty workgroup. Example: domainrole 1
            // with no workgroup gives true; domainrole 0 gives false, which sets PartOfDomain to
            // false below.
            var workgroupJoinedDevice = domainRole != "0" && domainRole != "2" && string.IsNullOrEmpty(wmiWorkgroup); // 0=Standalone Workstation ; 2=Standalone Server
            var systemType = MyStrings.Trim(mo["systemtype"]);
            Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, $"Asset details after WMI check: WMIName: {wmiName}, WMIDomain: {wmiDomain}, domainRole: {domainRole}, systemType: {systemType}, workgroup: {wmiWorkgroup}");

            // Identity is applied before the name check, so an empty or DNS-derived AssetName is
            // first replaced with the WMI name and then compares equal.
            ApplyWmiIdentity(asset, wmiName, wmiDomain, workgroupJoinedDevice);
            var nameMatch = IsComputerNameMatch(asset.AssetName, wmiName);

            // A mismatch marks the asset as a DNS target mismatch and throws, so the caller sees
            // an exception rather than false.
            if (!nameMatch)
            {
                asset.IsDnsTargetMismatch = true;
                Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Warning, asset, $"Computer name mismatch: expected '{asset.AssetName}', WMI returned '{wmiName}'");
                throw new AssetDnsMismatchException("CheckWMIInitAccessOK - DNS redirected to " + wmiName + " but expected computer " + asset.AssetName);
            }

            if (!workgroupJoinedDevice)
                asset.PartOfDomain = false;

            // Is64Bit is only set to true here, never cleared.
            if (Is64BitSystemType(systemType))
                asset.Is64Bit = true;

            retVal = true;
        }
        return retVal;
    }

    internal static bool Is64BitSystemType(string systemType)
    {
        // Example: "x64-based PC" contains "64" and returns true; null or empty returns false.
        return string.IsNullOrEmpty(systemType) is false &&
               systemType.Contains("64");
    }

    internal static bool IsComputerNameMatch(string asset, string wmi)
    {
        // Both names are cut with MyStrings.Left to 15 characters and compared ignoring case, so
        // names that share that prefix count as a match.
        return string.Equals(MyStrings.Left(asset, 15), MyStrings.Left(wmi, 15), StringComparison.InvariantCultureIgnoreCase);
    }

    private static void ApplyWmiIdentity(IScanningAsset asset, string wmiName, string wmiDomain, bool workgroupJoinedDevice)
    {
        // Both helpers run even when the first reports a change, because |= on bool does not
        // short-circuit.
        bool changed = false;
        changed |= TryApplyWmiAssetName(asset, wmiName);
        changed |= TryApplyWmiDomain(asset, wmiDomain, workgroupJoinedDevice);

        if (!changed)
            return;

        // recreate Hostname/AssetUnique
        asset.Hostname = asset.Domain + "\\" + asset.AssetName;
        // Hostname and AssetUnique are rebuilt only when the name or domain changed, keeping them
        // in step with the new values.
        asset.AssetUnique = $"{asset.Domain}\\{asset.AssetName}\\{ServiceStart.ScanConfig.SiteId}";
    }

    private static bool TryApplyWmiAssetName(IScanningAsset asset, string wmiName)
    {
        bool changed = false;
        // Three cases adopt the WMI name, tested in order: AssetName is empty; AssetName equals
        // the FQDN ignoring case; or AssetName is marked as DNS-derived and differs from the WMI
        // name. An empty WMI name never replaces anything.
        if (string.IsNullOrEmpty(asset.AssetName) && !string.IsNullOrEmpty(wmiName))
        {
            Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "AssetName was empty, using name retrieved from wmi");
            asset.AssetName = wmiName;
            changed = true;
        }
        else if (!string.IsNullOrEmpty(asset.AssetName) && !string.IsNullOrEmpty(asset.FQDN) && string.Equals(asset.AssetName, asset.FQDN, StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrEmpty(wmiName))
        {
            Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "AssetName was same as FQDN, using name retrieved from wmi");
            asset.AssetName = wmiName;
            changed = true;
        }
        else if (asset.IsAssetNameDerivedFromDns && !string.IsNullOrEmpty(asset.AssetName) && !string.IsNullOrEmpty(wmiName) && !string.Equals(asset.AssetName, wmiName, StringComparison.InvariantCultureIgnoreCase))
        {
            Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "AssetName was derived from DNS, using name retrieved from wmi");
            asset.AssetName = wmiName;
            changed = true;
        }
        return changed;
    }

    private static bool TryApplyWmiDomain(IScanningAsset asset, string wmiDomain, bool workgroupJoinedDevice)
    {
        bool changed = false;
        // For a domain role other than 0 or 2 with no asset domain, Win32_NTDomain is queried and
        // may replace the domain taken from Win32_ComputerSystem.
        if (workgroupJoinedDevice && string.IsNullOrEmpty(asset.Domain))
        {
            wmiDomain = GetDomainForDomainJoinedAsset(asset, wmiDomain);
        }

        // An existing asset domain is never overwritten, and an empty WMI domain changes nothing.
        if (!string.IsNullOrEmpty(asset.Domain) || string.IsNullOrEmpty(wmiDomain))
            return changed;

        Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Domain was empty, using domain retrieved from wmi");
        asset.Domain = wmiDomain;
        changed = true;
        return changed;
    }

    private static string GetDomainForDomainJoinedAsset(IScanningAsset asset, string wmiDomain)
    {
        Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Domain joined asset: Getting WMI data...");
        string domainName, dnsForestName, activeDirectoryOwner;
        // The query timeout setting defaults to 60 when not configured.
        double queryTimeOut = ConfigurationReader.GetDoubleSetting("GetWmiDomainForDomainJoinedAssetQueryTimeout", 60);
        try
        {
            foreach (var record in WmiUtils.GetForwardOnlyObjectCollection("Select domainname, dnsforestname, domaincontrollername from Win32_NTDomain where domainname is not null", asset.WmiInfo.OmsWMI, queryTimeOut: queryTimeOut))
            {
                Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Domain joined asset: Getting WMI data record...");

                domainName = MyStrings.Trim(record["domainname"]);
                dnsForestName = MyStrings.Trim(record["dnsforestname"]);
                activeDirectoryOwner = MyStrings.Trim(record["domaincontrollername"]);

                Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Domain joined asset: WMIDomain: " + domainName);
                Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Domain joined asset: DNSForestName: " + dnsForestName);
                Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, "Domain joined asset: DomainControllerName: " + activeDirectoryOwner);

                // Takes the first record with a domain name when no WMI domain is known, or whose
                // DNS forest name equals the current WMI domain ignoring case. Example: WMI domain
                // corp.example.com and a record with that forest and domainname CORP yields CORP.
                if (!string.IsNullOrEmpty(domainName) && (string.IsNullOrWhiteSpace(wmiDomain) || string.Compare(wmiDomain, dnsForestName, StringComparison.InvariantCultureIgnoreCase) == 0))
                {
                    wmiDomain = domainName;
                    break;
                }
            }
        }
        catch (Exception e)
        {
            // Query errors are only logged; the incoming WMI domain is then returned unchanged, as
            // it is when no record matches.
            Logger.LogSection(LogSection.ScanningStagesLogic, LogLevel.Debug, asset, e, "Error during check wmi initial access ok - domain joined asset");
        }

        return wmiDomain;
    }

    public void DeleteOldScanErrors(IScanningAsset asset, IDbConnection dbc)
    {
        assetErrorManager.DeleteOldScanErrors(asset.AssetIdNumeric, database, dbc);
    }

    public void RemoveAssetError(IScanningAsset asset, AssetErrorType errorType, IDbConnection dbc)
    {
        // The context is disposed when the method returns.
        using var context = new DatabaseContext(dbc);
        assetErrorManager.RemoveErrorByAssetIdAndErrorType(asset.AssetIdNumeric, errorType, context);
    }

    public void DeleteLastScanned(IScanningAsset asset, IDbConnection dbc)
    {
        //Delete the old LastScan record if it exists
        database.ExecuteNonQuery(dbc, "DELETE FROM TsysLastscan WHERE AssetID = @AssetId",
            new IDbDataParameter[] { database.NewDBParameter("@AssetId", asset.AssetIdNumeric) });
    }

    public (bool addressMatches, string? error) CompareIpAddressFromFQDNAndName(string FQDN, string name)
    {
        // Returns true when the FQDN and the name resolve to the same first IPv4 or first IPv6
        // address. The second value is empty on success and holds the DNS error text when either
        // lookup throws, which also yields false.
        IPAddress[] Ips;
        string FQDNIPv4Adress = string.Empty;
        string FQDNIPv6Adress = string.Empty;
        try
        {
            Ips = Dns.GetHostAddresses(FQDN);
            if (Ips.Length > 0)
            {
                FQDNIPv4Adress = GetFirstIPv4Address(Ips);
                FQDNIPv6Adress = GetFirstIPv6Address(Ips);
            }
        }
        catch (Exception e)
        {
            return (false, "Error getting host addresses by FQDN from DNS: " + e.Message);
        }

        string nameIPv4Address = string.Empty;
        string nameIPv6Address = string.Empty;
        try
        {
            Ips = Dns.GetHostAddresses(name);
            if (Ips.Length > 0)
            {
                nameIPv4Address = GetFirstIPv4Address(Ips);
                nameIPv6Address = GetFirstIPv6Address(Ips);
            }
        }
        catch (Exception e)
        {
            return (false, "Error getting host address by name from DNS: " + e.Message);
        }

        return ((nameIPv4Address.Equals(FQDNIPv4Adress) && nameIPv4Address != string.Empty)
                || (nameIPv6Address.Equals(FQDNIPv6Adress) && nameIPv6Address != string.Empty), string.Empty);
    }

    private static string GetFirstIPv4Address(IEnumerable<IPAddress> ips)
    {
        string IPv4Adress = string.Empty;
        foreach (var ip in ips)
        {
            // IPv6 addresses are skipped, so the first address of another family is returned, or
            // empty if there is none.
            if (ip.IsIPv6LinkLocal || ip.AddressFamily == AddressFamily.InterNetworkV6)
                continue;
            IPv4Adress = ip.ToString();
            break;
        }
        return IPv4Adress;
    }

    private static string GetFirstIPv6Address(IEnumerable<IPAddress> ips)
    {
        string IPv6Adress = string.Empty;

        foreach (var ip in ips)
        {
            // Any IPv6 address counts here, link-local ones included.
            if (ip.AddressFamily == AddressFamily.InterNetworkV6)
            {
                IPv6Adress = ip.ToString();
                break;
            }
        }

        return IPv6Adress;
    }
}
