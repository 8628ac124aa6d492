namespace Miletra.Protocols.OT.Common.NetworkProtocols;

/// <summary>The bytes one request got back.</summary>
public sealed record Response(byte[] Data)
{
    public int Length => Data.Length;
}
