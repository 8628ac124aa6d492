/*
 * Declares computer scanning: a full device scan under a path, a single-computer lookup by filter,
 * and a scan of computers that logged on since a given time. Each method takes an open
 * LdapConnection. populateAdminPassword defaults to false for the full scan but must be passed for
 * the single lookup.
 */
using System.DirectoryServices.Protocols;
using System.Net;
using Miletra.ActiveDirectoryScanning.Models;
using Miletra.Discovery.Model.Scan;

namespace Miletra.ActiveDirectoryScanning.Interfaces;

public interface IActiveDirectoryComputerScanning
{
    ActiveDirectoryScanResult ScanActiveDirectoryDevices(string adsiPath, string domainDns, LdapConnection ldapConnection, bool populateAdminPassword = false);

    ActiveDirectoryComputer SearchActiveDirectoryComputer(string adsiPath, string filter, LdapConnection ldapConnection, bool populateAdminPassword);
    
    /// <summary>
    /// Unlike the other two methods, this one also takes LdapType, port and a NetworkCredential
    /// alongside the connection; adsiFilters and siteFilters default to null.
    /// </summary>
    ActiveDirectoryScanResult ScanLastLoggedOnComputersInDomain(string baseAdsiPath, string domainDns, DateTime scanFrom, LdapType ldapType, int? port, LdapConnection ldapConnection, NetworkCredential networkCredential, List<string> adsiFilters = null, List<string> siteFilters = null);
}
