/*
 * Enumerates network operations through NetworkOperationsConverter; Attaching is 1.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(NetworkOperationsConverter))]
public enum NetworkOperations
{
    Unknown = 0,
    Attaching
}
