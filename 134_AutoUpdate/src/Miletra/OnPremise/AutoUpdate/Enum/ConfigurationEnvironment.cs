/*
 * Lists environments with explicit values; AllEnvironments is 0, the default.
 */
namespace Miletra.OnPremise.AutoUpdate.Enum;

public enum ConfigurationEnvironment
{
    AllEnvironments = 0,
    Production = 1,
    Staging = 2,
    Acceptance = 3,
    Development = 4
}
