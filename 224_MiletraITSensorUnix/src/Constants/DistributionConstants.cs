namespace Miletra.IT.Sensor.Unix.Constants;

/// <summary>
/// Specifies the OS types defined in the backend.
/// If this file gets changed please apply the same changes to the backend.
/// </summary>
public static partial class DistributionConstants
{
    /// <summary>
    /// Distributions that are Debian based
    /// </summary>
    public static readonly ImmutableList<string> DebianBasedDistributions =
    [
        UnixDistributionTypeConstants.Ubuntu,
        UnixDistributionTypeConstants.Raspbian,
        UnixDistributionTypeConstants.Debian,
        UnixDistributionTypeConstants.Kali
    ];

    /// <summary>
    /// Distributions that are RedHat based
    /// </summary>
    public static readonly ImmutableList<string> RedHatBasedDistributions =
    [
        UnixDistributionTypeConstants.AwsLinux,
        UnixDistributionTypeConstants.AmazonLinux,
        UnixDistributionTypeConstants.Fedora,
        UnixDistributionTypeConstants.CentOS,
        UnixDistributionTypeConstants.RedHat,
        UnixDistributionTypeConstants.OracleServer
    ];

    /// <summary>
    /// Distribution that is Solaris
    /// </summary>
    public static readonly string SolarisDistribution = UnixDistributionTypeConstants.Solaris;
}
