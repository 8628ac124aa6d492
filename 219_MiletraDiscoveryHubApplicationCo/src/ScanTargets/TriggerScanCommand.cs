/*
 * Request record carrying one scan target Guid, marked with GenerateApiEndpoint under the key
 * trigger-scantarget.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.ScanTargets;

[GenerateApiEndpoint("trigger-scantarget")]
public record TriggerScanCommand(Guid ScanTargetId) : IRequest;
