/*
 * Enumerates VBD types through VbdTypeConverter; Cd 1, Disk 2, Floppy 3.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(VbdTypeConverter))]
public enum VbdType
{
    Unknown = 0,
    Cd,
    Disk,
    Floppy
}
