/*
 * Names two JSON-RPC versions; V1 is zero, so it is the default.
 */
namespace Miletra.XenApi;

public enum JsonRpcVersion
{
    V1,
    V2
}
