/*
 * Carries the decision whether to start an update, the trigger behind it, and the version, schema,
 * rollback and backup details used when it runs.
 */
using System.Diagnostics;
using Miletra.OnPremise.AutoUpdate.Enum;

namespace Miletra.OnPremise.AutoUpdate.Domain;

[DebuggerDisplay("ShouldUpdate: {ShouldUpdate}, UpdateTriggerReason: {UpdateTriggerReason}")]
public class StartUpdateInformation
{
    public bool ShouldUpdate { get; set; }
    public UpdateTrigger UpdateTriggerReason { get; set; }
    public AutoUpdateVersion? AutoUpdateVersion { get; set; }
    public string CurrentSchemaVersion { get; set; } = string.Empty;
    public string NewSchemaVersion { get; set; } = string.Empty;
    public bool DatabaseRollbackAllowed { get; set; }
    public string DatabaseBackupFile { get; set; }

    /// <summary>
    /// Factory for the no-update case. Only ShouldUpdate is set, so the trigger takes the enum
    /// default and both schema versions stay empty strings.
    /// </summary>
    public static StartUpdateInformation ShouldNotUpdate() => new()
    {
        ShouldUpdate = false
    };
}
