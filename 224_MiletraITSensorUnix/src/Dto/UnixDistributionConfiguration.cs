/*
 * Pairs a Unix distribution with an optional start and end version, and both bounds may be null.
 */
using System;
using Miletra.Discovery.Model.Proto.Sensor.Unix;

namespace Miletra.IT.Sensor.Unix.Dto;

public class UnixDistributionConfiguration
{
    public UnixDistribution Distribution { get; set; }
    public Version? StartVersion { get; set; }
    public Version? EndVersion { get; set; }
}
