/*
 * Request record naming one global exclusion by Guid for deletion, with no typed response.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Models;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.ScanTargets;

public record DeleteGlobalExclusionCommand(Guid GlobalExclusionId) : IRequest;
