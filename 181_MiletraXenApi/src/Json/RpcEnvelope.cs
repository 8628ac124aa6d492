/*
 * Maps one JSON-RPC reply: id, jsonrpc string, and result and error kept as raw JsonElement
 * values, which stay Undefined when absent.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Json;

sealed class RpcEnvelope
{
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("jsonrpc")]
    public string? JsonRpc { get; set; }

    [JsonPropertyName("result")]
    public JsonElement Result { get; set; }

    [JsonPropertyName("error")]
    public JsonElement Error { get; set; }
}
