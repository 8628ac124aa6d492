/*
 * Distinguishes an ordinary component update from a self-update.
 */
namespace Miletra.OnPremise.AutoUpdate.Enum;

public enum ComponentUpdateType
{
    Update,

    SelfUpdate
}
