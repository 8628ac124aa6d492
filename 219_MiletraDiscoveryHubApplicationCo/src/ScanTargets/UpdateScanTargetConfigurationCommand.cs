/*
 * Defines a request carrying one scan target configuration that implements both the plain request
 * interface and the Result-typed one.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.Scan;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.ScanTargets;


public record UpdateScanTargetConfigurationCommand(ScanTargetConfiguration ScanTarget) : IRequest, IRequest<Result>;
