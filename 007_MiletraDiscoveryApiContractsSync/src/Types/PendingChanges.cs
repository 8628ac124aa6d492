/*
 * Protobuf message pairing a context string with a total count and a sync timestamp.
 */
using System;
using ProtoBuf;

namespace Miletra.Discovery.Api.Contracts.Syncer.Types;

[ProtoContract]
public class PendingChanges
{
	[ProtoMember(1)]
	public string Context { get; set; } = string.Empty;

	[ProtoMember(2)]
	public int Total { get; set; }

	[ProtoMember(3)]
	public DateTime SyncedAt { get; set; }
}
