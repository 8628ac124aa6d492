// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.SNMP;

public partial interface IOidManager
{
    PrineMex.Utilities.Strings.CustomSnmpByOidResponse Process(object assetIdNumeric, object snmpAssetType, object snmpManufacturer, object snmpModel, int arg4, PrineMex.Logging.SnmpProvider snmp, object ipAddress, string thisServer, Miletra.EF.Toolkit.IDbContext context);
}

public partial class SnmpInterfaceManager : PrineMex.IBL.SNMP.ISnmpInterfaceManager
{
    public bool IsUplink(object interfaceInfo, object asServer) => throw new NotImplementedException();
    public void SuppressIndirectlyConnectedDevices(object snmpInterfaceInfo, object asServer, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
}
