// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.PassiveScanning;

public partial interface IPacketForwardingSettings
{
}
