using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

/// <summary>
/// Enumerates eleven VDI types besides Unknown through VdiTypeConverter; System is 1 and
/// CbtMetadata 11.
/// </summary>
[JsonConverter(typeof(VdiTypeConverter))]
public enum VdiType
{
    Unknown = 0,
    System,
    User,
    Ephemeral,
    Suspend,
    Crashdump,
    HaStatefile,
    Metadata,
    RedoLog,
    Rrd,
    PvsCache,
    CbtMetadata
}
