/*
 * Reports pending changes grouped by context, with a total count and a sync time.
 */
using ProtoBuf;
using Miletra.Discovery.Api.Contracts.Syncer.Types;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class SendPendingChangesRequest
{
    [ProtoMember(1)] public Header Header { get; set; } = new();

    /// <summary>
    /// TotalChanges is sent as its own field, and nothing here checks it against the grouped
    /// entries.
    /// </summary>
    [ProtoMember(2)] public int TotalChanges { get; set; }

    [ProtoMember(3)] public DateTime SyncedAt { get; set; }

    [ProtoMember(4)] public List<PendingChanges> PendingChangesByContext { get; set; } = new();
}
