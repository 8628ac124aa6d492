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
    public System.Management.ConnectionOptions Options { get; set; } = new();
    // the registry method parameters and the registry class of this computer's connection
    public void Dispose()
    {
        foreach (var mbo in new[] { MboParamsBIN, MboParamsDword, MboParamsEnumKey, MboParamsEnumValues, MboParamsExpanded, MboParamsMulti, MboParamsQword, MboParamsString, Objregistry }) mbo?.Dispose();
    }
    // a REG_BINARY value through the computer's registry provider; null when there is none
    public byte[] GetBinaryValue(PrineMex.Utilities.RegHive hive, string key, string valueName)
    {
        using var input = Objregistry.GetMethodParameters("GetBinaryValue");
        input["hDefKey"] = (uint)hive;
        input["sSubKeyName"] = key;
        input["sValueName"] = valueName;
        using var result = InvokeRegistryMethod("GetBinaryValue", input, PrineMex.Interfaces.ScanUtils.DefaultInvokeOptions());
        return System.Convert.ToUInt32(result["ReturnValue"]) == 0 ? result["uValue"] as byte[] : null;
    }
    public System.Management.ManagementBaseObject InvokeRegistryMethod(string methodName, System.Management.ManagementBaseObject inParams, System.Management.InvokeMethodOptions options) => Objregistry.InvokeMethod(methodName, inParams, options);
}
