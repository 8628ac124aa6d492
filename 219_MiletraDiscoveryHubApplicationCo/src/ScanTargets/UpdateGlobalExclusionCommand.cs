/*
 * Request record carrying a whole GlobalExclusion for update; unlike the add command, it declares
 * no response value.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Models;
using Miletra.Discovery.Model.Scan;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.ScanTargets;

public record UpdateGlobalExclusionCommand(GlobalExclusion GlobalExclusion) : IRequest;
