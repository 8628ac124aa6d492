using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace Miletra.EF.Toolkit;

/// <summary>
/// Unit of work over an EF Core <see cref="DbContext"/>: saves report what they changed, and single
/// entities can be edited, partly modified, reverted and deleted. The members work on the DbContext
/// that implements this interface.
/// </summary>
public interface IContext
{
    private DbContext Db => this as DbContext
        ?? throw new InvalidOperationException($"{GetType().Name} is no EF Core DbContext.");

    /// <summary>Saves the pending changes and returns them as they were just before the save.</summary>
    ChangeSet SaveChanges()
    {
        var changes = ChangeSet.Collect(Db.ChangeTracker);
        Db.SaveChanges();
        return changes;
    }

    Task<ChangeSet> SaveChangesAsync() => SaveChangesAsync(CancellationToken.None);

    async Task<ChangeSet> SaveChangesAsync(CancellationToken cancellationToken)
    {
        var changes = ChangeSet.Collect(Db.ChangeTracker);
        await Db.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
        return changes;
    }

    /// <summary>Tracks the entity as modified in all its properties.</summary>
    T Edit<T>(T entity) where T : class
    {
        Db.Entry(entity).State = EntityState.Modified;
        return entity;
    }

    /// <summary>Copies the values of <paramref name="updateEntity"/> onto the tracked <paramref name="entity"/>; only values that differ become modified.</summary>
    T Edit<T>(T entity, T updateEntity) where T : class
    {
        var entry = Db.Entry(entity);
        if (entry.State == EntityState.Detached)
            entry.State = EntityState.Unchanged;
        entry.CurrentValues.SetValues(updateEntity);
        return entity;
    }

    /// <summary>Reverts the entity to the values it was loaded or attached with; an added entity is no longer tracked.</summary>
    void UndoChanges<T>(T entity) where T : class
    {
        var entry = Db.Entry(entity);
        switch (entry.State)
        {
            case EntityState.Added:
                entry.State = EntityState.Detached;
                break;
            case EntityState.Modified:
            case EntityState.Deleted:
                entry.CurrentValues.SetValues(entry.OriginalValues);
                entry.State = EntityState.Unchanged;
                break;
        }
    }

    /// <summary>Marks only the named properties as modified, attaching the entity first when it is not tracked.</summary>
    void ModifyProperties<T>(T entity, params string[] propertyNames) where T : class
    {
        var entry = Db.Entry(entity);
        if (entry.State == EntityState.Detached)
            entry.State = EntityState.Unchanged;
        foreach (var name in propertyNames)
            entry.Property(name).IsModified = true;
    }

    T Delete<T>(T entity) where T : class => Db.Remove(entity).Entity;

    /// <summary>Loads a reference or collection navigation of the entity from the database.</summary>
    void LoadReferenced<TEntity, TProperty>(TEntity entity, Expression<Func<TEntity, TProperty>> navigationProperty)
        where TEntity : class where TProperty : class
        => Navigation(entity, navigationProperty).Load();

    Task LoadReferencedAsync<TEntity, TProperty>(TEntity entity, Expression<Func<TEntity, TProperty>> navigationProperty, CancellationToken cancellationToken = default)
        where TEntity : class where TProperty : class
        => Navigation(entity, navigationProperty).LoadAsync(cancellationToken);

    private NavigationEntry Navigation<TEntity, TProperty>(TEntity entity, Expression<Func<TEntity, TProperty>> navigationProperty) where TEntity : class
        => Db.Entry(entity).Navigation(Extensions.ExpressionExtensions.GetPropertyInfo(navigationProperty).Name);
}

/// <summary>Marker of the repositories.</summary>
public interface IRepository;

/// <summary>The entities a save added, modified or deleted, with the properties it wrote.</summary>
public sealed class ChangeSet(IReadOnlyList<IChange> changes)
{
    public IReadOnlyList<IChange> Changes { get; } = changes;

    internal static ChangeSet Collect(ChangeTracker tracker)
    {
        tracker.DetectChanges();
        return new ChangeSet(tracker.Entries()
            .Where(e => e.State is EntityState.Added or EntityState.Modified or EntityState.Deleted)
            .Select(e => (IChange)new Change(e.Entity,
                e.State switch { EntityState.Added => ChangeState.Added, EntityState.Deleted => ChangeState.Deleted, _ => ChangeState.Modified },
                e.Properties.Where(p => e.State != EntityState.Modified || p.IsModified)
                    .Select(p => new PropertyChangeInfo(p.Metadata.Name, p.CurrentValue)).ToList()))
            .ToList());
    }

    private sealed record Change(object ChangedEntity, ChangeState State, IReadOnlyList<PropertyChangeInfo> ChangedProperties) : IChange;
}
