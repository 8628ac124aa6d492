using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore.Query;

namespace Miletra.EF.Toolkit;

/// <summary>
/// Interface for generic repository
/// </summary>
/// <typeparam name="T">The entity for which to create a repository</typeparam>
public interface IGenericRepository<T> : IRepository where T : class
{
    // retrieve

    IQueryable<T> GetDbSet(IDbContext context);
    /// <summary>
    /// Loads every row of the table into memory; use FindBy or GetDbSet to filter on the database
    /// side.
    /// </summary>
    IList<T> GetAll(IDbContext context);
    Task<IList<T>> GetAllAsync(IDbContext context, CancellationToken cancellationToken = default);
    T FindById(object id, IDbContext context);
    Task<T> FindByIdAsync(object id, IDbContext context, CancellationToken cancellationToken = default);
    /// <summary>
    /// The array overload is for keys made of several values; the single-object overload takes one
    /// key value.
    /// </summary>
    T FindById(object[] ids, IDbContext context);
    Task<T> FindByIdAsync(object[] ids, IDbContext context, CancellationToken cancellationToken = default);
    IList<T> FindBy(Expression<Func<T, bool>> predicate, IDbContext context);
    Task<IList<T>> FindByAsync(Expression<Func<T, bool>> predicate, IDbContext context, CancellationToken cancellationToken = default);
    /// <summary>
    /// These return entities the context does not track, so changing them has no effect on a later
    /// save unless they are attached again.
    /// </summary>
    IList<T> FindByAsNoTracking(Expression<Func<T, bool>> predicate, IDbContext context);
    Task<IList<T>> FindByAsNoTrackingAsync(Expression<Func<T, bool>> predicate, IDbContext context, CancellationToken cancellationToken = default);
    T FirstOrDefault(IDbContext context);
    Task<T> FirstOrDefaultAsync(IDbContext context, CancellationToken cancellationToken = default);
    T FirstOrDefault(Expression<Func<T, bool>> predicate, IDbContext context);
    Task<T> FirstOrDefaultAsync(Expression<Func<T, bool>> predicate, IDbContext context, CancellationToken cancellationToken = default);
    bool Any(Expression<Func<T, bool>> predicate, IDbContext context);
    Task<bool> AnyAsync(Expression<Func<T, bool>> predicate, IDbContext context, CancellationToken cancellationToken = default);
    // insert

    T Add(T entity, IDbContext context);
    Task<T> AddAsync(T entity, IDbContext context, CancellationToken cancellationToken = default);
    /// <summary>
    /// The generic overload returns the derived type, so callers keep the concrete type without
    /// casting.
    /// </summary>
    TDerived Add<TDerived>(TDerived entity, IDbContext context) where TDerived : class, T;
    Task<TDerived> AddAsync<TDerived>(TDerived entity, IDbContext context, CancellationToken cancellationToken = default) where TDerived : class, T;

    IEnumerable<T> AddRange(IEnumerable<T> entity, IDbContext context);
    Task<IEnumerable<T>> AddRangeAsync(IEnumerable<T> entity, IDbContext context, CancellationToken cancellationToken = default);
    IList<T> GetAllAsNoTracking(IDbContext context);
    Task<IList<T>> GetAllAsNoTrackingAsync(IDbContext context, CancellationToken cancellationToken = default);

    // update

    /// <summary>
    /// Add or update an entity.
    /// </summary>
    /// <param name="entity">The entity passed in should hold the key properties to match an existing entity. If 
    /// a match is found the current DB state of this entity is loaded and set to Modified. If no match is found, the
    /// entity is added.
    /// 
    /// Note the the actual values are checked, so if a row is changed, then the state of the entity is set
    /// to Modified. If the values in the passed in entity match the DB values and the entity was found in the
    /// DB, no updates are executed.
    /// 
    /// Note that the entity (or the entities in its reference tree) can override the Equals and GetHashCode
    /// methods to prevent unneccessary updates.
    /// 
    /// Also note, that if the Id / primary key doesn't uniquely identify an entity (e.g. timestamp property) you
    /// can override the GetAdditionalUniquenessProperties method in the entity to return the property names of the
    /// additional properties that need to match (e.g. internal id). See Tests.</param>
    /// <param name="context">The db context to use</param>
    /// <returns>The updated entity</returns>
    T AddOrUpdate(T entity, IDbContext context);
    /// <summary>
    /// Uses the same key matching, value comparison and uniqueness rules as AddOrUpdate.
    /// </summary>
    Task<T> AddOrUpdateAsync(T entity, IDbContext context, CancellationToken cancellationToken = default);
    IEnumerable<T> AddOrUpdateRange(IEnumerable<T> entities, IDbContext context);
    Task<IEnumerable<T>> AddOrUpdateRangeAsync(IEnumerable<T> entities, IDbContext context, CancellationToken cancellationToken = default);
    T Update(T entity, IDbContext context);
    Task<T> UpdateAsync(T entity, IDbContext context, CancellationToken cancellationToken = default);
    T Update(T entity, T updateEntity, IDbContext context);
    Task<T> UpdateAsync(T entity, T updateEntity, IDbContext context, CancellationToken cancellationToken = default);
    TDerived Update<TDerived>(TDerived entity, TDerived updateEntity, IDbContext context) where TDerived : class, T;
    Task<TDerived> UpdateAsync<TDerived>(TDerived entity, TDerived updateEntity, IDbContext context, CancellationToken cancellationToken = default) where TDerived : class, T;
    /// <summary>
    /// Every expression in the array must have the same value type TValue. To mix types, call this
    /// once per type or use UpdateProperty.
    /// </summary>
    T UpdateProperties<TValue>(T entity, Expression<Func<T, TValue>>[] propertyExpressions, IDbContext context);
    Task<T> UpdatePropertiesAsync<TValue>(T entity, Expression<Func<T, TValue>>[] propertyExpressions, IDbContext context, CancellationToken cancellationToken = default);
    T UpdateProperty<TValue>(T entity, Expression<Func<T, TValue>> propertyExpression, TValue value,
        IDbContext context);

