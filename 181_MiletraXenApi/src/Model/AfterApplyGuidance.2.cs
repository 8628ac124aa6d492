/*
 * Enumerates after-apply guidance values; JSON goes through AfterApplyGuidanceConverter, and the
 * default is Unknown.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(AfterApplyGuidanceConverter))]
public enum AfterApplyGuidance
{
    Unknown = 0,
    RestartHvm,
    RestartPv,
    RestartHost,
    RestartXapi
}
