/*
 * Tries to reach a remote Windows computer over WMI. Once connected, it checks that the machine
 * that answers is the expected one and fills in its name, domain, unique key and architecture.
 * CheckWMI builds an ordered list of host targets from the asset's FQDN, name and IP addresses. It
 * then tries each WMI credential in turn against the targets through ConnectWMI, passes the first
 * working connection to the caller's onsuccess callback, and records failures as asset errors in
 * the database. CheckWMIInitialAccessOK connects the root\default and root\cimv2 scopes and caches
 * StdRegProv method parameter objects on the asset's WmiInfo. It then reads Win32_ComputerSystem,
 * whose rows feed HandleAssetNameAndDomain and ValidateComputerNameMatch, so the cimv2 scope must
 * be connected before those queries run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Management;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Wmi;
using PrineMex.Interfaces;

namespace PrineMex.Implementation
{
  internal sealed partial class ComputerScanning : IComputerScanning
  {
    /// <summary>Check computer availability by WMI.</summary>
    /// <param name="assetname">Desired name in Miletra</param>
    /// <param name="information">Details about the computer</param>
    /// <param name="cn">Database connection</param>
    /// <param name="onsuccess">Function to execute on success</param>
    /// <returns>True if successful</returns>
    public bool CheckWMI(
      string assetname,
      IScanningAsset information,
      IDbConnection cn,
      Func<IScanningAsset, bool> onsuccess)
    {
      Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Starting WMI connection");
      try
      {
        // The check stops before any connection attempt when no current IPv4, IPv6 or old address
        // is known, even if an FQDN or name is present.
        if (string.IsNullOrWhiteSpace(information.IpAddress) && string.IsNullOrWhiteSpace(information.IpAddressV6) && string.IsNullOrWhiteSpace(information.OldIpAddress))
        {
          Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "IP Unresolvable");
          DbLogging.LogAssetError(AssetErrorType.IP_UNRESOLVABLE, information.AssetIdNumeric, information.AssetName, cn);
          return false;
        }
        // Order matters: the first credential and target pair that connects and passes onsuccess
        // ends the search.
        List<string> targets = new List<string>();
        string error = (string) null;
        // An IP scan tries the IP first, then at most one name that resolves to that same IP. The
        // FQDN is preferred over the asset name.
        if (information.ScanOnIP)
        {
          Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Scanning on IP");
          targets.Add(information.IpAddress);
          if (ComputerScanning.NameResolvesToCorrectIP(information.FQDN, information.IpAddress))
            targets.Add(information.FQDN);
          else if (ComputerScanning.NameResolvesToCorrectIP(information.AssetName, information.IpAddress))
            targets.Add(information.AssetName);
        }
        else
        {
          // A regular scan tries the FQDN first. The asset name is added as a second target only
          // when the comparison's first result is false. The comparison's error text is kept and
          // logged later if the callback throws.
          if (!string.IsNullOrWhiteSpace(information.FQDN))
          {
            Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Regular scan");
            targets.Add(information.FQDN);
            bool flag2;
            (flag2, error) = ComputerScanning.CompareIpAddressFromFQDNAndName(information.FQDN, information.AssetName);
            if (!flag2)
              targets.Add(information.AssetName);
          }
          else
          {
            Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Regular scan, no FQDN");
            targets.Add(information.AssetName);
          }
          // An address is appended after the names: the current IP, or the old IP if no current
          // one exists. For example, FQDN "pc1.corp.local", name "pc1" and a failing comparison
          // give targets [pc1.corp.local, pc1, IP].
          if (!string.IsNullOrWhiteSpace(information.IpAddress))
            targets.Add(information.IpAddress);
          else if (!string.IsNullOrWhiteSpace(information.OldIpAddress))
            targets.Add(information.OldIpAddress);
        }
        Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Targets: " + string.Join(", ", (IEnumerable<string>) targets));
        List<ICredential> list = information.Credentials.Get(CredentialFamily.WMI);
        // With no WMI credentials nothing is attempted; the error message points to the encryption
        // file.
        if (list.Count == 0)
        {
          DbLogging.LogAssetError(AssetErrorType.INPUT_VALIDATION_ERROR, information.AssetIdNumeric, "No valid credentials found. Check encryption file", cn);
          return false;
        }
        Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Credentials: " + string.Join<ICredential>(", ", (IEnumerable<ICredential>) list));
        this.fxi.OpenConn(cn);
        bool flag3 = false;
        foreach (ICredential credential in list)
        {
          Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Trying credential: " + (credential?.ToString()));
          // Each credential is recorded as tried and copied into the WMI connection options before
          // ConnectWMI runs, so every target in the inner loop uses it.
          information.CredentialsTried.Add(credential);
          information.WmiInfo.Options.Username = credential.Username;
          information.WmiInfo.Options.SecurePassword = credential.Password;
          information.Login = credential.Username;
          information.Password = credential.Password;
          // Targets are the inner loop. With credentials A, B and targets T1, T2 the attempt order
          // is A/T1, A/T2, B/T1, B/T2.
          foreach (string target in targets)
          {
            Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Trying target: " + target);
            bool hasGeneralError;
            bool rpcError;
            bool flag4 = this.ConnectWMI(information, target, assetname, out hasGeneralError, out rpcError, cn);
            Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Test done");
            // flag3 becomes true once any attempt completes without an RPC error. After the loop
            // it decides between the blacklisted and the remote-inaccessible error.
            flag3 |= !rpcError;
            // A general error ends the whole check at once with false, skipping the remaining
            // pairs and the error logging after the loops.
            if (hasGeneralError)
            {
              Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "General error");
              return false;
            }
            // A rejected login or an RPC error moves on to the next target; only a clean
            // connection reaches the callback.
            if (!flag4)
            {
              Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Wrong credentials");
            }
            else if (rpcError)
            {
              Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "RPC error");
            }
            else
            {
              // An exception from onsuccess is logged as a scanning error and counted as failure,
              // so the remaining targets and credentials are still tried.
              try
              {
                flag4 = onsuccess((IScanningAsset) information);
                Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, (flag4 ? string.Empty : "not ") + "working");
              }
              catch (Exception ex)
              {
                string eventString = ex.Message + " | AssetName: " + information.AssetName + " ( ScanDestination: " + information.ScanDestination + ") \\root\\cimv2";
                // The comparison error from the regular-scan branch is logged as a second WMIERROR
                // entry when one was captured.
                if (!string.IsNullOrWhiteSpace(error))
                {
                  Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, error);
                  DbLogging.LogAssetError(AssetErrorType.SCANNING_ERROR, information.AssetIdNumeric, error, cn, "WMIERROR");
                }
                Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Not working: " + eventString);
                DbLogging.LogAssetError(AssetErrorType.SCANNING_ERROR, information.AssetIdNumeric, Logger.UnQuote(eventString), cn, "WMIERROR");
                flag4 = false;
              }
              // On success the credential is stored as the correct WMI credential for this
              // AssetUnique and the method returns true without logging errors.
              if (flag4)
              {
                Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Found working host");
                information.CredentialsUsed.Add(credential);
                this.fxh.CredentialManager.SetCorrectCredentialForAssetUnique(information.AssetUnique, CredentialFamily.WMI, credential.Id);
                return true;
              }
            }
          }
        }
        // When all attempts failed and the only credential has Id -1, a specific input-validation
        // error is logged instead of the access errors below.
        if (list.Count == 1 && list[0].Id == -1)
        {
          DbLogging.LogAssetError(AssetErrorType.INPUT_VALIDATION_ERROR, information.AssetIdNumeric, "No valid credentials found, service credential invalid. Check encryption file", cn);
          return false;
        }
        if (targets.Count > 0 && list.Count > 0)
        {
          // Some host answered without an RPC error but no credential worked, so the credential
          // list is logged as blacklisted. A database failure here is only written to the debug
          // log.
          if (flag3)
          {
            try
            {
              this.fxi.OpenConn(cn);
              DbLogging.LogAssetError(AssetErrorType.BLACKLISTED, information.AssetIdNumeric, string.Join(", ", list.Select<ICredential, string>((Func<ICredential, string>) (c => c.ToString()))), cn);
            }
            catch (Exception ex)
            {
              Logger.DBG(ex, "Error opening sql connection during check WMI");
            }
          }
          else
          {
            // Every attempt hit an RPC error, so the host is logged as remotely inaccessible. Each
            // target is then probed with IsPortOpen, and the loop stops at the first open port.
            DbLogging.LogAssetError(AssetErrorType.REMOTE_INACCESSIBLE, information.AssetIdNumeric, string.Join(", ", (IEnumerable<string>) targets), cn, enterNoCorrespondingErrorAssetState: true);
            bool flag5 = false;
            foreach (string address in targets)
            {
              int remoteEventPort;
              flag5 |= InetUtils.IsPortOpen(address, 10, out remoteEventPort);
              if (flag5)
                break;
            }
            // The agent error is logged only when no target had an open port.
            if (!flag5)
              DbLogging.LogAssetError(AssetErrorType.AGENT_NOT_RESPONDING, information.AssetIdNumeric, string.Join(", ", (IEnumerable<string>) targets), cn, enterNoCorrespondingErrorAssetState: true);
            // The asset is marked RPC-unavailable and keeps the tried targets in FallBackTargets.
            information.IsRPCUnavailable = true;
            information.FallBackTargets = targets;
          }
        }
      }
      catch (Exception ex)
      {
        // Any unexpected exception is logged at info level and the method falls through to return
        // false.
        Logger.Info(ex, "Error checking WMI");
      }
      return false;
    }

    /// <summary>
    /// Reads the first Win32_ComputerSystem row and compares its trimmed, lower-cased name with the
    /// asset name. On a match it builds AssetUnique as domain\name\SiteId, using the WMI domain
    /// only when Domain is empty, and returns true. A missing row or a different name throws
    /// CustomException quoting the returned name, which is blank when there was no row.
    /// </summary>
    private bool CheckWMIEventLogOnly(IScanningAsset information)
    {
      WmiResultDictionary resultDictionary = Enumerable.FirstOrDefault<WmiResultDictionary>((IEnumerable<WmiResultDictionary>) WmiUtils.GetForwardOnlyObjectCollection("Select name,domain,domainrole from Win32_ComputerSystem", information.WmiInfo.OmsWMI));
      if (resultDictionary != null)
      {
        object obj1 = resultDictionary["name"];
        string str1 = obj1 != null ? obj1.ToString() : (string) null;
        string str2;
        if (str1 == null)
        {
          str2 = (string) null;
        }
        else
        {
          string lowerInvariant = str1.Trim().ToLowerInvariant();
          str2 = lowerInvariant;
        }
        if (information.AssetName.ToLower() == str2)
        {
          information.AssetUnique = (information.Domain == string.Empty ? resultDictionary["domain"]?.ToString()?.Trim() : information.Domain) + "\\" + information.AssetName + "\\" + fxh.SiteId;
          object obj2 = resultDictionary["domainrole"];
          // Domain roles "0" and "2" are the standalone workstation and standalone server roles of
          // Win32_ComputerSystem, so such machines are marked as not part of a domain.
          if (obj2 != null && obj2.ToString() == "0" || resultDictionary["domainrole"]?.ToString() == "2")
            information.PartOfDomain = false;
          return true;
        }
      }
      object obj = (object) resultDictionary?["name"];
      throw new CustomException((string) ($"CheckWMIAccessEventLogOnly - DNS redirected to '{obj}' but expected computer {information.AssetName} (EventlogOnly)"));
    }

    /// <summary>Check if the target system has been setup for scanning - without querying the security event log</summary>
    /// <param name="information">Details about the computer</param>
    /// <returns>True if check was successful</returns>
    public bool CheckWMIInitialAccessOK(IScanningAsset information)
    {
      try
      {
        Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Checking access");
        // The registry scope connects first. Any failure in this outer block is only logged, so
        // the cimv2 connection below is still attempted.
        information.WmiInfo.OmsRegistry = new ManagementScope("\\\\" + information.ScanDestination + "\\root\\default", information.WmiInfo.Options);
        information.WmiInfo.OmsRegistry.Connect();
        information.WmiInfo.Objregistry = new ManagementClass(information.WmiInfo.OmsRegistry, new ManagementPath("StdRegProv"), (ObjectGetOptions) null);
        information.WmiInfo.Objregistry.Options.Timeout = ScanUtils.GetWmiConnectTimeoutFromSettingsOrDefaultTo1Minute();
        // Each GetMethodParameters call has its own guard so that one failing method does not
        // leave the others unset; failures are only debug-logged.
        try
        {
          information.WmiInfo.MboParamsString = information.WmiInfo.Objregistry.GetMethodParameters("GetStringValue");
        }
        catch
        {
          Logger.DBG(information.AssetUnique + " GetMethodParameters(GetStringValue)");
        }
        try
        {
          information.WmiInfo.MboParamsDword = information.WmiInfo.Objregistry.GetMethodParameters("GetDWORDValue");
        }
        catch
        {
          Logger.DBG(information.AssetUnique + " GetMethodParameters(GetDWORDValue)");
        }
        try
        {
          information.WmiInfo.MboParamsQword = information.WmiInfo.Objregistry.GetMethodParameters("GetQWORDValue");
        }
        catch
        {
          Logger.DBG(information.AssetUnique + " GetMethodParameters(GetQWORDValue)");
        }
        try
        {
          information.WmiInfo.MboParamsEnumValues = information.WmiInfo.Objregistry.GetMethodParameters("EnumValues");
        }
        catch
        {
          Logger.DBG(information.AssetUnique + " GetMethodParameters(EnumValues)");
        }
        try
        {
          information.WmiInfo.MboParamsEnumKey = information.WmiInfo.Objregistry.GetMethodParameters("EnumKey");
        }
        catch
        {
          Logger.DBG(information.AssetUnique + " GetMethodParameters(EnumKey)");
        }
        try
        {
          information.WmiInfo.MboParamsMulti = information.WmiInfo.Objregistry.GetMethodParameters("GetMultiStringValue");
        }
        catch
        {
          Logger.DBG(information.AssetUnique + " GetMethodParameters(GetMultiStringValue)");
        }
        try
        {
          information.WmiInfo.MboParamsBIN = information.WmiInfo.Objregistry.GetMethodParameters("GetBinaryValue");
        }
        catch
        {
          Logger.DBG(information.AssetUnique + " GetMethodParameters(GetBinaryValue)");
        }
        try
        {
          information.WmiInfo.MboParamsExpanded = information.WmiInfo.Objregistry.GetMethodParameters("GetExpandedStringValue");
        }
        catch
        {
          Logger.DBG(information.AssetUnique + " GetMethodParameters(GetExpandedStringValue)");
        }
      }
      catch (Exception ex)
      {
        Logger.Info((IHasLoggingDescription) information, ex, "Error during check wmi initial access ok");
      }
      Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Connecting check wmi initial access ok");
      // This connection is outside any try, so a failure to reach root\cimv2 propagates to the
      // caller.
      information.WmiInfo.OmsWMI = new ManagementScope("\\\\" + information.ScanDestination + "\\root\\cimv2", information.WmiInfo.Options);
      information.WmiInfo.OmsWMI.Connect();
      Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Connected check wmi initial access ok");
      return this.HandleCheckWMIInitialAccessOKFlow(information);
    }

    /// <summary>
    /// Returns true when Win32_ComputerSystem yields at least one row and false when it yields
    /// none. A name mismatch throws instead of returning.
    /// </summary>
    private bool HandleCheckWMIInitialAccessOKFlow(IScanningAsset information)
    {
      bool flag = false;
      foreach (WmiResultDictionary dictionary in WmiUtils.GetForwardOnlyObjectCollection("Select name, domain, domainrole, systemtype, workgroup from Win32_ComputerSystem", information.WmiInfo.OmsWMI))
      {
        string assetName = MyStrings.Trim((object) dictionary["name"]);
        string domain = MyStrings.Trim((object) dictionary["domain"]);
        string workgroup = MyStrings.Trim((object) dictionary["workgroup"]);
        string roleTypeAsString = MyStrings.Trim((object) dictionary["domainrole"]);
        // The machine counts as domain-joined only when its role is neither standalone value and
        // no workgroup is reported. For example, role "1" with workgroup "" is joined, while role
        // "1" with workgroup "WORKGROUP" is not.
        bool domainJoined = roleTypeAsString != "0" && roleTypeAsString != "2" && string.IsNullOrEmpty(workgroup);
        string systemType = MyStrings.Trim((object) dictionary["systemtype"]);
        Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, (string) ($"Asset details after WMI check: WMIName: {assetName}, WMIDomain: {domain}, domainRole: {roleTypeAsString}, systemType: {systemType}, workgroup: {workgroup}"));
        // Name and domain are filled in before validation, so ValidateComputerNameMatch sees the
        // possibly updated AssetName.
        ComputerScanning.HandleAssetNameAndDomain(information, assetName, domain, domainJoined);
        if (!this.ValidateComputerNameMatch(information, assetName))
        {
          // A mismatch sets IsDnsTargetMismatch and throws, so the remaining rows are not
          // processed.
          information.IsDnsTargetMismatch = true;
          throw new AssetDnsMismatchException("CheckWMIInitAccessOK - DNS target mismatch detected for " + assetName + " vs expected " + information.AssetName);
        }
        if (!domainJoined)
          information.PartOfDomain = false;
        // Is64Bit is only ever set to true here, when systemtype starts with "x64" in any case; it
        // is never cleared.
        if (string.Equals(MyStrings.Left(systemType, 3), "x64", StringComparison.InvariantCultureIgnoreCase))
          information.Is64Bit = true;
        flag = true;
      }
      return flag;
    }

    /// <summary>
    /// Validates that the WMI-returned computer name matches the expected asset name
    /// (compared on the first 15 characters) and, where possible, that the name or the
    /// FQDN resolves to the asset's IP address.
    /// </summary>
    internal bool ValidateComputerNameMatch(IScanningAsset information, string wmiComputerName)
    {
      // Only the first 15 characters are compared, ignoring case. For example, expected
      // "ACCOUNTING-SERVER01" matches a WMI name of "ACCOUNTING-SERV".
      if (!string.Equals(MyStrings.Left(information.AssetName, 15), MyStrings.Left(wmiComputerName, 15), StringComparison.InvariantCultureIgnoreCase))
      {
        Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.WARN, (IHasLoggingDescription) information, (string) $"Computer name mismatch: expected '{information.AssetName}', WMI returned '{wmiComputerName}'");
        return false;
      }
      // The DNS checks are skipped and the name match alone is accepted when there is no IP or WMI
      // name, or when the asset name itself came from DNS.
      if (string.IsNullOrWhiteSpace(information.IpAddress) || string.IsNullOrWhiteSpace(wmiComputerName) || information.IsAssetNameDerivedFromDns)
        return true;
      try
      {
        if (ComputerScanning.NameResolvesToCorrectIP(wmiComputerName, information.IpAddress))
        {
          Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "DNS validation passed: " + wmiComputerName + " resolves to " + information.IpAddress);
          return true;
        }
        if (!string.IsNullOrWhiteSpace(information.FQDN))
        {
          // The host part of the FQDN, up to the first dot, must equal the WMI name, and the full
          // FQDN must resolve to the asset IP. For example, "pc1.corp.local" gives "pc1".
          string strB = !information.FQDN.Contains('.') ? information.FQDN : information.FQDN.Substring(0, information.FQDN.IndexOf('.'));
          if (string.Equals(strB, wmiComputerName, StringComparison.InvariantCultureIgnoreCase) && ComputerScanning.NameResolvesToCorrectIP(information.FQDN, information.IpAddress))
          {
            Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "DNS validation passed via FQDN: " + information.FQDN + " resolves to " + information.IpAddress);
            return true;
          }
        }
        // IP-based scans accept an unverified DNS mapping; name-based scans reject it.
        if (information.ScanOnIP)
        {
          Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, (string) $"DNS unverified for {wmiComputerName} -> {information.IpAddress}; IP-based scan, continuing");
          return true;
        }
        Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.WARN, (IHasLoggingDescription) information, (string) $"DNS validation failed for {wmiComputerName} (FQDN: {information.FQDN}) -> {information.IpAddress}");
        return false;
      }
      catch (Exception ex)
      {
        Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "DNS validation skipped due to resolution error: " + ex.Message);
        return true;
      }
    }

    /// <summary>
    /// The single | operators make both assignments always run, so the domain is still filled in
    /// when the name changed. If either changed, Hostname and AssetUnique are rebuilt from the
    /// current Domain and AssetName.
    /// </summary>
    private static void HandleAssetNameAndDomain(
      IScanningAsset information,
      string assetName,
      string domain,
      bool domainJoined)
    {
      bool flag = false;
      if (!(flag | ComputerScanning.AssignAssetName(information, assetName) | ComputerScanning.AssignDomain(information, domain, domainJoined)))
        return;
      information.Hostname = information.Domain + "\\" + information.AssetName;
      information.AssetUnique = (string) ($"{information.Domain}\\{information.AssetName}\\{DataConstants.SiteId}");
    }

    /// <summary>
    /// Replaces the asset name with the WMI name in three cases: the name is empty; it equals the
    /// FQDN; or it came from DNS and differs from the WMI name. In every case the WMI name must be
    /// non-empty. Returns whether a replacement happened.
    /// </summary>
    private static bool AssignAssetName(
      IScanningAsset information,
      string assetName)
    {
      bool flag = false;
      if (string.IsNullOrEmpty(information.AssetName) && !string.IsNullOrEmpty(assetName))
      {
        Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "AssetName was empty, using name retrieved from wmi");
        information.AssetName = assetName;
        flag = true;
      }
      else if (!string.IsNullOrEmpty(information.AssetName) && !string.IsNullOrEmpty(information.FQDN) && string.Equals(information.AssetName, information.FQDN, StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrEmpty(assetName))
      {
        Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "AssetName was same as FQDN, using name retrieved from wmi");
        information.AssetName = assetName;
        flag = true;
      }
      else if (information.IsAssetNameDerivedFromDns && !string.IsNullOrEmpty(information.AssetName) && !string.IsNullOrEmpty(assetName) && !string.Equals(information.AssetName, assetName, StringComparison.InvariantCultureIgnoreCase))
      {
        Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "AssetName was derived from DNS, using name retrieved from wmi");
        information.AssetName = assetName;
        flag = true;
      }
      return flag;
    }

    /// <summary>
    /// Fills Domain only while it is empty, and returns true only when it wrote a value. For a
    /// domain-joined asset the Win32_ComputerSystem domain is first passed through EnsureDomain.
    /// </summary>
    private static bool AssignDomain(
      IScanningAsset information,
      string domain,
      bool domainJoined)
    {
      bool flag = false;
      if (domainJoined && string.IsNullOrEmpty(information.Domain))
        domain = ComputerScanning.EnsureDomain(information, domain);
      if (!string.IsNullOrEmpty(information.Domain) || string.IsNullOrEmpty(domain))
        return flag;
      Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Domain was empty, using domain retrieved from wmi");
      information.Domain = domain;
      flag = true;
      return flag;
    }

    /// <summary>
    /// Queries Win32_NTDomain with a timeout read from settings, defaulting to 60. It returns the
    /// first non-empty domainname whose row matches: the given domain is blank, or it equals
    /// dnsforestname ignoring case. For example, input "corp.local" and a row with domainname
    /// "CORP" and dnsforestname "corp.local" give "CORP". With no matching row, or on a query
    /// error, the input domain is returned unchanged.
    /// </summary>
    private static string EnsureDomain(IScanningAsset information, string domain)
    {
      string resultDomain = domain;
      Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Domain joined asset: Getting WMI data...");
      double settingsTimeout = ConfigurationReader.GetDoubleSetting("GetWmiDomainForDomainJoinedAssetQueryTimeout", 60.0, new double?(), false);
      try
      {
        foreach (WmiResultDictionary wmiResult in WmiUtils.GetForwardOnlyObjectCollection("Select domainname, dnsforestname, domaincontrollername from Win32_NTDomain where domainname is not null", information.WmiInfo.OmsWMI, false, new double?(settingsTimeout)))
        {
          Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Domain joined asset: Getting WMI data record...");
          string wmiDomain = MyStrings.Trim((object) wmiResult["domainname"]);
          string dnsForestName = MyStrings.Trim((object) wmiResult["dnsforestname"]);
          string controllerName = MyStrings.Trim((object) wmiResult["domaincontrollername"]);
          Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Domain joined asset: WMIDomain: " + wmiDomain);
          Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Domain joined asset: DNSForestName: " + dnsForestName);
          Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, "Domain joined asset: DomainControllerName: " + controllerName);
          if (!string.IsNullOrEmpty(wmiDomain) && (string.IsNullOrWhiteSpace(domain) || string.Compare(domain, dnsForestName, StringComparison.InvariantCultureIgnoreCase) == 0))
          {
            resultDomain = wmiDomain;
            break;
          }
        }
      }
      catch (Exception ex)
      {
        Logger.LogSection(LogSection.COMPUTERSCANNING, LogLevel.DEBUG, (IHasLoggingDescription) information, ex, "Error during check wmi initial access ok - domain joined asset");
      }
      return resultDomain;
    }

    /// <summary>Removes old scanerrors.</summary>
    /// <param name="information">Details about the computer</param>
    /// <param name="cn">Database connection</param>
    public void DeleteOldScanErrors(IScanningAsset information, IDbConnection cn) => this.fxz.DeleteOldScanErrors(information.AssetIdNumeric, this.fxi, cn);
  }
}
