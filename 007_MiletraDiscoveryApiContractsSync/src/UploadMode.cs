/*
 * Protobuf enum of two upload modes; Single implicitly equals zero, the default.
 */
using ProtoBuf;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public enum UploadMode
{
	[ProtoEnum]
	Single,

	[ProtoEnum]
	Multipart
}
