/*
 * Positional records describing scan target and global exclusion requests. Each one pairs its
 * input values with its handler's result type through IRequest<T>. As records, they give value
 * equality and init-only properties from their constructor parameters, and none of them holds any
 * logic.
 */
using System;
using System.Collections.Generic;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;
using Miletra.Discovery.Model.Scan;

namespace Miletra.Discovery.Hub.Application.Contracts.ScanTargets;

public record TryGetScanTargetConfigurationByIdQuery(Guid ScanTargetId) : IRequest<ScanTargetConfiguration>;

/// <summary>
/// The id parameter is nullable, so a caller can pass null instead of a Guid.
/// </summary>
public record IsScanTargetNameInUseQuery(string Name, Guid? ScanTargetIdToExclude) : IRequest<bool>;

/// <summary>
/// FilterOnType defaults to ScanTargetType.NoTargetType, so a caller can construct this query
/// without arguments.
/// </summary>
public record GetScanTargetConfigurationsCountQuery(ScanTargetType FilterOnType = ScanTargetType.NoTargetType) : IRequest<int>;

public record GetScanTargetsTemplateQuery() : IRequest<string>;

public record GetScanTargetsForExportQuery() : IRequest<string>;

public record AnyScanTargetsForSensorTypeAvailableQuery(SensorType SensorType) : IRequest<bool>;

public record GetAllGlobalExclusionsQuery() : IRequest<IEnumerable<GlobalExclusion>>;

public record GetGlobalExclusionByIdQuery(Guid GlobalExclusionId) : IRequest<GlobalExclusion>;

public record IsGlobalExclusionNameInUseQuery(string Name, Guid? GlobalExclusionIdToExclude) : IRequest<bool>;
