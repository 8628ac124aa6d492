// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.HyperV;

public partial class HyperVLogScanResult
{
    public global::System.Collections.Generic.List<PrineMex.Domain.SQL_Server.HyperVLog> Logs { get; set; } = new();
}

public partial class HyperVVmInfo
{
    public int Enabledstate { get; set; }
    public int Healthstate { get; set; }
    public global::System.Collections.Generic.List<string> MacAddresses { get; set; } = new();
    public string Name { get; set; }
    public string SystemName { get; set; }
    public string TotalMemory { get; set; }
}
