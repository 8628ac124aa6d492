/*
 * Declares reads of domain-level data: the domain object under a path, and the RootDSE of the
 * server behind a connection. The RootDSE read needs no path, since RootDSE sits above the naming
 * contexts.
 */
using System.DirectoryServices.Protocols;
using Miletra.ActiveDirectoryScanning.Models;

namespace Miletra.ActiveDirectoryScanning.Interfaces;

public interface IActiveDirectoryDomainScanning
{
    ActiveDirectoryDomain ScanActiveDirectoryBase(string adsiPath, string domainDns, LdapConnection ldapConnection);
    
    ActiveDirectoryRootDse ScanActiveDirectoryRootDse(LdapConnection ldapConnection);
}
