/*
 * One interface filter: the property kind compared, the expected value, and an optional scope id.
 */
namespace Miletra.Protocols.DnsSd
{
    public record NicFilterRule(
        NicFilterType FilterType,
        string FilterValue,
        ulong ScopeId = 0);
}
