/*
 * Looks up Active Directory computers and users and writes them to the database, resolves and
 * validates NetBIOS and DNS domain names, lists a domain's controllers, gathers per-controller
 * last-logon times, and detects this machine's own domain and user. Most lookups walk the domain's
 * Active Directory credentials in order, stop at the first one that binds and finds the object,
 * and record it through SetCorrectCredentialForDomain. Assets passed to ComputerLookupAsync are
 * drained by one background thread per instance. Time-stamped tables throttle repeats: 20 hours
 * for computers, users and unreachable controllers, 60 minutes for domain-controller checks, and
 * five minutes for domains whose FQDN lookup failed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using System.DirectoryServices.Protocols;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;
using PrineMex.AD;
using PrineMex.BaseClasses;
using PrineMex.Interfaces;
using PrineMex.Win32;
using PrineMex.BL;
using PrineMex.BL.ActiveDirectory;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Domain.Scanning;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.Strings;
using Microsoft.Win32;

namespace PrineMex
{
	public partial class ActiveDirectory : IActiveDirectory
	{
		#region Const

		private static Hashtable _ldapCache = new Hashtable();
		private static object _hashtableLock = new object();

		/// <summary>
		/// Maps a lowercased "domain\computer" key to the database time its computer lookup
		/// started. LookupForAssetDomain uses it under _enumADObject for the same 20-hour throttle.
		/// </summary>
		private static Hashtable _adEnumerationHash = new Hashtable();
		private static object _enumADObject = new object();

		/// <summary>
		/// _enumNetbios guards _domainNetbios and _enumName guards _adCleanedupCache. Both caches
		/// are static, so their locks are static too and are shared by every instance.
		/// </summary>
		private static object _enumNetbios = new object();
		private static object _enumName = new object();
		
		/// <summary>
		/// Assets waiting for the background lookup thread. Every enqueue and dequeue happens under
		/// ADLockObject, and ComputerLookupAsync keeps at most one waiting entry per AssetUnique.
		/// </summary>
		private static Queue<IScanningAsset> _adScanningQueue = new Queue<IScanningAsset>();

		private static readonly object ADLockObject = new object();

		/// <summary>
		/// Maps a DNS domain to its NetBIOS name and compares keys case-insensitively, so
		/// lowercased keys and keys as given reach the same entry. An entry is only added when its
		/// key is absent, so the first name cached for a domain stays.
		/// </summary>
		private static readonly Dictionary<string, string> _domainNetbios = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
		/// <summary>
		/// Maps a NetBIOS domain to the lowercased DNS name a principal context reported.
		/// ResolveDomainPrincipal fills it when no stored domain controller applies.
		/// </summary>
		private static readonly Dictionary<string, string> _adCleanedupCache = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Maps a domain to an expiry time. While a domain has an entry, the background thread
        /// skips its assets. CleanupOldDomains drops entries that are past expiry or whose name
        /// occurs in the next asset's FQDN.
        /// </summary>
        private static readonly Dictionary<string, DateTime> _visitedADDomains = new Dictionary<string, DateTime>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Maps a domain to the result of Winapi.IsDomainController and the time it was taken.
        /// IsDomainControllerPhysicalAdBackup keeps each result for 60 minutes. Keys use the
        /// default case-sensitive comparer.
        /// </summary>
        private static readonly Dictionary<string, CachedDomainState> _userDomainIsDomainController = new Dictionary<string, CachedDomainState>();
        private static readonly object _domainIsDomainControllerLock = new object();

        /// <summary>
        /// Per instance, maps "netbios\controller" to the database time MarkCredentialChecked
        /// stamped, which HandleNotContactableDomainController does when a controller cannot be
        /// reached. A stamp newer than 20 hours keeps the controller out of
        /// GetDomainControllersToQuery and suppresses repeated database logs.
        /// </summary>
        private readonly Dictionary<string, DateTime> _visitedUsers = new Dictionary<string, DateTime>(StringComparer.InvariantCultureIgnoreCase);
		private readonly object _visitedUserslock = new object();

        /// <summary>
        /// This bit is ANDed with userAccountControl in CheckAdObjectWithCredential, and a non-zero
        /// result marks the object disabled. Example: 514 &amp; 2 = 2, so disabled; 512 &amp; 2 =
        /// 0, so not.
        /// </summary>
        private const int ACCOUNTDISABLE = 2;

        /// <summary>
        /// The scan configuration supplies credentials, stored domain controllers, server settings
        /// and the connection string. _db gives database access, and _dateTimeService gives the
        /// database clock that the 20-hour throttles compare against.
        /// </summary>
        private readonly IScanConfig _scanConfig;
        private readonly IDB _db;
        private readonly IDateTimeService _dateTimeService;
        /// <summary>
        /// Every DirectoryEntry and PrincipalContext in this class comes from this creator. It is
        /// also handed to LsLdapConnection and to ADObject relation writes.
        /// </summary>
        private readonly ILdapConnectionCreator _ldapConnectionCreator;

        #endregion const

        /// <summary>
        /// Each dependency is required; a null argument throws ArgumentNullException naming that
        /// parameter.
        /// </summary>
        public ActiveDirectory(IScanConfig scanConfig, IDB db, IDateTimeService dateTimeService, ILdapConnectionCreator ldapConnectionCreator)
        {
            this._scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this._db = db ?? throw new ArgumentNullException(nameof(db));
            this._dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this._ldapConnectionCreator = ldapConnectionCreator ?? throw new ArgumentNullException(nameof(ldapConnectionCreator));
        }

		#region Public

		/// <summary>
		/// Finds the computer account for assetName in assetDomain and writes it and its relations
		/// to the database with the credential that found it. The "$" is appended because computer
		/// accounts carry it in sAMAccountName, so GetLdapPath's filter then matches "PC01$" or
		/// "PC01$$". Any exception is logged at info level and swallowed, so callers get no failure
		/// signal.
		/// </summary>
		public void ComputerLookup(string assetName, string assetDomain, string assetId, Hashtable domainsNotAvailableList, IDbConnection sqlConnection, LogSection logSection)
		{
			try
			{
				Logger.LogSection(logSection, LogLevel.DEBUG, $"Getting LdapPath for computer {assetName}", LoggingType.Log);
				var returnObject = GetLdapPath(assetName + @"$", assetDomain, domainsNotAvailableList, logSection);
				if (string.IsNullOrWhiteSpace(returnObject.Path))
				{
					Logger.LogSection(logSection, LogLevel.DEBUG, $"LdapPath not found for {assetName}", LoggingType.Log);
					return;
				}

				var serverSettings = this._scanConfig.TsysAsServersCache.ThisServer;

				Logger.LogSection(logSection, LogLevel.DEBUG, $"LdapPath found for {assetName}: {returnObject.Path}", LoggingType.Log);
				// Binds to the object's own path with the credential GetLdapPath settled on. Null
				// credentials here mean the credential with a blank user name was the one that
				// worked.
				using (
					var adsiEntry = _ldapConnectionCreator.GetDirectoryEntry(logSection, returnObject.Path, assetDomain, returnObject.Username, returnObject.Password, null))
				{
					Logger.LogSection(logSection, LogLevel.DEBUG, $"Creating AD Computer: {returnObject.Path} for asset with id {assetId} and name {assetName}", LoggingType.Log);

					// The log section is fixed to ADLookup here, whatever logSection the caller
					// passed.
					var data = ADObject.CreateAdComputer(adsiEntry, assetDomain, assetId, LogSection.ADLookup);
					if (data == null)
					{
						Logger.LogSection(logSection, LogLevel.DEBUG, "Computer null!", LoggingType.Log);
						return;
					}

					// WriteToDb's signature requires the foreign-key failure flag, and the
					// relations below are written whatever value it ends with.
					var writeToDbForeignKeysFailed = false;
					data.WriteToDb(sqlConnection, _dateTimeService.GetDatabaseDateTime(), logSection, ref writeToDbForeignKeysFailed);
					data.WriteRelationsToDb(_ldapConnectionCreator, returnObject.Username, returnObject.Password, serverSettings, sqlConnection, logSection, _scanConfig);
				}
			}
			catch (Exception e)
			{
				Logger.Info($"Active directory computer lookup for {assetDomain}\\{assetName}$ : {e.Message}\r\n{e.StackTrace}");
			}
		}

		/// <summary>
		/// Tries each Active Directory credential for the asset in order, with error as the index
		/// of the current one, until one resolves the domain and finds a sAMAccountName match. On a
		/// match the credential is recorded as correct for the domain and Path is set. Otherwise
		/// Path stays null, and the object still carries the last credential and domain tried. An
		/// empty credential list returns an empty object.
		/// </summary>
		internal GetLdapPathReturnObject GetLdapPath(string assetName, string assetDomain, Hashtable domainsNotAvailableList, LogSection logSection)
		{
			var error = 0;
			var returnObject = new GetLdapPathReturnObject();
			var credentials = _scanConfig.CredentialManager.GetAllCredentialsForAsset(assetName, $@"{assetDomain}\{assetName}\{_scanConfig.SiteId}", assetDomain, string.Empty, string.Empty, false, logSection).Get(CredentialFamily.ActiveDirectory);
			// The loop ends only by break or when error reaches the list count, so every failing
			// branch must increment error or the same credential is retried forever.
			while (error != credentials.Count)
			{
				try
				{
					returnObject.Username = credentials[error].Username;
					returnObject.Password = MyStrings.SecureStringToString(credentials[error].Password);
					returnObject.CredentialDisplayName = credentials[error].DisplayName;

					// Without an unavailable-domain table, ResolveDomainPrincipal can return a
					// controller host as ConnectionDns and its parent domain as DnsDomain. With a
					// table, ResolveDomainController yields one name used for both and adds
					// unreachable domains to the table.
					if (domainsNotAvailableList == null)
					{
						(returnObject.DnsDomain, returnObject.ConnectionDns) = ResolveDomainPrincipal(assetDomain, returnObject.Username, returnObject.Password, logSection);
					}
					else
					{
						returnObject.DnsDomain = ResolveDomainController(assetDomain, domainsNotAvailableList, logSection);
						returnObject.ConnectionDns = returnObject.DnsDomain;
					}

					// An unresolvable domain counts as a failed credential rather than ending the
					// search, because a later credential may still resolve it.
					if (string.IsNullOrEmpty(returnObject.DnsDomain))
					{
						error += 1;
						continue;
					}
					(returnObject.Username, returnObject.Password) = GetUsernameAndPassword(returnObject.Username, returnObject.Password);
					using (var adsiEntry = this._ldapConnectionCreator.GetDirectoryEntry(logSection, returnObject.ConnectionDns, assetDomain, returnObject.Username, returnObject.Password, null))
					using (var searcher = new DirectorySearcher(adsiEntry))
					{
						// Escapes LDAP filter metacharacters with the backslash first, because the
						// later replacements insert backslashes. Example: "a(b" becomes "a\28b";
						// escaping backslashes afterwards would turn it into "a\5c28b".
						var searchname = MyStrings.UCase(assetName).Replace(@"\", @"\5c").Replace("(", @"\28").Replace(")", @"\29").Replace("*", @"\2a");
						// Matches the name as given or with one extra trailing "$", so user names
						// and computer names both hit. Example: "ANN" matches "ANN" or "ANN$".
						searcher.Filter = $@"(| (sAMAccountName={searchname})(sAMAccountName={searchname}$))";
						searcher.SearchScope = System.DirectoryServices.SearchScope.Subtree;
						var result = searcher.FindOne();

						// With no hit, this credential counts as failed, so an object missing from
						// the directory costs one bind and one search per credential.
						if (string.IsNullOrEmpty(result?.Path))
						{
							error += 1;
							continue;
						}

						// Only a credential that actually found the object is recorded as correct
						// for the domain.
						_scanConfig.CredentialManager.SetCorrectCredentialForDomain(assetDomain, CredentialFamily.ActiveDirectory, credentials[error].Id);

						returnObject.Path = result?.Path;
						break;
					}
				}
				catch (Exception e)
				{
					error += 1;
					LogExceptionIfUserCredentialIsFromSafeBoot(assetName, assetDomain, error, credentials, e);
				}
				finally
				{
					// Runs after every attempt, including the successful break, so a blank user
					// name is always reported as null together with its password.
					if (string.IsNullOrWhiteSpace(returnObject.Username))
					{
						returnObject.Username = null;
						returnObject.Password = null;
					}
				}
			}

			return returnObject;
		}

		/// <summary>
		/// Logs at info level only when the failure came from the last credential and the message
		/// contains neither of the two listed codes. Failures of earlier credentials, and those two
		/// codes, are not logged.
		/// </summary>
		private static void LogExceptionIfUserCredentialIsFromSafeBoot(string assetName, string assetDomain, int error, IList<ICredential> credentials, Exception exception)
		{
			if (error == credentials.Count && !exception.Message.ToLowerInvariant().Contains("0x80072116") && !exception.Message.ToLowerInvariant().Contains("0x80005000"))
			{
				Logger.Info($@"Get LDAP Path '{assetDomain}\{assetName}': {exception.Message}");
			}
		}

		/// <summary>
		/// Only an exactly empty user name becomes a null pair. Any other value, including
		/// whitespace or null, passes through with its password unchanged.
		/// </summary>
		private static (string Username, string Password) GetUsernameAndPassword(string username, string password)
		{
			if (username != string.Empty)
			{
				return (username, password);
			}
			return (null, null);
		}

		/// <summary>
		/// Queues a domain asset for an asynchronous Active Directory computer and user lookup.
		/// </summary>
		public void ComputerLookupAsync(IScanningAsset scanningAsset)
		{
			var scanningAssetReference = scanningAsset;
			// Assets outside a domain are dropped without being queued.
			if (!scanningAssetReference.PartOfDomain) return;

			lock (ADLockObject)
			{
				// The thread is started under the same lock as the queue, so two concurrent
				// callers cannot both create it.
				StartAdThreadIfNeeded();
				// This linear scan of the queue stops a waiting asset from being queued twice. An
				// asset already dequeued and in progress can still be queued again.
				if (_adScanningQueue.All(e => e.AssetUnique != scanningAssetReference.AssetUnique))
				{
					_adScanningQueue.Enqueue(scanningAssetReference);
				}
			}
		}

		private Thread _adThread;
		private void StartAdThreadIfNeeded()
		{
			if (_adThread == null)
			{
				// It is a background thread, so it does not keep the process alive. It runs
				// AdLookupRun, whose loop has no exit.
				_adThread = new Thread(AdLookupRun) { IsBackground = true, Name = "Lookup AD async" };
				_adThread.Start();
			}
		}

		/// <summary>
		/// Polls the queue once per second and takes one asset per pass. If the asset's domain is
		/// not blocked in _visitedADDomains, it opens a database connection, fills a missing FQDN,
		/// runs the computer lookup and then a user lookup for the asset's user. Any exception is
		/// logged, and the loop goes on with the next asset.
		/// </summary>
		private void AdLookupRun()
		{
			// Invariant culture keeps date and number formatting on this thread independent of the
			// machine's locale.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			while (true)
			{
				try
				{
					IScanningAsset scanningAsset = null;
					lock (ADLockObject)
					{
						if (_adScanningQueue.Count > 0)
						{
							scanningAsset = _adScanningQueue.Dequeue();
						}
					}
					if (scanningAsset == null)
					{
						Thread.Sleep(1000);
						continue;
					}

					// Cleanup runs before the blocked check, so a domain whose name occurs in this
					// asset's FQDN is unblocked before the check.
					CleanupOldDomains(scanningAsset.FQDN);

					Logger.LogSection(LogSection.ADLookup, LogLevel.DEBUG, scanningAsset, $"Asset is part of domain {scanningAsset.Domain}: {scanningAsset.PartOfDomain}");

					if (scanningAsset.PartOfDomain && !_visitedADDomains.ContainsKey(scanningAsset.Domain))
					{
						// Each asset gets its own connection, which is disposed once that asset's
						// lookups finish.
						using (var connection = this._db.NewDbConnection(this._scanConfig.ConnectionString))
						{
							// If no FQDN is found, this blocks the domain for five minutes for
							// later assets, but the lookups below still run for this one.
							RetrieveFqdnForAssetIfMissing(scanningAsset, connection);
							_db.OpenConn(connection);
							Logger.LogSection(LogSection.ADLookup, LogLevel.DEBUG, scanningAsset, $"Starting Computer Lookup: " + scanningAsset.AssetName);
							LookupForAssetDomain(scanningAsset.AssetName, scanningAsset.Domain, scanningAsset.AssetID, connection);
							LookupForUserDomainOfOtherUserFound(scanningAsset, connection);
						}
					}
				}
				catch (Exception e)
				{
					Logger.Info("Error in async AD lookup: " + e.Message + "\r\n" + e.StackTrace);
				}
			}
		}

		/// <summary>
		/// Leaves a known FQDN alone. Otherwise it asks Active Directory for the computer's DNS
		/// host name and stores it in tblAssets. If that fails, it blocks the domain in
		/// _visitedADDomains until five minutes past the database clock.
		/// </summary>
		private void RetrieveFqdnForAssetIfMissing(IScanningAsset scanningAsset, IDbConnection connection)
		{
			if (!string.IsNullOrEmpty(scanningAsset.FQDN))
			{
				return;
			}

			scanningAsset.FQDN = GetComputerFqdn(scanningAsset, LogSection.ADLookup);
			if (string.IsNullOrEmpty(scanningAsset.FQDN))
			{
				_visitedADDomains[scanningAsset.Domain] = _dateTimeService.GetDatabaseDateTime().AddMinutes(5);
				return;
			}

			_db.ExecuteNonQuery(connection, "UPDATE tblAssets SET FQDN=@fqdn WHERE AssetID=@AssetID",
			                    _db.NewDBParameter("@fqdn", scanningAsset.FQDN), _db.NewDBParameter("@AssetID", scanningAsset.AssetID));
		}

		/// <summary>
		/// Runs a user lookup only when the asset has a non-empty user name, the user's domain
		/// differs from the asset name, and that domain passes the cached domain-controller check.
		/// </summary>
		private void LookupForUserDomainOfOtherUserFound(IScanningAsset scanningAsset, IDbConnection connection)
		{
			if (scanningAsset.UserName == String.Empty)
			{
				return;
			}

			if (scanningAsset.UserDomain.CaseInsensitiveEquals(scanningAsset.AssetName))
			{
				return;
			}

			if (!this.IsDomainControllerPhysicalAdBackup(scanningAsset.UserDomain))
			{
				return;
			}
			Logger.LogSection(LogSection.ScanTarget, LogLevel.DEBUG, scanningAsset, $"Starting User Lookup: " + scanningAsset.UserName);
			UserLookup(scanningAsset.UserName, scanningAsset.UserDomain, connection);
		}

		/// <summary>
		/// Returns Winapi.IsDomainController for the domain, cached per domain for 60 minutes of
		/// local time. The whole check, including the native call, runs under one lock, so
		/// concurrent callers wait for each other. Exceptions are logged and return false, and a
		/// failed check is not cached, so the next call tries again.
		/// </summary>
		private bool IsDomainControllerPhysicalAdBackup(string domain)
        {
            lock (_domainIsDomainControllerLock)
            {
                try
                {
                    if (_userDomainIsDomainController.ContainsKey(domain))
					{
                        var now = DateTime.Now;
                        var computerTimeSinceLastCheck = _userDomainIsDomainController[domain];
						var checkTimeDiff = (now - computerTimeSinceLastCheck.GetCheckedAt()).TotalMinutes;

						// Example: a result stored 59 minutes ago is reused, while one stored 60
						// or more minutes ago triggers a new native check.
						var isCacheValid = checkTimeDiff < 60;
						if (isCacheValid)
						{
							return _userDomainIsDomainController[domain].IsDomainController();
						}
					}

					var result = Winapi.IsDomainController(domain);
					// CachedDomainState is a struct, so the state is built in a local and stored
					// whole. Calling setters on the dictionary's value would change only a copy.
					var state = default(CachedDomainState);
					state.SetIsDomainController(result);
					state.SetCheckedAt(DateTime.Now);
					_userDomainIsDomainController[domain] = state;
					return result;
				}
				catch (Exception e)
				{
					Logger.Info($"Error checking if domain is a domain controller: {e.Message}");
					return false;
				}
            }
        }

        /// <summary>
        /// Skips "workgroup" and "mshome", then runs ComputerLookup unless the lowercased
        /// "domain\computer" key was started within the last 20 hours. The time is stored before
        /// the lookup, so a failed lookup also waits 20 hours. The static lock is held for the
        /// whole lookup, so computer lookups from all instances run one at a time.
        /// </summary>
        private void LookupForAssetDomain(string assetName, string assetDomain, string assetId, IDbConnection connection)
		{
			if (string.Equals(assetDomain, "workgroup", StringComparison.InvariantCultureIgnoreCase) ||
				string.Equals(assetDomain, "mshome", StringComparison.InvariantCultureIgnoreCase))
			{
				Logger.LogSection(LogSection.ADLookup, LogLevel.DEBUG, $"Domain = {assetDomain}, workgroup and mshome domains are skipped");
				return;
			}

			string key = MyStrings.LCase($@"{assetDomain}\{assetName}");
			lock (_enumADObject)
			{
				if (_adEnumerationHash.ContainsKey(key) && Convert.ToDateTime(_adEnumerationHash[key]) > _dateTimeService.GetDatabaseDateTime().AddHours(-20))
				{
					Logger.LogSection(LogSection.ADLookup, LogLevel.DEBUG, $"{key} skipped, last AD scan was {Convert.ToDateTime(_adEnumerationHash[key])}");
				}
				else
				{
					_adEnumerationHash[key] = _dateTimeService.GetDatabaseDateTime();
					// A null unavailable-domain table makes GetLdapPath resolve the domain through
					// ResolveDomainPrincipal.
					ComputerLookup(assetName, assetDomain, assetId, null, connection, LogSection.ADLookup);
				}
			}
		}

		/// <summary>
		/// Removes domains whose expiry has passed or whose name occurs, ignoring case, in FQDN.
		/// The keys are copied to an array first so entries can be removed inside the loop.
		/// Example: with FQDN "pc01.corp.local", an entry "corp" is removed at once, whatever its
		/// expiry.
		/// </summary>
		private static void CleanupOldDomains(string FQDN)
		{
			string[] domains = new string[_visitedADDomains.Keys.Count];
			_visitedADDomains.Keys.CopyTo(domains, 0);
			foreach (string domain in domains)
			{
				if (FQDN.ToLowerInvariant().Contains(domain.ToLowerInvariant()) || _visitedADDomains[domain] < DateTimeServiceHelper.GetDatabaseDateTime())
				{
					_visitedADDomains.Remove(domain);
				}
			}
		}

		/// <summary>
		/// Finds a user, or reuses a path found earlier through adObjectInfo. It gathers domain
		/// data into extraParameters, adds last logons when enabled, then reads the user object and
		/// writes it and its relations. extraParameters is passed by reference and filled only when
		/// empty, so a caller looping over users of one domain pays for the controller and
		/// password-age queries once.
		/// </summary>
		public void UserLookup(string adUserName, string adUserDomain, Hashtable domainsNotAvailableList, IDbConnection sqlConnection, ref Dictionary<string, object> extraParameters, bool multipleUsers = false, AdObjectStatusInfo adObjectInfo = null)
		{
			try
			{
				var serverSettings = this._scanConfig.TsysAsServersCache.ThisServer;
				string usedDomainController;
				string username;
				string password;
				string credentialInformation;

				if (adObjectInfo != null)
				{
					Logger.LogSection(LogSection.ScanTarget, LogLevel.DEBUG, $@"LdapPath was already found for user: {adUserName}, from adObjectInfo");

					usedDomainController = adObjectInfo.LdapPath;
					username = adObjectInfo.Username;
					password = adObjectInfo.Password;
					credentialInformation = adObjectInfo.CredentialDisplayName;
				}
				else
				{
					Logger.LogSection(LogSection.ScanTarget, LogLevel.DEBUG, $@"Getting LdapPath for user: {adUserName}");
					var returnObject = GetLdapPath(adUserName, adUserDomain, domainsNotAvailableList, LogSection.ScanTarget);

					username = returnObject.Username;
					password = returnObject.Password;
					credentialInformation = returnObject.CredentialDisplayName;
					usedDomainController = returnObject.Path;

					if (string.IsNullOrEmpty(usedDomainController))
					{
						Logger.LogSection(LogSection.ScanTarget, LogLevel.DEBUG, $"LdapPath not found for {adUserName}");
						return;
					}
					Logger.LogSection(LogSection.ScanTarget, LogLevel.DEBUG, $"LdapPath found for {adUserName}: {usedDomainController}");
				}

				// The domain part of the path starts at the first "dc=". Without one, no extra
				// parameters or last logons are gathered, but the object is still read and
				// written.
				var indexOfDc = usedDomainController.IndexOf("dc=", StringComparison.InvariantCultureIgnoreCase);

				if (indexOfDc > -1)
				{
					var localAdsiPath = usedDomainController.Substring(indexOfDc);
					// A stored domain controller for the trimmed NetBIOS domain is used first;
					// otherwise the DNS name is derived from the path.
					var domainController = this._scanConfig.TsysDomainControllers.GetData(adUserDomain.Trim());
					var dns = domainController?.DomainControllerDns ?? localAdsiPath.GetDnsDomainFromAdsiPath().Trim();

					// This secure copy of the password is disposed in the finally below once the
					// extra data has been read.
					var passwordSecureString = MyStrings.StringToSecureString(password ?? "");
					try
					{
						// Only the part of the user name after the last backslash is kept, so
						// "CORP\svc" becomes "svc", and a null user name becomes an empty one.
						var domain = new global::PrineMex.Utilities.BaseClasses.Domain
						{
							DnsName = dns,
							NetbiosName = adUserDomain.Trim().ToLowerInvariant(),
							ADSIName = localAdsiPath.GetDnsDomainFromAdsiPath().Trim().ConvertDnsToAdsi().ToLower(),
							Username = (username ?? "").Split('\\').LastOrDefault(),
							Password = passwordSecureString
						};

						var networkCredential =
							new NetworkCredential(domain.Username, domain.Password);

						// Domain data is queried, with AuthType.Anonymous passed, only while the
						// dictionary is still empty. A non-empty dictionary from an earlier user
						// is reused as it is.
						extraParameters = extraParameters.Count == 0
							? GetExtraParameters(localAdsiPath.Replace("DC=", "dc="), dns, domain, networkCredential, credentialInformation,
								AuthType.Anonymous)
							: extraParameters;

						// Passing an empty domainName means no controller is left out for being
						// named like the domain when last-logon controllers are chosen.
						AddLastLogon(extraParameters, multipleUsers, serverSettings, localAdsiPath, domain,
							usedDomainController, string.Empty, domainController?.DomainControllerDns);
					}
					finally
					{
						if (passwordSecureString != null) passwordSecureString.Dispose();
					}
				}

				// Binds to the user's own object path, not the domain root, with the credential
				// that found it.
				using (var adsiEntry = _ldapConnectionCreator.GetDirectoryEntry(LogSection.ScanTarget, usedDomainController, adUserDomain, username, password, null))
				{
					Logger.LogSection(LogSection.ScanTarget, LogLevel.DEBUG, $"Creating ADUser for {username}");

					var data = ADObject.CreateAdObject(adsiEntry, adUserDomain, serverSettings, LogSection.ScanTarget, extraParameters);
					if (data == null) {
						Logger.LogSection(LogSection.ScanTarget, LogLevel.DEBUG, $"User is null!");
						return;
					}

					// When SADDUSER is off, disabled accounts are not stored. The enabled state is
					// the one read from the directory.
					if (!serverSettings.SADDUSER && !data.IsEnabled)
					{
						Logger.LogSection(LogSection.AD, LogLevel.DEBUG, $"{data.DistinguishedName} is disabled in Active Directory, but setting prevents scanning of disabled users.");
						return;
					}

					var writeToDbForeignKeysFailed = false;
					data.WriteToDb(sqlConnection, _dateTimeService.GetDatabaseDateTime(), LogSection.AD, ref writeToDbForeignKeysFailed);
					data.WriteRelationsToDb(_ldapConnectionCreator, username, password, serverSettings, sqlConnection, LogSection.ScanTarget, _scanConfig);
				}
			}
			catch (Exception e)
			{
				// Failures whose message contains this code are dropped silently. All others are
				// logged as errors.
				if (!e.Message.ToLower().Contains("0x80072116")) {
					Logger.LogSection(LogSection.AD, LogLevel.ERROR, e, $"User lookup {adUserDomain}\\{adUserName}");
				}
			}
		}

		public void UserLookup(string adUsername, string adUserDomain, IDbConnection sqlConnection)
		{
			if (string.IsNullOrWhiteSpace(adUsername) || string.IsNullOrWhiteSpace(adUserDomain))
			{
				return;
			}

			var key = MyStrings.LCase(adUserDomain + @"\" + adUsername);
			lock (_hashtableLock)
			{
				if (_ldapCache.ContainsKey(key) && Convert.ToDateTime(_ldapCache[key]) > _dateTimeService.GetDatabaseDateTime().AddHours(-20))
				{
					return;
				}
				_ldapCache[key] = _dateTimeService.GetDatabaseDateTime();
			}

			var extraParameters = new Dictionary<string, object>();
			UserLookup(adUsername, adUserDomain, null, sqlConnection, ref extraParameters);
		}

		internal void AddLastLogon(Dictionary<string, object> extraParameters, bool multipleUsers, ITsysASServersCachedRow serverSettings,
			string localAdsiPath, PrineMex.Utilities.BaseClasses.Domain domain, string originUsedDomainController, string domainName, string preferredDomainController)
		{
			if (!serverSettings.ScanLastLogon) return;

			// The cast expects a Dictionary<string, List<long>> under this key. Any other type
			// throws InvalidCastException, which reaches the caller.
			if (extraParameters.ContainsKey(ExtraAdUserParameter.LastLogons.GetDescription()) && ((Dictionary<string, List<long>>)extraParameters[ExtraAdUserParameter.LastLogons.GetDescription()]).Count <= 1)
			{
				extraParameters.Remove(ExtraAdUserParameter.LastLogons.GetDescription());
			}

			if (!extraParameters.ContainsKey(ExtraAdUserParameter.LastLogons.GetDescription()))
			{
				if (extraParameters.ContainsKey(ExtraAdUserParameter.DomainControllers.GetDescription()))
				{
					List<Tuple<string, bool>> domainControllers = (List<Tuple<string, bool>>)extraParameters[ExtraAdUserParameter.DomainControllers.GetDescription()];
					if (domainControllers.Count > 0)
					{
						if (multipleUsers)
						{
							Dictionary<string, List<long>> lastLogons = GetLastLogonsForDomain(localAdsiPath.Replace("DC=", "dc="), domainControllers, domain.NetbiosName, domainName, preferredDomainController);
							extraParameters.Add(ExtraAdUserParameter.LastLogons.GetDescription(), lastLogons);
						}
						else
						{
							// LastIndexOf gives -1 when there is no "/", so dcIndex is 0 and no
							// last logons are added.
							int dcIndex = originUsedDomainController.LastIndexOf(@"/", StringComparison.InvariantCultureIgnoreCase) + 1;
							if (dcIndex > 0)
							{
								var preferredDcOrDomainDns = originUsedDomainController.Substring(dcIndex);
								Dictionary<String, List<long>> lastLogons = GetLastLogonsForDomain(preferredDcOrDomainDns, domainControllers, domain.NetbiosName, domainName, preferredDomainController);
								extraParameters.Add(ExtraAdUserParameter.LastLogons.GetDescription(), lastLogons);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Replaces extraParameters with freshly queried domain data only when both a path and a
		/// credential are present. Otherwise the given dictionary comes back unchanged.
		/// </summary>
		private Dictionary<string, object> GetExtraParametersIfCredentialAvailable(string localAdsiPath, NetworkCredential networkCredential, Dictionary<string, object> extraParameters, string preferredDcOrDomainDns, global::PrineMex.Utilities.BaseClasses.Domain domain, string credentialDisplayName, AuthType authType)
		{
			if (!string.IsNullOrEmpty(localAdsiPath) && networkCredential != null)
			{
				extraParameters = GetExtraParameters(localAdsiPath, preferredDcOrDomainDns, domain, networkCredential, credentialDisplayName, authType);
			}

			return extraParameters;
		}

		/// <summary>
		/// When last-logon scanning is on, adds a LastLogons entry for a batch of search results.
		/// With a domainControllers entry, it queries the controllers only if no writable
		/// controller other than one named like the domain exists, or if no entry has a lastLogon
		/// value; otherwise it stores an empty map. Without that entry, lastLogons is stored as
		/// passed. Dictionary.Add throws if LastLogons is already present.
		/// </summary>
		private void AddLastLogonsForSearchResults(string localAdsiPath, ITsysASServersCachedRow serverSettings, Dictionary<string, object> extraParameters, string domainName, List<SearchResultEntry> entries, Dictionary<string, List<long>> lastLogons, global::PrineMex.Utilities.BaseClasses.Domain domain, string preferredDomainController)
		{
			if (!serverSettings.ScanLastLogon) return;

			if (extraParameters.ContainsKey("domainControllers"))
			{
				var domainControllers = (List<Tuple<string, bool>>)extraParameters["domainControllers"];
				var otherControllersReadOnly = AreOtherControllersReadOnly(domainControllers, domainName);
				var hasLastLogon = HasAnyLastLogon(entries);
				lastLogons = GetLastLogonsIfNeeded(localAdsiPath, otherControllersReadOnly, hasLastLogon, domainControllers, domain, domainName, preferredDomainController);
			}

			extraParameters.Add(ExtraAdUserParameter.LastLogons.GetDescription(), lastLogons);
		}

		private Dictionary<string, List<long>> GetLastLogonsIfNeeded(string localAdsiPath, bool otherControllersReadOnly, bool hasLastLogon, List<Tuple<string, bool>> domainControllers, global::PrineMex.Utilities.BaseClasses.Domain domain, string domainName, string preferredDomainController)
		{
			if (otherControllersReadOnly || !hasLastLogon)
			{
				return GetLastLogonsForDomain(localAdsiPath, domainControllers, domain.NetbiosName, domainName, preferredDomainController);
			}

			return new Dictionary<string, List<long>>();
		}

		/// <summary>
		/// True when at least one entry has a lastLogon whose first value is neither empty nor "0".
		/// An empty list gives false.
		/// </summary>
		private static bool HasAnyLastLogon(List<SearchResultEntry> entries)
		{
			return entries.Exists(entry => entry.Attributes.Contains("lastLogon") && !string.IsNullOrEmpty(entry.Attributes["lastLogon"][0].ToString()) && entry.Attributes["lastLogon"][0].ToString() != "0");
		}

		/// <summary>
		/// True when every controller is read only or named exactly like the domain, ignoring case;
		/// an empty list gives true. Example: with domain "corp.local", [("dc1.corp.local",
		/// writable), ("corp.local", writable)] gives false because dc1 is writable.
		/// </summary>
		internal static bool AreOtherControllersReadOnly(List<Tuple<string, bool>> domainControllers, string domainName)
		{
			return domainControllers.TrueForAll(domainController => !IsDomainName(domainController.Item1, domainName) || !domainController.Item2);
		}

		/// <summary>
		/// Reads each found group through its own directory entry, writes it to the database and
		/// adds it to OuContents. A null result is skipped. A failure on one group is stored in
		/// model.Exceptions with its DN, and the loop continues. Groups get no extra parameters.
		/// </summary>
		private void HandleFoundAdsiGroups(AdsiSearchAndResultModel model, string adsiPath)
		{
			var counter = 0;
			// The total is counted once up front only for the progress log line.
			var total = model.AdsiEntriesFound.Count();
			foreach (var entry in model.AdsiEntriesFound)
			{
				try
				{
					counter++;
					Logger.LogSection(LogSection.AD, LogLevel.TRACE, $"{nameof(HandleFoundAdsiGroups)}: handling group {counter} of {total} ({entry.DistinguishedName}, adsipath: {adsiPath})");
					var group = ADObject.CreateAdObject(GetDirectoryEntryForResult(entry, model.PreferredDcOrDomainDnsName, model.LsDomain, LogSection.AD), model.LsDomain.NetbiosName, model.ServerSettings, LogSection.AD, null);
					if (group == null)
					{
						continue;
					}

					Logger.LogSection(LogSection.AD, LogLevel.DEBUG, $"Saving group {group.DistinguishedName} from adsi {model.AdsiPath} on domain {model.DomainNetBiosName}");
					var writeToDbForeignKeysFailed = false;
					group.WriteToDb(model.SqlConnection, _dateTimeService.GetDatabaseDateTime(), LogSection.AD, ref writeToDbForeignKeysFailed);
					model.OuContents.Add(group);
				}
				catch (Exception e)
				{
					model.Exceptions.Add(new Tuple<string, Exception>(entry.DistinguishedName, e));
				}
			}
		}

		/// <summary>
		/// Follows the same flow as HandleFoundAdsiGroups, but passes the model's extra parameters
		/// to each user, skips disabled users when SADDUSER is off, and shares one foreign-key
		/// failure flag with the caller across all users.
		/// </summary>
		private void HandleFoundAdsiUsers(AdsiSearchAndResultModel model, string adsiPath, ref bool writeToDbForeignKeysFailed)
		{
			var counter = 0;
			var total = model.AdsiEntriesFound.Count();
			foreach (var entry in model.AdsiEntriesFound)
			{
				try
				{
					counter++;
					Logger.LogSection(LogSection.AD, LogLevel.TRACE, $"{nameof(HandleFoundAdsiUsers)}: handling user {counter} of {total} ({entry.DistinguishedName}, adsipath: {adsiPath})");
					var user = ADObject.CreateAdObject(GetDirectoryEntryForResult(entry, model.PreferredDcOrDomainDnsName, model.LsDomain, LogSection.AD), model.LsDomain.NetbiosName, model.ServerSettings, LogSection.AD, model.ExtraParameters);
					if (user == null)
					{
						continue;
					}

					if (!model.ServerSettings.SADDUSER && !user.IsEnabled)
					{
						Logger.LogSection(LogSection.AD, LogLevel.DEBUG, $"{entry.DistinguishedName} is disabled in Active Directory, but setting prevents scanning of disabled users.");
						continue;
					}

					Logger.LogSection(LogSection.AD, LogLevel.DEBUG, $"Saving user {user.DistinguishedName} from adsi {model.AdsiPath} on domain {model.DomainNetBiosName}");
					user.WriteToDb(model.SqlConnection, _dateTimeService.GetDatabaseDateTime(), LogSection.AD, ref writeToDbForeignKeysFailed);
					model.OuContents.Add(user);
				}
				catch (Exception e)
				{
					model.Exceptions.Add(new Tuple<string, Exception>(entry.DistinguishedName, e));
				}
			}
		}

		/// <summary>
		/// Returns the fallback when the preferred controller is not wanted. Otherwise it returns
		/// the stored controller's DNS name, so domainController must be non-null in that case.
		/// </summary>
		internal static string ChooseDomainController(bool usePreferredDomainController, TsysDomainControllersCachedRow domainController, string fallback)
		{
			if (!usePreferredDomainController)
			{
				return fallback;
			}

			return domainController.DomainControllerDns;
		}

		/// <summary>
		/// Logs each run of consecutive exceptions with the same message as one error, naming the
		/// first object of the run and giving the run's length. Example: messages A, A, B give one
		/// log for A with "2 occurrences." and one for B. A, B, A give three logs, because only
		/// neighbours are merged.
		/// </summary>
		private static void LogGroupedScanExceptions(string objectType, List<Tuple<string, Exception>> exceptions, string ou, string domainName)
		{
			for (var i = 0; i < exceptions.Count; i++)
			{
				var message = $"Could not scan {objectType} {exceptions[i].Item1} in OU {ou} on domain {domainName}.";
				var exception = exceptions[i].Item2;
				var occurrences = 1;
				// Advances i across the run, so the outer loop's i++ then lands on the first entry
				// with a different message.
				for (; i < exceptions.Count - 1 && exceptions[i + 1].Item2.Message == exception.Message; i++)
				{
					occurrences++;
				}

				Logger.LogSection(LogSection.AD, LogLevel.ERROR, exception, message + (occurrences == 1 ? "" : $"{Environment.NewLine}{occurrences} occurrences.{Environment.NewLine}"));
			}
		}

		/// <summary>
		/// Binds to a search result's DN on the domain's DNS name with the domain's credential. A
		/// "/" in the DN is escaped as "\/" because "/" separates host and DN in ADSI paths, so
		/// "CN=A/B,DC=corp" becomes "CN=A\/B,DC=corp". The caller owns the returned entry.
		/// </summary>
		internal DirectoryEntry GetDirectoryEntryForResult(SearchResultEntry result, string preferredDcOrDomainDns, global::PrineMex.Utilities.BaseClasses.Domain domain, LogSection logSection)
		{
			DirectoryEntry entry = null;
			try
			{
				entry = _ldapConnectionCreator.GetDirectoryEntry(logSection, domain.DnsName, domain.NetbiosName, domain.Username, MyStrings.SecureStringToString(domain.Password), result.DistinguishedName.Replace("/", @"\/"));
				return entry;
			}
			catch
			{
				entry?.Dispose();
				throw;
			}
		}

		/// <summary>
		/// Opens one LDAP connection to domainName and collects into a new dictionary the
		/// controllers under "ou=Domain Controllers", each with a writable flag, and the domain's
		/// minimum and maximum password ages in whole days. The controller list is added even when
		/// empty. Each password age is added only when present and parsable, and a missing minimum
		/// does not stop the maximum from being read.
		/// </summary>
		private Dictionary<string, object> GetExtraParameters(string localAdsiPath, string domainName, global::PrineMex.Utilities.BaseClasses.Domain domain, NetworkCredential networkCredential, string credentialDisplayName, AuthType authType)
		{
			Logger.LogSection(LogSection.AD, LogLevel.DEBUG, $"Fetching extra AD data from domain controller {domainName}.");
			var extraUserParameters = new Dictionary<string, object>();

			Exception exceptionHappened = null;
			
			var authTypeNullable = new AuthType?(authType);

			using (var connection = new LsLdapConnection(_ldapConnectionCreator, null, domainName, networkCredential, credentialDisplayName,
				       LogSection.AD, ref exceptionHappened, ref authTypeNullable, authType)) 
			{
				Logger.LogSection(LogSection.AD, LogLevel.DEBUG, "Fetching domain controllers.");
				
				var attributes = new string[] {"cn", "sAMAccountName", "msDS-isRODC", "dNSHostName"};
				// The final flag keeps only results whose DN, from its first "dc=", equals
				// domain.ADSIName.
				var searchResponse = PerformPagedSearch(connection.Connection, $"ou=Domain Controllers,{localAdsiPath}", "(objectCategory=computer)", attributes, domain.ADSIName, true);
				var domainControllers = new List<Tuple<string, bool>>();
				var domainControllersList = new List<string>();

				foreach (var item in searchResponse)
				{
					// A controller counts as writable unless the read-only attribute is present
					// and parses as true. A missing or unparsable value counts as writable.
					var isWritable = !item.Attributes.Contains("msDS-IsRodc") || !bool.TryParse(item.Attributes["msDS-IsRodc"][0].ToString(), out var rodc) || !rodc;
					// Without dNSHostName, the CN is cut out of the DN from index 3 up to the
					// first comma, so "CN=DC01,OU=Domain Controllers,DC=corp,DC=local" gives
					// "DC01".
					var fqdn = item.Attributes.Contains("dNSHostName") ? item.Attributes["dNSHostName"][0].ToString() : item.DistinguishedName.Substring(3, item.DistinguishedName.IndexOf(',') - 3);

					domainControllers.Add(new Tuple<string, bool>(fqdn, isWritable));
					domainControllersList.Add($"{fqdn}: {(isWritable ? "writable" : "read only")}");
				}
				extraUserParameters.Add(ExtraAdUserParameter.DomainControllers.GetDescription(), domainControllers);
				Logger.LogSection(LogSection.AD, LogLevel.DEBUG, $"Found {domainControllers.Count} domain controllers. {string.Join(", ", domainControllersList)}");

				Logger.LogSection(LogSection.AD, LogLevel.DEBUG, "Fetching password age restrictions.");

				var attributesRestrictions = new string[] {"cn", "sAMAccountName", "minPwdAge", "maxPwdAge"};
				var pageResultResponses = PerformPagedSearch(connection.Connection, localAdsiPath, "(&(objectCategory=domain)(minPwdAge=*)(maxPwdAge=*))", attributesRestrictions, domain.ADSIName, true);
				// If no domain object has both ages set, only the controller list is returned.
				if (pageResultResponses.Count <= 0) return extraUserParameters;

				if (pageResultResponses[0].Attributes.Contains("minpwdage") && long.TryParse(pageResultResponses[0].Attributes["minpwdage"][0].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var minPwdAge))
				{
					// The divisor -(10,000,000 × 60 × 60 × 24) = -864,000,000,000 turns a negative
					// count of 100-nanosecond units into whole days, and the cast truncates.
					// Example: -36,288,000,000,000 becomes 42.
					extraUserParameters.Add(ExtraAdUserParameter.MinimalPasswordAge.GetDescription(), minPwdAge == 0 ? 0 : (int)(minPwdAge / (-10000000L * 60 * 60 * 24)));
					Logger.LogSection(LogSection.AD, LogLevel.DEBUG, "Successfully fetched minimum password age.");
				}

				if (!pageResultResponses[0].Attributes.Contains("maxpwdage") || !long.TryParse(pageResultResponses[0].Attributes["maxpwdage"][0].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var maxPwdAge)) return extraUserParameters;

				extraUserParameters.Add(ExtraAdUserParameter.MaximumPasswordAge.GetDescription(), maxPwdAge == 0 ? 0 : (int)(maxPwdAge / (-10000000L * 60 * 60 * 24)));
				Logger.LogSection(LogSection.AD, LogLevel.DEBUG, "Successfully fetched maximum password age.");
			}

			return extraUserParameters;
		}

		/// <summary>
		/// Picks the controllers to read last logons from. If a preferred value is set and is not
		/// the bare domain name, only that value is used; otherwise every listed controller not
		/// named like the domain, with a null list treated as empty. Candidates stamped within the
		/// last 20 hours are then dropped. Example: with domain "corp.local", preferred
		/// "corp.local" falls back to the list, while "dc2.corp.local" yields just that host.
		/// </summary>
		internal List<string> GetDomainControllersToQuery(List<Tuple<string, bool>> domainControllers, string preferredDcOrDomainDns, string domainName, string domainNetBiosName)
		{
			var candidates = new List<string>();
			if (!string.IsNullOrEmpty(preferredDcOrDomainDns) && !IsDomainName(preferredDcOrDomainDns, domainName))
			{
				candidates.Add(preferredDcOrDomainDns);
			}
			else
			{
				foreach (var item in domainControllers ?? new List<Tuple<string, bool>>())
				{
					if (!IsDomainName(item.Item1, domainName))
					{
						candidates.Add(item.Item1);
					}
				}
			}

			var searchCandidates = new List<string>();
			foreach (var candidate in candidates)
			{
				if (!CanVisitDomainKey(domainNetBiosName, candidate))
				{
					searchCandidates.Add(candidate);
				}
			}
			return searchCandidates;
		}

		private static bool IsDomainName(string value, string domainName)
		{
			return !string.IsNullOrEmpty(value) && string.Equals(value, domainName, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Builds "netbios\controller" with the domain trimmed and null treated as empty. The
		/// candidate is used untrimmed.
		/// </summary>
		private static string GetVisitedDomainKey(string domainName, string candidate)
		{
			return $"{(domainName ?? string.Empty).Trim()}\\{candidate}";
		}

		/// <summary>
		/// Returns true when the key was stamped less than 20 hours ago by database time.
		/// GetDomainControllersToQuery keeps only candidates for which this returns false.
		/// </summary>
		private bool CanVisitDomainKey(string domainName, string candidate)
		{
			bool canBeVisited;
			lock (_visitedUserslock)
			{
				canBeVisited = _visitedUsers.TryGetValue(GetVisitedDomainKey(domainName, candidate), out var visitDate) && visitDate > _dateTimeService.GetDatabaseDateTime().AddHours(-20);
			}
			return canBeVisited;
		}

		/// <summary>
		/// Stamps the key with the current database time and returns true when it had no stamp
		/// newer than 20 hours, with the check and stamp under one lock so two threads cannot both
		/// get true. Every call restamps, so a controller that keeps failing stays silent until 20
		/// hours pass without a call.
		/// </summary>
		internal bool MarkCredentialChecked(string domainName, string candidate)
		{
			lock (_visitedUserslock)
			{
				var key = GetVisitedDomainKey(domainName, candidate);
				var currentDbDateTime = _dateTimeService.GetDatabaseDateTime();
				var hasVisitedRecently = !(_visitedUsers.TryGetValue(key, out DateTime visitDate) && visitDate > currentDbDateTime.AddHours(-20));
				_visitedUsers[key] = currentDbDateTime;
				return hasVisitedRecently;
			}
		}

		/// <summary>
		/// Queries each selected controller for lastLogon values under localAdsiPath and merges
		/// them into DN → list, with one value per controller that reported the user. Example: dc1
		/// reports 100 and dc2 reports 250 for one DN, giving [100, 250]. With no candidates the
		/// map is empty.
		/// </summary>
		internal Dictionary<string, List<long>> GetLastLogonsForDomain(string localAdsiPath, List<Tuple<string, bool>> domainControllers, string domainNetBiosName, string domainName, string preferredDcOrDomainDns)
		{
			Logger.LogSection(LogSection.AD, LogLevel.DEBUG, $"Fetching last logons for users in {localAdsiPath}.");
			var timestamps = new Dictionary<string, List<long>>();
			var searchCandidates = GetDomainControllersToQuery(domainControllers, preferredDcOrDomainDns, domainName, domainNetBiosName);

			foreach (var searchCandidate in searchCandidates)
			{
				Logger.LogSection(LogSection.AD, LogLevel.DEBUG, $"Fetching last logons for domain controller {searchCandidate}.");
				Dictionary<string, long> logons = GetTimestampsForDomainController(localAdsiPath, searchCandidate, domainNetBiosName);
				Logger.LogSection(LogSection.AD, LogLevel.DEBUG, $"{logons.Count} user logons found.");

				foreach (var logon in logons)
				{
					try
					{
						if (timestamps.ContainsKey(logon.Key))
						{
							timestamps[logon.Key].Add(logon.Value);
						}
						else
						{
							timestamps.Add(logon.Key, new List<long>{logon.Value});
						}
					}
					catch (Exception e)
					{
						Logger.LogSection(LogSection.AD, LogLevel.ERROR, e, $"Error adding logon value {logon.Value} to dictionary.");
					}
				}
			}
			return timestamps;
		}

		/// <summary>
		/// The same text goes to the database log and the debug log, so both read alike.
		/// </summary>
		internal static string BuildUnavailableMessage(string domainName, string domainController, string error)
        {
			return $"Domain controller {domainController} in domain {domainName} could not be contacted for last logon retrieval. {error}";
		}

		/// <summary>
		/// Writes the unreachable-controller message to the database only on the first report in a
		/// 20-hour window, as decided by MarkCredentialChecked, but logs it at debug level every
		/// time.
		/// </summary>
		private void HandleNotContactableDomainController(string domainName, string domainController, string error)
		{
			var notAvailableMessage = BuildUnavailableMessage(domainName, domainController, error);

			if (MarkCredentialChecked(domainName, domainController))
			{
				DbLogging.LogToDB(ScanningErrorType.lastLogonDomainCouldNotBeReached, $"{notAvailableMessage}", this._scanConfig.ThisServer);
			}

			Logger.LogSection(LogSection.AD, LogLevel.DEBUG, $"Skipping last logon retrieval. {notAvailableMessage}");
		}

        /// <summary>
        /// Gets timestamps for domains controllers (DC's)
        /// </summary>
        /// <param name="path">The LDAP path.</param>
        /// <param name="preferredDc">The DC name.</param>
        /// <param name="netBiosName">The NetBIOS name of the domain.</param>
        private Dictionary<string, long> GetTimestampsForDomainController(string path, string preferredDc, string netBiosName)
        {
            // Returns each DN's newest lastLogon from one controller, or an empty map when the
            // connection reports an error or has no connection.
            var result = new Dictionary<string, long>();
            string[] attributes = ["cn", "sAMAccountName", "lastLogon"];

            // ADSIName is built from the path so that PerformPagedSearch counts only objects whose
            // DN ends in that domain.
            var domain = new global::PrineMex.Utilities.BaseClasses.Domain
            {
                DnsName = preferredDc,
                NetbiosName = netBiosName.Trim(),
                ADSIName = path.GetDnsDomainFromAdsiPath().Trim().ConvertDnsToAdsi().ToLower()
            };

            var credentials = _scanConfig.CredentialManager.GetAllCredentialsForDomain(domain.NetbiosName, LogSection.AD).Get(CredentialFamily.ActiveDirectory);
            // These connections are not limited to any site, so the allowed-site list stays empty.
            var allowedSites = new List<ICredential>(); //no support for allowed sites
            var exception = "";
            NetworkCredential networkCredential = new NetworkCredential();
			string correctCredential = string.Empty;
			// The constructor returns an error text, a network credential and a credential name by
			// reference. Only the error text and Connection are checked here.
			using (var connection = new LsLdapConnection(_ldapConnectionCreator, domain, netBiosName, preferredDc, credentials, allowedSites, _scanConfig, LogSection.AD, ScanningErrorType.lastLogonDomainCouldNotBeReached, ref exception, ref networkCredential, ref correctCredential, false, AuthType.Anonymous)) 
            {
                if (!string.IsNullOrEmpty(exception))
                {
                    HandleNotContactableDomainController(netBiosName, preferredDc, exception);
                    return result;
                }

                if (connection.Connection is null)
                {
                    return result;
                }
                
                // Reads lastLogon for each person object that has an objectSid and does not match
                // the samAccountType clause, keeping only objects in this domain.
                var searchResponse = PerformPagedSearch(connection.Connection, path, "(&(objectCategory=person)(objectSid=*)(!samAccountType:1.2.840.113556.1.4.804:=3))", attributes, domain.ADSIName, true);

                foreach (SearchResultEntry item in searchResponse)
                {
                    AddLogonToDictionary(item, result);
                }
                return result;
            }
        }

        /// <summary>
        /// Parses the first lastLogon value as a long and keeps the largest one per DN. Entries
        /// without the attribute are skipped; unparsable values are logged and skipped.
        /// </summary>
        private static void AddLogonToDictionary(SearchResultEntry item, Dictionary<string, long> result)
        {
            var lastLogon = item.Attributes.Contains("lastLogon") ? item.Attributes["lastLogon"][0].ToString() : null;
            if (lastLogon == null) { return; }

            try
            {
                long logon = long.Parse(lastLogon);
                if (result.ContainsKey(item.DistinguishedName))
                {
                    if (logon > result[item.DistinguishedName])
                    {
                        result[item.DistinguishedName] = logon;
                    }
                }
                else
                {
                    result.Add(item.DistinguishedName, logon);
                }
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.AD, LogLevel.ERROR, e, $"Trying to add logon {lastLogon} with user {item.DistinguishedName}.");
            }
        }

		/// <summary>
		/// Returns the first string value of an attribute. It returns null when the entry, its
		/// attributes or the key is missing, when the attribute is empty, or when the value is
		/// binary.
		/// </summary>
		internal static string GetAttributeValue(SearchResultEntry result, string key)
		{
			if (result?.Attributes == null) { return null; }
			if (!result.Attributes.Contains(key)) { return null; }
			return GetFirstStringValue(result.Attributes[key]);
		}

		internal static string GetFirstStringValue(DirectoryAttribute attribute)
		{
			if (attribute == null || attribute.Count == 0)
			{
				return null;
			}

			var value = attribute[0];
			if (value is byte[])
			{
				return null;
			}

			return value?.ToString();
		}

		/// <summary>
		/// Applies the same byte-array rule as GetFirstStringValue to a single value; null stays
		/// null.
		/// </summary>
		internal static string ToStringValue(object value)
		{
			if (value is byte[])
			{
				return null;
			}

			return value?.ToString();
		}

		#endregion Public

		#region Netbios validation

		/// <summary>
		/// Decides whether an asset's NetBIOS domain is usable, trying cheaper checks first: a
		/// resolvable workgroup or local-domain asset; a NetBIOS check against the DNS domain found
		/// through GetLdapPath; resolving "asset.&lt;dnsdomain&gt;"; and last
		/// "asset.&lt;netbios&gt;.local". A successful resolution also sets the asset's IP address.
		/// If all fail and nothing set error, it gets a generic credentials message.
		/// </summary>
		[CLSCompliant(false)]
		public bool ValidateNetbiosForDomainByAssetName(ScanningAsset scanningAsset, ref string error, LogSection logSection)
		{
			if (IsResolvableWorkgroupAsset(scanningAsset.AssetName, scanningAsset.Domain, ref error))
			{
				return true;
			}

			var isValid = false;
			// GetLdapPath is used here for its credential and domain resolution; its Path result
			// is not read.
			var ldapPath = GetLdapPath(scanningAsset.AssetName, scanningAsset.Domain, null, logSection);
			if (!string.IsNullOrEmpty(ldapPath.DnsDomain))
			{
				isValid = ValidateNetbiosForDomainByDns(ldapPath.ConnectionDns, ldapPath.DnsDomain, scanningAsset.Domain, ldapPath.Username, ldapPath.Password, ref error, logSection);
				if (!isValid)
				{
					isValid = ResolveAssetInDomain(scanningAsset, ldapPath.DnsDomain, ref error, logSection);
				}
			}

			if (!isValid)
			{
				// The last attempt appends ".local" to the NetBIOS name, so asset "pc01" in "CORP"
				// resolves "pc01.CORP.local".
				isValid = ResolveAssetInDomain(scanningAsset, scanningAsset.Domain + ".local", ref error, logSection);
			}

			if (!isValid && string.IsNullOrEmpty(error))
			{
				error = "No potentially correct credentials";
			}

			return isValid;
		}

		/// <summary>
		/// Resolves "&lt;asset&gt;.&lt;dnsDomain&gt;" with any ":port" suffix removed and stores
		/// the first address on the asset. A failure, including an empty address list, returns
		/// false. It sets error only if no earlier step did, so the caller sees the first failure's
		/// message. Example: "pc01" with "corp.local:389" resolves "pc01.corp.local".
		/// </summary>
		private static bool ResolveAssetInDomain(ScanningAsset scanningAsset, string dnsDomain, ref string error, LogSection logSection)
		{
			var hostname = scanningAsset.AssetName + "." + dnsDomain.Split(':')[0];
			Logger.LogSection(logSection, LogLevel.DEBUG, "Validation hostname: " + hostname);
			try
			{
				var ipAddress = Dns.GetHostEntry(hostname).AddressList[0].ToString();
				if (!string.IsNullOrEmpty(ipAddress))
				{
					scanningAsset.IpAddress = ipAddress;
					return true;
				}
			}
			catch (Exception e)
			{
				if (string.IsNullOrEmpty(error))
				{
					error = e.Message + " (" + hostname + ")";
				}
				Logger.LogSection(logSection, LogLevel.ERROR, e, "ValidateNetbiosByAssetName (" + hostname + ")");
			}

			return false;
		}

		/// <summary>
		/// Uses the same DNS name both to connect and to look up the crossRef entry.
		/// </summary>
		[CLSCompliant(false)]
		public bool ValidateNetbiosForDomainByDns(string dns, string netbios, string username, string password, ref string error, LogSection logSection)
		{
			return ValidateNetbiosForDomainByDns(dns, dns, netbios, username, password, ref error, logSection);
		}

		/// <summary>
		/// Checks netbios against the NetBIOS name the directory reports for domainDns over an
		/// existing LDAP connection. The name comes from _domainNetbios, else a lookup on the
		/// connection as it is, else GetAndCacheNetbiosWithCredential when the credential has a
		/// user name. A missing name or a mismatch sets error and returns false.
		/// </summary>
		public bool ValidateNetbiosForDomainByDns(LdapConnection connection, string domainDns, string netbios, ref string error, LogSection logSection, NetworkCredential credential = null)
		{
			// && binds tighter than ||, so this reads as: netbios is "workgroup", or this machine
			// is not in a domain and netbios equals its own domain.
			if (string.Equals(netbios, "workgroup", StringComparison.InvariantCultureIgnoreCase) || !_scanConfig.IsDomain && string.Equals(_scanConfig.CurrentDomain, netbios, StringComparison.InvariantCultureIgnoreCase))
			{
				return true;
			}

			// The port suffix is dropped so that "corp.local:636" and "corp.local" share one cache
			// entry and one dnsRoot filter.
			var indexOfPort = domainDns.IndexOf(":", StringComparison.InvariantCulture);
			if (indexOfPort != -1)
			{
				domainDns = domainDns.Substring(0, indexOfPort);
			}

			string detectedNetbios = null;
			lock (_enumNetbios)
			{
				if (_domainNetbios.TryGetValue(domainDns, out var cachedNetbios))
				{
					detectedNetbios = cachedNetbios;
				}
			}

			if (detectedNetbios == null)
			{
				detectedNetbios = GetAndCacheNetbios(connection, domainDns, logSection);
			}

			if (string.IsNullOrWhiteSpace(detectedNetbios) && !string.IsNullOrWhiteSpace(credential?.UserName))
			{
				detectedNetbios = GetAndCacheNetbiosWithCredential(connection, domainDns, credential, logSection);
			}

			if (string.IsNullOrWhiteSpace(detectedNetbios))
			{
				error = "Could not retrieve NetBIOS domain from DNS " + domainDns;
				Logger.LogSection(logSection, LogLevel.WARN, error);
				return false;
			}

			// Case is ignored, so "CORP" matches "corp".
			if (!detectedNetbios.CaseInsensitiveEquals(netbios))
			{
				error = $"NetBIOS domain {netbios} defined in the scanning target does not match NetBIOS domain {detectedNetbios} detected during scanning.";
				Logger.LogSection(logSection, LogLevel.ERROR, error);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Runs two LDAP queries. A base search of the root DSE (null DN) reads
		/// configurationNamingContext; a one-level search of cn=Partitions under it finds a
		/// crossRef whose dnsRoot is domainDns and that has a netBIOSName. The first such name is
		/// cached and returned. A miss or an exception returns an empty string, which is not
		/// cached.
		/// </summary>
		private static string GetAndCacheNetbios(LdapConnection connection, string domainDns, LogSection logSection)
		{
			var netbios = string.Empty;
			try
			{
				var rootRequest = new SearchRequest(null, "(&(objectClass=*))", System.DirectoryServices.Protocols.SearchScope.Base, new[] { "configurationNamingContext" });
				var rootResponse = connection.SendRequest(rootRequest) as SearchResponse;
				var rootEntry = rootResponse?.Entries?.OfType<SearchResultEntry>().FirstOrDefault();
				// GetAttributeValue accepts a null entry, so an empty root response ends up in
				// this blank check.
				var configurationNamingContext = GetAttributeValue(rootEntry, "configurationNamingContext");
				if (string.IsNullOrWhiteSpace(configurationNamingContext))
				{
					Logger.LogSection(logSection, LogLevel.ERROR, "(GetAndCacheNetbios): Could not resolve configurationNamingContext for dnsRoot=" + domainDns);
					return netbios;
				}

				// The backslash is escaped first so the escapes inserted afterwards are not
				// escaped again.
				var escapedDomainDns = domainDns.Replace(@"\", @"\5c").Replace("(", @"\28").Replace(")", @"\29").Replace("*", @"\2a").Replace("\0", @"\00");
				var filter = "(&(objectclass=crossRef)(dnsRoot=" + escapedDomainDns + ")(netBIOSName=*))";
				var partitionsRequest = new SearchRequest("cn=Partitions," + configurationNamingContext, filter, System.DirectoryServices.Protocols.SearchScope.OneLevel, new[] { "netBIOSName" });
				var partitionsResponse = connection.SendRequest(partitionsRequest) as SearchResponse;
				if ((partitionsResponse?.Entries?.Count ?? 0) == 0)
				{
					Logger.LogSection(logSection, LogLevel.ERROR, "(GetAndCacheNetbios): No result found with dnsRoot=" + domainDns);
					return netbios;
				}

				netbios = GetAttributeValue(partitionsResponse.Entries.OfType<SearchResultEntry>().FirstOrDefault(), "netBIOSName");
				if (string.IsNullOrWhiteSpace(netbios))
				{
					netbios = string.Empty;
				}
				else
				{
					lock (_enumNetbios)
					{
						// TryAdd keeps any entry another thread added first.
						_domainNetbios.TryAdd(domainDns, netbios);
					}
				}
			}
			catch (Exception e)
			{
				Logger.LogSection(logSection, LogLevel.ERROR, e, null);
			}

			return netbios;
		}

		/// <summary>
		/// Makes the same decision as the LdapConnection overload, but gets the name from
		/// GetNetbiosNameFromDns over ADSI after turning a blank user name or password into null. A
		/// failed lookup is logged only at debug level here.
		/// </summary>
		[CLSCompliant(false)]
		public bool ValidateNetbiosForDomainByDns(string connectionDns, string domainDns, string netbios, string username, string password, ref string error, LogSection logSection)
		{
			if (string.Equals(netbios, "workgroup", StringComparison.InvariantCultureIgnoreCase) || !_scanConfig.IsDomain && string.Equals(_scanConfig.CurrentDomain, netbios, StringComparison.InvariantCultureIgnoreCase))
			{
				return true;
			}

			Logger.LogSection(logSection, LogLevel.DEBUG, "Validation netbios by DNS: " + domainDns);
			if (string.IsNullOrWhiteSpace(username))
			{
				username = null;
			}
			if (string.IsNullOrWhiteSpace(password))
			{
				password = null;
			}

			var detectedNetbios = GetNetbiosNameFromDns(connectionDns, domainDns, logSection, username, password);
			if (string.IsNullOrEmpty(detectedNetbios))
			{
				error = "Could not retrieve NetBIOS domain from DNS " + domainDns;
				Logger.LogSection(logSection, LogLevel.DEBUG, error);
				return false;
			}

			if (!detectedNetbios.CaseInsensitiveEquals(netbios))
			{
				error = $"NetBIOS domain {netbios} defined in the scanning target does not match NetBIOS domain {detectedNetbios} detected during scanning.";
				Logger.LogSection(logSection, LogLevel.ERROR, error);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns the NetBIOS name for domainDns by connecting to connectionDns. A cached name is
		/// used first; otherwise it reads configurationNamingContext from RootDse and searches the
		/// partitions under it. A blank domainDns, a missing naming context or any exception
		/// returns an empty string. Example: connectionDns "dc01.corp.local" and domainDns
		/// "corp.local:389" look up dnsRoot "corp.local".
		/// </summary>
		internal string GetNetbiosNameFromDns(string connectionDns, string domainDns, LogSection logSection, string username, string password)
		{
			var netbios = string.Empty;
			Logger.LogSection(logSection, LogLevel.INFO, $"({nameof(GetNetbiosNameFromDns)}): Connecting to {connectionDns}; Getting entry (dnsRoot={domainDns})");
			if (string.IsNullOrWhiteSpace(domainDns))
			{
				Logger.LogSection(logSection, LogLevel.ERROR, "(GetNetbiosNameFromDns): domainDns has no value");
				return netbios;
			}

			var indexOfPort = domainDns.IndexOf(":", StringComparison.InvariantCulture);
			if (indexOfPort != -1)
			{
				domainDns = domainDns.Substring(0, indexOfPort);
			}

			lock (_enumNetbios)
			{
				// The dictionary already ignores case, so lowercasing the key does not change
				// which entry is found.
				if (_domainNetbios.ContainsKey(domainDns.ToLowerInvariant()))
				{
					netbios = _domainNetbios[domainDns.ToLowerInvariant()];
				}
			}

			if (!string.IsNullOrWhiteSpace(netbios))
			{
				Logger.LogSection(logSection, LogLevel.INFO, $"({nameof(GetNetbiosNameFromDns)}): Returning netbios {netbios} from cache (key: {domainDns})");
				return netbios;
			}

			try
			{
				string configurationNamingContext;
				using (var rootDse = _ldapConnectionCreator.GetDirectoryEntry(logSection, connectionDns, null, username, password, "RootDse"))
				{
					// Indexing [0] throws when the property has no value, and the catch below
					// turns that into an empty result.
					configurationNamingContext = ToStringValue(rootDse.Properties["configurationNamingContext"][0]);
				}

				if (string.IsNullOrWhiteSpace(configurationNamingContext))
				{
					Logger.LogSection(logSection, LogLevel.ERROR, "(GetNetbiosNameFromDns): Could not get ConfigurationNamingContext from container RootDse");
				}
				else
				{
					netbios = GetAndCacheNetbios(connectionDns, domainDns, logSection, username, password, configurationNamingContext);
				}
			}
			catch (Exception e)
			{
				Logger.LogSection(logSection, LogLevel.ERROR, e, "(GetNetbiosNameFromDns): Exception occurred");
				netbios = string.Empty;
			}

			return netbios;
		}

		/// <summary>
		/// Applies only to "workgroup" or, when this machine is not in a domain, to its own domain
		/// name; any other domain returns false without touching error. For those two cases it
		/// returns true if the asset name resolves to at least one address, and otherwise sets
		/// error.
		/// </summary>
		private bool IsResolvableWorkgroupAsset(string assetName, string domain, ref string error)
		{
			if (!string.Equals(domain, "workgroup", StringComparison.InvariantCultureIgnoreCase))
			{
				if (_scanConfig.IsDomain || !string.Equals(_scanConfig.CurrentDomain, domain, StringComparison.InvariantCultureIgnoreCase))
				{
					return false;
				}
			}

			try
			{
				_ = Dns.GetHostAddresses(assetName)[0];
			}
			catch
			{
				error = "Cannot resolve IP address";
				return false;
			}

			return true;
		}

		/// <summary>
		/// ADSI form of the crossRef lookup. It binds to cn=Partitions under the given naming
		/// context, finds the first crossRef whose dnsRoot equals domainDns, and caches a non-blank
		/// netBIOSName under the lowercased DNS name. Unlike the LdapConnection form, it lets
		/// exceptions reach the caller.
		/// </summary>
		private string GetAndCacheNetbios(string connectionDns, string domainDns, LogSection logSection, string username, string password, string configurationNamingContext)
		{
			var netbios = string.Empty;
			SearchResult result;
			using (var partitions = _ldapConnectionCreator.GetDirectoryEntry(logSection, connectionDns, null, username, password, "cn=Partitions," + configurationNamingContext))
			using (var searcher = new DirectorySearcher(partitions))
			{
				var escapedDomainDns = domainDns.Replace(@"\", @"\5c").Replace("(", @"\28").Replace(")", @"\29").Replace("*", @"\2a").Replace("\0", @"\00");
				searcher.Filter = "(&(objectclass=crossRef)(dnsRoot=" + escapedDomainDns + ")(netBIOSName=*))";
				searcher.SearchScope = System.DirectoryServices.SearchScope.OneLevel;
				searcher.PropertiesToLoad.Add("netBIOSName");
				result = searcher.FindOne();
			}

			if (result == null)
			{
				Logger.LogSection(logSection, LogLevel.ERROR, "(GetAndCacheNetbios): No result found with dnsRoot=" + domainDns);
			}
			else
			{
				netbios = ToStringValue(result.Properties["netBIOSName"][0]);
				if (string.IsNullOrWhiteSpace(netbios))
				{
					netbios = string.Empty;
				}
				else
				{
					lock (_enumNetbios)
					{
						if (!_domainNetbios.ContainsKey(domainDns.ToLowerInvariant()))
						{
							_domainNetbios.Add(domainDns.ToLowerInvariant(), netbios);
						}
					}
				}
			}

			return netbios;
		}

		/// <summary>
		/// Returns the DNS domain and the host to connect to for a NetBIOS domain. A stored
		/// controller name with a dot gives both, so "dc01.corp.local" yields ("corp.local",
		/// "dc01.corp.local"). Otherwise a cached name serves as both. If neither applies, a
		/// principal context is opened and its lowercased name cached, though this first call
		/// returns it in its original case. Failures give empty strings, which GetLdapPath and
		/// GetComputerFqdn treat as a failed credential.
		/// </summary>
		internal (string DnsDomain, string ConnectionDns) ResolveDomainPrincipal(string netbiosDomain, string username, string password, LogSection logSection)
		{
			var domainController = _scanConfig.TsysDomainControllers.GetData(netbiosDomain);
			if (domainController != null && domainController.DomainControllerDns.Contains('.'))
			{
				return (domainController.DomainControllerDns.Substring(domainController.DomainControllerDns.IndexOf('.') + 1), domainController.DomainControllerDns);
			}

			lock (_enumName)
			{
				if (_adCleanedupCache.ContainsKey(netbiosDomain))
				{
					return (_adCleanedupCache[netbiosDomain], _adCleanedupCache[netbiosDomain]);
				}
			}

			try
			{
				// Only an exactly empty user name picks the overload without credentials; a null
				// user name goes to the credential overload.
				var domainName = (username == string.Empty
					? _ldapConnectionCreator.GetPrincipalContext(logSection, netbiosDomain)
					: _ldapConnectionCreator.GetPrincipalContext(logSection, netbiosDomain, username, password)).Name;
				lock (_enumName)
				{
					if (!_adCleanedupCache.ContainsKey(netbiosDomain))
					{
						_adCleanedupCache.Add(netbiosDomain, domainName.ToLowerInvariant());
					}
				}

				return (domainName, domainName);
			}
			catch (Exception)
			{
				return (string.Empty, string.Empty);
			}
		}

		/// <summary>
		/// Returns the stored controller's DNS name for the domain if there is one, without
		/// checking any credential. Otherwise it tries each Active Directory credential, records
		/// the first that opens a principal context, and returns that context's name. When every
		/// credential fails, the last failure is logged and the domain is added to
		/// domainsNotAvailableList. An empty credential list returns an empty string and adds
		/// nothing.
		/// </summary>
		internal string ResolveDomainController(string netbiosDomain, Hashtable domainsNotAvailableList, LogSection logSection)
		{
			var domainController = _scanConfig.TsysDomainControllers.GetData(netbiosDomain);
			if (domainController != null)
			{
				return domainController.DomainControllerDns;
			}

			var credentials = _scanConfig.CredentialManager.GetAllCredentialsForDomain(netbiosDomain, logSection).Get(CredentialFamily.ActiveDirectory);
			for (var i = 0; i < credentials.Count; i++)
			{
				try
				{
					var username = credentials[i].Username;
					var password = MyStrings.SecureStringToString(credentials[i].Password);
					var domainName = (string.IsNullOrEmpty(username)
						? _ldapConnectionCreator.GetPrincipalContext(logSection, netbiosDomain)
						: _ldapConnectionCreator.GetPrincipalContext(logSection, netbiosDomain, username, password)).Name;
					_scanConfig.CredentialManager.SetCorrectCredentialForDomain(netbiosDomain, CredentialFamily.ActiveDirectory, credentials[i].Id);
					return domainName;
				}
				catch (Exception e)
				{
					if (i == credentials.Count - 1)
					{
						Logger.DBG(e, "AD cleanup " + netbiosDomain);
						// The key is lowercased so a domain is entered once whatever case callers
						// use, and its value is left empty.
						if (domainsNotAvailableList != null && !domainsNotAvailableList.ContainsKey(netbiosDomain.ToLowerInvariant()))
						{
							domainsNotAvailableList.Add(netbiosDomain.ToLowerInvariant(), string.Empty);
						}
					}
				}
			}

			return string.Empty;
		}

		#endregion Netbios validation

		#region adso

		/// <summary>
		/// Performs a paged search.
		/// </summary>
		/// <param name="connection">The LDAP connection.</param>
		/// <param name="baseDN">The DN of the container to search through.</param>
		/// <param name="filter">The search filter.</param>
		/// <param name="attributes">Array of attibutes to return.</param>
		/// <param name="adsiDomainName">DN of the domain.</param>
		/// <param name="checkDomain">Checks if the fetched computers DN contains adsiDomainName</param>
		public List<SearchResultEntry> PerformPagedSearch(LdapConnection connection, string baseDN, string filter, string[] attributes, string adsiDomainName, bool checkDomain)
		{
			//Set version
			connection.SessionOptions.ProtocolVersion = 3;

			//set timelimit
			connection.Timeout = new TimeSpan(0, 3, 0);

			//Setup search request
			var searchRequest = new SearchRequest(baseDN, filter, System.DirectoryServices.Protocols.SearchScope.Subtree, attributes) {Scope = System.DirectoryServices.Protocols.SearchScope.Subtree};

			//Setup page request control with page size
			var pageRequestControl = new PageResultRequestControl(500);
			// Asks for 500 entries per page. The cookie returned with each page is copied into
			// this same control, so the next send asks for the following page.
			searchRequest.Controls.Add(pageRequestControl);

			//Setup search option control with domain scope
			var searchOptionsControl = new SearchOptionsControl(SearchOption.DomainScope);
			// Domain scope asks the server not to follow referrals into other domains.
			searchRequest.Controls.Add(searchOptionsControl);

			//Setup holder variables
			var results = new List<SearchResultEntry>();

			//Get results as pages
			try
			{
				do
				{
					// A response that is not a SearchResponse ends paging with whatever was
					// gathered.
					if (!(connection.SendRequest(searchRequest) is SearchResponse entries)) break;
					var pageResponse = entries.Controls.OfType<PageResultResponseControl>().ToList();

					//Check response for page control for the paged response value
					if (pageResponse.Any())
					{
						//Retrieve the cookie
						pageRequestControl.Cookie = pageResponse[0].Cookie;
					}

					AddResponseToList(entries, results, checkDomain, adsiDomainName);
				} while (pageRequestControl.Cookie.Length != 0); //Cookie empty = all pages received
			}
			catch (Exception e)
			{
				// A failure partway through is logged to the database and the pages already read
				// are returned, so a partial list looks the same to callers as a complete one.
				DbLogging.LogToDB(ScanningErrorType.LdapFetchFailed, $"Path: {baseDN} Domain: {adsiDomainName} {e.Message}", _scanConfig.ThisServer);
			}
			return results;
		}

		/// <summary>
		/// With checkDomain, keeps an entry only if its DN from the first "dc=" equals
		/// adsiDomainName, ignoring case. For "dc=corp,dc=local", "CN=A,DC=corp,DC=local" is kept
		/// and "CN=B,DC=eu,DC=corp,DC=local" is not. Without checkDomain every entry is kept.
		/// </summary>
		private static void AddResponseToList(SearchResponse entries, List<SearchResultEntry> results, bool checkDomain, string adsiDomainName)
		{
			foreach (SearchResultEntry entry in entries.Entries)
			{
				if (checkDomain)
				{
					var indexOfDc = entry.DistinguishedName.IndexOf("dc=", StringComparison.OrdinalIgnoreCase);
					if (indexOfDc >= 0 && string.Equals(entry.DistinguishedName.Substring(indexOfDc), adsiDomainName, StringComparison.InvariantCultureIgnoreCase))
					{
						results.Add(entry);
					}
				}
				else
				{
					results.Add(entry);
				}
			}
		}

		/// <summary>
		/// Checks a batch of account names in one domain and returns name → status. It resolves a
		/// controller, and if none is found nothing is checked. It then finds the first working
		/// credential and passes it to RunCredentialChecks with a provider of the domain's other
		/// credentials and a callback that searches each name. Exceptions are logged, and the
		/// statuses gathered so far are returned.
		/// </summary>
		[CLSCompliant(false)]
		public Dictionary<string, AdObjectStatusInfo> GetADObjectsStatuses(List<string> names, string domain, Hashtable domainsNotAvailableList, LogSection logSection, int throttleTime)
		{
			Dictionary<string, AdObjectStatusInfo> statuses = [];
			try
			{
				var preferredDomainController = ResolveDomainController(domain, domainsNotAvailableList, logSection);
				if (!string.IsNullOrWhiteSpace(preferredDomainController))
				{
					// Item1 is the NetBIOS domain and Item2 the controller host to bind to.
					var domainDcHint = new Tuple<string, string>(domain, preferredDomainController);
					var credential = GetCorrectCredentialForDomain(domain, logSection);
					RunCredentialChecks(
						names,
						domain,
						credential,
						() => _scanConfig.CredentialManager.GetAllCredentialsForDomain(domain, logSection).Get(CredentialFamily.ActiveDirectory)
							.Where(domainCredential => !domainCredential.Equals(credential))
							.ToList(),
						(itemsToStillCheck, nextCredential) => CheckAdObjectWithCredential(itemsToStillCheck, domainDcHint, logSection, nextCredential, statuses, throttleTime),
						statuses,
						logSection,
						throttleTime);
				}
			}
			catch (Exception e)
			{
				Logger.Info(e, $"Error during check if an object exists in Active Directory for: {domain}");
			}
			return statuses;
		}

		/// <summary>
		/// Checks every name with the first credential, then retries with each fallback credential
		/// not known to have failed. After the first pass only names without a status are retried;
		/// after each fallback pass, names not found stay in the list. Names still open at the end
		/// lose their entries. Example: credential 1 throws after A, leaving [B, C]; credential 2
		/// finds B but not C; credential 3 misses C; the result holds A and B.
		/// </summary>
		internal static void RunCredentialChecks(List<string> namesToCheck, string domain, ICredential credential, Func<IEnumerable<ICredential>> credentialsProvider, Action<List<string>, ICredential> checkAdObjectWithCredential, Dictionary<string, AdObjectStatusInfo> statuses, LogSection logSection, int throttleTime)
		{
			bool IsStatusUnknown(string item)
			{
				return !statuses.ContainsKey(item);
			}

			TryCheckAdObjectsForCredential(namesToCheck, domain, credential, checkAdObjectWithCredential, logSection);
			var remainingToCheck = namesToCheck.Where(IsStatusUnknown).ToList();
			if (remainingToCheck.Count == 0)
			{
				return;
			}

			// The provider is called only after the first pass leaves names open, so the other
			// credentials are fetched only when needed.
			foreach (var fallbackCredential in credentialsProvider())
			{
				bool ShouldRetry(string item)
				{
					return !StillExists(statuses, item);
				}

				// Credentials that ADObject has recorded as failed for the domain are skipped
				// without a pause.
				if (ADObject.IsCredentialFailed(domain, fallbackCredential.Username, logSection))
				{
					Logger.LogSection(logSection, LogLevel.DEBUG, $@"Skipping known failed credential {fallbackCredential.DisplayName} for domain {domain}");
					continue;
				}

				TryCheckAdObjectsForCredential(remainingToCheck, domain, fallbackCredential, checkAdObjectWithCredential, logSection);
				remainingToCheck = remainingToCheck.Where(ShouldRetry).ToList();
				if (remainingToCheck.Count == 0)
				{
					return;
				}

				// The pause comes only after a fallback pass that leaves names still to check.
				Thread.Sleep(throttleTime);
			}

			foreach (var item in remainingToCheck)
			{
				statuses.Remove(item);
			}
		}

		/// <summary>
		/// Runs one credential's check and swallows its exception after a warning. An
		/// invalid-credential exception also records the credential as failed for the domain, so
		/// later batches skip it.
		/// </summary>
		private static void TryCheckAdObjectsForCredential(List<string> namesToCheck, string domain, ICredential credential, Action<List<string>, ICredential> checkAdObjectWithCredential, LogSection logSection)
		{
			try
			{
				checkAdObjectWithCredential(namesToCheck, credential);
			}
			catch (Exception e)
			{
				Logger.LogSection(logSection, LogLevel.WARN, $"Checking {namesToCheck.Count} AD object(s) in domain {domain} with credential {credential?.DisplayName} failed: {e.Message}");
				if (ADObject.IsInvalidCredentialException(e))
				{
					ADObject.RecordFailedCredential(domain, credential?.Username, logSection);
				}
			}
		}

		private static bool StillExists(Dictionary<string, AdObjectStatusInfo> statuses, string item)
		{
			return statuses.TryGetValue(item, out var statusInfo) && statusInfo.StillExists;
		}

		/// <summary>
		/// Binds once to the controller with this credential, using null user and password for a
		/// blank user name, and searches each name in turn with one searcher, pausing throttleTime
		/// after each. Each name gets a fresh status holding the credential, the found path and
		/// StillExists. An exception is logged with the last filter and path and rethrown; names
		/// checked before it keep their statuses.
		/// </summary>
		private void CheckAdObjectWithCredential(List<string> namesToCheck, Tuple<string, string> domainDcHint, LogSection logSection, ICredential credential, Dictionary<string, AdObjectStatusInfo> statuses, int throttleTime)
		{
			var password = string.IsNullOrWhiteSpace(credential?.Username) ? null : MyStrings.SecureStringToString(credential.Password);
			var username = string.IsNullOrWhiteSpace(credential?.Username) ? null : credential.Username;

			var filter = string.Empty;
			var path = string.Empty;
			try
			{
				using (var entry =
					this._ldapConnectionCreator.GetDirectoryEntry(logSection, domainDcHint.Item2, domainDcHint.Item1, username, password, null))
				using (var searching = new DirectorySearcher(entry))
				{
					foreach (var name in namesToCheck)
					{
						var result = CheckAdObject(name, entry, searching, out filter, out path);

						// Each pass replaces the name's status, so a later credential's result
						// overwrites an earlier one.
						statuses[name] = new AdObjectStatusInfo(username, password, result?.Path, credential?.DisplayName, true);
						statuses[name].StillExists = result != null;

						// int.Parse throws on a non-numeric value, which ends this credential's
						// pass through the rethrow below.
						if (result?.Properties != null && result.Properties.Contains("userAccountControl") &&
							result.Properties["userAccountControl"].Count > 0 &&
							(int.Parse(result.Properties["userAccountControl"][0].ToString()) & ACCOUNTDISABLE) != 0)
						{
							statuses[name].IsDisabled = true;
						}

						Logger.LogSection(logSection, LogLevel.INFO, $@"AD object {name}: exists = {statuses[name].StillExists}, disabled = {statuses[name].IsDisabled}");

						Thread.Sleep(throttleTime);
					}
				}
			}
			catch (Exception e)
			{
				Logger.DBG(e, $@"Error returning AD result during object exists in AD while trying credential: {credential?.DisplayName} (path:{path}, filter:{filter})");
				throw;
			}
		}

		/// <summary>
		/// Escapes filter characters with the backslash first, upper-cases the name, and returns
		/// the first object below the entry with that sAMAccountName. The filter and entry path
		/// come back through out parameters for error logging.
		/// </summary>
		private static SearchResult CheckAdObject(string name, DirectoryEntry entry, DirectorySearcher searcher, out string searchQuery, out string pathOfEntry)
		{
			var searchName = name.Replace(@"\", @"\5c").Replace("(", @"\28").Replace(")", @"\29").Replace("*", @"\2a")
				.ToUpper();
			searchQuery = $@"(sAMAccountName={searchName})";
			pathOfEntry = entry?.Path;
			searcher.Filter = searchQuery;
			searcher.SearchScope = System.DirectoryServices.SearchScope.Subtree;
			var result = searcher.FindOne();
			return result;
		}

		#endregion adso

		#region Domains

		/// <summary>
		/// Returns the first Active Directory credential for the domain that opens a principal
		/// context and records it as correct. A blank user name tries the context without
		/// credentials. Each failure is logged at info level; null means none worked or the list
		/// was empty.
		/// </summary>
		public PrineMex.Utilities.Credentials.ICredential GetCorrectCredentialForDomain(string netbiosDomain, LogSection logSection)
		{
			var credentials = _scanConfig.CredentialManager.GetAllCredentialsForDomain(netbiosDomain, logSection).Get(CredentialFamily.ActiveDirectory);
			foreach (var c in credentials)
			{
				try
				{
					var username = c.Username;
					var password = MyStrings.SecureStringToString(c.Password);
					if (!string.IsNullOrEmpty(username))
					{
						_ldapConnectionCreator.GetPrincipalContext(logSection, netbiosDomain, username, password);
					}
					else
					{
						_ldapConnectionCreator.GetPrincipalContext(logSection, netbiosDomain);
					}

					_scanConfig.CredentialManager.SetCorrectCredentialForDomain(netbiosDomain, CredentialFamily.ActiveDirectory, c.Id);
					return c;
				}
				catch (Exception e)
				{
					Logger.LogSection(logSection, LogLevel.INFO, $"Login failed for {c.DisplayName} for netbios domain: {netbiosDomain} ({e.Message})");
				}
			}
			return null;
		}

		/// <summary>
		/// True when ResolveDomainController yields a name. A stored controller counts without any
		/// connection being made, and a domain that fails is added to domainsTable.
		/// </summary>
		[CLSCompliant(false)]
		public bool GetDomainCanBeContacted(string netbiosDomain, Hashtable domainsTable, LogSection logSection)
		{
			var domainDns = ResolveDomainController(netbiosDomain, domainsTable, logSection);
			return !string.IsNullOrEmpty(domainDns);
		}

		/// <summary>
		/// Example: "corp.local" becomes "dc=corp,dc=local"; a blank name gives an empty string.
		/// </summary>
		public static string ConvertDnsToAdsi(string dnsName)
		{
			if (!string.IsNullOrWhiteSpace(dnsName))
			{
				return "dc=" + dnsName.Replace(".", ",dc=");
			}
			return string.Empty;
		}

		/// <summary>
		/// After StringHelpers.FixAdsiPath, drops everything up to and including the first "dc="
		/// and turns ",dc=" into dots, so "cn=pc01,dc=corp,dc=local" gives "corp.local". The "dc="
		/// search ignores case, but the ",dc=" replacement is case-sensitive. A path without "dc="
		/// comes back as FixAdsiPath returned it.
		/// </summary>
		public static string GetDnsDomainFromAdsiPath(string adsiPath)
		{
			adsiPath = StringHelpers.FixAdsiPath(adsiPath);

			var indexOfDc = adsiPath.IndexOf("dc=", StringComparison.OrdinalIgnoreCase);
			if (indexOfDc < 0)
			{
				return adsiPath;
			}

			adsiPath = adsiPath.Substring(indexOfDc + 3);
			adsiPath = adsiPath.Trim();
			return adsiPath.Replace(",dc=", ".");
		}

		/// <summary>
		/// Lists the domain's controllers as ActiveScanWindowsInfo rows. It tries each Active
		/// Directory credential against rootDSE to read the configuration naming context, and an
		/// unreachable server ends the call at once with an empty list. With a working credential
		/// it records it, opens an LDAP connection, checks the NetBIOS name and pages through
		/// nTDSDSA objects under CN=Sites. Errors come back through error rather than as
		/// exceptions.
		/// </summary>
		[CLSCompliant(false)]
		public List<ActiveScanWindowsInfo> EnumerateDomainControllers(global::PrineMex.Utilities.BaseClasses.Domain myDomain, out string error, LogSection logSection)
		{
			var result = new List<ActiveScanWindowsInfo>();
			error = string.Empty;
			var domainDns = String.Empty;
			var attributes = new[] { "ADsPath" };
			var failedCredentials = new List<ICredential>();
			Exception lastException = null;

			try
			{
				var preferredDcOrDomainDns = _scanConfig.TsysDomainControllers.GetData(myDomain.NetbiosName.Trim());
				var dns = preferredDcOrDomainDns?.DomainControllerDns ?? myDomain.DnsName.GetDnsDomainFromAdsiPath().Trim();

				var listOfCredentialsForDomain = myDomain.credentials.Get(CredentialFamily.ActiveDirectory);

				var errorCredential = false;
				// i stays in scope after the loop because it indexes the working credential below.
				// errorCredential becomes true only when the loop broke on a credential that read
				// rootDSE.
				var i = 0;
				for (; i != listOfCredentialsForDomain.Count; i++)
				{
					if (listOfCredentialsForDomain[i].Username == String.Empty)
					{
						myDomain.Username = null;
						myDomain.Password = null;
					}
					else
					{
						myDomain.Username = listOfCredentialsForDomain[i].Username;
						myDomain.Password = listOfCredentialsForDomain[i].Password;
					}
					try
					{
						using (var entry = this._ldapConnectionCreator.GetDirectoryEntry(logSection, dns, myDomain.NetbiosName, myDomain.Username, MyStrings.SecureStringToString(myDomain.Password), "rootDSE"))
						{
							// domainDns receives the configuration naming context here and becomes
							// the base of the CN=Sites search below.
							domainDns = ToStringValue(entry.Properties["configurationNamingContext"][0]);
						}

						errorCredential = true;
						break;
					}
					catch (COMException com)
					{
						if (HandleEnumDc(com, dns, ref error, listOfCredentialsForDomain[i], failedCredentials, myDomain))
						{
							return new List<ActiveScanWindowsInfo>();
						}
					}
					catch (Exception ne)
					{
						if (HandleEnumdcException(ne, ref error, dns, listOfCredentialsForDomain[i], failedCredentials))
						{
							return new List<ActiveScanWindowsInfo>();
						}
					}
				}
				if (!errorCredential)
				{
					if (failedCredentials.Count > 0)
					{
						// Only credentials that failed with a bad user name or password are listed
						// here.
						error = "Invalid credentials, scanned by " + string.Join(", ", failedCredentials);
					}
					return new List<ActiveScanWindowsInfo>();
				}

				_scanConfig.CredentialManager.SetCorrectCredentialForDomain(myDomain.NetbiosName, CredentialFamily.ActiveDirectory, listOfCredentialsForDomain[i].Id);

				var entries = new List<SearchResultEntry>();
				var authType = new AuthType?(AuthType.Anonymous);
				// The constructor reports a connection failure through lastException. The NetBIOS
				// check and the site search run only when there is none; otherwise entries stays
				// empty.
				using (var conn = new LsLdapConnection(_ldapConnectionCreator, myDomain, dns, null, listOfCredentialsForDomain[i].DisplayName, LogSection.Processing, ref lastException, ref authType, AuthType.Anonymous))
                {
	                if (lastException == null)
                    {
	                    var creds = CredentialUtils.CreateNetworkCredential(listOfCredentialsForDomain[i].Username, MyStrings.SecureStringToString(listOfCredentialsForDomain[i].Password));

	                    if (ValidateNetbiosForDomainByDns(conn.Connection, myDomain.DnsName, myDomain.NetbiosName, ref error, LogSection.Processing, creds))
	                    {
		                    // The domain check is off here; each controller is matched to the
		                    // domain later through its ServerReference in ADObtainDCInfo.
		                    entries = PerformPagedSearch(conn.Connection, "CN=Sites," + domainDns, "(objectClass=nTDSDSA)",
			                    attributes, myDomain.ADSIName, false);
	                    }
                    }
				}

				ProcessDomainControllerEntries(ref lastException, ref error, myDomain, dns, logSection, entries, result);
			}
			catch (Exception e)
			{
				if (lastException == null) lastException = e;
				DbLogging.LogToDB(ScanningErrorType.ActiveDirectoryError, myDomain.DnsName + " " + lastException.Message + "\r\n" + lastException.StackTrace, this._scanConfig.ThisServer);
				error = lastException.Message;
			}
			return result;
		}

		/// <summary>
		/// Resolves each found entry against the domain's allowed sites. When nothing was found and
		/// error is still empty, it chooses the message: "Access denied" if the last exception's
		/// text contains neither listed phrase, otherwise "No credentials for this domain", which
		/// also covers having no exception at all.
		/// </summary>
		private void ProcessDomainControllerEntries(ref Exception lastException, ref string error, global::PrineMex.Utilities.BaseClasses.Domain myDomain, string dns, LogSection logSection, List<SearchResultEntry> entries, List<ActiveScanWindowsInfo> result)
		{
			if (entries?.Count > 0)
			{
				var allowedSites = _scanConfig.GetAllowedSites(myDomain.NetbiosName);
				foreach (var entry in entries.Select(e => e.DistinguishedName))
				{
					ADObtainDCInfo(entry, allowedSites, myDomain, logSection, dns, result, ref error);
				}
			}
			else if (string.IsNullOrEmpty(error))
			{
				if (lastException?.Message != null && (!lastException.Message.ToLowerInvariant().Contains("a local error occurred") && !lastException.Message.ToLowerInvariant().Contains("credential is invalid")))
				{
					error = "Access denied";
				}
				else
				{
					error = "No credentials for this domain";
				}
			}
		}

		/// <summary>
		/// Classifies a COM failure from a rootDSE bind. An unreachable server is logged to the
		/// database and copied into error, and only this case returns true, which aborts the
		/// enumeration. A bad user name or password adds the credential once to failedCredentials.
		/// Anything else is logged at info level.
		/// </summary>
		private bool HandleEnumDc(COMException com, string preferredDcOrDomainDns, ref string error, ICredential credential, List<ICredential> failedCredentials, global::PrineMex.Utilities.BaseClasses.Domain myDomain)
		{
			if (com.Message.CaseInsensitiveContains("is not operational") || com.Message.CaseInsensitiveContains("server is unavailable"))
			{
				DbLogging.LogToDB(ScanningErrorType.ActiveDirectoryError, preferredDcOrDomainDns + " " + com.Message, this._scanConfig.ThisServer);
				error = com.Message;
				return true;
			}
			if (com.Message.ToLowerInvariant().Contains("unknown user name or bad password") ||
				com.Message.ToLowerInvariant().Contains("the user name or password is incorrect"))
			{
				if (!failedCredentials.Contains(credential)) failedCredentials.Add(credential);
			}
			else
			{
				Logger.Info(com, $"Exception during enumerate domain controllers (Error code: {com.ErrorCode}, HResult: {com.HResult}, preferredDcOrDomainDns: {preferredDcOrDomainDns}, domainDns: {myDomain?.DnsName}, netBios: {myDomain?.NetbiosName})");
			}
			return false;
		}

		/// <summary>
		/// Applies the same rules as HandleEnumDc to non-COM exceptions, with a shorter log
		/// message.
		/// </summary>
		private bool HandleEnumdcException(Exception ne, ref string error, string dns, ICredential credential, List<ICredential> failedCredentials)
		{
			if (ne.Message.CaseInsensitiveContains("is not operational") || ne.Message.CaseInsensitiveContains("server is unavailable"))
			{
				DbLogging.LogToDB(ScanningErrorType.ActiveDirectoryError, dns + " " + ne.Message, this._scanConfig.ThisServer);
				error = ne.Message;
				return true;
			}


			if (ne.Message.ToLowerInvariant().Contains("unknown user name or bad password") || ne.Message.ToLowerInvariant().Contains("the user name or password is incorrect"))
			{
				if (!failedCredentials.Contains(credential)) failedCredentials.Add(credential);
			}
			else
			{
				Logger.Info(ne, "Exception during enumerate domain controllers");
			}
			return false;
		}

		/// <summary>
		/// Turns one nTDSDSA DN into a controller row. Three Parent steps go from the DSA object to
		/// the site, so "CN=NTDS Settings,CN=DC01,CN=Servers,CN=Site1,CN=Sites,..." has site
		/// "Site1". Sites outside a non-empty allowed list are skipped. The server's
		/// ServerReference must point into this domain, and the computer object it references
		/// supplies the CN, the DNS host name and the OU.
		/// </summary>
		private void ADObtainDCInfo(string entry, List<string> allowedSites, global::PrineMex.Utilities.BaseClasses.Domain myDomain, LogSection logSection,
			string preferredDcOrDomainDns, List<ActiveScanWindowsInfo> result, ref string outputError)
		{
			try
			{
				using (var dirEntry = this._ldapConnectionCreator.GetDirectoryEntry(logSection, preferredDcOrDomainDns, myDomain.NetbiosName, myDomain.Username, MyStrings.SecureStringToString(myDomain.Password), entry))
				{
					// Substring(3) strips the "CN=" prefix from the site object's name.
					var siteName = dirEntry.Parent.Parent.Parent.Name.Substring(3);
					Logger.LogSection(LogSection.Processing, LogLevel.DEBUG, $"Found DC {entry} in site {siteName}");
					if (allowedSites.Count > 0 && !allowedSites.Contains(siteName, StringComparer.OrdinalIgnoreCase))
					{
						Logger.LogSection(LogSection.Processing, LogLevel.DEBUG, $"Skipping {entry}, site filtered");
						return;
					}

					using (var server = this._ldapConnectionCreator.GetDirectoryEntry(logSection, dirEntry.Parent.Path, myDomain.NetbiosName, myDomain.Username, MyStrings.SecureStringToString(myDomain.Password)))
					{
						try
						{
							if (server.Properties["ServerReference"].Count == 0)
							{
								Logger.LogSection(LogSection.Processing, LogLevel.DEBUG, $"{entry} No ServerReference value");
								return;
							}
							// Slashes in the referenced DN are escaped because the DN becomes part
							// of an ADSI path below.
							var serverReference = server.Properties["ServerReference"][0].ToString().Replace(@"/", @"\/");
							var indexOfDC = serverReference.IndexOf("dc=", StringComparison.OrdinalIgnoreCase);
							// The reference must end exactly in this domain's ADSI name, so
							// controllers of other domains that share the sites are skipped.
							if (indexOfDC < 0 || !string.Equals(serverReference.Substring(indexOfDC), myDomain.ADSIName, StringComparison.InvariantCultureIgnoreCase))
							{
								Logger.LogSection(LogSection.Processing, LogLevel.DEBUG, $"{entry} ServerReference {serverReference} not in domain {myDomain.ADSIName}");
								return;
							}

							var fqdnName = string.Empty;
							using (var serverInfo = this._ldapConnectionCreator.GetDirectoryEntry(logSection, preferredDcOrDomainDns, myDomain.NetbiosName, myDomain.Username, MyStrings.SecureStringToString(myDomain.Password), serverReference))
							{
								var domainControllerOu = string.Empty;
								// The OU is everything after the first comma of the path, so
								// ".../CN=DC01,OU=Domain Controllers,DC=corp,DC=local" gives
								// "OU=Domain Controllers,DC=corp,DC=local".
								var indexOfComma = serverInfo.Path.IndexOf(',');
								if (indexOfComma != -1)
								{
									domainControllerOu = serverInfo.Path.Substring(indexOfComma + 1);
								}
								// An empty Dnshostname leaves FQDN empty. A missing one throws and
								// is logged by the catch below under the no-ServerReference
								// message.
								if (serverInfo.Properties["Dnshostname"][0].ToString() != string.Empty)
								{
									fqdnName = serverInfo.Properties["Dnshostname"][0].ToString();
								}
								var asw = new ActiveScanWindowsInfo
								{
									Netbiosname = serverInfo.Properties["CN"][0].ToString(),
									Domain = myDomain.NetbiosName,
									FQDN = fqdnName,
									OU = domainControllerOu
								};
								result.Add(asw);
							}
						}
						catch (Exception e)
						{
							Logger.LogSection(LogSection.Processing, LogLevel.DEBUG, e, $"{entry} No ServerReference value");
						}
					}
				}
			}
			catch (Exception e)
			{
				ADHandleObtainDcException(entry, myDomain, e, ref outputError);
			}
		}

		/// <summary>
		/// A "server is not operational" failure is logged to the database and stored in
		/// outputError as "&lt;entry&gt; &lt;message&gt;", so a later failing entry overwrites an
		/// earlier one. Other failures are only logged at info level.
		/// </summary>
		private void ADHandleObtainDcException(string entry, global::PrineMex.Utilities.BaseClasses.Domain myDomain, Exception e, ref string outputError)
		{
			if (e.Message.Contains("server is not operational", StringComparison.OrdinalIgnoreCase))
			{
				try
				{
					DbLogging.LogToDB(ScanningErrorType.ActiveDirectoryError, myDomain.DnsName + " " + entry.Trim() + " " + e.Message, this._scanConfig.ThisServer);
					outputError = entry.Trim() + " " + e.Message;
				}
				catch (Exception ne)
				{
					Logger.DBG(ne, "Enum domain controller log to db for domain: " + myDomain);
				}
			}
			else
			{
				Logger.Info(e, "Enum domain controller domain: " + myDomain);
			}
		}

		/// <summary>
		/// Returns the computer's DNS host name from Active Directory, or an empty string for
		/// workgroup assets and on any failure. Each credential in turn resolves a host through
		/// ResolveDomainPrincipal and searches for sAMAccountName "NAME$". A search that completes
		/// counts as success and records the credential even if it found nothing; only a thrown
		/// search or an unresolved host moves to the next credential.
		/// </summary>
		[CLSCompliant(false)]
		public string GetComputerFqdn(IScanningAsset myScanningAsset, LogSection logSection)
		{
			if (string.Equals(myScanningAsset.Domain, "workgroup", StringComparison.InvariantCultureIgnoreCase)) return string.Empty;

			try
			{
				var error = 0;
				var credentials = _scanConfig.CredentialManager.GetAllCredentialsForDomain(myScanningAsset.Domain, logSection).Get(CredentialFamily.ActiveDirectory);

				var username = string.Empty;
				var password = string.Empty;
				var result = null as SearchResult;
				while (error != credentials.Count)
				{
					if (string.IsNullOrWhiteSpace(credentials[error].Username))
					{
						username = null;
						password = null;
					}
					else
					{
						username = credentials[error].Username;
						password = MyStrings.SecureStringToString(credentials[error].Password);
					}
					var preferredDcOrDomainDns = ResolveDomainPrincipal(myScanningAsset.Domain, username, password, logSection).ConnectionDns;
					if (string.IsNullOrEmpty(preferredDcOrDomainDns))
					{
						error += 1;
						continue;
					}
					using (var adsiEntry = _ldapConnectionCreator.GetDirectoryEntry(logSection, preferredDcOrDomainDns, myScanningAsset.Domain, username, password, null))
					using (var searcher = new DirectorySearcher(adsiEntry))
					{
						// The name is upper-cased, then escaped, with NUL included; the "$" is
						// appended after escaping.
						var searchname = myScanningAsset.AssetName.ToUpper().Replace(@"\", @"\5c").Replace("(", @"\28").Replace(")", @"\29").Replace("*", @"\2a").Replace("\0", @"\00");
						searcher.Filter = @"(sAMAccountName=" + searchname + @"$)";
						searcher.SearchScope = System.DirectoryServices.SearchScope.Subtree;
						try
						{
							result = searcher.FindOne();
							_scanConfig.CredentialManager.SetCorrectCredentialForDomain(myScanningAsset.Domain, CredentialFamily.ActiveDirectory, credentials[error].Id);
							break;
						}
						catch { /**/ }
						error += 1;
					}
				}

				var ldapName = string.Empty;
				try
				{
					if (result != null)
						ldapName = result.Path;
				}
				catch (Exception e)
				{
					Logger.DBG(e, "Error getting LDAP name during get computer fqdn");
				}

				if (ldapName == string.Empty) return string.Empty;

				using (var entry = _ldapConnectionCreator.GetDirectoryEntry(logSection, ldapName, myScanningAsset.Domain, username, password, null))
				{
					return (String)entry.Properties["DNSHostname"].Value;
				}
			}
			catch { return string.Empty; }
		}

		/// <summary>
		/// Works out this machine's NetBIOS and DNS domain, whether it is in a domain and, for
		/// non-domain machines, the current user, and stores them on the scan configuration. Each
		/// NetBIOS source is tried only while the name is still empty: the directory via the
		/// computer's domain, then Winapi, then the Winlogon registry value, then WMI. The DNS name
		/// falls back to the IP global properties.
		/// </summary>
		[CLSCompliant(false)]
		public void GetCurrentDomainInformation(LogSection logSection)
		{
			string currentNetBiosDomain;
			string currentDnsDomain = String.Empty;

			try
			{
				currentDnsDomain = System.DirectoryServices.ActiveDirectory.Domain.GetComputerDomain().ToString();
				currentNetBiosDomain = GetNetbiosNameFromDns(currentDnsDomain, currentDnsDomain, logSection, null, null);
			}
			catch
			{
				currentNetBiosDomain = string.Empty;
			}

			if (currentNetBiosDomain == string.Empty)
			{
				currentNetBiosDomain = Winapi.GetCurrentNetBiosDomainAPI();
			}

			if (currentNetBiosDomain == string.Empty)
			{
				currentNetBiosDomain = GetCurrentNetbiosDomainRegistry(currentNetBiosDomain);
			}

			if (currentNetBiosDomain == string.Empty)
			{
				currentNetBiosDomain = GetWmiMachineDomain();
			}

			if (currentDnsDomain == string.Empty)
			{
				try
				{
					currentDnsDomain = IPGlobalProperties.GetIPGlobalProperties().DomainName;
				}
				catch
				{ /**/ }
			}

			var isInDomain = Winapi.IsInDomain();
			// The current user is looked up only when the machine is not in a domain; domain
			// machines store an empty string.
			string currentUser = isInDomain ? string.Empty : GetCurrentUserViaWmi();

			_scanConfig.CurrentDomain = currentNetBiosDomain.ToLower();
			_scanConfig.CurrentDnsDomain = currentDnsDomain;
			_scanConfig.IsDomain = isInDomain;
			_scanConfig.CurrentUser = currentUser;
		}

		/// <summary>
		/// Reads DefaultDomainName from the Winlogon key under HKLM. A missing key or value, or any
		/// error, gives an empty string, and the incoming value is always overwritten.
		/// </summary>
		private static string GetCurrentNetbiosDomainRegistry(string currentNetBiosDomain)
        {
            try
            {
                var key = Registry.LocalMachine;
                var regKey = key.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Winlogon");
                try
                {
                    currentNetBiosDomain = regKey?.GetValue("DefaultDomainName")?.ToString() ?? string.Empty;
                }
                catch
                {
                    currentNetBiosDomain = string.Empty;
                }

                regKey?.Close();
                key.Close();
            }
            catch (Exception e)
            {
                Logger.Info(e, "Error during get current domain information");
                currentNetBiosDomain = string.Empty;
            }
            return currentNetBiosDomain;
        }

        /// <summary>
        /// Reads the domain property of this machine's Win32_ComputerSystem instance. Errors are
        /// logged and give an empty string.
        /// </summary>
        private static string GetWmiMachineDomain()
        {
            ManagementObject computer = null;
            try
            {
                computer = new ManagementObject($"Win32_ComputerSystem.Name='{Environment.MachineName}'");
                computer.Get();
                return computer["domain"]?.ToString() ?? String.Empty;
            }
            catch (Exception e)
            {
                Logger.Info(e, $"Error during get current domain information by using ManagementObject for machinename={Environment.MachineName}");
                return String.Empty;
            }
            finally
            {
                computer?.Dispose();
            }
        }

        /// <summary>
        /// Finds an interactive user in three WMI steps, each tried only while the name is blank:
        /// Win32_ComputerSystem.UserName, then the owner of explorer.exe processes, then the
        /// accounts of logon sessions of type 2 or 11. The first step gives up when the value is
        /// null or contains a particular marker text. The result is rewritten as a local name, so
        /// "PC01\ann" and "ann" both become ".\ann".
        /// </summary>
        private static string GetCurrentUserViaWmi()
        {
            var user = string.Empty;
            try
            {
                using (var moDisposer = new ManagementObjectDisposer())
                {
                    // Only the first row is examined, since both branches break.
                    foreach (ManagementObject mo in moDisposer.Get("Select UserName from Win32_ComputerSystem", null, null))
                    {
                        if (mo["Username"] == null || mo["Username"].ToString().ToLowerInvariant().Contains("__vmware_user__"))
                        {
                            break;
                        }
                        user = mo["UserName"].ToString();
                        break;
                    }
                }
            }
            catch
            {
                user = string.Empty;
            }

            if (string.IsNullOrWhiteSpace(user))
            {
                try
                {
                    const string queryString = "Select handle from win32_process where name ='explorer.exe'";
                    using (var moDisposer1 = new ManagementObjectDisposer())
                    {
                        user = GetOwner(queryString, moDisposer1, user);
                    }
                }
                catch
                {
                    user = string.Empty;
                }
            }

            if (string.IsNullOrWhiteSpace(user))
            {
                try
                {
                    using (var moDisposer1 = new ManagementObjectDisposer())
                    {
                        // When several sessions match, the last account read wins, because each
                        // call overwrites user.
                        foreach (ManagementObject wmiObj in moDisposer1.Get(
                            "Select LogonID from Win32_LogonSession Where LogonType = 2 or LogonType = 11"))
                        {
                            using (var moDisposer2 = new ManagementObjectDisposer())
                            {
                                // Already have an enumerator on the parent object.
                                var enumerationOptions = new EnumerationOptions 
                                { 
                                    Rewindable = false, 
                                    ReturnImmediately = true
                                };
                                user = GetUsernameFromLogonSession(moDisposer2, user, enumerationOptions, wmiObj["LogonId"]?.ToString());
                            }
                        }
                    }
                }
                catch
                {
                    user = string.Empty;
                }
            }

            try
            {
                if (string.IsNullOrWhiteSpace(user))
                {
                    return string.Empty;
                }

                if (user.Contains('\\'))
                {
                    return string.Concat("." ,user.AsSpan(user.IndexOf("\\", StringComparison.Ordinal)));
                }

                return ".\\" + user;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the caption of the last account linked to the logon session through
        /// Win32_LoggedOnUser, or the incoming user if there is none.
        /// </summary>
        private static string GetUsernameFromLogonSession(ManagementObjectDisposer moDisposer, string user, EnumerationOptions enumerationOptions, string logonId)
        {
            foreach (ManagementObject account in moDisposer.Get("Associators of {Win32_LogonSession.LogonId=" + logonId + "} Where AssocClass=Win32_LoggedOnUser Role=Dependent", null, enumerationOptions))
            {
                user = account["caption"].ToString();
            }

            return user;
        }

        /// <summary>
        /// Calls GetOwner on each matching process; the first element of the output array receives
        /// the owner's user name, and the last process wins. A process with no owner name sets an
        /// empty string.
        /// </summary>
        private static string GetOwner(string queryString, ManagementObjectDisposer moDisposer, string user)
        {
            foreach (ManagementObject instance in moDisposer.Get(queryString))
            {
                string[] par = new string[2];
                instance.InvokeMethod("GetOwner", par);
                user = par[0] ?? string.Empty;
            }

            return user;
        }

        /// <summary>
        /// Appends the machine's DNS domain to the host name unless the host name already contains
        /// it, so "pc01" with "corp.local" gives "pc01.corp.local". An empty domain name is
        /// contained in every string, so the bare host name comes back.
        /// </summary>
        public static string GetFqdn()
		{
			var hosName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
			var hostname = Dns.GetHostName();
			if (!hostname.Contains(hosName))
			{
				return hostname + @"." + hosName;
			}
			return hostname;
		}
		#endregion

        /// <summary>
        /// Caches whether a domain is the active directory Domain Controller of the computer.
        /// </summary>
        private struct CachedDomainState
        {
	        /// <summary>
	        /// Holds the check result and the local time it was taken, read through the methods
	        /// below. IsDomainControllerPhysicalAdBackup treats the pair as stale after 60 minutes.
	        /// </summary>
	        private bool _isDomainController;
            private DateTime _checkedAt;

            public readonly bool IsDomainController()
            {
                return _isDomainController;
            }

            public void SetIsDomainController(bool isDomainController)
            {
                _isDomainController = isDomainController;
            }

            public readonly DateTime GetCheckedAt()
            {
                return _checkedAt;
            }

            public void SetCheckedAt(DateTime checkedAt)
            {
                _checkedAt = checkedAt;
            }
        }
	}
}
