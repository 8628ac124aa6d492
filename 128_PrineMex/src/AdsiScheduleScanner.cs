/*
 * Runs the scheduled Active Directory scanning pass for this server. ADSISchedule snapshots the
 * cached schedule rows and returns unless at least one is due at the database time, then passes
 * each row to HandleSchedule. A computer row becomes a single queued asset. A path row opens an
 * LDAP connection, pages through the computer objects under the path, and sorts them: Windows
 * machines are queued for scanning, and other hosts are recorded by IP and queued for an IP
 * rescan. After each due row is handled, its last-scanned time, ScanNow flag and error text are
 * written back, and the shared _interrupt flag is polled between rows and entries to stop early.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices.Protocols;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using Miletra.EF.Toolkit;
using Miletra.Lsq.Utilities.Data.EFCore.Extensions;
using Miletra.Scanning;
using PrineMex.BL;
using PrineMex.BL.ActiveDirectory;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Utilities;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Validation.Extensions;
using PrineMex;
using PrineMex.Helper;
using PrineMex.Interfaces;

internal sealed class AdsiScheduleScanner : IAdsiScheduleScanning
{
    #region Constructor

    private readonly IScanConfig _scanConfig;
    private readonly IDB _db;
    private readonly IActiveDirectory _activeDirectory;
    /// <summary>
    /// Set by Interrupt and cleared by Continue; the loops only read it at their checks, so an
    /// interrupt stops work at the next row or directory entry rather than mid-operation.
    /// </summary>
    private bool _interrupt;
    private readonly IAdComputerManager _adComputerManager;
    private readonly IDateTimeService _dateTimeService;
    private readonly IAssetFactory _assetFactory;
    private readonly ILdapConnectionCreator _ldapConnectionCreator;

    public AdsiScheduleScanner(
        IScanConfig scanConfig, IDB db, IActiveDirectory activeDirectory, IAdComputerManager adComputerManager,
        IDateTimeService dateTimeService, IAssetFactory assetFactory, ILdapConnectionCreator ldapConnectionCreator)
    {
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        _db = db ?? throw new ArgumentNullException(nameof(db));
        _activeDirectory = activeDirectory ?? throw new ArgumentNullException(nameof(activeDirectory));
        _adComputerManager = adComputerManager ?? throw new ArgumentNullException(nameof(adComputerManager));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        _assetFactory = assetFactory ?? throw new ArgumentNullException(nameof(assetFactory));
        _ldapConnectionCreator = ldapConnectionCreator ?? throw new ArgumentNullException(nameof(ldapConnectionCreator));
    }

    #endregion

    /// <summary>
    /// Names from schedule targets and the cn attribute are cut to this many characters with Left.
    /// </summary>
    private const int MaximumComputerNameLength = 15;
    /// <summary>
    /// Matched as substrings against the lowercased operatingSystem value, so they must stay
    /// lowercase.
    /// </summary>
    private const string ADSIOSWindows = "windows";
    private const string ADSIOSHyperv = "hyper-v";
    /// <summary>
    /// Bit tested in userAccountControl; when it is set, the account is disabled.
    /// </summary>
    private const int ADSIOSDisable = 2;
    private const string FindComputers = "(&(objectCategory=computer))";
    /// <summary>
    /// These are the only attributes the paged search returns, and GetHost, GetOperatingSystem,
    /// IsComputerEnabled and the cn lookups read nothing else.
    /// </summary>
    private static readonly string[] AttributesToRetrieve = ["cn", "DNShostname", "operatingSystem", "userAccountControl"];

    /// <summary>
    /// Static, so the lock is shared by every instance.
    /// </summary>
    private static readonly object Padlock = new();

    /// <summary>
    /// Resolved from the DI container on first use and then shared by all instances.
    /// </summary>
    private static readonly Lazy<IScanProgressManager> ScanProgressManager = new(DiContainer.GetInstance<IScanProgressManager>);

    /// <summary>
    /// Sets the flag before touching the database so running loops stop as soon as possible, then
    /// clears ScanNow on this server's schedules and stamps ScheduledComputerScanning.
    /// </summary>
    public void Interrupt()
    {
        _interrupt = true;

        lock (Padlock)
        {
            using var conn = _db.NewDbConnection();
            _db.ExecuteNonQuery(conn, "UPDATE tsysAdsischedule SET ScanNow=0 WHERE servername=@servername", _db.NewDBParameter("@servername", _scanConfig.ThisServer));
            // The current-date expression is concatenated as SQL rather than bound as a parameter,
            // so the database evaluates its own clock.
            _db.ExecuteNonQuery(conn, "UPDATE tsysupdate SET ScheduledComputerScanning=" + _scanConfig.SqlRepository.GetCurrentDateSql);
        }
    }

    public void Continue()
    {
        _interrupt = false;
    }

    public void ADSISchedule()
    {
        // Culture-sensitive formatting and parsing on this thread, such as Convert.ToInt32 on
        // attribute values, stays the same whatever the machine locale.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        // Declared outside the try and filled through ref by HandleSchedule, so both catch blocks
        // can log the asset being built.
        ScanningAsset scanningAsset = null;

        // One connection serves every row and is closed in finally even after an early return.
        using var conn = _db.NewDbConnection();
        try
        {
            var contents = _scanConfig.TsysAdsiSchedule.GetData().ToArray(); // We need a copy of _scanConfig.tsysAdsiSchedule, because the current object will be emptied and filled when scanning another site
            // Captured once, so every row is judged against the same moment even if the loop runs
            // long.
            var databaseDate = _dateTimeService.GetDatabaseDateTime();

            // When nothing is due, the method returns without logging or writing anything to the
            // database.
            if (contents.IsNullOrEmpty() || !Array.Exists(contents, item => item.IsScheduledNow(databaseDate)))
            {
                return;
            }

            Logger.LogSection(LogSection.ServiceAdsiSchedule, LogLevel.Info, "Starting scheduled scanning");

            foreach (var row in contents)
            {
                // Checked before each row; the remaining rows are left as they are, since
                // Interrupt has already cleared their ScanNow.
                if (_interrupt)
                {
                    break;
                }

                // Each row has its own try, so one failing schedule doesn't stop later rows; a row
                // that throws skips its lastscanned/ErrorText update.
                try
                {
                    HandleSchedule(row, ref scanningAsset, databaseDate, conn);
                }
                catch (Exception ex)
                {
                    HandleException(scanningAsset, ex, false);
                }
            }

            Logger.LogSection(LogSection.ServiceAdsiSchedule, LogLevel.Info, "Stopping scheduled scanning" + (_interrupt ? " (interrupted)" : string.Empty));
        }
        catch (Exception ex)
        {
            HandleException(scanningAsset, ex, true);
        }
        finally
        {
            _db.CloseConn(conn);
        }
    }

    /// <summary>
    /// Logs at Info level, attaching the asset for context when one is set; isMain adds " main" to
    /// mark failures outside the per-row loop.
    /// </summary>
    private static void HandleException(ScanningAsset scanningAsset, Exception ex, bool isMain)
    {
        if (scanningAsset == null)
        {
            Logger.Info(ex, "Error during ADSI Schedule" + (isMain ? " main" : string.Empty));
            return;
        }

        Logger.Info(scanningAsset, ex, "Error during ADSI Schedule" + (isMain ? " main" : string.Empty));
    }

    /// <summary>
    /// The snapshot holds every row, so due status is checked again here; rows that are not due are
    /// only logged and get no database write.
    /// </summary>
    private void HandleSchedule(TsysAdsiScheduleCachedRow adsiSchedule, ref ScanningAsset scanningAsset, DateTime databaseDate, IDbConnection conn)
    {
        if (!adsiSchedule.IsScheduledNow(databaseDate))
        {
            Logger.LogSection(LogSection.ServiceAdsiSchedule, LogLevel.Info, "Skipping " + adsiSchedule.ScanTarget + " in domain " + adsiSchedule.NetbiosDomain);
            return;
        }

        var errorText = string.Empty;
        // ScanType is cast to the enum; unrecognised values fall to default, which still stamps
        // lastscanned and clears scannow with an empty error text.
        switch ((AdsiScheduleTypes)adsiSchedule.ScanType)
        {
            case AdsiScheduleTypes.Computer:
                Logger.LogSection(LogSection.ServiceAdsiSchedule, LogLevel.Info, "Scanning computer " + adsiSchedule.ScanTarget + " in domain " + adsiSchedule.NetbiosDomain);
                scanningAsset = _assetFactory.Create();
                // For example, target "ACCOUNTING-WKS-0042" (19 characters) becomes
                // "ACCOUNTING-WKS-" (15).
                scanningAsset.AssetName = adsiSchedule.ScanTarget.Left(MaximumComputerNameLength);
                scanningAsset.Domain = adsiSchedule.NetbiosDomain;
                scanningAsset.AssetType = AssetTypes.Windows;
                scanningAsset.LoggedOn = _dateTimeService.GetDatabaseDateTime();
                scanningAsset.ScanMethod = ScanMethod.Adsi;
                scanningAsset.ScannedBy = ScannedBy.Adsi;
                // For example, domain "CORP", name "PC01" and site 3 give "CORP\PC01\3".
                scanningAsset.AssetUnique = $@"{scanningAsset.Domain}\{scanningAsset.AssetName}\{_scanConfig.SiteId}";
                scanningAsset.ScanMethodDescription = scanningAsset.Domain + @"\" + scanningAsset.AssetName;

                // An empty name short-circuits past validation, so nothing is queued; a failed
                // validation can leave its message in errorText, which is stored on the row.
                if (scanningAsset.AssetName != string.Empty && _activeDirectory.ValidateNetbiosForDomainByAssetName(scanningAsset, ref errorText, LogSection.ServiceAdsiSchedule))
                {
                    ScanProgressManager.Value.AddComputerToQueue(scanningAsset, false);
                }

                // Cleared once the asset is queued or dropped, so a later failure isn't logged
                // against it.
                scanningAsset = null;
                break;
            case AdsiScheduleTypes.Path:
                Logger.LogSection(LogSection.ServiceAdsiSchedule, LogLevel.Info, "Scanning ADSI path " + adsiSchedule.ScanTarget + " in domain " + adsiSchedule.NetbiosDomain);
                EnqueueAdsiPath(adsiSchedule.ScanTarget, adsiSchedule.NetbiosDomain, conn, out errorText);
                break;
            default:
                Logger.LogSection(LogSection.ServiceAdsiSchedule, LogLevel.Info, $@"Skipping unknown type {adsiSchedule.ScanType} {adsiSchedule.ScanTarget} in domain {adsiSchedule.NetbiosDomain}");
                break;
        }

        // Runs for every handled type, including unknown ones, and records whatever errorText the
        // branch produced.
        _db.ExecuteNonQuery(conn, "update tsysadsischedule set lastscanned=@lastscanned, scannow=0, ErrorText=@ErrorText where scheduleid=@scheduleid",
            _db.NewDBParameter("@lastscanned", _dateTimeService.GetDatabaseDateTime()), _db.NewDBParameter("@scheduleid", adsiSchedule.Id), _db.NewDBParameter("@ErrorText", errorText));
        _db.ExecuteNonQuery(conn, "UPDATE tsysupdate SET ScheduledComputerScanning=" + _scanConfig.SqlRepository.GetCurrentDateSql);
    }

    /// <summary>
    /// Builds a Domain from the path's DNS tree and the given NetBIOS name, picks a domain
    /// controller and opens an LDAP connection with the domain's ADSI credentials. It then
    /// validates the NetBIOS name, searches for computers and hands the results on. Any exception
    /// is caught, and its message becomes errorText.
    /// </summary>
    private void EnqueueAdsiPath(string adsiPath, string netbiosDomain, IDbConnection conn, out string errorText)
    {
        var netbios = netbiosDomain;
        errorText = string.Empty;
        List<ICredential> errorsList = [];

        // Created outside the try so the catch can log its DnsName, which is still unset if the
        // failure comes before it is filled.
        var domain = new Domain();

        try
        {
            var defaultScanWindowsAsset = _scanConfig.TsysAsServersCache.ThisServer;
            var dnsTree = adsiPath.GetDnsDomainFromAdsiPath();
            // The flag passed to ChooseDomainController tells whether a configured controller was
            // found for this NetBIOS name.
            var domainController = _scanConfig.TsysDomainControllers.GetData(netbios.Trim());
            var server = ActiveDirectory.ChooseDomainController(domainController != null, domainController, dnsTree);
            domain.DnsName = dnsTree.Trim();
            domain.NetbiosName = netbios.Trim();
            domain.ADSIName = dnsTree.Trim().ConvertDnsToAdsi().ToLower();
            // Passed by ref to the connection constructor and to validation; an empty UserName
            // afterwards feeds the missing-credentials check below.
            var networkCredential = new NetworkCredential();
            var entryCollection = new List<SearchResultEntry>();

            var credentials = _scanConfig.CredentialManager.GetAllCredentialsForDomain(domain.NetbiosName).Get(CredentialFamily.ADSI);

            var message = string.Empty;

            // Fills errorsList, errorText, networkCredential and message through the arguments it
            // is given.
            var ldapConnection = new LsLdapConnection(_ldapConnectionCreator, domain, netbios, server, credentials, errorsList, _scanConfig, LogSection.ServiceAdsiSchedule, ScanningErrorType.None,
                ref errorText, ref networkCredential, ref message, false);

            try
            {
                var isNetbiosValid = _activeDirectory.ValidateNetbiosForDomainByDns(ldapConnection.Connection, dnsTree, netbios, ref errorText, LogSection.ServiceAdsiSchedule, networkCredential);

                if (!_interrupt && isNetbiosValid)
                {
                    entryCollection = _activeDirectory.PerformPagedSearch(ldapConnection.Connection, adsiPath, FindComputers, AttributesToRetrieve, domain.ADSIName, true);
                    HandleAdComputersFound(adsiPath, netbios, conn, entryCollection, defaultScanWindowsAsset, credentials);
                }

                // Note the null-conditional: a count of 5 returns, and a null result returns too,
                // because null != 0 is true. Only an empty list, including one where the search
                // never ran, falls through to the diagnostics.
                if (_interrupt || entryCollection?.Count != 0)
                {
                    return;
                }

                if (string.IsNullOrEmpty(networkCredential.UserName) &&
                    !credentials.Exists(x => (x.Username != null) && x.Username.Contains(@"\") && x.Username.StartsWith(netbios, StringComparison.InvariantCultureIgnoreCase)))
                {
                    DbLogging.LogToDB(ScanningErrorType.LDAPFailureCredentials, "No potentially correct credentials defined for Domain: " + domain.NetbiosName, _scanConfig.ThisServer);
                    errorText = "No potentially correct credentials";
                }

                // Runs when validation failed or connection attempts collected errors, and may
                // replace errorText.
                if (!isNetbiosValid || errorsList.Count > 0)
                {
                    AdMethods.LdapScanConclusion(domain, errorsList, ScanningErrorType.None, _scanConfig, ref errorText);
                }
            }
            finally
            {
                // In finally, so the connection is disposed on the early return and on exceptions.
                ldapConnection.Dispose();
            }
        }
        catch (Exception ex)
        {
            Logger.Info("Error during enqueue schedule adsi path: " + domain.DnsName + @" " + ex.Message);
            // Becomes the schedule row's ErrorText through HandleSchedule.
            errorText = ex.Message;
        }
    }

    /// <summary>
    /// A null or empty result list does nothing; otherwise the entries are processed in order until
    /// the interrupt flag is seen.
    /// </summary>
    private void HandleAdComputersFound(string adsiPath, string netbios, IDbConnection conn, List<SearchResultEntry> directoryEntries, ITsysASServersCachedRow defaultScanWindowsAsset, List<ICredential> credentials)
    {
        if (directoryEntries.IsNullOrEmpty())
        {
            return;
        }

        var i = 0;
        foreach (var searchResultEntry in directoryEntries)
        {
            if (_interrupt)
            {
                Logger.LogSection(LogSection.ServiceAdsiSchedule, LogLevel.Info, "HandleAdComputersFound was interrupted (adsipath: " + adsiPath + ")");
                break;
            }

            i++;
            // The counter is only used for this debug line, for example "handling computer 3 of
            // 10".
            Logger.LogSection(LogSection.ServiceAdsiSchedule, LogLevel.Debug, nameof(HandleAdComputersFound) + $@": handling computer {i} of {directoryEntries.Count} ({searchResultEntry.DistinguishedName}, adsipath: {adsiPath})");

            try
            {
                var host = GetHost(searchResultEntry);
                var operatingSystem = GetOperatingSystem(searchResultEntry);
                var isEnabled = IsComputerEnabled(searchResultEntry);

                // When SADDCOMP is true, disabled computers are processed like enabled ones; when
                // false, they are logged and skipped.
                if (!defaultScanWindowsAsset.SADDCOMP && !isEnabled)
                {
                    Logger.LogSection(LogSection.ServiceAdsiSchedule, LogLevel.Info, searchResultEntry.DistinguishedName + @" is disabled in Active Directory, and service " + _scanConfig.ThisServer + " is configured to prevent scanning of disabled computers");
                    continue;
                }

                HandleSearchResult(adsiPath, netbios, conn, credentials, operatingSystem, searchResultEntry, host);
            }
            catch (Exception ex)
            {
                Logger.Info(@"Error getting properties during enqueue schedule adsi path " + ex.Message + "\r\n" + ex.StackTrace);
            }
        }
    }

    /// <summary>
    /// Sorts by substring, so "windows server 2019 standard" counts as Windows. An empty OS, as
    /// when the attribute is missing, takes the non-Windows branch.
    /// </summary>
    private void HandleSearchResult(string adsiPath, string netbios, IDbConnection conn, List<ICredential> credentials, string operatingSystem, SearchResultEntry searchResultEntry, string host)
    {
        if (operatingSystem.Contains(ADSIOSWindows) || operatingSystem.Contains(ADSIOSHyperv))
        {
            ReportWindowsOperatingSystem(adsiPath, netbios, searchResultEntry, host, credentials);
        }
        else
        {
            if (!_scanConfig.TsysAsServersCache.ThisServer.IgnoreNonWindowsForComputerPaths)
            {
                DoActionsForNonWindows(adsiPath, netbios, conn, searchResultEntry, host);
            }
            else
            {
                Logger.LogSection(LogSection.ServiceAdsiSchedule, LogLevel.Debug, "Ignoring non-Windows: " + searchResultEntry.DistinguishedName + "; OS: " + operatingSystem);
            }
        }
    }

    /// <summary>
    /// Returns the first DNShostname value, trimmed and lowercased, or an empty string when it is
    /// missing or reading it throws.
    /// </summary>
    private static string GetHost(SearchResultEntry searchResultEntry)
    {
        var host = string.Empty;

        try
        {
            if (searchResultEntry.Attributes["DNShostname"] != null && searchResultEntry.Attributes["DNShostname"][0] != null)
            {
                host = searchResultEntry.Attributes["DNShostname"][0].ToString().Trim().ToLowerInvariant();
            }
        }
        catch
        {
            host = string.Empty;
        }

        return host;
    }

    /// <summary>
    /// Tries cn with GetIpAddress first and then the host name; if both give empty, the entry is
    /// dropped with no database change.
    /// </summary>
    private void DoActionsForNonWindows(string adsiPath, string netbios, IDbConnection conn, SearchResultEntry searchResultEntry, string host)
    {
        // Throws when cn is absent; the per-entry catch in HandleAdComputersFound handles it.
        var ipAddress = searchResultEntry.Attributes["cn"][0].ToString().GetIpAddress();

        if (ipAddress == string.Empty && host != string.Empty)
        {
            ipAddress = host.GetIpAddress();
        }

        if (ipAddress == string.Empty)
        {
            return;
        }

        Logger.LogSection(LogSection.ServiceAdsiSchedule, LogLevel.Info, $@"Adding/updating AD data for non-Windows asset with IP address {ipAddress} ({searchResultEntry.DistinguishedName})");
        // IPAddress.Parse throws on an unparsable string. Hyphens become colons, so
        // "00-1A-2B-3C-4D-5E" becomes "00:1A:2B:3C:4D:5E".
        var macAddress = DeviceScanHelpers.GetMacAddress(IPAddress.Parse(ipAddress), out var isScanPossible, 3, false).Replace('-', ':');
        var computerName = searchResultEntry.Attributes["cn"][0].ToString().Left(MaximumComputerNameLength);

        var assetId = 0;
        // The EF context wraps the shared connection and is disposed straight after the insert or
        // update.
        using (var context = new DbContextFactory().Create(conn))
        {
            assetId = _adComputerManager.AddNonWindowsComputer(ipAddress, macAddress, computerName, netbios, context);
        }

        // The lookup only runs for a positive asset id, on its own new connection.
        if (assetId > 0)
        {
            using var innerConn = _db.NewDbConnection();
            _activeDirectory.ComputerLookup(computerName, netbios, assetId.ToString(), null, innerConn, LogSection.ServiceAdsiSchedule);
        }

        // Queued whatever assetId came back.
        AssetRescanService.QueueIpScan(ipAddress, ScanMethod.Adsi, adsiPath, false, true, false);
    }

    private void ReportWindowsOperatingSystem(string adsiPath, string netbios, SearchResultEntry searchResultEntry, string host, List<ICredential> credentials)
    {
        var sa = _assetFactory.Create();
        sa.AssetName = searchResultEntry.Attributes["cn"][0].ToString().Left(MaximumComputerNameLength);
        sa.Domain = netbios;
        sa.LoggedOn = _dateTimeService.GetDatabaseDateTime();
        sa.FQDN = host;
        sa.ScanMethod = ScanMethod.Adsi;
        sa.ScanMethodDescription = adsiPath;
        sa.ScannedBy = ScannedBy.Adsi;
        // Any credentials the factory set are replaced with the domain's full ADSI list.
        sa.Credentials.ClearAll();
        sa.Credentials.Add(credentials);
        sa.AssetUnique = $@"{sa.Domain}\{sa.AssetName}\{_scanConfig.SiteId}";

        // Everything after the first comma is kept, so "CN=PC01,OU=Sales,DC=corp,DC=local" gives
        // "OU=Sales,DC=corp,DC=local". With no comma, IndexOf returns -1, giving 0, and OU stays
        // unset.
        var ouStartIndex = searchResultEntry.DistinguishedName.IndexOf(",", StringComparison.Ordinal) + 1;

        if (ouStartIndex != 0)
        {
            sa.OU = searchResultEntry.DistinguishedName.Substring(ouStartIndex);
        }

        if (sa.AssetName != string.Empty)
        {
            Logger.LogSection(LogSection.ServiceAdsiSchedule, LogLevel.Info, "Adding Windows " + sa.AssetUnique + " to queue");
            ScanProgressManager.Value.AddComputerToQueue(sa, false);
        }
        else
        {
            Logger.LogSection(LogSection.ServiceAdsiSchedule, LogLevel.Info, "Skipping Windows without name");
        }
    }

    /// <summary>
    /// A missing attribute counts as enabled. Otherwise the first value is tested against the
    /// disable bit: 514 (512+2) is disabled and 4096 is enabled.
    /// </summary>
    private static bool IsComputerEnabled(SearchResultEntry searchResultEntry)
    {
        var isEnabled = true;

        if (searchResultEntry.Attributes["userAccountControl"] != null &&
            searchResultEntry.Attributes["userAccountControl"].Count > 0)
        {
            isEnabled = (Convert.ToInt32(searchResultEntry.Attributes["userAccountControl"][0]) & ADSIOSDisable) == 0;
        }

        return isEnabled;
    }

    /// <summary>
    /// Returns the first operatingSystem value, lowercased and trimmed, or an empty string. Read
    /// errors are only logged at debug level.
    /// </summary>
    private static string GetOperatingSystem(SearchResultEntry searchResultEntry)
    {
        var operatingSystem = String.Empty;

        try
        {
            var attribute = searchResultEntry.Attributes["operatingSystem"];
            if (attribute is { Count: > 0 })
            {
                operatingSystem = attribute[0].ToString().ToLowerInvariant().Trim();
            }
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "Error checking operating system via Adsi");
        } 

        return operatingSystem;
    }
}
