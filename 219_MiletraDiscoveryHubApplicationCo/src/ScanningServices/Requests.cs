/*
 * Request contracts for scan services: one command carrying a service type and a flag, one query
 * returning a list of ScanServiceInfo objects.
 */
using System;
using System.Collections.Generic;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.Scan;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.ScanningServices;

/// <summary>
/// Implements both IRequest and IRequest&lt;Result&gt;, so the command can be sent as either
/// request kind.
/// </summary>
public record SetScanServiceEnabledCommand(ScanServiceType ScanServiceType, bool Value) : IRequest, IRequest<Result>;

public record GetScanServicesQuery() : IRequest<List<ScanServiceInfo>>;

public class ScanServiceInfo
{
    public ScanServiceType ScanServiceType { get; set; }
    /// <summary>
    /// null! only silences the nullable warning; the property is still null until something assigns
    /// it.
    /// </summary>
    public string ServiceDisplayName { get; set; } = null!;
    public TimeSpan ServiceCycle { get; set; }
    public bool Enabled { get; set; }
}
