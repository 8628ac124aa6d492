using System.Text.Json.Serialization;

namespace Miletra.XenApi.Json;

/// <summary>Source-generated metadata for the JSON-RPC response envelope XenRpcClient reads.</summary>
[JsonSerializable(typeof(RpcEnvelope))]
internal sealed partial class RpcJsonContext : JsonSerializerContext;
