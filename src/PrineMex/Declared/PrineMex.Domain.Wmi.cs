// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Wmi;

public partial class AssetWmiInfo : System.IDisposable
{
    public bool AddedToComputerQueue { get; set; }
    public System.Management.ManagementBaseObject MboParamsBIN { get; set; }
    public System.Management.ManagementBaseObject MboParamsDword { get; set; }
    public System.Management.ManagementBaseObject MboParamsEnumKey { get; set; }
    public System.Management.ManagementBaseObject MboParamsEnumValues { get; set; }
    public System.Management.ManagementBaseObject MboParamsExpanded { get; set; }
    public System.Management.ManagementBaseObject MboParamsMulti { get; set; }
    public System.Management.ManagementBaseObject MboParamsQword { get; set; }
    public System.Management.ManagementBaseObject MboParamsString { get; set; }
    public System.Management.ManagementClass Objregistry { get; set; }
    public System.Management.ManagementScope OmsRegistry { get; set; }
    public System.Management.ManagementScope OmsWMI { get; set; }
    public System.Management.ConnectionOptions Options { get; set; }
    public void Dispose() => throw new NotImplementedException();
    public byte[] GetBinaryValue(PrineMex.Utilities.RegHive hive, string keyPath, string valueName) => throw new NotImplementedException();
    public System.Management.ManagementBaseObject InvokeRegistryMethod(string methodName, System.Management.ManagementBaseObject inParams, System.Management.InvokeMethodOptions options) => throw new NotImplementedException();
}
