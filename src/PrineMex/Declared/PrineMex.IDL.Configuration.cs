// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.Configuration;

public partial interface ICleanupConfigurationRepository
{
}

public partial interface ILdapConfigurationRepository
{
}
