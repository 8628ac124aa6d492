using System.Collections;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Miletra.EF.Toolkit;

/// <summary>
/// Include calls change this instance and return it, so every reference to it sees later includes.
/// Enumeration runs the wrapped query with all includes applied.
/// </summary>
public class QueryableIncluding<T> : IQueryable<T> where T : class
{
    private DbContext dbContext;

    // cache key includes context type so different DbContexts that share the
    // same CLR entity type (and therefore possibly the same IEntityType instance
    // per DbContext) get distinct cache slots.
    private sealed record NavigationInfo(IReadOnlyList<string> NavigationNames, int CollectionCount);

    /// <summary>
    /// Static and never evicted, so it is shared by every instance. A null entry records that the
    /// entity type is missing from that context's model.
    /// </summary>
    private static readonly ConcurrentDictionary<(Type ContextType, Type EntityType), NavigationInfo?> _navigationCache = new();

    private IQueryable<T> query;
    public QueryableIncluding(IQueryable<T> query, DbContext dbContext)
    {
        this.dbContext = dbContext;
        this.query = query;
    }

    public QueryableIncluding<T> Include(Expression<Func<T, object>> includeExpression)
    {
        query = EntityFrameworkQueryableExtensions.Include(query, includeExpression);
        return this;
    }

    public QueryableIncluding<T> Include(string includePath)
    {
        query = EntityFrameworkQueryableExtensions.Include(query, includePath);
        return this;
    }

    /// <summary>
    /// Automatically include all navigation properties for the entity type
    /// Note: This includes all related entities, which may result in loading more data than needed
    /// </summary>
    public QueryableIncluding<T> IncludeAllRelated()
    {
        // Under concurrent calls the factory may run more than once, but only one result is stored
        // for each key.
        var cached = _navigationCache.GetOrAdd((dbContext.GetType(), typeof(T)), _ =>
        {
            var entityType = dbContext.Model.FindEntityType(typeof(T));
            if (entityType == null)
            {
                return null;
            }

            var navArray = entityType.GetNavigations();
            var names = new List<string>();
            var collectionCount = 0;
            foreach (var nav in navArray)
            {
                names.Add(nav.Name);
                if (nav.IsCollection)
                {
                    collectionCount++;
                }
            }

            return new NavigationInfo(names, collectionCount);
        });

        // Multiple simultaneous collection includes produce a cartesian product
        // (N × M rows per root). For nested graphs — e.g. an entity with a
        // collection plus each collection item having its own collection — the
        // row count multiplies at every level and bulk operations like
        // ExecuteUpdate can blow the ~2100-parameter limit.
        //
        // Detect at navigation-metadata time (cached) and refuse loudly so
        // callers are forced to use explicit Include(…) calls.
        if (cached == null)
        {
            // If the entity type is not in this context's model, the query is returned unchanged
            // instead of failing.
            return this;
        }

        // One collection plus any number of references passes, but two collections throw.
        // Reference navigations add columns, not rows, so they are not counted.
        if (cached.CollectionCount > 1)
        {
            var msg = $"IncludeAllRelated was called on {typeof(T).Name} which has "
                + $"{cached.CollectionCount} collection navigations. Multiple simultaneous one-to-many includes "
                + "produce a cartesian product who's row count multiplies with each level of nesting "
                + "and can exceed SQL Server's ~2100 parameter limit for bulk operations "
                + "(e.g. ExecuteUpdate / ExecuteDelete). Use targeted Include(…) paths instead.";
            throw new InvalidOperationException(msg);
        }

        // Only first-level navigations are included; navigations of the related entities are not
        // loaded.
        foreach (var toInclude in cached.NavigationNames)
        {
            query = EntityFrameworkQueryableExtensions.Include(query, toInclude);
        }

        return this;
    }

    /// <summary>
    /// Each enumeration runs the query against the database again.
    /// </summary>
    public IEnumerator<T> GetEnumerator()
    {
        return query.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return query.GetEnumerator();
    }

    public Expression Expression => query.Expression;

    public Type ElementType => query.ElementType;

    public IQueryProvider Provider => query.Provider;
}
