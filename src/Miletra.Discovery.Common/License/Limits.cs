// Missing product code (Miletra.Discovery.Common.License.Limit), written from MiletraLicense and CounterLimit.
namespace Miletra.Discovery.Common.License.Limit;

public interface ILimit
{
    bool IsOverLimit();
}

/// <summary>A limit that does not count: always over (or never over) as it was made.</summary>
public class DummyLimit(bool isOverLimit) : ILimit
{
    public bool IsOverLimit() => isOverLimit;
}
