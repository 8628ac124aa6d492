// Missing product code (Miletra.Discovery.Common.Exceptions), written from its callers in 217 and 220.
namespace Miletra.Discovery.Common.Exceptions;

public class LicenseException(string message) : Exception(message);

/// <summary>An entity looked up by id is not in the database.</summary>
public class DataNotFoundException(Guid id, string name) : Exception($"{name} with id {id} was not found.")
{
    public Guid Id { get; } = id;
}
