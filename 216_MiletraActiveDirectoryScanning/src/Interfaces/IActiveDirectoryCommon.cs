/*
 * Declares shared helpers that pull values out of LDAP search entries and open a connection. GetCn
 * and GetOu work from a distinguished-name string alone, while the GUID, SID and date readers take
 * the whole SearchResultEntry. The nullable return types allow a missing GUID or date to come back
 * as null.
 */
using System.DirectoryServices.Protocols;
using Miletra.ActiveDirectoryScanning.Enums;
using Miletra.Discovery.Model.Scan;

namespace Miletra.ActiveDirectoryScanning.Interfaces;

public interface IActiveDirectoryCommon
{
    string GetCn(string distinguishedName);
    
    Guid? GetObjectGuid(SearchResultEntry searchResultEntry);
    
    string GetObjectSsid(SearchResultEntry searchResultEntry);
    
    string GetOu(string distinguishedName);

    DateTime? GetGeneralizedDateTimeAttribute(SearchResultEntry searchResultEntry, ActiveDirectoryObjectAttribute attribute);
    
    /// <summary>
    /// port is nullable, so callers may pass no port and leave the choice of port to the
    /// implementation.
    /// </summary>
    LdapConnection GetActiveDirectoryConnection(LdapType ldapType, int? port, System.Net.NetworkCredential credential, string domainDns);
}
