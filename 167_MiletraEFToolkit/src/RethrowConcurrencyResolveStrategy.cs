/*
 * Never resolves a conflict; it always returns null as the resolved entity.
 */
namespace Miletra.EF.Toolkit;
public sealed class RethrowConcurrencyResolveStrategy : IConcurrencyResolveStrategy
{
    public object? ResolveConcurrencyException(object conflictingEntity, object? databaseEntity) => null;
}
