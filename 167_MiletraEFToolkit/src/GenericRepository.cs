/*
 * Wraps Entity Framework Core data access for one entity type behind pairs of synchronous and
 * asynchronous methods. Every member except GetDbSet wraps the caller's IDbContext in a
 * ContextManager built from the injected factory and lets that manager be disposed when the method
 * returns. Reads materialize their results inside that scope, and tracked writes are saved through
 * the manager before the method returns. Set-based deletes and updates run straight as SQL through
 * ExecuteDelete and ExecuteUpdate. Bulk insert builds a DataTable from the context's bulk-insert
 * mapping and streams it with SqlBulkCopy over the context's own connection and transaction.
 */
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.EntityFrameworkCore.Storage;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Miletra.EF.Toolkit.Extensions;

namespace Miletra.EF.Toolkit;
/// <summary>
/// A generic repository implementation for Entity Framework that provides standard CRUD operations.
/// Contains bulk insert capabilities via SqlBulkCopy and targeted column insert methods.
/// </summary>
/// <typeparam name="T">The entity type this repository manages.</typeparam>
public class GenericRepository<T>(IDbContextFactory dbContextFactory) : IGenericRepository<T>
    where T : class
{
    /// <summary>
    /// Fails fast at construction with ArgumentNullException when no factory is given, so each
    /// method can hand it to ContextManager without checking it again.
    /// </summary>
    protected readonly IDbContextFactory DbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));

    /// <summary>
    /// Unlike the other members, this one does not wrap the context in a ContextManager, so nothing
    /// is disposed here. The returned IQueryable has not run yet and stays usable only while the
    /// caller's context lives.
    /// </summary>
    public IQueryable<T> GetDbSet(IDbContext context)
    {
        // For direct IDbContext access
        return context.Set<T>();
    }

    public virtual IList<T> GetAll(IDbContext context)
    {
        // The handler is disposed when the method returns, so the set is enumerated into a list
        // here. Returning the unexecuted set would leave the caller with a query tied to a manager
        // that has already been disposed.
        using var handler = new ContextManager(DbContextFactory, context);
        return [.. handler.Context.Set<T>()];
    }

    public virtual async Task<IList<T>> GetAllAsync(IDbContext context, CancellationToken cancellationToken = default)
    {
        // Follows the same pattern as GetAll, but await using disposes the handler asynchronously
        // only after ToListAsync has finished reading.
        await using var handler = new ContextManager(DbContextFactory, context);
        return await handler.Context.Set<T>().ToListAsync(cancellationToken).ConfigureAwait(false);
    }

    public virtual IList<T> GetAllAsNoTracking(IDbContext context)
    {
        // AsNoTracking leaves the returned entities outside the change tracker, so edits made to
        // them are not picked up by a later SaveChanges on the same context unless they are
        // attached again.
        using var handler = new ContextManager(DbContextFactory, context);
        return [.. handler.Context.Set<T>().AsNoTracking()];
    }

    public virtual async Task<IList<T>> GetAllAsNoTrackingAsync(IDbContext context, CancellationToken cancellationToken = default)
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        return await handler.Context.Set<T>().AsNoTracking().ToListAsync(cancellationToken).ConfigureAwait(false);
    }

    public T? FindById(object id, IDbContext context)
    {
        // Find looks among the context's tracked entities first and queries the database only when
        // none has this key; it returns null when no row matches.
        using var handler = new ContextManager(DbContextFactory, context);
        return handler.Context.Set<T>().Find(id);
    }

    public async Task<T?> FindByIdAsync(object id, IDbContext context, CancellationToken cancellationToken = default)
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        // FindAsync takes its key values as an array, so the single id is wrapped in a one-element
        // array.
        return await handler.Context.Set<T>().FindAsync([id], cancellationToken).ConfigureAwait(false);
    }

    public T? FindById(object[] ids, IDbContext context)
    {
        // This overload is for composite keys: the values in ids must follow the order of the key
        // properties in the model, e.g. { orderId, lineNumber } for a key declared on those two
        // properties in that order.
        using var handler = new ContextManager(DbContextFactory, context);
        return handler.Context.Set<T>().Find(ids);
    }

    public async Task<T?> FindByIdAsync(object[] ids, IDbContext context, CancellationToken cancellationToken = default)
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        return await handler.Context.Set<T>()
            .FindAsync(ids, cancellationToken)
            .ConfigureAwait(false);
    }

    public IList<T> FindBy(Expression<Func<T, bool>> predicate, IDbContext context)
    {
        // The predicate is an expression tree, so EF translates it to SQL; a predicate EF cannot
        // translate fails when the list is materialized here.
        using var handler = new ContextManager(DbContextFactory, context);
        return [.. handler.Context.Set<T>().Where(predicate)];
    }

    public async Task<IList<T>> FindByAsync(Expression<Func<T, bool>> predicate, IDbContext context, CancellationToken cancellationToken = default)
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        return await handler.Context.Set<T>().Where(predicate).ToListAsync(cancellationToken).ConfigureAwait(false);
    }

    public IList<T> FindByAsNoTracking(Expression<Func<T, bool>> predicate, IDbContext context)
    {
        using var handler = new ContextManager(DbContextFactory, context);
        // Filtering runs in the database and the matching rows come back untracked; placing
        // AsNoTracking after Where has the same effect as placing it before.
        return [.. handler.Context.Set<T>().Where(predicate).AsNoTracking()];
    }

    public async Task<IList<T>> FindByAsNoTrackingAsync(Expression<Func<T, bool>> predicate, IDbContext context, CancellationToken cancellationToken = default)
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        return await handler.Context.Set<T>()
            .Where(predicate).AsNoTracking()
            .ToListAsync(cancellationToken)
            .ConfigureAwait(false);
    }

    public T? FirstOrDefault(IDbContext context)
    {
        using var handler = new ContextManager(DbContextFactory, context);
        // With no ordering, which row counts as first is up to the database; the result is null
        // when the set is empty.
        return handler.Context.Set<T>().FirstOrDefault();
    }

    public async Task<T?> FirstOrDefaultAsync(IDbContext context, CancellationToken cancellationToken = default)
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        return await handler.Context.Set<T>().FirstOrDefaultAsync(cancellationToken: cancellationToken).ConfigureAwait(false);
    }

    public T? FirstOrDefault(Expression<Func<T, bool>> predicate, IDbContext context)
    {
        using var handler = new ContextManager(DbContextFactory, context);
        return handler.Context.Set<T>().Where(predicate).FirstOrDefault();
    }

    public async Task<T?> FirstOrDefaultAsync(Expression<Func<T, bool>> predicate, IDbContext context, CancellationToken cancellationToken = default)
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        return await handler.Context.Set<T>().Where(predicate)
            .FirstOrDefaultAsync(cancellationToken: cancellationToken).ConfigureAwait(false);
    }

    public bool Any(Expression<Func<T, bool>> predicate, IDbContext context)
    {
        using var handler = new ContextManager(DbContextFactory, context);
        // Any is answered by the database as an existence check without loading entities; it
        // returns false on an empty set or when nothing matches.
        return handler.Context.Set<T>().Any(predicate);
    }

    public async Task<bool> AnyAsync(Expression<Func<T, bool>> predicate, IDbContext context, CancellationToken cancellationToken = default)
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        return await handler.Context.Set<T>().AnyAsync(predicate, cancellationToken).ConfigureAwait(false);
    }

    public virtual T Add(T entity, IDbContext context)
    {
        using var handler = new ContextManager(DbContextFactory, context);
        // Add marks the entity as Added and the save below writes it at once. The returned Entity
        // is the instance passed in, which after the save carries any store-generated values such
        // as an identity key.
        var added = handler.Context.Set<T>().Add(entity);
        handler.SaveChanges();
        return added.Entity;
    }

    public virtual async Task<T> AddAsync(T entity, IDbContext context, CancellationToken cancellationToken = default)
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        var added = await handler.Context.Set<T>().AddAsync(entity, cancellationToken).ConfigureAwait(false);
        await handler.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
        return added.Entity;
    }

    public virtual TDerived Add<TDerived>(TDerived entity, IDbContext context)
        where TDerived : class, T
    {
        using var handler = new ContextManager(DbContextFactory, context);
        // The set is taken for TDerived rather than T, so a derived type in an inheritance mapping
        // is added as its own entity type and comes back typed as TDerived.
        var added = handler.Context.Set<TDerived>().Add(entity);
        handler.SaveChanges();
        return added.Entity;
    }

    public virtual async Task<TDerived> AddAsync<TDerived>(TDerived entity, IDbContext context, CancellationToken cancellationToken = default)
        where TDerived : class, T
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        var added = await handler.Context.Set<TDerived>().AddAsync(entity, cancellationToken).ConfigureAwait(false);
        await handler.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
        return added.Entity;
    }

    public virtual IEnumerable<T> AddRange(IEnumerable<T> entity, IDbContext context)
    {
        using var handler = new ContextManager(DbContextFactory, context);
        // The same sequence that was added is returned. A lazy sequence is enumerated by AddRange
        // and is enumerated again by any caller that reads the result.
        handler.Context.Set<T>().AddRange(entity);
        handler.SaveChanges();
        return entity;
    }

    public virtual async Task<IEnumerable<T>> AddRangeAsync(IEnumerable<T> entity, IDbContext context, CancellationToken cancellationToken = default)
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        await handler.Context.Set<T>().AddRangeAsync(entity, cancellationToken).ConfigureAwait(false);
        await handler.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
        return entity;
    }

    [RequiresUnreferencedCode("AddOrUpdate uses reflection to access primary key and create entity instances.")]
    public virtual T AddOrUpdate(T entity, IDbContext context)
    {
        using var handler = new ContextManager(DbContextFactory, context);
        // AddOrUpdate is called on the EF DbContext obtained through AsDbContext, and the entity
        // it returns is what the caller receives once the save has run.
        var result = handler.AsDbContext().AddOrUpdate(entity);
        handler.SaveChanges();
        return result;
    }

    [RequiresUnreferencedCode("AddOrUpdate uses reflection to access primary key and create entity instances.")]
    public virtual async Task<T> AddOrUpdateAsync(T entity, IDbContext context, CancellationToken cancellationToken = default)
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        // Only the save is awaited; AddOrUpdate itself runs synchronously before it.
        var result = handler.AsDbContext().AddOrUpdate(entity);
        await handler.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
        return result;
    }

    [RequiresUnreferencedCode("AddOrUpdateRange uses reflection to access the primary key and build expressions dynamically.")]
    public virtual IEnumerable<T> AddOrUpdateRange(IEnumerable<T> entities, IDbContext context)
    {
        // This check runs before the handler is created, so a null sequence fails without any
        // ContextManager being built.
        ArgumentNullException.ThrowIfNull(entities);
        // Materialize the source sequence once so it is safe to enumerate more than once downstream.
        IReadOnlyList<T> entityList = entities as IReadOnlyList<T> ?? [.. entities];
        using var handler = new ContextManager(DbContextFactory, context);
        _ = handler.AsDbContext().AddOrUpdateRange(entityList);
        handler.SaveChanges();
        return entityList;
    }

    [RequiresUnreferencedCode("AddOrUpdateRange uses reflection to access the primary key and build expressions dynamically.")]
    public virtual async Task<IEnumerable<T>> AddOrUpdateRangeAsync(IEnumerable<T> entities, IDbContext context, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(entities);
        // An array or List<T> passes the IReadOnlyList<T> cast and is used as is. Any other
        // sequence is copied into a new list, and that list, not the original sequence, is what
        // the caller gets back.
        IReadOnlyList<T> entityList = entities as IReadOnlyList<T> ?? [.. entities];
        await using var handler = new ContextManager(DbContextFactory, context);
        _ = handler.AsDbContext().AddOrUpdateRange(entityList);
        await handler.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
        return entityList;
    }

    public virtual T Update(T entity, IDbContext context)
    {
        using var handler = new ContextManager(DbContextFactory, context);
        var result = handler.Context.Edit(entity);
        handler.SaveChanges();
        return result;
    }

    public virtual async Task<T> UpdateAsync(T entity, IDbContext context, CancellationToken cancellationToken = default)
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        var result = handler.Context.Edit(entity);
        await handler.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
        return result;
    }

    public virtual T Update(T entity, T updateEntity, IDbContext context)
    {
        // Delegates to the generic overload with TDerived fixed to T, so both paths share one
        // implementation.
        return Update<T>(entity: entity, updateEntity: updateEntity, context: context);
    }

    public virtual Task<T> UpdateAsync(T entity, T updateEntity, IDbContext context, CancellationToken cancellationToken = default)
    {
        return UpdateAsync<T>(entity: entity, updateEntity: updateEntity, context: context, cancellationToken: cancellationToken);
    }

    public virtual TDerived Update<TDerived>(TDerived entity, TDerived updateEntity, IDbContext context)
        where TDerived : class, T
    {
        using var handler = new ContextManager(DbContextFactory, context);
        // Edit receives both the entity and updateEntity; the result it returns is saved and then
        // handed back typed as TDerived.
        var result = handler.Context.Edit(entity, updateEntity);
        handler.SaveChanges();
        return result;
    }

    public virtual async Task<TDerived> UpdateAsync<TDerived>(TDerived entity, TDerived updateEntity, IDbContext context, CancellationToken cancellationToken = default) where TDerived : class, T
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        var result = handler.Context.Edit(entity, updateEntity);
        await handler.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
        return result;
    }

    public virtual T UpdateProperties<TValue>(T entity, Expression<Func<T, TValue>>[] propertyExpressions, IDbContext context)
    {
        // Each expression, such as x => x.Name, is reduced to its property name through
        // GetPropertyInfo, so { x => x.Name, x => x.Email } yields Name and Email. All expressions
        // in one call share a single TValue.
        using var handler = new ContextManager(DbContextFactory, context);
        // Undo any changes on the entity for the context, to have a clean start.
        handler.Context.UndoChanges(entity);
        // Get the properties where changes have been made.
        var propertiesToChange = propertyExpressions.Select(exp => exp.GetPropertyInfo().Name).ToArray();
        // Mark the entity as modified, but only for the marked properties.
        handler.Context.ModifyProperties(entity, propertiesToChange);
        // Unlike UpdateProperty, this overload assigns no values itself; it only chooses which
        // properties the save covers.
        handler.SaveChanges();
        return entity;
    }

    public virtual async Task<T> UpdatePropertiesAsync<TValue>(T entity, Expression<Func<T, TValue>>[] propertyExpressions, IDbContext context, CancellationToken cancellationToken = default)
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        // Undo any changes on the entity for the context, to have a clean start.
        handler.Context.UndoChanges(entity);
        // Get the properties where changes have been made.
        var propertiesToChange = propertyExpressions.Select(exp => exp.GetPropertyInfo().Name).ToArray();
        // Mark the entity as modified, but only for the marked properties.
        handler.Context.ModifyProperties(entity, propertiesToChange);
        await handler.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
        return entity;
    }

    [RequiresUnreferencedCode("Uses reflection to set property values by name.")]
    public virtual T UpdateProperty<TValue>(T entity, Expression<Func<T, TValue>> propertyExpression, TValue value, IDbContext context)
    {
        // Differs from UpdateProperties by taking the new value, which is written onto the entity
        // by reflection after the property is marked and before SaveChanges. For example,
        // UpdateProperty(order, x => x.Status, "Closed", ctx) marks Status and sets it to
        // "Closed".
        using var handler = new ContextManager(DbContextFactory, context);
        // Undo any changes on the entity for the context, to have a clean start.
        handler.Context.UndoChanges(entity);
        // Get property name
        var propertyToChange = propertyExpression.GetPropertyInfo().Name;
        // Mark the entity as modified, but only for the marked properties.
        handler.Context.ModifyProperties(entity, propertyToChange);
        // Set the properties new value
        entity.SetPropertyValue(propertyToChange, value);
        handler.SaveChanges();
        return entity;
    }

    [RequiresUnreferencedCode("Uses reflection to set property values by name.")]
    public virtual async Task<T> UpdatePropertyAsync<TValue>(T entity, Expression<Func<T, TValue>> propertyExpression, TValue value, IDbContext context, CancellationToken cancellationToken = default)
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        // Undo any changes on the entity for the context, to have a clean start.
        handler.Context.UndoChanges(entity);
        // Get property name
        var propertyToChange = propertyExpression.GetPropertyInfo().Name;
        // Mark the entity as modified, but only for the marked properties.
        handler.Context.ModifyProperties(entity, propertyToChange);
        // Set the properties new value
        entity.SetPropertyValue(propertyToChange, value);
        await handler.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
        return entity;
    }

    [RequiresUnreferencedCode("Uses reflection to set property values by name.")]
    public T UpdateMultipleProperties<TValue>(T entity, Dictionary<string, TValue> properties, IDbContext context)
    {
        // The dictionary keys are property names, used both for marking and for the reflective set
        // by name. Every value shares one TValue, so mixing a string and an int needs a
        // Dictionary<string, object>.
        using var handler = new ContextManager(DbContextFactory, context);
        // Undo any changes on the entity for the context, to have a clean start.
        handler.Context.UndoChanges(entity);
        // Mark the entity as modified, but only for the marked properties.
        handler.Context.ModifyProperties(entity, properties.Keys.ToArray());
        // Values are assigned only after every key has been marked, one property per dictionary
        // entry.
        foreach (var property in properties)
        {
            // Set the new property value
            entity.SetPropertyValue(property.Key, property.Value);
        }
        // An empty dictionary marks nothing and sets nothing, but UndoChanges and SaveChanges
        // still run.
        handler.SaveChanges();
        return entity;
    }

    [RequiresUnreferencedCode("Uses reflection to set property values by name.")]
    public async Task<T> UpdateMultiplePropertiesAsync<TValue>(T entity, Dictionary<string, TValue> properties, IDbContext context, CancellationToken cancellationToken = default)
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        // Undo any changes on the entity for the context, to have a clean start.
        handler.Context.UndoChanges(entity);
        // Mark the entity as modified, but only for the marked properties.
        handler.Context.ModifyProperties(entity, [.. properties.Keys]);
        foreach (var property in properties)
        {
            // Set the new property value
            entity.SetPropertyValue(property.Key, property.Value);
        }
        await handler.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
        return entity;
    }

    public virtual T RemoveAndSave(T entity, IDbContext context)
    {
        using var handler = new ContextManager(DbContextFactory, context);
        // Delete and the save run in one handler scope, so the removal is written before the
        // method returns the entity that Delete handed back.
        var removed = handler.Context.Delete(entity);
        handler.SaveChanges();
        return removed;
    }

    public virtual async Task<T> RemoveAndSaveAsync(T entity, IDbContext context, CancellationToken cancellationToken = default)
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        var removed = handler.Context.Delete(entity);
        await handler.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
        return removed;
    }

    public virtual void LoadReferenced<TEntity, TProperty>(TEntity entity, Expression<Func<TEntity, TProperty>> navigationProperty, IDbContext context)
        where TEntity : class
        where TProperty : class
    {
        // TEntity is independent of T, so a reference can be loaded on any entity type. Nothing is
        // saved; the handler only scopes the load.
        using var handler = new ContextManager(DbContextFactory, context);
        handler.Context.LoadReferenced(entity, navigationProperty);
    }

    public virtual async Task LoadReferencedAsync<TEntity, TProperty>(TEntity entity, Expression<Func<TEntity, TProperty>> navigationProperty, IDbContext context, CancellationToken cancellationToken = default)
        where TEntity : class
        where TProperty : class
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        await handler.Context.LoadReferencedAsync(entity, navigationProperty, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Bulk deletes all entities matching the specified predicate using EF Core's native ExecuteDelete.
    /// </summary>
    public virtual int ExecuteDelete(Expression<Func<T, bool>> predicate, IDbContext context)
    {
        ArgumentNullException.ThrowIfNull(predicate);

        using var handler = new ContextManager(DbContextFactory, context);
        // The predicate becomes a single DELETE statement that runs at once, without loading
        // entities or calling SaveChanges. The result is the number of rows deleted, and entities
        // already tracked by the context are not updated to reflect it.
        return handler.Context.Set<T>().Where(predicate).ExecuteDelete();
    }

    /// <summary>
    /// Asynchronously bulk deletes all entities matching the specified predicate using EF Core's native ExecuteDelete.
    /// </summary>
    public virtual Task<int> ExecuteDeleteAsync(Expression<Func<T, bool>> predicate, IDbContext context, CancellationToken cancellationToken = default)
    {
        // The null check sits in this non-async method, so a null predicate throws at the call
        // itself rather than being stored in the returned task; the awaited work lives in
        // ExecuteDeleteCore.
        ArgumentNullException.ThrowIfNull(predicate);

        return ExecuteDeleteCore(predicate, context, cancellationToken);
    }

    private async Task<int> ExecuteDeleteCore(Expression<Func<T, bool>> predicate, IDbContext context, CancellationToken cancellationToken)
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        return await handler.Context.Set<T>().Where(predicate).ExecuteDeleteAsync(cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Bulk updates entities matching the specified predicate using EF Core's native ExecuteUpdate.
    /// </summary>
    /// <remarks>
    /// Example:
    /// <code>
    /// repository.ExecuteUpdate(
    ///     predicate: x => x.Status == "Pending",
    ///     setPropertyCalls: b => b.SetProperty(x => x.Status, "Completed"),
    ///     context: myDbContext);
    /// </code>
    /// </remarks>
    public virtual int ExecuteUpdate(Expression<Func<T, bool>> predicate, Action<UpdateSettersBuilder<T>> setPropertyCalls, IDbContext context)
    {
        // Both arguments are checked before a handler is created. With the example in the remarks,
        // every row whose Status is Pending becomes Completed in one UPDATE, and the count of
        // affected rows is returned.
        ArgumentNullException.ThrowIfNull(predicate);
        ArgumentNullException.ThrowIfNull(setPropertyCalls);

        using var handler = new ContextManager(DbContextFactory, context);
        return handler.Context.Set<T>().Where(predicate).ExecuteUpdate(setPropertyCalls);
    }

    /// <summary>
    /// Asynchronously bulk updates entities matching the specified predicate using EF Core's native ExecuteUpdate.
    /// </summary>
    public virtual Task<int> ExecuteUpdateAsync(Expression<Func<T, bool>> predicate, Action<UpdateSettersBuilder<T>> setPropertyCalls, IDbContext context, CancellationToken cancellationToken = default)
    {
        // Uses the same split as ExecuteDeleteAsync: validation here throws synchronously, and
        // ExecuteUpdateCore does the awaited work.
        ArgumentNullException.ThrowIfNull(predicate);
        ArgumentNullException.ThrowIfNull(setPropertyCalls);

        return ExecuteUpdateCore(predicate, setPropertyCalls, context, cancellationToken);
    }

    private async Task<int> ExecuteUpdateCore(Expression<Func<T, bool>> predicate, Action<UpdateSettersBuilder<T>> setPropertyCalls, IDbContext context, CancellationToken cancellationToken)
    {
        await using var handler = new ContextManager(DbContextFactory, context);
        return await handler.Context.Set<T>().Where(predicate).ExecuteUpdateAsync(setPropertyCalls, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// High-performance bulk insert using SqlBulkCopy directly.
    /// Bypasses EF Core's ChangeTracker entirely for maximum throughput.
    /// Uses the existing database connection and transaction.
    /// </summary>
    public virtual void BulkInsert(IEnumerable<T> entities, IDbContext context)
    {
        ArgumentNullException.ThrowIfNull(entities);

        using var handler = new ContextManager(DbContextFactory, context);
        // The bulk path needs the EF DbContext itself, both for the mapping lookup and for its
        // underlying connection and current transaction.
        var dbContext = handler.AsDbContext();

        // The mapping lookup and the row building happen in memory before the connection is used.
        var (tableName, table) = BuildBulkTableContext(dbContext, entities);

        using (table)
        {
            // An empty sequence yields zero rows, so the method returns without touching the
            // connection.
            if (table.Rows.Count == 0)
                return;

            var connection = GetSqlConnection(dbContext);
            // If the context has a transaction open, its underlying SqlTransaction is passed to
            // SqlBulkCopy so the inserted rows commit or roll back with it; otherwise null is
            // passed and no external transaction is involved.
            var sqlTransaction = dbContext.Database.CurrentTransaction?.GetDbTransaction() as SqlTransaction;
            // Remembering whether the connection was already open lets the finally block close it
            // only when this method opened it. For example, inside a transaction the connection is
            // open, wasOpen is true, and the connection is left open for the caller.
            var wasOpen = connection.State == System.Data.ConnectionState.Open;

            if (!wasOpen)
                connection.Open();

            try
            {
                // SqlBulkCopyOptions.Default requests no extra options such as keeping identity
                // values or firing triggers.
                using var bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, sqlTransaction);
                ConfigureAndMapBulkCopy(bulkCopy, tableName, table);
                bulkCopy.WriteToServer(table);
            }
            finally
            {
                if (!wasOpen)
                    connection.Close();
            }
        }
    }

    /// <summary>
    /// Asynchronous high-performance bulk insert using SqlBulkCopy directly.
    /// </summary>
    public virtual Task BulkInsertAsync(IEnumerable<T> entities, IDbContext context, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(entities);
        return BulkInsertCoreAsync(entities, context, cancellationToken);
    }

    private async Task BulkInsertCoreAsync(IEnumerable<T> entities, IDbContext context, CancellationToken cancellationToken)
    {
        // Mirrors BulkInsert step for step, with opening, writing and closing awaited and the
        // cancellation token passed through.
        await using var handler = new ContextManager(DbContextFactory, context);
        var dbContext = handler.AsDbContext();

        var (tableName, table) = BuildBulkTableContext(dbContext, entities);

        using (table)
        {
            if (table.Rows.Count == 0)
                return;

            var connection = GetSqlConnection(dbContext);
            var sqlTransaction = dbContext.Database.CurrentTransaction?.GetDbTransaction() as SqlTransaction;
            var wasOpen = connection.State == System.Data.ConnectionState.Open;

            if (!wasOpen)
                await connection.OpenAsync(cancellationToken).ConfigureAwait(false);

            try
            {
                using var bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, sqlTransaction);
                ConfigureAndMapBulkCopy(bulkCopy, tableName, table);
                await bulkCopy.WriteToServerAsync(table, cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                table.Dispose();
                if (!wasOpen)
                    await connection.CloseAsync().ConfigureAwait(false);
            }
        }
    }

    #region Bulk Insert Helpers

    /// <summary>
    /// Pairs the destination table name from the context's bulk-insert mapping with a DataTable
    /// whose columns follow that same mapping.
    /// </summary>
    private static (string TableName, DataTable Table) BuildBulkTableContext(Microsoft.EntityFrameworkCore.DbContext dbContext, IEnumerable<T> entities)
    {
        var (tableName, columns) = dbContext.GetBulkInsertMapping<T>();
        var table = BuildBulkDataTable(entities, columns);
        return (tableName, table);
    }

    /// <summary>
    /// Internal and static, so the conversion can run without a database. Each mapped column
    /// becomes a DataColumn of its StoreType and each entity becomes one row, so three entities
    /// over a mapping of Id and Name give a table of three rows and two columns.
    /// </summary>
    internal static DataTable BuildBulkDataTable(IEnumerable<T> entities, IReadOnlyList<BulkInsertColumn> columns)
    {
        var table = new DataTable();

        foreach (var col in columns)
            table.Columns.Add(col.ColumnName, col.StoreType);

        foreach (var entity in entities)
        {
            var row = table.NewRow();
            foreach (var col in columns)
            {
                // The value goes through the column's store converter first and only then through
                // string handling. A converter that produces a string, such as an enum stored as
                // text, therefore also has its output passed to TrimForStore with the column's
                // MaxLength.
                var value = col.GetValue(entity);
                if (col.ConvertToStore is not null)
                    value = col.ConvertToStore(value);

                if (value is string text)
                    value = StringTrimHelper.TrimForStore(text, col.MaxLength);

                // DataRow stores missing values as DBNull.Value, so a null from the entity or from
                // the converter is replaced with it.
                row[col.ColumnName] = value ?? DBNull.Value;
            }
            table.Rows.Add(row);
        }

        return table;
    }

    private static SqlConnection GetSqlConnection(Microsoft.EntityFrameworkCore.DbContext dbContext)
    {
        // Only a SQL Server connection can feed SqlBulkCopy; for any other provider, the exception
        // message names the actual connection type.
        return dbContext.Database.GetDbConnection() as SqlConnection
            ?? throw new InvalidOperationException(
                $"BulkInsert requires a SQL Server connection. " +
                $"Current connection type: {dbContext.Database.GetDbConnection().GetType().Name}");
    }

    private static void ConfigureAndMapBulkCopy(SqlBulkCopy bulkCopy, string tableName, DataTable table)
    {
        bulkCopy.DestinationTableName = tableName;
        // A timeout of 0 removes the time limit, so large loads are not cut off at the SqlBulkCopy
        // default of 30 seconds.
        bulkCopy.BulkCopyTimeout = 0;

        // Each DataTable column maps to the destination column of the same name, so the copy
        // matches columns by name rather than by position. Those names come from the EF mapping
        // and must match the table's column names.
        foreach (DataColumn col in table.Columns)
            bulkCopy.ColumnMappings.Add(col.ColumnName, col.ColumnName);
    }

    #endregion
}
