using ProtoBuf;

namespace Miletra.Discovery.Api.Contracts.Syncer.Types;

/// <summary>
/// Outcome carried by every reply: success unless the sender says otherwise, with its error messages.
/// </summary>
[ProtoContract]
public class ReplyResult
{
    // always written: an unwritten false would read back as the default, success
    [ProtoMember(1, IsRequired = true)] public bool IsSuccess { get; set; } = true;

    [ProtoMember(2)] public List<string> ErrorMessages { get; set; } = [];
}
