/*
 * Request acknowledging an operation on a credential for a source and site, with an optional error
 * flag and message.
 */
using ProtoBuf;
using Miletra.Discovery.Api.Contracts.Syncer.Types;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class CredentialAckRequest
{
    [ProtoMember(1)] public string SourceId { get; set; } = string.Empty;

    [ProtoMember(2)] public string CredentialId { get; set; } = string.Empty;

    [ProtoMember(3)] public string Operation { get; set; } = string.Empty;

    [ProtoMember(4)] public string Reason { get; set; } = string.Empty;

    [ProtoMember(5)] public Header Header { get; set; } = new();

    [ProtoMember(6)] public string SiteId { get; set; } = string.Empty;

    /// <summary>
    /// Error and ErrorMessage are independent fields, and nothing here requires a non-empty message
    /// to go with Error being true.
    /// </summary>
    [ProtoMember(7)] public bool Error { get; set; }

    [ProtoMember(8)] public string ErrorMessage { get; set; } = string.Empty;

    [ProtoMember(9)] public string TimeStamp { get; set; } = string.Empty;
}
