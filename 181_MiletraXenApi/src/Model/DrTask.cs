using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

/// <summary>
/// Represents a task record for disaster recovery.
/// </summary>
public sealed class DrTask : XenObject
{
}
