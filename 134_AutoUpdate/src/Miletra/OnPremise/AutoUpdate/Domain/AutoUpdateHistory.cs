/*
 * Entity recording one installation with its version, description, status and installation date,
 * optionally linked to a WebsiteInstall through WebsiteInstallId and its navigation property.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Miletra.OnPremise.AutoUpdate.Domain;

public class AutoUpdateHistory
{
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public int AutoUpdateHistoryId { get; set; }

    public required string Version { get; set; }

    public required string Description { get; set; }

    public string? ScanServer { get; set; }

    public int? WebsiteInstallId { get; set; }

    public WebsiteInstall? WebsiteInstall { get; set; }

    public DateTime InstallationDate { get; set; }

    public required string Status { get; set; }
}
