using ProtoBuf;
using Miletra.Discovery.Api.Contracts.Syncer.Types;

namespace Miletra.Discovery.Api.Contracts.Syncer;

/// <summary>
/// Reply to ShareCredentialsRequest.
/// </summary>
[ProtoContract]
public class ShareCredentialsReply : IReply
{
    /// <summary>
    /// Indicates the result of the request
    /// </summary>
    [ProtoMember(1)]
    public ReplyResult ResultInfo { get; set; } = new();
}
