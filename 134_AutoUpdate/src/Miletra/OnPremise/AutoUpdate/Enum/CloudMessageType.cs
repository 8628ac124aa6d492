/*
 * Lists cloud message types, with Unknown as the default value 0.
 */
namespace Miletra.OnPremise.AutoUpdate.Enum;

public enum CloudMessageType
{
    Unknown,
    RevertMigration
}
