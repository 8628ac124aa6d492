/*
 * Records the outcome of each prerequisite check run before a migration, as a
 * PrerequisiteResultStatus per check, together with a database-generated id and the time the
 * checks ended.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Miletra.OnPremise.AutoUpdate.Enum;

namespace Miletra.OnPremise.AutoUpdate.Domain.Migration;

public class NetworkDiscoveryMigrationPrerequisitesResult
{
    /// <summary>
    /// Key plus Identity makes the database assign this id on insert, and init keeps code from
    /// changing it later.
    /// </summary>
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public int NetworkDiscoveryMigrationPrerequisitesId { get; init; }
    public DateTime Ended { get; set; }
    public PrerequisiteResultStatus MinimumSchemaVersion { get; set; }
    public PrerequisiteResultStatus SingleScanserver { get; set; }
    public PrerequisiteResultStatus FreeSpace { get; set; }
    public PrerequisiteResultStatus Tls { get; set; }
    public PrerequisiteResultStatus Urls { get; set; }
    public PrerequisiteResultStatus LatestOnPrem { get; set; }
    public PrerequisiteResultStatus NetworkDiscoveryNotInstalled { get; set; }

    /// <summary>
    /// True only when all seven checks equal PrerequisiteResultStatus.Success. Any other status on
    /// any single check makes the whole result false. Adding a new check property without adding it
    /// here would leave it out of the overall verdict.
    /// </summary>
    public bool Success =>
        MinimumSchemaVersion == PrerequisiteResultStatus.Success
        && SingleScanserver == PrerequisiteResultStatus.Success
        && FreeSpace == PrerequisiteResultStatus.Success
        && Tls == PrerequisiteResultStatus.Success
        && Urls == PrerequisiteResultStatus.Success
        && LatestOnPrem == PrerequisiteResultStatus.Success
        && NetworkDiscoveryNotInstalled == PrerequisiteResultStatus.Success;
}