    Task<T> UpdatePropertyAsync<TValue>(T entity, Expression<Func<T, TValue>> propertyExpression, TValue value,
        IDbContext context, CancellationToken cancellationToken = default);
    /// <summary>
    /// Remove an entity, immediately execute the delete
    /// </summary>
    /// <param name="entity">The entity to delete (should at least have it's Id/Pk(s) set)</param>
    /// <param name="context">The db context to use</param>
    /// <returns>The entity you passed in</returns>
    T RemoveAndSave(T entity, IDbContext context);
    Task<T> RemoveAndSaveAsync(T entity, IDbContext context, CancellationToken cancellationToken = default);
    /// <summary>
    /// Keys are property names given as strings, so a renamed property is not caught at compile
    /// time. All values share the single type TValue.
    /// </summary>
    T UpdateMultipleProperties<TValue>(T entity, Dictionary<string, TValue> properties, IDbContext context);
    Task<T> UpdateMultiplePropertiesAsync<TValue>(T entity, Dictionary<string, TValue> properties, IDbContext context, CancellationToken cancellationToken = default);
    /// <summary>
    /// TProperty is limited to classes; collection navigations also qualify because collections are
    /// reference types.
    /// </summary>
    void LoadReferenced<TEntity, TProperty>(TEntity entity, Expression<Func<TEntity, TProperty>> navigationProperty, IDbContext context)
        where TEntity : class
        where TProperty : class;
    Task LoadReferencedAsync<TEntity, TProperty>(TEntity entity, Expression<Func<TEntity, TProperty>> navigationProperty, IDbContext context, CancellationToken cancellationToken = default) 
        where TEntity : class
        where TProperty : class;

    // db-side deletes and updates

    /// <summary>
    /// Delete all entities that match <paramref name="predicate"/> directly in the database
    /// without loading them into the ChangeTracker. More efficient than RemoveRange + SaveChanges
    /// for set-based deletes.
    ///
    /// Note: bypasses ChangeTracker listeners and EF concurrency tokens.
    /// </summary>
    int ExecuteDelete(Expression<Func<T, bool>> predicate, IDbContext context);
    /// <summary>
    /// Has the same caveats as ExecuteDelete: it skips change-tracker listeners and concurrency
    /// tokens.
    /// </summary>
    Task<int> ExecuteDeleteAsync(Expression<Func<T, bool>> predicate, IDbContext context, CancellationToken cancellationToken = default);

    /// <summary>
    /// Update all entities that match <paramref name="predicate"/> directly in the database
    /// without loading them into the ChangeTracker. More efficient than loading, modifying
    /// and saving entities for set-based updates.
    ///
    /// <paramref name="setPropertyCalls"/> receives an <see cref="Microsoft.EntityFrameworkCore.Query.UpdateSettersBuilder{T}"/>
    /// on which you can call chainable <c>.SetProperty(expr, value)</c> overloads:
    /// <code>
    /// ExecuteUpdate(
    ///     p => p.Status == "Pending",
    ///     s => s.SetProperty(p => p.Status, "Shipped").SetProperty(p => p.ShippedAt, DateTime.UtcNow),
    ///     context);
    /// </code>
    ///
    /// <para>
    /// Note: bypasses ChangeTracker listeners and does NOT bump concurrency tokens
    /// (rowversion / [Timestamp]) or soft-delete columns — only the properties you set are updated.
    /// </para>
    /// </summary>
    int ExecuteUpdate(
        Expression<Func<T, bool>> predicate,
        Action<UpdateSettersBuilder<T>> setPropertyCalls,
        IDbContext context);

    /// <summary>
    /// Has the same caveats as ExecuteUpdate: only the set properties change, and concurrency
    /// tokens are not bumped.
    /// </summary>
    Task<int> ExecuteUpdateAsync(
        Expression<Func<T, bool>> predicate,
        Action<UpdateSettersBuilder<T>> setPropertyCalls,
        IDbContext context,
        CancellationToken cancellationToken = default);

    // bulk insert

    /// <summary>
    /// Bulk-insert a collection of new entities.
    ///
    /// <para>
    /// Caller is responsible for setting foreign keys explicitly — reference navigations
    /// pushed onto each entity are NOT cascaded server-side. Eager-load whatever you need
    /// before constructing each entity.
    /// </para>
    /// </summary>
    void BulkInsert(IEnumerable<T> entities, IDbContext context);
    /// <summary>
    /// Has the same rule as BulkInsert: foreign keys must be set explicitly on every entity.
    /// </summary>
    Task BulkInsertAsync(IEnumerable<T> entities, IDbContext context, CancellationToken cancellationToken = default);
}
