/*
 * Protobuf-tagged asset cloud statuses, plus an interface for replies exposing result info.
 */
using ProtoBuf;

namespace Miletra.Discovery.Api.Contracts.Syncer;

using ResultInfo = Miletra.Discovery.Api.Contracts.Syncer.Types.ReplyResult;

public enum AssetCloudStatus
{
	/// <summary>
	/// Zero is the protobuf default, so an unset status reads as Unknown.
	/// </summary>
	[ProtoEnum]
	Unknown = 0,

	[ProtoEnum]
	Processed = 1,

	[ProtoEnum]
	NotFound = 2,

	[ProtoEnum]
	ProcessingFailed = 3
}

public interface IReply
{
	ResultInfo ResultInfo { get; }
}
