/*
 * Abstracts a disposable EF Core context with a name and typed entity sets. It can set the command
 * timeout, and it saves with a given timeout, returning a ChangeSet.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace Miletra.EF.Toolkit;

public interface IDbContext : IContext, IDisposable
{
    string Name { get; }
    DbSet<TEntity> Set<TEntity>() where TEntity : class;
    void SetCommandTimeout(int commandTimeout);
    ChangeSet SaveChanges(int commandTimeout);
    Task<ChangeSet> SaveChangesAsync(int commandTimeout, CancellationToken cancellationToken = default);
}
