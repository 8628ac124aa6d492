/*
 * Holds a datastore cluster's storage DRS settings, including its behaviour, interval and
 * utilization, latency and imbalance thresholds.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miletra.VCenterScanning.Domain;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class DatastoreClusterStorageDrs
{
    /// <summary>
    /// Enabled and IoLoadBalanceEnabled are non-nullable and default to false, while every later
    /// setting stays null when unset.
    /// </summary>
    public bool Enabled { get; set; }

    public bool IoLoadBalanceEnabled { get; set; }

    public string? DefaultVmBehaviour { get; set; }

    public int? LoadBalanceInterval { get; set; }

    public bool? DefaultIntraVmAffinity { get; set; }

    public int? SpaceUtilizationThreshold { get; set; }

    public int? MinSpaceUtilizationDifference { get; set; }

    public int? IoLatencyThreshold { get; set; }

    public int? IoLoadImbalanceThreshold { get; set; }
}
