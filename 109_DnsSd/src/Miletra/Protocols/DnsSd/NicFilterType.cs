/*
 * Which interface property a NicFilterRule value is compared against.
 */
namespace Miletra.Protocols.DnsSd
{
    public enum NicFilterType
    {
        Mac,
        Ip,
        Name,
        SystemInterfaceId
    }
}
