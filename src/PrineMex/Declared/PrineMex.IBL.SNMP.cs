// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.SNMP;

public partial interface ISnmpInterfaceManager
{
    bool IsUplink(object interfaceInfo, object asServer);
    void SuppressIndirectlyConnectedDevices(object snmpInterfaceInfo, object asServer, Miletra.EF.Toolkit.IDbContext dbContext);
}
