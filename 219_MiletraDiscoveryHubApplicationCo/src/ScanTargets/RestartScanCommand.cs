/*
 * Request record naming one scan target by Guid to restart; the untyped IRequest declares no
 * response value.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Hub.Application.Contracts.Models;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.ScanTargets;

public record RestartScanCommand(Guid ScanTargetId) : IRequest;
