/*
 * Batch reply holding one SendDataBatchItemResult per entity, each pairing an EntityId with its
 * own result, so items can succeed or fail independently.
 */
using ProtoBuf;
using Miletra.Discovery.Api.Contracts.Syncer.Types;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class SendDataBatchItemResult : IReply
{
    [ProtoMember(1)] public string EntityId { get; set; } = string.Empty;

    [ProtoMember(2)] public ReplyResult ResultInfo { get; set; } = new();
}

[ProtoContract]
public class SendDataBatchReply
{
    [ProtoMember(1)] public List<SendDataBatchItemResult> Results { get; set; } = new();
}
