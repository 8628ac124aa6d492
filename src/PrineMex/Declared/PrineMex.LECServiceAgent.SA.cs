// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.LECServiceAgent.SA;

public partial class AssetMessageHandler
{
}

public partial interface ILecMessageHandlerFactory
{
}

public partial interface IMessageHandler
{
}

public partial class LecMessageHandlerFactory : PrineMex.LECServiceAgent.SA.ILecMessageHandlerFactory
{
}

public partial class NtlogMessageManager : PrineMex.IBL.DriverScanning.INtlogMessageManager
{
}

public partial class SafePassiveFingerprintResolver : PrineMex.LECServiceAgent.Interfaces.ISA.ISafePassiveFingerprintResolver
{
}
