/*
 * Request record carrying a GlobalExclusion to add; its declared response type is also
 * GlobalExclusion.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Models;
using Miletra.Discovery.Model.Scan;

namespace Miletra.Discovery.Hub.Application.Contracts.ScanTargets;

public record AddGlobalExclusionCommand(GlobalExclusion GlobalExclusion) : IRequest<GlobalExclusion>;
