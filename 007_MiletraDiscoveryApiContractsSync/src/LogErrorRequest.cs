/*
 * Reports one log entry from a named process, with level, message and stack trace all sent as
 * free-form strings.
 */
using ProtoBuf;
using Miletra.Discovery.Api.Contracts.Syncer.Types;

namespace Miletra.Discovery.Api.Contracts.Syncer;

[ProtoContract]
public class LogErrorRequest
{
    [ProtoMember(1)] public Header Header { get; set; } = new();
    [ProtoMember(2)] public string Process { get; set; } = string.Empty;
    /// <summary>
    /// Because LogLevel is a string, this contract enforces no fixed set of levels.
    /// </summary>
    [ProtoMember(3)] public string LogLevel { get; set; } = string.Empty;
    [ProtoMember(4)] public string Message { get; set; } = string.Empty;
    [ProtoMember(5)] public string StackTrace { get; set; } = string.Empty;
}
