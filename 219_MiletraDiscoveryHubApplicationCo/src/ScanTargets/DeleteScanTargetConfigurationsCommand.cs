/*
 * Defines a request holding two lists of Guids, scan target ids and sensor ids, marked with
 * GenerateApiEndpoint as "delete-scantargets" and implementing both the plain and Result-typed
 * request interfaces.
 */
using System;
using System.Collections.Generic;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.ScanTargets;

[GenerateApiEndpoint("delete-scantargets", false, true)]
public record DeleteScanTargetConfigurationsCommand(List<Guid> ScanTargetIds, List<Guid> SensorIds) : IRequest, IRequest<Result>;
