// Missing product code: consumers of the discovery results: the devices API scans reported (ApiScanResults) and the users
// and groups Active Directory scans reported, each by source, searched by name/address and paged.
using Microsoft.EntityFrameworkCore;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.DiscoveryResults;
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Model;
using Miletra.Discovery.Model.DiscoveryResults;

namespace Miletra.Discovery.Hub.Application.DiscoveryResults;

internal static class Paging
{
    public static IQueryable<T> Page<T>(this IQueryable<T> query, PagingInfo paging)
        => paging is { PageSize: > 0 } ? query.Skip((Math.Max(paging.Page, 1) - 1) * paging.PageSize).Take(paging.PageSize) : query;
}

public class GetAllDiscoveryResultsConsumer(HubContext dbContext) : Consumer<GetAllDiscoveryResultsQuery, List<DiscoveryResult>>
{
    protected override async Task<Result<List<DiscoveryResult>>> Consume(GetAllDiscoveryResultsQuery message, CancellationToken cancellationToken)
    {
        var query = dbContext.ApiScanResults.AsNoTracking().Where(r => r.Source == message.DiscoveryResultsSource);
        if (!string.IsNullOrWhiteSpace(message.SearchPattern))
            query = query.Where(r => r.Name.Contains(message.SearchPattern) || r.IpAddress.Contains(message.SearchPattern));
        return Result.Ok(await query.OrderBy(r => r.Name).Page(message.PagingInfo)
            .Select(r => new DiscoveryResult { Id = r.Id, Source = r.Source, Name = r.Name, IpAddress = r.IpAddress, MacAddress = r.MacAddress, ScannedAt = r.ScannedAt })
            .ToListAsync(cancellationToken));
    }
}

public class GetDiscoveryResultsCountConsumer(HubContext dbContext) : Consumer<GetDiscoveryResultsCountQuery, (int, int)>
{
    /// <summary>(results, sources they came from).</summary>
    protected override async Task<Result<(int, int)>> Consume(GetDiscoveryResultsCountQuery message, CancellationToken cancellationToken)
        => Result.Ok((await dbContext.ApiScanResults.CountAsync(cancellationToken),
            await dbContext.ApiScanResults.Select(r => r.Source).Distinct().CountAsync(cancellationToken)));
}

public class GetAllDiscoveryADResultsConsumer(HubContext dbContext) : Consumer<GetAllDiscoveryADResultsQuery, List<DisoveryResultUserAndGroup>>
{
    protected override async Task<Result<List<DisoveryResultUserAndGroup>>> Consume(GetAllDiscoveryADResultsQuery message, CancellationToken cancellationToken)
    {
        var users = dbContext.ActiveDirectoryUsers.Where(u => u.Source == message.DiscoveryResultsSource)
            .Select(u => new DisoveryResultUserAndGroup { Id = u.Id, Source = u.Source, Name = u.Name, Domain = u.Domain, IsGroup = false });
        var groups = dbContext.ActiveDirectoryGroups.Where(g => g.Source == message.DiscoveryResultsSource)
            .Select(g => new DisoveryResultUserAndGroup { Id = g.Id, Source = g.Source, Name = g.Name, Domain = g.Domain, IsGroup = true });
        var query = users.Concat(groups);
        if (!string.IsNullOrWhiteSpace(message.SearchPattern))
            query = query.Where(r => r.Name.Contains(message.SearchPattern));
        return Result.Ok(await query.OrderBy(r => r.Name).Page(message.PagingInfo).ToListAsync(cancellationToken));
    }
}

public class GetDiscoveryADResultsCountConsumer(HubContext dbContext) : Consumer<GetDiscoveryADResultsCountQuery, int>
{
    protected override async Task<Result<int>> Consume(GetDiscoveryADResultsCountQuery message, CancellationToken cancellationToken)
        => Result.Ok(await dbContext.ActiveDirectoryUsers.CountAsync(cancellationToken) + await dbContext.ActiveDirectoryGroups.CountAsync(cancellationToken));
}
