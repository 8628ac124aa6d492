/*
 * Tracks a website installation on one machine: its version, start time and last poll time in UTC,
 * plus an optional list of related update history entries. The database generates the id.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Miletra.OnPremise.AutoUpdate.Domain;

public class WebsiteInstall
{
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public int WebsiteInstallId { get; set; }

    public string MachineName { get; set; } = string.Empty;
    public string Version { get; set; } = string.Empty;
    public DateTime StartedUtc { get; set; }
    public DateTime LastPolledUtc { get; set; }
    public List<AutoUpdateHistory>? AutoUpdateHistory { get; set; }
}
