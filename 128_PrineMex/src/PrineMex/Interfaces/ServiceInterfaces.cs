/*
 * Public contracts for the scanning services. They cover Active Directory lookups, per-computer
 * scanning and bookkeeping, and event log, firewall, Hyper-V, registry, performance counter and
 * user scanning, as well as starting and stopping the whole service. Many members take an open
 * IDbConnection from the caller, and several report problems through out or ref error strings or a
 * bool result. ComputerScanner implements IComputerScanning, and its code calls LsFirewallRules
 * and GetRemoteVariable as declared here.
 */
namespace PrineMex.Interfaces {
    /// <summary>
    /// Marks the interface as not CLS-compliant, so languages that enforce CLS rules are not
    /// promised to accept it.
    /// </summary>
    [System.CLSCompliant(false)]
    public interface IActiveDirectory {
        /// <summary>
        /// The caller passes in the Hashtable of unavailable domains, so one table can be shared
        /// across several lookups.
        /// </summary>
        void ComputerLookup(string assetName, string assetDomain, string assetId, System.Collections.Hashtable domainsNotAvailableList, System.Data.IDbConnection sqlConnection, PrineMex.Logging.LogSection logSection);
        void ComputerLookupAsync(PrineMex.Domain.Scanning.IScanningAsset scanningAsset);
        /// <summary>
        /// extraParameters is passed by ref, so the method may replace the caller's dictionary.
        /// multipleUsers defaults to false and adObjectInfo to null.
        /// </summary>
        void UserLookup(string adUserName, string adUserDomain, System.Collections.Hashtable domainsNotAvailableList, System.Data.IDbConnection sqlConnection, ref System.Collections.Generic.Dictionary<string, object> extraParameters, bool multipleUsers = false, AdObjectStatusInfo adObjectInfo = null);
        /// <summary>
        /// Shorter overload without the unavailable-domain table or the extra parameters.
        /// </summary>
        void UserLookup(string adUsername, string adUserDomain, System.Data.IDbConnection sqlConnection);
        /// <summary>
        /// Errors come back through the out string instead of as an exception.
        /// </summary>
        void EnqueueScheduleUserAdsiPath(string adsiPath, string domainNetbiosName, System.Data.IDbConnection sqlConnection, out string error);
        /// <summary>
        /// Returns the controllers as a list and reports failure text through the out error string.
        /// </summary>
        System.Collections.Generic.List<PrineMex.BaseClasses.ActiveScanWindowsInfo> EnumerateDomainControllers(PrineMex.Utilities.BaseClasses.Domain myDomain, out string error, PrineMex.Logging.LogSection logSection);
        string GetComputerFqdn(PrineMex.Domain.Scanning.IScanningAsset myScanningAsset, PrineMex.Logging.LogSection logSection);
        /// <summary>
        /// The bool result and the ref error string together report the outcome. Because the string
        /// is passed by ref, the method can read an incoming value as well as set it.
        /// </summary>
        bool ValidateNetbiosForDomainByAssetName(PrineMex.Domain.Scanning.ScanningAsset scanningAsset, ref string error, PrineMex.Logging.LogSection logSection);
        bool ValidateNetbiosForDomainByDns(string dns, string netbios, string username, string password, ref string error, PrineMex.Logging.LogSection logSection);
        /// <summary>
        /// Overload that separates the DNS name used to connect from the domain DNS name being
        /// validated.
        /// </summary>
        bool ValidateNetbiosForDomainByDns(string connectionDns, string domainDns, string netbios, string username, string password, ref string error, PrineMex.Logging.LogSection logSection);
        void GetCurrentDomainInformation(PrineMex.Logging.LogSection logSection);
        /// <summary>
        /// Collects the entries of a paged LDAP search, run on an already open LdapConnection, into
        /// one list.
        /// </summary>
        System.Collections.Generic.List<System.DirectoryServices.Protocols.SearchResultEntry> PerformPagedSearch(System.DirectoryServices.Protocols.LdapConnection connection, string baseDN, string filter, string[] attributes, string adsiDomainName, bool checkDomain);
        /// <summary>
        /// Looks up many names in one call and returns their statuses in a dictionary keyed by
        /// string.
        /// </summary>
        System.Collections.Generic.Dictionary<string, AdObjectStatusInfo> GetADObjectsStatuses(System.Collections.Generic.List<string> names, string domain, System.Collections.Hashtable domainsNotAvailableList, PrineMex.Logging.LogSection logSection, int throttleTime);
        bool GetDomainCanBeContacted(string netbiosDomain, System.Collections.Hashtable domainsTable, PrineMex.Logging.LogSection logSection);
        /// <summary>
        /// Overload that reuses an open LdapConnection. The credential defaults to null.
        /// </summary>
        bool ValidateNetbiosForDomainByDns(System.DirectoryServices.Protocols.LdapConnection connection, string domainDns, string netbios, ref string error, PrineMex.Logging.LogSection logSection, System.Net.NetworkCredential credential = null);
    }

