/*
 * Defines a request that carries one scan target configuration and expects a
 * ScanTargetConfiguration back, marked with GenerateApiEndpoint under the name "add-scantarget".
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Model.Scan;

namespace Miletra.Discovery.Hub.Application.Contracts.ScanTargets;

[GenerateApiEndpoint("add-scantarget", false, true)]
public record AddScanTargetConfigurationCommand(ScanTargetConfiguration ScanTarget) : IRequest<ScanTargetConfiguration>;
