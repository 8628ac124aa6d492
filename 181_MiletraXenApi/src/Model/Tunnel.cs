#nullable enable
namespace Miletra.XenApi.Model
{
    /// <summary>
    /// A network-level tunnel.
    /// </summary>
    public sealed class Tunnel : XenObject
    {
    }
}
