/*
 * Protobuf reply message pairing a result descriptor with a long size value.
 */
namespace Miletra.Discovery.Api.Contracts.Syncer
{
    [global::ProtoBuf.ProtoContract()]
    public class SendScanFileReply : IReply
    {
        [global::ProtoBuf.ProtoMember(2)]
        public long Size { get; set; }

        /// <summary>
        /// Wire order follows tag numbers, not declaration order; the initializer keeps ResultInfo
        /// non-null before deserialization.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public global::Miletra.Discovery.Api.Contracts.Syncer.Types.ReplyResult ResultInfo { get; set; } = new global::Miletra.Discovery.Api.Contracts.Syncer.Types.ReplyResult();

    }

}
