namespace Miletra.EF.Toolkit;

/// <summary>
/// Resolves a concurrency exception.
/// </summary>
public interface IConcurrencyResolveStrategy
{
    /// <summary>
    /// Resolve concurrency exception.
    /// </summary>
    /// <param name="conflictingEntity">The entity that was tried to be persisted</param>
    /// <param name="databaseEntity">The database version of the entity (or null when it was deleted)</param>
    /// <returns>A resolved version of the entity</returns>
    object? ResolveConcurrencyException(object conflictingEntity, object? databaseEntity);
}
