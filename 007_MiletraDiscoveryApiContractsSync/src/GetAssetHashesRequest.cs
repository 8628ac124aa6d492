/*
 * Asks for the hashes of the listed asset ids; the reply's Hashes dictionary is keyed by the same
 * Guid type.
 */
using ProtoBuf;

using Miletra.Discovery.Api.Contracts.Syncer.Types;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class GetAssetHashesRequest
{
    [ProtoMember(1)] public Header Header { get; set; } = new();
    [ProtoMember(2)] public List<Guid> AssetIds { get; set; } = new();
}
