// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.AzureAd;

public enum BlockStates { AD, Assets }

public enum DistributedLockMode { SingleAcquisition, WaitForLock }

public partial class HyperVGuest
{
    public System.Nullable<int> GuestAssetId { get; set; }
    public int Id { get; set; }
}

public partial class JoinTable
{
    public JoinTable(string arg0, string arg1) { }
    public JoinTable(string arg0, string arg1, string arg2) { }
    public JoinTable(string arg0, string arg1, string arg2, string arg3) { }
}

public partial class Schedule
{
    private long start, interval;
    /// <summary>Slots every <paramref name="ticks1"/> ticks from <paramref name="ticks"/> on.</summary>
    public static PrineMex.Domain.AzureAd.Schedule CreateSchedule(long ticks, long ticks1, int arg2, int arg3) => new() { start = ticks, interval = ticks1 };
    /// <summary>The first slot after <paramref name="initialTicksValue"/>.</summary>
    public long GetNextSchedule(long initialTicksValue) =>
        initialTicksValue < start ? start : start + ((initialTicksValue - start) / interval + 1) * interval;
}
