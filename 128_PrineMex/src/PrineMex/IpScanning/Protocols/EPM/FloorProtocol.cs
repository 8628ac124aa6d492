/*
 * Byte-valued protocol identifiers; each member's value is its wire code.
 */
namespace PrineMex.IpScanning.Protocols.EPM
{
    public enum FloorProtocol : byte
    {
        DOD_TCP = 7,
        DOD_UDP = 8,
        DOD_IP = 9,
        NamedPipes = 16,
        NetBIOS = 17,
        UUID = 13,
    }
}
