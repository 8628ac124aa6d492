// Missing product code (Miletra.Discovery.Model.Common), written from its callers in 220 and 221.
namespace Miletra.Discovery.Model.Common;

/// <summary>An entity identified by a Guid.</summary>
public interface IEntity
{
    Guid Id { get; set; }
}

/// <summary>Compares entities by their Id.</summary>
public class EntityEqualityComparer<T> : IEqualityComparer<T> where T : class, IEntity
{
    public bool Equals(T x, T y) => ReferenceEquals(x, y) || (x is not null && y is not null && x.Id == y.Id);

    public int GetHashCode(T obj) => obj.Id.GetHashCode();
}
