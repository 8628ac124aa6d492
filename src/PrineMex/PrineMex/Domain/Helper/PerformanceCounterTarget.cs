namespace PrineMex.Domain.Helper;

/// <summary>
/// A performance scanning target as the web console stores it (tsysPerformanceCounterTargets): switched on or off and scanned every
/// Interval minutes, by each scanning server on its own (its row in tsysPerformanceCounterTargetScans).
/// </summary>
public partial class PerformanceCounterTarget
{
    public bool Enabled { get; set; } = true;

    /// <summary>Minutes between scans.</summary>
    public int Interval { get; set; }

    /// <summary>Due when switched on and this server never scanned it, or its last scan is Interval minutes ago or more.</summary>
    public bool IsScanNow(string thisServer, System.DateTime databaseDateTime)
    {
        if (!Enabled) return false;
        var scan = PerformanceCounterTargetScans?.FirstOrDefault(e => string.Equals(e.ScanServer, thisServer, System.StringComparison.InvariantCultureIgnoreCase));
        return scan?.Lastscanned is not System.DateTime lastScanned || databaseDateTime - lastScanned >= System.TimeSpan.FromMinutes(Interval);
    }
}
