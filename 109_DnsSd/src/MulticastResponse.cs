using System.Net;
using Miletra.MacTools;

/// <summary>
/// A data-gram with a source IP-endpoint and optional MAC-address attached.
/// </summary>
/// <param name="Source">The IP-endpoint the data-gram was received from.</param>
/// <param name="Payload">The data-gram bytes.</param>
/// <param name="SourceMac">The MAC-address of the sender, when known.</param>
internal sealed record MulticastResponse(IPEndPoint Source, byte[] Payload, MacAddress? SourceMac = default);
