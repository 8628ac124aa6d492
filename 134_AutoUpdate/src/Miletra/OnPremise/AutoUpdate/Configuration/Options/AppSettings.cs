using Microsoft.Extensions.Configuration;

namespace Miletra.OnPremise.AutoUpdate.Configuration.Options;

public class AppSettings
{
    public const string AppSettingsSection = "appSettings";
    
    public bool MigrateToCloud { get; set; }

    public string MigrationItChannel { get; set; } = "stable";

    public string CloudEnvironment { get; set; } = "production";

    public string? GlobalSitesUrl { get; set; }

    public string PhoneHomeUrl { get; set; } = "www.phonehome.example/installation.aspx";
    
    /// <summary>
    /// Minimum gap, in hours, before the same failure is treated as a new one; no clamp is applied
    /// here, unlike the intervals below.
    /// </summary>
    public int MinimumHoursBetweenDuplicateFailures { get; set; } = 1;
    
    /// <summary>
    /// Defines how often (in hours) the AutoUpdate service will check for new updates. 
    /// </summary>
    public int VersionCheckIntervalHours { get; set; } = 1;
    
    /// <summary>
    /// Gets the interval at which the AutoUpdate service checks for new updates (clamped between 1 and 720 hours).
    /// </summary>
    public TimeSpan VersionCheckInterval => TimeSpan.FromHours(Math.Clamp(VersionCheckIntervalHours, 1, 720));

    /// <summary>
    /// The maximum amount of time (in minutes) the AutoUpdate service will wait before forcefully terminating the update process.
    /// Default: 120 minutes. Minimum: 10 minutes. Maximum: 1440 minutes (24 hours).
    /// </summary>
    public int InstallerTimeoutMinutes { get; set; } = 120;
    
    /// <summary>
    /// Gets the maximum time to wait for the installer in (clamped between 10 and 1440 minutes).
    /// </summary>
    public TimeSpan InstallerTimeout => TimeSpan.FromMinutes(Math.Clamp(InstallerTimeoutMinutes, 10, 1440));
}
