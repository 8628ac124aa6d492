/*
 * Common header identifying the installation type, the entity type and id, and the source version;
 * request contracts embed it with a non-null default.
 */
using ProtoBuf;

namespace Miletra.Discovery.Api.Contracts.Syncer.Types;

[ProtoContract]
public class Header
{
    [ProtoMember(1)] public string InstallationType { get; set; } = string.Empty;

    [ProtoMember(2)] public string EntityType { get; set; } = string.Empty;

    [ProtoMember(3)] public string EntityId { get; set; } = string.Empty;

    [ProtoMember(4)] public string SourceVersion { get; set; } = string.Empty;
}
