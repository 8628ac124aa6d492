/*
 * Declares scanning of users and groups under a path, plus a lookup of the object that a search
 * entry's managedby value points to. GetManagedBy takes the domain and a live connection as well
 * as the entry.
 */
using System.DirectoryServices.Protocols;
using Miletra.ActiveDirectoryScanning.Models;

namespace Miletra.ActiveDirectoryScanning.Interfaces;

public interface IActiveDirectoryUserScanning
{
    ActiveDirectoryScanResult ScanUsersAndGroups(string adsiPath, string domainDns, LdapConnection ldapConnection);

    ActiveDirectoryObject GetManagedBy(SearchResultEntry searchResultEntry, ActiveDirectoryDomain adDomain, LdapConnection ldapConnection);
}
