using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using Miletra.Discovery.Common.Messaging;
using Miletra.FluentResults;
using Serilog.Events;

namespace Miletra.Discovery.Hub.Application.Contracts.Logging;

/// <summary>
/// Parses one log file into a list of log events.
/// </summary>
public record ParseLogFileCommand(LogFileInfo LogFile) : IRequest<IList<LogEvent>> { }

/// <summary>
/// Forwards a batch of log events; Batch may be lazily evaluated.
/// </summary>
public record EmitBatchCommand(IEnumerable<LogEvent> Batch) : IRequest { }

/// <summary>
/// SensorId is optional, settable only at initialization, and defaults to null.
/// </summary>
[ExcludeFromCodeCoverage]
public record LogFileInfo(string ApplicationName, IFileInfo FileInfo)
{
    /// <summary>
    /// Creates a string representation of the LogFileInfo object.
    /// </summary>
    public override string ToString() => $"{ApplicationName}: {FileName}";

    /// <summary>
    /// Gets the filename of the log file.
    /// </summary>
    public string FileName => FileInfo.Name;

    /// <summary>
    /// Gets or sets the unique identifier of the sensor associated with the log file.
    /// </summary>
    public Guid? SensorId { get; init; } = null;
}
