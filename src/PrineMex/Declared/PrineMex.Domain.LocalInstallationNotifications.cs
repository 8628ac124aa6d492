// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.LocalInstallationNotifications;

public partial interface ILocalInstallationNotifications
{
}

public partial interface IPepperRotator
{
}

public partial class LocalInstallationNotifications : PrineMex.Domain.LocalInstallationNotifications.ILocalInstallationNotifications
{
}
