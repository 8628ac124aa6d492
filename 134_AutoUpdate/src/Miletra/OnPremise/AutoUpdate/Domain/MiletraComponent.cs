/*
 * Enumerates four components; Website is 0 and so the default value.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain;

public enum MiletraComponent
{
    Website,
    Service,
    AutoUpdate,
    SelfUpdate
}
