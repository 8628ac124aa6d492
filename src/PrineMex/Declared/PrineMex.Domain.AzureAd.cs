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
    public static PrineMex.Domain.AzureAd.Schedule CreateSchedule(object ticks, long ticks1, int arg2, int arg3) => throw new NotImplementedException();
    public long GetNextSchedule(long initialTicksValue) => throw new NotImplementedException();
}
