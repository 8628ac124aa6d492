/*
 * One data item: a Header identifying the installation, entity and source version, plus its
 * Payload.
 */
using ProtoBuf;
using Miletra.Discovery.Api.Contracts.Syncer.Types;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class SendDataRequest
{
    [ProtoMember(1)] public Header Header { get; set; } = new();

    [ProtoMember(2)] public Payload Payload { get; set; } = new();
}