    /// <summary>
    /// Implemented by ComputerScanner. The asset parameter is the concrete ScanningAsset in some
    /// members and the IScanningAsset interface in others.
    /// </summary>
    public interface IComputerScanning {
        void ScanOneComputer(PrineMex.Threading.ThreadInfo myThreadInfo);
        void AwsAssetCheckAndMerge(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, System.Data.IDbConnection sqlConThread);
        bool AssetIsExcluded(string assetName, string domain, string ipAddress);
        void DeleteUnknownDevice(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, System.Data.IDbConnection SQLcon);
        PrineMex.Domain.Scanning.ScanningAsset InitAsset(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, System.Data.IDbConnection sqlcon);
        void WriteLastSeen(PrineMex.Domain.Scanning.IScanningAsset myScanningAsset, System.Data.IDbConnection sqlcon);
        void WriteLastPerformanceScan(PrineMex.Domain.Scanning.IScanningAsset myScanningAsset, System.Data.IDbConnection sqlcon);
        void InsertCompCustomTable(PrineMex.Domain.Scanning.IScanningAsset myScanningAsset, System.Data.IDbConnection sqlcon);
        bool IsAssetValidForEventLogOnly(PrineMex.Domain.Scanning.IScanningAsset myScanningAsset, System.Data.IDbConnection sqlcon);
        bool GetComputernameForLsTrigger(PrineMex.Domain.Scanning.IScanningAsset myScanningAsset, System.Data.IDbConnection sqlcon);
        void WriteLastTried(PrineMex.Domain.Scanning.IScanningAsset myScanningAsset, System.Data.IDbConnection sqlcon);
        void WriteLastTriedForLsTrigger(PrineMex.Domain.Scanning.IScanningAsset myScanningAsset, System.Data.IDbConnection sqlcon);
        void WriteScannedBy(PrineMex.Domain.Scanning.IScanningAsset myScanningAsset, System.Data.IDbConnection sqlcon);
        /// <summary>
        /// The check itself is supplied as a predicate on the asset, so the caller decides what
        /// counts as access.
        /// </summary>
        bool CheckWMIAccessIP(PrineMex.Domain.Scanning.IScanningAsset myScanningAsset, System.Func<PrineMex.Domain.Scanning.IScanningAsset, bool> checkFunction);
        /// <summary>
        /// Returns object rather than a typed address, so callers must cast the result.
        /// </summary>
        object GetClosestLocalIP(System.Net.IPAddress remoteIP);
        System.Net.IPAddress GetNextHop(System.Net.IPAddress destination);
        bool NameResolvesToCorrectIP(string hostname, string ipaddress);
        /// <summary>
        /// Like CheckWMI, but the predicate takes the concrete ScanningAsset and the result is a
        /// DeploymentAccess value. The deployment package and logging objects are passed along.
        /// </summary>
        PrineMex.Utilities.BaseClasses.DeploymentAccess DeploymentCheckWmi(string wmisection, PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, System.Data.IDbConnection sqlcon, System.Func<PrineMex.Domain.Scanning.ScanningAsset, bool> checkFunction, PrineMex.Domain.Deployment.DeploymentPackage deploymentPackage, PrineMex.Utilities.BaseClasses.DeploymentLogging deploymentLogging);
        bool CheckWMI(string wmisection, PrineMex.Domain.Scanning.IScanningAsset myScanningAsset, System.Data.IDbConnection sqlcon, System.Func<PrineMex.Domain.Scanning.IScanningAsset, bool> checkFunction);
        /// <summary>
        /// ComputerScanner's IsWmiAccessAllowed calls this directly and returns its result
        /// unchanged.
        /// </summary>
        bool CheckWMIInitialAccessOK(PrineMex.Domain.Scanning.IScanningAsset myScanningAsset);
        void DeleteOldScanErrors(PrineMex.Domain.Scanning.IScanningAsset myScanningAsset, System.Data.IDbConnection sqlCon);
        void DeleteLastScanned(PrineMex.Domain.Scanning.IScanningAsset myScanningAsset, System.Data.IDbConnection sqlcon);
        void WritePremiumOnly(PrineMex.Domain.Scanning.IScanningAsset myScanningAsset, System.Data.IDbConnection sqlcon);
        void MakeAssetActive(PrineMex.Domain.Scanning.IScanningAsset myScanningAsset, System.Data.IDbConnection sqlcon);
        void GetAssetIDFromAssetUnique(PrineMex.Domain.Scanning.IScanningAsset myScanningAsset, System.Data.IDbConnection sqlcon);
        (bool addressMatches, string error) CompareIpAddressFromFQDNAndName(string fqdn, string name);
        void SyncAssetIpFromAgentNetworkData(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, System.Data.IDbConnection sqlcon);
        void GetIpAddress(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset);
        string ResolveIpAddress(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset);
        void CheckRenamedComputer(PrineMex.Domain.Scanning.ScanningAsset scanningAsset, System.Data.IDbConnection conn);
        void CheckAndMergeHyperVGuestVmIntoWindowsAsset(PrineMex.Domain.Scanning.ScanningAsset scanningAsset, System.Data.IDbConnection conn);
        void CheckAndMergeAzureAssetIntoWindowsAsset(PrineMex.Domain.Scanning.ScanningAsset scanningAsset, System.Data.IDbConnection conn);
        /// <summary>
        /// logSection defaults to LogSection.Scanning when the caller omits it.
        /// </summary>
        bool CheckNewerScan(PrineMex.Domain.Scanning.ScanningAsset scanningAsset, System.DateTime date, System.Data.IDbConnection conn, PrineMex.Logging.LogSection logSection = PrineMex.Logging.LogSection.Scanning);
    }

