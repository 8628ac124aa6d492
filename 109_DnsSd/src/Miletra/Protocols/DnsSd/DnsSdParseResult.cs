/*
 * Reports whether parsing captured bytes yielded a DNS-SD response, or why not.
 */
namespace Miletra.Protocols.DnsSd
{
    public enum DnsSdParseResult
    {
        Success,
        InvalidPacket,
        NotDnsSd,
        NotDnsSdResponse
    }
}
