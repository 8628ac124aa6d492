/*
 * Holds a client key and an install key, attached to SharedCredential as its optional
 * CredentialMetadata.
 */
using ProtoBuf;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class Metadata
{
    [ProtoMember(1)] public string ClientKey { get; set; } = string.Empty;

    [ProtoMember(2)] public string InstallKey { get; set; } = string.Empty;
}
