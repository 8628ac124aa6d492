// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.SNMP;

public partial interface IOidManager
{
    PrineMex.Utilities.Strings.CustomSnmpByOidResponse Process(object assetIdNumeric, object snmpAssetType, object snmpManufacturer, object snmpModel, int arg4, PrineMex.Logging.SnmpProvider snmp, object ipAddress, string thisServer, Miletra.EF.Toolkit.IDbContext context);
}

public partial class SnmpInterfaceManager : PrineMex.IBL.SNMP.ISnmpInterfaceManager
{
    // an interface on which this server's threshold of devices or more was learned leads to further switches
    // (tsysASServers.NumberOfDevicesToSetInterfaceAsUplink, seeded at start, 4 by default)
    public bool IsUplink(object interfaceInfo, object asServer) =>
        ((PrineMex.Utilities.BaseClasses.InterfaceInfo)interfaceInfo).connectedDevices?.Count >= (((PrineMex.DL.Infrastructure.AsServer)asServer)?.NumberOfDevicesToSetInterfaceAsUplink ?? 4);
    public void SuppressIndirectlyConnectedDevices(object snmpInterfaceInfo, object asServer, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
}
