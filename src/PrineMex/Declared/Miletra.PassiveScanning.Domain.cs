// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.PassiveScanning.Domain;

public enum CaptureProtocol { Smb, VmwareEsxi, VmwareVcenter, Wmi, NetbiosData, SnmpData, RawSshBanner, RawTelnetBanner, DnsSdServices, UPNPData, OpenPortData, DomainCachedCredential, LocalCachedCredential, Http, Ftp, MacAgent, LinuxAgent }

// tblAssetCustom.State: tblState's Active is 1
public enum EDeviceState { Active = 1 }

public partial class FingerPrintCollection
{
    public System.Collections.Generic.Dictionary<Miletra.PassiveScanning.Domain.CaptureProtocol, string> FingerPrints { get; set; }
}

public partial interface ITsysDomainExcludeCachedRow
{
    string Id { get; set; }
}
