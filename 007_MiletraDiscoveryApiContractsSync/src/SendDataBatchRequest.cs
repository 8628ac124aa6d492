/*
 * Groups several SendDataRequest items into one batched request.
 */
using ProtoBuf;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class SendDataBatchRequest
{
    [ProtoMember(1)]
    public List<SendDataRequest> Items { get; set; } = new();
}
