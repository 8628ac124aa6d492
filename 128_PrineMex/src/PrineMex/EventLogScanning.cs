/*
 * Schedules event-log scans and reads their results: scheduled rows from the log-schedule table
 * either queue one named computer or queue every enabled computer found by an LDAP search under an
 * ADSI path. The row is then marked as scanned in the database. For each scanned asset, LsEventLog
 * builds a WQL filter on Win32_NTLogEvent, using the asset's time-zone bias from GetBias and the
 * last scanned event time, and hands it to GetEventLog. BuildEventLogQueries and
 * SelectManyWithErrorHandling split reading into one query per log, each capped and
 * error-tolerant. CheckAlertEvent matches events against configured alert filters and pushes
 * matches onto the shared alert queue.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices.Protocols;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Net;
using System.Threading;
using PrineMex.BL;
using PrineMex.BL.ActiveDirectory;
using PrineMex.BL.DatabaseCache;
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using Miletra.Scanning;
using Miletra.Scanning.Extensions;
using PrineMex.Utilities.Credentials;
using PrineMex.Interfaces;
using PrineMex.Helper;

namespace PrineMex;

public sealed partial class EventLogScanning : IEventLogScanning
{
    private readonly IScanConfig _scanConfig;
    private readonly IDB _db;
    private readonly IActiveDirectory _activeDirectory;
    private readonly IScanningBase _scanningCore;
    private readonly IScanProgressManager _scanProgressManager;
    private readonly IDateTimeService _dateTimeService;
    private readonly IAssetFactory _assetFactory;
    /// <summary>
    /// Matched alerts are pushed here by CheckAlertEvent; the queue is injected, so whoever owns it
    /// consumes them, and ConcurrentQueue allows that from another thread.
    /// </summary>
    private readonly ConcurrentQueue<EventAlert> _eventAlertWaitQueue;
    private readonly ILdapConnectionCreator _ldapConnectionCreator;
    /// <summary>
    /// Plain holder for one event's fields, passed to CheckAlertEvent and copied field by field
    /// into an EventAlert when a filter set matches.
    /// </summary>
    public class EvAlert
    {
        private string _eventcode;

        public string Eventcode
        {
            get { return _eventcode; }
            set { _eventcode = value; }
        }
        private string _eventtype;

        public string Eventtype
        {
            get { return _eventtype; }
            set { _eventtype = value; }
        }

        private string _logfile;

        public string Logfile
        {
            get { return _logfile; }
            set { _logfile = value; }
        }

        private string _sourcename;

        public string Sourcename
        {
            get { return _sourcename; }
            set { _sourcename = value; }
        }
        private string _user;

        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        private string _message;

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
        private DateTime _timegenerated;

        public DateTime Timegenerated
        {
            get { return _timegenerated; }
            set { _timegenerated = value; }
        }
    }

    /// <summary>
    /// Every dependency is required; any null argument throws ArgumentNullException, so the
    /// instance is never partly built.
    /// </summary>
    [CLSCompliant(false)]
    public EventLogScanning(IScanConfig scanConfig, IDB db, IActiveDirectory activeDirectory, IScanningBase scanningCore, IScanProgressManager scanProgressManager, IDateTimeService dateTimeService, IAssetFactory assetFactory, ConcurrentQueue<EventAlert> eventAlertWaitQueue, ILdapConnectionCreator ldapConnectionCreator)
    {
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        _db = db ?? throw new ArgumentNullException(nameof(db));
        _activeDirectory = activeDirectory ?? throw new ArgumentNullException(nameof(activeDirectory));
        _scanningCore = scanningCore ?? throw new ArgumentNullException(nameof(scanningCore));
        _scanProgressManager = scanProgressManager ?? throw new ArgumentNullException(nameof(scanProgressManager));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        _assetFactory = assetFactory ?? throw new ArgumentNullException(nameof(assetFactory));
        _eventAlertWaitQueue = eventAlertWaitQueue ?? throw new ArgumentNullException(nameof(eventAlertWaitQueue));
        _ldapConnectionCreator = ldapConnectionCreator ?? throw new ArgumentNullException(nameof(ldapConnectionCreator));
    }

    /// <summary>
    /// Walks every cached schedule row over one shared connection; the connection is closed in the
    /// finally block whether or not a row fails.
    /// </summary>
    public void EventLogSchedule()
    {
        // Invariant culture keeps date and number formatting the same on this thread, whatever the
        // machine's regional settings are.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        ScanningAsset scanningAsset = null;
        using IDbConnection conn = _db.NewDbConnection(_scanConfig.ConnectionString);
        try
        {
            Logger.LogSection(LogSection._79f6fb4762f94f9685ab7a40c6515af4, LogLevel.Debug, "Starting eventlog scan");
            // Each row runs in its own try, so one failing row is logged and the loop goes on with
            // the next; the outer catch only sees failures such as GetData throwing.
            foreach (TsysLogScheduleCachedRow row in _scanConfig.TsysLogSchedule.GetData())
            {
                try
                {
                    ProcessLogSchedule(row, ref scanningAsset, conn);
                }
                catch (Exception e)
                {
                    // scanningAsset is passed by ref so that, when ProcessLogSchedule throws while
                    // building a single-computer asset, the log entry can name that asset.
                    if (scanningAsset == null)
                    {
                        Logger.Info(e, "Error updating tsyslogschedule during event log schedule");
                    }
                    else
                    {
                        Logger.Info(scanningAsset, e, "Error updating tsyslogschedule during event log schedule");
                    }
                }
            }
        }
        catch (Exception e1)
        {
            if (scanningAsset == null)
            {
                Logger.Info(e1);
            }
            else
            {
                Logger.Info(scanningAsset, e1, "Error during event log schedule");
            }
        }
        finally
        {
            _db.CloseConn(conn);
        }
    }

    /// <summary>
    /// Runs one schedule row: type 1 queues a single computer, type 2 queues all computers under an
    /// ADSI path, and any other type only records the row as scanned.
    /// </summary>
    private void ProcessLogSchedule(TsysLogScheduleCachedRow tsysLogScheduleRow, ref ScanningAsset scanningAsset, IDbConnection conn)
    {
        // A row is due when ScanNow is set, when it was never scanned, or when LastScanned plus
        // Interval has been reached; for example, last scanned at 10:00 with a one-hour interval
        // is skipped at 10:30 and run at 11:00.
        if (!tsysLogScheduleRow.ScanNow)
        {
            if (tsysLogScheduleRow.LastScanned != null)
            {
                if (!(tsysLogScheduleRow.LastScanned + tsysLogScheduleRow.Interval <= _dateTimeService.GetDatabaseDateTime()))
                {
                    return;
                }
            }
        }

        // Collects validation or LDAP errors from the calls below; its first 250 characters are
        // stored as the row's ErrorText.
        string message = string.Empty;

        Logger.LogSection(LogSection._79f6fb4762f94f9685ab7a40c6515af4, LogLevel.Debug, "Scanning " + tsysLogScheduleRow.ScanTarget + " in domain " + tsysLogScheduleRow.NetbiosDomain + ", type:" + tsysLogScheduleRow.ScanType + ", last scan: " + tsysLogScheduleRow.LastScanned + ", interval: " + tsysLogScheduleRow.Interval + ", scan now: " + tsysLogScheduleRow.ScanNow);

        //WMI event log requested
        if (tsysLogScheduleRow.ScanType == 1)
        {
            scanningAsset = _assetFactory.Create();
            // Left(15) keeps at most the first 15 characters of the target as the asset name.
            scanningAsset.AssetName = tsysLogScheduleRow.ScanTarget.Left(15);
            scanningAsset.Domain = tsysLogScheduleRow.NetbiosDomain;
            // The unique key combines domain, name and site id, for example DOMAIN\PC01\ followed
            // by the configured SiteId.
            scanningAsset.AssetUnique = $@"{scanningAsset.Domain}\{scanningAsset.AssetName}\{_scanConfig.SiteId}";
            scanningAsset.LoggedOn = _dateTimeService.GetDatabaseDateTime();
            scanningAsset.ScanMethod = ScanMethod.Manual;
            scanningAsset.ScanMethodDescription = scanningAsset.Domain + @"\" + scanningAsset.AssetName;
            // An empty target name is never queued, but the row is still marked as scanned below.
            if (scanningAsset.AssetName != string.Empty)
            {
                if (_activeDirectory.ValidateNetbiosForDomainByAssetName(scanningAsset, ref message, LogSection._79f6fb4762f94f9685ab7a40c6515af4))
                {
                    _scanProgressManager.AddComputerToQueue(scanningAsset, true);
                }
            }

            // Reset so that a later exception in this call or in the caller's loop is not logged
            // against an asset that was already queued.
            scanningAsset = null;
        }
        //Active Directory event log requested
        else if (tsysLogScheduleRow.ScanType == 2)
        {
            EnqueueEventLogAdsiPath(tsysLogScheduleRow.ScanTarget, tsysLogScheduleRow.NetbiosDomain, ref message);
        }

        // Marks the row done whatever the scan type did: LastScanned becomes the database time,
        // ScanNow is cleared, and the collected error text is saved.
        _db.ExecuteNonQuery(conn, "UPDATE tsyslogschedule SET LastScanned = @LastScanned, ScanNow = 0, ErrorText = @ErrorText where ScheduleID = @ScheduleId", _db.NewDBParameter("@LastScanned", _dateTimeService.GetDatabaseDateTime()), _db.NewDBParameter("@ScheduleId", tsysLogScheduleRow.Id), _db.NewDBParameter("@ErrorText", message.Left(250)));
        // Stamps the global update table with the database's current date, using SQL from the
        // repository so the value comes from the database server.
        _db.ExecuteNonQuery(conn, "UPDATE tsysupdate SET LogSchedule=" + _scanConfig.SqlRepository.GetCurrentDateSql);
    }

    /// <summary>
    /// Searches Active Directory under adsiPath for computer objects and queues each as a manual
    /// scan; LDAP and validation problems are reported through the error argument.
    /// </summary>
    public void EnqueueEventLogAdsiPath(string adsiPath, string domainNetbiosname, ref string error)
    {
        var results = new List<SearchResultEntry>();

        var attributesToLoad = new[] { "cn", "DNShostname" };
        var domain = new Domain();

        LsLdapConnection lsLdapConnection = null;
        var lastUnsuccessfulCredential = new NetworkCredential();
        try
        {
            var credentialsChecked = new List<ICredential>();

            // A domain-controller entry configured for this NetBIOS domain takes precedence;
            // without one, the DNS domain derived from the ADSI path is used as the host to
            // connect to.
            var netbiosDomainConfig = _scanConfig.TsysDomainControllers.GetData(domainNetbiosname.Trim());
            var hasNetbiosDomainConfig = netbiosDomainConfig != null;

            var domainDnsName = adsiPath.GetDnsDomainFromAdsiPath().Trim();
            var dnsName = hasNetbiosDomainConfig
                ? netbiosDomainConfig.DomainControllerDns
                : domainDnsName;

            domain.DnsName = dnsName;

            var dnsDomain = adsiPath.GetDnsDomainFromAdsiPath();
            domain.NetbiosName = domainNetbiosname.Trim();
            // ADSIName is the lower-cased ADSI form of the path's DNS domain and is used as the
            // search base for the paged search.
            domain.ADSIName = dnsDomain.Trim().ConvertDnsToAdsi().ToLower();

            // Only Windows-family credentials for this domain are tried, and the same set is later
            // attached to every queued asset.
            var credentialsToCheck = _scanConfig.CredentialManager.GetAllCredentialsForDomain(domain.NetbiosName).Get(CredentialFamily.Windows);

            var ldapWarnings = string.Empty;
            // The connection records tried credentials in credentialsChecked and the last failing
            // one in lastUnsuccessfulCredential, both used later for validation and error
            // reporting.
            lsLdapConnection = new LsLdapConnection(_ldapConnectionCreator, domain, domain.NetbiosName, domain.DnsName, credentialsToCheck, credentialsChecked, _scanConfig, LogSection._79f6fb4762f94f9685ab7a40c6515af4, ScanningErrorType.General, ref error, ref lastUnsuccessfulCredential, ref ldapWarnings, false, AuthType.Anonymous);

            try
            {
                //ADSIName is required result from the following IF, the above ones not because a warning is generated if it's used
                if (_activeDirectory.ValidateNetbiosForDomainByDns(lsLdapConnection.Connection, domainDnsName, domain.NetbiosName, ref error, LogSection._79f6fb4762f94f9685ab7a40c6515af4, lastUnsuccessfulCredential))
                {
                    // The filter keeps computer objects whose userAccountControl does not have the
                    // ACCOUNTDISABLE bit (2) set, using the LDAP bitwise-AND matching rule; only
                    // cn and DNShostname are loaded.
                    results = _activeDirectory.PerformPagedSearch(lsLdapConnection.Connection, adsiPath, "(&(objectCategory=computer)(!(userAccountControl:1.2.840.113556.1.4.803:=2)))", attributesToLoad, domain.ADSIName, true);
                }
            }
            finally
            {
                // Disposed in finally, so the LDAP connection is released even when validation or
                // the search throws.
                lsLdapConnection.Dispose();
            }


            // A null or empty result, including a failed domain validation, goes to
            // LdapScanConclusion, which reports based on the credentials that were checked.
            if (results?.Count > 0)
            {
                foreach (var result in results)
                {
                    try
                    {
                        string fqdn;
                        // A computer without a DNShostname attribute throws on indexing; the catch
                        // turns that into an empty FQDN instead of dropping the computer.
                        try
                        {
                            fqdn = result.Attributes["DNShostname"][0].ToString().LCase();
                        }
                        catch
                        {
                            fqdn = string.Empty;
                        }

                        var scanningAsset = _assetFactory.Create();
                        // A missing cn throws here, and the per-entry catch below logs it and
                        // moves on to the next result.
                        scanningAsset.AssetName = result.Attributes["cn"][0].ToString().Left(15);
                        scanningAsset.Domain = domainNetbiosname;
                        scanningAsset.AssetUnique = $@"{scanningAsset.Domain}\{scanningAsset.AssetName}\{_scanConfig.SiteId}";
                        scanningAsset.LoggedOn = _dateTimeService.GetDatabaseDateTime();
                        scanningAsset.FQDN = fqdn;
                        // Clearing first makes the asset carry only this domain's Windows
                        // credentials and nothing the factory may have preset.
                        scanningAsset.Credentials.ClearAll();
                        scanningAsset.Credentials.Add(credentialsToCheck);
                        scanningAsset.ScanMethod = ScanMethod.Manual;
                        scanningAsset.ScanMethodDescription = adsiPath;

                        // The OU is the distinguished name after its first comma, for example
                        // CN=PC01,OU=Sales,DC=corp,DC=local gives OU=Sales,DC=corp,DC=local; with
                        // no comma IndexOf gives -1, plus one is 0, and OU is left unset.
                        var ouStart = result.DistinguishedName.IndexOf(",", StringComparison.Ordinal) + 1;
                        if (ouStart != 0)
                        {
                            scanningAsset.OU = result.DistinguishedName.Substring(ouStart);
                        }

                        if (scanningAsset.AssetName != string.Empty)
                        {
                            _scanProgressManager.AddComputerToQueue(scanningAsset, false);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Info(e.Message + "\r\n" + e.StackTrace);
                    }
                }
            }
            else
            {
                AdMethods.LdapScanConclusion(domain, credentialsChecked, ScanningErrorType.General, _scanConfig, ref error);
            }
        }
        catch (Exception e)
        {
            // Failures outside the per-entry loop, such as a connection failure, end the whole
            // enqueue and are logged with the domain's DNS name.
            LogEnqueueError(domain, e);
        }
    }

    /// <summary>
    /// domain.DnsName may still be null when the failure happened before it was assigned.
    /// </summary>
    private static void LogEnqueueError(Domain domain, Exception e)
    {
        var strADdomain = domain.DnsName;
        if (e.Message != null)
        {
            // IndexOf plus one equals 0 only when the text is absent; "is not operational" errors
            // are logged without a stack trace, and all others are logged with one.
            if ((e.Message.ToLower().IndexOf("is not operational", StringComparison.OrdinalIgnoreCase) + 1) == 0)
            {
                Logger.Info("Error during enqueue event log adsi path " + strADdomain + " " + e.Message + "\r\n" + e.StackTrace);
            }
            else
            {
                Logger.Info("Error during enqueue event log adsi path " + strADdomain + " " + e.Message);
            }
        }
        else
        {
            Logger.Info("Error during enqueue event log adsi path " + strADdomain);
        }
    }

    /// <summary>
    /// Parses a WMI event time as yyyyMMddHHmmss by fixed positions: 4 digits of year, then 2
    /// digits each for month, day, hour, minute and second; anything after position 14 is ignored.
    /// </summary>
    public DateTime EventLogToDateTime(string s, bool vistaOrLater, string bias)
    {
        var convertedLogEventTime = new DateTime();
        var year = 0;
        var month = 0;
        var day = 0;
        var hour = 0;
        var minute = 0;
        var second = 0;

        // WMI may put '*' in unspecified fields; these become '0' so int.Parse accepts them.
        s = s.Replace('*', '0');

        try
        {
            year = int.Parse(s.Left(4));
            month = int.Parse(s.Substring(4, 2));
            day = int.Parse(s.Substring(6, 2));
            hour = int.Parse(s.Substring(8, 2));
            minute = int.Parse(s.Substring(10, 2));
            second = int.Parse(s.Substring(12, 2));
        }
        catch (Exception e)
        {
            Logger.DBG(e, "Error converting event log to datetime");
        }

        convertedLogEventTime = new DateTime(year, month, day, hour, minute, second);

        // For Vista or later the bias in minutes is added back, the reverse of the subtraction in
        // EventlogToDmtfDateTime; for example, a bias of "+60" moves the time forward 60 minutes,
        // and an empty or blank bias adds nothing.
        if (vistaOrLater)
        {
            convertedLogEventTime = DateTime.Parse(Convert.ToString(convertedLogEventTime.AddMinutes(string.IsNullOrWhiteSpace(bias) ? 0 : int.Parse(bias))));
        }

        return convertedLogEventTime;
    }

    /// <summary>
    /// Formats a time as a DMTF string for WQL comparison; DateTime.MinValue gives an empty string,
    /// and any formatting exception is logged and also gives an empty string.
    /// </summary>
    public static string EventlogToDmtfDateTime(DateTime dtmDate, bool vistaOrLater, string strbias)
    {
        if (dtmDate == DateTime.MinValue)
        {
            return string.Empty;
        }

        var result = string.Empty;
        var tempLocal = string.Empty;

        try
        {
            if (vistaOrLater == false)
            {
                // Before Vista the bias is appended as the UTC offset suffix, for example bias
                // "+60" gives the pattern yyyyMMddHHmmss.999999+60.
                tempLocal = $@"{dtmDate.ToString("yyyyMMddHHmmss")}.999999{strbias}";
                result = tempLocal;
            }
            else
            {
                //strbias isn't available after Windows Vista (it's always 000), therefor you need to fetch
                //it and add/subtract it yourself to the date
                if (int.TryParse(strbias, out var strbiasInt))
                {
                    // With bias "+60" the time moves back 60 minutes; a bias that does not parse
                    // as an integer leaves the time unchanged.
                    dtmDate = dtmDate.AddMinutes(-strbiasInt);
                }

                // The offset suffix is fixed at -000 because the bias was already applied to the
                // time itself.
                tempLocal = $@"{dtmDate.ToString("yyyyMMddHHmmss")}.999999-000";
                result = tempLocal;
            }
        }
        catch (Exception e)
        {
            Logger.DBG(e, "Error converting eventlog to dmtf datetime");
        }

        return result;
    }

    /// <summary>
    /// Builds the event-log WQL query for one asset and passes it to GetEventLog together with the
    /// section and connection.
    /// </summary>
    public void LsEventLog(ScanningAsset myScanningAsset, string section, IDbConnection sqlcon)
    {
        var eventLogQuery = string.Empty;
        var lastScannedEvent = new DateTime();

        // Runs before the early returns, so the asset's Bias is refreshed even when the scan is
        // then skipped.
        GetBias(myScanningAsset);

        // Manual scans bypass the section check; any other scan method needs OkToScan to allow
        // this section.
        if (myScanningAsset.ScanMethod != ScanMethod.Manual && !myScanningAsset.OkToScan(section)) return;

        if (myScanningAsset.IsWin2000) return;

        // Type 0 is always excluded; each server setting that is off below adds one more excluded
        // type.
        eventLogQuery = " eventtype <> 0";

        if (_scanConfig.TsysAsServersCache.ThisServer.EVwarning == false) eventLogQuery = eventLogQuery + " and eventtype <> 2";
        if (_scanConfig.TsysAsServersCache.ThisServer.EVinfo == false) eventLogQuery = eventLogQuery + " and eventtype <> 3";
        if (_scanConfig.TsysAsServersCache.ThisServer.EVsuccess == false) eventLogQuery = eventLogQuery + " and eventtype <> 4";
        if (_scanConfig.TsysAsServersCache.ThisServer.EVfailure == false) eventLogQuery = eventLogQuery + " and eventtype <> 5";

        // The trailing space is needed because the time condition below is appended as "and
        // TimeGenerated" with no leading space.
        eventLogQuery = eventLogQuery + " ";

        // Section 64 having a last-scan time means the asset was scanned before; the stored last
        // event time wins, and the section's own last scan is the fallback when none is stored.
        if (myScanningAsset.SectionLastScannedTimes.ContainsKey(64))
        {
            lastScannedEvent = _scanConfig.GetLastScannedEvent(int.Parse(myScanningAsset.AssetID), sqlcon, _db) ?? myScanningAsset.SectionLastScannedTimes[64].LastScan;
            Logger.LogSection(LogSection._79f6fb4762f94f9685ab7a40c6515af4, LogLevel.Debug, myScanningAsset, "Last scanned event was " + lastScannedEvent.ToString("s"));
        }
        //first eventlog scan of this asset
        else
        {
            // A first scan reads only events from the last day, measured by database time.
            lastScannedEvent = _dateTimeService.GetDatabaseDateTime().AddDays(-1);
        }

        // With warnings off, for example, the text becomes "... where eventtype <> 0 and eventtype
        // <> 2 and TimeGenerated > '<dmtf time>'".
        GetEventLog("select Eventcode,Eventtype,Logfile,Message,Sourcename,TimeGenerated,user from Win32_NTLogEvent" + " where" + eventLogQuery + "and TimeGenerated > '" + EventlogToDmtfDateTime(lastScannedEvent, myScanningAsset.IsVistaOrLater, myScanningAsset.Bias) + "'", myScanningAsset, section, sqlcon);
    }

    /// <summary>
    /// Sets Bias from the remote OS's CurrentTimeZone in minutes; only the first WMI result is
    /// used, and with no result Bias keeps its old value.
    /// </summary>
    public void GetBias(ScanningAsset myScanningAsset)
    {
        using var mgmtHelper = new ManagementObjectDisposer();
        try
        {
            var options = ManagementObjectDisposer.DefaultEnumerationSettings;
            // Every path inside the loop ends in break, so at most one ManagementObject is read.
            foreach (var result in mgmtHelper.Get("Select CurrentTimeZone From Win32_OperatingSystem", myScanningAsset.WmiInfo.OmsWMI, options).OfType<ManagementObject>())
            {
                var timezone = result["CurrentTimeZone"];
                if (timezone.ToString() != string.Empty)
                {
                    // A positive offset gets an explicit plus sign, such as 60 giving "+60"; a
                    // negative one such as -300 already carries its sign, and zero becomes "0".
                    if (Convert.ToInt32(timezone) > 0)
                    {
                        myScanningAsset.Bias = "+" + timezone;
                        break;
                    }

                    myScanningAsset.Bias = timezone.ToString();
                    break;
                }
                // An empty CurrentTimeZone string is stored as "0"; a null value throws on
                // ToString and is logged by the catch below.
                myScanningAsset.Bias = "0";
                break;
            }
        }
        catch (Exception e)
        {
            Logger.Info(e, "Bias " + myScanningAsset.AssetUnique);
        }
    }

    /// <summary>
    /// Lists event log names from Win32_NTEventlogFile and skips blank ones; an empty list makes
    /// BuildEventLogQueries return only the combined query.
    /// </summary>
    private static List<string> GetEventLogFileNames(ManagementObjectDisposer mgmtHelper, ScanningAsset scanningAsset)
    {
        // Retrieve all defined event log names so we can read each log individually.
        // This avoids reading invalid/misconfigured logs that would break a combined query.
        var logFileNames = new List<string>();

        try
        {
            foreach (var result in mgmtHelper.Get("select LogfileName from Win32_NTEventlogFile", scanningAsset.WmiInfo.OmsWMI, null))
            {
                var logFileName = result["LogfileName"] as string;
                if (!string.IsNullOrWhiteSpace(logFileName))
                {
                    logFileNames.Add(logFileName);
                }
            }
        }
        catch (Exception e)
        {
            Logger.LogSection(LogSection._79f6fb4762f94f9685ab7a40c6515af4, LogLevel.Warning, scanningAsset, "Error listing the event log files, the logs not listed are read with one query: " + e.Message);
            // On error, names collected before the failure are still returned, so those logs are
            // read one by one and the rest fall to the combined query.
            return logFileNames;
        }

        if (logFileNames.Count == 0)
        {
            Logger.LogSection(LogSection._79f6fb4762f94f9685ab7a40c6515af4, LogLevel.Warning, scanningAsset, "No event log files listed, all logs are read with one query");
        }

        return logFileNames;
    }

    /// <summary>
    /// Returns one query per distinct log name plus one final query that excludes every listed
    /// name, so logs missing from the list are still read.
    /// </summary>
    internal static List<string> BuildEventLogQueries(string baseWhereClause, IReadOnlyCollection<string> logFileNames)
    {
        // Names are de-duplicated ignoring case and quoted for WQL with backslashes doubled and
        // single quotes escaped; for example, a'b becomes 'a\'b'.
        var quotedLogFiles = logFileNames
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .Select(logFile => "'" + logFile.Replace("\\", "\\\\").Replace("'", "\\'") + "'")
            .ToList();

        var queries = quotedLogFiles
            .Select(logFile => baseWhereClause + " and Logfile = " + logFile)
            .ToList();

        // For Application and System the result is base plus " and Logfile = 'Application'", base
        // plus " and Logfile = 'System'", and base plus " and Logfile <> 'Application' and Logfile
        // <> 'System'"; an empty list gives only the base clause.
        queries.Add(baseWhereClause + string.Concat(quotedLogFiles.Select(logFile => " and Logfile <> " + logFile)));

        return queries;
    }

    /// <summary>
    /// Lazily flattens the results of every query, yielding at most skipCount items per query;
    /// onErrorOccurred returning true skips to the next query, and returning false ends the whole
    /// sequence.
    /// </summary>
    internal static IEnumerable<T> SelectManyWithErrorHandling<T>(IEnumerable<string> eventLogQueries, Func<string, IEnumerable<T>> readLogEvents, int skipCount, Action<string> onReadLimitReached, Func<string, Exception, bool> onErrorOccurred)
    {
        foreach (var eventLogQuery in eventLogQueries)
        {
            IEnumerator<T> enumerator;
            var hasQueryError = false;
            try
            {
                // Creating the enumerator can already run the query, so failures here are handled
                // the same way as failures while reading.
                enumerator = readLogEvents(eventLogQuery).GetEnumerator();
            }
            catch (Exception e)
            {
                hasQueryError = true;
                enumerator = null;
                if (!onErrorOccurred(eventLogQuery, e))
                {
                    yield break;
                }
            }

            if (!hasQueryError)
            {
                // The using disposes the enumerator even when the consumer stops early or a yield
                // break ends the sequence, because disposing the iterator runs this block's
                // cleanup.
                using (enumerator)
                {
                    var sourceIndex = 0;
                    while (true)
                    {
                        bool hasNext;
                        // MoveNext is wrapped on its own because C# does not allow yield return
                        // inside a try block that has a catch clause.
                        try
                        {
                            hasNext = enumerator.MoveNext();
                        }
                        catch (Exception e)
                        {
                            if (!onErrorOccurred(eventLogQuery, e))
                            {
                                yield break;
                            }

                            break;
                        }

                        if (!hasNext)
                        {
                            break;
                        }

                        // The limit is checked only once another item exists: with skipCount 2 and
                        // three events, two are yielded and onReadLimitReached fires on the third;
                        // with exactly two events it never fires; with a negative skipCount there
                        // is no limit.
                        if (sourceIndex == skipCount)
                        {
                            onReadLimitReached(eventLogQuery);
                            break;
                        }

                        yield return enumerator.Current;
                        sourceIndex++;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Converts a value to a culture-independent string: DateTime uses the round-trip "o" format,
    /// and all other values use invariant Convert.ToString.
    /// </summary>
    private static string ToInvariantString(object value)
    {
        if (value == null || value == DBNull.Value)
        {
            // A single NUL character marks null or DBNull, so it can be told apart from a real
            // empty string.
            return "\0";
        }

        if (value is DateTime date)
        {
            return date.ToString("o", CultureInfo.InvariantCulture);
        }

        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Tests one event against every configured alert; a single event can queue several alerts, and
    /// an exception stops the check for the remaining alerts of this event.
    /// </summary>
    public void CheckAlertEvent(ScanningAsset myScanningAsset, EvAlert alertRow)
    {
        //check event tsyseventlog.
        try
        {
            foreach (var thisrow in _scanConfig.EventAlerts)
            {
                // Filters are ANDed: the first filter that fails stops the inner loop, and an
                // alert with no filters matches every event.
                var match = true;

                var theFilters = thisrow.Filters;
                foreach (var thisfilter in theFilters)
                {
                    switch (thisfilter.Compare)
                    {
                        //hostname
                        case 1:
                            match = CheckOperator(thisfilter.TheOperator, thisfilter.Comparevalue, myScanningAsset.AssetName);
                            break;

                        //eventcode
                        case 2:
                            match = CheckOperator(thisfilter.TheOperator, thisfilter.Comparevalue, alertRow.Eventcode);
                            break;

                        //eventtype
                        case 3:
                            match = CheckOperator(thisfilter.TheOperator, thisfilter.Comparevalue, alertRow.Eventtype);
                            break;

                        //logfile
                        case 4:
                            match = CheckOperator(thisfilter.TheOperator, thisfilter.Comparevalue, alertRow.Logfile);
                            break;

                        //sourcename
                        case 5:
                            match = CheckOperator(thisfilter.TheOperator, thisfilter.Comparevalue, alertRow.Sourcename);
                            break;

                        //user
                        case 6:
                            match = CheckOperator(thisfilter.TheOperator, thisfilter.Comparevalue, alertRow.User);
                            break;

                        //domain
                        case 7:
                            match = CheckOperator(thisfilter.TheOperator, thisfilter.Comparevalue, myScanningAsset.Domain);
                            break;

                        //message
                        case 8:
                            match = CheckOperator(thisfilter.TheOperator, thisfilter.Comparevalue, alertRow.Message);
                            break;

                        default:
                            match = false;
                            break;
                    }
                    // An unknown Compare value also lands here through the default case, so that
                    // alert can never match.
                    if (match == false) break;
                }

                if (match)
                {
                    //create alert
                    var theAlert = new EventAlert();
                    theAlert.Alertname = thisrow.Alertname;
                    // Unlike the scanning asset's key, this one has no site id, only domain and
                    // asset name.
                    theAlert.AssetUnique = myScanningAsset.Domain + "\\" + myScanningAsset.AssetName;
                    theAlert.Eventcode = alertRow.Eventcode;
                    theAlert.Eventtype = alertRow.Eventtype;
                    theAlert.Logfile = alertRow.Logfile;
                    theAlert.MailRecipients = thisrow.MailRecipients;
                    theAlert.Message = alertRow.Message;
                    theAlert.Sourcename = alertRow.Sourcename;
                    theAlert.Timegenerated = alertRow.Timegenerated;
                    theAlert.Timegenerated = alertRow.Timegenerated;
                    theAlert.User = alertRow.User;

                    //queue alert
                    _eventAlertWaitQueue.Enqueue(theAlert);
                }
            }
        }
        catch (Exception e)
        {
            Logger.Info(myScanningAsset, e, "Error checking alert event during event log scanning");
        }
    }

    //theOperator values: 1=equals, 2=not equals, 3=contains, 4=does not contain
    public bool CheckOperator(int theOperator, string compareValue, string compareTo)
    {
        // Unknown operator codes fall to the default case and never match.
        var result = true;
        switch (theOperator)
        {
            case 1:
                //equals
                if (!String.Equals(compareValue, compareTo, StringComparison.CurrentCultureIgnoreCase))
                    result = false;
                break;

            case 2:
                //does not equal
                if (String.Equals(compareValue, compareTo, StringComparison.CurrentCultureIgnoreCase))
                    result = false;
                break;

            // Equals and not-equals ignore case using the current culture, while contains and
            // does-not-contain compare ordinally and are case-sensitive; an empty compareValue
            // always counts as contained, because IndexOf returns 0.
            case 3:
                //contains
                if (compareTo.IndexOf(compareValue, StringComparison.Ordinal) + 1 <= 0)
                    result = false;
                break;

            case 4:
                //does not contain
                if (compareTo.IndexOf(compareValue, StringComparison.Ordinal) + 1 > 0)
                    result = false;
                break;

            default:
                result = false;
                break;
        }
        return result;
    }

    /// <summary>
    /// Reads eventcode as an unsigned 16-bit WMI value and sourcename as a string, letting
    /// FixDbNull handle database nulls, then applies the ignore list below.
    /// </summary>
    public bool IgnoreEvent(ManagementObject objMgmt)
    {
        return IgnoreEvent((int)Utils.FixDbNull<ushort>(objMgmt["eventcode"]), Utils.FixDbNull<string>(objMgmt["sourcename"]));
    }

    /// <summary>
    /// An event is ignored when any ignore entry has the same source name, ignoring case, and
    /// either EventCode 0, which matches every code from that source, or the same code.
    /// </summary>
    public bool IgnoreEvent(int eventCode, string sourceName)
    {
        return _scanConfig.TsysEventIgnore.GetData().Where(eventConfiguration => String.Equals(eventConfiguration.SourceName, sourceName, StringComparison.InvariantCultureIgnoreCase)).Any(eventConfiguration => eventConfiguration.EventCode == 0 || eventConfiguration.EventCode == eventCode);
    }
}
