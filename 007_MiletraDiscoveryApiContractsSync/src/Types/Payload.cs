/*
 * Protobuf message carrying a byte array tagged with format, schema, version and a size value.
 */
using System;
using ProtoBuf;

namespace Miletra.Discovery.Api.Contracts.Syncer.Types;

[ProtoContract]
public class Payload
{
	[ProtoMember(1)]
	public string Format { get; set; } = string.Empty;

	[ProtoMember(2)]
	public string Schema { get; set; } = string.Empty;

	[ProtoMember(3)]
	public string Version { get; set; } = string.Empty;

	[ProtoMember(4)]
	public long OriginalSize { get; set; }

	[ProtoMember(5)]
	public byte[] Data { get; set; } = Array.Empty<byte>();
}
