/*
 * Declares the single search entry point. With the defaults, a caller passes only a connection and
 * a path and gets a subtree search with a null filter, a page size of 500 and the attributes named
 * in the params list, returned as one list.
 */
using System.DirectoryServices.Protocols;

namespace Miletra.ActiveDirectoryScanning.Interfaces;

public interface IActiveDirectoryCommunication
{
    List<SearchResultEntry> SendSearchRequest(LdapConnection connection, string adsiPath, string filter = null, SearchScope searchScope = SearchScope.Subtree, int pageSize = 500, params string[] attributes); 
}
