using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.Maintenance;

/// <summary>
/// Represents a command to save the file import configuration.
/// </summary>
/// <param name="FileImportConfiguration">The file import configuration.</param>
public record SaveFileImportConfigurationCommand(FileImportConfiguration FileImportConfiguration) : IRequest;
