#nullable enable
namespace Miletra.XenApi.Model
{
    /// <summary>
    /// A session
    /// </summary>
    public sealed class Session : XenObject
    {
    }
}
