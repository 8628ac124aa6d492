using ProtoBuf;
using Miletra.Discovery.Api.Contracts.Syncer.Types;

namespace Miletra.Discovery.Api.Contracts.Syncer;

/// <summary>
/// CredentialAckReply represents the response of a credential acknowledgement request
/// </summary>
[ProtoContract]
public class CredentialAckReply : IReply
{
    /// <summary>
    /// Indicates the result of the request
    /// </summary>
    [ProtoMember(1)]
    public ReplyResult ResultInfo { get; set; } = new();
}
