using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

/// <summary>
/// Represents a crashdump, or a record of a VM crash with a link to
/// the bulk data in a VDI.
/// </summary>
public sealed class Crashdump : XenObject
{
}
