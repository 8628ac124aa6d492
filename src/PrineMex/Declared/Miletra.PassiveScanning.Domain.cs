// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.PassiveScanning.Domain;

public enum CaptureProtocol { Smb, VmwareEsxi, VmwareVcenter, Wmi, NetbiosData, SnmpData, RawSshBanner, RawTelnetBanner, DnsSdServices, UPNPData, OpenPortData, DomainCachedCredential, LocalCachedCredential, Http, Ftp, MacAgent, LinuxAgent }

public enum EDeviceState { Active }

public partial class FingerPrintCollection
{
    public System.Collections.Generic.Dictionary<Miletra.PassiveScanning.Domain.CaptureProtocol, string> FingerPrints { get; set; }
}

public partial interface ITsysDomainExcludeCachedRow
{
    string Id { get; set; }
}
