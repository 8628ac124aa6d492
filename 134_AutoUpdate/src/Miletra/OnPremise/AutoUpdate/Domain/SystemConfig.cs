/*
 * Settings row keyed by a Config string that the application supplies, not the database. It also
 * holds an optional schema version, installation mode, license key, asset state and a first-run
 * flag.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Miletra.OnPremise.AutoUpdate.Enum;

namespace Miletra.OnPremise.AutoUpdate.Domain;

public class SystemConfig
{
    [System.ComponentModel.DataAnnotations.Key]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public string Config { get; set; } = string.Empty;

    public int? SchemaVersion { get; set; }
    public InstallationMode InstallationMode { get; set; }
    public string? LicenseKey { get; set; }
    public string? AssetState { get; set; }
    public bool Firstrun { get; set; }
}
