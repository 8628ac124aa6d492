namespace Miletra.Protocols.OT.Common.Model;

/// <summary>Transport a protocol client speaks.</summary>
public enum NetworkProtocol
{
    Tcp = 0,
    Udp = 1,
}
