/*
 * Request message carrying the content to import as one string, without result.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.ImportExport;

public record ImportContentCommand(string Content) : IRequest;
