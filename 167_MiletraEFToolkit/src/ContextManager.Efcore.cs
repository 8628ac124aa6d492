/*
 * Wraps one data context for a unit of work, either borrowing a context the caller supplies or
 * creating one from the factory and then owning it. Ownership is fixed at construction and decides
 * whether Dispose and DisposeAsync release the context, so a borrowed context outlives this
 * wrapper. Save calls pass straight through to the context. Transactions, change-detection control
 * and reverting pending changes require the context to be an EF Core DbContext and throw
 * InvalidOperationException otherwise.
 */
using System.Data;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace Miletra.EF.Toolkit;

public class ContextManager : IDisposable, IAsyncDisposable
{
    private readonly bool isContextOwner;
    private readonly IDbContext context;

    /// <summary>
    /// When a context is passed in, it is used as is and dbConnection is ignored. Otherwise the
    /// factory builds one from dbConnection if given, or else from the caller line, member and file
    /// that the compiler fills in.
    /// </summary>
    public ContextManager(
        IDbContextFactory contextFactory,
        IDbContext? context = null,
        IDbConnection? dbConnection = null,
        [CallerLineNumber] int sourceLineNumber = 0,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = ""
    )
    {
        ArgumentNullException.ThrowIfNull(contextFactory, $"{nameof(contextFactory)} is null.");
        isContextOwner = context == null;
        this.context = context ?? (dbConnection == null
            ? contextFactory.Create(sourceLineNumber, memberName, sourceFilePath)
            : contextFactory.Create(dbConnection));
    }

    public IDbContext Context => context;
    public bool IsContextOwner => isContextOwner;

    /// <summary>
    /// Every EF-specific operation below goes through this check, so any other IDbContext type
    /// raises InvalidOperationException naming that type.
    /// </summary>
    internal DbContext AsDbContext()
    {
        return Context as DbContext ?? throw new InvalidOperationException(
            $"The current context is '{Context.GetType().Name}'. This operation requires an EF Core DbContext.");
    }

    /// <summary>
    /// Only an owned context is disposed, so calling this on a borrowed one leaves it open for its
    /// real owner.
    /// </summary>
    public void Dispose()
    {
        if (!IsContextOwner) return;
        Context.Dispose();
    }

    /// <summary>
    /// Does nothing for a borrowed context; an owned one is disposed asynchronously when it
    /// supports IAsyncDisposable, with synchronous Dispose as the fallback.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (!IsContextOwner) return;

        if (Context is IAsyncDisposable asyncDisposable)
            await asyncDisposable.DisposeAsync().ConfigureAwait(false);
        else
            Context.Dispose();
    }

    public ChangeSet SaveChanges()
    {
        return ((IContext)Context).SaveChanges();
    }

    public ChangeSet SaveChanges(int commandTimeout)
    {
        return Context.SaveChanges(commandTimeout);
    }

    public async Task<ChangeSet> SaveChangesAsync()
    {
        return await ((IContext)Context).SaveChangesAsync().ConfigureAwait(false);
    }

    public async Task<ChangeSet> SaveChangesAsync(CancellationToken cancellationToken)
    {
        return await ((IContext)Context).SaveChangesAsync(cancellationToken).ConfigureAwait(false);
    }

    public async Task<ChangeSet> SaveChangesAsync(int commandTimeout, CancellationToken cancellationToken = default)
    {
        return await Context.SaveChangesAsync(commandTimeout, cancellationToken).ConfigureAwait(false);
    }

    public IDbContextTransaction BeginTransaction()
    {
        return AsDbContext().Database.BeginTransaction();
    }

    public async Task<IDbContextTransaction> BeginTransactionAsync(CancellationToken cancellationToken = default)
    {
        return await AsDbContext().Database.BeginTransactionAsync(cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Disables change detection for the underlying EF Core context.
    /// </summary>
    public void DisableChangeDetection() => AsDbContext().ChangeTracker.AutoDetectChangesEnabled = false;

    public void RevertPendingChanges()
    {
        // Each tracked entry is reset according to its state; Unchanged and Detached entries are
        // left as they are.
        foreach (var entry in AsDbContext().ChangeTracker.Entries())
            switch (entry.State)
            {
                // Added entities were never stored, so detaching drops them rather than restoring
                // any values.
                case EntityState.Added:
                    entry.State = EntityState.Detached;
                    break;
                // Revert deleted
                case EntityState.Deleted:
                    // Original values are copied back before marking the entry Unchanged, so the
                    // tracker sees the entity as matching what was loaded.
                    entry.CurrentValues.SetValues(entry.OriginalValues);
                    entry.State = EntityState.Unchanged;
                    break;
                // Revert modified
                case EntityState.Modified:
                    entry.CurrentValues.SetValues(entry.OriginalValues);
                    entry.State = EntityState.Unchanged;
                    break;
            }
    }
}
