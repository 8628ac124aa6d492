/*
 * Declares a parameterless export-content query record; IRequest<string> makes the requested
 * content a string.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.ImportExport;

public record GetExportContentQuery : IRequest<string>;
