/*
 * Entity for auto-update settings and status, keyed by the database-generated identity
 * AutoUpdateId, holding an installation time frame start, an update type, status flags and
 * timestamps.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Miletra.OnPremise.AutoUpdate.Domain;

public class AutoUpdateConfig
{
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public int AutoUpdateId { get; set; }

    public DateTime AvailableUpdateInstallationTimeFrameStart { get; set; }

    public int AutoUpdateType { get; set; }

    public DateTime? LastChanged { get; set; }

    public bool IsAutoUpdateTriggeredByUser { get; set; }

    public bool IsAutoUpdateInstalling { get; set; }

    public DateTime? LastTimeCheckedForUpdates { get; set; }

    public bool IsFetcherCheckingForUpdates { get; set; }

    public string? PrimaryServer { get; set; }

    /// <summary>
    /// Defaults to a string of seven '0' characters.
    /// </summary>
    public string Days { get; set; } = "0000000";
}
