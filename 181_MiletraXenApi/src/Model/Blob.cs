using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

/// <summary>
/// Represents a blob, or a binary opaque large object.
/// </summary>
public sealed class Blob : XenObject
{
}
