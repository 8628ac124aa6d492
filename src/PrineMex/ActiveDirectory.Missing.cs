// Members of 128's ActiveDirectory that its other files call but 128 lacks.
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices.Protocols;
using System.Net;
using PrineMex.AD;
using PrineMex.BL.ActiveDirectory;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Strings;

namespace PrineMex
{
	public partial class ActiveDirectory
	{
		/// <summary>The NetBIOS lookup again on a connection of its own, bound with the given credential.</summary>
		private static string GetAndCacheNetbiosWithCredential(LdapConnection connection, string domainDns, NetworkCredential credential, LogSection logSection)
		{
			var server = connection?.Directory is LdapDirectoryIdentifier identifier && identifier.Servers.Length > 0 ? identifier.Servers[0] : domainDns;
			Exception error = null;
			AuthType? authType = AuthType.Anonymous;
			using var withCredential = new LsLdapConnection(null, null, server, credential, credential.UserName, logSection, ref error, ref authType, AuthType.Anonymous);
			return withCredential.Connection == null ? string.Empty : GetAndCacheNetbios(withCredential.Connection, domainDns, logSection);
		}

		/// <summary>
		/// The user schedule's scan of an ADSI path: the users (with the domain's controllers, password ages and, when kept, last logons)
		/// and groups under it are written with their relations. error is always assigned; an exception ends up as its message.
		/// </summary>
		public void EnqueueScheduleUserAdsiPath(string adsiPath, string domainNetbiosName, IDbConnection sqlConnection, out string error)
		{
			error = string.Empty;
			var domain = new global::PrineMex.AD.Domain();
			try
			{
				var serverSettings = _scanConfig.TsysAsServersCache.ThisServer;
				var dnsDomain = GetDnsDomainFromAdsiPath(adsiPath).Trim();
				var domainController = _scanConfig.TsysDomainControllers.GetData(domainNetbiosName.Trim());
				var preferredDcOrDomainDns = ChooseDomainController(domainController != null, domainController, dnsDomain);
				domain.DnsName = preferredDcOrDomainDns;
				domain.NetbiosName = domainNetbiosName.Trim();
				domain.ADSIName = ConvertDnsToAdsi(dnsDomain).ToLower();

				var credentials = _scanConfig.CredentialManager.GetAllCredentialsForDomain(domain.NetbiosName, LogSection.AD).Get(CredentialFamily.ActiveDirectory);
				var credentialsChecked = new List<ICredential>();
				var networkCredential = new NetworkCredential();
				var credentialDisplayName = string.Empty;
				var users = new List<SearchResultEntry>();
				var groups = new List<SearchResultEntry>();

				using (var ldapConnection = new LsLdapConnection(_ldapConnectionCreator, domain, domain.NetbiosName, preferredDcOrDomainDns, credentials, credentialsChecked, _scanConfig, LogSection.AD, ScanningErrorType.None,
					       ref error, ref networkCredential, ref credentialDisplayName, false))
				{
					if (ValidateNetbiosForDomainByDns(ldapConnection.Connection, dnsDomain, domain.NetbiosName, ref error, LogSection.AD, networkCredential))
					{
						users = PerformPagedSearch(ldapConnection.Connection, adsiPath, "(&(objectCategory=person)(objectClass=user))", ["cn", "distinguishedName", "lastLogon"], domain.ADSIName, true);
						groups = PerformPagedSearch(ldapConnection.Connection, adsiPath, "(objectCategory=group)", ["cn", "distinguishedName"], domain.ADSIName, true);
					}
				}

				if (users.Count == 0 && groups.Count == 0)
				{
					AdMethods.LdapScanConclusion(domain, credentialsChecked, ScanningErrorType.LDAPFailureCredentials, _scanConfig, ref error);
					return;
				}

				// the credential that bound reads the objects; none (the service's own account) when only that bound
				var bound = credentialDisplayName != string.Empty ? networkCredential : null;
				var username = bound == null ? null : (string.IsNullOrEmpty(bound.Domain) ? bound.UserName : bound.Domain + @"\" + bound.UserName);
				domain.Username = bound?.UserName;
				domain.Password = MyStrings.StringToSecureString(bound?.Password ?? string.Empty);
				var localAdsiPath = domain.ADSIName;

				var extraParameters = GetExtraParametersIfCredentialAvailable(localAdsiPath, bound ?? new NetworkCredential(), new Dictionary<string, object>(), preferredDcOrDomainDns, domain, credentialDisplayName, AuthType.Anonymous);
				AddLastLogonsForSearchResults(localAdsiPath, serverSettings, extraParameters, preferredDcOrDomainDns, users, new Dictionary<string, List<long>>(), domain, domainController?.DomainControllerDns);

				var model = new AdsiSearchAndResultModel
				{
					SqlConnection = sqlConnection, LsDomain = domain, ServerSettings = serverSettings, OuContents = new List<ADObject>(), Exceptions = new List<Tuple<string, Exception>>(),
					AdsiPath = adsiPath, DomainNetBiosName = domain.NetbiosName, PreferredDcOrDomainDnsName = preferredDcOrDomainDns, ExtraParameters = extraParameters, AdsiEntriesFound = users
				};
				var writeToDbForeignKeysFailed = false;
				HandleFoundAdsiUsers(model, adsiPath, ref writeToDbForeignKeysFailed);
				LogGroupedScanExceptions("user", [.. model.Exceptions], adsiPath, domain.NetbiosName);
				model.Exceptions.Clear();
				model.AdsiEntriesFound = groups;
				HandleFoundAdsiGroups(model, adsiPath);
				LogGroupedScanExceptions("group", [.. model.Exceptions], adsiPath, domain.NetbiosName);

				ADObject.WriteRelationsToDb(model.OuContents, _ldapConnectionCreator, username, bound?.Password, serverSettings, sqlConnection, LogSection.AD, _scanConfig);
				Logger.LogSection(LogSection.AD, LogLevel.INFO, $"User schedule {adsiPath}: {users.Count} users, {groups.Count} groups found, {model.OuContents.Count} saved");
				if (model.OuContents.Count == 0)
				{
					error = $"{users.Count + groups.Count} objects found, none could be read";
				}
			}
			catch (Exception e)
			{
				Logger.LogSection(LogSection.AD, LogLevel.ERROR, e, "Error during user schedule adsi path " + adsiPath);
				error = e.Message;
			}
		}
	}
}
