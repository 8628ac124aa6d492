using System.DirectoryServices.Protocols;
using Miletra.ActiveDirectoryScanning.Interfaces;
using Microsoft.Extensions.Logging;

namespace Miletra.ActiveDirectoryScanning;

public class ActiveDirectoryCommunication : IActiveDirectoryCommunication
{
    private readonly ILogger<ActiveDirectoryCommunication> _logger;

    public ActiveDirectoryCommunication(ILogger<ActiveDirectoryCommunication> logger)
    {
        _logger = logger;
    }

    /// <inheritdoc />
    public List<SearchResultEntry> SendSearchRequest(LdapConnection connection, string adsiPath, string? filter = null,
        SearchScope searchScope = SearchScope.Subtree, int pageSize = 500, params string[] attributes)
    {
        List<SearchResultEntry> results = [];

        try
        {
            _logger.LogDebug("Sending search request.");

            // Create a new search request
            var request = new SearchRequest(adsiPath, filter, searchScope, attributes);

            var searchOptionsControl = new SearchOptionsControl();

            // Critical control: a server that does not support it fails the request instead of
            // silently leaving out the owner, group and DACL parts.
            var securityDescriptorFlagControl = new SecurityDescriptorFlagControl
            {
                IsCritical = true,
                SecurityMasks = SecurityMasks.Dacl | SecurityMasks.Group | SecurityMasks.Owner
            };

            request.Controls.Add(searchOptionsControl);
            request.Controls.Add(securityDescriptorFlagControl);

            // Create a control for the paged result
            var pageRequestControl = new PageResultRequestControl(pageSize);
            request.Controls.Add(pageRequestControl);

            // Send the request 
            // Iterate over the (paged) response to parse the entries
            do
            {
                // A response that is not a SearchResponse stops paging and keeps the entries
                // collected so far.
                if (connection.SendRequest(request) is not SearchResponse response) break;

                var cookie = response.Controls.OfType<PageResultResponseControl>().ToList();
                // Without a paging control the cookie keeps its previous value. On the first page
                // it stays empty, which ends the loop.
                if (cookie.Any())
                {
                    // Get the cookie from the response to use in the next request
                    pageRequestControl.Cookie = cookie.First().Cookie;
                }

                // If the search was successful, add the results to the list (which will be returned by the function)
                results.AddRange(response.Entries.Cast<SearchResultEntry>().ToList());
                
            } while (pageRequestControl.Cookie.Length != 0); // Cookie is filled when there are more results to be fetched
        }
        catch (Exception ex)
        {
            // Failures are logged and swallowed, so the caller gets the entries gathered before
            // the error, or an empty list, never an exception.
            _logger.LogWarning(ex, "Something went wrong while sending LDAP request. AdsiPath={adsiPath}, Filter:{filter}",
                adsiPath, filter);
        }

        return results;
    }
}
