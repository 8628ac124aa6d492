using System.Management;

namespace PrineMex.Utilities;

/// <summary>Runs WMI queries and disposes every object they returned when it is disposed.</summary>
public partial class ManagementObjectDisposer : IDisposable
{
    private readonly List<ManagementBaseObject> objects = [];

    public static EnumerationOptions DefaultEnumerationSettings { get; set; } = new() { ReturnImmediately = true, Rewindable = false };

    /// <summary>The query's objects on the scope (a ManagementScope; null is this computer), with the enumeration options given.</summary>
    public IEnumerable<ManagementObject> Get(string query, object omsWMI, object defaultEnumerationSettings)
    {
        var scope = omsWMI as ManagementScope ?? new ManagementScope(@"root\cimv2");
        using var searcher = new ManagementObjectSearcher(scope, new ObjectQuery(query), defaultEnumerationSettings as EnumerationOptions ?? DefaultEnumerationSettings);
        var found = searcher.Get().OfType<ManagementObject>().ToList();
        objects.AddRange(found);
        return found;
    }

    /// <summary>The query's objects on this computer.</summary>
    public IEnumerable<ManagementObject> Get(string query) => Get(query, null, DefaultEnumerationSettings);

    public static void DisposeOne(ManagementBaseObject mo) => mo?.Dispose();

    public void Dispose()
    {
        foreach (var mo in objects) DisposeOne(mo);
        objects.Clear();
    }
}
