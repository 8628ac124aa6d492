/*
 * Lists installer run modes; Default is the enum's default value 0.
 */
namespace Miletra.OnPremise.AutoUpdate.Enum;

public enum InstallerRunMode
{
    Default,
    AutoUpdate
}
