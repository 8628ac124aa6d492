/*
 * ICMPv4 type and code packed into one value: type in the high byte, code in the low byte.
 */
namespace Miletra.Packet.Crafting;

public enum IcmpV4TypeCode : ushort
{
    UnreachableHost = 0x0301,
    UnreachableProtocol = 0x0302,
    UnreachablePort = 0x0303,

    UnreachableNetworkProhibited = 0x030D,
    UnreachableHostProhibited = 0x030E,
    UnreachableCommunicationProhibited = 0x030F
}
