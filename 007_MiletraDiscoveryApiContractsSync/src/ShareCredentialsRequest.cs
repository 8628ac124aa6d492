/*
 * Request that shares credentials for a source and site, carrying an array of SharedCredential
 * entries plus an optional error flag and message. Each SharedCredential describes one credential
 * by its types, display name, cloud id, modification time, operation and message, and carries Key,
 * Nonce and Tag strings alongside Version and Format.
 */
using ProtoBuf;
using Miletra.Discovery.Api.Contracts.Syncer.Types;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class ShareCredentialsRequest
{
    [ProtoMember(1)] public string SourceId { get; set; } = string.Empty;

    [ProtoMember(2)] public Header Header { get; set; } = new();

    [ProtoMember(3)] public string SiteId { get; set; } = string.Empty;

    [ProtoMember(4)] public bool Error { get; set; }

    [ProtoMember(5)] public string ErrorMessage { get; set; } = string.Empty;

    [ProtoMember(6)] public SharedCredential[] CredentialsToShare { get; set; } = Array.Empty<SharedCredential>();
}

[ProtoContract]
public class SharedCredential
{
    [ProtoMember(1)] public string[] CredentialTypes { get; set; } = Array.Empty<string>();

    [ProtoMember(2)] public string DisplayName { get; set; } = string.Empty;

    [ProtoMember(3)] public string CloudId { get; set; } = string.Empty;

    /// <summary>
    /// The timestamp is stored as a string with no format check.
    /// </summary>
    [ProtoMember(4)] public string LastModifiedTimestamp { get; set; } = string.Empty;

    /// <summary>
    /// Unlike the other fields this one is nullable, so readers must handle a credential that has
    /// no metadata.
    /// </summary>
    [ProtoMember(5)] public Metadata? CredentialMetadata { get; set; }

    [ProtoMember(6)] public string Operation { get; set; } = string.Empty;

    [ProtoMember(7)] public string Message { get; set; } = string.Empty;

    [ProtoMember(8)] public string Key { get; set; } = string.Empty;

    [ProtoMember(9)] public string Nonce { get; set; } = string.Empty;

    [ProtoMember(10)] public string Tag { get; set; } = string.Empty;

    // Versioning and format fields
    [ProtoMember(11)] public string Version { get; set; } = string.Empty;

    [ProtoMember(12)] public string Format { get; set; } = string.Empty;
}
