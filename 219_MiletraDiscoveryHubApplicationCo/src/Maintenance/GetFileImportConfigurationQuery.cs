/*
 * Defines a request with no fields whose declared response type is FileImportConfiguration.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.Maintenance;

public record GetFileImportConfigurationQuery : IRequest<FileImportConfiguration>;
