/*
 * Queries the domain controllers of each enabled Active Directory domain for computer accounts
 * with a recent lastLogon, and turns those hits into scan candidates that are kept between runs.
 * ActiveScan waits for the first run, then works under a static lock. For each domain that is due,
 * it opens an LDAP connection to every controller, runs a paged search in each configured OU (or
 * the domain root), and records each account in _potentialScans. A second pass over all candidates
 * applies rescan windows and a NetBIOS identity check, then queues the survivors. Interrupt and
 * Continue set and clear a static flag that every loop checks.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.Protocols;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using PrineMex.BL;
using PrineMex.BL.ActiveDirectory;
using PrineMex.BL.DatabaseCache;
using PrineMex.IBL;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.IBL.Helper;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Threading;
using PrineMex.BaseClasses;
using PrineMex.Interfaces;
using PrineMex.Nbtstat;
using Miletra.Scanning;

/// <summary>
/// Holds the candidate dictionary and first-run flag across calls, so one instance should be reused
/// for every scheduled ActiveScan call.
/// </summary>
internal sealed class ActiveScanner : IActiveScanning
{
    /// <summary>
    /// Static, so every instance shares it: a scan pass and the database update in Interrupt never
    /// run at the same time.
    /// </summary>
    private static readonly object SyncObject = new object();
    /// <summary>
    /// Static flag read at the start of ActiveScan and inside each loop; once set it stays set
    /// until Continue is called, so later ActiveScan calls return at once.
    /// </summary>
    private static bool my_Interrupt;
    readonly IScanConfig _scanConfig;
    readonly IDB _db;
    readonly IActiveDirectory _activeDirectory;
    readonly IFirstRunHelper _firstRunHelper;
    private readonly IDateTimeService _dateTimeService;
    private readonly IAssetFactory _assetFactory;
    private readonly ILdapConnectionCreator _ldapConnectionCreator;
    /// <summary>
    /// Keys are lowercased DNS host names, or lowercased distinguished names when no host name
    /// exists, compared case-insensitively. Values are ActiveScanWindowsInfo or
    /// ActiveScanDeviceInfo; LoggedIn marks entries found during the current pass.
    /// </summary>
    private readonly Dictionary<string, ActiveScanInfo> _potentialScans = new Dictionary<string, ActiveScanInfo>(StringComparer.InvariantCultureIgnoreCase);
    /// <summary>
    /// Passed by ref into each LsLdapConnection; when it is non-null, the per-controller catch logs
    /// it in place of the caught exception.
    /// </summary>
    private Exception _connectionException;

    /// <summary>
    /// Makes the first call treat every enabled domain as due, whatever its interval; cleared in
    /// the finally block, so even a failed first call counts.
    /// </summary>
    private bool _isFirstActiveScan = true;

    /// <summary>
    /// Each dependency is required; a null argument throws ArgumentNullException naming that
    /// parameter.
    /// </summary>
    public ActiveScanner(IScanConfig scanConfig, IDB db, IActiveDirectory activeDirectory, IDateTimeService dateTimeService, IAssetFactory assetFactory, IFirstRunHelper firstRunHelper, ILdapConnectionCreator ldapConnectionCreator)
    {
        _scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
        _db = db ?? throw new ArgumentNullException("db");
        _firstRunHelper = firstRunHelper ?? throw new ArgumentNullException("firstRunHelper");
        _activeDirectory = activeDirectory ?? throw new ArgumentNullException("activeDirectory");
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
        _assetFactory = assetFactory ?? throw new ArgumentNullException("assetFactory");
        _ldapConnectionCreator = ldapConnectionCreator ?? throw new ArgumentNullException("ldapConnectionCreator");
    }

    /// <summary>
    /// Attributes requested from each search; the code below reads only cn, DNShostname and
    /// operatingSystem.
    /// </summary>
    private static readonly string[] ShareAnnounceSearchAttributes = { "lastLogon", "cn", "DNShostname", "operatingSystem" };

    /// <summary>
    /// The flag is set before taking the lock, so a running pass sees it in its loops and leaves
    /// early. The lock then waits for that pass to end before ScanNow is cleared in the database.
    /// </summary>
    public void Interrupt()
    {
        my_Interrupt = true;
        lock (SyncObject)
        {
            using (var conn = _db.NewDbConnection())
            {
                // Both sides are lowercased, so the match ignores the case of the stored server
                // name.
                _db.ExecuteNonQuery(conn, "UPDATE tsysASDomains SET ScanNow=0 WHERE LOWER(servername)=@servername", _db.NewDBParameter("@servername", _scanConfig.ThisServer.ToLowerInvariant()));
                // Stamps the AsDomains column with the SQL expression for the current database
                // date.
                _db.ExecuteNonQuery(conn, "UPDATE tsysupdate SET AsDomains=" + _scanConfig.SqlRepository.GetCurrentDateSql);
            }
        }
    }

    /// <summary>
    /// Only clears the flag; it starts no scan itself.
    /// </summary>
    public void Continue()
    {
        my_Interrupt = false;
    }

    public async Task ActiveScan()
    {
        // Fixes the thread culture so date formatting and the ToLower call in the error logging do
        // not depend on the server locale.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        var threadHandler = new ThreadExceptionHandler();

        // Awaited before the lock, because C# does not allow await inside a lock block.
        await _firstRunHelper.WaitForFirstRun();
        try
        {
            lock (SyncObject)
            {
                if (my_Interrupt)
                {
                    Logger.LogSection(LogSection.ActiveScanning, LogLevel.Trace, "Aborting Active scanning: scanning queue cleared (1).");
                    return;
                }

                // When this server's SADDCOMP setting is true, the LDAP filter below also returns
                // disabled computer accounts.
                var isaddcomp = _scanConfig.TsysAsServersCache.ThisServer.SADDCOMP;
                try
                {
                    // Stays false when no domain is due; the method then returns before the
                    // candidate pass.
                    var startNew = false;
                    foreach (var cDomain in _scanConfig.TsysAsDomainsCache.GetData().Where(domain => domain.Enabled))
                    {
                        DateTime? cLastScanned;
                        var nu = _dateTimeService.GetDatabaseDateTime();
                        // Caps the lookback at 14 days. A domain never scanned, last scanned 30
                        // days ago, or flagged ScanNow searches from 14 days back; one scanned 2
                        // hours ago searches from 2 hours back.
                        if (!cDomain.LastScanned.HasValue || cDomain.LastScanned < nu.AddDays(-14) || cDomain.ScanNow)
                            cLastScanned = nu.AddDays(-14);
                        else
                            cLastScanned = cDomain.LastScanned;

                        // Due when this is the first call, ScanNow is set, or lookback start plus
                        // interval has passed. With LastScanned 10:00 and an interval of 3600
                        // seconds, it is not due at 10:30 but is due at 11:00.
                        if (_isFirstActiveScan || cDomain.ScanNow || cLastScanned.Value.AddSeconds(cDomain.IntervalInSeconds) <= nu)
                        {
                            startNew = true;

                            Logger.LogSection(LogSection.ActiveScanning, LogLevel.Trace, $"Starting active scan for {cDomain.Id}. Last scan: {cLastScanned.Value}, min time: {cDomain.MinRescanTimeInSeconds}, max time: {cDomain.MaxRescanTimeInSeconds}.");

                            // The ADSI form of the DNS name is the search base when no OU is
                            // configured for the domain.
                            var adsiName = StringHelpers.ConvertDnsToAdsi(cDomain.Id);

                            var domain = new Domain
                            {
                                DnsName = cDomain.Id,
                                NetbiosName = cDomain.NetBiosName,
                                ADSIName = adsiName
                            };

                            domain.credentials = _scanConfig.CredentialManager.GetAllCredentialsForDomain(domain.NetbiosName);

                            // Holds the search bases for this domain; never empty, because the
                            // helper falls back to the domain root.
                            var ous = GetOusFromDatabase(cDomain.AsDomainId, adsiName);

                            // Enumeration errors are only logged; the loop still walks whatever
                            // list came back, and the error text is later stored as the domain's
                            // ErrorText.
                            var windowsDeviceList = _activeDirectory.EnumerateDomainControllers(domain, out var strError, LogSection.ActiveScanning);
                            if (!string.IsNullOrWhiteSpace(strError))
                                Logger.LogSection(LogSection.ActiveScanning, LogLevel.Trace, $"Error getting DCs for domain {cDomain.Id}: {strError}");

                            foreach (var computer in windowsDeviceList)
                            {
                                // The break leaves only the controller loop; the domain row below
                                // is still updated with LastScanned and ScanNow=0.
                                if (my_Interrupt)
                                {
                                    Logger.LogSection(LogSection.ActiveScanning, LogLevel.Trace, "Aborting Active scanning: scanning queue cleared (2).");
                                    break;
                                }

                                Logger.LogSection(LogSection.ActiveScanning, LogLevel.Trace, "DC " + computer.Netbiosname + " in domain " + domain.NetbiosName);

                                try
                                {

                                    // Starts as Anonymous and is passed by ref, so the connection
                                    // can report the auth type it used.
                                    AuthType? pAuthType = AuthType.Anonymous;

                                    // Connects by FQDN when the controller has one, otherwise by
                                    // NetBIOS name.
                                    using (var conn = new LsLdapConnection(_ldapConnectionCreator, domain, computer.FQDN != string.Empty ? computer.FQDN : computer.Netbiosname, null, domain.Username, LogSection.ActiveScanning,
                                        ref _connectionException, ref pAuthType, AuthType.Anonymous))
                                    {
                                        string strQuery;
                                        // lastLogon is not replicated between domain controllers
                                        // in Active Directory, which is why every controller is
                                        // queried. The bound is the lookback start as a Windows
                                        // FILETIME. The second filter adds the standard bitwise
                                        // match on userAccountControl that excludes disabled
                                        // accounts.
                                        if (isaddcomp)
                                            strQuery = $"(&(objectCategory=computer)(lastLogon>={cLastScanned.Value.ToFileTime()}))";
                                        else
                                            strQuery = $"(&(objectCategory=computer)(lastLogon>={cLastScanned.Value.ToFileTime()})(!userAccountControl:1.2.840.113556.1.4.803:=2))";

                                        // Removes duplicate accounts by distinguished name,
                                        // case-insensitively, when configured OUs overlap.
                                        var responses = new Dictionary<string, SearchResultEntry>(StringComparer.InvariantCultureIgnoreCase);

                                        foreach (var ou in ous)
                                        {
                                            if (my_Interrupt)
                                            {
                                                Logger.LogSection(LogSection.ActiveScanning, LogLevel.Trace, "Aborting Active scanning: scanning queue cleared (3).");
                                                break;
                                            }

                                            Logger.LogSection(LogSection.ActiveScanning, LogLevel.Trace, $"Scanning OU {ou} on {computer.Netbiosname} in domain {domain.NetbiosName}");

                                            // A null result for an OU is skipped, and the
                                            // remaining OUs are still searched.
                                            var resultCollection = _activeDirectory.PerformPagedSearch(conn.Connection, ou, strQuery, ShareAnnounceSearchAttributes, domain.ADSIName, true);
                                            if (resultCollection != null)
                                            {
                                                foreach (SearchResultEntry result in resultCollection)
                                                    if (!responses.ContainsKey(result.DistinguishedName))
                                                        responses.Add(result.DistinguishedName, result);
                                            }
                                        }


                                        foreach (var result in responses.Values)
                                        {
                                            if (my_Interrupt)
                                            {
                                                Logger.LogSection(LogSection.ActiveScanning, LogLevel.Trace, "Aborting Active scanning: scanning queue cleared (4).");
                                                break;
                                            }

                                            try
                                            {
                                                string strDnsHostName;
                                                string name;
                                                // An account with no DNShostname throws on the
                                                // indexer; the fallback keys it by its lowercased
                                                // distinguished name and leaves FQDN empty.
                                                try
                                                {
                                                    strDnsHostName = result.Attributes["DNShostname"][0].ToString();
                                                    name = strDnsHostName.ToLowerInvariant();
                                                }
                                                catch
                                                {
                                                    strDnsHostName = string.Empty;
                                                    name = result.DistinguishedName.ToLowerInvariant();
                                                }


                                                // Stays empty when the attribute is missing, which
                                                // puts the account on the non-Windows device path.
                                                var os = string.Empty;

                                                try
                                                {
                                                    if (result.Attributes["operatingSystem"] != null)
                                                    {
                                                        os = result.Attributes["operatingSystem"][0].ToString().Trim().ToLowerInvariant();
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    Logger.DBG(ex, "Error settings OS attribute during active scan");
                                                }

                                                var ou = string.Empty;

                                                // The OU is the DN without its first component:
                                                // "CN=PC1,OU=Sales,DC=corp,DC=local" gives
                                                // "OU=Sales,DC=corp,DC=local".
                                                var pos2 = result.DistinguishedName.IndexOf(',');
                                                if (pos2 != -1)
                                                    ou = result.DistinguishedName.Substring(pos2 + 1);

                                                // The match is on the lowercased operatingSystem
                                                // value, so "Windows Server" and "Hyper-V Server"
                                                // both take the Windows path.
                                                if (os.Contains("windows") || os.Contains("hyper-v"))
                                                {
                                                    Logger.LogSection(LogSection.ActiveScanning, LogLevel.Trace, "Search found Windows computer " + name);
                                                    // If the key holds a device entry, the "as" cast
                                                    // yields null and a new Windows entry replaces it.
                                                    var scanWindows = _potentialScans.ContainsKey(name) ? _potentialScans[name] as ActiveScanWindowsInfo : null;

                                                    if (scanWindows == null)
                                                    {
                                                        scanWindows = new ActiveScanWindowsInfo();
                                                        _potentialScans[name] = scanWindows;
                                                    }
                                                    scanWindows.LoggedIn = true;
                                                    // Overwritten on each hit, so when two domains
                                                    // report the same name, the domain processed last
                                                    // decides ForceRescan.
                                                    scanWindows.ForceRescan = cDomain.ScanNow;
                                                    scanWindows.MinRescanTimeInSeconds = cDomain.MinRescanTimeInSeconds;
                                                    scanWindows.MaxRescanTimeInSeconds = cDomain.MaxRescanTimeInSeconds;

                                                    // Trimmed to 15 characters, the NetBIOS name length
                                                    // limit; the NetBIOS check later compares against
                                                    // this value.
                                                    scanWindows.Netbiosname = MyStrings.Left(result.Attributes["cn"][0].ToString(), 15);
                                                    scanWindows.Domain = domain.NetbiosName;
                                                    scanWindows.FQDN = strDnsHostName;
                                                    scanWindows.OU = ou;
                                                }
                                                else
                                                {
                                                    Logger.LogSection(LogSection.ActiveScanning, LogLevel.Trace, "Search found device " + name);
                                                    // Resolves from cn first and falls back to the DNS
                                                    // host name. Without an IP the device is neither
                                                    // added nor updated.
                                                    var ip = IpTools.GetIpAddress(result.Attributes["cn"][0].ToString());
                                                    if (ip == string.Empty && strDnsHostName != string.Empty)
                                                        ip = IpTools.GetIpAddress(strDnsHostName);
                                                    if (ip != string.Empty)
                                                    {
                                                        var scanDevice = _potentialScans.ContainsKey(name) ? _potentialScans[name] as ActiveScanDeviceInfo : null;

                                                        if (scanDevice == null)
                                                        {
                                                            scanDevice = new ActiveScanDeviceInfo();
                                                            _potentialScans[name] = scanDevice;
                                                        }
                                                        scanDevice.LoggedIn = true;
                                                        scanDevice.ForceRescan = cDomain.ScanNow;
                                                        scanDevice.MinRescanTimeInSeconds = cDomain.MinRescanTimeInSeconds;
                                                        scanDevice.MaxRescanTimeInSeconds = cDomain.MaxRescanTimeInSeconds;
                                                        scanDevice.OU = ou;
                                                        scanDevice.IP = ip;
                                                    }
                                                    else
                                                    {
                                                        Logger.LogSection(LogSection.ActiveScanning, LogLevel.Trace, "Could not resolve IP of " + name);
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                Logger.DBG(ex, "Error getting Active Scan Windows Info during Active Scan");
                                            }
                                        }


                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure on one controller is logged, and the remaining
                                    // controllers are still tried.
                                    if (_connectionException != null)
                                        ex = _connectionException;

                                    var domainName = domain.DnsName;
                                    if (computer.Netbiosname != string.Empty)
                                        domainName = domainName + " " + computer.Netbiosname;
                                    // "is not operational" errors are logged without a stack
                                    // trace; any other error includes one.
                                    if (!ex.Message.ToLower().Contains("is not operational"))
                                        Logger.Info($"Error getting domain dnsname during ActiveScan {domainName} {ex.Message}\r\n{ex.StackTrace}");
                                    else
                                        Logger.Info("Error getting domain dnsname during ActiveScan " + domainName + " " + ex.Message);
                                }

                            }
                            // Trimmed to 250 characters for the ErrorText column; only
                            // controller-enumeration errors end up here.
                            strError = MyStrings.Left(strError, 250);

                            // LastScanned becomes nu, the time read when this domain's iteration
                            // began, so the next lookback starts there.
                            _db.ExecuteNonQuery("UPDATE tsysASDomains SET LastScanned=@lastscanned, ScanNow=0, ErrorText=@errortext WHERE ServerName=@servername AND DomainName=@domainname",
                                _db.NewDBParameter("@servername", _scanConfig.ThisServer),
                                _db.NewDBParameter("@domainname", cDomain.Id),
                                _db.NewDBParameter("@lastscanned", nu),
                                _db.NewDBParameter("@errortext", strError));

                            _db.ExecuteNonQuery("UPDATE tsysupdate SET AsDomains=" + _scanConfig.SqlRepository.GetCurrentDateSql);
                        }

                    }

                    // No domain was due: candidates are not checked and stay for a later call.
                    if (!startNew)
                    {

                        return;
                    }

                    Logger.LogSection(LogSection.ActiveScanning, LogLevel.Trace, $"{_potentialScans.Count} potential scans");

                    var toRemove = new List<string>();

                    // Checks every candidate, including entries from earlier passes that were not
                    // found this time.
                    foreach (var potential in _potentialScans)
                    {
                        if (my_Interrupt)
                        {
                            Logger.LogSection(LogSection.ActiveScanning, LogLevel.Trace, "Aborting Active scanning: scanning queue cleared (5).");
                            break;
                        }

                        if (potential.Value.LoggedIn)
                        {
                            // An entry found this pass is skipped unless forced or
                            // MinRescanTimeInSeconds has passed since its last scan. With a
                            // minimum of 3600, a scan 20 minutes ago is skipped and one 2 hours
                            // ago is queued. LoggedIn is reset either way.
                            if (!potential.Value.ForceRescan && potential.Value.LastScan >= _dateTimeService.GetDatabaseDateTime().AddSeconds(-potential.Value.MinRescanTimeInSeconds))
                            {
                                potential.Value.LoggedIn = false;
                                continue;
                            }
                        }
                        else
                        {
                            // An entry not found this pass is queued only after
                            // MaxRescanTimeInSeconds has passed; with 86400, a scan 2 days ago
                            // goes on.
                            if (potential.Value.LastScan >= _dateTimeService.GetDatabaseDateTime().AddSeconds(-potential.Value.MaxRescanTimeInSeconds))
                                continue;

                            if (potential.Value is ActiveScanWindowsInfo)
                            {
                                // If computer is setup to send announcements every ~20 minutes and not on Fri. this would cause a full scan unnecessarily.
                                // Perform an extra check
                                try
                                {
                                    // A host name that no longer resolves drops the candidate.
                                    var ip = IpTools.GetIpAddressFromHostName(((ActiveScanWindowsInfo)potential.Value).FQDN);
                                    if (ip == null)
                                    {
                                        toRemove.Add(potential.Key);
                                        continue;
                                    }

                                    // Only IPv4 addresses are probed. A NetBIOS reply naming
                                    // another domain or computer drops the candidate, because the
                                    // name now belongs to another machine.
                                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                                    {
                                        var result = NbtstatProbe.NetbiosProbe(ip);
                                        if (result != null)
                                        {
                                            if (!result.DomainName.Equals(((ActiveScanWindowsInfo)potential.Value).Domain, StringComparison.InvariantCultureIgnoreCase) ||
                                                !result.ComputerName.Equals(((ActiveScanWindowsInfo)potential.Value).Netbiosname, StringComparison.InvariantCultureIgnoreCase))
                                            {
                                                toRemove.Add(potential.Key);
                                                continue;
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }

                        potential.Value.LoggedIn = false;
                        potential.Value.ForceRescan = false;

                        // LastScan is stamped before queuing, and the same time is passed to
                        // AddToScanQueue.
                        potential.Value.LastScan = _dateTimeService.GetDatabaseDateTime();

                        potential.Value.AddToScanQueue(potential.Value.LastScan, _assetFactory);
                    }

                    // Removals wait until after the loop because a Dictionary cannot be changed
                    // while it is being enumerated.
                    foreach (var key in toRemove)
                        _potentialScans.Remove(key);
                }
                catch (Exception ex)
                {
                    Logger.DBG(ex, "Error getting scan info during active scan");
                }

                Logger.LogSection(LogSection.ActiveScanning, LogLevel.Trace, "Active scan complete");
            }
        }
        catch (Exception ex)
        {
            // Catches errors inside the lock that the inner handler does not cover, such as
            // reading this server's SADDCOMP setting.
            Logger.Info(ex, "Error during active scan");
        }
        finally
        {
            _isFirstActiveScan = false;
        }
    }

    /// <summary>
    /// Gathers the Relations of every TsysAsOU row whose Id equals asDomainId. When none match, the
    /// ADSI domain name is the single search base, so the caller always gets at least one entry.
    /// Duplicate OUs are kept, and the caller's dictionary drops repeated results.
    /// </summary>
    private List<string> GetOusFromDatabase(int asDomainId, string adsiName)
    {
        var ous = new List<string>();
        foreach (var ou in _scanConfig.TsysAsOU.GetData())
        {
            if (ou.Id == asDomainId)
                ous.AddRange(ou.Relations);
        }

        if (!ous.Any())
        {
            ous.Add(adsiName);
        }

        return ous;
    }
}
