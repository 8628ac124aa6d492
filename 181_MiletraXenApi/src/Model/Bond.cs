using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

/// <summary>
/// Represents a bond of physical interfaces.
/// </summary>
public sealed class Bond : XenObject
{
}