    /// <summary>
    /// Event log scanning: scheduling, enqueuing AD paths, parsing event log timestamps, reading
    /// events for each asset and checking them against alert rows.
    /// </summary>
    public interface IEventLogScanning {
        void EventLogSchedule();
        void EnqueueEventLogAdsiPath(string adsiPath, string domainNetbiosname, ref string error);
        /// <summary>
        /// Turns an event log time string into a DateTime, using a flag for Vista or later and a
        /// bias given as a string.
        /// </summary>
        System.DateTime EventLogToDateTime(string s, bool vistaOrLater, string bias);
        void LsEventLog(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, string section, System.Data.IDbConnection sqlcon);
        void GetBias(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset);
        void GetEventLog(string queryString, PrineMex.Domain.Scanning.ScanningAsset scanningAsset, string section, System.Data.IDbConnection sqlcon);
        void CheckAlertEvent(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, EventLogScanning.EvAlert alertRow);
        /// <summary>
        /// The operator arrives as an int, while the value and the value it is compared to are
        /// strings.
        /// </summary>
        bool CheckOperator(int theOperator, string compareValue, string compareTo);
        bool IgnoreEvent(System.Management.ManagementObject objMgmt);
        /// <summary>
        /// Second IgnoreEvent overload: one form takes a raw WMI ManagementObject, this one takes
        /// an event code and a source name.
        /// </summary>
        bool IgnoreEvent(int eventCode, string sourceName);
    }

    public interface IFirewallScanning {
        /// <summary>
        /// ComputerScanner calls this with the section name FIREWALLRULES unless the asset is
        /// flagged to stop scanning.
        /// </summary>
        void LsFirewallRules(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, string section, System.Data.IDbConnection sqlcon);
    }

    public interface IHypervScanning {
        bool ScanHyperV(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, System.Data.IDbConnection dbConnection);
        /// <summary>
        /// startCurrentHyperScan is nullable, so the caller may pass no scan start time.
        /// </summary>
        void UpdateAsset(PrineMex.Domain.Scanning.ScanningAsset hostScanningAsset, System.Data.IDbConnection dbConnection, System.Collections.Generic.List<PrineMex.Domain.HyperV.HyperVVmInfo> hypervGuestVmsInfo, System.DateTime? startCurrentHyperScan);
    }

    /// <summary>
    /// Start returns a Task the caller can await, while Stop is synchronous.
    /// </summary>
    public interface IPrineMex {
        System.Threading.Tasks.Task Start();
        void Stop();
    }

    /// <summary>
    /// Scan is the only member here that takes a database connection.
    /// </summary>
    public interface IPerformanceCounterScanning {
        void Interrupt();
        void Continue();
        void Scan(System.Data.IDbConnection dbConnection);
    }

    /// <summary>
    /// Registry reads for a remote asset. Every GetRemoteVariable form returns its value as a
    /// string.
    /// </summary>
    public interface IRegistryScanning {
        bool CheckAutorun(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset);
        void LSIEActiveX(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, string section, System.Data.IDbConnection sqlcon);
        void LSIEExtensions(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, string section, System.Data.IDbConnection sqlcon);
        void LSIEBars(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, string section, System.Data.IDbConnection sqlcon);
        void LSIEBHO(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, string section, System.Data.IDbConnection sqlcon);
        void LSMappeddrives(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, string section, System.Data.IDbConnection sqlcon);
        /// <summary>
        /// Takes the hive as a RegHive value, while the DWORD and QWORD forms take it as a uint.
        /// AddMissingKeyboardLayouts uses this form to read the layout text and file name.
        /// </summary>
        string GetRemoteVariable(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, PrineMex.Utilities.RegHive hiveKey, string key, string value);
        string GetRemoteVariableDWORD(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, uint hiveKey, string key, string value);
        string GetRemoteVariableQWORD(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, uint hiveKey, string key, string value);
        void LSRegistry(PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, string section, System.Data.IDbConnection sqlcon);
    }

    public interface IScanningBase {
        /// <summary>
        /// Receives the caught exception together with the asset, section and connection, so the
        /// error can be handled in the context of that scan.
        /// </summary>
        void HandleConnectionError(System.Exception ex, PrineMex.Domain.Scanning.IScanningAsset myScanningAsset, string section, System.Data.IDbConnection sqlConnection);
    }

    public interface IUserScanning {
        /// <summary>
        /// Returns a Task, so the caller can await the schedule.
        /// </summary>
        System.Threading.Tasks.Task UserSchedule();
    }
}
