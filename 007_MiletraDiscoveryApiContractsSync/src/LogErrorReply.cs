using ProtoBuf;
using Miletra.Discovery.Api.Contracts.Syncer.Types;

namespace Miletra.Discovery.Api.Contracts.Syncer;

/// <summary>
/// LogErrorReply represents the response of an error logging request
/// </summary>
[ProtoContract]
public class LogErrorReply : IReply
{
    /// <summary>
    /// Indicates the result of the request
    /// </summary>
    [ProtoMember(1)]
    public ReplyResult ResultInfo { get; set; } = new();
}
