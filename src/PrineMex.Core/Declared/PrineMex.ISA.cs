// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.ISA;

public interface ITsysIpLocations
{
    int GetLocationIdForIp(object ipAddress);
}

